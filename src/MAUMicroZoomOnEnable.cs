/*
 * Each time the object is enabled, it snaps to the tween's start position and restarts the
 * TweenPosition from the beginning.
 */
using UnityEngine;

[RequireComponent(typeof(TweenPosition))]
public class MAUMicroZoomOnEnable : MonoBehaviour {
	private TweenPosition tween;
	

	void Awake()
	{
		tween = GetComponent<TweenPosition>();
	}
	void OnEnable()
	{
		transform.position = tween.from;
		tween.ResetToBeginning();
		tween.enabled = true;
	}
}
