// Stand-in for Unity: Camera (held settings, projection math for the conversions src/ calls; Render draws nothing).
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
		float m_Aspect = -1f;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					foreach (Camera camera in go.GetComponents<Camera>())
						if (camera.isActiveAndEnabled)
							return camera;
				return null;
			}
		}

		public float depth { get; set; }
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public RenderTexture targetTexture { get; set; }

		// Normalized viewport rect.
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }

		float TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		public Rect pixelRect
		{
			get { return new Rect(m_Rect.x * TargetWidth, m_Rect.y * TargetHeight, m_Rect.width * TargetWidth, m_Rect.height * TargetHeight); }
			set { m_Rect = new Rect(value.x / TargetWidth, value.y / TargetHeight, value.width / TargetWidth, value.height / TargetHeight); }
		}

		public float aspect
		{
			get
			{
				if (m_Aspect > 0f)
					return m_Aspect;
				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
			set { m_Aspect = value; }
		}

		public void ResetAspect() { m_Aspect = -1f; }

		public void Render() { }

		// Half the view's height at distance z in front of the camera.
		float HalfHeightAt(float z)
		{
			return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		/// <summary>
		/// Private in this stub, unlike Unity, where WorldToViewportPoint and ViewportToScreenPoint
		/// are public.
		/// </summary>
		Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = HalfHeightAt(local.z);
			if (halfHeight == 0f)
				return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / (halfHeight * aspect) * 0.5f, 0.5f + local.y / halfHeight * 0.5f, local.z);
		}

		Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

		// The ray from the camera through a screen point, the inverse of WorldToScreenPoint.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect r = pixelRect;
			float halfHeight = HalfHeightAt(1f);
			Vector3 local = new Vector3(((position.x - r.x) / r.width - 0.5f) * 2f * halfHeight * aspect, ((position.y - r.y) / r.height - 0.5f) * 2f * halfHeight, 1f);
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(local.x, local.y, 0f), transform.forward);
			// The perspective ray starts at the camera position in this stub, whereas Unity starts
			// it on the near clip plane.
			return new Ray(transform.position, transform.rotation * local);
		}
	}
}
