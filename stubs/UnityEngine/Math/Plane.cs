// Stand-in for Unity: UnityEngine.Plane.
namespace UnityEngine
{
	public struct Plane
	{
		/// <summary>
		/// It stores no distance, unlike Unity's Plane.
		/// </summary>
		Vector3 m_Normal;

		public Plane(Vector3 a, Vector3 b, Vector3 c)
		{
			m_Normal = Vector3.Cross(b - a, c - a).normalized;
		}

		public Vector3 normal { get { return m_Normal; } }
	}
}
