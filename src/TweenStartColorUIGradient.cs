using UnityEngine;

// Tween del color StartColor del MAUUIGradient del objeto
[RequireComponent(typeof(MAUUIGradient))]
public class TweenStartColorUIGradient : Tweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	private MAUUIGradient m_Gradient;

	public Color value
	{
		get { return Gradient.StartColor; }
		set { Gradient.StartColor = value; }
	}

	private MAUUIGradient Gradient
	{
		get
		{
			if (m_Gradient == null)
			{
				m_Gradient = GetComponent<MAUUIGradient>();
			}
			return m_Gradient;
		}
	}

	public static TweenStartColorUIGradient Begin(GameObject go, float duration, Color color)
	{
		TweenStartColorUIGradient comp = Begin<TweenStartColorUIGradient>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		return comp;
	}

	protected override void OnUpdate(float factor)
	{
		value = Color.Lerp(from, to, factor);
	}
}
