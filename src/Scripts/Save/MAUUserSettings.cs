/*
 * Holds the player's language, UI, vibration, tutorial and volume options. Prepare copies them
 * from the running systems into this object, and Restore pushes them back. The field initializers
 * are the values a fresh instance starts with.
 */
using UnityEngine;

[System.Serializable]
public class MAUUserSettings
{
	public bool radialVeilEnabled = false;
	public string currentLanguage = "en";
	public string audioLanguage = "en";
	public bool gamepadVibrationEnabled = true;
	public bool tutorialEnabled = true;
	public int storyBoardGrid = 3;
	
	public float FXVolume = 0.8f;
	public float MusicVolume = 0.8f;
	public float VoiceVolume = 0.8f;

	public MAUUserSettings ()
		: base()
	{
	}

	/// <summary>
	/// Reads MAUWorld.Instance with no loaded check, unlike Restore, so the world and its UI and
	/// sound controllers must already exist.
	/// </summary>
	public void Prepare ()
	{
			currentLanguage = MAUWorld.Instance.LanguageManager.CurrentLanguage;
			audioLanguage = MAUWorld.Instance.LanguageManager.currentAudioLanguage;
			radialVeilEnabled = MAUWorld.Instance.UIController.ViewportUI.radialVeil.Enabled;
			gamepadVibrationEnabled = MAUGamePad.vibrationEnabled;
			tutorialEnabled = MAUInfoMsg.TutorialEnabled;
			storyBoardGrid = MAUWorld.Instance.UIController.StoryBoard.totalColumns;
			
			FXVolume = MAUWorld.Instance.SoundController.FXVolume;
			MusicVolume = MAUWorld.Instance.SoundController.MusicVolume;
			VoiceVolume = MAUWorld.Instance.SoundController.VoiceVolume;
	}

	public void Restore ()
	{
			// When the world is not loaded, nothing is applied and an error is logged instead.
			if (MAUWorld.isLoaded) {
				MAUWorld.Instance.LanguageManager.CurrentLanguage = currentLanguage;
				MAUWorld.Instance.LanguageManager.currentAudioLanguage = audioLanguage;
				MAUWorld.Instance.UIController.ViewportUI.radialVeil.Enabled = radialVeilEnabled;
				MAUGamePad.vibrationEnabled = gamepadVibrationEnabled;
				MAUInfoMsg.TutorialEnabled = tutorialEnabled;
				MAUWorld.Instance.UIController.StoryBoard.totalColumns = storyBoardGrid;

				// Volumes go through SetVolume by sound type, not through the properties that
				// Prepare reads.
				MAUWorld.Instance.SoundController.SetVolume (MAUSoundType.FX, FXVolume);
				MAUWorld.Instance.SoundController.SetVolume (MAUSoundType.Music, MusicVolume);
				MAUWorld.Instance.SoundController.SetVolume (MAUSoundType.Voice, VoiceVolume);
			} else {
				Debug.LogError ("[MAUUserSettings] MAUWorld no se ha inicializado, no se han podido restaurar los settings");
			}
	}

}
