/*
 * Starts a new game answering Yes to the tutorial. It checks that the interface tip appears after
 * the opening and that input is not unlocked while the general intro video plays. It then checks
 * that dismissing the tip brings up the movement tip.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void ANewGameWithTheTutorialShowsTheInterfaceTipAfterTheOpeningThenTheMoveTip()
	{
		Game.BootToSlots();
		List<string> logs = new List<string>();
		Application.logMessageReceived += (text, stack, type) => logs.Add(text);
		Game.PlaySlot1(true, "Yes");

		Assert.True(Host.RunUntil(() => Commands.Screen().Contains("\"THE ICONS AT THE TOP OF THE SCREEN OPEN THE MENU AND SHOW THE HOTSPOTS.\""), 900), "no interface tip");
		int videoStart = logs.FindIndex(l => l.EndsWith("Play: VA_GeneralIntro"));
		int videoEnd = logs.FindIndex(l => l.EndsWith("End: VA_GeneralIntro"));
		Assert.True(videoStart >= 0 && videoEnd > videoStart);
		// The checked range runs from the video's Play log line up to, but not including, its End
		// line.
		Assert.DoesNotContain("[LockInputChanged] LockInput = False", logs.GetRange(videoStart, videoEnd - videoStart));

		Assert.True(Host.Click("InfoDialogCanvas"));
		Assert.True(Host.RunUntil(() => Commands.Screen().Contains("\"CLICK ON THE GROUND TO WALK THERE.\""), 900), "no movement tip");
	}
}
