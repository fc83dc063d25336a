/*
 * Animates a Vector3 over Length unscaled seconds; the base class eases the progress, and
 * Vector3.Lerp blends each axis.
 */
using UnityEngine;

public class MAUAnimatedVector3 : MAUAnimatedValue<Vector3>
{
	public MAUAnimatedVector3(Vector3 startValue, Vector3 endValue, float length, MAUEasingType easingType = MAUEasingType.Linear)
		: base(startValue, endValue, length, easingType)
	{
	}

	protected override Vector3 Lerp(Vector3 from, Vector3 to, float t)
	{
		return Vector3.Lerp(from, to, t);
	}
}
