// Stand-in for Unity: UnityEngine.Random (int Range excludes max, float Range includes it).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random();
		static int s_Seed;

		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Random = new System.Random(value); }
		}

		public static float value { get { return (float)s_Random.NextDouble(); } }

		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return s_Random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// NextDouble stays below 1, so max comes only from rounding, whereas Unity's float
			// Range includes max.
			return min + (float)(s_Random.NextDouble() * (max - min));
		}
	}
}
