// Stand-in for Unity: NavMeshAgent, NavMesh, NavMeshPath, NavMeshHit (namespace UnityEngine, as the code's Unity version has them).
// The whole world is walkable: a path is the straight line to the destination, walked at the agent's speed each frame.
namespace UnityEngine
{
	public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public float distance { get; set; }
		public bool hit { get; set; }
	}

	public sealed class NavMeshPath
	{
		internal Vector3[] m_Corners = new Vector3[0];

		public Vector3[] corners { get { return (Vector3[])m_Corners.Clone(); } }
		public NavMeshPathStatus status { get; internal set; }
	}

	public static class NavMesh
	{
		/// <summary>
		/// Always succeeds with the source point itself, whereas Unity returns false when no
		/// NavMesh point lies within maxDistance.
		/// </summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, distance = 0f, hit = true };
			return true;
		}

		/// <summary>
		/// Only "Walkable" is known here; Unity also maps its other defined areas, such as "Not
		/// Walkable" and "Jump", to their indices.
		/// </summary>
		public static int GetAreaFromName(string areaName) { return areaName == "Walkable" ? 0 : -1; }
	}

	public sealed class NavMeshAgent : Behaviour
	{
		bool m_HasPath;
		bool m_Stopped;
		Vector3 m_NextPosition;    // where the agent is when updatePosition is off
		Vector3 m_Destination;

		public float speed { get; set; } = 3.5f;
		public float stoppingDistance { get; set; }
		public float height { get; set; } = 2f;
		public bool updatePosition { get; set; } = true;
		public bool updateRotation { get; set; } = true;
		public Vector3 velocity { get; set; }
		/// <summary>
		/// Never pending in this stub, since the straight path exists at once; in Unity it stays
		/// true while a path is still being computed.
		/// </summary>
		public bool pathPending { get { return false; } }
		public bool isOnNavMesh { get { return isActiveAndEnabled; } }
		public bool hasPath { get { return m_HasPath; } }
		public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }

		public Vector3 pathEndPosition { get { return m_HasPath ? m_Destination : transform.position; } }

		public float remainingDistance { get { return m_HasPath ? Vector3.Distance(Position, m_Destination) : 0f; } }

		public NavMeshPath path
		{
			get
			{
				NavMeshPath p = new NavMeshPath { status = NavMeshPathStatus.PathComplete };
				if (m_HasPath)
					p.m_Corners = new[] { Position, m_Destination };
				return p;
			}
		}

		Vector3 Position { get { return updatePosition ? transform.position : m_NextPosition; } }

		public bool SetDestination(Vector3 target)
		{
			if (!isActiveAndEnabled)
				return false;
			if (!updatePosition)
				m_NextPosition = transform.position;
			m_Destination = target;
			m_HasPath = true;
			m_Stopped = false;
			return true;
		}

		public void ResetPath()
		{
			m_HasPath = false;
			velocity = Vector3.zero;
		}

		public void Stop()
		{
			m_Stopped = true;
			velocity = Vector3.zero;
		}

		public bool Warp(Vector3 newPosition)
		{
			transform.position = newPosition;
			m_NextPosition = newPosition;
			ResetPath();
			return true;
		}

		// One frame of walking: straight towards the destination, stopping once within stoppingDistance of it.
		internal void Tick(float deltaTime)
		{
			if (!m_HasPath || m_Stopped)
			{
				velocity = Vector3.zero;
				return;
			}
			Vector3 position = Position;
			Vector3 toTarget = m_Destination - position;
			float distance = toTarget.magnitude;
			if (distance <= Mathf.Max(stoppingDistance, 0.001f))
			{
				velocity = Vector3.zero;
				if (distance <= 0.001f)
					m_HasPath = false;
				return;
			}
			float step = Mathf.Min(speed * deltaTime, distance);
			Vector3 direction = toTarget / distance;
			velocity = deltaTime > 0f ? direction * (step / deltaTime) : Vector3.zero;
			position += direction * step;
			if (updatePosition)
				transform.position = position;
			else
				m_NextPosition = position;
			Vector3 flat = new Vector3(direction.x, 0f, direction.z);
			if (updateRotation && flat.sqrMagnitude > 0f)
				transform.rotation = Quaternion.LookRotation(flat);
		}

		internal static void TickAll(float deltaTime)
		{
			foreach (NavMeshAgent agent in FindObjectsOfType<NavMeshAgent>())
				if (agent.isActiveAndEnabled)
					agent.Tick(deltaTime);
		}
	}
}
