/*
 * Runs gamepad play as a single MonoBehaviour instance. Each frame it moves the current player
 * with the left stick relative to the logic camera, applies any queued XInput rumble, and in
 * LateUpdate watches joystick names to broadcast pad plug and unplug as input-mode changes. While
 * gamepad mode is on, CheckFocousedHotspot runs every 0.1 s to choose which non-sub hotspots show
 * gamepad markers and which one is focused. Button press and release events from MAUMessaging then
 * navigate, open or close hotspots and viewports using that focus. Listeners are added in Awake
 * and removed in OnDestroy, and the hotspot list is filled only the first time gamepad mode turns
 * on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XInputDotNetPure;

public class MAUGamePad : MonoBehaviour
{
	// members
	private static MAUGamePad instance;

	//Vars to configure
	public Vector3 moveThrottle = Vector3.zero;
	public float rotationSpeed = 6.0f;
	/// <summary>
	/// Passed straight to CurrentPlayer.GamePadMoveTo together with targetDistanceMultiplier on
	/// every accepted stick movement.
	/// </summary>
	public float moveSpeedMultiplier = 1.2f;
	public float targetDistanceMultiplier = 1f;

	/// <summary>
	/// Changes only on a real mode transition in OnInputModeChange, or is forced off on console
	/// unplug; Update skips vibration and movement while it is false.
	/// </summary>
	public bool GamepadEnabled;
	private Vector3 lastPosition;
	public MAUHotspot focousedHotspot;
	/// <summary>
	/// Filled once by GetHotspots; while it holds any entry, GetHotspots returns without
	/// rescanning.
	/// </summary>
	public List<MAUHotspot> hotspots = new List<MAUHotspot>();
	/// <summary>
	/// Starts as NaN so the first distance check in CheckFocousedHotspot gives NaN, and NaN &gt;
	/// float.Epsilon is false, so the first poll does not clear the focus.
	/// </summary>
	private Vector3 lastPlayerPosition = new Vector3(float.NaN, float.NaN, float.NaN);

	[HideInInspector]
	public bool noPlayerScene = false;

    public enum MAUGamePadType
    {
        None = 0,
        Xbox,
        PS4,
        Steampad,
    }

    private Color m_currentPadColor;

	//Last Throttles menegement for preventing bouncing
	private Vector3?[] lastThrottles = new Vector3?[3];
	/// <summary>
	/// Slot in the three-entry lastThrottles ring that the next JoystickIsBouncing call writes,
	/// wrapping 0, 1, 2, 0.
	/// </summary>
	private int throttleIndex = 0;

	/// <summary>
	/// On PS4 and Xbox One, set once the disconnection message has been shown so it appears only
	/// once; cleared again when a pad is plugged in.
	/// </summary>
	private bool m_showMessage = false;

	/// <summary>
	/// Recomputed by every CheckFocousedHotspot call; true only when at least one marker was shown,
	/// and it gates Accept and D-pad navigation.
	/// </summary>
	private bool mainScreenHotspotsAvailable = false;

    #region Vibration

    /// <summary>
    /// Vibration maps these onto the two XInput motors: Left, LTrigger and Larger drive the left
    /// one, Right, RTrigger and Small the right one, All drives both.
    /// </summary>
    public enum VibrationMotor
    {
        Left = 0,
        Right = 1,
        LTrigger = 2,
        RTrigger = 3,
        Larger = 4, //Left motor
        Small = 5,  //Right motor
        All = 6, //left-right for XBox Pad
    }

    private float m_vibrationTimer;
    private float m_vibrationIntensity;
    private VibrationMotor m_vibrationMotor;
    private bool m_vibrating;
    private float m_XBOXVibrationMultiplier = 0.5f;

    /// <summary>
    /// When false, Vibrate and StopVibrate ignore requests, but a vibration already running keeps
    /// being updated by Vibration.
    /// </summary>
    public static bool vibrationEnabled = true;

    /// <summary>
    /// Vibrar pad
    /// </summary>
    /// <param name="intensity"></param>
    /// <param name="duration"></param>
    public void Vibrate(VibrationMotor motor, float intensity = 0.5f, float duration = 1.0f)
    {
        if (vibrationEnabled)
        {
            // Only records the request; Vibration applies it on later Updates while gamepad mode
            // is on, with the duration counted down in seconds by Time.deltaTime.
            m_vibrationMotor = motor;
            m_vibrationIntensity = intensity;
            m_vibrationTimer = duration;
            m_vibrating = true;
        }
    }

    /// <summary>
    /// Para la vibración
    /// </summary>
    public void StopVibrate()
    {
        if (vibrationEnabled)
        {
            // Queues a short zero-intensity request on both motors, so the next Vibration call
            // sends zero to each motor and then ends vibrating.
            m_vibrationMotor = VibrationMotor.All;
            m_vibrationIntensity = 0.0f;
            m_vibrationTimer = 0.1f;
            m_vibrating = true;
        }
    }

    /// <summary>
    /// Gestiona vibración
    /// </summary>
    void Vibration()
    {

        if (m_vibrating)
        {

            // Rumble is always sent to the first XInput player slot.
            PlayerIndex playerIndex = (PlayerIndex)0;

            switch (m_vibrationMotor)
            {
                case VibrationMotor.Right:
                case VibrationMotor.RTrigger:
                case VibrationMotor.Small:
                    GamePad.SetVibration(playerIndex, 0.0f, m_vibrationIntensity);
                    break;
                case VibrationMotor.Left:
                case VibrationMotor.LTrigger:
                case VibrationMotor.Larger:
                    GamePad.SetVibration(playerIndex, m_vibrationIntensity, 0.0f);
                    break;
                case VibrationMotor.All:
                    GamePad.SetVibration(playerIndex, m_vibrationIntensity, m_vibrationIntensity);
                    break;
            }
            // Example: Vibrate(Left, 0.5f, 1f) sends (0.5, 0) each frame until the timer drops
            // below zero after about one second; the next frame sends (0, 0), and the
            // zero-intensity check then stops vibrating.
            m_vibrationTimer -= Time.deltaTime;

            // A zero intensity has already been sent above this frame, so vibration can end now
            // without leaving a motor running.
            if (m_vibrationIntensity == 0.0f)
                m_vibrating = false;

            // Expiry does not stop directly; it turns the request into a zero on both motors that
            // the next call sends.
            if (m_vibrationTimer < 0.0f)
            {
                m_vibrationMotor = VibrationMotor.All;
                m_vibrationIntensity = 0.0f;
            }
        }
    }
    #endregion

    public void PlayAudioSpeaker(MAUChannel channel)
    {
        channel.Play(0.0f, false);
    }

    /// <summary>
    /// Pad color
    /// </summary>
    public void PadColor(int padIndex, Color color, float duration = 0.0f)
    {
        // Zero or negative durations go to SetPadColor at once; positive ones are handed to the
        // LerpPadColor coroutine.
        if (duration <= 0.0f)
            SetPadColor(padIndex, color);
        else
            StartCoroutine(LerpPadColor(padIndex, color, duration));
    }

    private void SetPadColor(int padIndex, Color color)
    {

    }

    /// <summary>
    /// Interpola el color en el tiempo indicado
    /// </summary>
    /// <param name="color"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    IEnumerator LerpPadColor(int padIndex, Color color, float duration = 1.0f)
    {

        yield return null;
    }

    public static bool isLoaded
    {
        get
        {
            // True once Awake has stored the first instance.
            return (instance != null);
        }
    }

    public static MAUGamePad Instance
    {
        get
        {
            return instance;
        }
    }

	#region Unity methods

	void Awake()
	{
		// Make sure that only one instance exists
		if (instance==null)
		{
			// The first instance to wake becomes the shared one; later instances only log the
			// error and still register their own listeners below.
			instance = this;
		}
		else
		{
			Debug.LogError("[MAUGamepad] Ya existe una instancia de MAUGamePad");
		}

        MAUMessaging.AddListener(GameEvent.InputModeChange, OnInputModeChange, MAUMessaging.Priority.Highest);
        MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
        MAUMessaging.AddListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
        MAUMessaging.AddListener(GameEvent.ChangePlayer, OnChangePlayer);
        MAUMessaging.AddListener(GameEvent.LevelFullyLoaded, OnLevelFullyLoaded);
	}

    // Use this for initialization
    void Start()
    {
        // Seeds the previous-presence flag so that a pad already connected at start does not look
        // like a plug-in on the first LateUpdate.
        lastUpdateGamepadPresent = isGamePadPresent;
    }

	void OnDestroy()
	{
        // Removes each handler added in Awake, so messaging stops calling this component once it
        // is destroyed.
        MAUMessaging.RemoveListener(GameEvent.InputModeChange, OnInputModeChange);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
        MAUMessaging.RemoveListener(GameEvent.ChangePlayer, OnChangePlayer);
        MAUMessaging.RemoveListener(GameEvent.LevelFullyLoaded, OnLevelFullyLoaded);
	}

	#endregion

    public static MAUGamePadType currentGamepadType = MAUGamePadType.None;

    /// <summary>
    /// Detectar Pads conectados
    /// </summary>
    public static bool isGamePadPresent
    {
        get
        {
            // Each read queries Unity's joystick names again and, as a side effect, sets
            // currentGamepadType. Empty entries are skipped and the first match wins. An uppercase
            // name containing XBOX or X360 is Xbox, and a case-sensitive "Wireless Controller" is
            // PS4. Example: ["", "Controller (XBOX 360 For Windows)"] returns true with Xbox. With
            // no match it returns false and leaves currentGamepadType unchanged.
            bool found = false;

            string[] names = Input.GetJoystickNames();
            if (names.Length > 0)
            {
                for (int i = 0; i < names.Length; i++)
                {
                    if (!string.IsNullOrEmpty(names[i]))
                    {
                        if (names[i].ToUpper().Contains("XBOX")
                            || names[i].ToUpper().Contains("X360"))
                        {
                            currentGamepadType = MAUGamePadType.Xbox;
                            found = true;
                            break;
                        }
                        if (names[i].Contains("Wireless Controller"))
                        {
                            currentGamepadType = MAUGamePadType.PS4;
                            found = true;
                            break;
                        }
                    }
                }
            }

            return found;
        }
    }

	/// <summary>
	/// OnInputModeChange
	/// </summary>
	bool OnInputModeChange(GameEvent gameEvent, params object[] param)
	{
		if (param.Length==1)
		{
			// The single parameter is unboxed as an int and cast to the mode enum.
			MAUInputMode mode = (MAUInputMode)(int)param[0];
			bool newGamepadState = (mode==MAUInputMode.GamePad);
			
			// Acts only on a real transition, so repeated events for the same mode neither restart
			// nor cancel the polling.
			if (this.GamepadEnabled!=newGamepadState)
			{	
				Debug.Log("[MAUGamePad] "+mode+" enabled");
				
				this.GamepadEnabled = newGamepadState;
				
				if (this.GamepadEnabled)
				{
					this.GetHotspots();
					// Polls focus immediately and then every 0.1 s until gamepad mode is turned
					// off.
					InvokeRepeating("CheckFocousedHotspot",0.0f,0.1f);
				}
				else
				{
					// Hides all markers and stops polling, so no stale focus stays on screen while
					// the mouse is in use.
					MAUWorld.Instance.UIController.GamePadUI.HideAll();
					CancelInvoke("CheckFocousedHotspot");
				}
			}
		}

		return false;
	}

    /// <summary>
    /// Al cambiar de personaje
    /// </summary>
    bool OnChangePlayer(GameEvent gameEvent, params object[] param)
    {
        // Stores the player's position only when scene settings exist and a player is set; without
        // scene settings it just logs an error.
        if (MAUSceneSettings.Instance != null)
        {
            if (MAUWorld.Instance.CurrentPlayer != null)
                lastPosition = MAUWorld.Instance.CurrentPlayerGameObject.transform.position;
        }
        else
            Debug.LogError("[MAUGamePad] No se encuentra MAUSceneSettings, se va a ir todo al carajo");

        return false;
    }

    bool OnLevelFullyLoaded(GameEvent gameEvent, params object[] param)
    {
        // Replays the world's current input mode through the same handler; because only
        // transitions act, a load with an unchanged mode leaves polling as it was.
        OnInputModeChange(GameEvent.InputModeChange, MAUWorld.Instance.InputMode);

        return false;
    }

	void GetHotspots()
	{
		if (hotspots.Count>0)
			return;
		
		// Clears existing markers first, so each hotspot gets exactly one marker from this scan.
		MAUWorld.Instance.UIController.GamePadUI.Clear();
		
        foreach (KeyValuePair<string, Dictionary<string, MAUHotspot>> viewportHotspotsDic in MAUHotspotManager.Instance.HotspotsDictionary)
        {
            foreach (KeyValuePair<string, MAUHotspot> hotspot in viewportHotspotsDic.Value)
            {
                // Sub-hotspots are left out here; the Accept button reaches them through the open
                // 3D viewport instead.
                if (!hotspot.Value.IsSubHotspot)
                {
                    hotspots.Add(hotspot.Value);
				
                    MAUWorld.Instance.UIController.GamePadUI.AddHotspot(hotspot.Value);
                }
            }
        }
	}

	#region Update methods

	void Update()
	{
		// Neither movement nor button checks run until the world exists and is initialized.
		if (MAUWorld.Instance == null|| MAUWorld.Instance.isInitialized == false)
			return;

		if (!MAUMain.isShowing 
		    && !MAUMain.isEnabled)
		{
			// Vibration and movement need gamepad mode, but the button check at the end still runs
			// when it is off.
			if (!GamepadEnabled)
				return;

			//Vibration
			Vibration();
			
			// With CurrentPlayerControl at -1, movement is skipped, but vibration above has
			// already been applied this frame.
			if (MAUWorld.Instance.CurrentPlayerControl==-1)
				return;
			
			// Movement is allowed only when no dialog, inventory, viewport, storyboard or menu
			// window is open, input is unlocked and a player exists.
			if (MAUWorld.Instance.InputSemaphoreIsGreen
                && !MAUDialogManager.Instance.IsShowingDialog
                && !MAUInventoryManager.Instance.IsShowing
                && !MAUWorld.Instance.LockInput
                && !MAUViewportManager.Instance.HasViewportsOpened
                && MAUWorld.Instance.CurrentPlayer != null
                && !MAUWorld.Instance.UIController.IsStoryBoardOpened
                && !MAUWorld.Instance.UIController.MenuWindowManager.IsShowing)
			{	
				UpdateMovement();        
			}
		}
	
		// check button state.
		MAUButtonsMapping.CheckGamepadButtons();
	}

    private bool lastUpdateGamepadPresent;

    void LateUpdate()
    {
         // Skips everything until the world is ready and MAUMain allows gamepad input, so plug
         // changes during that time go unreported.
         if (MAUWorld.Instance == null || MAUWorld.Instance.isInitialized == false
            || !MAUMain.gamepadInputEnabled)
        {
            return;
        }

        // Compares last frame's presence with a fresh query; each isGamePadPresent read rescans
        // the joystick names.
        if (lastUpdateGamepadPresent != isGamePadPresent)
        {
            if (isGamePadPresent)
            {
                OnGamePadPluggedIn();
            }
            else if(!isGamePadPresent)
            {
                OnGamePadUnplugged();
            }
        }
        // Refreshed on every frame that passes the guard, so each plug or unplug change fires
        // once.
        lastUpdateGamepadPresent = isGamePadPresent;
    }

    private void UpdateMovement()
    {
        // align moveThrottle axes with camera projection on the XZ plane
        Quaternion rotation = Quaternion.identity;
        // The rotation starts as identity, so after zeroing x and z it stays identity and leaves
        // the camera vectors unchanged.
        Vector3 rot = rotation.eulerAngles;
        rot.z = rot.x = 0;
        rotation = Quaternion.Euler(rot);
        // The three-component vector is converted to Vector2, which keeps only the two stick axes.
        Vector2 moveAxes = new Vector3(Input.GetAxis(MAUButtonsMapping.Mapping.AxisLeftHorizontal), Input.GetAxis(MAUButtonsMapping.Mapping.AxisLeftVertical), 0.0f);
        Camera logicCamera = MAUWorld.Instance.GetLogicCamera();

        moveThrottle = Vector3.zero;
        // Throttle is camera forward times stick y plus camera right times stick x. Example: stick
        // (1, 0) with camera right (1, 0, 0) gives (1, 0, 0), magnitude 1.
        moveThrottle += rotation * logicCamera.transform.forward * moveAxes.y;
        moveThrottle += rotation * logicCamera.transform.right * moveAxes.x;
        // if axes are outside deadzone, move character
        if (moveThrottle.magnitude > 0.1f && !JoystickIsBouncing(moveThrottle))
        {
            // Reached only when the throttle magnitude exceeds 0.1 and the bounce check passes;
            // thanks to short-circuiting, input inside the deadzone never enters the bounce
            // history.
            MAUWorld.Instance.CurrentPlayer.GamePadMoveTo(moveThrottle, moveSpeedMultiplier, targetDistanceMultiplier);
        }
    }

	//Devuelve true si el joystick parece estar rebotando - Evita falsos giros
	private bool JoystickIsBouncing(Vector3 current) 
	{
		// Stores the sample in the ring, then compares it with the two other slots; empty slots
		// are skipped. An angle over 40 degrees counts as a bounce. Example: after two samples of
		// (1,0,0), a turn to (0,0,1) bounces twice, then passes on the third frame once all three
		// slots hold the new direction. Vector3.Angle is already between 0 and 180.
		lastThrottles[throttleIndex] = current;
		for (int i = 0; i < lastThrottles.Length; i++) {
			if (i != throttleIndex) {
				if (lastThrottles [i] != null 
				    && Mathf.Abs (Vector3.Angle (current, (Vector3)lastThrottles [i])) > 40.0f) 
				{
					// The index advances on both exits, so the next sample always overwrites the
					// oldest slot.
					throttleIndex = (throttleIndex + 1) % lastThrottles.Length;
					return true;
				}
			}
		}
		throttleIndex = (throttleIndex + 1) % lastThrottles.Length;
		return false;
	}

	private void CheckFocousedHotspot()
	{
		// Stops when a scene that needs a player has none, or when the player is already heading
		// to a hotspot target, so focus does not change under an action in progress.
		if ((!noPlayerScene && MAUWorld.Instance.CurrentPlayer == null) 
			|| (MAUWorld.Instance.CurrentPlayer != null && MAUWorld.Instance.CurrentPlayer.HotspotTarget != null))
			return;

		// Distances are measured on the ground plane with y set to 0; in a no-player scene the
		// point stays at the origin and is not used.
		Vector3 playerPos = new Vector3();
		if (!noPlayerScene && MAUWorld.Instance.CurrentPlayer != null)
		{
			Vector3 position = MAUWorld.Instance.CurrentPlayerGameObject.transform.position;
			playerPos = new Vector3(position.x, 0, MAUWorld.Instance.CurrentPlayerGameObject.transform.position.z);
		}
	
		mainScreenHotspotsAvailable = false;

		foreach (MAUHotspot hotspot in hotspots)
		{
			if (hotspot == null)
				continue;
            if (hotspot.IsHiddenOnUI)
                continue;

			bool visible = false;

            // Only hotspots owned by Any, or whose owner value equals CurrentPlayerControl, are
            // updated; markers of other hotspots are neither shown nor hidden.
            if (hotspot.hotspotOwner == MAUSceneObjectOwner.Any
                || (int)hotspot.hotspotOwner == MAUWorld.Instance.CurrentPlayerControl)
			{
                MAUGamePadUIHotspot gameObjhs = MAUWorld.Instance.UIController.GamePadUI.GetHotspot(hotspot);

				if (!noPlayerScene)
				{	
					// Caches angle and distance on the hotspot; it counts as visible only while
					// both are under that hotspot's activation limits.
					hotspot.CalculateAngleAndDistance(playerPos);

					if (hotspot.CurrentAngle < hotspot.CurrentActivateAngle
					    && hotspot.CurrentDistance < hotspot.gamePadActivateMaxDistance)
					{
						visible = true;
					}
					else
					{
						visible = false;
					}
				}

				if (noPlayerScene || visible)
				{
					// Even an in-range hotspot is shown only while it is active and the scene is
					// free of viewports, dialogs, veil, locks, storyboard and menus; otherwise it
					// falls through and is hidden.
					if (hotspot.gameObject.activeInHierarchy
                        && MAUWorld.Instance.InputSemaphoreIsGreen
					    && MAUViewportManager.Instance.CurrentViewport == null
					    && !MAUDialogManager.Instance.IsShowingDialog 
					    && MAUWorld.Instance.Veil.State == UIElementState.Hidden
                        && !MAUWorld.Instance.LockInput
                        && !MAUWorld.Instance.UIController.IsStoryBoardOpened
                        && !MAUWorld.Instance.UIController.MenuWindowManager.IsShowing)
					{
                        gameObjhs.Show(true);

						mainScreenHotspotsAvailable = true;

						continue;
					}
				}
                gameObjhs.Show(false);
			}
		}

		// When no marker is shown, the focused hotspot is kept as it is.
		if (!mainScreenHotspotsAvailable)
			return;

		if (!noPlayerScene)
		{
			// Any player movement since the last poll drops the focus so ActiveDefault chooses a
			// default again; on the Accept path the flag is off, so the focus is kept.
			if (checkPlayerDistance
                && Vector3.Distance(lastPlayerPosition, MAUWorld.Instance.CurrentPlayerGameObject.transform.position) > float.Epsilon)
			{
				focousedHotspot = null;
			}

			// The UI returns the hotspot to focus, given the current one, and that result becomes
			// the new focus.
			focousedHotspot = MAUWorld.Instance.UIController.GamePadUI.ActiveDefault(focousedHotspot);

            lastPlayerPosition = MAUWorld.Instance.CurrentPlayerGameObject.transform.position;
		}
		else
		{
			focousedHotspot = MAUWorld.Instance.UIController.GamePadUI.ActiveDefaultNoPlayer(focousedHotspot);
		}
	}

    bool checkPlayerDistance = true;
    private void CheckFocousedHotspotWithoutPlayerDistance()
    {
        // Refreshes markers for an Accept press without discarding the selection because the
        // player moved, then restores the flag for normal polling.
        checkPlayerDistance = false;
        CheckFocousedHotspot();
        checkPlayerDistance = true;
    }
	#endregion

	/// <summary>
	/// OnGamepadButtonPressed
	/// </summary>
	bool OnGamepadButtonPressed(GameEvent gameEvent, params object[] param)
	{	
		// Only events carrying exactly one button value are handled.
		if (param.Length!=1)
			return false;

		// Presses are ignored while the player walks to a hotspot or the inventory is swapping
		// players.
		if ((MAUWorld.Instance.CurrentPlayer != null && MAUWorld.Instance.CurrentPlayer.HotspotTarget != null)
		    || MAUInventoryManager.Instance.SwappingPlayers)
        {
			return false;
        }
	
		MAUGamePadButton button = (MAUGamePadButton)(int)param[0];

		switch (button)
		{
			case MAUGamePadButton.Accept:
			{		
				// Refreshes visibility and focus first, so Accept acts on current data rather than
				// the last 0.1 s poll.
				CheckFocousedHotspotWithoutPlayerDistance ();
				
				if (mainScreenHotspotsAvailable
				    && focousedHotspot != null
				    && MAUViewportManager.Instance.CurrentViewport == null 
				    && !MAUDialogManager.Instance.IsShowingDialog 
                    && !MAUWorld.Instance.UIController.IsStoryBoardOpened
                    && !MAUWorld.Instance.UIController.MenuWindowManager.IsShowing)
				{
                    // Uses the active marker's anchored UI position as the last click position.
                    MAUUtils.LastClickPosition = MAUWorld.Instance.UIController.GamePadUI.ActiveUIHotspot.GetComponent<RectTransform>().anchoredPosition;

					Vector3 playerPos = new Vector3();
					if (!noPlayerScene && MAUWorld.Instance.CurrentPlayer != null)
					{
						Vector3 position = MAUWorld.Instance.CurrentPlayerGameObject.transform.position;
						playerPos = new Vector3(position.x, 0, MAUWorld.Instance.CurrentPlayerGameObject.transform.position.z);
					}
					// Recomputes angle and distance for the focused hotspot, since the branches
					// below compare them with its limits.
					focousedHotspot.CalculateAngleAndDistance(playerPos);
					
					// The optional callback receives the hotspot by SendMessage before any open or
					// walk action.
					if (focousedHotspot.m_callbackOnClick != null && focousedHotspot.m_onClickSendMessage != null)
					{
						focousedHotspot.m_callbackOnClick.SendMessage(focousedHotspot.m_onClickSendMessage, focousedHotspot);
					}
					
					// Static players and no-player scenes open at once, exits and hotspots with
					// gamepadGoToHotspot set make the player walk there, and anything else opens
					// only when in range; if out of range, nothing happens.
					if(noPlayerScene || MAUWorld.Instance.CurrentPlayer.IsStatic)
					{
						MAUHotspotManager.Instance.OpenHotspot(focousedHotspot, true); 
					}					
					else if (focousedHotspot.IsExit || focousedHotspot.gamepadGoToHotspot)
					{
						MAUWorld.Instance.CurrentPlayer.GoToHotspot(focousedHotspot);
					}
					//Si consideramos que el personaje esta frente a la libreria
					else if (focousedHotspot.CurrentAngle < focousedHotspot.CurrentActivateAngle 
                             && focousedHotspot.CurrentDistance < focousedHotspot.gamePadActivateMaxDistance)
					{
						// When the angle exceeds the rotate threshold, the player turns first and
						// OnFinishLookingAt opens the hotspot after turning.
						if (focousedHotspot.CurrentAngle > focousedHotspot.gamePadRotateIfAngleBiggerThan)
						{
							MAUWorld.Instance.CurrentPlayer.LookAtHotspot(focousedHotspot, OnFinishLookingAt);
						}
						else
						{
							MAUHotspotManager.Instance.OpenHotspot(focousedHotspot, true); 
						}
					}					
				}
				
				// Separate from the block above: with a viewport open and no dialog, conversation
				// or storyboard, Accept targets that viewport's sub-hotspots.
				if (MAUViewportManager.Instance.CurrentViewport != null
                    && !MAUDialogManager.Instance.IsShowingDialog
                    && !MAUDialogManager.Instance.IsShowingConversation
                    && !MAUWorld.Instance.UIController.IsStoryBoardOpened)
				{
                    // Requires no menu window, or only the Web window, and no trigger button
                    // currently held.
                    if ((!MAUWorld.Instance.UIController.MenuWindowManager.IsShowing
                         || MAUWorld.Instance.UIController.MenuWindowManager.CurrentWindow == MAUMenuWindowManager.Window.Web)
                        && MAUButtonsMapping.triggerButtonPressed == MAUGamePadButton.None)
                    {
                        MAUViewport3D vp3d = MAUViewportManager.Instance.CurrentViewport as MAUViewport3D;
                        if (vp3d != null && vp3d.Subhotspots != null)
                        {
                            foreach (MAUHotspot overlayHotspot in vp3d.Subhotspots)
                            {
                                // Skips missing, disabled or inactive entries, entries not flagged
                                // as sub-hotspots, and any whose name contains "OnOpen".
                                if (overlayHotspot == null
                                    || !overlayHotspot.enabled
                                    || !overlayHotspot.gameObject.activeInHierarchy
                                    || !overlayHotspot.IsSubHotspot
                                    || overlayHotspot.Name.Contains("OnOpen")
                                    )
                                {
                                    continue;
                                }

                                //Si lo considerammos enfocado (y mostramos el miniA) y dejamos pulsado el boton A
                                if (overlayHotspot.IsFocused)
                                {
                                    // Only the first focused sub-hotspot opens, after its small
                                    // Accept marker is hidden.
                                    MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(false);

                                    //Lo abrimos
                                    MAUHotspotManager.Instance.OpenHotspot(overlayHotspot, true);
                                    break;
                                }
                            }
                        }
                    }
				}
				break;
			}
			case MAUGamePadButton.Cancel:
                if (!MAUDialogManager.Instance.IsShowingDialog)
                {
                    // Closing the use-with windows takes priority; in a character viewport the
                    // viewport buttons are hidden too, and the viewport itself stays open.
                    if (MAUInventoryManager.Instance.UseWindowController.ShowingItems)
                    {
                        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
                        if (MAUViewportManager.Instance.CurrentViewportSettings != null && MAUViewportManager.Instance.CurrentViewportSettings.IsCharacterViewport)
                        {
                            MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsController.Show(false);
                        }
                    }
                    else if (MAUViewportManager.Instance.CurrentViewport != null
                             && !MAUViewportManager.Instance.AvoidCloseViewportWithClick
                             && !MAUWorld.Instance.LockInput && MAUWorld.Instance.InputSemaphoreIsGreen
                             && !MAUDialogManager.Instance.IsShowingConversation)
                    {
                        // Otherwise the viewport closes only when allowed to by clicking, input is
                        // unlocked and no conversation runs.
                        MAUViewportManager.Instance.CloseCurrentViewport();
                    }
                }
				break; 

            case MAUGamePadButton.ViewCharacter:
                if (MAUViewportManager.Instance.CurrentViewport == null
                        && !MAUDialogManager.Instance.IsShowingDialog
                        && !MAUWorld.Instance.UIController.IsStoryBoardOpened
                        && !MAUWorld.Instance.UIController.MenuWindowManager.IsShowing)
                {
                    // With nothing else open, this button only hides the hotspot markers.
                    MAUWorld.Instance.UIController.GamePadUI.HideAll();
                }
                break; 

            case MAUGamePadButton.DPadUp:
            case MAUGamePadButton.DPadRight:
            case MAUGamePadButton.DPadDown:
            case MAUGamePadButton.DPadLeft:
                if (mainScreenHotspotsAvailable)
                {
                    // ActiveNext moves the focus from the current hotspot in the pressed direction
                    // and returns the new one.
                    focousedHotspot = MAUWorld.Instance.UIController.GamePadUI.ActiveNext(button, focousedHotspot);
                }
                break;
		}

		return false;
	}

	private void OnFinishLookingAt()
	{
		// Reads the field when the turn completes, so it opens whatever hotspot is focused at that
		// moment.
		MAUHotspotManager.Instance.OpenHotspot(focousedHotspot, true); 
	}

	/// <summary>
	/// OnGamepadButtonReleased
	/// </summary>
	bool OnGamepadButtonReleased(GameEvent gameEvent, params object[] param)
	{
		// Releases are ignored while the player is walking to a hotspot, just like presses.
		if (param.Length!=1
			|| (MAUSceneSettings.Instance!=null && MAUWorld.Instance.CurrentPlayer!=null && MAUWorld.Instance.CurrentPlayer.HotspotTarget!=null))
			return false;
		
		MAUGamePadButton button = (MAUGamePadButton)(int)param[0];

		if (button == MAUGamePadButton.DPadDown
			 || button == MAUGamePadButton.DPadRight
			 || button == MAUGamePadButton.DPadUp
			 || button == MAUGamePadButton.DPadLeft)
		{
			// Releasing any D-pad direction stops both the pending start and the running repeat of
			// RepeatingMove.
			CancelInvoke("ActivateRepeatingMove");
			CancelInvoke("RepeatingMove");
		}

		return false;
	}

	private void ActivateRepeatingMove()
	{
		// Runs RepeatingMove immediately and then every 0.3 s until it is cancelled.
		InvokeRepeating("RepeatingMove",0,0.3f);
	}

	void RepeatingMove()
	{
          // Reads the right stick; only the two axes are kept.
          Vector2 moveAxes = new Vector3(Input.GetAxis(MAUButtonsMapping.Mapping.AxisRightHorizontal), 
                                          Input.GetAxis(MAUButtonsMapping.Mapping.AxisRightVertical));	

		// Above 0.5 it sends a synthetic D-pad press for the dominant axis; below 0.2 it stops
		// repeating; between the two it keeps repeating without sending. Example: (0.3, -0.6) has
		// magnitude about 0.67 and |y| is larger, so it sends DPadDown.
		if (moveAxes.magnitude > 0.5f)
		{
			if (Mathf.Abs(moveAxes.x) > Mathf.Abs(moveAxes.y)) {
				MAUMessaging.Send(GameEvent.GamepadButtonPressed, moveAxes.x > 0 ? MAUGamePadButton.DPadRight : MAUGamePadButton.DPadLeft);
			}
			else
			{
				MAUMessaging.Send(GameEvent.GamepadButtonPressed, moveAxes.y > 0 ? MAUGamePadButton.DPadUp : MAUGamePadButton.DPadDown);
			}
		}
		else if (moveAxes.magnitude < 0.2f)
		{
			CancelInvoke("RepeatingMove");
		}
	}

    /// <summary>
    /// OnGamePadPluggedIn
    /// </summary>
    private void OnGamePadPluggedIn()
    {
        // Broadcasts the switch to gamepad mode before the plug-in event, then re-arms the console
        // disconnection message.
        MAUMessaging.Send(GameEvent.InputModeChange, MAUInputMode.GamePad);
        MAUMessaging.Send(GameEvent.GamepadPluggedIn);

        if (m_showMessage)
        {
            m_showMessage = false;
        }
    }

    private void OnGamePadUnplugged()
    {
        // On desktop, unplugging falls back to mouse mode. On PS4 and Xbox One it shows the
        // disconnection message once and turns gamepad mode off locally. PSM and other platforms
        // do nothing.
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                MAUMessaging.Send(GameEvent.InputModeChange, MAUInputMode.Mouse);
                MAUMessaging.Send(GameEvent.GamepadUnplugged);
                break;

            case RuntimePlatform.PS4:
            case RuntimePlatform.XboxOne:

                if(!m_showMessage)
                {
                    MAUMessaging.Send(GameEvent.GamepadUnplugged);
                    MAUInfoMsg.ShowGamepadDisconnected("GamepadDisconnected");
                    GamepadEnabled = false;
                    m_showMessage = true;
                }
                break;
            case RuntimePlatform.PSM:
                break;
        }
    }
}
