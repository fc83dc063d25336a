// Stands in for the NGUI-style TweenTransform: moves the transform's position, rotation and scale from one Transform (or where it was) to another.
using UnityEngine;

public class TweenTransform : Tweener
{
	public Transform from;
	public Transform to;

	Vector3 m_Pos;
	Quaternion m_Rot;
	Vector3 m_Scale;

	public static TweenTransform Begin(GameObject go, float duration, Transform to)
	{
		return Begin(go, duration, null, to);
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
	{
		TweenTransform comp = Begin<TweenTransform>(go, duration);
		comp.from = from;
		comp.to = to;
		return comp;
	}

	protected override void OnStart()
	{
		Transform t = from != null ? from : transform;
		m_Pos = t.position;
		m_Rot = t.rotation;
		m_Scale = t.localScale;
	}

	protected override void OnUpdate(float factor)
	{
		if (to == null)
			return;
		transform.position = m_Pos + (to.position - m_Pos) * factor;
		transform.rotation = Quaternion.Slerp(m_Rot, to.rotation, factor);
		transform.localScale = m_Scale + (to.localScale - m_Scale) * factor;
	}
}
