/*
 * Runs the audio options window, where three sliders show and set the sound controller's music,
 * effects and voice volumes, and a play/pause toggle plays test sounds while an image pulses. Show
 * loads the current volumes into the sliders. Each slider's change handler marks the menu for
 * saving and passes the new value to the sound controller. A held D-pad direction starts a
 * coroutine that steps the focused slider until the button is released, and only one such
 * coroutine runs at a time. Hide stops a running audio test.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MAUMenuWindowAudio : MAUMenuWindow
{
	public Image audioTestAlpha;
	public GameObject buttonPlay;
	public GameObject buttonPause;

	public MAUMenuSlider musicSlider;
	public MAUMenuSlider effectsSlider;
	public MAUMenuSlider voicesSlider;

	// Test Audio
	private bool audioTestEnabled = false;

	/// <summary>
	/// Set on D-pad press and cleared on release. The repeat coroutines poll these flags to decide
	/// when to stop, and Show resets them so a release missed while the window was hidden cannot
	/// leave a slider stepping.
	/// </summary>
	private bool gamepadPressedRight = false;
	private bool gamepadPressedLeft = false;
	/// <summary>
	/// Handles used by StopSliderCoroutines to cancel the repeat coroutines. Each coroutine nulls
	/// its own handle when its loop ends.
	/// </summary>
	private Coroutine incrementCoroutine;
	private Coroutine decrementCoroutine;

	#region MAUMenuWindow

	public override void Initialize()
	{
		if (!initialized) {
			base.Initialize();

			// A zero-length tween starts the test image fully transparent.
			TweenAlphaUI.Begin(audioTestAlpha.gameObject, 0f, 0f);

			initialized = true;
		}
	}

	public override void Show()
	{
		base.Show();

		buttonPlay.SetActive(true);
		buttonPause.SetActive(false);
		TweenAlphaUI.Begin(audioTestAlpha.gameObject, 0f, 0f);

		this.focusableElements.FocusElement(0);

		gamepadPressedRight = false;
		gamepadPressedLeft = false;

		musicSlider.CurrentValue = MAUWorld.Instance.SoundController.MusicVolume;
		effectsSlider.CurrentValue = MAUWorld.Instance.SoundController.FXVolume;
		voicesSlider.CurrentValue = MAUWorld.Instance.SoundController.VoiceVolume;
	}

	public override void ShowEnds()
	{
		base.ShowEnds();
	}

	public override void Hide()
	{
		base.Hide();

		// Toggling through OnClickAudioTest clears audioTestEnabled, which ends the AudioTest loop
		// and stops the test sounds.
		if (audioTestEnabled) {
			OnClickAudioTest();
		}
	}

	#endregion

	/// <summary>
	/// Only the three listed names act; any other name does nothing. Unlike the focused-slider
	/// variants, this calls the overload without the false argument.
	/// </summary>
	public void IncrementSliderValue(string buttonName)
	{
		switch (buttonName) {
			case "ButtonMusic":
			musicSlider.IncrementValue();
			break;

			case "ButtonEffects":
			effectsSlider.IncrementValue();
			break;

			case "ButtonVoices":
			voicesSlider.IncrementValue();
			break;
		}
	}

	public void DecrementSliderValue(string buttonName)
	{
		switch (buttonName) {
			case "ButtonMusic":
			musicSlider.DecrementValue();
			break;

			case "ButtonEffects":
			effectsSlider.DecrementValue();
			break;

			case "ButtonVoices":
			voicesSlider.DecrementValue();
			break;
		}
	}

	/// <summary>
	/// Chooses the slider by the focused element's name. Nothing happens when no element is focused
	/// or the name matches none of the three.
	/// </summary>
	private void IncrementFocusedSliderValue()
	{
		if (this.focusableElements.CurrentElement != null) {
			switch (this.focusableElements.CurrentElement.Name) {
				case "ButtonMusic":
				musicSlider.IncrementValue(false);
				break;

				case "ButtonEffects":
				effectsSlider.IncrementValue(false);
				break;

				case "ButtonVoices":
				voicesSlider.IncrementValue(false);
				break;
			}
		}
	}

	private void DecrementFocusedSliderValue()
	{
		if (this.focusableElements.CurrentElement != null) {
			switch (this.focusableElements.CurrentElement.Name) {
				case "ButtonMusic":
				musicSlider.DecrementValue(false);
				break;

				case "ButtonEffects":
				effectsSlider.DecrementValue(false);
				break;

				case "ButtonVoices":
				voicesSlider.DecrementValue(false);
				break;
			}
		}
	}


	private void IncrementFocusedSliderValue_Gamepad()
	{
		// Stops both directions first, so pressing left while right is held switches direction
		// instead of running two steppers against each other.
		StopSliderCoroutines();

		incrementCoroutine = StartCoroutine(IncrementFocusedSliderValue_Coroutine());
	}

	private void DecrementFocusedSliderValue_Gamepad()
	{
		StopSliderCoroutines();

		decrementCoroutine = StartCoroutine(DecrementFocusedSliderValue_Coroutine());
	}

	private void StopSliderCoroutines()
	{
		if (incrementCoroutine != null) {
			StopCoroutine(incrementCoroutine);
			incrementCoroutine = null;
		}

		if (decrementCoroutine != null) {
			StopCoroutine(decrementCoroutine);
			decrementCoroutine = null;
		}
	}

	private IEnumerator IncrementFocusedSliderValue_Coroutine()
	{
		IncrementFocusedSliderValue();
		// Before auto-repeat starts there is a 0.5 s delay. For example, holding right for 1 s
		// gives one step at the press, then steps at about 0.5, 0.575 and so on up to 0.95 s,
		// roughly eight in total, depending on frame timing.
		yield return new WaitForSeconds(0.5f);

		while (gamepadPressedRight) {
			IncrementFocusedSliderValue();
			yield return new WaitForSeconds(0.075f);
		}

		incrementCoroutine = null;
	}

	private IEnumerator DecrementFocusedSliderValue_Coroutine()
	{
		DecrementFocusedSliderValue();
		yield return new WaitForSeconds(0.5f);

		while (gamepadPressedLeft) {
			DecrementFocusedSliderValue();
			yield return new WaitForSeconds(0.075f);
		}

		decrementCoroutine = null;
	}

	public void OnClickAudioTest()
	{
		if (audioTestEnabled == true) {
			// Desactivar
			audioTestEnabled = false;
			buttonPlay.SetActive(true);
			buttonPause.SetActive(false);

			if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad) {
				// In gamepad mode, stopping the test returns focus to element (0,0), and starting
				// it moves focus to (0,1).
				this.focusableElements.FocusElement(0, 0);
			}
		}
		else {
			// Activar
			audioTestEnabled = true;
			buttonPlay.SetActive(false);
			buttonPause.SetActive(true);

			if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad) {
				this.focusableElements.FocusElement(0, 1);
			}

			StartCoroutine(AudioTest());
		}
	}

	public void OnMusicValueChanged(MAUMenuSlider slider)
	{
		// Every change marks settings for saving before the volume is applied.
		MAUWorld.Instance.UIController.MenuWindowManager.MustSave = true;
		MAUWorld.Instance.SoundController.SetVolume(MAUSoundType.Music, slider.CurrentValue);
	}

	public void OnEffectsValueChanged(MAUMenuSlider slider)
	{
		MAUWorld.Instance.UIController.MenuWindowManager.MustSave = true;
		MAUWorld.Instance.SoundController.SetVolume(MAUSoundType.FX, slider.CurrentValue);
	}

	public void OnVoicesValueChanged(MAUMenuSlider slider)
	{
		MAUWorld.Instance.UIController.MenuWindowManager.MustSave = true;
		MAUWorld.Instance.SoundController.SetVolume(MAUSoundType.Voice, slider.CurrentValue);
	}

	#region Gamepad Input

	/// <summary>
	/// Accept presses the focused element and up/down move focus. Right/left set the held flag and
	/// begin the step-then-repeat cycle that OnGamepadButtonReleased ends.
	/// </summary>
	public override void OnGamepadButtonPressed(MAUGamePadButton button)
	{
		switch (button) {
			case MAUGamePadButton.Accept:
				this.focusableElements.PressCurrentElement();
				break;

			case MAUGamePadButton.DPadDown:
				this.focusableElements.FocusNextElement(MAUMenuWindow.WindowFocusableElements.Direction.Down);
				break;

			case MAUGamePadButton.DPadUp:
				this.focusableElements.FocusNextElement(MAUMenuWindow.WindowFocusableElements.Direction.Up);
				break;

			case MAUGamePadButton.DPadRight:
				gamepadPressedRight = true;
				IncrementFocusedSliderValue_Gamepad();
				break;

			case MAUGamePadButton.DPadLeft:
				gamepadPressedLeft = true;
				DecrementFocusedSliderValue_Gamepad();
				break;
		}
	}

	public override void OnGamepadButtonReleased(MAUGamePadButton button)
	{
		switch (button) {
			case MAUGamePadButton.DPadRight:
			gamepadPressedRight = false;
			break;

			case MAUGamePadButton.DPadLeft:
			gamepadPressedLeft = false;
			break;
		}
	}


	// Test Audio
	IEnumerator AudioTest()
	{
		MAUWorld.Instance.SoundController.PlayTestSounds();

		// Beats alternate between scale ranges 0.8–0.9 and 0.9–1, so the image visibly pulses.
		// Each tween lasts a random 0.1–0.25 s and the loop waits exactly that long, so each tween
		// starts as the previous one ends.
		bool pairIteration = true;
		TweenAlphaUI.Begin(audioTestAlpha.gameObject, 0.25f, 1f);

		while (audioTestEnabled) {
			float time = Random.Range(0.1f, 0.25f);

			float scale;
			if (!pairIteration) {
				scale = Random.Range(0.9f, 1f);
			}
			else {
				scale = Random.Range(0.8f, 0.9f);
			}
			pairIteration = !pairIteration;

			TweenScale.Begin(audioTestAlpha.gameObject, time, new Vector3(scale, scale, scale));

			yield return new WaitForSeconds(time);
		}

		// Once the flag clears, the image fades out and returns to scale 1 before the test sounds
		// stop.
		TweenAlphaUI.Begin(audioTestAlpha.gameObject, 0.25f, 0f);
		TweenScale.Begin(audioTestAlpha.gameObject, 0.25f, Vector3.one);

		MAUWorld.Instance.SoundController.StopTestSounds();
	}

	#endregion
}
