// Stands in for the NGUI-style TweenRotation: tweens the transform's localRotation between two sets of Euler angles.
using UnityEngine;

public class TweenRotation : Tweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
	}
}
