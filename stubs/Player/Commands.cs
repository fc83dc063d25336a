// The typed commands that stand in for the mouse, the keyboard, the gamepad and the screen, one a line.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
	public const string Help = "commands: wait N | click PATH | key KEYCODE | button NAME | axis NAME VALUE | mouse X Y | screen | quit";

	// Runs one command line; returns what to print, or null.
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return null;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "wait":
				Host.Frames(arg == "" ? 1 : int.Parse(arg));
				return null;
			case "click":
				return Host.Click(arg) ? null : "no active object " + arg;
			case "key":
				PlayerHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				return null;
			case "button":
				PlayerHost.PressButton(arg);
				return null;
			case "axis":
				string[] axis = arg.Split(' ');
				PlayerHost.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
				return null;
			case "mouse":
				string[] xy = arg.Split(' ');
				PlayerHost.MousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0f);
				UnityEngine.EventSystems.PlayerClick.Leave();
				return null;
			case "screen":
				return Screen();
			case "quit":
				Application.Quit();
				return null;
			default:
				return Help;
		}
	}

	// What the screen shows: the scene, then the active windows, dialogs, hotspots a click reaches, the items of an open inventory, visible texts and buttons, by hierarchy path.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat(CultureInfo.InvariantCulture, "scene {0} (frame {1}, {2:0.0}s)\n", SceneManager.GetActiveScene().name, Time.frameCount, Time.time);
		foreach (GameObject go in Host.All())
		{
			string path = Host.PathOf(go);
			if (go.GetComponent<MAUMenuWindow>() != null) sb.Append("window ").Append(path).Append('\n');
			MAUDialogCanvas dialog = go.GetComponent<MAUDialogCanvas>();
			if (dialog != null && dialog.imageBalloon.enabled) sb.Append("dialog ").Append(path).Append('\n');
			Text text = go.GetComponent<Text>();
			if (text != null && text.enabled && go.transform.parent.GetComponent<MAUUITextWithButtons>() == null && text.color.a > 0f && text.text.Trim() != "")
				sb.Append("text   ").Append(path).Append(": \"").Append(text.text.Replace("\n", "\\n")).Append("\"\n");
			MAUHotspot hotspot = go.GetComponent<MAUHotspot>();
			if (hotspot != null && hotspot.m_Collider != null && hotspot.IsColliderEnabled)
			{
				Vector3 at = Host.ScreenPoint(go);
				sb.AppendFormat(CultureInfo.InvariantCulture, "hotspot {0} at ({1:0}, {2:0})\n", path, at.x, at.y);
			}
			MAUInventoryItem item = go.GetComponent<MAUInventoryItem>();
			if (item != null && item.Inventory.IsShowing && item.GetCurrentStatus() != null && !item.GetCurrentStatus().HideInInventory)
				sb.Append("item   ").Append(path).Append('\n');
			Button button = go.GetComponent<Button>();
			if (button != null && button.isActiveAndEnabled && button.interactable)
				sb.Append("button ").Append(path).Append(OffScreen(go) ? " (off-screen)\n" : "\n");
		}
		return sb.ToString().TrimEnd('\n');
	}

	// Wholly outside the 1920x1080 canvas (UI code hides elements by moving them out).
	static bool OffScreen(GameObject go)
	{
		RectTransform rect = go.transform as RectTransform;
		if (rect == null) return false;
		Vector2 p = new Vector2(rect.rect.x + rect.rect.width / 2f, rect.rect.y + rect.rect.height / 2f);
		for (Transform t = rect; t.parent != null; t = t.parent) p += (Vector2)t.localPosition;
		return Mathf.Abs(p.x) - rect.rect.width / 2f >= 960f || Mathf.Abs(p.y) - rect.rect.height / 2f >= 540f;
	}
}
