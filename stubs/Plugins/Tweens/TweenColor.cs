// Stands in for the NGUI-style TweenColor: tweens the colour of the object's UI Graphic, or else of its renderers' materials.
using UnityEngine;

public class TweenColor : Tweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	TweenColorTarget m_Target;

	TweenColorTarget Target { get { return m_Target ?? (m_Target = new TweenColorTarget(gameObject)); } }

	public Color value
	{
		get { return Target.Color; }
		set { Target.Color = value; }
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		return Setup(Begin<TweenColor>(go, duration), color);
	}

	protected static T Setup<T>(T comp, Color color) where T : TweenColor
	{
		comp.from = comp.value;
		comp.to = color;
		return comp;
	}

	protected override void OnUpdate(float factor)
	{
		value = Color.Lerp(from, to, factor);
	}
}
