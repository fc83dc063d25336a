/*
 * End-to-end tests that boot to the slot screen, play slot 1 until control returns, open the pause
 * menu with Escape and click its windows by hierarchy path, checking results through MAUWorld, the
 * saved-games manager and Commands.Screen. OpenMenu hands back the persistent data from
 * Game.BootToSlots, so a test can save with CloseAndSave, boot again on that data and check what
 * was kept. Click and Settle wait, through Host.RunUntil with a frame limit, for the menu's
 * transition to end, so each step starts on a settled window.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The pause menu's windows, clicked as a user does after A01's opening.
public class MenuTests
{
	/// <summary>
	/// Read through MAUWorld.Instance on every use, so it finds the menu of the world after a
	/// reboot.
	/// </summary>
	static MAUMenuWindowManager Menu { get { return MAUWorld.Instance.UIController.MenuWindowManager; } }

	// A new game (or a Continue) played until control is back, then Escape.
	static string OpenMenu(string persistent = null, bool newGame = true)
	{
		// The returned data replaces the argument and goes back to the caller, who passes it to a
		// later OpenMenu or BootToSlots to boot on what was saved.
		persistent = Game.BootToSlots(persistent);
		Game.PlaySlot1(newGame);
		// A fixed pointer position, which is also the start point of the music slider drag.
		PlayerHost.MousePosition = new Vector3(960f, 540f, 0f);
		// until control is back; a tutorial tip (the tutorial on) is closed with a click
		for (int tips = 0; tips < 3 && Host.RunUntil(() => MAUDialogCanvasInfo.isShowingInfoDialog || (!MAUWorld.Instance.LockInput && !MAUDialogManager.Instance.IsShowingDialog), 1500)
			&& MAUDialogCanvasInfo.isShowingInfoDialog; tips++)
		{
			// A tip is showing: wait, click it away, wait again; at most three tips are closed,
			// and a 1500-frame timeout ends the loop for the assert below.
			Host.Frames(30);
			Host.Click("InfoDialogCanvas");
			Host.Frames(30);
		}
		Assert.True(!MAUWorld.Instance.LockInput && !MAUDialogManager.Instance.IsShowingDialog, "control did not come back");
		Host.Frames(30);
		PlayerHost.PressKey(KeyCode.Escape);
		Settle(Window("Main"));
		return persistent;
	}

	// The close button saves the user settings in the slot; the writer puts them on disk within a second.
	static void CloseAndSave()
	{
		Click("MenuWindowManager/buttonClose");
		// Waits for the menu to hide and the slot save to finish before the disk write is checked.
		Assert.True(Host.RunUntil(() => !Menu.IsShowing && !MAUSavedGamesManager.Instance.isSavingGame, 300));
		Host.Frames(40);
		Assert.True(Host.RunUntil(() => !MAUSavedGamesManager.Instance.isWritingToDisk, 300));
	}

	static string Window(string name) { return "MenuWindowManager/Windows/" + name; }

	// A click, then frames until the menu's transition has ended.
	static void Click(string path)
	{
		Assert.True(Host.Click(path), "no " + path);
		Host.Frames(2);
		Assert.True(Host.RunUntil(() => !Menu.TransitionInProgress, 300), "the menu stayed in transition");
	}

	static void Settle(string window)
	{
		Assert.True(Host.RunUntil(() => Host.Find(window) != null && !Menu.TransitionInProgress, 300), window + " did not open");
	}

	static void Open(string button, string window)
	{
		Click(button);
		Settle(Window(window));
	}

	[Fact]
	public void TheTutorialSwitchedInSettingsIsOnAfterANewBoot()
	{
		string persistent = OpenMenu();
		Open(Window("Main/SettingsButton"), "Settings");
		// The toggle starts unchecked here; the click turns it on, and the Continue boot below on
		// the same data must show it checked.
		Assert.Contains("Settings/TutorialButton [ ]", Commands.Screen());
		Click(Window("Settings/TutorialButton"));
		CloseAndSave();

		OpenMenu(persistent, false);
		Open(Window("Main/SettingsButton"), "Settings");
		Assert.True(MAUInfoMsg.TutorialEnabled);
		Assert.Contains("Settings/TutorialButton [x]", Commands.Screen());
	}

	[Fact]
	public void TheMusicSliderDraggedWithTheMouseSetsAndKeepsTheMusicVolume()
	{
		string persistent = OpenMenu();
		Open(Window("Main/SettingsButton"), "Settings");
		Open(Window("Settings/AudioButton"), "Audio");
		float before = MAUWorld.Instance.SoundController.MusicVolume;
		// The button is held across the click and the 100-pixel move to the left, then released;
		// the test expects the music volume to fall by 0.2.
		PlayerHost.MouseDown(0);
		Assert.True(Host.Click(Window("Audio/ButtonMusic/Slider")));
		PlayerHost.MousePosition += new Vector3(-100f, 0f, 0f);
		Host.Frames(5);
		PlayerHost.MouseUp(0);
		Host.Frames(5);
		Assert.Equal(before - 0.2f, MAUWorld.Instance.SoundController.MusicVolume, 3);
		CloseAndSave();

		OpenMenu(persistent, false);
		// Checked right after the Continue boot, without opening Audio, so the volume comes from
		// the saved settings.
		Assert.Equal(before - 0.2f, MAUWorld.Instance.SoundController.MusicVolume, 3);
	}

	// The audio test says A03's voice row (a blank clip, its lip-sync phrase a closed mouth) again and again until clicked again.
	[Fact]
	public void TheAudioTestSaysItsVoiceRowAgainUntilClickedAgain()
	{
		OpenMenu();
		List<string> logs = new List<string>();
		Application.logMessageReceived += (text, stack, type) => logs.Add(type + " " + text);
		int said = 0;
		MAUMessaging.AddListener(GameEvent.NewPhoneme, (e, param) => { if ((string)param[0] == "GINES") said++; return false; });
		Open(Window("Main/SettingsButton"), "Settings");
		Open(Window("Settings/AudioButton"), "Audio");
		Click(Window("Audio/AudioTestButton"));
		Host.Frames(100);
		// The voice row repeats while the test runs, so at least two counted phonemes within 100
		// frames show it was said again.
		Assert.True(said >= 2, "the voice was said " + said + " times");
		Click(Window("Audio/AudioTestButton"));
		Host.Frames(15);
		// Fifteen frames after the second click let the stop take effect; from here the count must
		// not move for 100 frames.
		int stopped = said;
		Host.Frames(100);
		Assert.Equal(stopped, said);
		// No exception may reach Unity's log while the test plays and stops.
		Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void AResolutionChosenInGraphicsIsTheScreensAtTheNextStart()
	{
		string persistent = OpenMenu();
		Open(Window("Main/SettingsButton"), "Settings");
		Open(Window("Settings/GraphicsButton"), "Graphics");
		Click(Window("Graphics/QualityGroup/MediumButton"));
		// Two steps left from the starting resolution; the expected result at the next boot is
		// 1600 × 900.
		Click(Window("Graphics/ResolutionLeft"));
		Click(Window("Graphics/ResolutionLeft"));
		// Back rather than close: the restart notice is asserted, since the resolution applies
		// only at the next start, which BootToSlots below performs.
		Assert.True(Host.Click("MenuWindowManager/buttonBack"));
		Assert.True(Host.RunUntil(() => Commands.Screen().Contains("THE NEXT TIME YOU START THE GAME"), 300), "no restart message");

		Game.BootToSlots(persistent);
		Assert.Equal(1600, Screen.width);
		Assert.Equal(900, Screen.height);
		Assert.Equal(MAUGraphicQuality.Medium, MAUSavedGamesManager.Instance.config.GetGraphicQuality());
	}

	// With a pad plugged in (gamepad mode), the mouse chosen in Controls is the mode at the next start, the pad still plugged in.
	[Fact]
	public void TheMouseChosenInControlsWithAPadIsKeptAtTheNextStart()
	{
		string persistent = OpenMenu();
		PlayerHost.PlugJoysticks("Xbox Wireless Controller");
		Host.Frames(2);
		// Plugging the pad in switches the input mode within two frames.
		Assert.Equal(MAUInputMode.GamePad, MAUWorld.Instance.InputMode);
		Open(Window("Main/SettingsButton"), "Settings");
		Open(Window("Settings/ControlsButton"), "ControlsPC");
		Click(Window("ControlsPC/InputGroup/MouseButton"));
		Assert.Equal(MAUInputMode.Mouse, MAUWorld.Instance.InputMode);
		CloseAndSave();

		// The pad is plugged in during this boot too, so the saved Mouse choice must hold against
		// a connected pad.
		Game.BootToSlots(persistent, "Xbox Wireless Controller");
		Assert.Equal(MAUInputMode.Mouse, MAUWorld.Instance.InputMode);
	}

	// Controls shows what the mouse's buttons do; opened again with a pad plugged in, what the pad's do: a text per child of the window's lists, from GeneralStrings.
	[Fact]
	public void ControlsListsWhatTheMouseAndThePadDo()
	{
		OpenMenu();
		Open(Window("Main/SettingsButton"), "Settings");
		Open(Window("Settings/ControlsButton"), "ControlsPC");
		// Polled for up to 60 frames, with the screen dump as the failure message.
		Assert.True(Host.RunUntil(() => Commands.Screen().Contains("FloatingText: \"RIGHT CLICK\""), 60), Commands.Screen());
		Assert.Contains("FloatingText: \"SHOW OR HIDE A CLOSE-UP'S HOTSPOTS\"", Commands.Screen());

		Open("MenuWindowManager/buttonBack", "Settings");
		PlayerHost.PlugJoysticks("Xbox Wireless Controller");
		Host.Frames(2);
		Open(Window("Settings/ControlsButton"), "ControlsPC");
		Assert.True(Host.RunUntil(() => Commands.Screen().Contains("FloatingText: \"LOOK, TAKE, USE AND TALK\""), 60), Commands.Screen());
		Assert.DoesNotContain("RIGHT CLICK", Commands.Screen());
	}

	[Fact]
	public void FrenchSubtitlesChosenInLanguageAreKeptInTheSlot()
	{
		string persistent = OpenMenu();
		Open(Window("Main/SettingsButton"), "Settings");
		Open(Window("Settings/LanguageButton"), "Language");
		Click(Window("Language/Subtitles/ButtonSubtitlesFRENCH"));
		Assert.Equal("fr", MAUWorld.Instance.LanguageManager.CurrentLanguage);
		CloseAndSave();

		OpenMenu(persistent, false);
		Assert.Equal("fr", MAUWorld.Instance.LanguageManager.CurrentLanguage);
	}

	[Fact]
	public void TheCreditsWindowBuildsItsTextFromScreenX70()
	{
		OpenMenu();
		Open(Window("Main/CreditsButton"), "Credits");
		Assert.True(Host.RunUntil(() => ((MAUMenuWindowCredits)Menu.GetMenuWindow(MAUMenuWindowManager.Window.Credits)).IsShowingCredits, 600), "the credits did not scroll");
		List<string> texts = new List<string>();
		foreach (Text text in Host.Find(Window("Credits/Scroll/Content")).GetComponentsInChildren<Text>())
			texts.Add(text.text);
		// The English text of the first script row for hotspot CreditsMelvevio must be among the
		// scroll content's Text components.
		MAUScriptRow first = MAUWorld.Instance.Script.Credits.GetRowsFromHotspot("CreditsMelvevio")[0];
		Assert.Contains(first.GetTranslatedText("en"), texts);
	}

	[Fact]
	public void TheCreditsHideAnimationOnAnotherWindowLetsThatWindowHide()
	{
		PlayerHost.Reset();
		SceneManager.LoadScene("T00");
		PlayerHost.Frame();
		// A bare window in the empty T00 scene, with one child element carrying the credits hide
		// animation, tests that animation apart from the rest of the menu.
		MAUMenuWindow window = new GameObject("T00_Window").AddComponent<MAUMenuWindow>();
		GameObject element = new GameObject("T00_Element");
		element.transform.SetParent(window.transform);
		element.AddComponent<MAUMenuElement>();
		MAUMenuAnimationCreditsOnHide animation = element.AddComponent<MAUMenuAnimationCreditsOnHide>();
		window.Initialize();
		animation.OnHide();
		// After OnHide the window must not be left marked as animating, so it can go on to hide.
		Assert.False(window.AnimationInProgress);
	}

	[Fact]
	public void TheWebWindowOpensItsViewport()
	{
		OpenMenu();
		Click(Window("Main/WebButton"));
		// The Web button's result is a viewport, waited for until its state is Visible, while the
		// menu's current window becomes Web.
		Assert.True(Host.RunUntil(() => MAUViewportManager.Instance.CurrentViewport != null && MAUViewportManager.Instance.CurrentViewport.State == UIElementState.Visible, 300), "no viewport opened");
		Assert.Equal("Web_VP", MAUViewportManager.Instance.CurrentViewport.Name);
		Assert.Equal(MAUMenuWindowManager.Window.Web, Menu.CurrentWindow);
	}

	[Fact]
	public void BackToTitleFromTheMenuShowsTheSlotScreen()
	{
		OpenMenu();
		Click(Window("Main/MainMenuButton"));
		// Back to title loads the KickStart scene; up to 1500 frames are allowed for MAUMain to
		// initialize and the Slot1 entry to appear.
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "KickStart" && MAUMain.isInitialized && Host.Find("Slot1") != null, 1500), "the slot screen did not show");
		Assert.False(Menu.IsShowing);
	}

	[Fact]
	public void QuitFromTheMenuAsksAndEndsThePlayerOnYes()
	{
		OpenMenu();
		Click(Window("Main/ExitButton"));
		Assert.True(Host.RunUntil(() => Host.Find("InfoDialogCanvas/buttonsYesNo/Yes") != null, 300), "no question");
		// The question alone must not quit; only Yes sets QuitRequested.
		Assert.False(Host.QuitRequested);
		Host.Click("InfoDialogCanvas/buttonsYesNo/Yes");
		Host.Frames(2);
		Assert.True(Host.QuitRequested);
	}
}
