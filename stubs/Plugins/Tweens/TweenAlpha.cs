// Stands in for the NGUI-style TweenAlpha: tweens the alpha of the object's UI Graphic, or else of its renderers' material colour.
using UnityEngine;

public class TweenAlpha : Tweener
{
	public float from = 1f;
	public float to = 1f;

	TweenColorTarget m_Target;

	TweenColorTarget Target { get { return m_Target ?? (m_Target = new TweenColorTarget(gameObject)); } }

	public float value
	{
		get { return Target.Color.a; }
		set
		{
			Color c = Target.Color;
			c.a = value;
			Target.Color = c;
		}
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		return Setup(Begin<TweenAlpha>(go, duration), alpha);
	}

	protected static T Setup<T>(T comp, float alpha) where T : TweenAlpha
	{
		comp.from = comp.value;
		comp.to = alpha;
		return comp;
	}

	protected override void OnUpdate(float factor)
	{
		value = from + (to - from) * factor;
	}
}
