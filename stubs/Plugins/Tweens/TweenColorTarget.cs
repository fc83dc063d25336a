// Helper of the colour/alpha tweens (not a plug-in type): the colour they act on, a UI Graphic's on the object or else its renderers' materials.
using UnityEngine;
using UnityEngine.UI;

internal sealed class TweenColorTarget
{
	readonly Graphic m_Graphic;
	readonly Renderer[] m_Renderers;
	Color m_Color = Color.white;

	public TweenColorTarget(GameObject go)
	{
		m_Graphic = go.GetComponent<Graphic>();
		if (m_Graphic == null)
			m_Renderers = go.GetComponentsInChildren<Renderer>(true);
	}

	public Color Color
	{
		get
		{
			if (m_Graphic != null)
				return m_Graphic.color;
			if (m_Renderers.Length > 0)
				return m_Renderers[0].material.color;
			return m_Color;
		}
		set
		{
			m_Color = value;
			if (m_Graphic != null)
				m_Graphic.color = value;
			else
				foreach (Renderer r in m_Renderers)
					r.material.color = value;
		}
	}
}
