// Stands in for BansheeGz BG Curve: a curve through points (straight segments), and the math that finds a position at a ratio of its length.
using UnityEngine;

namespace BansheeGz.BGSpline.Curve
{
	public class BGCurve : MonoBehaviour
	{
		// The curve's points, local to its transform (set as inspector data).
		public Vector3[] points = new Vector3[0];
	}

	public class BGCurveBaseMath
	{
		readonly Vector3[] m_Local;
		readonly Vector3[] m_World;
		readonly float[] m_Distance;

		public BGCurveBaseMath(BGCurve curve, bool calculateTangents, int sections, bool usePositionToCalculateSplits)
		{
			int count = curve.points.Length;
			m_Local = (Vector3[])curve.points.Clone();
			m_World = new Vector3[count];
			m_Distance = new float[count];
			for (int i = 0; i < count; i++)
			{
				m_World[i] = curve.transform.TransformPoint(m_Local[i]);
				m_Distance[i] = i == 0 ? 0f : m_Distance[i - 1] + Vector3.Distance(m_World[i - 1], m_World[i]);
			}
		}

		public Vector3 CalcPositionByDistanceRatio(float distanceRatio, bool useLocal)
		{
			Vector3[] p = useLocal ? m_Local : m_World;
			int count = p.Length;
			if (count == 0)
				return Vector3.zero;
			float length = m_Distance[count - 1];
			float d = Mathf.Clamp01(distanceRatio) * length;
			for (int i = 1; i < count; i++)
			{
				if (d <= m_Distance[i])
				{
					float segment = m_Distance[i] - m_Distance[i - 1];
					float t = segment > 0f ? (d - m_Distance[i - 1]) / segment : 0f;
					return p[i - 1] + (p[i] - p[i - 1]) * t;
				}
			}
			return p[count - 1];
		}
	}
}
