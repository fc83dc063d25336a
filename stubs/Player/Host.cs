// The Player's part as the tests drive it: set the folders, register the prefabs, load KickStart, run frames, click.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Host
{
	// The repository this program was built from (the game's data lives in its src/Assets).
	public static string Root
	{
		get
		{
			foreach (AssemblyMetadataAttribute a in typeof(Host).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>())
				if (a.Key == "RepositoryRoot") return a.Value;
			return Directory.GetCurrentDirectory();
		}
	}

	static Dictionary<System.Reflection.FieldInfo, object> s_Statics;

	public static bool QuitRequested { get { return PlayerHost.QuitRequested; } }

	// Starts the game as the player does: folders, prefabs, scene builder, the mouse in the middle of the screen, then the first scene, KickStart.
	// Each process has its own data folder. A new boot in the same process (tests) first puts the game's static state back as it was, as Unity's domain reload does.
	public static void Boot(string persistentDataPath)
	{
		// a save of the previous boot still being written by its thread (which reads the game's statics) ends first
		for (int i = 0; i < 500 && MAUSavedGamesManager.Instance != null && MAUSavedGamesManager.Instance.isWritingToDisk; i++) System.Threading.Thread.Sleep(10);
		ReloadGameStatics();
		PlayerHost.Reset();
		PlayerHost.MousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		string dataPath = Path.Combine(Path.GetTempPath(), "YesterdayOrigins_Player", Environment.ProcessId.ToString(), "Data");
		Directory.CreateDirectory(dataPath);
		Directory.CreateDirectory(persistentDataPath);
		PlayerHost.SetPaths(dataPath, Path.GetFullPath(persistentDataPath), Path.Combine(Root, "src", "Assets", "StreamingAssets"));
		List<string> resources = new List<string>(Directory.GetDirectories(Path.Combine(Root, "src", "Assets"), "Resources", SearchOption.AllDirectories));
		resources.Sort(StringComparer.Ordinal);
		PlayerHost.ResourceFolders = resources;
		PlayerHost.SceneBuilder = Scenes.Build;
		Prefabs.Register();
		SceneManager.LoadScene("KickStart");
	}

	static void ReloadGameStatics()
	{
		const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
		bool first = s_Statics == null;
		if (first) s_Statics = new Dictionary<System.Reflection.FieldInfo, object>();
		foreach (Type type in typeof(MAUWorld).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition) continue;
			foreach (System.Reflection.FieldInfo field in type.GetFields(flags))
			{
				// Unlike a Unity domain reload, which runs every static initializer again, this
				// restores the values seen at the first boot and skips readonly fields, so a
				// readonly collection keeps what the game added.
				if (field.IsLiteral || field.IsInitOnly) continue;
				if (first) s_Statics[field] = Copy(field.GetValue(null));
				else field.SetValue(null, Copy(s_Statics[field]));
			}
		}
	}

	// Collections are copied, so that what the game adds to them is not kept in the snapshot.
	static object Copy(object value)
	{
		// Copies are one level deep: objects held in an array or collection stay shared with the
		// snapshot, where a domain reload would create them anew.
		if (!(value is System.Collections.ICollection) || value is Array) return value is Array ? ((Array)value).Clone() : value;
		return Activator.CreateInstance(value.GetType(), value);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !PlayerHost.QuitRequested; i++) PlayerHost.Frame();
	}

	// Runs frames until the condition holds (true) or the frames run out (false).
	public static bool RunUntil(Func<bool> condition, int maxFrames)
	{
		for (int i = 0; i < maxFrames && !PlayerHost.QuitRequested; i++)
		{
			if (condition()) return true;
			PlayerHost.Frame();
		}
		return condition();
	}

	// A mouse click on the object: the mouse moved onto a hotspot of the scene, or onto a UI object with pointer events to it;
	// the left button down for the next frame.
	public static bool Click(string path)
	{
		GameObject go = Find(path);
		if (go == null) return false;
		PlayerHost.PressMouse(0);
		if (go.GetComponent<MAUHotspot>() != null && !(go.transform is RectTransform)) MoveMouse(ScreenPoint(go));
		else
		{
			if (go.transform is RectTransform && go.transform.root is RectTransform) PlayerHost.MousePosition = UIScreenPoint((RectTransform)go.transform);
			PlayerClick.Click(go);
		}
		return true;
	}

	// The mouse moved, off the UI object it was over.
	public static void MoveMouse(Vector3 position)
	{
		PlayerClick.Leave();
		PlayerHost.MousePosition = position;
	}

	// Where an object of the level stands on the screen, in pixels (MAUCameraControl works in the reference resolution).
	public static Vector3 ScreenPoint(GameObject go)
	{
		Vector3 onScreen = MAUResolutionManager.GetCalcFinalScreenPosition(go.transform.position);
		return new Vector3(onScreen.x * Screen.width / MAUConstants.REFERENCE_RESOLUTION_WIDTH,
			(onScreen.y + MAUResolutionManager.BottomSpace) * Screen.height / MAUResolutionManager.WholeScreenReferenceResolution.y, 0f);
	}

	// Where the middle of a UI object stands on the screen, in pixels (its canvas covers the screen).
	public static Vector3 UIScreenPoint(RectTransform rect)
	{
		Vector2 p = rect.rect.position + rect.rect.size * 0.5f;
		for (Transform t = rect; t.parent != null; t = t.parent) p = Vector2.Scale(p, t.localScale) + (Vector2)t.localPosition;
		Rect canvas = ((RectTransform)rect.root).rect;
		return new Vector3((p.x - canvas.xMin) * Screen.width / canvas.width, (p.y - canvas.yMin) * Screen.height / canvas.height, 0f);
	}

	// The active object whose hierarchy path ends with path ("A/B"); "(Clone)" in names is ignored.
	public static GameObject Find(string path)
	{
		string[] parts = path.Trim('/').Split('/');
		foreach (GameObject go in All())
		{
			Transform t = go.transform;
			bool match = true;
			for (int i = parts.Length - 1; i >= 0 && match; i--, t = t.parent)
				match = t != null && Name(t.gameObject) == parts[i];
			if (match) return go;
		}
		return null;
	}

	public static string Name(GameObject go) { return go.name.Replace("(Clone)", ""); }

	public static string PathOf(GameObject go)
	{
		string path = Name(go);
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = Name(t.gameObject) + "/" + path;
		return path;
	}

	// Every active object of the loaded scenes, depth first.
	public static IEnumerable<GameObject> All()
	{
		Stack<Transform> stack = new Stack<Transform>();
		List<GameObject> roots = new List<GameObject>(PlayerHost.AllRootObjects());
		for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
		while (stack.Count > 0)
		{
			Transform t = stack.Pop();
			if (!t.gameObject.activeSelf) continue;
			yield return t.gameObject;
			for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
		}
	}
}
