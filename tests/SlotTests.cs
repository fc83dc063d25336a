/*
 * Checks slot selection on the main menu. A click on the fade backdrop or on another slot
 * unfocuses the chosen one. A damaged save file found at boot shows an info dialog with no delete
 * icon. Once that dialog is clicked away, the damaged file is deleted and the good slot 1 stays
 * loaded.
 */
using System.IO;
using Xunit;

public class SlotTests
{
	[Fact]
	public void AClickOutsideAChosenSlotBacksOutOfItThenTheSlotStartsANewGame()
	{
		Game.BootToSlots();
		Assert.True(Host.Click("Slot1"));
		Host.Frames(30);
		Assert.NotNull(Host.Find("m_selectedRoot/Slot1"));

		Assert.True(Host.Click("Main/m_fade"));
		Host.Frames(30);
		Assert.False(MAUMain.Instance.SlotIsFocused);
		Assert.NotNull(Host.Find("m_unselectedRoot/Slot1"));

		Game.PlaySlot1(true);
	}

	[Fact]
	public void ADamagedSlotShowsNoDeleteIconAndKeepsTheGoodSlotAndAClickOnAnotherSlotBacksOutOfTheChosenOne()
	{
		string persistent = Game.BootToSlots();
		Game.PlaySlot1(true);
		// Plain text in slot 2's file makes it unreadable as a save at the next boot.
		File.WriteAllText(Path.Combine(persistent, "YesterdayOriginsSaveGame2.yo"), "damaged");
		Game.BootToSlots(persistent);

		Assert.True(MAUDialogCanvasInfo.isShowingInfoDialog);
		Assert.Null(Host.Find("m_deleteIcon"));
		Assert.True(Host.Click("InfoDialogCanvas"));
		Assert.True(Host.RunUntil(() => !MAUDialogCanvasInfo.isShowingInfoDialog && MAUMain.isShowing && !MAUWorld.Instance.LockInput, 300), "the slots did not come back");
		Assert.NotNull(MAUSavedGamesManager.Instance.GetSlot(1));
		Assert.False(File.Exists(Path.Combine(persistent, "YesterdayOriginsSaveGame2.yo")));

		Assert.True(Host.Click("Slot1"));
		Host.Frames(30);
		Assert.True(Host.Click("Slot2"));
		Host.Frames(30);
		Assert.False(MAUMain.Instance.SlotIsFocused);
		Assert.False(MAUDialogCanvasInfo.isShowingInfoDialog);
	}
}
