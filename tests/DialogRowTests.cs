/*
 * Checks that a dialog row's method runs against the right code. A level row in the guard's room
 * goes on to rows of another set, and a row of a conversation loaded in the cell changes an
 * incident. Both tests start a new game in slot 1, then either open a room or wait for the cell's
 * opening dialog to end.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class DialogRowTests
{
	[Fact]
	public void ALevelRowRunsItsMethodOnTheScreensCode()
	{
		Game.BootToSlots();
		Game.PlaySlot1(true);
		MAUWorld.Instance.OpenScene("A02_Guard|1");
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "A02_Guard" && !MAUWorld.Instance.LockInput, 1500), "the guard's room did not open");
		MAUDialogManager dialog = MAUDialogManager.Instance;

		// A02.A02_GuardNormal_Blood_Ironbar_2 goes on with the IronBar rows of the scar
		MAUSL.PlayRows("A02", "GuardNormal", "Blood", "Ironbar");
		MAUSL.PlayDialog();
		Assert.True(Host.RunUntil(() => dialog.CurrentDialogRow.Key == "A02_GuardNormal_Blood_Ironbar_2", 600));
		Assert.Equal(2, dialog.DialogRowsCount);
		Assert.True(Host.RunUntil(() => dialog.CurrentDialogRow != null && dialog.CurrentDialogRow.Key == "A02_GuardNormal_Scar_IronBar_2", 600));
	}

	[Fact]
	public void AConversationRowRunsItsMethodOnTheConversationsCode()
	{
		Game.BootToSlots();
		Game.PlaySlot1(true);
		Assert.True(Host.RunUntil(() => !MAUDialogManager.Instance.IsShowingDialog, 900), "the cell's opening did not end");
		// The incident is registered so that it reads false before the conversation opens, so the
		// later true can only come from the conversation's rows.
		MAUSL.RegisterIncident("N05_IntroConvSaid", "false", "true");

		// N05_John.Conv_N05_John_Lv1_Enable_2: the first time, John's introduction is said and remembered
		MAUSL.Conv_Load("Conv_N05_John");
		Assert.True(Host.RunUntil(() => MAUDialogManager.Instance.IsShowingConversation && MAUDialogManager.Instance.CurrentDialogRow != null, 300), "the conversation did not open");
		Assert.Equal("Conv_N05_John_Lv1_Enable_1", MAUDialogManager.Instance.CurrentDialogRow.Key);
		// The incident is still false while the first row shows, so the change waits for the
		// second row.
		Assert.True(MAUSL.CheckIncidentState("N05_IntroConvSaid", "false"));
		Assert.True(Host.RunUntil(() => MAUDialogManager.Instance.CurrentDialogRow.Key == "Conv_N05_John_Lv1_Enable_2", 600));
		Assert.True(MAUSL.CheckIncidentState("N05_IntroConvSaid", "true"));
	}
}
