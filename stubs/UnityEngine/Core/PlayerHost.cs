// Stand-in for Unity: not a Unity name; the hook by which the host (stubs/Player, tests) drives the engine (see notes/HOST_API.md).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerHost
	{
		public static float DeltaTime = 1f / 30f;
		public static Func<string, bool> SceneBuilder;
		public static Vector3 MousePosition;
		public static bool IsDebugBuild;
		public static bool LogToConsole = true;
		internal static bool s_QuitRequested;
		static List<string> s_ResourceFolders;

		public static List<string> ResourceFolders
		{
			get { return s_ResourceFolders ?? (s_ResourceFolders = DefaultResourceFolders()); }
			set { s_ResourceFolders = value; }
		}

		public static bool QuitRequested { get { return s_QuitRequested; } }

		public static void RegisterPrefab(string resourcesPath, Object asset) { Resources.s_Prefabs[resourcesPath] = asset; }

		public static GameObject CreateAsset(string name) { return new GameObject(name, (SceneData)null); }

		public static void SetPaths(string dataPath, string persistentDataPath, string streamingAssetsPath)
		{
			Application.s_DataPath = dataPath;
			Application.s_PersistentDataPath = persistentDataPath;
			Application.s_StreamingAssetsPath = streamingAssetsPath;
			PlayerPrefs.Forget();
		}

		public static void Frame() { Engine.Frame(); }

		public static IEnumerable<GameObject> AllRootObjects()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in Engine.LiveObjects())
				if (go.m_Transform.m_Parent == null) roots.Add(go);
			return roots;
		}

		public static void PressKey(KeyCode key) { Input.s_Pending.Keys.Add(key); }
		public static void PressButton(string buttonName) { Input.s_Pending.Buttons.Add(buttonName); }
		public static void SetAxis(string axisName, float value) { Input.s_Pending.Axes[axisName] = value; }
		public static void PressMouse(int button) { Input.s_Pending.Mouse.Add(button); }
		// A mouse button held from the next frame until MouseUp, which it reports as released in the frame after.
		public static void MouseDown(int button) { PressMouse(button); Input.s_MouseHeld.Add(button); }
		public static void MouseUp(int button) { Input.s_MouseHeld.Remove(button); Input.s_Up.Mouse.Add(button); }
		public static void PlugJoysticks(params string[] names) { Input.s_JoystickNames = names; }

		public static void Reset()
		{
			Engine.Reset();
			Resources.Reset();
			Input.Reset();
			EventSystems.PlayerClick.s_Pressed = null;
			Time.Reset();
			Application.ClearLogHandlers();
			SceneManagement.SceneManager.ClearHandlers();
			PlayerPrefs.Forget();
			s_QuitRequested = false;
			MousePosition = Vector3.zero;
		}

		// The repository is the first folder, up from the current one or from this assembly, that holds src/Assembly-CSharp.csproj.
		internal static string RepositoryRoot()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), Path.GetDirectoryName(typeof(PlayerHost).Assembly.Location) })
			{
				for (string dir = start; !string.IsNullOrEmpty(dir); dir = Path.GetDirectoryName(dir))
					if (File.Exists(Path.Combine(dir, "src", "Assembly-CSharp.csproj"))) return dir;
			}
			return null;
		}

		static List<string> DefaultResourceFolders()
		{
			List<string> folders = new List<string>();
			string root = RepositoryRoot();
			string assets = root == null ? null : Path.Combine(root, "src", "Assets");
			if (assets != null && Directory.Exists(assets))
			{
				folders.AddRange(Directory.GetDirectories(assets, "Resources", SearchOption.AllDirectories));
				folders.Sort(StringComparer.Ordinal);
			}
			return folders;
		}
	}
}
