/*
 * Animates the gradient's EndColor from its current value to the one given to Begin, lerping by
 * the tween factor; writing through EndColor marks the graphic's vertices dirty, so the mesh is
 * rebuilt.
 */
using UnityEngine;

// Tween del color EndColor del MAUUIGradient del objeto
[RequireComponent(typeof(MAUUIGradient))]
public class TweenEndColorUIGradient : Tweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color value
	{
		get { return GetComponent<MAUUIGradient>().EndColor; }
		set { GetComponent<MAUUIGradient>().EndColor = value; }
	}

	public static TweenEndColorUIGradient Begin(GameObject go, float duration, Color color)
	{
		TweenEndColorUIGradient comp = Begin<TweenEndColorUIGradient>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		return comp;
	}

	protected override void OnUpdate(float factor)
	{
		value = Color.Lerp(from, to, factor);
	}
}
