// Stand-in for Unity: UnityEngine.Screen and Resolution (a 1920x1080 screen; SetResolution changes it).
namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public sealed class Screen
	{
		static int s_Width = 1920;
		static int s_Height = 1080;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }

		// the monitor's modes, smallest first as Unity lists them
		public static Resolution[] resolutions
		{
			get
			{
				return new Resolution[]
				{
					new Resolution { width = 1024, height = 768 },
					new Resolution { width = 1280, height = 720 },
					new Resolution { width = 1280, height = 960 },
					new Resolution { width = 1366, height = 768 },
					new Resolution { width = 1600, height = 900 },
					new Resolution { width = 1600, height = 1200 },
					new Resolution { width = 1920, height = 1080 }
				};
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
		}
	}
}
