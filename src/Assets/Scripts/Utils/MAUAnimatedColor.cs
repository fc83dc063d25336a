/*
 * Animates a Color over Length unscaled seconds; the base class eases the progress and Color.Lerp
 * blends each channel.
 */
using UnityEngine;

public class MAUAnimatedColor : MAUAnimatedValue<Color>
{
	public MAUAnimatedColor(Color startValue, Color endValue, float length, MAUEasingType easingType = MAUEasingType.Linear)
		: base(startValue, endValue, length, easingType)
	{
	}

	protected override Color Lerp(Color from, Color to, float t)
	{
		return Color.Lerp(from, to, t);
	}
}
