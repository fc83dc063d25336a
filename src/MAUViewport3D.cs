/*
 * Shows a 3D scene through a camera in a rectangle on screen and animates it open and closed by
 * scaling around a moving center. Mouse, touch and gamepad input become movement deltas passed to
 * MoveContent, and each fixed step one subhotspot is picked for focus. Start registers with the
 * viewport manager and caches layers. The first Update gathers hotspots, and later Updates latch
 * presses, run ProcessInput and then ControlState through the Idle, WaitingForDrag, Dragging and
 * Releasing states, and step the animation. The lockInputSent and cursorHideSent flags keep each
 * lock or cursor-hide message paired with its undo, including when the viewport closes mid-drag.
 */
#pragma warning (disable : 0109)

using UnityEngine;
using System.Collections.Generic;

public class MAUViewport3D : MonoBehaviour, MAUIViewport
{
	/// <summary>
	/// Receives one movement delta per frame or fixed step; while MoveContent is null, Update skips
	/// pointer input and FixedUpdate skips the stick.
	/// </summary>
	public delegate void MoveContentDelegate(Vector3 delta);
	public Camera m_Camera;
	/// <summary>
	/// Position in reference-resolution units; the X and Y getters scale it to screen pixels.
	/// </summary>
	public int m_X;
	public int m_Y;
	
	public bool m_DisableAutomaticSubhotspotFocus;	// Disable automatic subhotspot focus. If disabled subhotspots are controlled manually
	public bool m_LockCloseByPlayer;
	public bool m_IsCinematic;
	public bool m_Overlap;
	public Vector3 hotspotPosition;
	/// <summary>
	/// Current open fraction, 0 when closed and 1 when fully open, driven by aniScale while it
	/// runs.
	/// </summary>
	private float m_fScale;	
	protected bool m_IsFullScreen;
	
	private bool avoidAutoclose;
	private bool m_AlwaysShowInventory;
	private Vector2 m_DefaultPosition;
	public bool forceOpenFromCenter;
	
	[SerializeField]
	private RenderTexture m_FinalRenderTexture;
	private MovingAverage movingAverage;
	/// <summary>
	/// Where the press or drag began; the cursor is put back here when a drag or click ends.
	/// </summary>
	private Vector3 MousePositionOnBeginDrag;
	private Vector3 lastMousePosition;
	private ViewControllerState state;
	public MoveContentDelegate MoveContent;
	public Viewport3DType Type;
	/// <summary>
	/// A non-null aniScale means an open or close animation is running, which also pauses
	/// FocusUnfocusHotspots.
	/// </summary>
	private MAUAnimatedFloat aniScale;
	private MAUAnimatedVector2 aniCenter;
	/// <summary>
	/// Pixel centers: the animation runs from initPosition to targetPosition when opening and back
	/// the other way when closing.
	/// </summary>
	private Vector2 initPosition;
	private Vector2 targetPosition;
	public ViewportFrame viewportUI;
	
	private bool closingViewport = false;
	
	/// <summary>
	/// Latched in Update and consumed by ProcessInput on a later frame, so a press is not lost
	/// between calls.
	/// </summary>
	private bool mouseButtonDown;
	private bool mouseButtonUp;
	/// <summary>
	/// Set when LockViewportInput was sent, so exactly one UnlockViewportInput follows it.
	/// </summary>
	private bool lockInputSent;
	private bool cursorHideSent;
	private MAUVideoPlayer overlapedVideo;
	/// <summary>
	/// Filled on first read of IsViewportVideo.
	/// </summary>
	private bool? m_isViewportVideo = null;
	
	private MAUViewportCommonSettings commonSettings = null;
	
	
	// UNITY DYNAMIC VARS
	public int m_Width = 256;
	public int m_Height = 256;
	
	public float m_CloseTime = -1.0f;
	
	public Vector2 m_GodDialogPosition = Vector2.zero;
	public Vector2 m_CharactersDialogPosition = Vector2.zero;
	public bool m_CloseOpenViewports = true;
	public UIElementState m_State = UIElementState.Hidden;
	
	public float angleToEnableHotspotByCamera = MAUConstants.ANGLE_TO_ENABLE_HOTSPOT_BY_CAMERA;
	
	public bool LockInputWhenUsingItems = true;
	
	protected bool m_bFirstRun = true;
	
	// used for physic raycast
	private int layerMask = -1;
	private int layerHotspotIndex = -1;
	private int layerCharacterIndex = -1;
	private int layerViewportRenderizableIndex = -1;
	
	/// <summary>
	/// Read only in Start, so changing it afterwards does not resize the average.
	/// </summary>
	public int movingAverageSize = 20;
	
	[Range(0.01F, 5f)]
	public float moveMultiplier = 1f;
	
	public bool disableOnStart = true;
	
	/// <summary>
	/// Scratch collections cleared at the start of every FocusUnfocusHotspots call and refilled
	/// there.
	/// </summary>
	private Dictionary<MAUHotspot, float> hotspotsToBeFocused = new Dictionary<MAUHotspot, float>();
	private List<MAUHotspot> hotspotsToBeUnfocused = new List<MAUHotspot>();
	
	
	// -----------------------------------------------------------------
	// Getters & setters
	// -----------------------------------------------------------------
	
	public bool IsAutomaticSubhotspotFocusDisabled {
		get { return m_DisableAutomaticSubhotspotFocus; }
	}
	
	public UIElementState State {
		get { return m_State; }
	}
	
	public List<MAUHotspot> Subhotspots { get; set; }
	
	public ViewControllerState ControllerState
	{
		get { return state; }
	}
	
	public bool IsClosingViewport { get { return closingViewport; } set { closingViewport = value; } }
	
	public bool IsViewportVideo {
		get {
			// The runtime type cannot change, so the test is done once and cached.
			if(m_isViewportVideo == null) m_isViewportVideo = this is MAUViewportVideo;
			return (bool)m_isViewportVideo;
		}
	}
	
	public bool IsConversationViewport {
		get {
			return MAUViewportManager.Instance.ConversationViewports.ContainsValue(this);
		}
	}
	
	// -----------------------------------------------------------------
	// Overridable methods
	// -----------------------------------------------------------------
	
	virtual public void Start()
	{
		// Kept so ControlAnimation can restore m_X and m_Y after a close, since SetScreenPosition
		// may have moved them.
		m_DefaultPosition = new Vector2(m_X, m_Y);
		MAUViewportManager.Instance.RegisterViewport( this );
		
		layerHotspotIndex = LayerMask.NameToLayer( "Hotspot" );
		layerCharacterIndex = LayerMask.NameToLayer( "Characters" );
		layerViewportRenderizableIndex = LayerMask.NameToLayer( "ViewportRenderizable" );
		// Raycasts in FocusUnfocusHotspots only hit these three layers; a missing layer name gives
		// NameToLayer -1 for its index.
		layerMask = LayerMask.GetMask( "Hotspot", "Characters", "ViewportRenderizable" );
		commonSettings = GetComponent<MAUViewportCommonSettings>();
		movingAverage = new MovingAverage(movingAverageSize);
	}

	virtual public void OnDestroy()
	{
		// Clears the manager's current viewport only when it points at this one.
		if ((MAUViewportManager.Instance.CurrentViewport != null) && (MAUViewportManager.Instance.CurrentViewport == this))
		{
			MAUViewportManager.Instance.CurrentViewport = null;
		}
		
		MAUViewportManager.Instance.UnregisterViewport( this );	
		
		if (viewportUI != null)
		{
			MAUWorld.Instance.UIController.ViewportUI.DeleteFrame(viewportUI);
			viewportUI = null;
		}
	}
	
	virtual public void Update()
	{
		// Runs once: it initializes every child hotspot, including inactive ones, and keeps the
		// subhotspots. When disableOnStart is set, it then deactivates the object and returns, so
		// no input is read that frame.
		if ( m_bFirstRun == true )
		{
			Subhotspots = new List<MAUHotspot>();
			MAUHotspot[] hotspots = GetComponentsInChildren<MAUHotspot>( true );
			foreach( MAUHotspot h in hotspots )
			{
				h.Initialize();
				if(h.IsSubHotspot) Subhotspots.Add(h);
			}
			
			m_bFirstRun = false;
			
			if ( disableOnStart == true )
				gameObject.SetActive( false );
		
			return;
		}
		
		// Drag input is handled only when a receiver is set and the input mode is touch or mouse.
		if( MoveContent != null )
		{
			if(MAUWorld.Instance.InputMode == MAUInputMode.Touch || MAUWorld.Instance.InputMode == MAUInputMode.Mouse)
			{
				ProcessInput();
				ControlState();
			}
		}
		// Runs every frame, so open and close animations advance even without a MoveContent
		// receiver.
		ControlAnimation();
		

		if(MAUWorld.Instance.InputMode == MAUInputMode.Touch || MAUWorld.Instance.InputMode == MAUInputMode.Mouse)
		{
			// Runs after ProcessInput, so a press latched here is consumed on the next frame;
			// presses outside the viewport are ignored.
			mouseButtonDown = mouseButtonDown || (IsPointInViewport(MAUResolutionManager.GetMousePositionFromTopLeft()) && Input.GetMouseButtonDown(0));
			
			// A new press clears any pending release; otherwise a release stays latched until
			// ProcessInput consumes it.
			if(Input.GetMouseButtonDown(0)) mouseButtonUp = false;
			else mouseButtonUp = mouseButtonUp || Input.GetMouseButtonUp(0);
		}
	}

	void FixedUpdate()
	{
		if(MoveContent != null && MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
		{
			// The stick is ignored while a dialog is showing, while items are shown in the use
			// window, or while the inventory is open with a trigger held.
			if(MAUDialogManager.Instance.IsShowingDialog == true ||
				(LockInputWhenUsingItems == true && MAUInventoryManager.Instance.UseWindowController.ShowingItems) ||
				(MAUInventoryManager.Instance.IsShowing == true && MAUButtonsMapping.triggerButtonPressed != MAUGamePadButton.None))
			{
				
			}
			else
			{
				Vector3 v = new Vector3(Input.GetAxisRaw(MAUButtonsMapping.Mapping.AxisRightHorizontal), Input.GetAxisRaw(MAUButtonsMapping.Mapping.AxisRightVertical), 0);
				
				// Dead zone: a stick reading of (0.05, 0.05) has magnitude about 0.07 and is
				// ignored.
				if(v.magnitude > 0.1f)
				{
					if(MAUWorld.Instance.UIController.ViewportUI.ViewportTip.Showing) MAUWorld.Instance.UIController.ViewportUI.ViewportTip.Hide(true, true);
					
					// At full deflection (1, 0) with moveMultiplier 1, each fixed step moves
					// content by (20, 0, 0).
					MoveContent(v * 20 * moveMultiplier);
					MAUTutorial.Instance.flags.viewportDragging = true;
				}
			}
		}
		// Runs every fixed step whatever the input mode or gamepad state.
		FocusUnfocusHotspots();
	}

	/// <summary>
	/// Advances an open or close animation and finishes it once it is done.
	/// </summary>
	private void ControlAnimation()
	{
		if(aniScale != null)
		{
			if(!aniScale.IsDone)
			{
				m_fScale = aniScale.Value;
				if(m_Camera != null)
				{
					// The rect is centered on aniCenter and sized by Scale, with a minimum of 2
					// pixels. For example, Width 400, Height 300, Scale 0.5 and center (640, 360)
					// give x 540, y 285, width 200 and height 150.
					m_Camera.pixelRect = new Rect(aniCenter.Value.x - Width * 0.5f * Scale, aniCenter.Value.y - Height * 0.5f * Scale, 
						Mathf.Clamp(Width * Scale, 2, float.MaxValue), Mathf.Clamp(Height * Scale, 2, float.MaxValue));
					
					MAUWorld.Instance.UIController.ViewportUI.UpdateFrameSize(viewportUI);
				}
			}
			else
			{
				// An end value of 0 marks a finished close, which resets position, texture,
				// camera, object, overlapped video and frame. An end value of 1 marks a finished
				// open.
				if(aniScale.EndValue == 0)
				{
					m_X = (int)m_DefaultPosition.x;
					m_Y = (int)m_DefaultPosition.y;
					if(m_FinalRenderTexture != null)
					{
						RenderTexture.ReleaseTemporary( m_FinalRenderTexture );
					}
					if(IsViewportVideo == false && m_Camera != null)
						m_Camera.gameObject.SetActive(false);
					gameObject.SetActive( false );
					m_State = UIElementState.Hidden;
					
					if(overlapedVideo != null)
					{
						Debug.Log("[MAUVideoViewport3D] Release overlap: " + overlapedVideo.m_movieName);
						MAUSL.ReleaseVideo(overlapedVideo);
					}
					overlapedVideo = null;

					Debug.Log("[MAUVideoViewport3D] ControlAnimation");
					MAUWorld.Instance.UIController.ViewportUI.DeleteFrame(viewportUI);
					viewportUI = null;
					
					MAUMessaging.Send(GameEvent.ViewportCloseAnimationEnds, this);
					ResetOnClose();
				}
				else if(aniScale.EndValue == 1)
				{
					m_State = UIElementState.Visible;
					MAUMessaging.Send(GameEvent.ViewportOpenAnimationEnds, this);
				}
					
				// Dropping the finished animation lets FocusUnfocusHotspots run again and stops
				// further rect updates.
				aniScale = null;
			}
		}		
	}

	virtual public void OnOpen(bool fromCenter, bool animate = true)
	{
		if(m_Camera != null)
		{
			m_Camera.gameObject.SetActive(true);
		}
		
		MAUWorld.Instance.UIController.Cursor.HighlightWhenShowingItems = false;
		
		// Converts Y, which counts down from the top, into the bottom-origin y that pixelRect
		// uses, plus the scaled bottom space. For example, game height 720, Height 300, Y 100 and
		// no bottom space give 320.
		float topOffset = MAUResolutionManager.GameScreenRect.height - Height - Y + MAUResolutionManager.BottomSpace * Screen.height / MAUResolutionManager.WholeScreenReferenceResolution.y;
		targetPosition = new Vector2(X + Width * 0.5f, topOffset + Height * 0.5f);
		// From center, only the scale animates. Otherwise the viewport grows from the last click,
		// which is scaled from reference to screen units.
		if(fromCenter)
			initPosition = targetPosition;
		else
			initPosition = new Vector2(MAUUtils.LastClickPosition.x * Screen.width / MAUConstants.REFERENCE_RESOLUTION_WIDTH, MAUUtils.LastClickPosition.y * Screen.height / MAUResolutionManager.WholeScreenReferenceResolution.y);
		
		if(animate)
		{
			m_State = UIElementState.Showing;
			m_Camera.pixelRect = new Rect(X, topOffset, 1, 1); 
			aniCenter = new MAUAnimatedVector2(initPosition, targetPosition, MAUViewportManager.Instance.aniTimeIn, MAUEasingType.Linear)
			{ EasingType = MAUViewportManager.Instance.aniEaseIn };
			// Starts from the current Scale, so reopening during a close continues from the
			// present size.
			aniScale = new MAUAnimatedFloat(Scale, 1, MAUViewportManager.Instance.aniTimeIn, MAUViewportManager.Instance.aniEaseIn);
			MAUMessaging.Send(GameEvent.ViewportOpenAnimationBegin, this);
		}
		else
		{
			m_State = UIElementState.Visible;
			m_Camera.pixelRect = new Rect(X, topOffset, Width, Height);
			m_fScale = 1.0f;
		}
		
		// Clears presses latched before opening so they cannot start a drag.
		mouseButtonDown = false;
		mouseButtonUp = false;
		
		// A fresh frame is created on every open; each close path deletes it.
		viewportUI = MAUWorld.Instance.UIController.ViewportUI.Show(this);
	}
	
	public void Hide()
	{
		if(!IsViewportVideo)
		{
			// A lower camera depth renders earlier; the viewport stays open and Show restores
			// depth 0.
			m_Camera.depth = -10;
		}
		MAUWorld.Instance.UIController.ViewportUI.SetActive(viewportUI, false);
	}

	public void Show()
	{
		if(!IsViewportVideo)
		{
			m_Camera.depth = 0;
		}
		MAUWorld.Instance.UIController.ViewportUI.SetActive(viewportUI, true);
	}
	
	/// <summary>
	/// With a gamepad, when the close-buttons controller targets this viewport, that controller is
	/// hidden, or the general buttons controller for character viewports. Otherwise character
	/// viewports hide the buttons controller, and only the other viewports start
	/// LaunchHideAnimation from here.
	/// </summary>
	virtual public void OnClose(bool animate = true)
	{
		if(MAUGamePad.Instance.GamepadEnabled && MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsControllerClose.Viewport as MAUViewport3D == this)
		{
			if(CommonSettings != null && CommonSettings.IsCharacterViewport)
			{
				MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsController.Hide(true, animate);
			}
			else
			{
				MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsControllerClose.Hide(true, animate);
			}
		}
		else
		{
			if(CommonSettings != null && CommonSettings.IsCharacterViewport)
				MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsController.Hide(true, animate);
			else
				LaunchHideAnimation(animate);
		}
		
		MAUWorld.Instance.UIController.ViewportUI.ViewportTip.Hide(false, false);
		MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
	}
	
	public void LaunchHideAnimation(bool animate)
	{
		// Guard so a close already running or finished is not restarted.
		if(State == UIElementState.Hidden || State == UIElementState.Hidding)
		{
			return;
		}
		// Reversed path, so the viewport shrinks back toward where it opened from.
		aniCenter = new MAUAnimatedVector2(targetPosition, initPosition, MAUViewportManager.Instance.aniTimeOut, MAUEasingType.Linear)
		{ EasingType = MAUViewportManager.Instance.aniEaseOut };
		if(animate)
		{
			m_State = UIElementState.Hidding;
			aniScale = new MAUAnimatedFloat(Scale, 0, MAUViewportManager.Instance.aniTimeOut, MAUViewportManager.Instance.aniEaseOut);
			
		}
		else
		{
			// Immediate close. Unlike the animated end in ControlAnimation, it leaves m_X and m_Y
			// as they are, does not release the texture and sends no ViewportCloseAnimationEnds.
			ResetOnClose();
			
			m_State = UIElementState.Hidden;
			m_fScale = 0.0f;
			
			m_Camera.pixelRect = new Rect(aniCenter.Value.x - Width * 0.5f * Scale, aniCenter.Value.y - Height * 0.5f * Scale, 
			                                   Mathf.Clamp(Width * Scale, 2, float.MaxValue), Mathf.Clamp(Height * Scale, 2, float.MaxValue));

            if(IsViewportVideo == false && m_Camera != null)
                m_Camera.gameObject.SetActive(false);
            gameObject.SetActive(false);

            if(overlapedVideo != null)
            {
                Debug.Log("[MAUVideoViewport3D] Release overlap: " + overlapedVideo.m_movieName);
                MAUSL.ReleaseVideo(overlapedVideo);
            }
            overlapedVideo = null;

            MAUWorld.Instance.UIController.ViewportUI.DeleteFrame(viewportUI);
            viewportUI = null;
        }
    }

    /// <summary>
    /// Undoes a cursor hide and an input lock left from an unfinished drag, and returns the drag
    /// state to Idle.
    /// </summary>
    private void ResetOnClose()
    {
        if (cursorHideSent)
        {
            MAUWorld.Instance.UIController.Cursor.SetPositionAndShow(MousePositionOnBeginDrag, IsFullScreen);
            cursorHideSent = false;
        }

        mouseButtonDown = false;
        mouseButtonUp = false;
		
		state = ViewControllerState.Idle;
		
		if(lockInputSent)
		{
			MAUMessaging.Send(GameEvent.UnlockViewportInput, this);
			lockInputSent = false;
		}
	}
	
	public void SetCamera(Camera _camera)
	{
		m_Camera = _camera;
		// Keeps the frame pointing at the same camera as the viewport.
		if(viewportUI != null)
			viewportUI.camera = m_Camera;
	}
	
	public void SetScreenPosition(int _iX, int _iY)
	{
		m_X = _iX;
		m_Y = _iY;
		// Only a fully visible viewport is moved now; otherwise the new values take effect on the
		// next OnOpen.
		if(m_State == UIElementState.Visible)
		{
			float topOffset = MAUResolutionManager.GameScreenRect.height - Height - Y + MAUResolutionManager.BottomSpace * Screen.height / MAUResolutionManager.WholeScreenReferenceResolution.y;
			m_Camera.pixelRect = new Rect(X, topOffset, Width, Height);
			MAUWorld.Instance.UIController.ViewportUI.UpdateFrameSize(viewportUI);
		}
	}

    /// <summary>
    /// Focuses at most one hotspot per call: the candidate with the smallest angle to the logic
    /// camera's forward axis. Every other candidate and any occluded or out-of-cone hotspot is
    /// unfocused.
    /// </summary>
    private void FocusUnfocusHotspots()
    {
        if (Subhotspots == null)
            return;
        if (aniScale != null)
            return;
        if (IsAutomaticSubhotspotFocusDisabled)
            return;

        Camera logicCamera = MAUWorld.Instance.GetLogicCamera();

        hotspotsToBeFocused.Clear();
        hotspotsToBeUnfocused.Clear();

        Ray ray = new Ray();
		RaycastHit hit;

        foreach (MAUHotspot hotspot in Subhotspots)
        {
			if (null == hotspot || false == hotspot.enabled || ! hotspot.gameObject.activeInHierarchy)
				continue;
			
			// Camera-driven hotspots must lie inside a cone around the camera's forward axis. With
			// a 30 degree limit, a hotspot at 20 degrees is a candidate and one at 40 degrees is
			// unfocused if it was focused.
			if(hotspot.EnableWithCamera && logicCamera != null)
            {
                bool tobeFocused = false;
                bool removeHighlight = false;

                Vector3 directional = hotspot.transform.position - logicCamera.transform.position;
                float angle = Vector3.Angle(logicCamera.transform.forward, directional);

				if (angle < angleToEnableHotspotByCamera) 
                {
                    if (!hotspot.IsFocused)
                    {
						tobeFocused = true;

                        if (hotspot.IsSubHotspot)
                        { 
							// The collider is turned on so the raycast below can hit this hotspot.
							hotspot.EnableDisableCollider(true);
                        }
                    }

                    ray.direction = directional.normalized;
                    ray.origin = logicCamera.transform.position;
					
					// If the first masked hit is not this hotspot's own object on the Hotspot
					// layer, the hotspot is blocked. A new candidate is then dropped and an
					// already focused one is marked for unfocus; no hit at all leaves it a
					// candidate.
					if (Physics.Raycast(ray, out hit, MAUConstants.PHYSICS_CHECK_HOTSPOT_OBSTACLES_RAY_DISTANCE, layerMask))
                    {
                        Debug.DrawRay(ray.origin, ray.direction * hit.distance, Color.blue);

                        bool isHotspotFromThisViewport = (hit.collider.gameObject.layer == layerHotspotIndex) && (hit.collider.gameObject == hotspot.gameObject);

                        if (!isHotspotFromThisViewport)
                        {
                            if (hotspot.IsFocused || tobeFocused)
                            {
                                if (tobeFocused)
                                    tobeFocused = false;
                                else
                                    removeHighlight = true;
                            }
                        }
                    }
                    else
                    {
                        Debug.DrawRay(ray.origin, ray.direction * MAUConstants.PHYSICS_CHECK_HOTSPOT_OBSTACLES_RAY_DISTANCE, Color.red);
                    }

                    // IsFocused has not changed yet, so this also turns the collider off for a
                    // subhotspot about to be focused here; only already focused subhotspots keep
                    // theirs.
                    if (!hotspot.IsFocused)
					{	
						if(hotspot.IsSubHotspot)
						{
							// Disable collider if cannot be focused
							hotspot.EnableDisableCollider(false);
						}
                    }

                    if (hotspot.IsFocused || tobeFocused)
                    {
                        if (!removeHighlight)
                        {
                            // Skips a hotspot listed twice in Subhotspots.
                            if (!hotspotsToBeFocused.ContainsKey(hotspot))
                            {
                                hotspotsToBeFocused.Add(hotspot, angle);
                            }
                        }
                    }
                    if (removeHighlight)
                    {
                        hotspotsToBeUnfocused.Add(hotspot);
                    }
                }
                else if(hotspot.IsFocused)
                {
                    hotspotsToBeUnfocused.Add(hotspot);
                }
            }
            else if (!hotspot.IsFocused)
            {
                // Hotspots not tied to the camera get angle 0, so they beat any camera-driven
                // candidate. Already focused ones are not added, so this pass never unfocuses
                // them.
                hotspotsToBeFocused.Add(hotspot, 0.0f);
            }
        }

        MAUHotspot minAngleHotspot = null;

        if (hotspotsToBeFocused.Count > 0)
        {
            float minAngle = float.MaxValue;
			// The strict comparison keeps the first minimum met during enumeration.
			foreach(KeyValuePair<MAUHotspot, float> hotspot in hotspotsToBeFocused)
            {
                if (hotspot.Value < minAngle)
                {
                    minAngle = hotspot.Value;
                    minAngleHotspot = hotspot.Key;
                }
            }

			foreach(KeyValuePair<MAUHotspot, float> hotspot in hotspotsToBeFocused)
            {
                if (hotspot.Key != minAngleHotspot)
                {
                    hotspotsToBeUnfocused.Add(hotspot.Key);
                }
            }
        }

        // Unfocusing runs before focusing, so the winner is the only one focused by this pass;
        // OnFocus is called again even when it is already focused.
        foreach (MAUHotspot hotspot in hotspotsToBeUnfocused)
        {
			hotspot.OnUnfocus();
        }

        if (minAngleHotspot != null)
        {
			minAngleHotspot.OnFocus();
        }
    }

    private void ProcessInput()
    {
        // While blocked, any drag drops straight to Idle and the input lock is released. The
        // latched flags are left as they are and are handled once the block ends.
        if (MAUDialogManager.Instance.IsShowingDialog ||
			(LockInputWhenUsingItems && MAUInventoryManager.Instance != null && MAUInventoryManager.Instance.UseWindowController.ShowingItems) )
        {
			if(state != ViewControllerState.Idle)
			{
				state = ViewControllerState.Idle;
				if(lockInputSent)
				{
					MAUMessaging.Send(GameEvent.UnlockViewportInput, this);
					lockInputSent = false;
				}
			}
			return;
		}
		
		// A press takes priority over a release in the same frame; the release is handled on the
		// next frame.
		if (mouseButtonDown)
		{
            MousePositionOnBeginDrag = lastMousePosition = MAUInput.mousePosition;
			state = ViewControllerState.WaitingForDrag;
			mouseButtonDown = false;
		}
		else if (mouseButtonUp)
		{
			// Ending a real drag moves to Releasing, so momentum can play out, and puts the cursor
			// back where the drag began.
			if (state == ViewControllerState.Dragging)
			{
				state = ViewControllerState.Releasing;
				if (cursorHideSent)
				{
					MAUWorld.Instance.UIController.Cursor.SetPositionAndShow(MousePositionOnBeginDrag, IsFullScreen);
					cursorHideSent = false;
				}
				
				if(lockInputSent)
				{
					MAUMessaging.Send(GameEvent.UnlockViewportInput, this);
					lockInputSent = false;
				}
			}
		    else if (state == ViewControllerState.WaitingForDrag)
			{
				state = ViewControllerState.Idle;
                MAUWorld.Instance.UIController.Cursor.SetPosition(MousePositionOnBeginDrag);
                if(lockInputSent)
				{
					MAUMessaging.Send(GameEvent.UnlockViewportInput, this);
					lockInputSent = false;
				}
            }
				
			mouseButtonUp = false;
		}

	}

    private void ControlState()
    {
        switch (state)
        {
            case ViewControllerState.Idle:
                break;
            case ViewControllerState.WaitingForDrag:
                Vector3 pos = MAUInput.mousePosition;
                // Compares the lengths of the two position vectors, not the distance between them.
                // Moving from (100, 0) to (0, 100) keeps both at 100, so no drag starts.
                if (Mathf.Abs(pos.magnitude - MousePositionOnBeginDrag.magnitude) > 1.0f)
                {
                    // The cursor-hide request is sent only outside full screen; cursorHideSent
                    // makes sure it is later undone once.
                    if (!IsFullScreen && !cursorHideSent)
                    {
                        MAUMessaging.Send(GameEvent.BeginDrag);
                        cursorHideSent = true;
                    }

                    state = ViewControllerState.Dragging;
					MAUTutorial.Instance.flags.viewportDragging = true;
                    // Re-bases both positions so the first Dragging delta is measured from here.
                    MousePositionOnBeginDrag = lastMousePosition = MAUInput.mousePosition;

					MAUWorld.Instance.UIController.ViewportUI.ViewportTip.Hide(true, true);
					
					movingAverage.Clear();
					
					if (!lockInputSent)
					{
						MAUMessaging.Send(GameEvent.LockViewportInput, this);
						lockInputSent = true;
					}
				}
                break;
            case ViewControllerState.Dragging:
                Vector3 dif = MAUInput.mousePosition - lastMousePosition;
                lastMousePosition = MAUInput.mousePosition;
				// Per-frame jumps of 50 or more, such as after ManageEndlessMouse warps the
				// cursor, are kept out of the average. Touch input bypasses the average and passes
				// dif as is.
				if(dif.magnitude < 50)
				{
					movingAverage.AddSample(dif * moveMultiplier);
				}
				
				Vector3 output = movingAverage.Average;
				if (MAUWorld.Instance.InputMode == MAUInputMode.Touch)
				{
					MoveContent(dif * moveMultiplier);		// Don't use the moving average when using touch input
				}
				else
				{
					MoveContent(output);
				}
				
				// Wraps the cursor so the drag can continue past the viewport edges.
				ManageEndlessMouse(MAUResolutionManager.GetMousePositionFromTopLeft());
                break;

            case ViewControllerState.Releasing:
				
				// Momentum: zero samples are added until the average is exactly zero, then the
				// state returns to Idle.
				Vector3 moment = movingAverage.Average;
				if(moment != Vector3.zero)
				{
					movingAverage.AddSample(Vector3.zero);
					MoveContent(moment);
				}
				else
				{
					state = ViewControllerState.Idle;
				}
                break;
        }
    }

    /// <summary>
    /// Replaces Subhotspots without calling Initialize as the first Update does; inactive children
    /// are skipped unless asked for.
    /// </summary>
    public void RefindSubhotspots(bool includeInactive = false)
    {
        List<MAUHotspot> lisHotspots = new List<MAUHotspot>();

        MAUHotspot[] hotspots = GetComponentsInChildren<MAUHotspot>(includeInactive);
        foreach (MAUHotspot h in hotspots)
        {

            if (h.IsSubHotspot)
            {
                lisHotspots.Add(h);
            }
        }

        Subhotspots = lisHotspots;
    }

    public bool IsPointInViewport(Vector3 point)
    {
        // Unity's overloaded equality reports a destroyed component as null, so a destroyed
        // viewport reports no hit.
        if (this == null)
            return false;

        // The point is measured from the top left. There is a 32-pixel margin on every side, and
        // character viewports get 96 more above. For example, Y 100 and Height 300 accept y from
        // 68 to 432, or from -28 for a character viewport.
        Vector2 borderTolerance = new Vector2(32.0f, 32.0f);
		float vbuttonsTolerance = 0;
		if(commonSettings != null && commonSettings.IsCharacterViewport)
			vbuttonsTolerance = 96.0f;
		
		point.y += MAUResolutionManager.BottomSpace * Screen.height / MAUResolutionManager.WholeScreenReferenceResolution.y;
		
        if (point.x > X - borderTolerance.x && point.x < X + Width + borderTolerance.x
			&& point.y > Y - borderTolerance.y - vbuttonsTolerance && point.y < Y + Height + borderTolerance.y)
            return true;

        return false;
    }
    
    public ViewportFrame GetViewportFrame() {
		return viewportUI;
	}

    /// <summary>
    /// When the cursor leaves the rectangle it is moved to the opposite edge. SetPosition takes y
    /// from the bottom, hence Screen.height minus y.
    /// </summary>
    void ManageEndlessMouse(Vector3 point)
    {
        Vector3 newPosition = point;

        if (point.x < X)
        {
			newPosition.x = X + Width;
        }
        else if (point.x > X + Width) 
        {
			newPosition.x = X;
        }

        if (point.y < Y)
        {
			newPosition.y = Y + Height;
        }
        else if (point.y > Y + Height)
        {
			newPosition.y = Y;
        }

        if (newPosition != point)
		{
            MAUWorld.Instance.UIController.Cursor.SetPosition((int)newPosition.x, (int)(Screen.height - newPosition.y));
		}
    }
    
    // -----------------------------------------------------------------
	// Getters & Setters
	// -----------------------------------------------------------------
    public string Name {
		get { return gameObject.name; }
	}
	
	public float CloseTime {
		get { return m_CloseTime; }
	}
    
    public Texture FinalRenderTexture {
		// Always null, whatever m_FinalRenderTexture holds.
		get { return null; }
	}
	
	public int X {
		// Multiplies before the integer division, so with a screen twice the reference width, m_X
		// 320 gives 640.
		get { return m_X*Screen.width/MAUConstants.REFERENCE_RESOLUTION_WIDTH; }
	}
	public int Y {
		// Y scales against the game screen height, while Height scales against the whole screen's
		// reference height.
		get { return (int)(m_Y*MAUResolutionManager.GameScreenRect.height/MAUConstants.REFERENCE_RESOLUTION_HEIGHT); }
	}
	public int FrameX {
		// Shifted by the UI frame offset before scaling, so the frame can sit outside the camera
		// rect.
		get { return (m_X - (int)MAUWorld.Instance.UIController.ViewportUI.frameOffset.x)*Screen.width/MAUConstants.REFERENCE_RESOLUTION_WIDTH; }
	}
	public int FrameY {
		get { return (int)((m_Y - (int)MAUWorld.Instance.UIController.ViewportUI.frameOffset.y)*Screen.height/MAUResolutionManager.WholeScreenReferenceResolution.y); }
	}
	public int Width {
		get { return m_Width*Screen.width/MAUConstants.REFERENCE_RESOLUTION_WIDTH; }
	}
	public int Height {
		get { return (int)(m_Height*Screen.height/MAUResolutionManager.WholeScreenReferenceResolution.y); }
	}
	
	/// <summary>
	/// Unscaled reference-resolution values as set on the component.
	/// </summary>
	public int OriginalX {get {return m_X;}}
	public int OriginalY {get {return m_Y;}}
	public int OriginalWidth {get {return m_Width;}}
	public int OriginalHeight {get {return m_Height;}}
	public float Scale {
		get { return m_fScale; }
	}
	
	public GameObject UnityGameObject {
		get { return gameObject; }
	}
    
    public Camera ViewportCamera {
		get { return m_Camera; }
	}
	
	public Vector2 GodDialogPosition {
		get { return m_GodDialogPosition; }
	}
	
	public Vector2 CharactersDialogPosition {
		get { return m_CharactersDialogPosition; }
	}
	
	public bool CloseOpenViewports {
		get { return m_CloseOpenViewports; }
	}
	
	public bool LockCloseByPlayer {
		get { return m_LockCloseByPlayer; }
	}
	
	public MAUViewportCommonSettings CommonSettings {
		get { return commonSettings; }
	}
	
	public bool IsCinematic {
		get { return m_IsCinematic; }
	}
	public bool IsFullScreen {
		get { return m_IsFullScreen; }
	}
	
	public bool Overlap {get{ return m_Overlap;}}
	
	public Vector3 HotspotPosition {
        get { return hotspotPosition; }
		set { hotspotPosition = value; }
    }
	
	public bool AvoidAutoclose {
        get { return avoidAutoclose; }
		set { avoidAutoclose = value; }
    }
	
	public bool AlwaysShowInventory {
        get { return m_AlwaysShowInventory; }
		set { m_AlwaysShowInventory = value; }
    }
	
	public MAUVideoPlayer OverlapedVideo {
        get { return overlapedVideo; }
		// Every assignment is logged, including null.
		set { Debug.Log("[MAUViewport3D] OverlapedVideo " + value); overlapedVideo = value; }
    }
	
	public bool ForceOpenFromCenter
	{
        get { return forceOpenFromCenter; }
		set { forceOpenFromCenter = value; }
	}
	
    void OnApplicationFocus(bool focusStatus)
    {
		// Losing focus with the mouse mid-drag latches a release, so the drag ends cleanly or a
		// pending press becomes Idle.
		if(!focusStatus)
		{
			if(MAUWorld.Instance.InputMode == MAUInputMode.Mouse)
			{
				if(state == ViewControllerState.Dragging || state == ViewControllerState.WaitingForDrag)
					mouseButtonUp = true;
			}
		}
    }

}
