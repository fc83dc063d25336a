// Stand-in for Unity: immediate-mode GUI (GUI, GUILayout, GUIStyle, Event); nothing is drawn.
namespace UnityEngine
{
	public class GUI
	{
		public delegate void WindowFunction(int id);

		static Color s_Color = Color.white;

		public static Color color { get { return s_Color; } set { s_Color = value; } }

		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		/// <summary>
		/// The window function is never called in this stub, while Unity calls it to draw the
		/// window's contents.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
	}

	public class GUILayout
	{
		public static void Label(string text) { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
	}

	public enum EventType
	{
		Repaint = 7
	}

	public class Event
	{
		static readonly Event s_Current = new Event { type = EventType.Repaint };

		public static Event current { get { return s_Current; } }
		public EventType type { get; set; }
	}
}
