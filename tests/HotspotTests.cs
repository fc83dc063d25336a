/*
 * Drives the game from a fresh boot into the cell with control given, then checks three kinds of
 * pointer input there. A hotspot click walks the player over before the hotspot opens and shows
 * its line. Ground clicks walk him, or fade-teleport him when doubled. The exit hotspot loads the
 * guard's room. Every check reads singleton managers or the text dump of Commands.Screen, so the
 * tests depend on the scene names, hotspot paths and English lines written here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HotspotTests
{
	[Fact]
	public void AClickOnAHotspotOfTheCellSendsThePlayerThereOpensItAndAClickSkipsItsLine()
	{
		Game.BootToSlots();
		Game.PlayToControl();
		MAUPlayer player = MAUWorld.Instance.CurrentPlayer;
		MAUHotspot boot = MAUHotspotManager.Instance.GetHotspot("Boot");
		// The player must start more than 5 units from the hotspot's stand point, or the walk that
		// comes before the opening would not be exercised.
		Assert.True(Vector3.Distance(boot.PlayerPosition, player.transform.position) > 5f);

		Assert.True(Host.Click("Hotspots/Boot"));
		Host.Frames(3);
		Assert.Same(boot, player.HotspotTarget);
		// Three frames after the click the target is already set but the count is still zero: the
		// hotspot opens only once the player has reached its stand point.
		Assert.Equal(0, MAUSL.GetActivatedTimes("Boot"));
		Assert.True(Host.RunUntil(() => MAUSL.GetActivatedTimes("Boot") == 1, 600), "the hotspot was not opened");
		Assert.InRange(Vector3.Distance(boot.PlayerPosition, player.transform.position), 0f, 0.5f);
		Assert.True(Host.RunUntil(() => Commands.Screen().Contains("DialogCanvas/text: \"SOMETHING UNDER THE STRAW.\""), 60), "its line was not shown");

		// The line gets a few frames to settle, and then a second click on the same hotspot must
		// end it, leaving no dialog showing.
		Host.Frames(10);
		Assert.True(Host.Click("Hotspots/Boot"));
		Host.Frames(3);
		Assert.False(MAUDialogManager.Instance.IsShowingDialog);
	}

	[Fact]
	public void AClickOnTheGroundWalksThePlayerThereAndADoubleClickGetsHimThereAtOnce()
	{
		Game.BootToSlots();
		Game.PlayToControl();
		MAUPlayer player = MAUWorld.Instance.CurrentPlayer;
		Vector3 target = new Vector3(0f, -3f, 2f);
		Host.MoveMouse(MAUWorld.Instance.GetLogicCamera().WorldToScreenPoint(target));
		PlayerHost.PressMouse(0);
		Assert.True(Host.RunUntil(() => player.playerState == PlayerState.Walking, 10), "the player did not walk");
		Assert.True(Host.RunUntil(() => player.playerState == PlayerState.Idle, 300), "the player did not arrive");
		Assert.InRange(Vector3.Distance(target, player.transform.position), 0f, 0.5f);

		target = new Vector3(-8f, -3f, -2f);
		Host.MoveMouse(MAUWorld.Instance.GetLogicCamera().WorldToScreenPoint(target));
		PlayerHost.PressMouse(0);
		// A second press within three frames counts as a double click, so the player goes to
		// TeleportFadeOut instead of Walking.
		Host.Frames(3);
		PlayerHost.PressMouse(0);
		Assert.True(Host.RunUntil(() => player.playerState == PlayerState.TeleportFadeOut, 10), "a double click did not teleport him");
		Assert.True(Host.RunUntil(() => player.playerState == PlayerState.Idle, 300), "the player did not arrive");
		Assert.InRange(Vector3.Distance(target, player.transform.position), 0f, 0.5f);
	}

	[Fact]
	public void TheExitOfTheCellOpensTheGuardsRoomAtItsEntryPoint()
	{
		Game.BootToSlots();
		Game.PlayToControl();

		Assert.True(Host.Click("Hotspots/ExitA02"));

		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "A02_Guard" && MAUSceneSettings.Instance != null && MAUWorld.Instance.isInitialized, 1500), "the scene did not open");
		Host.Frames(5);
		Assert.Equal(1, MAUWorld.Instance.CurrentEntryPointPlayer1);
		Assert.Equal(GameObject.Find("EntryPoint_1").transform.position, MAUSceneSettings.Instance.PlayerOne.transform.position);
		Assert.True(Host.RunUntil(() => !MAUWorld.Instance.LockInput && !MAUDialogManager.Instance.IsShowingDialog, 300), "control did not come back in the guard's room");
	}
}
