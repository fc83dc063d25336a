/*
 * Keeps the first-created instance as a singleton that survives scene loads, registers viewports
 * by name, opens and closes them, and tracks which are on screen. Opening while another closable,
 * non-conversation viewport is current stores the request as pending, closes the current one, and
 * replays the request from OnViewportCloseAnimationEnds when the close-ends message arrives. That
 * handler also drops the viewport from the open set and, once the set is empty, restores
 * inventory, buttons, veil and camera. Conversation viewports are opened per character and counted
 * as they close; the last one to finish ends the conversation. RectifyPosition fits windowed
 * viewports inside a safe zone before they are shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class MAUViewportManager : MonoBehaviour 
{
	#region Singleton

	/// <summary>
	/// True once Awake has stored the first instance; later instances never replace it.
	/// </summary>
	public static bool isLoaded { get { return instance != null; } }
	private static MAUViewportManager instance;
	public static MAUViewportManager Instance { get { return instance; } }

	#endregion

	/// <summary>
	/// Keyed by viewport Name, so registering a second viewport with the same name replaces the
	/// first and only the last one is reachable by name.
	/// </summary>
	private Dictionary<string, MAUIViewport> availableViewports = new Dictionary<string, MAUIViewport>();

	public Dictionary<string, MAUIViewport> AvailableViewports {
		get { return availableViewports; }
	}

	public float aniTimeIn = 0.5f;
	public MAUEasingType aniEaseIn = MAUEasingType.ExpoEaseOut;
	public float aniTimeOut = 0.15f;
	public MAUEasingType aniEaseOut = MAUEasingType.SineEaseIn;

	/// <summary>
	/// Safe zone in reference-resolution pixels with a 32-pixel margin on every side: for a
	/// reference width W it spans x from 32 to W - 32.
	/// </summary>
	public Rect ViewportsPositionSafeZone = new Rect(32f, 32f, (float)(MAUConstants.REFERENCE_RESOLUTION_WIDTH - 64), (float)(MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 64));

    public Dictionary<MAUIViewport, int> OpenedViewports {
        get { return openedViewports; }
    }

    public bool HasViewportsOpened {
        get { return openedViewports.Count > 0; }
    }

	/// <summary>
	/// Keys are the viewports currently open; every value written here is 0, and the manager itself
	/// relies only on key presence and Count.
	/// </summary>
	Dictionary<MAUIViewport, int> openedViewports = new Dictionary<MAUIViewport, int>();
	/// <summary>
	/// Maps a character's script name to its viewport during a conversation; several names may
	/// share one viewport, which is why OpenConversationViewports checks ContainsValue before
	/// opening it again.
	/// </summary>
	private Dictionary<string, MAUViewport3D> conversationViewports = new Dictionary<string, MAUViewport3D>();
	MAUIViewport currentViewport;

	public MAUIViewport CurrentViewport {
		get {
			return currentViewport;
		}
		set {
			currentViewport = value;
		}
	}

	public Dictionary<string, MAUViewport3D> ConversationViewports {
		get {
			return conversationViewports;
		}
	}

	private MAUViewport3D mainCharacterViewport = null;

	public MAUViewport3D MainCharacterViewport {
		get {
            return mainCharacterViewport;
		}
	}

    public bool UIButtonsLocked { get; set; }

    /// <summary>
    /// Holds the overlap flag of the last viewport opened directly; it is written only in
    /// OpenViewport's immediate-open branch.
    /// </summary>
    private bool m_bForceOverlapCurrentViewport = false;
    public bool ForceOverlapCurrentViewport {
        get { return m_bForceOverlapCurrentViewport; }
    }

    public bool AvoidCloseViewportWithClick { get; set; }
    // Prevents showing more than one secondary conversation viewport at the same time.
    public bool AvoidOpenSecondaryCharacterViewportInConversation { get; set; }

    public MAUViewportCommonSettings CurrentViewportSettings = null;
	
	#region Unity Methods
	/// <summary>
	/// Only the first instance becomes the singleton and is kept across scene loads; a later
	/// instance stays alive but is not reachable through Instance, although its flags are still
	/// reset below.
	/// </summary>
	void Awake() {

		if (instance == null) { 
			instance = this; 		
			DontDestroyOnLoad(this); 
		}

        AvoidCloseViewportWithClick = false;
        AvoidOpenSecondaryCharacterViewportInConversation = false;	
	}

	// Use this for initialization
	void Start() 
	{
		// The close-ends listener is the only place a pending viewport is opened and conversation
		// closing is counted down, so opening a pending viewport depends on this registration.
		MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds);
		MAUMessaging.AddListener(GameEvent.Click, OnClick);
	}

	void OnDestroy() {

		// Removes exactly the two listeners added in Start.
		MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds);
		MAUMessaging.RemoveListener(GameEvent.Click, OnClick);
	}		
	
	// Update is called once per frame
	void Update() 
	{
		
	}

	void LateUpdate() 
	{
        // Close-cursor feedback is only given for mouse input.
        if (MAUWorld.Instance.InputMode != MAUInputMode.Mouse) {
            return;
        }
		if (CurrentViewport != null && !MAUDialogManager.Instance.IsShowingConversation) {
			// The close cursor is shown when the mouse is outside a windowed current viewport, not
			// over a visible inventory, and no item-use windows are showing, which is the outside
			// click that OnClick turns into a close; the viewport test uses top-left mouse
			// coordinates and the inventory test reference-resolution coordinates.
			if (!CurrentViewport.IsFullScreen && !((MAUViewport3D)CurrentViewport).IsPointInViewport(MAUResolutionManager.GetMousePositionFromTopLeft()) &&
			    !(MAUInventoryManager.Instance.IsShowing && MAUInventoryManager.Instance.IsPointInside(MAUResolutionManager.GetMousePositionUsingReferenceResolution())) &&
			    !MAUInventoryManager.Instance.UseWindowController.ShowingItems
			) {
				MAUWorld.Instance.UIController.Cursor.ShowCursorClose();
			} else {
				MAUWorld.Instance.UIController.Cursor.HideCursorClose();
			}
		}
	}	
	#endregion

	#region Main methods
	public void RegisterViewport(MAUIViewport viewport) {
		availableViewports[viewport.Name] = viewport;
	}
	/// <summary>
	/// Removes whatever is stored under this viewport's name, even if a different viewport with the
	/// same name was registered later.
	/// </summary>
	public void UnregisterViewport(MAUIViewport viewport) {
		if (availableViewports.ContainsKey(viewport.Name)) { availableViewports.Remove(viewport.Name); }
	}
	public void ClearRegisteredViewports() {
		availableViewports.Clear();
	}

	/// <summary>
	/// These four fields hold one deferred OpenViewport request; a second request made before the
	/// close finishes overwrites the first.
	/// </summary>
	MAUIViewport pendingViewport = null;
	bool pendingViewportOverlap = false;
	bool pendingViewportFromCenter = false;
	bool pendingViewportAnimate = true;

    // Conversation settings currently in use
    private MAUSetConversation currentConversationSettings = null;

	public MAUIViewport OpenViewport(MAUIViewport viewport, bool _bOverlap = false, bool fromCenter = false, bool animate = true)
	{
		// Viewports already opening or visible are returned unchanged, so repeated calls do not
		// restart their opening.
		if (viewport == null || viewport.State == UIElementState.Showing || viewport.State == UIElementState.Visible) {
			return viewport;
		}
		
		if (UIButtonsLocked) {
			// The UI controller lock set here is released in OnViewportCloseAnimationEnds once a
			// close finishes.
			MAUWorld.Instance.UIController.UIButtonsLocked = true;
		}

		fromCenter = fromCenter || viewport.ForceOpenFromCenter;

		// If a current viewport exists, allows auto-close and is not a conversation viewport, the
		// new one is deferred: it is deactivated and the current one is closed, animated unless
		// overlap was requested. Otherwise it opens at once, on top of any conversation or
		// non-autoclose viewport.
		if ((CurrentViewport != null && !CurrentViewport.AvoidAutoclose) && (!((MAUViewport3D)CurrentViewport).IsConversationViewport)) {
			pendingViewport = viewport;
			pendingViewportOverlap = _bOverlap;
			pendingViewportFromCenter = fromCenter;
			pendingViewportAnimate = animate;
			pendingViewport.UnityGameObject.SetActive(false);
			// With overlap requested the close is not animated, so CloseViewport sends the
			// close-ends message itself and the pending viewport is opened from that handler.
			CloseViewport(CurrentViewport, !_bOverlap);
		} else {

            m_bForceOverlapCurrentViewport = _bOverlap;

			openedViewports[viewport] = 0;
			CurrentViewport = viewport;

            // May be null when the viewport has no settings component; OnClick and RectifyPosition
            // check for that.
            CurrentViewportSettings = viewport.UnityGameObject.GetComponent<MAUViewportCommonSettings>();
			
			// Must follow the settings assignment above, because RectifyPosition reads
			// CurrentViewportSettings to decide the top offset for character viewports.
			RectifyPosition(viewport);
			viewport.UnityGameObject.SetActive(true);
			viewport.IsClosingViewport = false;
			viewport.OnOpen(fromCenter, animate);
			// After CloseTime seconds CloseCurrentViewport closes whatever is current at that
			// moment; CloseViewport cancels the timer when the closed viewport has a CloseTime.
			if (viewport.CloseTime > 0) {
				Invoke("CloseCurrentViewport", viewport.CloseTime);
			}
			
			if (viewport.ViewportCamera != null) {
				MAUWorld.Instance.SetLogicCamera(viewport.ViewportCamera);
			}
            MAUInventoryManager.Instance.UpdatePlayersButton();

			// The veil and the open sound are only used for windowed viewports.
			if (!viewport.IsFullScreen) {
				MAUWorld.Instance.ShowVeil( MAUInventoryManager.Instance.animationInventoryShowTime );
			}
			MAUMessaging.Send(GameEvent.ShowUIButtons, false, false);

			if (!viewport.IsFullScreen) {
				MAUWorld.Instance.SoundController.PlayOpenViewport();
			}
		}

		return viewport;
	}
	/// <summary>
	/// Returns null for a name that was never registered.
	/// </summary>
	public MAUIViewport OpenViewport(string strName, bool _bOverlap = false, bool fromCenter = false, bool animate = true) {
		if (availableViewports.ContainsKey(strName)) {
			return OpenViewport(availableViewports[strName], _bOverlap, fromCenter, animate);
		}
		return null;
	}

	public void OpenConversationViewports(MAUSetConversation convSettings) {

		if (convSettings != null) {
			
			// The inventory is made non-interactive and the veil shown only when the inventory
			// manager exists.
			if (MAUInventoryManager.isLoaded) {
				MAUInventoryManager.Instance.SetInteractable(false);
				MAUWorld.Instance.ShowVeil(MAUInventoryManager.Instance.animationInventoryShowTime);
			}
			MAUWorld.Instance.UIController.Cursor.Unhighlight();

			for (int i = 0; i < convSettings.m_CharactersSetup.Length; i++) {

				// The character scripted as "PLAYER" supplies the main viewport; with several, the
				// last wins, and with none the previous main viewport is kept.
				if ("PLAYER" == convSettings.m_CharactersSetup[i].m_CharacterNameInScript) {
					mainCharacterViewport = convSettings.m_CharactersSetup[i].m_Viewport;
				}

				// A viewport already mapped to another character is opened only once, but each
				// character name still gets its own entry.
				if (!conversationViewports.ContainsValue(convSettings.m_CharactersSetup[i].m_Viewport)) {
					openedViewports[convSettings.m_CharactersSetup[i].m_Viewport] = 0;

                    RectifyPosition(convSettings.m_CharactersSetup[i].m_Viewport);
					convSettings.m_CharactersSetup[i].m_Viewport.UnityGameObject.SetActive(true);
					convSettings.m_CharactersSetup[i].m_Viewport.OnOpen(true, true);
				}
				conversationViewports[convSettings.m_CharactersSetup[i].m_CharacterNameInScript] = convSettings.m_CharactersSetup[i].m_Viewport;
			}
			
			// A conversation viewport as current keeps OpenViewport from auto-closing it when
			// another viewport is opened.
			CurrentViewport = MainCharacterViewport;

            // Track current conversation to know which settings to apply when closing conversation viewports
            currentConversationSettings = convSettings;
		} else {
			// With no settings nothing is opened and the previous conversation state is left as it
			// was.
			Debug.LogError("convSettings es null!");
		}
	}

	public MAUIViewport OpenSecondaryViewport(string name, bool animate = false) {
		if (availableViewports.ContainsKey(name)) {
			return OpenSecondaryViewport(availableViewports[name], animate);
		}
		return null;
	}

	/// <summary>
	/// Opens a viewport alongside the current one: always from the center, without changing
	/// CurrentViewport, veil, sound, camera, timers or the pending request.
	/// </summary>
	public MAUIViewport OpenSecondaryViewport(MAUIViewport viewport, bool animate = false) {
		openedViewports[viewport] = 0;
		RectifyPosition(viewport);
		viewport.UnityGameObject.SetActive(true);
		viewport.IsClosingViewport = false;
		viewport.OnOpen(true, animate);
		return viewport;
	}

	public void CloseConversationViewports() {
		// Only a conversation viewport is cleared as current; any other current viewport stays.
		if (CurrentViewport != null && ((MAUViewport3D)CurrentViewport).IsConversationViewport) {
			CurrentViewport = null;	
		}

		// Each viewport not already closing is removed from the open set, closed and counted;
		// OnViewportCloseAnimationEnds counts down and ends the conversation when the count
		// reaches zero. Removing here makes that handler's later Remove a no-op, but its empty-set
		// cleanup still runs.
		foreach (MAUViewport3D viewport in conversationViewports.Values) {
			if (!viewport.IsClosingViewport) {
				openedViewports.Remove(viewport);
				viewport.OnClose();
				MAUMessaging.Send(GameEvent.ViewportCloseAnimationBegin, viewport);
				viewport.IsClosingViewport = true;
                this.closingConversationViewports++; // Track how many viewports are closing
			}
		}
		// Cleared right away, so the show and hide methods below affect nothing until the next
		// conversation opens.
		conversationViewports.Clear();
        MAUMessaging.Send(GameEvent.ShowUIButtons, true);

        MAUWorld.Instance.HideVeil( 0.2f, true );

        MAUWorld.Instance.ResetLogicCamera();
	}
	public void ShowConversationViewports(string currentSpeakingCharacter) {

        // When secondary conversation viewports are disallowed, neither the current viewport nor
        // visibility changes.
        if (AvoidOpenSecondaryCharacterViewportInConversation) { return; }

		// The speaker's viewport becomes current; an unknown speaker falls back to the main
		// character's viewport.
		if (conversationViewports.ContainsKey(currentSpeakingCharacter)) { CurrentViewport = conversationViewports[currentSpeakingCharacter]; }
		else { CurrentViewport = MainCharacterViewport; }

		foreach (MAUViewport3D viewport in conversationViewports.Values) {
			viewport.Show();
		}
	}
	/// <summary>
	/// Hides every conversation viewport except the main character's.
	/// </summary>
	public void HideSecondaryConversationViewports() {
		foreach (MAUViewport3D viewport in conversationViewports.Values) {
			if (viewport != MainCharacterViewport) {
				viewport.Hide();
			}
		}
	}
	public void HideConversationViewports() {
		foreach (MAUViewport3D viewport in conversationViewports.Values) {
				viewport.Hide();
		}
	}

    public void CloseViewport(MAUIViewport viewport, bool animate = true)
    {

        // Full-screen viewports are closed even when hidden; windowed ones already hidden or
        // hiding are ignored.
        if ( viewport == null || ( !viewport.IsFullScreen && ( viewport.State == UIElementState.Hidden || viewport.State == UIElementState.Hidding ) ) ) {
			return;
		}

			// Closing during the opening animation first sends the open-ends message, so that
			// message is still delivered for an interrupted opening.
			if (viewport.State == UIElementState.Showing) {
				MAUMessaging.Send(GameEvent.ViewportOpenAnimationEnds, viewport);
			}
			
			viewport.OnClose(animate);
			if (viewport.CloseTime > 0) {
				// CancelInvoke by name cancels every pending CloseCurrentViewport call, including
				// one scheduled by CloseCurrentViewportDelayed.
				CancelInvoke("CloseCurrentViewport");
			}

            // The close-begin message is sent once per close, guarded by IsClosingViewport.
            if ( !viewport.IsClosingViewport ) {
                MAUMessaging.Send( GameEvent.ViewportCloseAnimationBegin, viewport );
                viewport.IsClosingViewport = true;
            }

            // For full-screen or non-animated closes the close-ends message is sent here; for
            // animated windowed closes this method does not send it.
            if ( viewport.IsFullScreen || !animate ) {
                if ( CurrentViewport == viewport ) { CurrentViewport = null; }
                MAUMessaging.Send( GameEvent.ViewportCloseAnimationEnds, viewport );
            }
			
            MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();

		// The current viewport is cleared whichever branch ran, so a pending OpenViewport call
		// takes its immediate-open branch.
		if ( CurrentViewport == viewport ) {
			CurrentViewport = null;
		}		
	}

	public void CloseViewport(string strName, bool animate = true) {
		if (availableViewports.ContainsKey(strName)) {
			CloseViewport(availableViewports[strName], animate);
		}
	}
	
	public void CloseCurrentViewport() {
		if (CurrentViewport != null && !CurrentViewport.AvoidAutoclose) {
			// A full-screen current viewport is treated as a video and skipped instead of closed.
			if (CurrentViewport.IsFullScreen) {
				MAUViewportVideo viewportVideo = CurrentViewport as MAUViewportVideo;
				viewportVideo.Skip();
			} else {
			    CloseViewport (CurrentViewport);
			}
		}
	}

	/// <summary>
	/// Schedules CloseCurrentViewport; closing a viewport that has a CloseTime cancels this call
	/// too.
	/// </summary>
	public void CloseCurrentViewportDelayed(float delay) {
		Invoke("CloseCurrentViewport", delay);
	}

	/// <summary>
	/// Number of conversation viewports whose close-ends message is still awaited; set by
	/// CloseConversationViewports.
	/// </summary>
	int closingConversationViewports = 0;
	
	bool OnViewportCloseAnimationEnds(GameEvent gameEvent, params object[] param) {
		MAUIViewport viewport = null;
		// Without a parameter the viewport stays null.
		if (param != null && param.Length > 0) {
			viewport = (MAUIViewport)param[0];
		}
		openedViewports.Remove(viewport);
		
		// Video viewports are stopped and unloaded once their close finishes.
		if (viewport is MAUViewportVideo) {
			(viewport as MAUViewportVideo).Stop();
			(viewport as MAUViewportVideo).Unload();
		}
			
		// Runs only when the last open viewport has closed: a used inventory item is restored and
		// the inventory shown, or the inventory is shown for a player viewport outside gamepad
		// mode, or, if nothing is pending, the inventory is hidden, UI buttons return and the veil
		// lifts. With a pending viewport the veil stays for the next one.
		if (openedViewports.Count == 0) {
			if (MAUWorld.Instance.CurrentInventoryItem != null) {
				MAUWorld.Instance.CurrentInventoryItem.Restore();
				MAUWorld.Instance.CurrentInventoryItem = null;
                MAUMessaging.Send(GameEvent.ShowInventory, true);

				// On 4:3 screens with the special behaviour flag the veil is lifted here as well.
				if (MAUResolutionManager.aspectRatio == AspectRatio._4_3 && MAUConstants.SPECIAL_BEHAVIOUR_4_3) {
					MAUWorld.Instance.HideVeil(0.2f, false);
				}
			} else if(MAUWorld.Instance.IsPlayerViewport && MAUWorld.Instance.InputMode != MAUInputMode.GamePad){
                MAUMessaging.Send(GameEvent.ShowInventory, true);

                if (MAUResolutionManager.aspectRatio == AspectRatio._4_3 && MAUConstants.SPECIAL_BEHAVIOUR_4_3) {
                    MAUWorld.Instance.HideVeil(0.2f, false);
                }
			} else if (pendingViewport == null) {
				MAUInventoryManager.Instance.Show(false, 0, -1);
				
				MAUMessaging.Send(GameEvent.ShowUIButtons, true);
				MAUWorld.Instance.HideVeil(0.2f, false);
			}
			MAUInventoryManager.Instance.UpdatePlayersButton();

			// The player-viewport flag is cleared after it has been read above.
			MAUWorld.Instance.IsPlayerViewport = false;

			if (openedViewports.Count == 0) {
				MAUWorld.Instance.ResetLogicCamera();
			}
		}
		
		// Example: three conversation viewports closing set the count to 3; the third close-ends
		// message brings it to 0 and ends the conversation.
		if (closingConversationViewports > 0) {
			closingConversationViewports--;
			if (closingConversationViewports == 0) {
                MAUWorld.Instance.OnStopConversation(currentConversationSettings);
                
                currentConversationSettings = null;

                // Reset current viewport settings when the conversation is closed
                CurrentViewportSettings = null;

				MAUMessaging.Send(GameEvent.ConversationViewportsClosed, null);
			}
		}
		
		// CloseViewport has already cleared CurrentViewport, so this OpenViewport call opens the
		// pending viewport at once; the field is cleared only after it returns.
		if (pendingViewport != null) {
			pendingViewport.UnityGameObject.SetActive(true);
			OpenViewport(pendingViewport, pendingViewportOverlap, pendingViewportFromCenter, pendingViewportAnimate);
			pendingViewport = null;
		}

		// Releases the lock set in OpenViewport once a close has finished.
		if (UIButtonsLocked) { 
			UIButtonsLocked = false; 
			MAUWorld.Instance.UIController.UIButtonsLocked = false;
		}
		// Always returns false.
		return false;
	}

	/// <summary>
	/// Closes only the current viewport; secondary and conversation viewports are left open.
	/// </summary>
	public void CloseAllViewports() {
		CloseCurrentViewport();
	}

    bool OnClick(GameEvent gameEvent, params object[] param) 
	{
		// Clicks are ignored while the flag is set, a UI element has focus, a touch lands on the
		// visible inventory, a conversation is showing or an item is being dragged.
		if (AvoidCloseViewportWithClick) { return false; }
		if (MAUWorld.Instance.UIController.Cursor.currentFocusedUIGameObject != null) { return false; }

		if (MAUWorld.Instance.InputMode == MAUInputMode.Touch && MAUInventoryManager.Instance.IsShowing && MAUInventoryManager.Instance.IsPointInside(MAUResolutionManager.GetMousePositionUsingReferenceResolution())) { return false; }
		if (MAUDialogManager.Instance.IsShowingConversation) { return false; }
		if (MAUInventoryManager.Instance.IsDragging) { return false; }

		// A click outside the current 3D viewport first dismisses item-use windows and brings back
		// the viewport's hotspots; only when none are showing does it close the viewport. Returns
		// true when it handled the click.
		if (CurrentViewport != null && CurrentViewport is MAUViewport3D && !(CurrentViewport as MAUViewport3D).IsPointInViewport(MAUResolutionManager.GetMousePositionFromTopLeft())) {
			if (MAUInventoryManager.Instance.UseWindowController.ShowingItems) {
				MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
                // Show only if this is a character viewport
				if ( CurrentViewportSettings != null && CurrentViewportSettings.IsCharacterViewport )
					MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsController.Show (false);
				
				MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Show(CurrentViewport as MAUViewport3D);
			} else {
				MAUWorld.Instance.UIController.Cursor.ClickCursorClose();
				MAUTutorial.Instance.flags.viewportClosedByUser = true;
				CloseCurrentViewport();
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Example with a zone whose xMax is 1000 and no item band: OriginalX 900 and width 200 give
	/// rightX 1100, so x becomes 900 - 100 = 800; OriginalX 10 becomes 32, or 268 with the band.
	/// </summary>
	public void RectifyPosition(MAUIViewport viewport) {
        // Begin with the original position
        Vector2 position = new Vector2(viewport.OriginalX, viewport.OriginalY);
        float horizontalPosibleOffset = 0;
        float verticalPosibleOffset = 0;
        float verticalControllerOffset = 0;
        bool isHorizontal = true;

        // Full-screen viewports skip every adjustment and only have their original position
        // clamped.
        if (viewport.IsFullScreen)
        {
            isHorizontal = false;
        }

        if (isHorizontal)
        {
            if (CurrentViewportSettings != null && CurrentViewportSettings.IsCharacterViewport)
            {
                // A 96-pixel top margin is used when the current settings mark a character
                // viewport; for conversation and secondary opens these are whatever settings were
                // last assigned.
                verticalControllerOffset = 96.0f;
            }

            if (MAUResolutionManager.aspectRatio == AspectRatio._4_3)
            {
                // On 4:3 the bottom edge keeps an extra 48 pixels free.
                verticalPosibleOffset = 48.0f;
            }

            // With an inventory or player viewport open on 4:3 or other ratios the viewport is
            // centered, but the edge checks below still test the original coordinates and can
            // replace the centered values.
            if (MAUWorld.Instance.IsInventoryViewportOpen || MAUWorld.Instance.IsPlayerViewport)
            {
                switch (MAUResolutionManager.aspectRatio)
                {
                    case AspectRatio._4_3:
                    case AspectRatio.Other:
                        position = new Vector2((float)(MAUConstants.REFERENCE_RESOLUTION_WIDTH - viewport.OriginalWidth) * 0.5f,
                                                (float)(MAUConstants.REFERENCE_RESOLUTION_HEIGHT - viewport.OriginalHeight) * 0.5f);

                        break;
                }
            }

            // Leave room for the band with the needed inventory items
            MAUNeedsItems needsItems = viewport.UnityGameObject.GetComponent<MAUNeedsItems>();
            // The band is reserved only when more than two items are needed; it shifts both the
            // left limit and the right-edge test by 236.
            if (needsItems != null && needsItems.ItemsName.Length > 2)
            {
                horizontalPosibleOffset = 236.0f;
            }

            if (viewport.OriginalX < ViewportsPositionSafeZone.xMin + horizontalPosibleOffset)
            {
                position.x = ViewportsPositionSafeZone.xMin + horizontalPosibleOffset;
            }

            if (viewport.OriginalY < ViewportsPositionSafeZone.yMin + verticalControllerOffset)
            {
                position.y = ViewportsPositionSafeZone.yMin + verticalControllerOffset;
            }

            float rightX = viewport.OriginalX + viewport.OriginalWidth + horizontalPosibleOffset;
            // When both edge tests fire, the right-edge result replaces the left-edge one.
            if (rightX > ViewportsPositionSafeZone.xMax)
            {
                position.x = viewport.OriginalX - (rightX - ViewportsPositionSafeZone.xMax);
            }

            float bottomY = viewport.OriginalY + viewport.OriginalHeight;
            if (bottomY > (ViewportsPositionSafeZone.yMax - verticalPosibleOffset))
            {
                position.y = viewport.OriginalY - (bottomY - (ViewportsPositionSafeZone.yMax - verticalPosibleOffset));
            }
        }

		// The clamp keeps only the top-left corner inside the zone, not the far edges, and
		// truncates to whole pixels.
		viewport.SetScreenPosition((int)Mathf.Clamp(position.x, ViewportsPositionSafeZone.xMin, ViewportsPositionSafeZone.xMax), (int)Mathf.Clamp(position.y, ViewportsPositionSafeZone.yMin, ViewportsPositionSafeZone.yMax));
	}

    /// <summary>
    /// Gets the leftmost and rightmost conversation viewports.
    /// </summary>
    /// <param name="left">Left.</param>
    /// <param name="right">Right.</param>
    public bool GetLeftRightConversationViewports(out MAUIViewport left, out MAUIViewport right) {
        // One pass keeps the smallest X as left; a viewport further right becomes right, and a
        // displaced left moves to right. Example: X values 200 then 100 give left 100 and right
        // 200. Returns false unless two different X positions are found.
        left = null;
        right = null;
        int minX = int.MaxValue;

        foreach (MAUViewport3D viewport in conversationViewports.Values) {
            if (viewport.X < minX) {
                if (left != null) { right = left; }
                left = viewport;
                minX = viewport.X;
            } else if (viewport.X > minX) {
                right = viewport;
            }
        }
        return left != null && right != null;
    }

	public void SetMainCharacterViewport(HeroPosition pos) {
	
		MAUViewport3D leftViewport = null, rightViewport = null;
		int minX = int.MaxValue;
		
		// Same scan as GetLeftRightConversationViewports.
		foreach (MAUViewport3D viewport in conversationViewports.Values) {
			if (viewport.X < minX) {
				if (leftViewport != null) { rightViewport = leftViewport; }
				leftViewport = viewport;
				minX = viewport.X;
			} else if (viewport.X > minX) {
				rightViewport = viewport;
			}
		}
		// A hero on the left selects the right-hand viewport, any other position the left-hand
		// one; if no distinct pair is found the result may be null.
		mainCharacterViewport = (pos == HeroPosition.Left ? rightViewport : leftViewport);
	}

    #endregion
}
