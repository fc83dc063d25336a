// Stand-in for Unity: UnityEngine.Debug (log lines to the console with their level; raises Application.logMessageReceived).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Logs go to the console when the host allows it and to Application.logMessageReceived;
	/// DrawLine and DrawRay draw nothing, unlike Unity's scene-view lines.
	/// </summary>
	public static class Debug
	{
		public static bool isDebugBuild { get { return PlayerHost.IsDebugBuild; } }

		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args), LogType.Log); }

		public static void LogException(Exception exception)
		{
			string text = exception.GetType().FullName + ": " + exception.Message;
			if (PlayerHost.LogToConsole) Console.WriteLine("[Exception] " + exception);
			Application.RaiseLog(text, exception.StackTrace ?? "", LogType.Exception);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			if (PlayerHost.LogToConsole) Console.WriteLine("[" + type + "] " + text);
			Application.RaiseLog(text, "", type);
		}
	}
}
