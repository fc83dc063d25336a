using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryBoardTests
{
	[Fact]
	public void TheCheckpointKeptByTheCellsOpeningIsListedOnTheStoryBoardAndLoadsWhenChosen()
	{
		Game.BootToSlots();
		List<string> logs = new List<string>();
		Application.logMessageReceived += (text, stack, type) => logs.Add(type + " " + text);
		Game.PlayToControl();
		Assert.Contains(logs, l => l.Contains("Salvando partida en checkpoint: 'A01_Savegame_1'"));

		MAUWorld.Instance.UIController.ShowStoryBoard();
		Assert.True(Host.RunUntil(() => MAUWorld.Instance.UIController.IsStoryBoardOpened && !MAUWorld.Instance.LockInput, 300), "the storyboard did not open");
		Assert.Contains("story  Canvas_UI/StoryBoard/scroll/content/Default: A01_Savegame_1 \"A cell, and chains.\"", Commands.Screen());

		// the first click brings the checkpoint to the front with its description; the second, on it, loads it
		Assert.True(Host.Click("content/Default"));
		Assert.True(Host.RunUntil(() => Commands.Screen().Contains("GodDialogCanvas/text: \"A CELL, AND CHAINS.\"") && !MAUWorld.Instance.LockInput, 120), Commands.Screen());
		Assert.False(MAUSavedGamesManager.Instance.isLoading);
		Assert.True(Host.Click("StoryBoard/Default"));
		Assert.True(Host.RunUntil(() => logs.Contains("Log [MAUSavedGamesManager] Loading saved game: A01_Savegame_1"), 300), string.Join("\n", logs.GetRange(logs.Count - 20, 20)));
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "A01_Cell" && MAUSceneSettings.Instance != null, 1500), "the checkpoint's level did not open");
		Assert.False(MAUWorld.Instance.UIController.IsStoryBoardOpened);
	}
}
