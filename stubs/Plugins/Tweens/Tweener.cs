// Stands in for the NGUI-style tween base "Tweener" (UITweener-like): while enabled it plays its value from `from` to `to` over duration after delay, through animationCurve, then disables itself and calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class Tweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	// null or without keys: linear
	public AnimationCurve animationCurve;
	public bool ignoreTimeScale;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool m_Started;
	float m_Time;
	float m_LastRealTime;

	// Gets the tween of type T on go (adding it if needed) and starts it again; the caller then sets from/to.
	public static T Begin<T>(GameObject go, float duration) where T : Tweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.m_Started = false;
		comp.duration = duration;
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}

	public void ResetToBeginning()
	{
		m_Started = false;
		OnStart();
		Sample(0f);
	}

	protected void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledTime - m_LastRealTime : Time.deltaTime;
		m_LastRealTime = Time.unscaledTime;
		if (!m_Started)
		{
			m_Started = true;
			m_Time = 0f;
			OnStart();
		}
		else
		{
			m_Time += dt;
		}
		if (m_Time < delay)
			return;
		float factor = duration > 0f ? Mathf.Clamp01((m_Time - delay) / duration) : 1f;
		Sample(factor);
		if (factor < 1f)
			return;
		m_Started = false;
		enabled = false;
		foreach (EventDelegate call in onFinished.ToArray())
		{
			call.Execute();
			if (call.oneShot)
				onFinished.Remove(call);
		}
	}

	protected void Sample(float factor)
	{
		if (animationCurve != null && animationCurve.length > 0)
			factor = animationCurve.Evaluate(factor);
		OnUpdate(factor);
	}

	// Called when the tween starts playing (after Begin, ResetToBeginning, or on being enabled after it finished).
	protected virtual void OnStart()
	{
	}

	protected abstract void OnUpdate(float factor);
}
