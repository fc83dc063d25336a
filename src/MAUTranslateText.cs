/*
 * Sets the attached Text's font and string from the info-message table, looked up first by the
 * translate key and then by the current input mode's name, on Start and on every enable.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class MAUTranslateText : MonoBehaviour {
	public string translate;
	private UnityEngine.UI.Text text;

	void Awake() {
		text = GetComponent<UnityEngine.UI.Text>();
	}
	void Start() {
		Translate();
	}
	void OnEnable() {
		Translate();
	}

	private void Translate() {
		if(text != null) {
			text.font = MAUWorld.Instance.UIController.GetLanguageFont();
			text.text = MAUInfoMsg.infoMsgRows[translate][MAUWorld.Instance.InputMode.ToString()].GetTranslatedText(string.Empty);
		}
	}
}
