using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ConversationTests
{
	[Fact]
	public void AConversationRunsByClicksGoesBackExitsAndKeepsItsTicksAndCountsWhenOpenedAgain()
	{
		Game.BootToSlots();
		Game.PlaySlot1(true);
		MAUWorld.Instance.OpenScene("A02_Guard|5");
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "A02_Guard" && !MAUWorld.Instance.LockInput, 1500), "the guard's room did not open");
		MAUDialogManager dialog = MAUDialogManager.Instance;

		// the Talk button of the guard's viewport loads Conv_A02_Guard; A02_Guard.Conv_A02_Guard_OnOpen starts it at level 1
		Talk();
		// Level 1 has no Return option.
		Assert.True(Host.RunUntil(() => Option("Ch1") != null, 600), "level 1 did not show its options");
		Assert.Null(Option("Return"));

		// an option: its answer, a click skips its first line, and it comes back to level 1 ticked
		Assert.True(Host.Click("ConversationController/Ch1"));
		Assert.True(Host.RunUntil(() => dialog.CurrentDialogRow != null && dialog.CurrentDialogRow.Key == "Conv_A02_Guard_Lv1_Ch1_1", 60));
		Assert.True(Host.RunUntil(() => !dialog.BuildingBalloon, 60));
		// Pressed only once the balloon is built; two frames later the current row must be _2.
		PlayerHost.PressMouse(0);
		Host.Frames(2);
		Assert.Equal("Conv_A02_Guard_Lv1_Ch1_2", dialog.CurrentDialogRow.Key);
		Assert.True(Host.RunUntil(() => Option("Ch1") != null, 900), "level 1 did not come back");
		Assert.True(Ticked("Ch1"));
		Assert.False(Ticked("Ch2"));

		// the second option leads to level 2, which can go back to level 1
		Assert.True(Host.Click("ConversationController/Ch2"));
		Assert.True(Host.RunUntil(() => Option("Return") != null, 900), "level 2 did not show");
		Assert.Equal(2, dialog.CurrentConversationLevel);
		Assert.True(Host.Click("ConversationController/Return"));
		Assert.True(Host.RunUntil(() => Option("Ch2") != null && Option("Return") == null, 900), "level 1 did not come back");
		Assert.True(Ticked("Ch1"));

		// a click outside the options exits: the viewports close, the scene is unloaded, control is back
		PlayerHost.MousePosition = new Vector3(960f, 1060f, 0f);
		PlayerHost.PressMouse(0);
		Assert.True(Host.RunUntil(() => !dialog.IsShowingConversation && GameObject.Find("Conv_A02_Guard") == null && !MAUViewportManager.Instance.HasViewportsOpened, 300), "the conversation did not close");
		Assert.False(MAUWorld.Instance.LockInput);
		// Each level-1 option is counted once; going back through Return does not count it again.
		Assert.Equal(1, MAUSL.Conv_Option_GetChosenTimes("A02_Guard", 1, 1));
		Assert.Equal(1, MAUSL.Conv_Option_GetChosenTimes("A02_Guard", 1, 2));

		// opened again: level 1 was chosen before, so it starts at level 2; back at level 1 the tick is still there
		Talk();
		Assert.True(Host.RunUntil(() => Option("Return") != null, 600), "the conversation did not open again at level 2");
		// This is the second opening of the conversation.
		Assert.Equal(2, MAUSL.Conv_GetActivatedTimes("A02_Guard"));
		Assert.True(Host.Click("ConversationController/Return"));
		Assert.True(Host.RunUntil(() => Option("Ch2") != null && Option("Return") == null, 900), "level 1 did not come back");
		Assert.True(Ticked("Ch1"));
		// Returning to level 1 on the second opening does not count option 1 again.
		Assert.Equal(1, MAUSL.Conv_Option_GetChosenTimes("A02_Guard", 1, 1));
	}

	static void Talk()
	{
		PlayerHost.MousePosition = new Vector3(960f, 540f, 0f);
		MAUHotspotManager.Instance.OpenHotspot("GuardNormal");
		Assert.True(Host.RunUntil(() => MAUViewportManager.Instance.CurrentViewport != null && MAUViewportManager.Instance.CurrentViewport.State == UIElementState.Visible
			&& !MAUDialogManager.Instance.IsWorking, 600), "the guard's viewport did not open");
		Host.Frames(10);
		Assert.True(Host.Click("ViewportButtonsController/Mouse/Talk"));
	}

	// The option shown under that name, come onto the screen (options slide in from its side), or null.
	static MAUConversationOptionController Option(string name)
	{
		GameObject go = Host.Find("ConversationController/" + name);
		// An option not yet in view gives null, so RunUntil keeps waiting until it is in place.
		return go != null && go.activeInHierarchy && Host.UIScreenPoint((RectTransform)go.transform).x < Screen.width ? go.GetComponent<MAUConversationOptionController>() : null;
	}

	static bool Ticked(string name)
	{
		// Throws when the option is not on screen, since Option then gives null.
		return Option(name).m_TicGameObject.activeSelf;
	}
}
