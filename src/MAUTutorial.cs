/*
 * Runs a one-time tutorial that queues tip tags and shows them only while the game is idle.
 * StartTutorial starts the interface-buttons coroutine, which chains into the movement and hotspot
 * coroutine, and registers game-event listeners. Each listener checks its trigger and usually
 * removes itself, then either queues a tip or starts a coroutine. That coroutine waits a set time,
 * then waits for a suitable UI state before queuing. Update takes one tag per frame from the
 * queue. TutorialFlags records which tips are done, and every coroutine loop rechecks running, so
 * StopTutorial ends them at their next check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class MAUTutorial : MonoBehaviour {
	
	[System.Serializable]
	public class TutorialFlags {
		public bool exploreInventorySaid = false;
		public bool	hotspotOpened = false;
		public bool	viewportClosedByUser = false;
		public bool	viewportDragging = false;
		public bool	sugusOpened = false;
		public bool	userPressTalkOrSearch = false;
		public bool	userSelectConvOption = false;
		public bool	userCompleteMultipleAction = false;
		public bool	combineTipsShown = false;
		public bool	portraitTipShown = false;
		public bool	firstSwapPlayersMade = false;
		public bool	interfaceTipsShown = false;
		public bool	movementTipShown = false;
		public bool itemTipShown = false;
		public bool infoItemTipShown = false;
	}
		
	/// <summary>
	/// Set by the first Awake; a later instance only logs an error and leaves this reference on the
	/// first one.
	/// </summary>
	private static MAUTutorial instance;
	
	private bool running = false;
	
	public TutorialFlags flags = new TutorialFlags();
	
	/// <summary>
	/// Tip tags wait here until Update finds the game free to show them.
	/// </summary>
	Queue<string> tutorialMessages = new Queue<string>();
	
	public static MAUTutorial Instance
	{
		get { return instance; }
	}
	
	public bool Running 
	{
		get { return running; }
	}
	
	void Awake() {
		if (instance != null) {
			Debug.LogError("Existen dos instancias del singleton MAUTutorial");
			return;
		}
		instance = this;
	}
	
	void Update() {
		// At most one tag leaves the queue per frame, and only while input is unlocked, no
		// storyboard is open and the menu window is not showing.
		if (running && tutorialMessages.Count>0 && !MAUWorld.Instance.LockInput &&
			!MAUWorld.Instance.UIController.IsStoryBoardOpened &&
			!MAUWorld.Instance.UIController.MenuWindowManager.IsShowing) {
			if (MAUInfoMsg.TutorialEnabled) {
				MAUInfoMsg.ShowTip(tutorialMessages.Dequeue());
			} else {
				// With tips disabled the tag is still dequeued, so the queue empties instead of
				// holding tips for later.
				tutorialMessages.Dequeue();
			}
		}
	}
	
	public void StartTutorial() {
		if (!running) {
			Debug.Log("[MAUTutorial] Iniciando tutorial");
			running = true;
			// Clearing drops tags left from an earlier run before new ones are queued.
			tutorialMessages.Clear();
			// This coroutine starts the movement and hotspot coroutine when it finishes, so both
			// run from this one call.
			StartCoroutine(TutorialInterfaceButtons());
			
			MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, new MAUMessaging.Callback(OnFirstViewportOpened));
			MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, new MAUMessaging.Callback(OnFirstInteractiveViewportOpened));
			MAUMessaging.AddListener(GameEvent.HotspotUIStateChange, new MAUMessaging.Callback(OnFirstSugusFocused));
			MAUMessaging.AddListener(GameEvent.InventoryItemStatusChange, new MAUMessaging.Callback(OnFirstItemTaken));
			MAUMessaging.AddListener(GameEvent.InventoryItemStatusChange, new MAUMessaging.Callback(OnFirstInfoItemTaken));
			MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, new MAUMessaging.Callback(OnFirstTimeUbaldinoCharacterViewportOpened));
			MAUMessaging.AddListener(GameEvent.ShowConversationOptions, new MAUMessaging.Callback(OnFirstTimeInConversationOptions));
			MAUMessaging.AddListener(GameEvent.ItemsToUseWithWindowsOpenAnimationEnd, new MAUMessaging.Callback(OnFirstMultipleAction));
			MAUMessaging.AddListener(GameEvent.ChangePlayer, new MAUMessaging.Callback(OnFirstSwapCharacter));
			MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, new MAUMessaging.Callback(OnFirstTimeInventoryViewportClosed));
			MAUMessaging.AddListener(GameEvent.InventoryItemStatusChange, new MAUMessaging.Callback(OnAInventoryItemStatusChange));
		}
	}
	
	public void StopTutorial() {
		if (running) {
			Debug.Log("[MAUTutorial] Parando el tutorial");
			// Clearing running makes each tutorial coroutine skip its tip and finish at its next
			// loop check.
			running = false;
			tutorialMessages.Clear();
			MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, new MAUMessaging.Callback(OnFirstViewportOpened));
			MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, new MAUMessaging.Callback(OnFirstInteractiveViewportOpened));
			MAUMessaging.RemoveListener(GameEvent.HotspotUIStateChange, new MAUMessaging.Callback(OnFirstSugusFocused));
			MAUMessaging.RemoveListener(GameEvent.InventoryItemStatusChange, new MAUMessaging.Callback(OnFirstItemTaken));
			MAUMessaging.RemoveListener(GameEvent.InventoryItemStatusChange, new MAUMessaging.Callback(OnFirstInfoItemTaken));
			MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, new MAUMessaging.Callback(OnFirstTimeUbaldinoCharacterViewportOpened));
			MAUMessaging.RemoveListener(GameEvent.ShowConversationOptions, new MAUMessaging.Callback(OnFirstTimeInConversationOptions));
			MAUMessaging.RemoveListener(GameEvent.ItemsToUseWithWindowsOpenAnimationEnd, new MAUMessaging.Callback(OnFirstMultipleAction));
			MAUMessaging.RemoveListener(GameEvent.ChangePlayer, new MAUMessaging.Callback(OnFirstSwapCharacter));
			MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, new MAUMessaging.Callback(OnFirstTimeInventoryViewportClosed));
			MAUMessaging.RemoveListener(GameEvent.InventoryItemStatusChange, new MAUMessaging.Callback(OnAInventoryItemStatusChange));
		}
	}
	
	public void AddMessage(string messageTag) {
		Debug.Log("[MAUTutorial] Mostrando mensaje: '"+messageTag+"'");
		tutorialMessages.Enqueue(messageTag);
	}
	
	/// <summary>
	/// False for null, for any viewport while a conversation is shown, and for the three named
	/// viewports; every other viewport counts for the tips.
	/// </summary>
	bool IsTutorialViewport(MAUViewport3D vp) {
		if (vp == null)
			return false;
		if (MAUDialogManager.Instance.IsShowingConversation) {
			return false;
		}
		switch(vp.Name) {
		case "ConductCorpseFalling":
		case "ConductGrill":
		case "StocksViewport":
			return false;
		}
		return true;
	}
	
	IEnumerator TutorialInterfaceButtons() {
		// Skipped outside gamepad-free input or once shown; either way control falls through to
		// the movement coroutine at the end.
		if (MAUWorld.Instance.InputMode != MAUInputMode.GamePad && !flags.interfaceTipsShown) {
			flags.interfaceTipsShown = true;
			
			if (MAUInfoMsg.TutorialEnabled) {
				// The tag is queued between the lock and unlock calls around this 0.3-second wait;
				// Update shows it only once LockInput is false.
				MAUSL.LockInputAndHideCursor();
				MAUWorld.Instance.UIController.SetUIButtonsState(UIElementState.Showing);
				MAUWorld.Instance.UIController.UIButtonsForceShow = true;
				yield return new WaitForSeconds(0.3f);
				MAUWorld.Instance.UIController.UIButtonsLocked = true;
				AddMessage("InterfaceIcons");
				MAUSL.UnlockInputAndShowCursor();
				// Waits for the dialog manager first to start working and then to stop, keeping
				// the buttons forced visible and locked across that whole span before hiding them.
				while (!MAUDialogManager.Instance.IsWorking) {
					yield return null;
				}
				while (MAUDialogManager.Instance.IsWorking) {
					yield return null;
				}
				MAUWorld.Instance.UIController.UIButtonsLocked = false;
				MAUWorld.Instance.UIController.UIButtonsForceShow = false;
				MAUWorld.Instance.UIController.SetUIButtonsState(UIElementState.Hidding);
			}
		} 
		
		StartCoroutine(TutorialMovementAndHotspots());
	}
	
	IEnumerator TutorialMovementAndHotspots() {
		// Sólo en el primer bloque (con el primer personaje)
		if (MAUWorld.Instance.CurrentLoadedBlock=='A') {
			bool playerMoved = false;
			float elapsedTime = 0;
			MAUPlayer player = MAUWorld.Instance.CurrentPlayer;
			
			// For up to 15 seconds of frame time, watch the animator's Speed; a value above 0.5
			// counts as the player having moved.
			while (running && !playerMoved && elapsedTime<=15) {
				yield return new WaitForEndOfFrame();
				elapsedTime += Time.deltaTime;
				if (player!=null && player.animator.GetFloat("Speed")>0.5) {
					flags.movementTipShown = true;
					playerMoved = true;
				}
			}
			
			// With no movement yet, waits until no viewport, dialog or conversation is active and
			// input is free, then queues the two movement tips.
			if (running && !playerMoved && !flags.movementTipShown ) {
				while (MAUViewportManager.Instance.CurrentViewport!=null || MAUDialogManager.Instance.IsWorking
					|| MAUDialogManager.Instance.IsShowingConversation || MAUWorld.Instance.LockInput 
					|| !MAUWorld.Instance.InputSemaphoreIsGreen) {
					yield return null;
				}
				
				AddMessage("Move");
				AddMessage("Teleport");
			}
			
			flags.movementTipShown = true;
			// With no time limit, waits for the player to move before the hotspot timer starts.
			while (running && !playerMoved) {
				yield return new WaitForEndOfFrame();
				if (player!=null && player.animator.GetFloat("Speed")>0.5) {
					playerMoved = true;
				}
			}
			
			elapsedTime = 0;

			// Gives another 15 seconds to open any viewport; OnFirstViewportOpened sets
			// hotspotOpened, which drops the SelectHotspot tip.
			while (running && !flags.hotspotOpened && elapsedTime<=15) {
				yield return new WaitForEndOfFrame();
				elapsedTime += Time.deltaTime;
			}
				
			if (running && !flags.hotspotOpened) {
				flags.hotspotOpened = true;
				AddMessage("SelectHotspot");				
			}
		} else {
			// Other blocks mark both tips done so later checks skip them.
			flags.movementTipShown = true;
			flags.hotspotOpened = true;// El mensaje de sugus solo debe mostrarse en el primer bloque
			yield return null;
		}
	}
	
	bool OnFirstViewportOpened (GameEvent gameEvent, object[] param) {
		MAUViewport3D vp = param[0] as MAUViewport3D;
		// Set for any opened viewport, even one that fails the check below, so the SelectHotspot
		// tip is dropped once anything opens.
		flags.hotspotOpened = true;
		if (running && IsTutorialViewport(vp)) {
			// The listener stays registered until a tutorial viewport opens, so CloseViewportTip
			// is started only by that first one.
			MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, new MAUMessaging.Callback(OnFirstViewportOpened));
			
			StartCoroutine(CloseViewportTip());
		}
		return false;
	}
	
	IEnumerator CloseViewportTip() {
		float elapsedTime = 0;
		// The 30 seconds only count while a viewport is open and no conversation shows; with none
		// open the timer pauses rather than ending.
		while (running && elapsedTime<=30) {
			if (MAUViewportManager.Instance.CurrentViewport!=null && !MAUDialogManager.Instance.IsShowingConversation) {
				elapsedTime += Time.deltaTime;
			}
			yield return new WaitForEndOfFrame();
		}
		
		// After the time is up, waits until a tutorial viewport is open and the dialog manager is
		// idle.
		while (running && (MAUViewportManager.Instance.CurrentViewport==null
			|| !IsTutorialViewport(MAUViewportManager.Instance.CurrentViewport as MAUViewport3D)
			|| MAUDialogManager.Instance.IsWorking || MAUDialogManager.Instance.IsShowingConversation)) {
			yield return null;
		}
	
		if (running && !flags.viewportClosedByUser) {
			flags.viewportClosedByUser = true;
			// Outside mouse mode, or over a static image, the tip is queued now; with a mouse over
			// a draggable viewport it waits for the next EndDrag through OnExitTipOnEndDrag.
			if (MAUWorld.Instance.InputMode != MAUInputMode.Mouse) {
				AddMessage("CloseHotspot");
			} else {
				if (MAUViewportManager.Instance.CurrentViewport!=null &&
				    (MAUViewportManager.Instance.CurrentViewport as MAUViewport3D).Type!=Viewport3DType.StaticImage) {
					MAUMessaging.AddListener(GameEvent.EndDrag, new MAUMessaging.Callback(OnExitTipOnEndDrag), true);
				} else {
					AddMessage("CloseHotspot");
				}
			}
		}
	}
	
	bool OnExitTipOnEndDrag (GameEvent gameEvent, object[] param) {
		AddMessage("CloseHotspot");
		return false;
	}
	
	bool OnFirstInteractiveViewportOpened (GameEvent gameEvent, object[] param) {
		MAUViewport3D vp = param[0] as MAUViewport3D;
		// Static-image and item viewports are skipped, so the listener stays until another
		// tutorial viewport type opens.
		if (running && IsTutorialViewport(vp) && vp.Type!=Viewport3DType.StaticImage && vp.Type!=Viewport3DType.Items) {
			MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, new MAUMessaging.Callback(OnFirstInteractiveViewportOpened));
			
			StartCoroutine(TipUserDragging());
		}
		return false;
	}

	IEnumerator TipUserDragging()
	{
		float elapsedTime = 0;
		// Counts up to 7 seconds of open-viewport time, ending early if viewportDragging becomes
		// true.
		while (running && !flags.viewportDragging && elapsedTime<=7) {
			if (MAUViewportManager.Instance.CurrentViewport!=null && !MAUDialogManager.Instance.IsShowingConversation) {
				elapsedTime += Time.deltaTime;
			}
			yield return new WaitForEndOfFrame();
		}
		
		while (running && (MAUViewportManager.Instance.CurrentViewport==null
			|| !IsTutorialViewport(MAUViewportManager.Instance.CurrentViewport as MAUViewport3D)
			|| MAUDialogManager.Instance.IsWorking || MAUDialogManager.Instance.IsShowingConversation)) {
			yield return null;
		}
		if (running && !flags.viewportDragging) {
			flags.viewportDragging = true;
			AddMessage("ExploreHotspot");
		}
	}
	
	bool OnFirstSugusFocused (GameEvent gameEvent, object[] param) {
		// Expects the hotspot UI and its state, with the state unboxed as an int; other parameter
		// counts are ignored.
		if (param.Length==2) {
			MAUHotspotUI ui = (MAUHotspotUI)param[0];
			UIElementState state = (UIElementState)((int)param[1]);
			
			// Only a sub-hotspot's UI that is showing or visible triggers the tip, and the
			// listener is then removed.
			if ((state==UIElementState.Showing || state==UIElementState.Visible) && running && ui.Hotspot.IsSubHotspot) {
				MAUMessaging.RemoveListener(GameEvent.HotspotUIStateChange, new MAUMessaging.Callback(OnFirstSugusFocused));
				
				StartCoroutine(TipOpenSubhotspots());
			}
		}
		return false;
	}
	
	IEnumerator TipOpenSubhotspots() {
		float elapsedTime = 0;
		
		// The 15 seconds are counted only while a non-static viewport is open outside a
		// conversation.
		while (running && elapsedTime<=15) {
			if (MAUViewportManager.Instance.CurrentViewport!=null
				&&  (MAUViewportManager.Instance.CurrentViewport as MAUViewport3D).Type!=Viewport3DType.StaticImage 
				&& !MAUDialogManager.Instance.IsShowingConversation) {
				elapsedTime += Time.deltaTime;
			}
			yield return new WaitForEndOfFrame();
		}
		
		while (running&& (MAUViewportManager.Instance.CurrentViewport==null
			|| MAUDialogManager.Instance.IsWorking || MAUDialogManager.Instance.IsShowingConversation)) {
			yield return null;
		}
		// As with the close tip, mouse users over a draggable viewport get the Subhotspots tip on
		// the next EndDrag instead of now.
		if (running)
		if (!flags.sugusOpened) {
			flags.sugusOpened = true;
			if (MAUWorld.Instance.InputMode != MAUInputMode.Mouse) {
				AddMessage("Subhotspots");
			} else {
				if (MAUViewportManager.Instance.CurrentViewport!=null &&
				    (MAUViewportManager.Instance.CurrentViewport as MAUViewport3D).Type!=Viewport3DType.StaticImage) {
					MAUMessaging.AddListener(GameEvent.EndDrag, new MAUMessaging.Callback(OnFirstSugusFocusedEndDrag), true);
				} else {
					AddMessage("Subhotspots");
				}
			}
		}
	}
	
	bool OnFirstSugusFocusedEndDrag (GameEvent gameEvent, object[] param) {
		// Rechecks running because the tutorial may have stopped before the drag ended.
		if (running)
			AddMessage("Subhotspots");
		return false;
	}
	
	bool OnFirstItemTaken (GameEvent gameEvent, object[] param) {
		MAUInventoryItem item = (MAUInventoryItem)param[0];
        MAUInventoryItemStatus itemStatus = item.GetCurrentStatus();

		// Ignores hidden items, info items and status changes made while a saved game loads;
		// OnFirstInfoItemTaken applies the same rules to info items only.
		if (running && !itemStatus.HideInInventory && !item.IsInfoItem && !MAUSavedGamesManager.Instance.isLoading) {
			MAUMessaging.RemoveListener(GameEvent.InventoryItemStatusChange, new MAUMessaging.Callback(OnFirstItemTaken));
			
			StartCoroutine(TipFirstItemTaken());
		}
		return false;
	}
	
	IEnumerator TipFirstItemTaken() {
		// Waits until no viewport is open, no dialog runs and input is free, so the tip appears in
		// the plain game view.
		while (running && (MAUViewportManager.Instance.CurrentViewport!=null  
			|| MAUDialogManager.Instance.IsWorking || !MAUWorld.Instance.InputSemaphoreIsGreen || MAUWorld.Instance.LockInput)) {
			yield return null;
		}
		// The listener is already removed, so outside block A this item tip is never queued later.
		if (running && !flags.itemTipShown && MAUWorld.Instance.CurrentLoadedBlock=='A') {
			flags.itemTipShown = true;
			AddMessage("Items");
			// ExploreInventory is shared with the info-item tip: whichever of the two reaches this
			// point first queues it.
			if (!flags.exploreInventorySaid) {
				flags.exploreInventorySaid = true;
				AddMessage("ExploreInventory");
			}
		}
	}
	
	
	bool OnFirstInfoItemTaken (GameEvent gameEvent, object[] param) {
		MAUInventoryItem item = (MAUInventoryItem)param[0];
        MAUInventoryItemStatus itemStatus = item.GetCurrentStatus();

		if (running && !itemStatus.HideInInventory && item.IsInfoItem && !MAUSavedGamesManager.Instance.isLoading) {
			MAUMessaging.RemoveListener(GameEvent.InventoryItemStatusChange, new MAUMessaging.Callback(OnFirstInfoItemTaken));
			
			StartCoroutine(TipFirstInfoItemTaken());
		}
		return false;
	}
	
	IEnumerator TipFirstInfoItemTaken() {
		while (running && (MAUViewportManager.Instance.CurrentViewport!=null  
			|| MAUDialogManager.Instance.IsWorking || !MAUWorld.Instance.InputSemaphoreIsGreen || MAUWorld.Instance.LockInput)) {
			yield return null;
		}
		if (running && !flags.infoItemTipShown && MAUWorld.Instance.CurrentLoadedBlock=='A') {
			flags.infoItemTipShown = true;
			AddMessage("InfoItems");
			if (!flags.exploreInventorySaid) {
				flags.exploreInventorySaid = true;
				AddMessage("ExploreInventory");
			}
		}
	}
	
	
	bool OnFirstTimeUbaldinoCharacterViewportOpened (GameEvent gameEvent, object[] param) {
		MAUViewport3D vp = param[0] as MAUViewport3D;
		// Mostrar la ayuda de hablar y pedir informacion en el viewport del guardia
		if (running && vp!=null && vp.name == "Character_GuardViewport") {
			MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, new MAUMessaging.Callback(OnFirstTimeUbaldinoCharacterViewportOpened));
			StartCoroutine(TipTalkSearchNPCs());
		}
		return false;
	}
	
	IEnumerator TipTalkSearchNPCs() {
		float elapsedTime = 0;
		// The 15 seconds count only while the guard viewport is current and no dialog or
		// conversation is active; afterwards it waits until those conditions hold again.
		while (running && elapsedTime<=15) {
			if (MAUViewportManager.Instance.CurrentViewport!=null && MAUViewportManager.Instance.CurrentViewport.Name == "Character_GuardViewport" 
				&& !MAUDialogManager.Instance.IsShowingConversation && !MAUDialogManager.Instance.IsWorking) {
				elapsedTime += Time.deltaTime;
			}
			yield return new WaitForEndOfFrame();
		}
	
		while (running && (MAUViewportManager.Instance.CurrentViewport==null
			|| MAUViewportManager.Instance.CurrentViewport.Name != "Character_GuardViewport"
			|| MAUDialogManager.Instance.IsWorking || MAUDialogManager.Instance.IsShowingConversation)) {
			yield return null;
		}
		if (running && !flags.userPressTalkOrSearch) {
			flags.userPressTalkOrSearch = true;
			AddMessage("NPCs");
		}
	}
	
	bool OnFirstTimeInConversationOptions (GameEvent gameEvent, object[] param) {
		// Mostrar el mensaje de conversaciones
		if (running && MAUWorld.Instance.CurrentLoadedScene == "A02_Guard") {
			MAUMessaging.RemoveListener(GameEvent.ShowConversationOptions, new MAUMessaging.Callback(OnFirstTimeInConversationOptions));
			if (!flags.userSelectConvOption) {
				StartCoroutine(TipConversationOptions());
			}
		}
		return false;
	}
	
	IEnumerator TipConversationOptions() {
		float elapsedTime = 0;
		
		// The 12 seconds count only while a conversation shows its level options; afterwards it
		// waits until options are on screen again.
		while (running && elapsedTime<=12) {
			if (MAUDialogManager.Instance.IsShowingConversation && MAUWorld.Instance.UIController.ConversationController.IsShowingLevelOptions) {
				elapsedTime += Time.deltaTime;
			}
			yield return new WaitForEndOfFrame();
		}
		
		while (running && (!MAUDialogManager.Instance.IsShowingConversation || !MAUWorld.Instance.UIController.ConversationController.IsShowingLevelOptions)) {
			yield return null;
		}
		
		if (running && !flags.userSelectConvOption) {
			flags.userSelectConvOption = true;
			// Sets the conversation's next level to 1 and removes the shown options before queuing
			// the tip, then advances the dialog row.
			MAUSL.Conv_SetNextLevel(1);
			MAUWorld.Instance.UIController.ConversationController.RemoveOptions();
			AddMessage("Conversations");
			MAUSL.GoToNextDialogRow();
		}
	}
	
	
	bool OnFirstMultipleAction (GameEvent gameEvent, object[] param) {
		MAUViewport3D vp = MAUViewportManager.Instance.CurrentViewport as MAUViewport3D;

		// The handler does not remove itself; TipMultipleAction removes it once the tip is queued,
		// so each later window opening can try again until then.
		if (running && vp!=null && MAUInventoryManager.Instance.UseWindowController.ShowQuestionMark && !flags.userCompleteMultipleAction) {
			StartCoroutine(TipMultipleAction());
		}
		return false;
	}
	
	IEnumerator TipMultipleAction() {
		float elapsedTime = 0;
		while (running && elapsedTime<=10) {
			// Closing the viewport during the 10-second count ends the coroutine with no tip and
			// the listener still registered.
			if (MAUViewportManager.Instance.CurrentViewport==null) yield break;
			if (running && !MAUDialogManager.Instance.IsWorking && MAUInventoryManager.Instance.UseWindowController.ShowingItems) {
				elapsedTime += Time.deltaTime;
			}
			yield return new WaitForEndOfFrame();
		}
	
		while (running && (MAUViewportManager.Instance.CurrentViewport==null
			|| MAUDialogManager.Instance.IsWorking || !MAUInventoryManager.Instance.UseWindowController.ShowingItems)) {
			yield return null;
		}
		
		if (running && !flags.userCompleteMultipleAction) {
			MAUMessaging.RemoveListener(GameEvent.ItemsToUseWithWindowsOpenAnimationEnd, new MAUMessaging.Callback(OnFirstMultipleAction));
			
			flags.userCompleteMultipleAction = true;
			AddMessage("MultipleAction");
		}
	}
	
	
	bool OnFirstSwapCharacter (GameEvent gameEvent, object[] param) {
		// Triggers only in block B when control switches to player 1; the listener is removed
		// there even if the flag was already set.
		if (running && MAUWorld.Instance.CurrentLoadedBlock=='B' && MAUWorld.Instance.CurrentPlayerControl==1) {
			MAUMessaging.RemoveListener(GameEvent.ChangePlayer, new MAUMessaging.Callback(OnFirstSwapCharacter));
			if (!flags.firstSwapPlayersMade) {
				flags.firstSwapPlayersMade = true;
				AddMessage("SwapCharacter");
			}
		}
		return false;
	}

	
	bool OnFirstTimeInventoryViewportClosed (GameEvent gameEvent, object[] param) {
		// Mostrar este tip solo para el viewport del inventario
		MAUViewport3D vp = param[0] as MAUViewport3D;
		// Unity appends "(Clone)" to instantiated objects, so this matches the created item
		// viewport; the two incident states must also match.
		if (running && vp!=null && vp.name == "ItemViewport(Clone)" && MAUSL.CheckIncidentState("A01_ShacklesKey","Taken")
			&& MAUSL.CheckIncidentState("A01_Toad","Normal")) {
			MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, new MAUMessaging.Callback(OnFirstTimeInventoryViewportClosed));
			
			if (!flags.combineTipsShown) {
				flags.combineTipsShown = true;
				AddMessage("Combine");
			}
		}
		return false;
	}
	
	bool OnAInventoryItemStatusChange (GameEvent gameEvent, object[] param) {
		// Si esta en el bloque A y los incidentes de A01 estan en el estado esperado,
		// mostrar el tip del portrait al cerrar el siguiente viewport
		MAUInventoryItem item = (MAUInventoryItem)param[0];
		MAUInventoryItemStatus itemStatus = item.GetCurrentStatus();

		// When all five incident states match in block A, this listener is replaced by one that
		// queues the portrait tip on the next viewport close.
		if (running &&  MAUWorld.Instance.CurrentLoadedBlock=='A' && MAUSL.CheckIncidentState("A01_ShacklesKey","Taken")
			&& MAUSL.CheckIncidentState("A01_Toad","Normal") && MAUSL.CheckIncidentState("A01_JohnShackles","Shackled")
			&& MAUSL.CheckIncidentState("A01_InfoGuardSkeptic","Available") && MAUSL.CheckIncidentState("A01_InfoPigBlood","Available")) {
			MAUMessaging.RemoveListener(GameEvent.InventoryItemStatusChange, new MAUMessaging.Callback(OnAInventoryItemStatusChange));
			MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, new MAUMessaging.Callback(OnViewportClosedShowPortraitTip),true);
		} 
		return false;
	}
	
	bool OnViewportClosedShowPortraitTip (GameEvent gameEvent, object[] param) {
		// The flag keeps the tip from being queued again on later closes.
		if (running && !flags.portraitTipShown) {
			flags.portraitTipShown = true;
			AddMessage("PCPortrait");
		}
		return false;
	}
}
