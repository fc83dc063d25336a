// Stand-in hook (not a Unity name): what a mouse click of the player on an object does, for the host's click command.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public static class PlayerClick
	{
		static GameObject s_Hovered;
		internal static GameObject s_Pressed;
		static PointerEventData s_PressData;

		// Pointer exit/enter along the hierarchy, then down, up and click each to the nearest object (or parent) handling it.
		// A raycast target over the whole screen drawn above the object (later in its hierarchy) takes the click instead;
		// a graphic that is not a raycast target is passed over, to its parent under it.
		public static bool Click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy)
				return false;
			GameObject blocker = null;
			bool passed = false;
			FindBlocker(go.transform.root, go.transform, ref passed, ref blocker);
			UI.Graphic graphic = go.GetComponent<UI.Graphic>();
			if (blocker == null && graphic != null && !graphic.raycastTarget)
				return go.transform.parent != null && Click(go.transform.parent.gameObject);
			go = blocker ?? go;
			PointerEventData data = new PointerEventData(EventSystem.current);
			data.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			data.button = PointerEventData.InputButton.Left;
			bool handled = Hover(go, data);
			data.pointerPress = Bubble<IPointerDownHandler>(go, h => h.OnPointerDown(data), ref handled);
			s_Pressed = go;
			s_PressData = data;
			return handled;
		}

		// As the EventSystem does: up and click in the frame the button goes up, after the scripts' Update has seen it go up.
		internal static void Release()
		{
			if (s_Pressed == null || !Input.GetMouseButtonUp(0))
				return;
			GameObject go = s_Pressed;
			PointerEventData data = s_PressData;
			s_Pressed = null;
			bool handled = false;
			Bubble<IPointerUpHandler>(go, h => h.OnPointerUp(data), ref handled);
			Bubble<IPointerClickHandler>(go, h => h.OnPointerClick(data), ref handled);
		}

		static void FindBlocker(Transform t, Transform clicked, ref bool passed, ref GameObject blocker)
		{
			if (!t.gameObject.activeSelf)
				return;
			if (t == clicked)
			{
				passed = true;
				return;
			}
			UI.Graphic g = t.GetComponent<UI.Graphic>();
			if (passed && g != null && g.isActiveAndEnabled && g.raycastTarget && CoversRoot(g.rectTransform))
				blocker = t.gameObject;
			for (int i = 0; i < t.childCount; i++)
				FindBlocker(t.GetChild(i), clicked, ref passed, ref blocker);
		}

		static bool CoversRoot(RectTransform rt)
		{
			RectTransform root = rt.root as RectTransform;
			if (root == null)
				return false;
			Rect r = rt.rect;
			Vector2 p = r.position;
			for (Transform t = rt; t != root; t = t.parent)
				p += (Vector2)t.localPosition;
			return p.x <= root.rect.xMin && p.y <= root.rect.yMin && p.x + r.width >= root.rect.xMax && p.y + r.height >= root.rect.yMax;
		}

		// The pointer moved off the object it was over (the host moved the mouse): pointer exit along its hierarchy.
		public static void Leave()
		{
			if (s_Hovered != null)
				Hover(null, new PointerEventData(EventSystem.current));
		}

		static bool Hover(GameObject go, PointerEventData data)
		{
			List<GameObject> oldChain = Chain(s_Hovered);
			List<GameObject> newChain = Chain(go);
			bool handled = false;
			foreach (GameObject old in oldChain)
				if (!newChain.Contains(old))
					Execute<IPointerExitHandler>(old, h => h.OnPointerExit(data), ref handled);
			handled = false;
			foreach (GameObject entered in newChain)
				if (!oldChain.Contains(entered))
					Execute<IPointerEnterHandler>(entered, h => h.OnPointerEnter(data), ref handled);
			s_Hovered = go;
			return handled;
		}

		static List<GameObject> Chain(GameObject go)
		{
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
				chain.Add(t.gameObject);
			return chain;
		}

		static GameObject Bubble<T>(GameObject go, System.Action<T> call, ref bool handled) where T : class, IEventSystemHandler
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				bool found = false;
				Execute(t.gameObject, call, ref found);
				if (found)
				{
					handled = true;
					return t.gameObject;
				}
			}
			return null;
		}

		static void Execute<T>(GameObject go, System.Action<T> call, ref bool handled) where T : class, IEventSystemHandler
		{
			if (go == null || !go.activeInHierarchy)
				return;
			foreach (Component c in go.GetComponents<Component>())
			{
				T handler = c as T;
				Behaviour b = c as Behaviour;
				if (handler == null || (b != null && !b.isActiveAndEnabled))
					continue;
				call(handler);
				handled = true;
			}
		}
	}
}
