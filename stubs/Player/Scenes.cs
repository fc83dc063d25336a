// The scenes the game opens, built from their names (the Unity player would load them from the build).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

public static partial class Scenes
{
	static readonly Assembly s_Game = typeof(MAUWorld).Assembly;
	static readonly string[] NoCallbacks = { "m_callbackOnClick", "m_callbackOnOpen", "m_Collider" };

	public static bool Build(string name)
	{
		switch (name)
		{
			case "KickStart": KickStart(); return true;
			case "Loading": Loading(); return true;
		}
		Type code = s_Game.GetType(name.StartsWith("Conv_") ? name.Substring(5) : name.Split('_')[0]);
		if (code == null || !typeof(MonoBehaviour).IsAssignableFrom(code)) return false;
		if (name.StartsWith("Conv_")) Conversation(name, code);
		else Level(name, code);
		return true;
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

	// A level "<screen>_<name>": the screen's code on "Scene" with the level's MAUGamePad (K04.cs reaches it there), the scene
	// settings with the player, the floor, the entry points, the camera (at -10 on z, looking at the hotspots on z = 0) and one hotspot
	// per hotspot of the screen's game script, with its sub-hotspots (Closeups.cs).
	static void Level(string name, Type code)
	{
		string screen = code.Name;
		MainCamera().transform.position = new Vector3(0f, 0f, -10f);
		MonoBehaviour screenCode = (MonoBehaviour)global::Build.Add(new GameObject("Scene"), code);
		global::Build.Add<MAUGamePad>(screenCode.gameObject);
		Type items = s_Game.GetType(screen[0] + "00"); // the code of the block's items (A00), which MAUScriptEngine also looks for on "Scene"
		if (items != null) global::Build.Add(screenCode.gameObject, items);
		foreach (FieldInfo f in code.GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (typeof(MAUChannel).IsAssignableFrom(f.FieldType) && f.GetValue(screenCode) == null)
				f.SetValue(screenCode, global::Build.Add(global::Build.Object(f.Name, screenCode.transform), f.FieldType));
		ConversationCode(screenCode.gameObject, code);

		GameObject settingsObject = new GameObject("SceneSettings");
		settingsObject.tag = "SceneSettings";
		MAUSceneSettings settings = global::Build.Add<MAUSceneSettings>(settingsObject);
		settings.m_InventoryItems = Resources.Load<TextAsset>("Inventory/" + name);
		settings.m_PlayerOne = Player("Player1", settingsObject.transform);

		// The floor the player walks on (y = -3), where the entry points and the hotspots' PlayerPosition stand.
		GameObject floor = new GameObject("Floor");
		floor.tag = "Floor";
		floor.transform.position = new Vector3(0f, -3f, 0f);
		global::Build.Add<BoxCollider>(floor).size = new Vector3(20f, 0f, 20f);

		for (int i = 0; i <= 9; i++)
		{
			MAUSceneEntryPoint entry = global::Build.Add<MAUSceneEntryPoint>(new GameObject("EntryPoint_" + i));
			entry.m_EntryID = i;
			entry.transform.position = new Vector3(-9f + i * 2f, -3f, 0f);
		}

		// Objects the screen's code reaches by name through MAUSL (animators, objects it enables and disables).
		foreach (string objectName in NamedObjects(code))
			if (GameObject.Find(objectName) == null) global::Build.Add<Animator>(new GameObject(objectName));

		int index = 0;
		GameObject hotspots = new GameObject("Hotspots");
		MAUScriptScreen script;
		MAUWorld.Instance.Script.ScreensLoadedDictionary.TryGetValue(screen, out script);
		foreach (MAUScriptHotspot scriptHotspot in script != null ? script.HotspotsDictionary.Values : (IEnumerable<MAUScriptHotspot>)new MAUScriptHotspot[0])
		{
			MAUHotspot hotspot = global::Build.Add<MAUHotspot>(global::Build.Object(scriptHotspot.Name, hotspots.transform), NoCallbacks);
			hotspot.transform.position = new Vector3(-8f + index % 9 * 2f, 4f - index / 9 % 5 * 2f, 0f);
			if (scriptHotspot.Name != "OnOpen") hotspot.m_Collider = global::Build.Add<BoxCollider>(hotspot.gameObject);
			else hotspot.m_HiddenOnUI = true;
			hotspot.ForceCreateIncident = true;
			global::Build.Object("PlayerPosition", hotspot.transform).transform.position = new Vector3(hotspot.transform.position.x, -3f, 0f);
			SubHotspots(hotspot, scriptHotspot, index);
			index++;
		}
	}

	// The player: a walking character, its animator with the parameters MAUPlayer sets, a (blank) skinned body.
	static MAUPlayer Player(string name, Transform parent)
	{
		GameObject go = global::Build.Object(name, parent);
		global::Build.Add<NavMeshAgent>(go);
		RuntimeAnimatorController controller = new RuntimeAnimatorController { name = name };
		controller.AddState("Idle", 1f, true);
		controller.AddParameter("Speed", AnimatorControllerParameterType.Float);
		controller.AddParameter("SpinningR", AnimatorControllerParameterType.Bool);
		controller.AddParameter("SpinningL", AnimatorControllerParameterType.Bool);
		global::Build.Add<Animator>(go).runtimeAnimatorController = controller;
		global::Build.Child<SkinnedMeshRenderer>(go.transform, "Body");
		return global::Build.Add<MAUPlayer>(go);
	}

	// Conv_<id>: the root Conv_<id> with MAUSetConversation; the conversation's code goes on the level's "Scene",
	// where MAUScriptEngine looks for it (as the screen's code does: A01.cs, GetComponent<A02_Guard>()).
	static void Conversation(string name, Type code)
	{
		GameObject root = new GameObject(name);
		global::Build.Add<MAUSetConversation>(root).m_ConversationID = code.Name;
		ConversationViewports(root.GetComponent<MAUSetConversation>());
		GameObject scene = GameObject.Find("Scene") ?? root;
		if (scene.GetComponent(code) == null) global::Build.Add(scene, code);
	}

	// The string literals that the screen's code passes as the object name (_strGo) of a MAUSL call, or first to the MAUSL method named.
	static List<string> NamedObjects(Type code, string mausl = null)
	{
		Dictionary<short, OpCode> opCodes = new Dictionary<short, OpCode>();
		foreach (FieldInfo f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			OpCode op = (OpCode)f.GetValue(null);
			opCodes[op.Value] = op;
		}
		List<string> names = new List<string>();
		foreach (MethodInfo method in code.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			MethodBody body = method.GetMethodBody();
			if (body == null) continue;
			byte[] il = body.GetILAsByteArray();
			List<string> pushed = new List<string>();
			for (int i = 0; i < il.Length;)
			{
				OpCode op = il[i] == 0xFE ? opCodes[(short)(0xFE00 | il[i + 1])] : opCodes[il[i]];
				i += op.Size;
				if (op == OpCodes.Ldstr) pushed.Add(method.Module.ResolveString(BitConverter.ToInt32(il, i)));
				else if (op == OpCodes.Call || op == OpCodes.Callvirt)
				{
					MethodBase callee = method.Module.ResolveMethod(BitConverter.ToInt32(il, i));
					ParameterInfo[] parameters = callee.GetParameters();
					if (callee.DeclaringType == typeof(MAUSL) && (mausl != null ? callee.Name == mausl : parameters.Length > 0 && parameters[0].Name == "_strGo") && pushed.Count > 0 && !names.Contains(pushed[0]))
						names.Add(pushed[0]);
					pushed.Clear();
				}
				i += OperandSize(op, il, i);
			}
		}
		return names;
	}

	static int OperandSize(OpCode op, byte[] il, int at)
	{
		switch (op.OperandType)
		{
			case OperandType.InlineNone: return 0;
			case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: return 1;
			case OperandType.InlineVar: return 2;
			case OperandType.InlineI8: case OperandType.InlineR: return 8;
			case OperandType.InlineSwitch: return 4 + 4 * BitConverter.ToInt32(il, at);
			default: return 4;
		}
	}
}
