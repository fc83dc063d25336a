// The scenes the game opens, built from their names (the Unity player would load them from the build).
using UnityEngine;

public static class Scenes
{
	public static bool Build(string name)
	{
		switch (name)
		{
			case "KickStart": KickStart(); return true;
			case "Loading": Loading(); return true;
			default: return false;
		}
	}

	static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	// KickStart: MAUKickStart (its child 0 is shown once the world is up, canvasInitLoad meanwhile) and "Scene/Root".
	static void KickStart()
	{
		MainCamera();
		GameObject kick = new GameObject("KickStart");
		global::Build.Object("Title", kick.transform).SetActive(false);
		global::Build.Add<MAUKickStart>(kick).canvasInitLoad.gameObject.SetActive(false);
		global::Build.Object("Root", new GameObject("Scene").transform);
	}

	static void Loading()
	{
		MainCamera();
		new GameObject("Scene");
	}
}
