// Stands in for the uGUI variant TweenAlphaUI: a TweenAlpha on a UI Graphic.
using UnityEngine;

public class TweenAlphaUI : TweenAlpha
{
	public static new TweenAlphaUI Begin(GameObject go, float duration, float alpha)
	{
		return Setup(Begin<TweenAlphaUI>(go, duration), alpha);
	}
}
