/*
 * Animates the gradient's StartColor from its current value to the one given to Begin, lerping by
 * the tween factor; writing through StartColor marks the graphic's vertices dirty, so the mesh is
 * rebuilt.
 */
using UnityEngine;

// Tween del color StartColor del MAUUIGradient del objeto
[RequireComponent(typeof(MAUUIGradient))]
public class TweenStartColorUIGradient : Tweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color value
	{
		get { return GetComponent<MAUUIGradient>().StartColor; }
		set { GetComponent<MAUUIGradient>().StartColor = value; }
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
