/*
 * Lets the player choose a graphics quality level and a screen resolution, keeping both as pending
 * choices until the window hides. Initialize builds the resolution list once, Show maps the saved
 * values onto that list's index, the arrow handlers step the index, and Hide writes changed values
 * to the config and asks for a restart. Resolutions are compared as strings of the form width x
 * height.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MAUMenuWindowGraphics : MAUMenuWindow
{
	public MAUMenuButtonGroup buttonGroup;
	private MAUGraphicQuality selectedGraphicQuality;
	public Text resolutionText;
	public MAUMenuButtonImage resolutionLeftArrow;
	public MAUMenuButtonImage resolutionRightArrow;
	private List<Res> resolutions = new List<Res>();
	private string currentResolution	= string.Empty;
	private int resolutionIndex			= -1;

	public override void Initialize()
	{
		if(!initialized)
		{
			base.Initialize();

			for(int i = 0; i < Screen.resolutions.Length; i++)
			{
				// Keeps aspect ratios up to 2:1; for example 1920x1080 (1.78) is kept and
				// 3840x1080 (3.56) is dropped.
				if((float)Screen.resolutions[i].width / (float)Screen.resolutions[i].height <= 2f) // Si no es multimonitor
				{
					resolutions.Add(new Res(Screen.resolutions[i].width, Screen.resolutions[i].height));
				}
			}
			// Falls back to the reference resolution so the list always has at least one entry.
			if(resolutions.Count == 0)
			{
				resolutions.Add(new Res(MAUConstants.REFERENCE_RESOLUTION_WIDTH, MAUConstants.REFERENCE_RESOLUTION_HEIGHT));
			}
			initialized = true;
		}
	}

	public override void Show()
	{
		base.Show();
		// Modo de gráficos actual
		selectedGraphicQuality = MAUSavedGamesManager.Instance.config.GetGraphicQuality();
		// The quality enum value doubles as the focus index, so the enum order must match the
		// layout of the quality buttons.
		focusableElements.FocusElement((int)selectedGraphicQuality, 0);
		if(buttonGroup != null)
		{
			// Button names are built from the enum name, e.g. High becomes HighButton.
			buttonGroup.SetSelected(selectedGraphicQuality.ToString() + "Button");
		}

		// Resolución actual
		if(MAUSavedGamesManager.Instance.config.resolution == null)
		{
			currentResolution = Screen.width + " x " + Screen.height;
		}
		else
		{
			currentResolution = MAUSavedGamesManager.Instance.config.resolution;
		}
		resolutionIndex = -1;
		for(int i = 0; i < resolutions.Count; i++)
		{
			if(currentResolution == resolutions[i].ToString())
			{
				resolutionIndex = i;
				break;
			}
		}
		if(resolutionIndex == -1) // No ha encontrado la resolución actual
		{
			// An unknown resolution selects the last list entry, and currentResolution is then
			// rewritten to that entry.
			resolutionIndex = resolutions.Count - 1;
		}
		currentResolution = resolutions[resolutionIndex].ToString();
		resolutionText.text = currentResolution;
		UpdateResolutionArrows();
	}

	public override void ShowEnds()
	{
		base.ShowEnds();
		resolutionText.GetComponent<MAUUIFocusable>().enabled = false;
		if(MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
		{
			focusableElements.FocusElement(0, 0);
		}
		UpdateResolutionArrows();
	}

	public override void Hide()
	{
		base.Hide();
		// Compares the pending choices with the saved config; only a difference saves and shows
		// the restart message.
		if(selectedGraphicQuality != MAUSavedGamesManager.Instance.config.GetGraphicQuality() || currentResolution != MAUSavedGamesManager.Instance.config.resolution)
		{
			WindowManager.LockInput(); // Se desbloqueará cuando se cierre el mensaje
			MAUFloatingTextManager.Instance.HideAll(0.05f);
			MAUSavedGamesManager.Instance.config.graphicQuality = selectedGraphicQuality.ToString();
			MAUSavedGamesManager.Instance.config.resolution = currentResolution;
			MAUSavedGamesManager.Instance.SaveConfig();
			MAUInfoMsg.ShowMessage("ChangesRestart_PC", MAUDialogCanvasInfo.InfoType.NORMAL, WindowManager.UnlockInput);
		}
	}

	private void UpdateResolutionArrows()
	{
		// Arrows disable at the ends of the list; with a single resolution both are disabled.
		resolutionLeftArrow.ButtonEnabled	= resolutionIndex > 0;
		resolutionRightArrow.ButtonEnabled	= resolutionIndex < resolutions.Count - 1;
		// Si hemos llegado a la resolución máxima o mínima mientras estamos con el mando
		if(MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
		{
			// If gamepad focus is on an arrow that just got disabled, focus moves to the other
			// arrow when it is enabled, otherwise to element (0, 0).
			if(focusableElements.CurrentElement == resolutionLeftArrow && !resolutionLeftArrow.ButtonEnabled)
			{
				if(resolutionRightArrow.ButtonEnabled)
				{
					focusableElements.FocusElement(1, 1);
				}
				else
				{
					focusableElements.FocusElement(0, 0);
				}
			}
			else if(focusableElements.CurrentElement == resolutionRightArrow && !resolutionRightArrow.ButtonEnabled)
			{
				if(resolutionLeftArrow.ButtonEnabled)
				{
					focusableElements.FocusElement(1, 0);
				}
				else
				{
					focusableElements.FocusElement(0, 0);
				}
			}
		}
	}

	/// <summary>
	/// Only records the choice; it is applied and saved in Hide. An unrecognised name logs an error
	/// and keeps the previous quality.
	/// </summary>
	public void OnQualityClicked(string quality)
	{
		switch(quality)
		{
			case "Medium":
				selectedGraphicQuality = MAUGraphicQuality.Medium;
				break;

			case "High":
				selectedGraphicQuality = MAUGraphicQuality.High;
				break;

			case "VeryHigh":
				selectedGraphicQuality = MAUGraphicQuality.VeryHigh;
				break;

			default:
				Debug.LogError("[MAUMenuWindowGraphics] Calidad no reconocida: " + quality);
				break;
		}
	}

	/// <summary>
	/// Steps one entry forward, ignoring the press at the last entry, and refreshes the label and
	/// arrows.
	/// </summary>
	public void OnResolutionIncreased()
	{
		if(resolutionIndex < resolutions.Count - 1)
		{
			++resolutionIndex;
			currentResolution = resolutions[resolutionIndex].ToString();
			resolutionText.text = currentResolution;
			UpdateResolutionArrows();
		}
	}

	public void OnResolutionDecreased()
	{
		if(resolutionIndex > 0)
		{
			--resolutionIndex;
			currentResolution = resolutions[resolutionIndex].ToString();
			resolutionText.text = currentResolution;
			UpdateResolutionArrows();
		}
	}

	private struct Res
	{
		private int width;
		private int height;

		public Res(int width, int height)
		{
			this.width	= width;
			this.height	= height;
		}

		public override string ToString()
		{
			return width + " x " + height;
		}
	}
}
