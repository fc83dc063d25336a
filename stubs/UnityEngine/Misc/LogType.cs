// Stand-in for Unity: UnityEngine.LogType (the level of a log message).
namespace UnityEngine
{
	public enum LogType
	{
		Error,
		/// <summary>
		/// Numbered one lower than Unity, which has Assert before Warning.
		/// </summary>
		Warning,
		Log,
		Exception
	}
}
