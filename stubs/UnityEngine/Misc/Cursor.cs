// Stand-in for Unity: UnityEngine.Cursor (the system mouse cursor: held values only).
namespace UnityEngine
{
	public enum CursorMode
	{
		Auto
	}

	public enum CursorLockMode
	{
		None,
		Confined = 2
	}

	public class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }

		/// <summary>
		/// Ignores its arguments, unlike Unity, which sets the cursor image.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}
}
