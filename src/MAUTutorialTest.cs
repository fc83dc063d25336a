/*
 * Drives a tutorial test screen. The panel stays hidden until the MAUWorld instance reports it is
 * initialized. PlayTutorial then applies the chosen input mode and language and queues every tip
 * in messages through MAUInfoMsg. It re-shows the panel when a DialogEnds event arrives.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;


public class MAUTutorialTest : MonoBehaviour {
    public GameObject uiPanel;

	public Toggle inputMouse;
	public Toggle inputGamePad;
	public Toggle inputTouch;

    /// <summary>
    /// Tip keys passed to MAUInfoMsg.ShowTip, in this order.
    /// </summary>
    string[] messages = new string[] {
        "Move", "Teleport", "SettingsTeleport", "SelectHotspot", "CloseHotspot", "ExploreHotspot",
        "Subhotspots", "Items", "InfoItems", "ExploreInventory", "Combine", "PCPortrait",
        "NPCs", "Conversations", "MultipleAction", "SwapCharacter", "InterfaceIcons"
    };

    void Awake() {
        uiPanel.SetActive(false);
        StartCoroutine( Initialize() );
	}

    IEnumerator Initialize()
    {
        // Polls once per frame until the world instance exists and is initialized.
        while (MAUWorld.Instance == null || MAUWorld.Instance.isInitialized == false)
            yield return null;

        uiPanel.SetActive(true);
        MAUSL.UnlockInputAndShowCursor();
    }

    /// <summary>
    /// The toggles are checked in order, so when several are on the last one wins (Touch over
    /// GamePad over Mouse); with none on, the current mode stays.
    /// </summary>
    public void PlayTutorial(string language) {
		if (inputMouse.isOn) {
			MAUWorld.Instance.InputMode = MAUInputMode.Mouse;
		}

		if (inputGamePad.isOn) {
			MAUWorld.Instance.InputMode = MAUInputMode.GamePad;
		}

		if (inputTouch.isOn) {
			MAUWorld.Instance.InputMode = MAUInputMode.Touch;
		}

		// Refrescamos el estado del control del cursor.
		MAUInputMode auxInputMode = MAUWorld.Instance.InputMode;
		MAUWorld.Instance.InputMode = auxInputMode;

		MAUGamePad.currentGamepadType = MAUGamePad.MAUGamePadType.Xbox;

		MAUWorld.Instance.LanguageManager.CurrentLanguage = language;

        UnityEngine.Debug.Log("[MAUTutorial] Mostrando test de mensajes en '" + language + "' para input '" + MAUWorld.Instance.InputMode.ToString() + "'");

        uiPanel.SetActive(false);

        MAUInfoMsg.TutorialEnabled = true;

        // Mostramos todos los mensajes
        foreach (string message in messages)
        {
            MAUInfoMsg.ShowTip(message);
        }

        MAUMessaging.AddListener(GameEvent.DialogEnds, OnTutorialEnds, true);
    }

    private bool OnTutorialEnds(GameEvent gameEvent, object[] param)
    {
        uiPanel.SetActive(true);
        return false;
    }
}
