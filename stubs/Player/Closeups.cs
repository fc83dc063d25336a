// Close-ups as a level scene holds them: a hotspot whose game script has sub-hotspots besides OnOpen opens a viewport
// (MAUActionOpenViewport) that holds those sub-hotspots in front of its own camera, away from the room; dragging in it
// pans them (MAUViewportPanning2DController). A character hotspot opens his viewport first, with Talk and View.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void SubHotspots(MAUHotspot hotspot, MAUScriptHotspot scriptHotspot, int index)
	{
		List<string> inside = new List<string>();
		foreach (string subName in scriptHotspot.GetSubHotspotNames())
		{
			if (subName == "OnOpen") SubHotspot(hotspot, subName, hotspot.transform);
			else inside.Add(subName);
		}
		string conversation = scriptHotspot.IsConversation ? ConversationOf(scriptHotspot) : null;
		GameObject closeup = null;
		if (inside.Count > 0)
		{
			closeup = Viewport(scriptHotspot.Name + "_VP", index, 100f);
			Transform content = global::Build.Add<MAUViewportPanning2DController>(closeup).content.transform;
			for (int i = 0; i < inside.Count; i++)
			{
				MAUHotspot sub = SubHotspot(hotspot, inside[i], content);
				sub.transform.localPosition = new Vector3((i - (inside.Count - 1) / 2f) * 2f, 0f, 0f);
				sub.m_Collider = global::Build.Add<BoxCollider>(sub.gameObject);
			}
			closeup.SetActive(true);
		}
		// A character (isconversation): his viewport's Talk button loads his conversation, its View button opens the close-up.
		GameObject opens = closeup;
		if (conversation != null)
		{
			opens = Viewport(scriptHotspot.Name + "_Character_VP", index, 200f);
			global::Build.Add<MAUViewportCommonSettings>(opens).m_IsCharacterViewport = true;
			global::Build.Add<MAUCharacterViewController>(opens);
			global::Build.Add<MAUActionOpenConversation>(opens, "m_Hotspot").m_Conversation = "Conv_" + conversation;
			if (closeup != null) global::Build.Add<MAUActionOpenViewport>(opens).m_Viewport = closeup;
			opens.SetActive(true);
		}
		if (opens != null) global::Build.Add<MAUActionOpenViewport>(hotspot.gameObject).m_Viewport = opens;
	}

	// An inactive viewport away from the room, seen by its own camera, in the middle of the screen.
	static GameObject Viewport(string name, int index, float height)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(100f + index * 20f, height, 0f);
		MAUViewport3D viewport = global::Build.Add<MAUViewport3D>(go);
		viewport.m_X = 560;
		viewport.m_Y = 190;
		viewport.m_Width = 800;
		viewport.m_Height = 600;
		viewport.m_Camera.transform.position = go.transform.position + new Vector3(0f, 0f, -10f);
		viewport.m_Camera.gameObject.SetActive(false);
		return go;
	}

	// The conversation "<screen>_<character>" of a character hotspot named after him (A02's GuardNormal: A02_Guard).
	static string ConversationOf(MAUScriptHotspot scriptHotspot)
	{
		string screen = scriptHotspot.Screen.ScreenName + "_";
		foreach (string id in MAUWorld.Instance.Script.Conversations.HotspotsDictionary.Keys)
			if (id.StartsWith(screen) && scriptHotspot.Name.StartsWith(id.Substring(screen.Length))) return id;
		return null;
	}

	static MAUHotspot SubHotspot(MAUHotspot hotspot, string name, Transform parent)
	{
		MAUHotspot sub = global::Build.Add<MAUHotspot>(global::Build.Object(name, parent), NoCallbacks);
		sub.m_ParentHotspot = hotspot;
		sub.ForceCreateIncident = true;
		return sub;
	}
}

public static partial class Prefabs
{
	// The close-ups' parts of Canvas_UI, over the whole screen and placed from its bottom left as the code places them: the tip's Image, the hotspot marker that MAUUIHotspotsController clones, and the
	// character viewport's buttons (child 0 the gamepad texts, child 1 the mouse buttons Talk and View, which
	// take the mouse's focus from the close-up), off-screen until shown and masked
	// when they slide down on hiding.
	static void CloseupUI(MAUViewportUI vp)
	{
		Build.Add<Image>(vp.ViewportTip.gameObject);
		GameObject marker = vp.HotspotsController.m_UIHotspotTemplate;
		MAUHotspotUI hotspotUI = Build.Add<MAUHotspotUI>(marker, "rect", "image");
		hotspotUI.rect = (RectTransform)marker.transform;
		hotspotUI.image = Build.Add<Image>(marker);
		Build.Add<Animator>(marker);

		Stretch(vp.transform);
		MAUViewportButtonsController buttons = vp.ViewportButtonsController;
		RectTransform rect = (RectTransform)buttons.transform;
		rect.anchorMin = rect.anchorMax = rect.pivot = Vector2.zero;
		rect.anchoredPosition = new Vector2(0f, -2000f);
		rect.sizeDelta = new Vector2(0f, 96f);
		Build.Add<Mask>(buttons.gameObject);
		Transform pad = Build.Object("GamePad", buttons.transform, true).transform;
		TextWithButtons(pad, "Talk");
		TextWithButtons(pad, "View");
		Transform mouse = Build.Object("Mouse", buttons.transform, true).transform;
		buttons.conversationButton = Build.Child<MAUInterfaceButton>(mouse, "Talk");
		buttons.viewCharacterButton = Build.Child<MAUInterfaceButton>(mouse, "View");
		buttons.buttonConversation = (RectTransform)buttons.conversationButton.transform;
		buttons.buttonView = (RectTransform)buttons.viewCharacterButton.transform;
		Build.OnClick(Build.Add<Button>(buttons.conversationButton.gameObject), buttons, "OnConversationButton", null);
		Build.OnClick(Build.Add<Button>(buttons.viewCharacterButton.gameObject), buttons, "OnViewCharacterButton", null);
		Build.Add<MAUUIFocusable>(buttons.conversationButton.gameObject);
		Build.Add<MAUUIFocusable>(buttons.viewCharacterButton.gameObject);
	}
}
