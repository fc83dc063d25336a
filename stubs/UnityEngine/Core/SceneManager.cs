// Stand-in for Unity: UnityEngine.SceneManagement (scenes built by PlayerHost.SceneBuilder; loads finish at the start of a frame).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		readonly SceneData m_Data;

		internal Scene(SceneData data) { m_Data = data; }

		public string name { get { return m_Data == null ? null : m_Data.Name; } }
		public int buildIndex { get { return m_Data == null ? -1 : m_Data.BuildIndex; } }
		/// <summary>
		/// The path is always built under Assets/Scenes here; Unity returns the scene's real path
		/// in the project.
		/// </summary>
		public string path { get { return m_Data == null ? "" : "Assets/Scenes/" + m_Data.Name + ".unity"; } }
		public bool isLoaded { get { return m_Data != null && m_Data.IsLoaded; } }

		public GameObject[] GetRootGameObjects() { return Engine.RootObjects(m_Data).ToArray(); }
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			UnityAction<Scene, LoadSceneMode> handler = sceneLoaded;
			if (handler != null) handler(scene, mode);
		}

		internal static void ClearHandlers() { sceneLoaded = null; }

		public static Scene GetActiveScene() { return new Scene(Engine.s_ActiveScene); }

		public static void LoadScene(string sceneName) { Engine.QueueSceneLoad(sceneName, LoadSceneMode.Single, null); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation operation = new AsyncOperation();
			Engine.QueueSceneLoad(sceneName, mode, operation);
			return operation;
		}

		public static bool UnloadScene(string sceneName) { return Engine.UnloadScene(sceneName); }
	}
}

namespace UnityEngine
{
	// One loaded scene (or the DontDestroyOnLoad one); Scene is a handle to it.
	internal sealed class SceneData
	{
		public string Name;
		public int BuildIndex;
		public bool IsLoaded = true;
		public bool Ready = true;
	}
}
