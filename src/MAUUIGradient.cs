using UnityEngine;
using UnityEngine.UI;

// Efecto de uGUI: tiñe los vértices del gráfico con un degradado de StartColor a EndColor
public class MAUUIGradient : BaseMeshEffect
{
	public enum Type
	{
		Horizontal,
		Radial
	}

	[SerializeField] private Type m_GradientType = Type.Horizontal;
	[SerializeField] private Color m_StartColor = Color.white;
	[SerializeField] private Color m_EndColor = Color.white;
	[SerializeField] private float m_Offset;

	// Conserva el alfa de los vértices y sólo tiñe su color
	public bool m_keepAlpha;

	public Type GradientType
	{
		get { return m_GradientType; }
		set { m_GradientType = value; SetDirty(); }
	}

	public Color StartColor
	{
		get { return m_StartColor; }
		set { m_StartColor = value; SetDirty(); }
	}

	public Color EndColor
	{
		get { return m_EndColor; }
		set { m_EndColor = value; SetDirty(); }
	}

	// Desplaza el degradado: positivo, StartColor llega más lejos; negativo, EndColor empieza antes
	public float Offset
	{
		get { return m_Offset; }
		set { m_Offset = value; SetDirty(); }
	}

	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive() || vh.currentVertCount == 0)
		{
			return;
		}

		UIVertex vertex = new UIVertex();
		Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
		Vector2 max = new Vector2(float.MinValue, float.MinValue);
		for (int i = 0; i < vh.currentVertCount; i++)
		{
			vh.PopulateUIVertex(ref vertex, i);
			min = new Vector2(Mathf.Min(min.x, vertex.position.x), Mathf.Min(min.y, vertex.position.y));
			max = new Vector2(Mathf.Max(max.x, vertex.position.x), Mathf.Max(max.y, vertex.position.y));
		}
		Vector2 center = (min + max) * 0.5f;
		Vector2 halfSize = (max - min) * 0.5f;

		for (int i = 0; i < vh.currentVertCount; i++)
		{
			vh.PopulateUIVertex(ref vertex, i);

			// 0 en el borde izquierdo (o en el centro si es radial), 1 en el borde derecho (o en el borde)
			float t;
			if (m_GradientType == Type.Horizontal)
			{
				t = halfSize.x > 0f ? (vertex.position.x - min.x) / (halfSize.x * 2f) : 0f;
			}
			else
			{
				Vector2 distance = new Vector2(halfSize.x > 0f ? (vertex.position.x - center.x) / halfSize.x : 0f,
				                               halfSize.y > 0f ? (vertex.position.y - center.y) / halfSize.y : 0f);
				t = distance.magnitude;
			}

			Color gradient = Color.Lerp(m_StartColor, m_EndColor, t - m_Offset);
			Color color = vertex.color;
			if (m_keepAlpha)
			{
				gradient.a = 1f;
			}
			vertex.color = color * gradient;
			vh.SetUIVertex(vertex, i);
		}
	}

	private void SetDirty()
	{
		if (graphic != null)
		{
			graphic.SetVerticesDirty();
		}
	}
}
