/*
 * Animates a Vector2 over Length unscaled seconds; the base class eases the progress, and
 * Vector2.Lerp blends x and y.
 */
using UnityEngine;

public class MAUAnimatedVector2 : MAUAnimatedValue<Vector2>
{
	public MAUAnimatedVector2(Vector2 startValue, Vector2 endValue, float length, MAUEasingType easingType = MAUEasingType.Linear)
		: base(startValue, endValue, length, easingType)
	{
	}

	protected override Vector2 Lerp(Vector2 from, Vector2 to, float t)
	{
		return Vector2.Lerp(from, to, t);
	}
}
