// Stands in for the NGUI-style TweenPosition: tweens the transform's localPosition.
using UnityEngine;

public class TweenPosition : Tweener
{
	public Vector3 from;
	public Vector3 to;

	/// <summary>
	/// Always localPosition; NGUI's TweenPosition also has a worldSpace switch.
	/// </summary>
	public virtual Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		return comp;
	}

	protected override void OnUpdate(float factor)
	{
		value = from + (to - from) * factor;
	}
}
