/*
 * Draws a mouse cursor made of a normal/highlight sprite, an exit arrow and a close cursor, and
 * keeps it at the mouse position only while the mouse input mode is active. Visibility comes from
 * two layers: cursorState, which the public Show and Hide set, and internalCursorState, which
 * Refresh and Update set. forcedCursorState can override both, and a counter that paired begin/end
 * events move up and down can hide the cursor. Enable(true), reached through input mode change
 * events, sets MousePlatform and starts the timed Refresh, which looks for hotspots. Update then
 * positions the sprites and applies visibility every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MAUCursor : MonoBehaviour
{
	/// <summary>
	/// None is only given a meaning for forcedCursorState, where it means no override and the
	/// normal visibility rules apply.
	/// </summary>
	public enum CursorState
	{
		Visible = 0,
		Hidden = 1,
		None = 2,
	}

	private RectTransform rect;

	public Image cursorImage;
	public Sprite normalImage;
	public Sprite highlightImage;
	public Sprite highlightConvImage;

	private RectTransform exitArrowRect;
	public GameObject exitArrow;

	public GameObject cursorClose;
	public Sprite normalCursorCloseImage;
	public Sprite highlightCursorCloseImage;
	
	public Sprite normalCursorCloseConvImage;
	public Sprite highlightCursorCloseConvImage;

	private RectTransform cursorCloseRect;
	private Image cursorCloseImage;

	public GameObject currentFocusedUIGameObject = null;
	public MAUHotspot currentFocusedHotspot = null;

	private Vector3 lastMousePosition = Vector3.zero;
	private Vector3 lastMousePositionForDrawing = Vector3.zero;
	public Color highlightedColor = Color.red;
	public float overHotspotRefreshRate = 0.1f;

	/// <summary>
	/// When true, Refresh keeps tracking and highlighting hotspots even while the use-window
	/// controller is showing items.
	/// </summary>
	private bool highlightWhenShowingItems;

	public bool HighlightWhenShowingItems
	{
		get { return highlightWhenShowingItems; }
		set { highlightWhenShowingItems = value; }
	}

	/// <summary>
	/// Has no initializer, so it starts as Visible, the enum's zero value.
	/// </summary>
	private CursorState internalCursorState;
	/// <summary>
	/// The previous states start Hidden, so the first frame in which a layer is Visible counts as a
	/// transition in Update.
	/// </summary>
	private CursorState prevInternalCursorState = CursorState.Hidden;
	private CursorState cursorState = CursorState.Hidden;
	private CursorState prevCursorState = CursorState.Hidden;
	private CursorState forcedCursorState = CursorState.None; // Used to force showing or hiding the cursor, no matter the cursor state.

	/// <summary>
	/// Filled by BackupCursorState and applied by RestoreCursorState. Before any backup it holds
	/// Visible.
	/// </summary>
	private CursorState m_backupState;

	// cursor semaphore
	private int cursorSemaphore = 0;

	/// <summary>
	/// Green only when no begin/end pair is open and no dialog is showing.
	/// </summary>
	public bool IsCursorSemaphoreGreen
	{
		get { return cursorSemaphore == 0 && !MAUDialogManager.Instance.IsShowingDialog; }
	}
	
	/// Force cursor semaphore to zero
	public void _ResetCursorSemaphore()
	{
		// Reset to original value
		cursorSemaphore = 0;
	}

	/// <summary>
	/// Each begin event adds one and its end event takes one away. The counter is not clamped, so
	/// an unmatched end leaves it below zero and also keeps it non-green until the counts balance
	/// or _ResetCursorSemaphore runs.
	/// </summary>
	bool OnIncreaseCursorSemaphore(GameEvent gameEvent, object[] param)
	{
		cursorSemaphore++;

		Debug.Log("[CursorSemaphore] " + cursorSemaphore + " [ADD] [" + gameEvent + "]");

		return false;
	}

	bool OnDecreaseCursorSemaphore(GameEvent gameEvent, object[] param)
	{
		cursorSemaphore--;

		Debug.Log("[CursorSemaphore] " + cursorSemaphore + " [SUB] [" + gameEvent + "]");

		return false;
	}
	// end cursor semaphore

    public bool MousePlatform
    {
        get;
        set;
    }

	/// <summary>
	/// Reports whether the GameObject is active. _Hide only disables images, so this does not
	/// change when the cursor is hidden.
	/// </summary>
	public bool IsVisible
	{
		get { return gameObject.activeInHierarchy; }
	}

	/// <summary>
	/// The semaphore listeners are registered in Awake with high priority, so begin/end events are
	/// counted even before Start runs.
	/// </summary>
	void Awake()
	{
		MAUMessaging.AddListener(GameEvent.InputModeChange, OnInputModeChange);

		MAUMessaging.AddListener(GameEvent.CursorSemaphoreIncrement, OnIncreaseCursorSemaphore, MAUMessaging.Priority.High);
		MAUMessaging.AddListener(GameEvent.CursorSemaphoreDecrement, OnDecreaseCursorSemaphore, MAUMessaging.Priority.High);
		MAUMessaging.AddListener(GameEvent.BeginDrag, OnIncreaseCursorSemaphore, MAUMessaging.Priority.High);
		MAUMessaging.AddListener(GameEvent.EndDrag, OnDecreaseCursorSemaphore, MAUMessaging.Priority.High);
		MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationBegin, OnIncreaseCursorSemaphore, MAUMessaging.Priority.High);
		MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, OnDecreaseCursorSemaphore, MAUMessaging.Priority.High);
		MAUMessaging.AddListener(GameEvent.ItemsToUseWithWindowsOpenAnimationBegin, OnIncreaseCursorSemaphore, MAUMessaging.Priority.High);
		MAUMessaging.AddListener(GameEvent.ItemsToUseWithWindowsOpenAnimationEnd, OnDecreaseCursorSemaphore, MAUMessaging.Priority.High);
		MAUMessaging.AddListener(GameEvent.ItemsToUseWithWindowsCloseAnimationBegin, OnIncreaseCursorSemaphore, MAUMessaging.Priority.High);
		MAUMessaging.AddListener(GameEvent.ItemsToUseWithWindowsCloseAnimationEnd, OnDecreaseCursorSemaphore, MAUMessaging.Priority.High);
		MAUMessaging.AddListener(GameEvent.TakingObjectAnimationBegin, OnIncreaseCursorSemaphore, MAUMessaging.Priority.High);
		MAUMessaging.AddListener(GameEvent.TakingObjectAnimationEnd, OnDecreaseCursorSemaphore, MAUMessaging.Priority.High);
	}

	void Start()
	{
		MAUMessaging.AddListener(GameEvent.UIFocusChange, OnUIFocusChange);

		rect = GetComponent<RectTransform>();
		cursorImage = GetComponent<Image>();
		
		if(cursorImage != null)
		{
			cursorImage.enabled = false;
		}
		
		lastMousePosition = MAUInput.mousePosition;
		
		if(exitArrow)
		{
			exitArrowRect = exitArrow.GetComponent<RectTransform>();
			exitArrow.SetActive(false);
		}
		
		if(cursorClose)
		{
			cursorCloseRect = cursorClose.GetComponent<RectTransform>();
			cursorCloseImage = cursorClose.GetComponent<Image>();
		}
		
		// Only marks cursorState Hidden. Nothing is drawn until Enable(true) sets MousePlatform
		// and calls Show.
		Hide();
	}

	void OnDestroy()
	{
		MAUMessaging.RemoveListener(GameEvent.UIFocusChange, OnUIFocusChange);
		MAUMessaging.RemoveListener(GameEvent.InputModeChange, OnInputModeChange);
	}

	/// <summary>
	/// Runs through InvokeRepeating every overHotspotRefreshRate seconds. It works only when the
	/// mouse has moved since the last call and no conversation is showing.
	/// </summary>
	void Refresh()
	{
		if(!MousePlatform)
		{
			return;
		}
		
		if(MAUDialogManager.Instance.IsShowingConversation)
		{
			return;
		}

		Vector3 mousePosition = MAUResolutionManager.GetMousePositionUsingReferenceResolution();
		
		// For example, a move from (100,100) to (100.5,100.5) covers about 0.71 and is skipped.
		// lastMousePosition is still updated below, so a slow drift of less than one unit per call
		// never triggers a check.
		if(Vector3.Distance(mousePosition, lastMousePosition) > 1.0f)
		{
			// In a full-screen viewport hotspots are not queried. Highlighting follows UI focus,
			// and only while the cursor is forced visible.
			if((MAUViewportManager.Instance.CurrentViewport != null) && MAUViewportManager.Instance.CurrentViewport.IsFullScreen)
			{
				if(forcedCursorState == CursorState.Visible)
				{
					if(currentFocusedUIGameObject != null)
					{
						Highlight();
					}
					else
					{
						Unhighlight();
					}
				}
			}
			else
			{
				// UI focus wins, so the hotspot search runs only when no UI element is focused.
				if(currentFocusedUIGameObject == null)
				{
					MAUHotspot h = null;
					// A listener may set CurrentHotspotUnderCursor. The value is taken and cleared
					// so it is not reused next time, and the camera control's own check is the
					// fallback.
					MAUMessaging.Send(GameEvent.CheckHotspotUnderCursor, null);

					if(MAUHotspotManager.Instance.CurrentHotspotUnderCursor != null)
					{
						h = MAUHotspotManager.Instance.CurrentHotspotUnderCursor;
						MAUHotspotManager.Instance.CurrentHotspotUnderCursor = null;
					}
					else
					{
						MAUWorld.Instance.CameraControl.CheckHotspotsUnderMouse(out h);
					}

					if(!MAUInventoryManager.Instance.UseWindowController.ShowingItems || HighlightWhenShowingItems)
					{
						if(h != null)
						{
							// The arrow/cursor decision runs only when the hotspot changes, and
							// currentFocusedHotspot records the last one seen.
							if(h != currentFocusedHotspot)
							{
								MAUActionOpenScene openScene = h.GetComponent<MAUActionOpenScene>();
								if(openScene != null)
								{
									// Must come before the internal state becomes Hidden, because
									// ShowExitArrow returns early when either layer is Hidden.
									// While the arrow is active, _Show keeps the normal sprite
									// disabled.
									ShowExitArrow(openScene.ArrowAngle);
										
									ChangeInternalCursorState(CursorState.Hidden);
								}
								else
								{
									HideExitArrow();

									ChangeInternalCursorState(CursorState.Visible);
								}

								currentFocusedHotspot = h;
							}
						}
						else
						{
							if(currentFocusedHotspot != null)
							{
								HideExitArrow();

								ChangeInternalCursorState(CursorState.Visible);

								currentFocusedHotspot = null;
							}
						}
					}
					else
					{
						if(currentFocusedHotspot != null)
						{
							HideExitArrow();

							ChangeInternalCursorState(CursorState.Visible);

							currentFocusedHotspot = null;
						}
					}

					// Highlighting is decided again on every moved check. It does not depend on
					// whether the hotspot changed.
					if(MAUDialogCanvasInfo.isShowingInfoDialog || h == null || (MAUInventoryManager.Instance.UseWindowController.ShowingItems && !HighlightWhenShowingItems))
					{
						Unhighlight();
					}
					else 
					{
						Highlight();
					}
				}
			}
		}
		
		lastMousePosition = mousePosition;
	}

	/// <summary>
	/// Order matters: place the sprites, apply visibility, detect a transition into Visible, then
	/// record the previous states so each transition is seen only once.
	/// </summary>
	void Update()
	{
		if(!MousePlatform)
		{
			return;
		}
		
		SetSpritePosition(MAUResolutionManager.GetMousePositionUsingReferenceResolution());
		
		if(forcedCursorState == CursorState.None)
		{
			// Check cursor semaphore.
			if(!IsCursorSemaphoreGreen || MAUDialogManager.Instance.IsShowingDialog)
			{
				ChangeInternalCursorState(CursorState.Hidden);
				_Hide();
			}
			else
			{
				if(MAUDialogCanvasInfo.isShowingInfoDialog)
				{
					// NORMAL and TEMPORAL info dialogs hide the cursor.
					switch(MAUWorld.Instance.UIController.infoDialogCanvas.infoType)
					{
						case MAUDialogCanvasInfo.InfoType.NORMAL:
						case MAUDialogCanvasInfo.InfoType.TEMPORAL:
						{
							ChangeInternalCursorState(CursorState.Hidden);
							_Hide();
						}
						break;
						case MAUDialogCanvasInfo.InfoType.YES_NO:
						{
							ChangeInternalCursorState(CursorState.Visible);
							_Show();
						}
						break;
					}
				}
				else
				{
					// Outside dialogs the internal layer is set Visible every frame, so drawing
					// then follows cursorState from Show and Hide.
					ChangeInternalCursorState(CursorState.Visible);
					if(cursorState == CursorState.Visible)
					{
						_Show();
					}
					else
					{
						_Hide();
					}
				}
			}
			
			// Clear focused hotspot.
			if((prevCursorState != CursorState.Visible && cursorState == CursorState.Visible) || (prevInternalCursorState != CursorState.Visible && internalCursorState == CursorState.Visible)) 
			{
				ClearFocusedHotspot();
			}
		}
		else
		{
			if(forcedCursorState == CursorState.Visible)
			{
				_ForcedShow();
			}
			else
			{
				_Hide();
			}
		}

		prevCursorState = cursorState;
		prevInternalCursorState = internalCursorState;
	}

    /// <summary>
    /// Set cursor sprite position
    /// </summary>
	public void SetSpritePosition(Vector2 pos)
	{
		if(!MousePlatform)
		{
			return;
		}
		
		rect.anchoredPosition = pos;

		if(exitArrowRect)
		{
			exitArrowRect.anchoredPosition = pos;
		}

		// Checks cursorClose but moves cursorCloseRect, which Start takes from cursorClose.
		if(cursorClose)
		{
			cursorCloseRect.anchoredPosition = pos;
		}
	}

    /// <summary>
    /// Set mouse position using Vector2 coordinates
    /// </summary>
	public void SetPosition(Vector2 _vPos)
	{
		// The casts truncate toward zero, so (12.9, -3.7) becomes (12, -3).
		SetPosition((int)_vPos.x, (int)_vPos.y);
	}
    /// <summary>
    /// Set mouse position using Vector3 coordinates
    /// </summary>
	public void SetPosition(Vector3 _vPos)
	{
		SetPosition((int)_vPos.x, (int)_vPos.y);
	}
    /// <summary>
    /// Set mouse position using 2int coordinates
    /// </summary>
	public void SetPosition(int _x, int _y)
	{
		if(!MousePlatform)
		{
			return;
		}
		ProMouse.Instance.SetCursorPosition(_x, _y);
	}

	public void Lock(bool l) 
	{
	}

	/// <summary>
	/// Acts only on a change. When both layers end up Visible, the sprite is reset to normal, and
	/// the next Refresh or _Show can highlight it again.
	/// </summary>
	private void ChangeCursorState(CursorState newState)
	{
		if(newState != cursorState)
		{
			Debug.Log("[MAUCursor] CursorState: " + newState);
			
			cursorState = newState;

			if(newState == CursorState.Visible && internalCursorState == CursorState.Visible)
			{
				Unhighlight();
			}
		}
	}

	private void ChangeInternalCursorState(CursorState newState)
	{
		if(newState != internalCursorState)
		{
			Debug.Log("[MAUCursor] InternalCursorState: " + newState);

			internalCursorState = newState;

			if(newState == CursorState.Visible && cursorState == CursorState.Visible)
			{
				Unhighlight();
			}
		}
	}
	
	/// <summary>
	/// Only changes state. The next Update draws the cursor through _Show.
	/// </summary>
	public void Show(bool backup = false)
	{
		ChangeCursorState(CursorState.Visible);
	}

	private void _Show() 
	{
		if(!MousePlatform)
		{
			return;
		}

		if(MAUDialogManager.Instance.IsShowingDialog || MAUDialogCanvasInfo.isShowingInfoDialog)
		{
			return;
		}

		if((currentFocusedHotspot != null) || (currentFocusedUIGameObject != null))
		{
			Highlight();
		}
		else
		{
			Unhighlight();
		}
		
		// The normal sprite shows only when neither the exit arrow nor the close cursor is active.
		if((cursorImage != null) && (exitArrow != null) && (cursorClose != null))
		{
			cursorImage.enabled = !exitArrow.activeInHierarchy && !cursorClose.activeInHierarchy;
		}
		
		cursorCloseImage.enabled = cursorClose.activeInHierarchy;

		// This far-off position makes the next Refresh see movement, so hotspots and highlight are
		// checked again straight away.
		lastMousePosition = new Vector3(9999, 9999, 9999);
	}
	
	private void _ForcedShow() 
	{
		if(!MousePlatform)
		{
			return;
		}

		if(currentFocusedUIGameObject == null)
		{
			Unhighlight();
		}
		else
		{
			Highlight();
		}
		
		if(cursorImage != null)
		{
			cursorImage.enabled = !exitArrow.activeInHierarchy && !cursorClose.activeInHierarchy;
		}
		
		cursorCloseImage.enabled = cursorClose.activeInHierarchy;
		
		lastMousePosition = new Vector3(9999, 9999, 9999);
	}
	
	/// <summary>
	/// Visible draws the cursor through _ForcedShow whatever the semaphore or dialogs say, Hidden
	/// hides it every frame, and None returns to the normal rules.
	/// </summary>
	public void ForceState(CursorState state)
	{
		forcedCursorState = state;
	}

	public void Hide() 
	{
		ChangeCursorState(CursorState.Hidden);
	}

	private void _Hide()
	{
		if(!MousePlatform)
		{
			return;
		}
		
		cursorImage.enabled = false;
		exitArrow.SetActive(false);
		cursorCloseImage.enabled = false;
	}

	public void RestoreCursorState()
	{
		ChangeCursorState(m_backupState);
	}

	public void BackupCursorState()
	{
		m_backupState = cursorState;
	}
	
	public void Highlight()
	{
		if(!MousePlatform)
		{
			return;
		}

		if(cursorImage != null)
		{
			cursorImage.sprite = MAUDialogManager.Instance.IsShowingConversation ? highlightConvImage : highlightImage;
		}
	}
	
	public void Unhighlight()
	{
		if(!MousePlatform)
		{
			return;
		}

		if(cursorImage != null)
		{
			cursorImage.sprite = normalImage;
		}
	}

	public void ShowExitArrow(float _fAngle)
	{
		if(!MousePlatform)
		{
			return;
		}
		
		// The arrow appears only when both visibility layers are Visible.
		if((cursorState == CursorState.Hidden) || (internalCursorState == CursorState.Hidden))
		{
			return;
		}
		cursorClose.SetActive(false);
		exitArrow.SetActive(true);
		
		exitArrowRect.localRotation = Quaternion.Euler(0, 0, _fAngle);
		// For angles strictly between 90 and 270, the Y scale is made negative to mirror the arrow
		// on its local Y axis. For example, 180 is rotated and mirrored, while exactly 90 or 270
		// keeps a positive scale.
		if((_fAngle > 90) && (_fAngle < 270))
		{
			exitArrowRect.localScale = new Vector3(exitArrowRect.localScale.x, -Mathf.Abs(exitArrowRect.localScale.y), exitArrowRect.localScale.z);
		}
		else
		{
			exitArrowRect.localScale = new Vector3(exitArrowRect.localScale.x, Mathf.Abs(exitArrowRect.localScale.y), exitArrowRect.localScale.z);
		}
	}
	
	public void HideExitArrow() 
	{
		if(!MousePlatform)
		{
			return;
		}

		exitArrow.SetActive(false);
	}

	public void ShowCursorClose()
	{
		if(!MousePlatform)
		{
			return;
		}

		// A forced Hidden always blocks. A forced Visible skips the layer checks. With no
		// override, both layers must be Visible.
		if(forcedCursorState == CursorState.Hidden)
		{
			return;
		}

		if(forcedCursorState == CursorState.None)
		{
			if((cursorState == CursorState.Hidden) || (internalCursorState == CursorState.Hidden))
			{
				return;
			}
		}

		exitArrow.SetActive(false);
		
		if(MAUDialogManager.Instance.IsShowingConversation)
		{
			// A sprite that already belongs to the current mode's pair, such as its highlight, is
			// kept. Any other sprite is replaced with that mode's normal image.
			if(cursorCloseImage.sprite != normalCursorCloseConvImage && cursorCloseImage.sprite != highlightCursorCloseConvImage)
			{
				cursorCloseImage.sprite = normalCursorCloseConvImage;
			}
		}
		else
		{
			if(cursorCloseImage.sprite != normalCursorCloseImage && cursorCloseImage.sprite != highlightCursorCloseImage)
			{
				cursorCloseImage.sprite = normalCursorCloseImage;
			}
		}

		cursorClose.SetActive(true);

	}
	
	public void HideCursorClose()
	{
		if(!MousePlatform)
		{
			return;
		}

		cursorClose.SetActive(false);
	}

	public void ClickCursorClose()
	{
		if(!MousePlatform)
		{
			return;
		}

		StartCoroutine(ClickCursorClose_Coroutine());
	}
	
	private IEnumerator ClickCursorClose_Coroutine()
	{
		// Flashes the highlight for 0.2 seconds. Only the non-conversation normal sprite maps to
		// its highlight, and any other sprite gets the conversation highlight. Afterwards the
		// sprite is always reset to the non-conversation normal image.
		cursorCloseImage.sprite = cursorCloseImage.sprite == normalCursorCloseImage ? highlightCursorCloseImage : highlightCursorCloseConvImage;
		yield return new WaitForSeconds(0.2f);
		cursorClose.SetActive(false);
		cursorCloseImage.sprite = normalCursorCloseImage;
	}
	
	// Each time we change level hide the exit arrow and the close cursor
	private void OnLevelWasLoaded(int _iLevel)
	{
		HideExitArrow();
		HideCursorClose();
	}
	
	/// <summary>
	/// Empty or missing parameters clear UI focus. Otherwise the first parameter becomes the
	/// focused object, and a non-GameObject gives null but still highlights.
	/// </summary>
	bool OnUIFocusChange(GameEvent gameEvent, object[] param)
	{
		if(!MousePlatform)
		{
			return false;
		}

		if(param == null || param.Length == 0)
		{
			currentFocusedUIGameObject = null;
			
			Unhighlight();
		}
		else
		{
			currentFocusedUIGameObject = param[0] as GameObject;
			
			Highlight();
		}
		
		return false;
	}
	
	public void SetPositionAndShow(Vector3 _vPos, bool IsFullScreen)
	{
		if(!MousePlatform)
		{
			return;
		}

		StartCoroutine(SetPositionAndShowCorroutine(_vPos, IsFullScreen));
	}
	
	/// <summary>
	/// The cursor is moved first and shown two frames later. Outside full screen, sending EndDrag
	/// lowers the semaphore by one.
	/// </summary>
	private IEnumerator SetPositionAndShowCorroutine(Vector3 _vPos, bool IsFullScreen)
	{
		SetPosition(_vPos);
		yield return null;
		yield return null;
		
		Show();
		
		if(!IsFullScreen)
		{
			MAUMessaging.Send(GameEvent.EndDrag);
		}
	}

	public void HideAndLock(bool temporally = false)
	{
		Hide();
	}

	public void UnlockAndShow() 
	{
		Show();
	}

	/// <summary>
	/// The single parameter is unboxed as int, converted to MAUInputMode, and compared with Mouse.
	/// </summary>
	bool OnInputModeChange(GameEvent gameEvent, object[] param)
	{
		if(param.Length == 1)
		{
			Enable((MAUInputMode)((int)param[0]) == MAUInputMode.Mouse);
		}
		
		return false;
	}
	
	/// <summary>
	/// Resetting both previous states to Hidden makes the next Update see a transition into
	/// Visible. Refresh starts with no delay, and MousePlatform is set before UnlockAndShow.
	/// </summary>
	public void Enable(bool enable)
	{
		if(enable == true)
		{
			prevInternalCursorState = CursorState.Hidden;
			prevCursorState = CursorState.Hidden;
			ClearFocusedHotspot();
			InvokeRepeating("Refresh", 0, overHotspotRefreshRate);
			MousePlatform = true;
			UnlockAndShow();
		}
		else
		{
			if(cursorImage != null)
			{
				cursorImage.enabled = false;
			}
			if(exitArrow != null)
			{
				exitArrow.SetActive(false);
			}
			if(cursorClose != null)
			{
				cursorClose.SetActive(false);
			}

			MousePlatform = false;
			
			// Stops every pending Refresh call started by InvokeRepeating.
			CancelInvoke("Refresh");
		}
	}

	/// <summary>
	/// Clears both the manager's hotspot result and the local focus, so neither a stale result nor
	/// a stale comparison decides the next Refresh.
	/// </summary>
	private void ClearFocusedHotspot()
	{
		MAUHotspotManager.Instance.CurrentHotspotUnderCursor = null;
		currentFocusedHotspot = null;
	}
}
