// Stand-in for Unity: UnityEngine.SystemInfo (this machine: Linux, no graphics device).
namespace UnityEngine
{
	public sealed class SystemInfo
	{
		public static string operatingSystem { get { return "Linux 6.18 Debian GNU/Linux 12 (bookworm) 64bit"; } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static int graphicsMemorySize { get { return 0; } }
	}
}
