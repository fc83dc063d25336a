/*
 * Starts a new game and waits until control is back, then clicks the boot hotspot and waits for
 * its close-up. It drags inside the close-up until the sub-hotspot can be clicked, clicks it, and
 * checks that its line is shown and that a progress incident is then reached.
 */
using UnityEngine;
using Xunit;

public class CloseupTests
{
	[Fact]
	public void AHotspotWithSubHotspotsOpensItsCloseUpAndAClickOnASubHotspotRunsItsRowsAndMethods()
	{
		Game.BootToSlots();
		Game.PlayToControl();

		Assert.True(Host.Click("Hotspots/Boot"));
		Assert.True(Host.RunUntil(() => MAUViewportManager.Instance.CurrentViewport != null && MAUViewportManager.Instance.CurrentViewport.State == UIElementState.Visible
			&& !MAUDialogManager.Instance.IsWorking, 900), "the close-up did not open");
		Assert.Contains("viewport Boot_VP", Commands.Screen());
		// a sub-hotspot is focused once the user has dragged in the close-up (the tip hides)
		Assert.DoesNotContain("hotspot Boot_VP/content/Boot_Boot", Commands.Screen());
		Game.ExploreCloseUp("Boot_VP/content/Boot_Boot");

		Assert.True(Host.Click("Boot_VP/content/Boot_Boot"));
		// The line is matched in the Commands.Screen text, so this wait ends only once the dialog
		// canvas holds exactly that text.
		Assert.True(Host.RunUntil(() => Commands.Screen().Contains("DialogCanvas/text: \"AN OLD BOOT.\""), 60), "its line was not shown");
		// A01_Boot_Boot_Enable_3 reaches the progress incident AP_GetItemBoot
		Assert.True(Host.RunUntil(() => System.Array.Exists(MAUProgress.Instance.GetProgressIncidentsArray(), i => i.m_Key == "AP_GetItemBoot" && i.m_Reached), 900), "the row's method did not run");
	}
}
