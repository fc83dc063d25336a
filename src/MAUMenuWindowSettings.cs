/*
 * Toggles tutorial hints, the radial veil and gamepad vibration, and saves user settings when
 * leaving for the main window. Show copies the current values into the checkboxes and wires their
 * callbacks. The tutorial and vibration handlers change their setting and raise the shared
 * MustSave flag, which HideEnds consumes.
 */
using UnityEngine;

public class MAUMenuWindowSettings : MAUMenuWindow
{
	public MAUMenuButton buttonTutorial;
	public MAUMenuButton buttonVPFocus;
	public MAUMenuButton buttonGamepadVibration;

	public override void Initialize()
	{
		if(!initialized)
		{
			base.Initialize();
			MAUMenuAnimationSlideOnShowHide animation = null;
			int activeElements = 0;
			for(int i = 0; i < focusableElements.elementColumns[0].elements.Length; i++) // Sólo hay una columna, la de los botones
			{
				if(focusableElements.elementColumns[0].elements[i].isActiveAndEnabled)
				{
					animation = focusableElements.elementColumns[0].elements[i].GetComponent<MAUMenuAnimationSlideOnShowHide>();
					if(animation != null)
					{
						// Buttons alternate slide sides over active entries only, starting from
						// the right.
						animation.animationSide = (activeElements % 2 == 0) ? MAUMenuAnimationSlideOnShowHide.Side.Right : MAUMenuAnimationSlideOnShowHide.Side.Left;
					}
					++activeElements;
				}
			}

			initialized = true;
		}
	}

	public override void Show()
	{
		base.Show();

		// Each checkbox gets its value before its handler is attached.
		if(buttonTutorial != null && buttonTutorial.gameObject.activeInHierarchy)
		{
			buttonTutorial.checkBox.Selected = MAUInfoMsg.TutorialEnabled;
			buttonTutorial.checkBox.onValueChanged = OnClickTutorial;
		}
		if(buttonVPFocus != null && buttonVPFocus.gameObject.activeInHierarchy)
		{
			buttonVPFocus.checkBox.Selected = MAUWorld.Instance.UIController.ViewportUI.radialVeil.Enabled;
			buttonVPFocus.checkBox.onValueChanged = OnClickRadialVeil;
		}
		if(buttonGamepadVibration != null && buttonGamepadVibration.gameObject.activeInHierarchy)
		{
			buttonGamepadVibration.checkBox.Selected = MAUGamePad.vibrationEnabled;
			buttonGamepadVibration.checkBox.onValueChanged = OnClickGamepadVibration;
		}
		// The vibration toggle is usable only with a gamepad; OnInputModeChanged keeps this in
		// sync.
		buttonGamepadVibration.ButtonEnabled = MAUWorld.Instance.InputMode == MAUInputMode.GamePad;
	}

	public override void ShowEnds()
	{
		base.ShowEnds();
		if(MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
		{
			focusableElements.FocusElement(0, 0);
		}
	}

	public override void Hide()
	{
		base.Hide();
		// Clears floating texts such as the Back prompt shown by the language window.
		MAUFloatingTextManager.Instance.HideAll(0.05f);
	}

	public override void HideEnds()
	{
		base.HideEnds();
		// Saving is deferred until the player returns to the main window, so several changes in
		// sub-windows produce one save.
		if(MAUWorld.Instance.UIController.MenuWindowManager.nextWindow is MAUMenuWindowMain && MAUWorld.Instance.UIController.MenuWindowManager.MustSave)
		{
			MAUSavedGamesManager.Instance.SaveUserSettings();
			MAUWorld.Instance.UIController.MenuWindowManager.MustSave = false;
		}
	}

	public override void OnInputModeChanged(MAUInputMode inputMode)
	{
		base.OnInputModeChanged(inputMode);
		buttonGamepadVibration.ButtonEnabled = MAUWorld.Instance.InputMode == MAUInputMode.GamePad;
	}

	public void OnClickControls()
	{
		WindowManager.Show(MAUMenuWindowManager.Window.ControlsPC);
	}

	public void OnClickTutorial(bool enabled)
	{
		MAUInfoMsg.TutorialEnabled = enabled;
		MAUWorld.Instance.UIController.MenuWindowManager.MustSave = true;
	}

	public void OnClickRadialVeil(bool enabled)
	{
	}

	public void OnClickGamepadVibration(bool enabled)
	{
		MAUGamePad.vibrationEnabled = enabled;
		MAUWorld.Instance.UIController.MenuWindowManager.MustSave = true;

		if(enabled)
		{
			// Turning vibration on triggers a vibration on the small motor as feedback.
			MAUGamePad.Instance.Vibrate(MAUGamePad.VibrationMotor.Small, 0.5f, 0.25f);
		}
	}
}
