/*
 * Holds inspector-editable data with no behavior of its own: a character name string, a balloon
 * peak position and a peak offset.
 */
using UnityEngine;

public class MAUViewportDialogPeaksNoConv : MonoBehaviour
{
	public string m_CharacterNameInScript = string.Empty;
	
	public BallonPeakPosition balloonPeakPosition = BallonPeakPosition.NoPeak;

	public float balloonPeakOffsetPercent = 0.2F;
}
