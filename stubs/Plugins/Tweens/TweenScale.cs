// Stands in for the NGUI-style TweenScale: tweens the transform's localScale.
using UnityEngine;

public class TweenScale : Tweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		return comp;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale, AnimationCurve curve)
	{
		TweenScale comp = Begin(go, duration, scale);
		comp.animationCurve = curve;
		return comp;
	}

	// 2D scale: z stays as it is.
	public static TweenScale Begin(GameObject go, float duration, Vector2 scale, bool ignoreTimeScale, AnimationCurve curve)
	{
		TweenScale comp = Begin(go, duration, new Vector3(scale.x, scale.y, go.transform.localScale.z), curve);
		comp.ignoreTimeScale = ignoreTimeScale;
		return comp;
	}

	protected override void OnUpdate(float factor)
	{
		value = from + (to - from) * factor;
	}
}
