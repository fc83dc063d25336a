using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HotspotTests
{
	[Fact]
	public void OpeningAHotspotWithAnOpenSceneActionOpensThatSceneAtItsEntryPoint()
	{
		Game.BootToSlots();
		Game.PlaySlot1(true);
		MAUHotspot exit = MAUHotspotManager.Instance.GetHotspot("ConductGrill");
		exit.gameObject.AddComponent<MAUActionOpenScene>().m_OpenScene = "A02_Guard|1";

		MAUHotspotManager.Instance.OpenHotspot(exit, true);

		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "A02_Guard" && MAUSceneSettings.Instance != null && MAUWorld.Instance.isInitialized, 1500), "the scene did not open");
		Host.Frames(5);
		Assert.Equal(1, MAUWorld.Instance.CurrentEntryPointPlayer1);
		Assert.Equal(GameObject.Find("EntryPoint_1").transform.position, MAUSceneSettings.Instance.PlayerOne.transform.position);
	}

	[Fact]
	public void AClickOnAHotspotSendsThePlayerToItAndOpensItOnArrival()
	{
		Game.BootToSlots();
		Game.PlaySlot1(true);
		MAUWorld.Instance.OpenScene("A02_Guard|5");
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "A02_Guard" && !MAUWorld.Instance.LockInput, 1500), "the guard's room did not open");
		Host.Frames(5);
		MAUPlayer player = MAUWorld.Instance.CurrentPlayer;
		MAUHotspot guard = MAUHotspotManager.Instance.GetHotspot("GuardNormal");
		Assert.True(Vector3.Distance(guard.PlayerPosition, player.transform.position) > 5f);

		// the mouse on the hotspot, in screen pixels (CheckHotspotsUnderMouse works in the reference resolution)
		Vector3 onScreen = MAUResolutionManager.GetCalcFinalScreenPosition(guard.transform.position);
		PlayerHost.MousePosition = new Vector3(onScreen.x * Screen.width / MAUConstants.REFERENCE_RESOLUTION_WIDTH,
			(onScreen.y + MAUResolutionManager.BottomSpace) * Screen.height / MAUResolutionManager.WholeScreenReferenceResolution.y, 0f);
		PlayerHost.PressMouse(0);
		Host.Frames(3);

		Assert.Same(guard, player.HotspotTarget);
		Assert.Equal(0, MAUSL.GetActivatedTimes("GuardNormal"));
		Assert.True(Host.RunUntil(() => MAUSL.GetActivatedTimes("GuardNormal") == 1, 600), "the hotspot was not opened");
		Assert.InRange(Vector3.Distance(guard.PlayerPosition, player.transform.position), 0f, 0.5f);
	}
}
