/*
 * Plugs a gamepad in at the slot screen and then plays with its buttons and stick only: slot 1 and
 * the tutorial question are answered with pad buttons, and in the guard's room the left stick
 * focuses him and A opens him. The log is collected from just after boot, so an exception logged
 * at any point fails the test.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GamePadTests
{
	[Fact]
	public void APadPluggedInSwitchesToGamePadModeChoosesTheSlotAndItsAcceptOpensTheFocusedHotspotWithItsCloseHint()
	{
		Game.BootToSlots();
		List<string> logs = new List<string>();
		Application.logMessageReceived += (text, stack, type) => logs.Add(type + " " + text);
		PlayerHost.PlugJoysticks("Xbox Wireless Controller");
		// The next line requires the input mode to have switched to GamePad after just these two
		// frames.
		Host.Frames(2);
		Assert.Equal(MAUInputMode.GamePad, MAUWorld.Instance.InputMode);

		// slot 1 focused and confirmed with A, the tutorial refused with B
		PlayerHost.PressButton("XBox_Button_A");
		Host.Frames(30);
		PlayerHost.PressButton("XBox_Button_A");
		Assert.True(Host.RunUntil(() => MAUDialogCanvasInfo.isShowingInfoDialog, 300), "no tutorial question");
		Host.Frames(30);
		PlayerHost.PressButton("XBox_Button_B");
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "A01_Cell" && MAUSL.CheckIncidentState("A01_IntroVideoFinished", "True") && !MAUWorld.Instance.LockInput, 1500), "the cell's opening did not end");

		MAUWorld.Instance.OpenScene("A02_Guard|5");
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "A02_Guard" && !MAUWorld.Instance.LockInput, 1500), "the guard's room did not open");
		// the left stick pushed once toward the guard (on the left): the player turns to him and he is focused
		MAUHotspot guard = MAUHotspotManager.Instance.GetHotspot("GuardNormal");
		Assert.Null(MAUGamePad.Instance.focousedHotspot);
		// The axis is left at -1. The wait ends as soon as any hotspot is focused, and the next
		// line requires that hotspot to be the guard.
		PlayerHost.SetAxis("LeftJoystickX", -1f);
		Assert.True(Host.RunUntil(() => MAUGamePad.Instance.focousedHotspot != null, 60), "no hotspot is focused");
		Assert.Same(guard, MAUGamePad.Instance.focousedHotspot);
		// The count is 0 before the press, so the count of 1 awaited below comes from this A press
		// alone.
		Assert.Equal(0, MAUSL.GetActivatedTimes("GuardNormal"));

		PlayerHost.PressButton("XBox_Button_A");
		Assert.True(Host.RunUntil(() => MAUSL.GetActivatedTimes("GuardNormal") == 1, 600), "the focused hotspot was not opened");
		// his viewport shows the pad's Close hint
		Assert.True(Host.RunUntil(() => Commands.Screen().Contains("ViewportButtonsControllerClose/Text: \" < >  CLOSE\""), 300), "no Close hint");
		Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
	}
}
