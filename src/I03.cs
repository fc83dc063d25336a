/*
 * Scripts scene I03: its hotspots, the kart, the boat, the bank, the sign and the exit, using
 * incident states read and written through MAUSL to pick which dialog phrases play and which items
 * are granted. I03_OnOpen branches on whether "I03_Screen" is "Entered". On a first visit it locks
 * input, walks the player to a dummy and starts dialog on arrival; later visits re-enable the
 * gardener and kart. Update polls the binoculars incident every frame to swap the gardener's
 * animation and the binoculars mesh. When binoculars are Taken, several handlers start
 * _GiveBinocularsBack, which plays a level 6 row, waits for DialogEnds, walks the player to the
 * gardener and loads that conversation.
 */
using UnityEngine;
using System.Collections;

public class I03 : MonoBehaviour {
	
	/// <summary>
	/// Hidden while "I00_Binoculars" is Taken and shown again otherwise; Update dereferences it
	/// without a null check, so it must be assigned.
	/// </summary>
	public GameObject binocularsMesh;
	
	public Vector3 NormanPosition;
	
	#region Debug private attributes
	
	/// <summary>
	/// Last binoculars state applied by Update, so the animation trigger and mesh toggle fire once
	/// per change, not every frame. It starts false, so nothing is sent while binoculars stay
	/// untaken.
	/// </summary>
	private bool isBinocularsAnimSet;
	
	#endregion
	
	/// <summary>
	/// Set before every _GiveBinocularsBack start. OnDialogEnds reads it: false closes the last
	/// viewport first, true (from the exit hotspot) walks straight to the gardener.
	/// </summary>
	private bool isGivingBinocularsFromExit;
	
	/// <summary>
	/// Close-up opened when binoculars are used on the boat; the handler also forces it to always
	/// show the inventory.
	/// </summary>
	public MAUViewport3D boatBinocularsVP;
	
	/// <summary>
	/// Resets six I00 item incidents to their starting states; called only from the first-visit
	/// branch of I03_OnOpen.
	/// </summary>
	private void DisableI06Items()
	{
		MAUSL.SetIncident("I00_AmandaCard", "NotTaken", false);
		MAUSL.SetIncident("I00_Envelope", "NotTaken", false);
		MAUSL.SetIncident("I00_JapaneseCard", "NotTaken", false);
		MAUSL.SetIncident("I00_Pendrive", "Lost", false);
		MAUSL.SetIncident("I00_Flashlight", "NotTaken", false);
		MAUSL.SetIncident("I00_InfoMeeting", "NotAvailable", false);
	}
	
	public void I03_OnOpen()
	{
		MAUSL.PlaySound(MAUSoundType.Ambience, "Parque", false, 0f);
		MAUSL.PlaySound(MAUSoundType.Ambience, "Lago", false, 0f);
		
		// Island
		if(!MAUSL.CheckIncidentState("I03_Screen", "Entered"))
		{
			// First visit: "I03_Screen" becomes Entered only later, in
			// I03_OnOpen_OnOpen_Enable_90.
			DisableI06Items();
			
			// Music
			MAUSL.PlaySound(MAUSoundType.Music, "Hans", false, 0f);
			
			// Lock input and hide cursor
			MAUWorld.Instance.LockInput = true;
			// Input stays locked and the dialog paused until the player reaches DummyJohnCenter;
			// OnPlayerArrive undoes the pause.
			MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
			
			// Fade in
			MAUWorld.Instance.Veil.FadeIn(2f);
			
			// Goto position
			MAUSL.Character_Goto("PLAYER", "DummyJohnCenter", OnPlayerArrive);
			
			// Disable dialog
			MAUDialogManager.Instance.Paused = true;
			
			// Disable Gardener and kart
			MAUSL.DisableGameObject("Gabriel_Scarpetta_Gardener");
			MAUSL.DisableGameObject("Kart");
		}
		// Asking for help
		else
		{
			// Repeat visits re-enable the gardener and kart disabled on the first visit, plus the
			// kart obstacle.
			MAUSL.EnableGameObject("Gabriel_Scarpetta_Gardener");
			MAUSL.EnableGameObject("Kart");
			MAUSL.EnableGameObject("ObstacleKart");
			
			// Fade in
			MAUWorld.Instance.Veil.FadeIn(1f);
			
			// Unlock input
			MAUSL.UnlockInputAndShowCursor();
		}
	}
	
	// PLAYER has arrived to the position, rotate PLAYER and start dialog
	void OnPlayerArrive()
	{
		// Runs only after the walk ends, so the opening dialog cannot start while the player is
		// still moving.
		MAUSL.Character_RotateTowards("PLAYER", "DummyJohnCenter");
		MAUDialogManager.Instance.Paused = false;
		MAUDialogManager.Instance.PlayDialog();
	}
	
	public void I03_OnOpen_OnOpen()
	{
		// Autosaves only from the second opening onward: on the first entry the count is 1, so no
		// save.
		if(MAUSL.GetActivatedTimes("OnOpen") > 1)
			MAUSavedGamesManager.Instance.AutoSaveSceneChanged();	
	}
	
	public void I03_OnOpen_OnOpen_Enable_2()	// Island
	{
		// Repeat visits skip phrase 2. On the first visit this releases the input lock set in
		// I03_OnOpen.
		if(MAUSL.CheckIncidentState("I03_Screen", "Entered"))
			MAUSL.SkipDialogPhrase(2);
		else
			MAUWorld.Instance.LockInput = false;
	}
	
	public void I03_OnOpen_OnOpen_Enable_90()	// Island
	{
		// First visit only: marks the screen Entered, so later openings take the repeat branches,
		// then walks the player to the ExitI02 hotspot with input locked.
		if(!MAUSL.CheckIncidentState("I03_Screen", "Entered"))
		{
			MAUWorld.Instance.LockInput = true;
			
			MAUSL.SetIncident("I03_Screen", "Entered", false);
			
			MAUSL.Character_GotoHotspot("PLAYER", "ExitI02");
		}
	}
	
	private void Update()
	{
		// Wait until all is loaded (otherwise it may fall)
		if(MAUWorld.Instance.CurrentPlayerGameObject == null) return;
		
		// Norman gets binoculars
		if(MAUSL.CheckIncidentState("I00_Binoculars", "Taken"))
		{
			// Only on the change into Taken: fires the "LostBinoculars" trigger and hides the
			// mesh.
			if(!isBinocularsAnimSet)
			{
				isBinocularsAnimSet = true;
				// Change Norman animation
				MAUSL.SetAnimParameter("Gabriel_Scarpetta_Gardener", "LostBinoculars", "T", "false");
				
				// Disable mesh
				if(binocularsMesh.activeSelf)
					binocularsMesh.SetActive(false);
			}
		}
		else
		{
			// Only on the change out of Taken, for example after Lost is set: fires
			// "GotBinoculars" and shows the mesh again.
			if(isBinocularsAnimSet)
			{
				isBinocularsAnimSet = false;
				// Change Norman animation
				MAUSL.SetAnimParameter("Gabriel_Scarpetta_Gardener", "GotBinoculars", "T", "false");
				
				// Show mesh
				if(!binocularsMesh.activeSelf)
					binocularsMesh.SetActive(true);
			}
		}
	}
	
	public void I03_Kart()
	{}
	
	public void I03_Kart_OnOpen()
	{
		// The cable-on-charger action stays enabled only while the remote is in neither charged
		// state. Once ChargeRemoteController sets Charged, the next open disables it.
		MAUSL.HotspotActionEnabled("USBCable", "Kart_USBCharger", !(MAUSL.CheckIncidentState("I00_Remote", "Charged") || MAUSL.CheckIncidentState("I00_Remote", "ChargedAntenna")));
	}
	
	
	public void I03_Kart_OnOpen_Enable_2()
	{
		// With binoculars Taken, phrase 2 is skipped and the give-back sequence starts, closing
		// the viewport before walking. Otherwise repeat openings skip phrase 2.
		if(MAUSL.CheckIncidentState("I00_Binoculars", "Taken"))
		{
			isGivingBinocularsFromExit = false;
			MAUSL.SkipDialogPhrase(2);
			StartCoroutine(_GiveBinocularsBack());
			return;
		} // Repeat ?
		else if(MAUSL.GetActivatedTimes("Kart_OnOpen") > 1)
			MAUSL.SkipDialogPhrase(2);
	}
	
	public void I03_Kart_OnOpen_Enable_90()
	{}
	
	public void I03_Kart_OnOpen_Binoculars_90()
	{}
	
	public void I03_Kart_Trunk()
	{}
	
	public void I03_Kart_Trunk_Enable_2()
	{
		// Angry mood keeps phrases 2, 4 and 6; any other mood keeps only 2.
		if(MAUSL.CheckIncidentState("F01_LovestoryPaulineMood", "Angry"))
		{
			MAUSL.KeepPhrase(2, 4, 6);
		} else {
			MAUSL.KeepPhrase(2);
		}
	}
	
	public void I03_Kart_Trunk_Enable_4() // Other times
	{
		// From the second activation on, phrase 6 is skipped.
		if(MAUSL.GetActivatedTimes("Kart_Trunk") > 1)
			MAUSL.SkipDialogPhrase(6);
	}
	
	public void I03_Kart_Trunk_Enable_6()
	{
	}
	
	public void I03_Kart_Trunk_Remote_2()
	{}

	public void I03_Kart_Wheel()
	{}
	
	public void I03_Kart_Wheel_Enable_2()
	{
		// The info item is granted only while it is still NotAvailable, and only after the current
		// row finishes.
		if(MAUSL.CheckIncidentState("I00_InfoDog", "NotAvailable"))
			MAUSL.ExecuteOnCurrentRowEnds(GetInfoDogOnRowEnds);
	}
	
	public void GetInfoDogOnRowEnds()
	{
		// Locks input, keeps the inventory open for the coming item animation and unlocks when
		// that animation ends. Then it makes the info Available and records progress;
		// I03_Kart_Antenna_Enable_90 uses the same order.
		MAUSL.LockInputAndHideCursor();
		MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
		MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent);
		MAUSL.SetIncident("I00_InfoDog", "Available", false);
		MAUSL.SetProgressIncident("IP_GetInfoDog");
	}
	
	public void I03_Kart_Wheel_USBCable_2()
	{}
	
	public void I03_Kart_Wheel_Remote_2()
	{}
		
	public void I03_Kart_USBCharger()
	{}
	
	public void I03_Kart_USBCharger_Enable_2()
	{
		// Either charged state keeps phrase 4, otherwise phrase 2; I03_Kart_USBCharger_Remote_2
		// applies the same rule.
		if(MAUSL.CheckIncidentState("I00_Remote", "Charged") || MAUSL.CheckIncidentState("I00_Remote", "ChargedAntenna"))
			MAUSL.KeepPhrase(4);
		else
			MAUSL.KeepPhrase(2);
	}
	
	public void I03_Kart_USBCharger_Enable_4()
	{}
	
	public void I03_Kart_USBCharger_Remote_2()
	{
		if(MAUSL.CheckIncidentState("I00_Remote", "Charged") || MAUSL.CheckIncidentState("I00_Remote", "ChargedAntenna"))
			MAUSL.KeepPhrase(4);
		else
			MAUSL.KeepPhrase(2);
	}
	
	public void I03_Kart_USBCharger_Remote_4()
	{
		// Deferred so the item windows close only after the current line finishes.
		MAUSL.ExecuteOnCurrentRowEnds(CloseItemsToUseOnRowEnds);
	}
	
	void CloseItemsToUseOnRowEnds()
	{
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
		
		// Desatiavo la info de preguntas
		MAUInventoryManager.Instance.UseWindowController.ShowQuestionMark = false;
	}
	
	public void I03_Kart_USBCharger_USBCable_2()
	{
		// Once the remote is charged, the cable on the charger is refused as forbidden instead of
		// playing phrase 2.
		if(MAUSL.CheckIncidentState("I00_Remote", "Charged") || MAUSL.CheckIncidentState("I00_Remote", "ChargedAntenna"))
			MAUSL.ShowForbidden("I00_USBCable");
		else
			MAUSL.KeepPhrase(2);
	}
	
	public void I03_Kart_USBCharger_RemoteUSBCable_2()
	{
		// Aturar tots els inputs
		MAUSL.LockInputAndHideCursor();
		
		// Input stays locked for the whole coroutine; only its last steps unlock it.
		StartCoroutine(ChargeRemoteController());
	}
	
	/// <summary>
	/// Waits 1.5 s, closes the item windows and waits for the charge video. It then upgrades the
	/// remote: WithAntenna becomes ChargedAntenna, Taken becomes Charged. In any other state the
	/// incident is unchanged, but the cable action is still disabled and progress recorded.
	/// </summary>
	IEnumerator ChargeRemoteController()
	{
		// Esperar una mica que sembla que un cop es juntin les dues items (l'ordinador i el USB)
		// s'atura un instant abans de passar a la carrega
		yield return new WaitForSeconds(1.5f);
		
		
		// Carregar el mando
		MAUSL.CloseAllItemToUseWithWindows();
		
		// La carrega del mando
		yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VI_RemoteCharge", true, null));
		
		// WithAntenna is checked first, so a remote with the antenna never becomes plain Charged.
		if(MAUSL.CheckIncidentState("I00_Remote", "WithAntenna"))
			MAUSL.SetIncident("I00_Remote", "ChargedAntenna", false);
		else if(MAUSL.CheckIncidentState("I00_Remote", "Taken"))
			MAUSL.SetIncident("I00_Remote", "Charged", false);
		
		// Desactivar el cable USB al carregador
		MAUSL.HotspotActionEnabled("USBCable", "Kart_USBCharger", false, false);
		
		
		// Desbloquejo inputs
		MAUSL.UnlockInputAndShowCursor();
		
		
		// He carregat el mando
		MAUSL.SetProgressIncident("IP_MultipleKartUSBCableRemote");
	}
	
	
	public void I03_Kart_Antenna()
	{}

	public void I03_Kart_Antenna_Enable_90()
	{
		// Grants the kart antenna item with the same lock, keep-open and unlock-on-animation-end
		// sequence as GetInfoDogOnRowEnds.
		MAUSL.LockInputAndHideCursor();
		MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
		MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent);
		MAUSL.GetItem("Kart_Antenna");
		MAUSL.SetProgressIncident("IP_GetItemAntenna");
	}
	
	public void I03_Norman()
	{
	}
	
	public void I03_Norman_OnOpen()
	{
	}
	
	public void I03_Norman_OnOpen_Antenna_2()
	{
	}
	
	public void I03_Norman_OnOpen_InfoDog_90()
	{
		StartCoroutine(GoToDogConv());
	}
	
	IEnumerator GoToDogConv()
	{
		MAUSL.LockInputAndHideCursor();
		// Sets the flag on the I03_Norman component of the same GameObject, so its OnOpen jumps
		// straight to level 4. That component must be present.
		GetComponent<I03_Norman>().entrerWithInfoDog = true;
		// Pauses before closing the item windows, then loads the conversation.
		yield return new WaitForSeconds(1.5f);
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
		yield return StartCoroutine(MAUWorld.Instance.LoadConversation("Conv_I03_Norman"));
	}
		
	public void I03_Norman_Face()
	{}
		
	public void I03_Norman_Face_Enable_2() // Island
	{}

	public void I03_Norman_Hair()
	{}
	
	public void I03_Norman_Hair_Enable_2() // Island
	{}

	public void I03_Norman_Ponytail()
	{}
	
	public void I03_Norman_Ponytail_Enable_2() // Island
	{}
	
	public void I03_Norman_ParkLogo()
	{}
		
	public void I03_Norman_ParkLogo_Enable_2() // Island
	{}
		
	public void I03_Boat()
	{
	}
	public void I03_Boat_OnOpen()
	{
	}
	
	public void I03_Boat_OnOpen_Enable_2() // Island
	{
		// BinocularsBKeySafe used
		if(MAUSL.GetActivatedTimes("BoatBinoculars_KeySafe") > 0)
			MAUSL.KeepPhrase(4);
		else
			MAUSL.KeepPhrase(2);
	}
	
	public void I03_Boat_OnOpen_Enable_4()
	{
	}
	
	public void I03_Boat_Boat()
	{}

	
	public void I03_Boat_Boat_Binoculars_90()
	{
		// Opens the binoculars close-up. The flags set below stop the item windows from closing
		// when a dialog ends.
		MAUViewportManager.Instance.OpenViewport(boatBinocularsVP, true, true, false);
		
		// Highlight when showing items
		MAUWorld.Instance.UIController.Cursor.HighlightWhenShowingItems = true;
		
		// Para que se muestren todos los items para el closeup
		boatBinocularsVP.AlwaysShowInventory = true;
		
		// Para que cuando haya un KeySafe no se cierre
		MAUInventoryManager.Instance.UseWindowController.AvoidCloseItemsWhenDialogsEnds = true;
		
		// The listener undoes AvoidCloseItemsWhenDialogsEnds and closes every viewport once the
		// item windows close.
		MAUMessaging.AddListener(GameEvent.ItemsToUseWithWindowsClosed, OnItemsToUseWithWindowsClosed);
	}
	
	bool OnItemsToUseWithWindowsClosed(GameEvent gameEvent, params object[] param)
	{
		MAUInventoryManager.Instance.UseWindowController.AvoidCloseItemsWhenDialogsEnds = false;
		
		MAUSL.CloseAllViewports();
		
		return false;
	}
	
	public void I03_Boat_Boat_Remote_2() // No remote controller
	{
		// Connected keeps phrase 4, whose handler starts the key safe sequence; otherwise phrase
		// 2.
		if(MAUSL.CheckIncidentState("I00_Remote", "Connected"))
			MAUSL.KeepPhrase(4);
		else
			MAUSL.KeepPhrase(2);
	}
	
	public void I03_Boat_Boat_Remote_4() // Has remote controller
	{
		MAUSL.ExecuteOnCurrentRowEnds(GetKeySafeOnRowEnds);
	}
	
	
	public void GetKeySafeOnRowEnds()
	{
		StartCoroutine(ShowVC_BoatComes());
	}
	
	
	// Show VC
	IEnumerator ShowVC_BoatComes()
	{
		// Lock and hide cursor
		MAUSL.LockInputAndHideCursor();
		// Hides the inventory before the 1.5 s wait and the viewport close.
		MAUInventoryManager.Instance.CurrentInventory.Show(false);
		
		// Wait a bit so you can remove the inventory
		yield return new WaitForSeconds(1.5f);
		
		// Close viewport
		yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
		
		// VC
		yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VI_BoatComes", true, string.Empty, string.Empty, string.Empty));
		
		// Registered after the video. Input stays locked until the inventory closes, then
		// OnKeySafeTaken unlocks it and records progress; the Boat hotspot is removed and the key
		// safe marked Taken.
		MAUMessaging.AddListener(GameEvent.InventoryClosed, OnKeySafeTaken);
		
		MAUSL.RemoveHotspot("Boat");
		
		MAUSL.SetIncident("I00_KeySafe", "Taken", false);
	}
	
	bool OnKeySafeTaken(GameEvent gameEvent, params object[] param)
	{		
		// Unlock input and show cursor
		MAUSL.UnlockInputAndShowCursor();
		
		// Got the key
		MAUSL.SetProgressIncident("IP_GetItemKey");
		
		return false;
	}

	public void I03_Boat_Boat_Remote_90()
	{}
	
	public void I03_BoatBinoculars_Sail()
	{}
	
	public void I03_BoatBinoculars_Sail_Enable_2() // First time 
	{
		// First time, while InfoFrequency is NotAvailable, the info is granted after the row;
		// later times only the hotspots UI is shown after the row.
		if(MAUSL.CheckIncidentState("I00_InfoFrequency", "NotAvailable"))
		{
			// InfoFrequency
			MAUSL.ExecuteOnCurrentRowEnds(GetInfoFrequency);
		}
		else // Not first time
		{
			// If (New) hotspots are set, show ui
			MAUSL.ExecuteOnCurrentRowEnds(MAUSL.ShowHotspotsUI);
		}
	}
	
	void GetInfoFrequency()
	{
		MAUSL.LockInputAndHideCursor();
		MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
		// Unlike the InfoDog grant, a dedicated listener also shows the hotspots UI and records
		// progress when the item animation ends.
		MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, OnGetInfoFrequencyTaken);
		MAUSL.SetIncident("I00_InfoFrequency", "Available", false);
	}
	
	bool OnGetInfoFrequencyTaken(GameEvent gameEvent, params object[] param)
	{
		// If (New) hotspots are set, show ui
		MAUSL.ShowHotspotsUI();
		MAUSL.UnlockInputAndShowCursor();
		MAUSL.SetProgressIncident("IP_GetInfoFrequency");
		
		return false;
	}
	
	public void I03_BoatBinoculars_KeySafe()
	{}
	
	public void I03_BoatBinoculars_KeySafe_Enable_2() // First time
	{
		MAUSL.ExecuteOnCurrentRowEnds(MAUSL.ShowHotspotsUI);
	}
	
	
	public void I03_Bank()
	{
	}
	
	public void I03_Bank_OnOpen()
	{
	}
	
	/// <summary>
	/// With binoculars Taken, skips 2, 4 and 6 and starts the give-back. Otherwise
	/// "I02_LookAnyBank" picks the phrase: "0" keeps 2, "4" keeps 6, any other value keeps 4.
	/// </summary>
	public void I03_Bank_OnOpen_Enable_2() // Island
	{
		// Template binoculars
		if(MAUSL.CheckIncidentState("I00_Binoculars", "Taken"))
		{
			isGivingBinocularsFromExit = false;
			// Root
			MAUSL.SkipDialogPhrase(2, 4, 6);
			StartCoroutine(_GiveBinocularsBack());
			return;
		}
		else if(MAUSL.CheckIncidentState("I02_LookAnyBank", "0"))
			MAUSL.KeepPhrase(2);
		else if(MAUSL.CheckIncidentState("I02_LookAnyBank", "4"))
			MAUSL.KeepPhrase(6);
		else
			MAUSL.KeepPhrase(4);
	}
	
	public void I03_Bank_OnOpen_Enable_4()
	{
	}
	
	public void I03_Bank_OnOpen_Enable_6()
	{
	}
	
	public void I03_Sign()
	{
	}
	
	public void I03_Sign_OnOpen()
	{
	}

	/// <summary>
	/// With binoculars Taken, it gives them back as the bank does. Otherwise activation 1 keeps 2
	/// and 4, activation 2 keeps 6, and later ones keep 2, 4 or 6 at random, since integer
	/// Random.Range(1, 4) returns 1 to 3.
	/// </summary>
	public void I03_Sign_OnOpen_Enable_2() // Island
	{
		// Template binoculars
		if(MAUSL.CheckIncidentState("I00_Binoculars", "Taken"))
		{
			MAUSL.SkipDialogPhrase(2, 4, 6);
			isGivingBinocularsFromExit = false;
			StartCoroutine(_GiveBinocularsBack());
			return;
		}
		else if(MAUSL.GetActivatedTimes("Sign") == 1)
			MAUSL.KeepPhrase(2, 4);
		else if(MAUSL.GetActivatedTimes("Sign") == 2)
			MAUSL.KeepPhrase(6);
		else
			MAUSL.KeepPhrase(UnityEngine.Random.Range(1, 4) * 2);
	}
	
	public void I03_Sign_OnOpen_Enable_4()
	{
	}
	
	public void I03_Sign_OnOpen_Enable_6()
	{
	}
	
	public void I03_Sign_Sign()
	{
	}
	
	public void I03_Sign_Sign_Binoculars_90()
	{}
	
	public void I03_ExitI02()
	{}
	
	public void I03_ExitI02_OnOpen()
	{
		// Leaving with binoculars taken starts the give-back instead of the exit; no viewport is
		// open here, so the flag is true.
		if(MAUSL.CheckIncidentState("I00_Binoculars", "Taken"))
		{
			isGivingBinocularsFromExit = true;
			StartCoroutine(_GiveBinocularsBack());
		}		
		else
			StartCoroutine(ExitI02_Coroutine());
	}
	
	/// <summary>
	/// Starts walking without a callback, fades the veil and the ambience, waits 0.3 s to match the
	/// veil fade, then opens the I02 scene.
	/// </summary>
	IEnumerator ExitI02_Coroutine()
	{
		// Goto player position (look at Norman)
		MAUSL.Character_Goto("PLAYER", "DummyWalkingToI02", null);
		
		// Lock input
		MAUSL.LockInputAndHideCursor();
		
		// Fade out
		MAUWorld.Instance.Veil.FadeOut(0.3f);

		// Fade out lake
		MAUSL.FadeSound(MAUSoundType.Ambience, "Lago", 0f, 1f);

		// Wait some time for the fade out and to finish moving forward
		yield return new WaitForSeconds(0.3f);
		
		// Open the scene I02
		MAUSL.OpenScene("I02_Hans_Statue|0", false);
 	}
	
	public void I03_ExitI02_OnOpen_Binoculars_90()
	{}
	
	/// <summary>
	/// Waits one frame, then locks input, hides the UI and plays level 6 of I03_Norman from its
	/// Enable phrase 2. It finishes by registering OnDialogEnds; the unlock happens in
	/// OnPlayerArriveToNorman.
	/// </summary>
	IEnumerator _GiveBinocularsBack()
	{
		yield return null;
		
		// Input	
		MAUWorld.Instance.LockInput = true;
		MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
		MAUSL.HideUI();
		
		// Play
		MAUSL.PlayRows("Conv", "I03_Norman", "Lv6", "Enable", 2);
	
		// Play dialog
		MAUSL.PlayDialog();
		
		// Wait until it ends		
		MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEnds, false);
	}
	
	bool OnDialogEnds(GameEvent gameEvent, params object[] param)
	{
		// From a hotspot, the close-up viewport is closed first and the walk waits for its close
		// animation; from the exit, the walk starts immediately.
		if(!isGivingBinocularsFromExit)
		{
			MAUSL.CloseLastViewport();
			// Registered at lowest priority.
			MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds, MAUMessaging.Priority.Lowest, false);
		}
		else
			// Go to Norman
			MAUSL.Character_Goto("PLAYER", "PlayerPositionNorman", OnPlayerArriveToNorman);
		
		// Removes itself so that later dialogs do not repeat the walk to the gardener.
		MAUMessaging.RemoveListener(GameEvent.DialogEnds, OnDialogEnds);
		
		return false;
	}
	
	bool OnViewportCloseAnimationEnds(GameEvent gameEvent, params object[] param)
	{
		// Go to Norman
		MAUSL.Character_Goto("PLAYER", "PlayerPositionNorman", OnPlayerArriveToNorman);
		
		// Removes itself so that only this one close animation triggers the walk.
		MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds);
		
		return false;
	}
	
	void OnPlayerArriveToNorman()
	{
		// Input
		MAUWorld.Instance.LockInput = false;
		// Restores the input, cursor and UI hidden in _GiveBinocularsBack, then opens the
		// conversation at level 6.
		MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
		MAUSL.ShowUI();
		
		MAUSL.Conv_SetNextLevel(6);
		MAUSL.Conv_Load("Conv_I03_Norman");
	}
}
