// Stands in for the uGUI variant TweenColorUIText: a TweenColor on a UI Text.
using UnityEngine;

public class TweenColorUIText : TweenColor
{
	public static new TweenColorUIText Begin(GameObject go, float duration, Color color)
	{
		return Setup(Begin<TweenColorUIText>(go, duration), color);
	}
}
