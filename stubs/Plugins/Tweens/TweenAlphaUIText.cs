// Stands in for the uGUI variant TweenAlphaUIText: a TweenAlpha on a UI Text.
using UnityEngine;

public class TweenAlphaUIText : TweenAlpha
{
	public static new TweenAlphaUIText Begin(GameObject go, float duration, float alpha)
	{
		return Setup(Begin<TweenAlphaUIText>(go, duration), alpha);
	}
}
