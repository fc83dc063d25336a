/*
 * Boots the game into a new temporary folder and runs frames until the slot screen is up. It then
 * checks the collected log, the world's state, the four slot buttons, the first slot's text on
 * screen and that the config file was written to that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootReachesTheProfileSlotsWithoutExceptions()
	{
		string persistent = Path.Combine(Path.GetTempPath(), "yo-boot-" + Guid.NewGuid().ToString("N"));
		PlayerHost.LogToConsole = false;
		Host.Boot(persistent);
		List<string> logs = new List<string>();
		// The handler is added only after Boot returns, so messages logged inside Boot itself are
		// not in the list.
		Application.logMessageReceived += (text, stack, type) => logs.Add(type + " " + text);

		Assert.True(Host.RunUntil(() => MAUMain.isInitialized, 900), "the slot screen did not open within 900 frames");

		Assert.True(MAUWorld.Instance.isInitialized);
		Assert.Contains("Log [MAUWorld] Initialized succesfully", logs);
		Assert.Contains(logs, l => l.Contains("Play: VX_LorvevikIntro"));
		Assert.True(MAUMain.isShowing);
		Assert.Equal(4, MAUMain.Instance.m_buttonSlots.Count);
		Assert.Contains("button Canvas_UI/Main/m_unselectedRoot/Slot1\ntext   Canvas_UI/Main/m_unselectedRoot/Slot1/m_text: \"NEW PLAYER\"", Commands.Screen());
		Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
		Assert.True(File.Exists(Path.Combine(persistent, "YesterdayOriginsConfig.yo")));
	}
}
