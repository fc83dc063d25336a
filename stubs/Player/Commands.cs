// The typed commands that stand in for the mouse, the keyboard, the gamepad and the screen, one a line.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
	public const string Help = "commands: wait N | click [PATH] | key KEYCODE | button NAME | axis NAME VALUE | pad [NAME] | mouse X Y | down BUTTON | up BUTTON | screen | quit";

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
				if (arg == "") PlayerHost.PressMouse(0);
				return arg == "" || Host.Click(arg) ? null : "no active object " + arg;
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
			case "pad":
				PlayerHost.PlugJoysticks(arg == "" ? new string[0] : new[] { arg });
				return null;
			case "mouse":
				string[] xy = arg.Split(' ');
				Host.MoveMouse(new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0f));
				return null;
			case "down":
				PlayerHost.MouseDown(int.Parse(arg));
				return null;
			case "up":
				PlayerHost.MouseUp(int.Parse(arg));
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

	// What the screen shows: the scene, then the active windows, dialogs, open viewports, hotspots a click reaches, the player where he stands, the items of an open inventory, visible texts and buttons, by hierarchy path.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat(CultureInfo.InvariantCulture, "scene {0} (frame {1}, {2:0.0}s)\n", SceneManager.GetActiveScene().name, Time.frameCount, Time.time);
		foreach (GameObject go in Host.All())
		{
			string path = Host.PathOf(go);
			if (go.GetComponent<MAUMenuWindow>() != null) sb.Append("window ").Append(path).Append('\n');
			MAUConversationOptionController option = go.GetComponent<MAUConversationOptionController>();
			if (option != null && option.m_TicGameObject.activeSelf) sb.Append("tick   ").Append(path).Append('\n');
			MAUDialogCanvas dialog = go.GetComponent<MAUDialogCanvas>();
			if (dialog != null && dialog.imageBalloon.enabled) sb.Append("dialog ").Append(path).Append('\n');
			Text text = go.GetComponent<Text>();
			MAUUITextWithButtons withButtons = go.GetComponent<MAUUITextWithButtons>();
			if (text != null && text.enabled && go.transform.parent.GetComponent<MAUUITextWithButtons>() == null && (withButtons == null ? text.color.a : withButtons.alpha) > 0f && text.text.Trim() != "")
				sb.Append("text   ").Append(path).Append(": \"").Append(text.text.Replace("\n", "\\n")).Append("\"\n");
			if (go.GetComponent<MAUViewport3D>() != null)
				sb.Append("viewport ").Append(path).Append(MAUWorld.Instance.UIController.ViewportUI.radialVeil.Enabled ? " (radial veil)\n" : "\n");
			MAUHotspot hotspot = go.GetComponent<MAUHotspot>();
			if (hotspot != null && hotspot.m_Collider != null && hotspot.IsColliderEnabled)
			{
				Vector3 at = Host.ScreenPoint(go);
				sb.AppendFormat(CultureInfo.InvariantCulture, "hotspot {0} at ({1:0}, {2:0})\n", path, at.x, at.y);
			}
			if (MAUWorld.Instance != null && MAUWorld.Instance.CurrentPlayer != null && go == MAUWorld.Instance.CurrentPlayer.gameObject && !MAUViewportManager.Instance.HasViewportsOpened)
			{
				Vector3 at = Host.ScreenPoint(go);
				sb.AppendFormat(CultureInfo.InvariantCulture, "player {0} at ({1:0}, {2:0}) {3}\n", path, at.x, at.y, MAUWorld.Instance.CurrentPlayer.playerState);
			}
			MAUStoryBoardElement element = go.GetComponent<MAUStoryBoardElement>();
			if (element != null) sb.Append("story  ").Append(path).Append(": ").Append(element.savegameFile).Append(" \"").Append(element.dialogRow.GetTranslatedText(string.Empty)).Append("\"\n");
			MAUInventoryItem item = go.GetComponent<MAUInventoryItem>();
			if (item != null && item.Inventory.IsShowing && item.GetCurrentStatus() != null && !item.GetCurrentStatus().HideInInventory)
				sb.Append("item   ").Append(path).Append('\n');
			Button button = go.GetComponent<Button>();
			if (button != null && button.isActiveAndEnabled && button.interactable)
				sb.Append("button ").Append(path).Append(CheckBox(go)).Append(OffScreen(go) ? " (off-screen)\n" : "\n");
			else if (button != null && button.isActiveAndEnabled && go.GetComponent<MAUMenuButton>() != null)
				sb.Append("button ").Append(path).Append(CheckBox(go)).Append(" (disabled)\n");
			MAUMenuSlider slider = go.GetComponent<MAUMenuSlider>();
			if (slider != null)
				sb.AppendFormat(CultureInfo.InvariantCulture, "slider {0}: {1:0.00}\n", path, slider.CurrentValue);
		}
		return sb.ToString().TrimEnd('\n');
	}

	// A menu checkbox's state after its button; the choice of a button group (its check icon on the chosen button).
	static string CheckBox(GameObject go)
	{
		MAUMenuButton button = go.GetComponent<MAUMenuButton>();
		if (button == null) return "";
		if (button.checkBox != null) return button.checkBox.Selected ? " [x]" : " [ ]";
		MAUMenuCheck check = go.GetComponentInChildren<MAUMenuCheck>();
		return check != null && check.CurrentState != MAUMenuElement.State.Disabled ? " (chosen)" : "";
	}

	// Wholly outside the 1920x1080 canvas (UI code hides elements by moving them out).
	// Or outside a Mask above it, which clips it.
	static bool OffScreen(GameObject go)
	{
		RectTransform rect = go.transform as RectTransform;
		if (rect == null) return false;
		Vector2 p = new Vector2(rect.rect.x + rect.rect.width / 2f, rect.rect.y + rect.rect.height / 2f);
		for (Transform t = rect; t.parent != null; t = t.parent)
		{
			p += (Vector2)t.localPosition;
			RectTransform mask = t.parent as RectTransform;
			if (mask != null && mask.GetComponent<Mask>() != null && !mask.rect.Contains(p)) return true;
		}
		return Mathf.Abs(p.x) - rect.rect.width / 2f >= 960f || Mathf.Abs(p.y) - rect.rect.height / 2f >= 540f;
	}
}
