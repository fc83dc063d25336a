/*
 * Runs one catacomb scene through handlers named by scene, hotspot, action and dialog row. The
 * handlers read and set incidents through MAUSL, switch scene objects and hotspot actions on or
 * off, and start coroutines for videos, Taupe's exit and the scene exits. M03_OnOpen_OnOpen has to
 * run first on each entry: it places the player according to the previous scene, records the
 * current side, caches the incident counters the other handlers increment, and lays out torches,
 * rope and doors from the saved incident states. Torch2 to Torch4 and Ring2 to Ring5 replay the
 * Torch1 and Ring1 rows through PlayRows, so those rows share one set of counters. Each exit first
 * plays a timed crossing animation when the player is on the opposite side, and otherwise walks
 * the player with the nav agent.
 */
using System.Collections;
using UnityEngine;

public class M03 : MonoBehaviour {

	private bool DEBUG = false;
	/// <summary>
	/// Placement points. Left is the entry spot for any arrival that is not from M04_BookRoom, and
	/// it is also where the crossing toward M04 starts. Right is the entry spot when arriving from
	/// M04_BookRoom. Right2 is where the crossing toward the M02 exit starts.
	/// </summary>
	public	Transform dummyJohnPositionLeft;
	public	Transform dummyJohnPositionRight;
	public	Transform dummyJohnPositionRight2;
	
	/// <summary>
	/// WaitUntilPlayerEnterInScene polls this animator each frame until its base layer is in the
	/// Idle state.
	/// </summary>
	public Animator playerAnimator;	
	
	/// <summary>
	/// These incident counters are null until M03_OnOpen_OnOpen fetches them. The handlers that
	/// call IncrementValue or DecrementValue on them do no null check, so they depend on that call
	/// order.
	/// </summary>
	private MAUIncidentInteger incidentTorchesTimes = null;
	private MAUIncidentInteger incidentWalkwayRingEnableTimes = null;
	private MAUIncidentInteger incidentWalkwayRingRopeCatacombsTimes = null;
	private MAUIncidentInteger incidentBottomWellOnOpenTimes = null;
	private MAUIncidentInteger incidentCanteenWithTorchUsedTimes = null;
	private MAUIncidentInteger incidentLightedTorchesNumber = null;
	
	public void M03_OnOpen() {
		// TorchVo
		if (incidentLightedTorchesNumber != null && incidentLightedTorchesNumber.Value > 0) {
			MAUSL.PlaySound(MAUSoundType.Ambience, "Torch", false, 0f);
		}
	}
	
	// TorchVo
	private void PlayTorchSound() {
		// Acts only when at least one torch is lit. It fades the Torch ambience with the arguments
		// 1 and 0.3, then registers OnCloseTorchVP for the end of the viewport close animation,
		// which fades it again with 0.5 and 0.3.
		if (incidentLightedTorchesNumber != null && incidentLightedTorchesNumber.Value > 0) {
			MAUViewport3D viewport3D = MAUViewportManager.Instance.CurrentViewport as MAUViewport3D;
			MAUSL.FadeSound(MAUSoundType.Ambience, "Torch", 1f, 0.3f);
			MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnCloseTorchVP, true);
		}
	}
	
	private bool OnCloseTorchVP(GameEvent gameEvent, params object[] param) {
		MAUSL.FadeSound(MAUSoundType.Ambience, "Torch", 0.5f, 0.3f);
		return false;
	}
	
	public void M03_OnOpen_OnOpen() {
		// Init
		MAUSL.SetIncident("M03_Entered", "True");
		// The agent is disabled and movement is locked before the transform is set directly, so
		// the agent does not drive the player while it is being placed. Movement stays locked
		// until WaitUntilPlayerEnterInScene or TaupeExitM03 releases it.
		MAUWorld.Instance.CurrentPlayer.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
		MAUWorld.Instance.CurrentPlayer.LockMovement(true);
		// Coming from M04_BookRoom puts the player at the Right point and records the side as
		// Right. Any other previous scene gives Left. The exit handlers and the torch hotspot
		// layout below both read this side.
		if (MAUWorld.Instance.PreviousLoadedScene == "M04_BookRoom") {
			MAUWorld.Instance.CurrentPlayer.transform.position = dummyJohnPositionRight.position;
			MAUWorld.Instance.CurrentPlayer.transform.rotation = dummyJohnPositionRight.rotation;
			MAUSL.SetIncident("M03_CurrentSide", "Right");
			// During M02-TaupePath, in any M03 visit after M04 (While CurrentSide=Right)
			MAUSL.SetIncident("M04_Entered", "True"); // <- Allows sequence M04->M03->M02 in an unique entry into M04
		} else {
			MAUWorld.Instance.CurrentPlayer.transform.position = dummyJohnPositionLeft.position;
			MAUWorld.Instance.CurrentPlayer.transform.rotation = dummyJohnPositionLeft.rotation;
			MAUSL.SetIncident("M03_CurrentSide", "Left");
		}
		
		// Incidencias que se gestionan
		incidentTorchesTimes = MAUWorld.Instance.GetIncident("M03_TorchesTimes") as MAUIncidentInteger;
		incidentWalkwayRingEnableTimes = MAUWorld.Instance.GetIncident("M03_WalkwayRingEnableTimes") as MAUIncidentInteger;
		incidentWalkwayRingRopeCatacombsTimes = MAUWorld.Instance.GetIncident("M03_WalkwayRingRopeCatacombsTimes") as MAUIncidentInteger;
		incidentBottomWellOnOpenTimes = MAUWorld.Instance.GetIncident("M03_BottomWellOnOpenTimes") as MAUIncidentInteger;
		incidentCanteenWithTorchUsedTimes = MAUWorld.Instance.GetIncident("M03_CanteenWithTorchUsedTimes") as MAUIncidentInteger;
		incidentLightedTorchesNumber = MAUWorld.Instance.GetIncident("M03_LightedTorchesNumber") as MAUIncidentInteger;

		// These steps run only on the first activation of OnOpen. They start the music, put out
		// all four wall torches and disable the Canteen action on each torch hotspot. After that,
		// only the Lighter and Canteen handlers change those torch lights.
		if (MAUSL.GetActivatedTimes("OnOpen") == 1) {
			MAUSL.PlaySound(MAUSoundType.Music, "Catacombs", false, 0f);
			MAUSL.DisableGameObject("LightTorch01");
			MAUSL.DisableGameObject("LightTorch02");
			MAUSL.DisableGameObject("LightTorch03");
			MAUSL.DisableGameObject("LightTorch04");
			MAUSL.HotspotActionEnabled("Canteen", "Torch1_OnOpen", false);
			MAUSL.HotspotActionEnabled("Canteen", "Torch2_OnOpen", false);
			MAUSL.HotspotActionEnabled("Canteen", "Torch3_OnOpen", false);
			MAUSL.HotspotActionEnabled("Canteen", "Torch4_OnOpen", false);
		}
		
		// Only the two torch hotspots on the player's own side are reachable: Torch1 and Torch2 on
		// the Left, Torch3 and Torch4 on the Right.
		if (MAUSL.CheckIncidentState("M03_CurrentSide", "Left")) {
			// Left torches hotspot
			MAUSL.EnableHotspot("Torch1");
			MAUSL.EnableHotspot("Torch2");
			MAUSL.DisableHotspot("Torch3");
			MAUSL.DisableHotspot("Torch4");
		} else {
			// Right torches hotspot
			MAUSL.DisableHotspot("Torch1");
			MAUSL.DisableHotspot("Torch2");
			MAUSL.EnableHotspot("Torch3");
			MAUSL.EnableHotspot("Torch4");
		}
		
		
		// The three branches follow M00_Torch. NotTaken shows the pickable Torch object with the
		// well lights off. Taken hides it and keeps the well lights off. Any other state, Lost
		// included, lights LightTorch05 and LightTorchWell, which matches the state
		// LaunchTorchToBottomWell leaves behind.
		if (MAUSL.CheckIncidentState("M00_Torch", "NotTaken")) {
			MAUSL.DisableGameObject("LightTorch05");
			MAUSL.DisableGameObject("LightTorchWell");
			MAUSL.DisableGameObject("John_Torch");
			MAUSL.EnableGameObject("Torch");
			// torch sitting on pile of rubble, in Bottom Outside Well hotspot
		} else if (MAUSL.CheckIncidentState("M00_Torch", "Taken")) {
			MAUSL.DisableGameObject("LightTorch05");
			MAUSL.DisableGameObject("LightTorchWell");
			// torch on the floor, on pile of rubble
			MAUSL.DisableGameObject("Torch");
		} else {
			MAUSL.EnableGameObject("LightTorch05");
			MAUSL.EnableGameObject("LightTorchWell");
			MAUSL.DisableGameObject("John_Torch");
			// torch sitting on pile of rubble, in Bottom Outside Well hotspot
			MAUSL.DisableGameObject("Torch");
		}
		// With the rope taken, the walkway rope and the ExitM04 hotspot are hidden and RightDoor
		// is offered instead. TaupePutsStringBridge later restores the opposite layout.
		if (MAUSL.CheckIncidentState("M00_RopeCatacombs", "Taken")) {
			MAUSL.DisableHotspot("Walkway_Rope");
			MAUSL.DisableGameObject("Rope");
			// Exit M04
			MAUSL.DisableHotspot("ExitM04");
			// Right door
			MAUSL.EnableHotspot("RightDoor");
		} else {
			MAUSL.EnableHotspot("Walkway_Rope");
			MAUSL.EnableGameObject("Rope");
			// Exit M04
			MAUSL.EnableHotspot("ExitM04");
			// Right door
			MAUSL.DisableHotspot("RightDoor");
		}
		// On the normal path, Taupe is hidden and the coroutine unlocks the player once the entry
		// animation reaches Idle. In the Special state the veil fades in quickly and Taupe stays.
		// Movement remains locked in that case until TaupeExitM03 unlocks it.
		if (!MAUSL.CheckIncidentState("M02_TaupeHasBeenInM03", "Special")) {
			MAUSL.DisableGameObject("Taupe");
			StartCoroutine(WaitUntilPlayerEnterInScene());
		} else {
			MAUWorld.Instance.Veil.FadeIn(0.3f);
			MAUSL.EnableGameObject("Taupe");
			MAUSL.SetAnimState("John_Catacumbas", "Idle");
		}
	}
	
	private IEnumerator WaitUntilPlayerEnterInScene() {
		MAUWorld.Instance.Veil.FadeIn(1f);
		MAUDialogManager.Instance.Paused = true;
		// Compares full-path hashes of the base layer state, yielding one frame per check. Dialog
		// stays paused during this wait so that it starts only once the player is standing idle.
		while (playerAnimator.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle")) {
			yield return null;
		}
        MAUWorld.Instance.CurrentPlayer.LockMovement(false);
		MAUWorld.Instance.LockInput = false;
		MAUSL.CursorShow();
		MAUDialogManager.Instance.Paused = false;
		MAUDialogManager.Instance.PlayDialog();
		// On the first activation the scene sets a progress incident. On every later entry it
		// autosaves instead.
		if (MAUSL.GetActivatedTimes("OnOpen") == 1) {
			MAUSL.SetProgressIncident("MP_MultipleBarPivots");
		} else {
			MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
		}
	}
	
	public void M03_OnOpen_OnOpen_Enable_2() {
		// dlgSet, sin audio
		if (MAUSL.CheckIncidentState("M02_TaupeHasBeenInM03", "Special")) {
			// Taupe Path
			MAUSL.SetIncident("M02_TaupeHasBeenInM03", "True");
			if (!MAUSL.CheckIncidentState("M00_Torch", "Lost")) {
				// Both phrase lists end with 13, and row 13 is the one whose handler,
				// M03_OnOpen_OnOpen_Enable_13, starts Taupe's exit. With the torch still held,
				// rows 2, 4 and 6 are kept, and each of them sets the balloon position to 700, 500
				// with a TopLeft peak.
				MAUSL.KeepPhrase(new int[] {2, 4, 6, 13});
				MAUSL.SetDialogPosition(700f, 500f);
				MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.TopLeft;
			} else {
				// Spent the Torch
				MAUSL.KeepPhrase(new int[] {10, 12, 13});
				// On the spent-torch branch the rope is also marked Lost, which feeds the
				// BrokenSlab phrase choice.
				MAUSL.SetIncident("M00_RopeCatacombs", "Lost");
			}
		} else {
			// Outside the Taupe path, the queued entry dialog is flushed.
			MAUDialogManager.Instance.FlushQueue();
		}
	}
	
	/// <summary>
	/// Rows 4, 6, 10 and 12 each reapply the same balloon position and peak.
	/// </summary>
	public void M03_OnOpen_OnOpen_Enable_4() {
		MAUSL.SetDialogPosition(700f, 500f);
		MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.TopLeft;
	}
	public void M03_OnOpen_OnOpen_Enable_6() {
		MAUSL.SetDialogPosition(700f, 500f);
		MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.TopLeft;
	}
	
	public void M03_OnOpen_OnOpen_Enable_10() {
		MAUSL.SetDialogPosition(700f, 500f);
		MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.TopLeft;
	}
	public void M03_OnOpen_OnOpen_Enable_12() {
		MAUSL.SetDialogPosition(700f, 500f);
		MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.TopLeft;
	}
	
	public void M03_OnOpen_OnOpen_Enable_13() {
		// While the torch is not Lost, Taupe just leaves. Once it is Lost, Taupe first lays the
		// rope and then leaves, because TaupePutsStringBridge ends by starting TaupeExitM03.
		if (!MAUSL.CheckIncidentState("M00_Torch", "Lost")) {
			StartCoroutine(TaupeExitM03());
		} else {
			StartCoroutine(TaupePutsStringBridge());
		}
	}
	
	private IEnumerator TaupePutsStringBridge() {
		MAUSL.CursorHide();
		MAUWorld.Instance.LockInput = true;
		// HasIncident is checked first so that CheckIncidentState is never asked about an incident
		// that was never set. When LightTorch02GO is Enabled, the torch variant of the video
		// plays.
		if (MAUSL.HasIncident("M03_LightTorch02GO") && MAUSL.CheckIncidentState("M03_LightTorch02GO", "Enabled")) {
			yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VM_TaupeString_Torch", true, "VM_TaupeString", "VM_TaupeString", "VM_TaupeString"));
		} else {
			yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VM_TaupeString", true, string.Empty, string.Empty, string.Empty));
		}
		// Restores the walkway rope and ExitM04 and hides RightDoor. This reverses the rope-taken
		// layout from M03_OnOpen_OnOpen.
		MAUSL.EnableHotspot("Walkway_Rope");
		MAUSL.EnableGameObject("Rope");
		MAUSL.EnableHotspot("ExitM04");
		MAUSL.DisableHotspot("RightDoor");
		MAUSL.SetIncident("M00_InfoClimbing", "NotAvailable");
		StartCoroutine(TaupeExitM03());
	}
	
	private IEnumerator TaupeExitM03() {
		// The exit bool stays true for 3 seconds and is then reset. The player is unlocked next,
		// and Taupe is disabled one second later.
		MAUSL.SetAnimParameter("Taupe", "exit", "B", "true");
		yield return new WaitForSeconds(3f);
		MAUSL.SetAnimParameter("Taupe", "exit", "B", "false");
		MAUWorld.Instance.CurrentPlayer.LockMovement(false);
		MAUWorld.Instance.LockInput = false;
		MAUSL.CursorShow();
		yield return new WaitForSeconds(1f);
		MAUSL.DisableGameObject("Taupe");
		// The progress incident is set only on the path where Taupe laid the rope.
		if (MAUSL.CheckIncidentState("M00_Torch", "Lost")) {
			MAUSL.SetProgressIncident("MP_TaupePutsRopeInWell");
		}
	}
	
	public void M03_Torch1() {
		// No 3D: Nothing happens.
	}
	
	public void M03_Torch1_OnOpen() {
		PlayTorchSound();
	}
	
	public void M03_Torch1_OnOpen_Enable_2() {
		// Esta voz no aporta nada, pero dando voz al vp parece mas completo.
		if (incidentTorchesTimes.IncrementValue(1) > 1) {
			MAUSL.SkipDialogPhrase(new int[] {2});
		}
	}
	
	public void M03_Torch1_OnOpen_Lighter_90() {
		MAUSL.PlaySoundOnce(MAUSoundType.FX, "M_ENCENDER_ANTORCHA");
		MAUSL.PlaySound(MAUSoundType.Ambience, "Torch", false, 0f);
		// Name[5] is the sixth character of the hotspot name, for example Torch3 gives
		// LightTorch03. Torch2 to Torch4 replay these Torch1 rows, so they act on their own light.
		string torchName = "LightTorch0" + MAUHotspotManager.Instance.currentHotspot.Name[5];
		incidentLightedTorchesNumber.IncrementValue(1);
		MAUSL.EnableGameObject(torchName);
		// Lighting a torch enables its Canteen action and disables its Lighter action. The Canteen
		// handler swaps them back, so exactly one of the two is offered for each torch.
		MAUSL.HotspotActionEnabled("Canteen", MAUHotspotManager.Instance.currentHotspot.Name + "_OnOpen", true);
		MAUSL.HotspotActionEnabled("Lighter", MAUHotspotManager.Instance.currentHotspot.Name + "_OnOpen", false);
	}
	
	public void M03_Torch1_OnOpen_Canteen_2() {
		string torchName = "LightTorch0" + MAUHotspotManager.Instance.currentHotspot.Name[5];
		if (MAUSL.IsEnabledGameObject(torchName)) {
			// The counter rises only when the torch is lit. The first three uses of the canteen
			// put the light out and decrement the lit count. From the fourth use on, phrase 4 is
			// kept and the torch stays lit.
			if (incidentCanteenWithTorchUsedTimes.IncrementValue(1) <= 3) {
				incidentLightedTorchesNumber.DecrementValue(1);
				MAUSL.KeepPhrase(new int[] {2});
				MAUSL.DisableGameObject(torchName);
				MAUSL.HotspotActionEnabled("Canteen", MAUHotspotManager.Instance.currentHotspot.Name + "_OnOpen", false);
				MAUSL.HotspotActionEnabled("Lighter", MAUHotspotManager.Instance.currentHotspot.Name + "_OnOpen", true);
			} else {
				MAUSL.KeepPhrase(new int[] {4});
			}
		}
	}
	
	public void M03_Torch1_OnOpen_Canteen_4() {
		// ToUse
	}
	
	public void M03_Torch1_OnOpen_Letter_2() {
		// Explore
	}
	
	public void M03_Torch2() {
		// No 3D: Nothing happens.
	}
	
	public void M03_Torch2_OnOpen() {
		PlayTorchSound();
	}
	
	/// <summary>
	/// Torch2, Torch3 and Torch4 replay every Torch1 row. The Torch1 code takes the torch number
	/// from the current hotspot's name.
	/// </summary>
	public void M03_Torch2_OnOpen_Enable_90() {
		// This object behaves like others in this scene. Hotspot duplicated.
		MAUSL.PlayRows("M03", "Torch1", "OnOpen", "Enable");
	}
	
	public void M03_Torch2_OnOpen_Lighter_90() {
		// This other object behaves like others in this scene. Hotspot duplicated.
		MAUSL.PlayRows("M03", "Torch1", "OnOpen", "Lighter");
	}
	
	public void M03_Torch2_OnOpen_Canteen_90() {
		// This last object behaves like others in this scene. Hotspot duplicated.
		MAUSL.PlayRows("M03", "Torch1", "OnOpen", "Canteen");
	}
	
	public void M03_Torch2_OnOpen_Letter_90() {
		// This last object behaves like others in this scene. Hotspot duplicated.
		MAUSL.PlayRows("M03", "Torch1", "OnOpen", "Letter");
	}
	
	public void M03_Torch3() {
		// No 3D: Nothing happens.
	}
	
	public void M03_Torch3_OnOpen() {
		PlayTorchSound();
	}
	
	public void M03_Torch3_OnOpen_Enable_90() {
		// This object behaves like others in this scene. Hotspot duplicated.
		MAUSL.PlayRows("M03", "Torch1", "OnOpen", "Enable");
	}
	
	public void M03_Torch3_OnOpen_Lighter_90() {
		// This other object behaves like others in this scene. Hotspot duplicated.
		MAUSL.PlayRows("M03", "Torch1", "OnOpen", "Lighter");
	}
	
	public void M03_Torch3_OnOpen_Canteen_90() {
		// This last object behaves like others in this scene. Hotspot duplicated.
		MAUSL.PlayRows("M03", "Torch1", "OnOpen", "Canteen");
	}
	
	public void M03_Torch3_OnOpen_Letter_90() {
		// This last object behaves like others in this scene. Hotspot duplicated.
		MAUSL.PlayRows("M03", "Torch1", "OnOpen", "Letter");
	}
	public void M03_Torch4() {
		// No 3D: Nothing happens.
	}
	
	public void M03_Torch4_OnOpen() {
		PlayTorchSound();
	}
	
	public void M03_Torch4_OnOpen_Enable_90() {
		// This object behaves like others in this scene. Hotspot duplicated.
		MAUSL.PlayRows("M03", "Torch1", "OnOpen", "Enable");
	}
	
	public void M03_Torch4_OnOpen_Lighter_90() {
		// This other object behaves like others in this scene. Hotspot duplicated.
		MAUSL.PlayRows("M03", "Torch1", "OnOpen", "Lighter");
	}
	
	public void M03_Torch4_OnOpen_Canteen_90() {
		// This last object behaves like others in this scene. Hotspot duplicated.
		MAUSL.PlayRows("M03", "Torch1", "OnOpen", "Canteen");
	}
	
	public void M03_Torch4_OnOpen_Letter_90() {
		// This last object behaves like others in this scene. Hotspot duplicated.
		MAUSL.PlayRows("M03", "Torch1", "OnOpen", "Letter");
	}
	
	public void M03_Torch5() {
		// No 3D: Nothing happens.
	}
	
	public void M03_Torch5_OnOpen() {
		PlayTorchSound();
	}
	
	public void M03_Torch5_OnOpen_Enable_2() {
	}
	
	public void M03_Torch5_Torch() {
		// No 3D: Nothing happens.
	}
	
	/// <summary>
	/// Input stays locked and the cursor hidden until the inventory closes after the item is
	/// granted. OnGetTorchFinished then closes the viewport, unlocks input and sets the progress
	/// incident.
	/// </summary>
	public void M03_Torch5_Torch_Enable_90() {
		MAUWorld.Instance.LockInput = true;
		MAUSL.CursorHide();
		MAUMessaging.AddListener(GameEvent.InventoryClosed, OnGetTorchFinished, true);
		MAUSL.GetItem("Torch5_Torch");
	}
	
	private bool OnGetTorchFinished(GameEvent gameEvent, params object[] param) {
		MAUSL.CloseLastViewport();
		MAUWorld.Instance.LockInput = false;
		MAUSL.CursorShow();
		MAUSL.SetProgressIncident("MP_GetItemTorch");
		return false;
	}
	
	public void M03_Walkway() {
		// No 3D: Nothing happens.
	}
	
	public void M03_Walkway_OnOpen() {
	}
	
	public void M03_Walkway_Ring1() {
		// No 3D: Nothing happens.
	}
	
	public void M03_Walkway_Ring1_Enable_2() {
		// Call the value returned by IncrementValue n. The kept phrase is ((n % 5) + 1) * 2, so n
		// = 1, 2, 3, 4, 5 gives 4, 6, 8, 10, 2, and the cycle repeats from n = 6.
		MAUSL.KeepPhrase(new int[] {((incidentWalkwayRingEnableTimes.IncrementValue(1) % 5) + 1) * 2});
	}
	
	public void M03_Walkway_Ring1_Enable_4() {
	}
	
	public void M03_Walkway_Ring1_Enable_6() {
	}
	
	public void M03_Walkway_Ring1_Enable_8() {
	}
	
	public void M03_Walkway_Ring1_Enable_10() {
	}
	
	public void M03_Walkway_Ring1_RopeCatacombs_2() {
		// Only when IncrementValue returns 1 are rows 2, 4 and 6 kept, and row 6 grants the
		// climbing info. Every other use keeps row 8.
		if (incidentWalkwayRingRopeCatacombsTimes.IncrementValue(1) == 1) {
			MAUSL.KeepPhrase(new int[] {2, 4, 6});
		} else {
			MAUSL.KeepPhrase(new int[] {8});
		}
	}
	
	public void M03_Walkway_Ring1_RopeCatacombs_4() {
		// Row1 varies on times_executed.
	}
	
	public void M03_Walkway_Ring1_RopeCatacombs_6() {
		// Input stays locked from here until the inventory closes. OnInfoClimbingAvailable then
		// unlocks it and sets the progress incident.
		MAUWorld.Instance.LockInput = true;
		MAUMessaging.AddListener(GameEvent.InventoryClosed, OnInfoClimbingAvailable, true);
		MAUSL.SetIncident("M00_InfoClimbing", "Available");
	}
	
	private bool OnInfoClimbingAvailable(GameEvent gameEvent, params object[] param) {
		MAUWorld.Instance.LockInput = false;
		MAUSL.SetProgressIncident("MP_GetInfoClimbing");
		return false;
	}
	
	public void M03_Walkway_Ring1_RopeCatacombs_8() {
		// Varies.
	}
	
	public void M03_Walkway_Ring1_Bar_2() {
	}
	
	public void M03_Walkway_Ring1_IceAxe_2() {
	}
	
	public void M03_Walkway_Ring2() {
		// No 3D: Nothing happens.
	}
	
	// This hotspot behaves like Walway_Ring1_Enable.
	public void M03_Walkway_Ring2_Enable_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "Enable");
	}
	
	// This hotspot behaves like Walkway_Ring1_RopeCatacombs.
	public void M03_Walkway_Ring2_RopeCatacombs_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "RopeCatacombs");
	}
	
	// This hotspot behaves like Walkway_Ring1_Bar.
	public void M03_Walkway_Ring2_Bar_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "Bar");
	}
	
	// This hotspot behaves like Walkway_Ring1_IceAxe.
	public void M03_Walkway_Ring2_IceAxe_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "IceAxe");
	}
	
	public void M03_Walkway_Ring3() {
		// No 3D: Nothing happens.
	}
	
	// Copy of M03_Walkway_Ring2.
	public void M03_Walkway_Ring3_Enable_90() {
		// Ring2 to Ring5 all replay the Ring1 rows, so the Enable and RopeCatacombs counters are
		// shared across all five rings.
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "Enable");
	}
	
	public void M03_Walkway_Ring3_RopeCatacombs_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "RopeCatacombs");
	}
	
	public void M03_Walkway_Ring3_Bar_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "Bar");
	}
	
	public void M03_Walkway_Ring3_IceAxe_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "IceAxe");
	}
	
	public void M03_Walkway_Ring4() {
		// No 3D: Nothing happens.
	}
	
	public void M03_Walkway_Ring4_Enable_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "Enable");
	}
	
	public void M03_Walkway_Ring4_RopeCatacombs_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "RopeCatacombs");
	}
	
	public void M03_Walkway_Ring4_Bar_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "Bar");
	}
	
	public void M03_Walkway_Ring4_IceAxe_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "IceAxe");
	}
	
	public void M03_Walkway_Ring5() {
		// No 3D: Nothing happens.
	}
	
	public void M03_Walkway_Ring5_Enable_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "Enable");
	}
	
	public void M03_Walkway_Ring5_RopeCatacombs_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "RopeCatacombs");
	}
	
	public void M03_Walkway_Ring5_Bar_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "Bar");
	}
	
	public void M03_Walkway_Ring5_IceAxe_90() {
		MAUSL.PlayRows("M03", "Walkway", "Ring1", "IceAxe");
	}
	
	public void M03_Walkway_Rope() {
		// No 3D: Nothing happens.
	}
	
	public void M03_Walkway_Rope_Enable_2() {
	}
	
	public void M03_Walkway_BrokenSlab() {
		// No 3D: Nothing happens.
	}
	
	public void M03_Walkway_BrokenSlab_Enable_2() {
		// Phrase 2 is kept unless the rope is Lost. With the rope Lost, phrase 4 is kept once
		// M04_Entered is True, and phrase 6 otherwise.
		if (!MAUSL.CheckIncidentState("M00_RopeCatacombs", "Lost")) {
			MAUSL.KeepPhrase(new int[] {2});
		} else if (MAUSL.CheckIncidentState("M04_Entered", "True")) {
			MAUSL.KeepPhrase(new int[] {4});
		} else {
			MAUSL.KeepPhrase(new int[] {6});
		}
	}
	
	public void M03_Walkway_BrokenSlab_Enable_4() {
	}
	
	public void M03_Walkway_BrokenSlab_Enable_6() {
	}
	
	public void M03_Walkway_BrokenSlab_Bar_2() {
	}
	
	public void M03_Walkway_BrokenSlab_RopeCatacombs_2() {
	}
	
	public void M03_BottomWell() {
		// No 3D: Nothing happens.
	}
	
	public void M03_BottomWell_OnOpen() {
	}

	public void M03_BottomWell_OnOpen_Enable_2() {
		if (!MAUSL.CheckIncidentState("M00_Torch", "Lost")) {
			// Torch still in player's inventory
			if (!MAUSL.CheckIncidentState("M00_RopeCatacombs", "Lost")) {
				// While both torch and rope are still held, the first visit keeps phrase 2 and the
				// second keeps phrase 4. Later visits pick one of the two at random.
				switch (incidentBottomWellOnOpenTimes.IncrementValue(1)) {
				case 1:
					MAUSL.KeepPhrase(new int[] {2});
					break;
				case 2:
					MAUSL.KeepPhrase(new int[] {4});
					break;
				default:
					// The integer Range excludes its maximum, so the result is 1 to 99. Values 51
					// to 99 choose phrase 2, which is 49 chances in 99.
					if (Random.Range(1, 100) > 50) {
						MAUSL.KeepPhrase(new int[] {2});
					} else {
						MAUSL.KeepPhrase(new int[] {4});
					}
					break;
				}
			} else {
				MAUSL.KeepPhrase(new int[] {6});
			}
		} else {
			// Once the torch is Lost, the phrase depends on whether the Walkway_Rope hotspot is
			// enabled, which TaupePutsStringBridge or M03_OnOpen_OnOpen may have done.
			if (!MAUHotspotManager.Instance.GetHotspot("Walkway_Rope").enabled) {
				// Not ready
				MAUSL.KeepPhrase(new int[] {8});
			} else {
				MAUSL.KeepPhrase(new int[] {10});
			}
		}
	}

	
	public void M03_BottomWell_OnOpen_Enable_4() {
		// Varianteado por Row1
	}
	
	public void M03_BottomWell_OnOpen_Enable_6() {
		// Varianteado por Row1
	}
	
	public void M03_BottomWell_OnOpen_Enable_8() {
		// Varianteado por Row1
	}
	
	public void M03_BottomWell_OnOpen_Enable_10() {
		// Varianteado por Row1
	}
	
	public void M03_BottomWell_OnOpen_Lighter_2() {
		// No prog changes
	}
	
	public void M03_BottomWell_OnOpen_Torch_2() {
		// No prog changes
	}
	
	public void M03_BottomWell_OnOpen_LighterTorch_2() {
		// The inventory is locked now, and the throw is deferred until the current dialog row
		// ends. LaunchTorchToBottomWell unlocks the inventory after the video.
		MAUInventoryManager.Instance.Lock = true;
		MAUSL.ExecuteOnCurrentRowEnds(M03_BottomWell_OnOpen_LighterTorch_2_Ends);
	}
	
	public void M03_BottomWell_OnOpen_LighterTorch_2_Ends() {
		StartCoroutine(LaunchTorchToBottomWell());
	}
	
	private IEnumerator LaunchTorchToBottomWell() {
		MAUSL.LockInputAndHideCursor();
		MAUWorld.Instance.Veil.FadeOut(1f, 0f);
		MAUSL.CloseAllItemToUseWithWindows();
		yield return new WaitForSeconds(0.5f);
		MAUSL.CloseAllViewports();
		yield return new WaitForSeconds(0.5f);
		// Each lit state is turned into 0 or 1 and appended to the video name. For example, left
		// lit and right dark plays VM_TorchWellFS10.
		bool lTorch = MAUWorld.Instance.GetGameObject("LightTorch01").activeInHierarchy;
		bool rTorch = MAUWorld.Instance.GetGameObject("LightTorch02").activeInHierarchy;
		yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VM_TorchWellFS" + System.Convert.ToInt32(lTorch) + System.Convert.ToInt32(rTorch), true, string.Empty, string.Empty, string.Empty));
		MAUSL.EnableGameObject("LightTorch05");
		MAUSL.EnableGameObject("LightTorchWell");
		MAUSL.DisableGameObject("Torch");
		// Disable previous incidences when a torch is throwed.
		MAUSL.HotspotActionEnabled("Lighter", "BottomWell_OnOpen", false);
		// Every item action on BottomWell_OnOpen is disabled once the torch has gone down the
		// well.
		MAUSL.HotspotActionEnabled("Torch", "BottomWell_OnOpen", false);
		MAUSL.HotspotActionEnabled("MedallionJohn", "BottomWell_OnOpen", false);
		MAUSL.HotspotActionEnabled("Laser", "BottomWell_OnOpen", false);
		MAUSL.HotspotActionEnabled("Canteen", "BottomWell_OnOpen", false);
		MAUSL.HotspotActionEnabled("IceAxe", "BottomWell_OnOpen", false);
		MAUSL.HotspotActionEnabled("Bar", "BottomWell_OnOpen", false);
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		yield return new WaitForSeconds(0.5f);
		MAUInventoryManager.Instance.Lock = false;
		MAUMessaging.AddListener(GameEvent.InventoryClosed, OnInfoBottomAnimationEnds, true);
		// These incidents are set only after the InventoryClosed listener is registered.
		// OnInfoBottomAnimationEnds then restores the input and cursor that were locked at the
		// start of the throw.
		MAUSL.SetIncident("M00_Torch", "Lost");
		MAUSL.SetIncident("M00_InfoBottom", "Available");
	}
	
	private bool OnInfoBottomAnimationEnds(GameEvent gameEvent, params object[] param) {
		MAUSL.UnlockInputAndShowCursor();
		MAUSL.SetProgressIncident("MP_GetInfoBottom");
		return false;
	}
	
	public void M03_BottomWell_OnOpen_MedallionJohnLaserCanteenIceAxe_2() {
	}
	
	public void M03_BottomWell_OnOpen_Bar_2() {
		// Determinado por dlgEnable
	}
	
	public void M03_BottomWell_OnOpen_RopeCatacombs_2() {
		// No prog changes
		if (!MAUSL.CheckIncidentState("M00_Torch", "Lost")) {
			MAUSL.KeepPhrase(new int[] {2});
		} else {
			MAUSL.KeepPhrase(new int[] {4});
		}
	}
	
	public void M03_BottomWell_OnOpen_RopeCatacombs_4() {
		// varia por dlgEnable
	}
	
	public void M03_RightDoor() {
		// No 3D: Nothing happens.
	}
	
	public void M03_RightDoor_OnOpen() {
	}
	
	public void M03_RightDoor_OnOpen_Enable_2() {
		// varia en funcion de la incidencia
	}
	
	public void M03_ExitM02() {
		// On the Right side, the player has to cross the walkway before leaving toward M02. On the
		// Left side, a plain walk to the hotspot is enough.
		if (MAUSL.CheckIncidentState("M03_CurrentSide", "Right")) {
			StartCoroutine(CrossingAndExitM02());
		} else {
			StartCoroutine(ExitM02());
		}
	}
	
	private IEnumerator CrossingAndExitM02() {
		MAUWorld.Instance.LockInput = true;
		MAUSL.CursorHide();
		// The agent is disabled so that the player can be placed at Right2 directly. The CrossLeft
		// bool is held for a fixed 12 seconds before the Enter state and the fade.
		MAUWorld.Instance.CurrentPlayer.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
		MAUWorld.Instance.CurrentPlayer.LockMovement(true);
		MAUWorld.Instance.CurrentPlayer.transform.position = dummyJohnPositionRight2.position;
  		MAUWorld.Instance.CurrentPlayer.transform.rotation = dummyJohnPositionRight2.rotation;
		MAUSL.SetAnimParameter("John_Catacumbas", "CrossLeft", "B", "True");
		yield return new WaitForSeconds(12f);
		MAUSL.SetAnimParameter("John_Catacumbas", "CrossLeft", "B", "False");
		MAUSL.SetAnimState("John_Catacumbas", "Enter");
		MAUWorld.Instance.Veil.FadeOut(0.3f);
		yield return new WaitForSeconds(0.5f);
		MAUSL.OpenScene("M02_Fence|1");
	}
	
	private IEnumerator ExitM02() {
		MAUWorld.Instance.LockInput = true;
		MAUSL.CursorHide();
		// The agent is re-enabled and the coroutine waits one frame before asking Character_Goto
		// to walk the player to the hotspot's player position.
		MAUWorld.Instance.CurrentPlayer.GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
		yield return null;
		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("John_Catacumbas", MAUHotspotManager.Instance.GetHotspot("ExitM02").PlayerPositionTransform));
		MAUWorld.Instance.Veil.FadeOut(0.3f);
		yield return new WaitForSeconds(0.5f);
		MAUSL.OpenScene("M02_Fence|1");
	}
	
	public void M03_ExitM04() {
		// Mirrors M03_ExitM02: a Left side player crosses right from the Left point before
		// M04_BookRoom opens, and a Right side player walks to the exit.
		if (MAUSL.CheckIncidentState("M03_CurrentSide", "Left")) {
			StartCoroutine(CrossingAndExitM04());
		} else {
			StartCoroutine(ExitM04());
		}
	}
	
	private IEnumerator CrossingAndExitM04() {
		MAUWorld.Instance.LockInput = true;
		MAUSL.CursorHide();
		MAUWorld.Instance.CurrentPlayer.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
		MAUWorld.Instance.CurrentPlayer.LockMovement(true);
		MAUWorld.Instance.CurrentPlayer.transform.position = dummyJohnPositionLeft.position;
  		MAUWorld.Instance.CurrentPlayer.transform.rotation = dummyJohnPositionLeft.rotation;
		MAUSL.SetAnimParameter("John_Catacumbas", "CrossRight", "B", "True");
		yield return new WaitForSeconds(12f);
		MAUSL.SetAnimParameter("John_Catacumbas", "CrossRight", "B", "False");
		MAUSL.SetAnimState("John_Catacumbas", "Enter");
		MAUWorld.Instance.Veil.FadeOut(0.3f);
		yield return new WaitForSeconds(0.5f);
		MAUSL.OpenScene("M04_BookRoom|0");
	}
	
	private IEnumerator ExitM04() {
		MAUWorld.Instance.LockInput = true;
		MAUSL.CursorHide();
		MAUWorld.Instance.CurrentPlayer.GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
		yield return null;
		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("John_Catacumbas", MAUHotspotManager.Instance.GetHotspot("ExitM04").PlayerPositionTransform));
		MAUWorld.Instance.Veil.FadeOut(0.3f);
		yield return new WaitForSeconds(0.5f);
		MAUSL.OpenScene("M04_BookRoom|0");
	}
} // Class: M03
