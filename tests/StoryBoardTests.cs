/*
 * Opens the storyboard after the cell's opening and checks how its checkpoints respond. One click
 * on an entry brings it forward with its description on the god dialog canvas, and a click on that
 * front entry loads its save and reopens the level. A click elsewhere puts the entry back in the
 * grid, and Escape closes the board without loading. The shared helper hooks logMessageReceived
 * before play starts, so log lines written during the opening, such as the checkpoint save, can be
 * matched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryBoardTests
{
	// A new game until the cell's opening gives control back, then the storyboard as the menu's Story button opens it; the log from the start.
	static List<string> OpenStoryBoardAfterTheOpening()
	{
		Game.BootToSlots();
		List<string> logs = new List<string>();
		Application.logMessageReceived += (text, stack, type) => logs.Add(type + " " + text);
		Game.PlayToControl();
		MAUWorld.Instance.UIController.ShowStoryBoard();
		Assert.True(Host.RunUntil(() => MAUWorld.Instance.UIController.IsStoryBoardOpened && !MAUWorld.Instance.LockInput, 300), "the storyboard did not open");
		return logs;
	}

	[Fact]
	public void TheCheckpointKeptByTheCellsOpeningIsListedOnTheStoryBoardAndLoadsWhenChosen()
	{
		List<string> logs = OpenStoryBoardAfterTheOpening();
		// The game's log message is matched exactly as written.
		Assert.Contains(logs, l => l.Contains("Salvando partida en checkpoint: 'A01_Savegame_1'"));
		Assert.Contains("story  Canvas_UI/StoryBoard/scroll/content/A01_Savegame_1: A01_Savegame_1 \"A cell, and chains.\"", Commands.Screen());

		// the first click brings the checkpoint to the front with its description; the second, on it, loads it
		Assert.True(Host.Click("content/A01_Savegame_1"));
		Assert.True(Host.RunUntil(() => Commands.Screen().Contains("GodDialogCanvas/text: \"A CELL, AND CHAINS.\"") && !MAUWorld.Instance.LockInput, 120), Commands.Screen());
		Assert.False(MAUSavedGamesManager.Instance.isLoading);
		Assert.True(Host.Click("StoryBoard/A01_Savegame_1"));
		// If the load is not seen, the failure message shows the last 20 log lines.
		Assert.True(Host.RunUntil(() => logs.Contains("Log [MAUSavedGamesManager] Loading saved game: A01_Savegame_1"), 300), string.Join("\n", logs.GetRange(logs.Count - 20, 20)));
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "A01_Cell" && MAUSceneSettings.Instance != null, 1500), "the checkpoint's level did not open");
		Assert.False(MAUWorld.Instance.UIController.IsStoryBoardOpened);
	}

	[Fact]
	public void AClickBesideTheChosenAutosavePutsItBackAndEscapeClosesTheStoryBoardWithoutLoading()
	{
		List<string> logs = OpenStoryBoardAfterTheOpening();

		Assert.True(Host.Click("content/X99_Savegame_1"));
		Assert.True(Host.RunUntil(() => Commands.Screen().Contains("GodDialogCanvas/text: \"LAST AUTOSAVE\"") && !MAUWorld.Instance.LockInput, 120), Commands.Screen());
		// (10, 10) is near the bottom-left corner of the screen, away from the front entry.
		PlayerHost.MousePosition = new Vector3(10f, 10f, 0f);
		PlayerHost.PressMouse(0);
		Assert.True(Host.RunUntil(() => MAUWorld.Instance.UIController.StoryBoard.selectedElement == null, 60), "the autosave did not go back to the grid");
		Assert.NotNull(Host.Find("content/X99_Savegame_1"));

		Host.Frames(30);
		PlayerHost.PressKey(KeyCode.Escape);
		Assert.True(Host.RunUntil(() => !MAUWorld.Instance.UIController.IsStoryBoardOpened, 120), "the storyboard did not close");
		Host.Frames(60);
		// Sixty more frames give any late load time to log before the check.
		Assert.DoesNotContain(logs, l => l.Contains("Loading saved game") || l.StartsWith("Exception"));
		Assert.Equal("A01_Cell", SceneManager.GetActiveScene().name);
	}
}
