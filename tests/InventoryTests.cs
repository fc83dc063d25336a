/*
 * Takes items in the cell and uses them through the inventory, checking the results in incident
 * states, the current save slot, the screen dump and each item's per-object use counts. Take,
 * OpenInventory, Idle and Says are shared steps. Take waits for the take animation to start, then
 * for TakingItem, LockInput and Idle all to clear, so the next step starts from a still game. Says
 * matches exact, uppercase dialog lines. The boot, taken first, gets inventory position 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests
{
	// After a new game: the item's hotspot clicked, then in its close-up its sub-hotspot of the same name; its last row
	// takes the item with the take animation and gives control back.
	static MAUInventoryItem Take(string name)
	{
		Assert.True(Host.Click("Hotspots/" + name));
		// ExploreCloseUp gets the same path the next click uses, so the sub-hotspot named
		// item_item can be reached before it is clicked.
		Game.ExploreCloseUp(name + "_VP/content/" + name + "_" + name);
		Assert.True(Host.Click(name + "_VP/content/" + name + "_" + name));
		Assert.True(Host.RunUntil(() => MAUInventoryManager.Instance.TakingItem, 900), "the take animation did not start");
		Assert.True(Host.RunUntil(() => !MAUInventoryManager.Instance.TakingItem && !MAUWorld.Instance.LockInput && Idle(), 600), "control did not come back");
		return MAUInventoryManager.Instance.GetItem(name);
	}

	// The mouse rests at the bottom edge until the inventory shows.
	static void OpenInventory()
	{
		// x 960 with y 0 puts the mouse at the middle of the bottom edge, where it rests until the
		// inventory state becomes Visible.
		Commands.Run("mouse 960 0");
		Assert.True(Host.RunUntil(() => MAUInventoryManager.Instance.CurrentInventory.State == UIElementState.Visible, 300), "the inventory did not open");
	}

	// No line playing and no animation holding the input (the semaphore of MAUWorld's clicks).
	static bool Idle()
	{
		return !MAUDialogManager.Instance.IsWorking && MAUWorld.Instance.InputSemaphoreIsGreen;
	}

	static bool Says(string line)
	{
		return Commands.Screen().Contains("DialogCanvas/text: \"" + line + "\"");
	}

	[Fact]
	public void AnItemTakenInTheCellIsInTheInventoryAndTheSlot()
	{
		Game.BootToSlots();
		Game.PlayToControl();
		Assert.True(MAUSL.CheckIncidentState("A01_Boot", "NotTaken"));

		MAUInventoryItem boot = Take("Boot");

		Assert.True(MAUSL.CheckIncidentState("A01_Boot", "Taken"));
		Assert.Equal(0, boot.Position);
		Assert.Contains(boot.name, MAUSavedGamesManager.Instance.currentSlot.m_itemsCollected);
		// Before the inventory opens no item rows are listed on screen; once it is open only the
		// boot's row is.
		Assert.DoesNotContain("item ", Commands.Screen());
		OpenInventory();
		Assert.Contains("item   Canvas_UI/Inventory/Inventory_1/m_ItemsScroll/m_ItemsScrollContent/InventoryItem - Boot", Commands.Screen());
		Assert.DoesNotContain("InventoryItem - IronBar", Commands.Screen());
	}

	// The close-up opened again after the boot is taken: a click where its sub-hotspot was takes nothing and control stays.
	[Fact]
	public void ATakenItemCannotBeTakenAgain()
	{
		Game.BootToSlots();
		Game.PlayToControl();
		Take("Boot");
		// The position of Take's last click is kept, so the press after DragInCloseUp lands where
		// the sub-hotspot used to be.
		Vector3 was = PlayerHost.MousePosition;
		Assert.True(Host.Click("Hotspots/Boot"));
		Game.DragInCloseUp();
		Host.MoveMouse(was);
		PlayerHost.PressMouse(0);
		Host.Frames(30);
		Assert.True(Host.RunUntil(() => !MAUWorld.Instance.LockInput && Idle(), 300), "control did not come back");
		Assert.DoesNotContain("Boot_Boot", Commands.Screen());
		// A press at (100, 1000) lies outside the close-up, and the test expects it to close every
		// open viewport.
		Commands.Run("mouse 100 1000");
		PlayerHost.PressMouse(0);
		Assert.True(Host.RunUntil(() => !MAUViewportManager.Instance.HasViewportsOpened, 120), "the close-up was not closed");
	}

	[Fact]
	public void TheBootOnThePigsBodyPlaysItsRowsAndTheIronBarIsForbidden()
	{
		Game.BootToSlots();
		Game.PlayToControl();
		MAUInventoryItem boot = Take("Boot");
		MAUInventoryItem bar = Take("IronBar");
		Host.MoveMouse(new Vector3(960f, 540f, 0f));
		Host.Frames(30);
		Assert.True(Host.Click("Hotspots/PigSleeping"));
		Game.ExploreCloseUp("PigSleeping_VP/content/PigSleeping_Body");
		OpenInventory();

		Assert.True(Host.Click("InventoryItem - Boot"));
		Assert.True(Host.RunUntil(() => Says("I COULD KICK IT AWAKE WITH THE BOOT. NOT YET."), 60), "the boot's row was not played");
		Assert.Equal(1, boot.GetUsedTimesWithObject("PigSleeping_Body"));
		// After its row the boot stays open in the use window.
		Assert.True(MAUInventoryManager.Instance.UseWindowController.IsItemOpened(boot));
		// A01_PigSleeping_Body_Boot_1 keeps its first line while the guard is not poisoned
		Assert.True(Host.RunUntil(() => Says("WAKE UP, PIG!") || Idle(), 600));
		// The wait above ends on Idle, and the guard's line must not have appeared by then.
		Assert.False(Says("WAKE UP, PIG!"));

		// The bar's anchored position is recorded so the shake of a forbidden use shows up as any
		// change within 10 frames; no dialog starts and the bar's use count stays 0.
		Vector2 at = bar.m_UIImageObject.rectTransform.anchoredPosition;
		Assert.True(Host.Click("InventoryItem - IronBar"));
		Assert.True(Host.RunUntil(() => bar.m_UIImageObject.rectTransform.anchoredPosition != at, 10), "the iron bar was not shaken");
		Assert.False(MAUDialogManager.Instance.IsWorking);
		Assert.Equal(0, bar.GetUsedTimesWithObject("PigSleeping_Body"));
	}

	[Fact]
	public void TheIronBarViewedKeepsTheLineForAnUnusedBar()
	{
		Game.BootToSlots();
		Game.PlayToControl();
		MAUInventoryItem bar = Take("IronBar");
		OpenInventory();

		Assert.True(Host.Click("InventoryItem - IronBar"));
		// A00_IronBar_OnOpen_Enable_1 keeps the second of its three lines while the bar has not been used
		Assert.True(Host.RunUntil(() => MAUDialogManager.Instance.IsShowingDialog && Commands.Screen().Contains("DialogCanvas/text"), 120), "no line was shown");
		Assert.True(Says("STILL HOT. I HAVE NOT USED IT ON ANYTHING YET."));
		Assert.True(MAUWorld.Instance.IsInventoryViewportOpen);
		Assert.Equal("IronBar", MAUWorld.Instance.InventoryViewer.CurrentItem.name);
		// The viewer shows a still image, not a video, and the bar's own inventory image is hidden
		// while it is viewed until the viewer closes.
		Assert.False(MAUWorld.Instance.InventoryViewer.CurrentItem.GetComponent<MAUItemViewportInfo>().IsVideo);
		Assert.False(bar.GetComponent<Image>().enabled);

		// a click beside the viewer closes it
		Assert.True(Host.RunUntil(Idle, 600));
		Commands.Run("mouse 100 1000");
		PlayerHost.PressMouse(0);
		Assert.True(Host.RunUntil(() => !MAUViewportManager.Instance.HasViewportsOpened, 120), "the viewer was not closed");
		Assert.True(Host.RunUntil(() => bar.GetComponent<Image>().enabled, 60), "the item did not come back to the inventory");
	}

	[Fact]
	public void TheBootUsedOnTheViewedIronBarPlaysTheirRow()
	{
		Game.BootToSlots();
		Game.PlayToControl();
		MAUInventoryItem boot = Take("Boot");
		MAUInventoryItem bar = Take("IronBar");
		OpenInventory();
		Assert.True(Host.Click("InventoryItem - IronBar"));
		// Waiting first for the dialog to start and then for Idle lets the bar's viewing line
		// finish before the boot is clicked onto it.
		Assert.True(Host.RunUntil(() => MAUDialogManager.Instance.IsWorking, 120));
		Assert.True(Host.RunUntil(Idle, 600));
		Assert.True(Host.Click("InventoryItem - Boot"));
		Assert.True(Host.RunUntil(() => Says("BAR AND BOOT. THEY DO NOT FIT TOGETHER."), 120), "the combine row was not played");
		// The combination is counted on both items, each under the other's name.
		Assert.Equal(1, bar.GetUsedTimesWithObject("Boot"));
		Assert.Equal(1, boot.GetUsedTimesWithObject("IronBar"));
	}
}
