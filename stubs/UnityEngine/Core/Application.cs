// Stand-in for Unity: UnityEngine.Application (folders set by the host, platform LinuxPlayer, Quit, log callback).
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static string s_DataPath, s_PersistentDataPath, s_StreamingAssetsPath;

		// Until the host sets them: <repo>/src/Assets, a folder under the temporary one, and StreamingAssets beside the data.
		static Application()
		{
			string root = PlayerHost.RepositoryRoot();
			s_DataPath = root == null ? Directory.GetCurrentDirectory() : Path.Combine(root, "src", "Assets");
			s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "mau-persistent");
			s_StreamingAssetsPath = Path.Combine(s_DataPath, "StreamingAssets");
		}

		public static event LogCallback logMessageReceived;

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler != null) handler(condition, stackTrace, type);
		}

		internal static void ClearLogHandlers() { logMessageReceived = null; }

		public static string dataPath { get { return s_DataPath; } }
		public static string persistentDataPath { get { return s_PersistentDataPath; } }
		public static string streamingAssetsPath { get { return s_StreamingAssetsPath; } }

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool isLoadingLevel { get { return Engine.IsLoadingScene; } }

		public static void Quit() { PlayerHost.s_QuitRequested = true; }

		// No rendering, so no picture to save.
		public static void CaptureScreenshot(string filename, int superSize) { }
	}
}
