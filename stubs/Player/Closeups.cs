// Close-ups as a level scene holds them: a hotspot whose game script has sub-hotspots besides OnOpen opens a viewport
// (MAUActionOpenViewport) that holds those sub-hotspots in front of its own camera, away from the room; dragging in it
// pans them (MAUViewportPanning2DController).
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
		if (inside.Count == 0) return;

		GameObject go = new GameObject(scriptHotspot.Name + "_VP");
		go.SetActive(false);
		go.transform.position = new Vector3(100f + index * 20f, 100f, 0f);
		MAUViewport3D viewport = global::Build.Add<MAUViewport3D>(go);
		Transform content = global::Build.Add<MAUViewportPanning2DController>(go).content.transform;
		viewport.m_X = 560;
		viewport.m_Y = 190;
		viewport.m_Width = 800;
		viewport.m_Height = 600;
		viewport.m_Camera.transform.position = viewport.transform.position + new Vector3(0f, 0f, -10f);
		viewport.m_Camera.gameObject.SetActive(false);
		global::Build.Add<MAUActionOpenViewport>(hotspot.gameObject).m_Viewport = go;
		for (int i = 0; i < inside.Count; i++)
		{
			MAUHotspot sub = SubHotspot(hotspot, inside[i], content);
			sub.transform.localPosition = new Vector3((i - (inside.Count - 1) / 2f) * 2f, 0f, 0f);
			sub.m_Collider = global::Build.Add<BoxCollider>(sub.gameObject);
		}
		go.SetActive(true);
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
	// The close-ups' parts of Canvas_UI: the tip's Image, the hotspot marker that MAUUIHotspotsController clones, and the
	// character viewport's buttons (child 0 the gamepad texts, child 1 the mouse buttons Talk and View), off-screen until shown.
	static void CloseupUI(MAUViewportUI vp)
	{
		Build.Add<Image>(vp.ViewportTip.gameObject);
		GameObject marker = vp.HotspotsController.m_UIHotspotTemplate;
		MAUHotspotUI hotspotUI = Build.Add<MAUHotspotUI>(marker, "rect", "image");
		hotspotUI.rect = (RectTransform)marker.transform;
		hotspotUI.image = Build.Add<Image>(marker);
		Build.Add<Animator>(marker);

		MAUViewportButtonsController buttons = vp.ViewportButtonsController;
		((RectTransform)buttons.transform).anchoredPosition = new Vector2(0f, -2000f);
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
	}
}
