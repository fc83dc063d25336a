// Stand-in for Unity: UnityEngine.Time (advanced by PlayerHost.Frame with a fixed step).
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time, s_UnscaledTime;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float deltaTime { get { return PlayerHost.DeltaTime * s_TimeScale; } }
		public static float unscaledDeltaTime { get { return PlayerHost.DeltaTime; } }
		public static float time { get { return s_Time; } }
		public static float unscaledTime { get { return s_UnscaledTime; } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			// Negative values silently become 0 here, and there is no upper limit; Unity rejects
			// values outside 0 to 100 with an error.
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Reset()
		{
			s_Time = s_UnscaledTime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
		}

		internal static void Advance()
		{
			s_Time += deltaTime;
			s_UnscaledTime += PlayerHost.DeltaTime;
			s_FrameCount++;
		}
	}
}
