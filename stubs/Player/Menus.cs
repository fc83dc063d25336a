// The pause menu of UI/Canvas_UI: the eleven windows with the buttons, checkboxes, sliders and groups their code reads,
// wired as in the inspector, each button sliding in and out with its window; and the menu prefabs the code loads.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Window = MAUMenuWindowManager.Window;

public static partial class Prefabs
{
	static void RegisterMenus()
	{
		PlayerHost.RegisterPrefab("UI/Menu/CheckBox", Build.Add<MAUMenuCheckBox>(Build.Asset("CheckBox", true)).gameObject);
		PlayerHost.RegisterPrefab("UI/Menu/CheckIcon", Build.Add<MAUMenuCheck>(Build.Asset("CheckIcon", true)).gameObject);
	}

	static MAUMenuWindowManager MenuWindowManager(Transform parent)
	{
		MAUMenuWindowManager manager = Build.Child<MAUMenuWindowManager>(parent, "MenuWindowManager", "nextWindow");
		Stretch(manager.transform);
		CornerButton(manager.buttonClose, new Vector2(1f, 1f), manager, "OnButtonClosePressed");
		CornerButton(manager.buttonBack, new Vector2(0f, 1f), manager, "OnButtonBackPressed");
		Transform windows = Build.Object("Windows", manager.transform, true).transform;
		MainWindow(windows);
		MenuWindow<MAUMenuWindow>(windows, "Story", Window.Main);
		LanguageWindow(windows);
		AudioWindow(windows);
		GraphicsWindow(windows);
		ControlsWindow(windows, "Controls");
		MenuWindow<MAUMenuWindowWeb>(windows, "Web", Window.Main);
		CreditsWindow(windows);
		SettingsWindow(windows);
		MenuWindow<MAUMenuWindowDemoFinalWindow>(windows, "DemoFinalWindow", Window.NONE);
		ControlsWindow(windows, "ControlsPC");
		manager.gameObject.SetActive(false);
		return manager;
	}

	static void Stretch(Transform t)
	{
		RectTransform rect = (RectTransform)t;
		rect.anchorMin = Vector2.zero;
		rect.anchorMax = Vector2.one;
		rect.sizeDelta = Vector2.zero;
	}

	// The close and back buttons: 96 px squares hanging from the top corners (the code slides them in and out).
	static void CornerButton(GameObject go, Vector2 pivot, MAUMenuWindowManager manager, string method)
	{
		RectTransform rect = (RectTransform)go.transform;
		rect.pivot = pivot;
		rect.sizeDelta = new Vector2(96f, 96f);
		rect.anchoredPosition = new Vector2((pivot.x - 0.5f) * MAUConstants.REFERENCE_RESOLUTION_WIDTH, MAUConstants.REFERENCE_RESOLUTION_HEIGHT / 2f + 96f);
		Build.OnClick(Build.Add<Button>(go), manager, method, null);
	}

	static T MenuWindow<T>(Transform parent, string name, Window previous, params string[] leaveNull) where T : MAUMenuWindow
	{
		T window = Build.Child<T>(parent, name, leaveNull);
		Stretch(window.transform);
		window.previousWindow = previous;
		window.gameObject.SetActive(false);
		return window;
	}

	static void Columns(MAUMenuWindow window, params MAUMenuButton[][] columns)
	{
		window.focusableElements.elementColumns = new MAUMenuWindow.WindowVerticalFocusableElements[columns.Length];
		for (int i = 0; i < columns.Length; i++)
			window.focusableElements.elementColumns[i] = new MAUMenuWindow.WindowVerticalFocusableElements { elements = columns[i] };
	}

	// A menu button sliding in and out with its window; a click calls target.method(argument).
	static T MenuButton<T>(Transform parent, string name, MonoBehaviour target, string method, object argument = null) where T : MAUMenuButton
	{
		T button = Build.Child<T>(parent, name);
		((RectTransform)button.transform).sizeDelta = new Vector2(400f, 80f);
		Build.Add<MAUMenuAnimationSlideOnShowHide>(button.gameObject);
		if (method != null) Build.OnEvent(button.onClick, button.gameObject, target, method, argument);
		return button;
	}

	static MAUMenuButton MenuButton(Transform parent, string name, MonoBehaviour target, string method, object argument = null)
	{
		return MenuButton<MAUMenuButton>(parent, name, target, method, argument);
	}

	static MAUMenuButton OpenButton(Transform parent, string name, Window window)
	{
		MAUMenuButton button = MenuButton(parent, name, null, null);
		Build.Add<MAUMenuButtonActionOpenMenu>(button.gameObject).windowToOpen = window;
		return button;
	}

	static MAUMenuButton CheckButton(Transform parent, string name)
	{
		MAUMenuButton button = MenuButton(parent, name, null, null);
		button.isCheckBox = true;
		return button;
	}

	static void MainWindow(Transform windows)
	{
		MAUMenuWindowMain main = MenuWindow<MAUMenuWindowMain>(windows, "Main", Window.NONE);
		Transform t = main.transform;
		MAUMenuButton continueButton = MenuButton(t, "ContinueButton", main, "OnClickContinueButton");
		MAUMenuButton story = MenuButton(t, "StoryButton", main, "OnClickStoryButton");
		MAUMenuButton settings = OpenButton(t, "SettingsButton", Window.Settings);
		MAUMenuButton credits = OpenButton(t, "CreditsButton", Window.Credits);
		MAUMenuButton web = OpenButton(t, "WebButton", Window.Web);
		main.webButton = Build.Add<MAUEnableDisableCheckingIncidentImproved>(web.gameObject);
		main.webButton.condition = MAUEnableDisableCheckingIncidentImproved.Conditions.AND;
		MAUMenuButton mainMenu = MenuButton(t, "MainMenuButton", main, "OnClickMainMenu");
		MAUMenuButton exit = MenuButton(t, "ExitButton", main, "OnClickExitGame");
		Columns(main, new[] { continueButton, story, settings, credits, web, mainMenu, exit });
	}

	static void SettingsWindow(Transform windows)
	{
		MAUMenuWindowSettings settings = MenuWindow<MAUMenuWindowSettings>(windows, "Settings", Window.Main);
		Transform t = settings.transform;
		MAUMenuButton language = OpenButton(t, "LanguageButton", Window.Language);
		MAUMenuButton audio = OpenButton(t, "AudioButton", Window.Audio);
		MAUMenuButton graphics = OpenButton(t, "GraphicsButton", Window.Graphics);
		MAUMenuButton controls = MenuButton(t, "ControlsButton", settings, "OnClickControls");
		settings.buttonTutorial = CheckButton(t, "TutorialButton");
		settings.buttonGamepadVibration = CheckButton(t, "GamepadVibrationButton");
		Columns(settings, new[] { language, audio, graphics, controls, settings.buttonTutorial, settings.buttonGamepadVibration });
	}

	// Audio: the test's button with its play and pause icons, then a row per volume with its slider (pressed, it follows the held mouse).
	static void AudioWindow(Transform windows)
	{
		MAUMenuWindowAudio audio = MenuWindow<MAUMenuWindowAudio>(windows, "Audio", Window.Settings);
		Transform t = audio.transform;
		MAUMenuButton test = MenuButton(t, "AudioTestButton", audio, "OnClickAudioTest");
		audio.buttonPlay.transform.SetParent(test.transform, false);
		audio.buttonPause.transform.SetParent(test.transform, false);
		MAUMenuButton music = MenuButton(t, "ButtonMusic", null, null);
		MAUMenuButton effects = MenuButton(t, "ButtonEffects", null, null);
		MAUMenuButton voices = MenuButton(t, "ButtonVoices", null, null);
		audio.musicSlider = Slider(music.transform, audio, "OnMusicValueChanged");
		audio.effectsSlider = Slider(effects.transform, audio, "OnEffectsValueChanged");
		audio.voicesSlider = Slider(voices.transform, audio, "OnVoicesValueChanged");
		Columns(audio, new[] { test, music, effects, voices });
	}

	static MAUMenuSlider Slider(Transform parent, MAUMenuWindowAudio audio, string method)
	{
		MAUMenuSlider slider = Build.Child<MAUMenuSlider>(parent, "Slider");
		Build.OnEvent(slider.onValueChanged, slider.gameObject, audio, method, slider);
		EventTrigger.Entry press = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
		Build.OnEvent(press.callback, slider.gameObject, slider, "OnPressed", null);
		Build.Add<EventTrigger>(slider.gameObject).triggers.Add(press);
		return slider;
	}

	// Graphics: the quality group (its buttons named after MAUGraphicQuality), the resolution between its arrows.
	static void GraphicsWindow(Transform windows)
	{
		MAUMenuWindowGraphics graphics = MenuWindow<MAUMenuWindowGraphics>(windows, "Graphics", Window.Settings, "buttonGroup");
		Transform t = graphics.transform;
		graphics.buttonGroup = Build.Child<MAUMenuButtonGroup>(t, "QualityGroup");
		MAUMenuButton[] qualities = new MAUMenuButton[3];
		for (int i = 0; i < qualities.Length; i++)
		{
			string quality = ((MAUGraphicQuality)i).ToString();
			qualities[i] = MenuButton(graphics.buttonGroup.transform, quality + "Button", graphics, "OnQualityClicked", quality);
		}
		Build.Add<MAUUIFocusable>(graphics.resolutionText.gameObject);
		graphics.resolutionLeftArrow = MenuButton<MAUMenuButtonImage>(t, "ResolutionLeft", graphics, "OnResolutionDecreased");
		graphics.resolutionRightArrow = MenuButton<MAUMenuButtonImage>(t, "ResolutionRight", graphics, "OnResolutionIncreased");
		Columns(graphics, qualities, new MAUMenuButton[] { graphics.resolutionLeftArrow, graphics.resolutionRightArrow });
	}

	// Controls: the input-mode group, a column per mode as MAUMenuWindowControls.InputModeToColumn counts them, a focused mode's button
	// showing its controls; the lists of texts shown with the controller's picture, each child a GeneralStrings key.
	static void ControlsWindow(Transform windows, string name)
	{
		MAUMenuWindowControls controls = MenuWindow<MAUMenuWindowControls>(windows, name, Window.Settings, "buttonGroup");
		controls.buttonGroup = Build.Child<MAUMenuButtonGroup>(controls.transform, "InputGroup");
		Transform t = controls.buttonGroup.transform;
		Columns(controls, new[] { ControlsButton(t, controls, "GamePad") }, new[] { ControlsButton(t, controls, "Mouse") }, new[] { ControlsButton(t, controls, "Touch") });
		ControlTexts(controls.headersMOUSE, "Controls_LeftClick", "Controls_DoubleClick", "Controls_RightClick", "Controls_ScreenBottom");
		ControlTexts(controls.textsMOUSE, "Controls_LeftClickText", "Controls_DoubleClickText", "Controls_RightClickText", "Controls_ScreenBottomText");
		foreach (Transform pad in new[] { controls.textsXBO, controls.textsPS4 })
			ControlTexts(pad, "Controls_LT", "Controls_LeftJoystick", "Controls_RightJoystick", "Controls_Start", "Controls_RT", "Controls_ViewCharacter", "Controls_Cancel", "Controls_Accept");
	}

	static MAUMenuButton ControlsButton(Transform parent, MAUMenuWindowControls controls, string mode)
	{
		MAUMenuButton button = MenuButton(parent, mode + "Button", controls, "On" + mode + "Clicked");
		Build.OnEvent(button.onFocus, button.gameObject, controls, "RefreshInfo", mode);
		Build.OnEvent(button.onUnfocus, button.gameObject, controls, "OnButtonUnfocused", null);
		return button;
	}

	// The children of a list, the first half left of the picture, the rest right of it.
	static void ControlTexts(Transform list, params string[] keys)
	{
		int half = (keys.Length + 1) / 2;
		for (int i = 0; i < keys.Length; i++)
			((RectTransform)Build.Object(keys[i], list, true).transform).anchoredPosition = new Vector2(i < half ? 200f : 1400f, -300f - 120f * (i % half));
	}

	// Language: subtitles and voices groups, a button per language the game's data holds, named after MAULanguage.
	static void LanguageWindow(Transform windows)
	{
		MAUMenuWindowLanguage language = MenuWindow<MAUMenuWindowLanguage>(windows, "Language", Window.Settings, "groupSubtitles", "groupVoices");
		language.groupSubtitles = Build.Child<MAUMenuButtonGroup>(language.transform, "Subtitles");
		language.groupVoices = Build.Child<MAUMenuButtonGroup>(language.transform, "Voices");
		MAULanguage[] languages = { MAULanguage.DEFAULT, MAULanguage.FRENCH };
		string[] codes = { "en", "fr" };
		MAUMenuButton[] subtitles = new MAUMenuButton[languages.Length];
		language.voicesButtons = new MAUMenuButton[languages.Length];
		language.subtitlesFlags = new MAUMenuWindowLanguage.LanguageFlag[languages.Length];
		language.voicesFlags = new MAUMenuWindowLanguage.LanguageFlag[languages.Length];
		for (int i = 0; i < languages.Length; i++)
		{
			subtitles[i] = LanguageButton(language.groupSubtitles.transform, "ButtonSubtitles" + languages[i], language, "Subtitles", codes[i]);
			language.voicesButtons[i] = LanguageButton(language.groupVoices.transform, "ButtonVoices" + languages[i], language, "Voices", codes[i]);
			language.subtitlesFlags[i] = new MAUMenuWindowLanguage.LanguageFlag { flagLanguage = languages[i] };
			language.voicesFlags[i] = new MAUMenuWindowLanguage.LanguageFlag { flagLanguage = languages[i] };
		}
		Columns(language, subtitles, language.voicesButtons);
	}

	static MAUMenuButton LanguageButton(Transform parent, string name, MAUMenuWindowLanguage language, string group, string code)
	{
		MAUMenuButton button = MenuButton(parent, name, language, "OnClick" + group + "Element", code);
		Build.OnEvent(button.onFocus, button.gameObject, language, "OnFocus" + group + "Element", code);
		Build.OnEvent(button.onUnfocus, button.gameObject, language, "OnUnfocus" + group + "Element", code);
		return button;
	}

	// Credits: the scroll whose content the code fills from screen X70, fading the whole window out on hide.
	static void CreditsWindow(Transform windows)
	{
		MAUMenuWindowCredits credits = MenuWindow<MAUMenuWindowCredits>(windows, "Credits", Window.Main, "scroll");
		credits.time = 20f;
		credits.scroll = Build.Child<ScrollRect>(credits.transform, "Scroll");
		Stretch(credits.scroll.transform);
		credits.scroll.content = (RectTransform)Build.Object("Content", credits.scroll.transform, true).transform;
		Build.Add<MAUMenuElement>(credits.scroll.gameObject);
		Build.Add<MAUMenuAnimationCreditsOnHide>(credits.scroll.gameObject);
		credits.borderFades = new[] { Build.Child<Image>(credits.transform, "BorderTop"), Build.Child<Image>(credits.transform, "BorderBottom") };
	}

	// The web window's page: the 3D viewport "Web_VP" that MAUMenuWindowWeb opens, its camera first; its third child holds
	// the page's foreground, a mesh the window fades in.
	static void WebViewport(Transform world)
	{
		MAUViewport3D web = Build.Child<MAUViewport3D>(world, "Web_VP", "MoveContent");
		web.m_X = 320;
		web.m_Y = 180;
		web.m_Width = 1280;
		web.m_Height = 720;
		Build.Object("Background", web.transform);
		Build.Child<MeshRenderer>(Build.Object("Page", web.transform).transform, "Foreground");
	}
}
