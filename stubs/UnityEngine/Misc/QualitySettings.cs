// Stand-in for Unity: UnityEngine.QualitySettings (the current quality level, held).
namespace UnityEngine
{
	public sealed class QualitySettings
	{
		static int s_Level;

		public static int antiAliasing { get; set; }
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { s_Level = index; }
	}
}
