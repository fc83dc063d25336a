// Stand-in for Unity: UnityEngine.Input (nothing pressed unless PlayerHost presses it for a frame; no touch screen; the joysticks PlayerHost plugs in).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
	}

	public static class Input
	{
		internal sealed class State
		{
			public readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
			public readonly HashSet<string> Buttons = new HashSet<string>();
			public readonly HashSet<int> Mouse = new HashSet<int>();
			public readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		}

		// Pending: what the host pressed for the next frame; s_Held: pressed this frame; s_Up: released this frame.
		internal static State s_Pending = new State(), s_Held = new State(), s_Up = new State();
		// mouse buttons the host holds down across frames
		internal static readonly HashSet<int> s_MouseHeld = new HashSet<int>();
		internal static string[] s_JoystickNames = new string[0];

		internal static void BeginFrame()
		{
			s_Held = s_Pending;
			s_Pending = new State();
		}

		internal static void EndFrame()
		{
			s_Up = s_Held;
			s_Up.Axes.Clear();
			s_Up.Mouse.ExceptWith(s_MouseHeld);
			s_Held = new State();
		}

		internal static void Reset()
		{
			s_Pending = new State();
			s_Held = new State();
			s_Up = new State();
			s_MouseHeld.Clear();
			s_JoystickNames = new string[0];
		}

		public static bool GetKey(KeyCode key) { return s_Held.Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Held.Keys.Contains(key); }

		/// <summary>
		/// A button name that was never set up gives false here, where Unity throws an
		/// ArgumentException.
		/// </summary>
		public static bool GetButton(string buttonName) { return s_Held.Buttons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return s_Held.Buttons.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return s_Up.Buttons.Contains(buttonName); }

		/// <summary>
		/// An unknown axis name gives 0 here, where Unity throws; a known axis returns exactly the
		/// value the host set, with no smoothing.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return s_Held.Axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		/// <summary>
		/// Returns the same value as GetAxis because neither one is smoothed here; in Unity only
		/// GetAxisRaw skips smoothing.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		public static bool GetMouseButton(int button) { return s_Held.Mouse.Contains(button) || s_MouseHeld.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return s_Held.Mouse.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return s_Up.Mouse.Contains(button); }

		public static bool anyKeyDown { get { return s_Held.Keys.Count > 0 || s_Held.Buttons.Count > 0 || s_Held.Mouse.Count > 0; } }

		public static Vector3 mousePosition { get { return PlayerHost.MousePosition; } }

		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }
		public static bool touchSupported { get { return false; } }

		public static string[] GetJoystickNames() { return (string[])s_JoystickNames.Clone(); }
	}
}
