// Stands in for the uGUI variant TweenPositionUI: a TweenPosition on a UI element (its localPosition, as MAUViewportButtons sets it directly when not animating).
using UnityEngine;

public class TweenPositionUI : TweenPosition
{
	public static new TweenPositionUI Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPositionUI comp = Begin<TweenPositionUI>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		return comp;
	}
}
