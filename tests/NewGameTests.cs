/*
 * Boots with a new temporary persistent folder, so every slot is empty, and starts a new game from
 * Slot1 while declining the tutorial. It waits for the cell's intro incident and speech balloon.
 * It then checks the scene, the OnOpen count, the player on entry point 1, the first line, the
 * save file written for slot 1, and that no exception was logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class NewGameTests
{
	[Fact]
	public void AnEmptySlotStartsANewGameInTheCellAndRunsItsOpening()
	{
		string persistent = Path.Combine(Path.GetTempPath(), "yo-newgame-" + Guid.NewGuid().ToString("N"));
		// Console output is turned off; the log lines are collected through logMessageReceived
		// instead.
		PlayerHost.LogToConsole = false;
		Host.Boot(persistent);
		List<string> logs = new List<string>();
		Application.logMessageReceived += (text, stack, type) => logs.Add(type + " " + text);
		Assert.True(Host.RunUntil(() => MAUMain.isInitialized, 900));
		Host.Frames(30);

		Assert.True(Host.Click("Slot1"));
		Host.Frames(30);
		// The first click focuses the slot and the second one starts it.
		Assert.True(Host.Click("Slot1"));
		Assert.True(Host.RunUntil(() => Host.Find("InfoDialogCanvas/buttonsYesNo/No") != null, 300), "the tutorial question was not asked");
		Assert.True(Host.Click("InfoDialogCanvas/buttonsYesNo/No"));
		Assert.True(Host.RunUntil(() => MAUSL.CheckIncidentState("A01_IntroVideoFinished", "True") && MAUWorld.Instance.UIController.defaultDialogCanvas.imageBalloon.enabled, 1500), "the cell's opening did not play");

		Assert.Equal("A01_Cell", SceneManager.GetActiveScene().name);
		Assert.Equal(1, MAUSL.GetActivatedTimes("OnOpen"));
		Assert.Equal(GameObject.Find("EntryPoint_1").transform.position, MAUSceneSettings.Instance.PlayerOne.transform.position);
		Assert.Contains("text   Canvas_UI/DialogCanvas/text: \"WHERE... WHERE AM I?\"", Commands.Screen());
		Assert.True(File.Exists(Path.Combine(persistent, "YesterdayOriginsSaveGame1.yo")));
		Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
	}
}
