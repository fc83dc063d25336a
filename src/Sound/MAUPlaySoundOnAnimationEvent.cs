/*
 * An animation event calls OnPlaySound to play the named FX sound at the set volume.
 */
using UnityEngine;

public class MAUPlaySoundOnAnimationEvent : MonoBehaviour
{
	public float volume = 1.0f;
	public void OnPlaySound(string soundName)
	{
		MAUSL.PlaySoundOnce(MAUSoundType.FX, soundName, false, 0.0f, volume, false);
	}
}
