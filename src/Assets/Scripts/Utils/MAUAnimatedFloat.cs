/*
 * Animates a float over Length unscaled seconds; the base class supplies the eased progress, and
 * Mathf.Lerp interpolates between the endpoints.
 */
using UnityEngine;

public class MAUAnimatedFloat : MAUAnimatedValue<float>
{
	public MAUAnimatedFloat(float startValue, float endValue, float length, MAUEasingType easingType = MAUEasingType.Linear)
		: base(startValue, endValue, length, easingType)
	{
	}

	protected override float Lerp(float from, float to, float t)
	{
		return Mathf.Lerp(from, to, t);
	}
}
