// Starts the game in-process as the player does, and drives it the way a user would.
using System;
using System.IO;
using UnityEngine.SceneManagement;
using Xunit;

static class Game
{
	// pad: the name of a gamepad plugged in before the first frame.
	public static string BootToSlots(string persistent = null, string pad = null)
	{
		// A fresh temp folder unless one is given; passing the returned folder back boots on the
		// same saves.
		persistent = persistent ?? Path.Combine(Path.GetTempPath(), "yo-test-" + Guid.NewGuid().ToString("N"));
		UnityEngine.PlayerHost.LogToConsole = false;
		Host.Boot(persistent);
		if (pad != null) UnityEngine.PlayerHost.PlugJoysticks(pad);
		Assert.True(Host.RunUntil(() => MAUMain.isInitialized, 900), "the slot screen did not open");
		Host.Frames(30);
		return persistent;
	}

	// Slot 1 chosen twice (focus, confirm): a new game after the tutorial question (answered No unless told), or the slot's autosave.
	public static void PlaySlot1(bool newGame, string tutorial = "No")
	{
		Assert.True(Host.Click("Slot1"));
		// Frames between the two clicks, so the second is taken as a confirm and not as a repeat
		// of the first.
		Host.Frames(30);
		Assert.True(Host.Click("Slot1"));
		if (newGame)
		{
			// The question is detected by its No button, whichever answer is clicked.
			Assert.True(Host.RunUntil(() => Host.Find("InfoDialogCanvas/buttonsYesNo/No") != null, 300), "no tutorial question");
			Host.Click("InfoDialogCanvas/buttonsYesNo/" + tutorial);
		}
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "A01_Cell" && MAUSceneSettings.Instance != null, 1500), "the first level did not open");
		// the level's own autosave, written by a writer that wakes once a second
		Assert.True(Host.RunUntil(() => !MAUSavedGamesManager.Instance.isSavingGame, 300));
		// At 1/30 s a frame, 40 frames are 1.33 s, which is past the writer's one-second wake, so
		// the write has started before the wait for it to finish.
		Host.Frames(40);
		Assert.True(Host.RunUntil(() => !MAUSavedGamesManager.Instance.isWritingToDisk, 300));
	}

	// A close-up is open: the user drags in it (which hides its tip) until its sub-hotspot shows on screen.
	public static void ExploreCloseUp(string subHotspotPath)
	{
		DragInCloseUp();
		Assert.True(Host.RunUntil(() => Commands.Screen().Contains("hotspot " + subHotspotPath), 60), "no sub-hotspot can be clicked");
	}

	// Once the close-up is open, a drag from the middle of the screen.
	public static void DragInCloseUp()
	{
		Assert.True(Host.RunUntil(() => MAUViewportManager.Instance.CurrentViewport != null && MAUViewportManager.Instance.CurrentViewport.State == UIElementState.Visible
			&& !MAUDialogManager.Instance.IsWorking, 900), "the close-up did not open");
		// The drag starts from the middle, inside the close-up.
		Host.MoveMouse(new UnityEngine.Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0f));
		UnityEngine.PlayerHost.MouseDown(0);
		Host.Frames(2);
		// Moved 30 by 10 pixels with the button held, with frames on each side, so it registers as
		// a drag rather than a click.
		UnityEngine.PlayerHost.MousePosition += new UnityEngine.Vector3(30f, 10f, 0f);
		Host.Frames(2);
		UnityEngine.PlayerHost.MouseUp(0);
	}

	// A new game in slot 1, until the cell's opening has given control back.
	public static void PlayToControl()
	{
		PlaySlot1(true);
		Assert.True(Host.RunUntil(() => MAUSL.CheckIncidentState("A01_IntroVideoFinished", "True") && !MAUWorld.Instance.LockInput, 1500), "the opening did not give control back");
		Host.Frames(5);
	}
}
