/*
 * Shows the subtitle and voice language choices, each as a button group plus a flag image. While
 * buttons are focused, LateUpdate previews the first focused language on the flags and voice
 * buttons, falling back to the active languages when nothing is focused. Clicking a button sets
 * the language on the language manager and flags the menu for saving. Flag sprites come from two
 * dictionaries built once in Initialize from the inspector arrays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class MAUMenuWindowLanguage : MAUMenuWindow
{
	public Image flagSubtitles;
	public Image flagVoices;
	public MAUMenuButtonGroup groupSubtitles;
	public MAUMenuButtonGroup groupVoices;

	public Sprite subtitlesFlagUK;
	public Sprite voicesFlagUK;

	public MAUMenuButton[] voicesButtons;

	public LanguageFlag[] subtitlesFlags;
	public LanguageFlag[] voicesFlags;
	private Dictionary<MAULanguage, LanguageFlag> subtitlesFlagDict	= new Dictionary<MAULanguage, LanguageFlag>();
	private Dictionary<MAULanguage, LanguageFlag> voicesFlagDict	= new Dictionary<MAULanguage, LanguageFlag>();

	/// <summary>
	/// Focused languages in focus order, without duplicates; index 0 drives the preview and both
	/// lists are cleared on each Show.
	/// </summary>
	private List<MAULanguage> focusedSubtitlesLanguage = new List<MAULanguage>();
	private List<MAULanguage> focusedVoicesLanguage = new List<MAULanguage>();

	public override void Initialize()
	{
		if(!initialized)
		{
			base.Initialize();

			LoadFlagDictionary(subtitlesFlags, subtitlesFlagDict, true);
			LoadFlagDictionary(voicesFlags, voicesFlagDict, false);
			// Column 0 slides in from the left with delays from 0.0 to 0.4 seconds, column 1 from
			// the right with 0.1 to 0.3.
			SetButtonsAnimationDelays(0, MAUMenuAnimationSlideOnShowHide.Side.Left, 0.0f, 0.4f);
			SetButtonsAnimationDelays(1, MAUMenuAnimationSlideOnShowHide.Side.Right, 0.1f, 0.3f);

			initialized = true;
		}
	}

	private void SetButtonsAnimationDelays(int focusableElementsColumn, MAUMenuAnimationSlideOnShowHide.Side animationSide, float minDelay, float maxDelay)
	{
		// A first pass counts the active elements, which is needed to spread the delays before the
		// second pass assigns them.
		int activeElements = 0;
		for(int i = 0; i < focusableElements.elementColumns[focusableElementsColumn].elements.Length; i++)
		{
			if(focusableElements.elementColumns[focusableElementsColumn].elements[i].isActiveAndEnabled)
			{
				++activeElements;
			}
		}
		if(activeElements > 0)
		{
			MAUMenuAnimationSlideOnShowHide animation = null;
			int counter = 1;
			for(int i = 0; i < focusableElements.elementColumns[focusableElementsColumn].elements.Length; i++)
			{
				if(focusableElements.elementColumns[focusableElementsColumn].elements[i].isActiveAndEnabled)
				{
					animation = focusableElements.elementColumns[focusableElementsColumn].elements[i].GetComponent<MAUMenuAnimationSlideOnShowHide>();
					if(animation != null)
					{
						animation.animationSide				= animationSide;
						// The counter starts at 1, so with four active elements and range 0 to 0.4
						// the show delays are 0.1, 0.2, 0.3 and 0.4.
						animation.onShowAnimationDelay		= Mathf.Lerp(minDelay, maxDelay, (float)counter / (float)activeElements);
						// Hide delays reverse the order, 0.3, 0.2, 0.1 and 0.0 in that example, so
						// the last element to appear leaves first.
						animation.onHideAnimationDelay		= maxDelay - animation.onShowAnimationDelay;
					}
					++counter;
				}
			}
		}
	}

	private void LoadFlagDictionary(LanguageFlag[] from, Dictionary<MAULanguage, LanguageFlag> to, bool subtitlesFlags)
	{
		for(int i = 0; i < from.Length; i++)
		{
			// A duplicate language only logs an error; the first entry wins.
			if(to.ContainsKey(from[i].flagLanguage))
			{
				Debug.LogError("[MAUMenuWindowLanguage] Hay una bandera repetida en uno de los diccionarios");
			}
			else if(from[i].flagLanguage == MAULanguage.DEFAULT)
			{
				if(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours == 1) // Windows y Steam nos marcan dos zonas horarias distintas con lo que nos toca hacer esto
				{
					// When the local UTC offset is one hour, the DEFAULT entry gets a new flag
					// using the UK sprite of the matching kind instead of the inspector sprite.
					LanguageFlag defaultLanguageFlag = new LanguageFlag();
					defaultLanguageFlag.flagLanguage = from[i].flagLanguage;
					defaultLanguageFlag.flagSprite = subtitlesFlags ? subtitlesFlagUK : voicesFlagUK;
					to.Add(defaultLanguageFlag.flagLanguage, defaultLanguageFlag);
				}
				else // Si Steam coincide con la zona horaria de Windows
				{
					to.Add(from[i].flagLanguage, from[i]);
				}
			}
			else
			{
				to.Add(from[i].flagLanguage, from[i]);
			}
		}
	}

	public override void Show()
	{
		base.Show();
		// Button names are the prefix plus the enum name, so group children must be named to
		// match.
		groupSubtitles.SetSelected("ButtonSubtitles" + MAUWorld.Instance.LanguageManager.CurrentLanguageEnum.ToString());
		groupVoices.SetSelected("ButtonVoices" + MAUWorld.Instance.LanguageManager.AudioLanguageEnum.ToString());

		UpdateVoicesLanguage(MAUWorld.Instance.LanguageManager.AudioLanguageEnum);
		UpdateVoiceFlag(MAUWorld.Instance.LanguageManager.AudioLanguageEnum);
		UpdateSubtitlesFlag(MAUWorld.Instance.LanguageManager.CurrentLanguageEnum);
		// Clearing the focus lists makes the preview start from the active languages.
		focusedSubtitlesLanguage = new List<MAULanguage>();
		focusedVoicesLanguage = new List<MAULanguage>();
	}

	public override void ShowEnds()
	{
		base.ShowEnds();
		if(MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
		{
			// Maps the current subtitle language to the index of its button so the gamepad cursor
			// starts there; a language with no case uses index 0.
			int column = 0;
			switch(MAUWorld.Instance.LanguageManager.CurrentLanguageEnum)
			{
				case MAULanguage.FRENCH:
					column = 1;
					break;

				case MAULanguage.GERMAN:
					column = 2;
					break;

				case MAULanguage.SPANISH:
					column = 3;
					break;

				case MAULanguage.ITALIAN:
					column = 4;
					break;

				case MAULanguage.DUTCH:
					column = 5;
					break;

				case MAULanguage.PORTUGUESE:
					break;

				case MAULanguage.POLISH:
					column = 7;
					break;

				case MAULanguage.RUSSIAN:
					column = 8;
					break;
			}
			focusableElements.FocusElement(0, column);
		}
	}

	public override void Hide()
	{
		base.Hide();
	}

	private void LateUpdate()
	{
		if(!Initialized || MAUWorld.Instance == null || !MAUWorld.Instance.isInitialized)
		{
			return;
		}
		// Runs every frame once the world is ready, so the flags follow focus changes without
		// extra callbacks.
		UpdateVoicesLanguage(focusedSubtitlesLanguage.Count > 0 ? focusedSubtitlesLanguage[0] : MAUWorld.Instance.LanguageManager.CurrentLanguageEnum);
		UpdateSubtitlesFlag(focusedSubtitlesLanguage.Count > 0 ? focusedSubtitlesLanguage[0] : MAUWorld.Instance.LanguageManager.CurrentLanguageEnum);
		UpdateVoiceFlag(focusedVoicesLanguage.Count > 0 ? focusedVoicesLanguage[0] : MAUWorld.Instance.LanguageManager.AudioLanguageEnum);
	}

	public void OnFocusSubtitlesElement(string languageAcronym)
	{
		MAULanguage focusedLanguage = MAUWorld.Instance.LanguageManager.GetLanguageEnum(languageAcronym);
		// Skipping duplicates lets one unfocus call, which removes a single occurrence, clear the
		// language.
		if(!focusedSubtitlesLanguage.Contains(focusedLanguage))
		{
			focusedSubtitlesLanguage.Add(focusedLanguage);
		}
	}

	public void OnUnfocusSubtitlesElement(string languageAcronym)
	{
		MAULanguage unfocusedLanguage = MAUWorld.Instance.LanguageManager.GetLanguageEnum(languageAcronym);
		focusedSubtitlesLanguage.Remove(unfocusedLanguage);
	}

	public void OnClickSubtitlesElement(string languageAcronym)
	{
		MAUWorld.Instance.LanguageManager.CurrentLanguage			= languageAcronym;
		// The settings window saves and clears this flag when it hides toward the main window.
		MAUWorld.Instance.UIController.MenuWindowManager.MustSave	= true;
		if(MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
		{
			// With a gamepad, floating texts are replaced by the Back prompt at (50, reference
			// height minus 50).
			MAUFloatingTextManager.Instance.HideAll(0.05f);
			MAUFloatingTextManager.Instance.ShowText(MAUWorld.Instance.Script.GetGeneralStringText("Back", string.Empty), 50, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.LeftDown, TextAlignment.Center, 0.05f);
		}
	}

	public void OnFocusVoicesElement(string languageAcronym)
	{
		MAULanguage focusedLanguage = MAUWorld.Instance.LanguageManager.GetLanguageEnum(languageAcronym);
		if(!focusedVoicesLanguage.Contains(focusedLanguage))
		{
			focusedVoicesLanguage.Add(focusedLanguage);
		}
	}

	public void OnUnfocusVoicesElement(string languageAcronym)
	{
		MAULanguage unfocusedLanguage = MAUWorld.Instance.LanguageManager.GetLanguageEnum(languageAcronym);
		focusedVoicesLanguage.Remove(unfocusedLanguage);
	}

	public void OnClickVoicesElement(string languageAcronym)
	{
		MAUWorld.Instance.LanguageManager.currentAudioLanguage		= languageAcronym;
		MAUWorld.Instance.UIController.MenuWindowManager.MustSave	= true;
	}

	private void UpdateVoicesLanguage(MAULanguage language)
	{
		// A missing voice button array leaves the voice buttons unchanged.
		if(voicesButtons == null)
		{
			return;
		}
		for(int i = 0; i < voicesButtons.Length; i++)
		{
			voicesButtons[i].UpdateButtonLanguage(language);
		}
	}

	private void UpdateSubtitlesFlag(MAULanguage language)
	{
		if(subtitlesFlagDict.ContainsKey(language))
		{
			flagSubtitles.sprite = subtitlesFlagDict[language].flagSprite;
		}
		else
		{
			// A language without a flag logs an error and clears the sprite; LateUpdate will log
			// this every frame.
			Debug.LogError("[MAUMenuWindowLanguage] No hay bandera de subtitulos para el lenguaje " + language);
			flagSubtitles.sprite = null;
		}
	}

	private void UpdateVoiceFlag(MAULanguage language)
	{
		if(voicesFlagDict.ContainsKey(language))
		{
			flagVoices.sprite = voicesFlagDict[language].flagSprite;
		}
		else
		{
			Debug.LogError("[MAUMenuWindowLanguage] No hay bandera de voces para el lenguaje " + language);
			flagVoices.sprite = null;
		}
	}

	[Serializable]
	public class LanguageFlag
	{
		public MAULanguage	flagLanguage;
		public Sprite		flagSprite;
	}
}
