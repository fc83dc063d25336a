/*
 * Runs the start-screen menu of profile slots. Once the world and the save manager are ready, it
 * plays an intro video and logos, but only the first time. Then it slides the slot buttons in and
 * lets the player focus a slot, confirm it, delete it or quit the game. Gamepad input comes
 * through MAUMessaging listeners, which are swapped between a gamepad set and a mouse-hover set
 * whenever a pad is plugged in or unplugged. Clicks reach the menu through public methods such as
 * SelectSlot and DeleteSlot. The shared flags m_show, m_slotIsFocused and m_MSGisShowing decide
 * which input is honoured, and m_currentProfile holds the highlighted button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Awake publishes a single scene instance through Instance. The static isInitialized outlives any
/// one Initialize run, so the video and logos play only on the first run.
/// </summary>
public class MAUMain : MonoBehaviour
{
    /// <summary>
    /// Horizontal gap, in UI units, that LaunchShow leaves between the edges of neighbouring slot
    /// buttons.
    /// </summary>
    private const int SPACING_BETWEEN_SLOTS = 80;

    private static MAUMain instance;

    /// <summary>
    /// Builds a new list on every read. It holds every slot whose save is loaded, in m_buttonSlots
    /// order. If fewer than four are loaded, it then appends the first unloaded slot. Example:
    /// slots A to E with only B and D loaded gives [B, D, A]. With four or more loaded, no empty
    /// slot is added. Callers that index [0] need m_buttonSlots to hold at least one slot.
    /// </summary>
    private List<MAUProfileButton> buttonsToShow
    {
        get
        {
            #region Check enabled buttons
            List<MAUProfileButton> buttons = new List<MAUProfileButton>();
            for (int i = 0; i < m_buttonSlots.Count; i++)
            {
                if (m_buttonSlots[i].isSlotLoaded)
                    buttons.Add(m_buttonSlots[i]);
            }
            // With this threshold, at most one empty slot is ever added, and only while fewer than
            // four slots are loaded.
            if (buttons.Count < 4)
            {
                // The break after the first match is what limits the list to one empty slot.
                for (int i = 0; i < m_buttonSlots.Count; i++)
                {
                    if (!buttons.Contains(m_buttonSlots[i]))
                    {
                        buttons.Add(m_buttonSlots[i]);
                        break;
                    }
                }
            }
            #endregion
            return buttons;
        }
    }

	public List<MAUProfileButton> m_buttonSlots = new List<MAUProfileButton>();
	public Text m_warningSaveText1, m_warningSaveText2;
	/// <summary>
	/// Set to true at the end of the first full Initialize. Later runs skip the video and logos and
	/// only replay the choir sound.
	/// </summary>
	public static bool isInitialized;
    public static bool gamepadInputEnabled;
    public Image m_fade;
	public Image m_lorvevikLogo;
	public Image m_melvevioLogo;
	public Image m_stageLogo;
	public Image m_prompt;
	public MAUUISaveHandler m_saveHandler;
	public Transform m_unselectedRoot;
	public Transform m_selectedRoot;
    public AnimationCurve m_animCurve;
    public AnimationCurve m_animIntro;

    public bool m_allowToContinuePrompt;

    public Text m_GamePadText;
    public Image m_GamePad;

    public GameObject humillo;

	/// <summary>
	/// True while the slot buttons are meant to be visible. isShowing and OnFocusChange read it.
	/// </summary>
	private bool m_show;
    private bool m_inputSet;
	/// <summary>
	/// True after the first selection of a slot in FocusSlot. A second SelectSlot call while it is
	/// set confirms the slot. LaunchShow and OnUnFocusedSlot clear it.
	/// </summary>
	private bool m_slotIsFocused;
	/// <summary>
	/// True while the delete, tutorial, corrupted-data or exit dialog is open. While it is set,
	/// OnGamepadButtonPressed ignores every button.
	/// </summary>
	private bool m_MSGisShowing;
	private int m_corruptedDataIndex;
    /// <summary>
    /// Slot number handed to MAUSavedGamesManager. On touch, SelectSlot indexes m_buttonSlots with
    /// this value minus one, so slot 1 maps to element 0.
    /// </summary>
    private int m_selectedSlot;

	/// <summary>
	/// The highlighted or focused button. It becomes null when the mouse hover leaves all slots,
	/// and FocusSlot does nothing in that state.
	/// </summary>
	private MAUProfileButton m_currentProfile;

	/// <summary>
	/// Floating hint texts at the bottom of the screen. CheckGamePadButtons reuses them when they
	/// exist and creates them through MAUFloatingTextManager when they are null.
	/// </summary>
	private MAUFloatingText m_leftButton;
	private MAUFloatingText m_centerButton;
	private MAUFloatingText m_rightButton;
	private MAUFloatingText m_gamerTag;

    public static MAUMain Instance
    {
        get { return instance; }
    }

    public static bool isShowing
    {
        get
        {
            // Requires the instance to exist, its GameObject to be active, and LaunchShow(true) to
            // have set m_show.
            return instance != null && instance.gameObject.activeSelf && instance.m_show;
        }
    }

    public static bool isEnabled
    {
        get
        {
            // Unlike isShowing, this ignores m_show. OnLevelWasLoaded uses it to decide whether a
            // new game should start.
            return instance != null && instance.gameObject.activeSelf;
        }
    }

    public bool SlotIsFocused
    {
        get { return m_slotIsFocused; }
    }

    #region Canvas Root
    public GameObject root;
    public void Start()
    {
        // Looked up by hierarchy path once. The field stays null if no object has that path.
        root = GameObject.Find("Scene/Root");
    }
    #endregion

    public void Awake()
	{
		// The assignment overwrites any earlier instance, so Instance points at the component that
		// woke most recently.
		instance = this;
        // Cached here because ShowButtonExit and HideButtonExit place the exit button by this
        // rect's width.
        rectTransform = GetComponent<RectTransform>();
    }


	/// <summary>
	/// Coroutine that sets up the menu, but only in the scene named "KickStart". In any other scene
	/// it simply deactivates the object. It waits for readiness, hides the cursor and UI buttons,
	/// and runs the intro once. Then it clears the fade and ends in LaunchShow(true), which
	/// registers input and shows the slots.
	/// </summary>
	public IEnumerator Initialize()
	{
        if (SceneManager.GetActiveScene().name == "KickStart")
        {
            Debug.LogError("[MAUMain] Initializing");
            
            // On Xbox One it waits only for MAUWorld. On every other platform it also waits until
            // the save manager reports its slots loaded, because LaunchShow reads slot data right
            // away.
            if (Application.platform == RuntimePlatform.XboxOne)
            {
                Debug.LogError("[MAUMain] Waiting for MAUWorld");
                while(MAUWorld.Instance == null || !MAUWorld.Instance.isInitialized)
                {
                    yield return null;
                }
            }
            else
            {
                while (MAUWorld.Instance == null || !MAUWorld.Instance.isInitialized || MAUSavedGamesManager.Instance == null || !MAUSavedGamesManager.Instance.SlotsAreLoaded)
                {
                    yield return null;
                }
            }
            
            MAUWorld.Instance.UIController.Cursor.Hide();
			MAUWorld.Instance.HideVeil(0.1f, true);
            MAUWorld.Instance.UIController.ControlUIBehaviourEnabled = false;
            // Send events
            MAUMessaging.Send(GameEvent.ShowUIButtons, new object[] { false });
            // The UI buttons stay locked from here on. Only the paths that leave the menu turn
            // ControlUIBehaviourEnabled back on.
            MAUWorld.Instance.UIController.UIButtonsLocked = true;
            MAUMessaging.Send(GameEvent.LevelFullyLoaded);

            // Reset so that the next LaunchShow(true) registers the gamepad or mouse listeners
            // once through OnGamePadPluggedIn or OnGamePadUnplugged.
            m_inputSet = false;
            gameObject.SetActive(true);
            
            if (!isInitialized)
            {
                // The camera is captured before the waits and turned back on after the logos, if
                // one was found.
                Camera mainCamera = Camera.main;

                yield return new WaitForSeconds(0.5f);
         
                gamepadInputEnabled = true;

                // The fade image goes transparent for the video and then opaque again at once, so
                // the logos fade in over a solid background.
                TweenAlphaUI.Begin(m_fade.gameObject, 0.1f, 0.0f);

                yield return StartCoroutine(
                    MAUSL.ShowVideoFullScreen_Coroutine("VX_LorvevikIntro", true)
                );
                TweenAlphaUI.Begin(m_fade.gameObject, 0.0f, 1.0f);

                MAUSL.PlaySound(MAUSoundType.FX, "Choirs", false, 0f);
                yield return new WaitForSeconds(1f);

                // Each ShowLogo call returns only after its logo has faded out again, so the logos
                // play one after another.
                yield return StartCoroutine(ShowLogo(m_melvevioLogo.gameObject));
                yield return StartCoroutine(ShowLogo(m_stageLogo.gameObject));
                if (mainCamera != null)
                    mainCamera.enabled = true;
            }
            else
            {
                MAUSL.PlaySound(MAUSoundType.FX, "Choirs", false, 0f);
            }
            // The fade stops catching clicks so the slot buttons can be pressed. OnFocusedSlot
            // turns this back on once a slot is focused.
            m_fade.raycastTarget = false;

            TweenAlphaUI.Begin(m_fade.gameObject, 0.1f, 0.0f);
            MAUWorld.Instance.Veil.Fade(Color.clear, 1f);

            yield return new WaitForSeconds(1f);


            yield return StartCoroutine(LaunchShow(true, false));

            // Set only after the buttons have finished sliding in, so an interrupted first run
            // would replay the intro.
            isInitialized = true;
        }
		else
			gameObject.SetActive(false);
	}

    /// <summary>
    /// Ignored while an info dialog is open. The first call focuses m_currentProfile. A call while
    /// a slot is focused confirms the slot number passed in, which may differ from the highlighted
    /// button.
    /// </summary>
    public void SelectSlot(int slot)
    {
        if(!MAUDialogCanvasInfo.isShowingInfoDialog)
        {
            m_selectedSlot = slot;

            // Touch device doesn't have multiple selection
            if(MAUWorld.Instance.InputMode == MAUInputMode.Touch)
            {
                // Touch has no hover step, so the button is taken from the slot number. Example:
                // slot 2 becomes m_buttonSlots[1].
                m_currentProfile = m_buttonSlots[m_selectedSlot - 1];
            }

		    if(m_slotIsFocused)
		    {
                StartCoroutine(ConfirmSlot(slot));
            }
		    else
		    {
                FocusSlot();
		    }
        }
    }

    /// <summary>
    /// Only records the slot number. The confirmation dims and acts on m_currentProfile, so that
    /// must already be the button for this slot.
    /// </summary>
    public void DeleteSlot(int slot)
    {
        m_selectedSlot = slot;
        ShowDeleteMSG();
    }

    public void DeleteOk()
    {
        StartCoroutine(OnDelete());
    }

    /// <summary>
    /// Undoes ShowDeleteMSG_Coroutine. It brightens the profile again and either hides its delete
    /// control when a gamepad is active or shows it otherwise. Then it restores the hints and
    /// reopens gamepad input.
    /// </summary>
    public void DeleteCancel()
    {
        m_currentProfile.FadeIn(0.2f);

        if(MAUGamePad.Instance.GamepadEnabled)
            m_currentProfile.HideDelete(false);
        else
            m_currentProfile.ShowDelete(true);

        CheckGamePadButtons();
        m_MSGisShowing = false;
    }

    /// <summary>
    /// A click on the fade image behind a focused slot unfocuses it. This only works while the fade
    /// is a raycast target, from OnFocusedSlot until OnUnFocusedSlot.
    /// </summary>
    public void OnFadeRaycastHit()
    {
        if (isShowing && !MAUDialogCanvasInfo.isShowingInfoDialog)
        {
            UnfocusSlot();

            if(MAUWorld.Instance.InputMode == MAUInputMode.Mouse)
            {
                MAUWorld.Instance.UIController.Cursor.ClickCursorClose();
            }
        }
    }

    /// <summary>
    /// Fills two texts. The first comes from the "SaveWarning1" row and the second from a row for
    /// the platform. Mobile, Linux, PSM and any other platform leave the second text empty. Both
    /// texts fade in and stay up to about 8 seconds or until any key is pressed. Then they fade
    /// out, followed by one more second of waiting.
    /// </summary>
    private IEnumerator ShowSaveWarning()
	{
		m_saveHandler.Play();

        // Rows are looked up by message name and then by the input mode's enum name, so every mode
        // needs an entry under each key used here.
        MAUScriptRow row1 = MAUInfoMsg.infoMsgRows["SaveWarning1"][MAUWorld.Instance.InputMode.ToString()];
        m_warningSaveText1.text = row1.GetTranslatedText(string.Empty);

        MAUScriptRow row2 = null;
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            {
                row2 = MAUInfoMsg.infoMsgRows["SaveWarning2_Mac"][MAUWorld.Instance.InputMode.ToString()];
                break;
            }
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:
            {
                row2 = MAUInfoMsg.infoMsgRows["SaveWarning2_PC"][MAUWorld.Instance.InputMode.ToString()];
                break;
            }
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
            {
                break;
            }
            case RuntimePlatform.LinuxPlayer:
            {
                break;
            }
            case RuntimePlatform.PS4:
            {
                row2 = MAUInfoMsg.infoMsgRows["SaveWarning2_PS4"][MAUWorld.Instance.InputMode.ToString()];
                break;
            }
            case RuntimePlatform.XboxOne:
            {
                row2 = MAUInfoMsg.infoMsgRows["SaveWarning2_Xbox"][MAUWorld.Instance.InputMode.ToString()];
                break;
            }
            case RuntimePlatform.PSM:
            {
                break;
            }
            default:
            {
                break;
            }
        }

        // A null row, as on platforms without a second message, gives an empty string rather than
        // a lookup.
        m_warningSaveText2.text = row2 != null ? row2.GetTranslatedText(string.Empty) : string.Empty;

        m_warningSaveText1.font = MAUWorld.Instance.UIController.GetLanguageFont();
        m_warningSaveText1.fontSize = MAUWorld.Instance.UIController.GetLanguageFontSizeSmall();

        m_warningSaveText2.font = MAUWorld.Instance.UIController.GetLanguageFont();
        m_warningSaveText2.fontSize = MAUWorld.Instance.UIController.GetLanguageFontSizeSmall();

        var tween = TweenAlphaUIText.Begin(m_warningSaveText1.gameObject, 1.5f, 1);
        TweenAlphaUIText.Begin(m_warningSaveText2.gameObject, 1.5f, 1);

		// A key press can skip only after the first text passes half alpha. Only that text's tween
		// is watched, because the second one started at the same moment with the same length.
		while(tween.value <0.5f)
		{
			yield return null;
		}

		float counter = 0;
		// counter adds up scaled frame time, so the hold lasts about 8 seconds. At 60 fps that is
		// about 480 frames.
		while (counter <= 8)
		{
            if (Input.anyKeyDown)
                break;
			counter += Time.deltaTime;
			yield return null;
		}

		m_saveHandler.Stop();
		tween = TweenAlphaUIText.Begin(m_warningSaveText1.gameObject, 1f, 0);
		TweenAlphaUIText.Begin(m_warningSaveText2.gameObject, 1f, 0);

		while(tween.enabled)  //  Wait until the tween is done 
			yield return null;

		// This trailing second runs even when the warning was skipped early.
		yield return new WaitForSeconds(1f);
	}

    /// <summary>
    /// Same pattern as ShowSaveWarning for the "BestWithPad" text together with the pad image.
    /// OnTutorialTipEnd calls it only when the input mode is not GamePad.
    /// </summary>
    private IEnumerator ShowGamepadTip()
    {
        // Write tip to use gamepad
        MAUScriptRow row1 = MAUInfoMsg.infoMsgRows["BestWithPad"][MAUWorld.Instance.InputMode.ToString()];

        m_GamePadText.text = row1.GetTranslatedText(string.Empty);

        m_GamePadText.font = MAUWorld.Instance.UIController.GetLanguageFont();
        m_GamePadText.fontSize = MAUWorld.Instance.UIController.GetLanguageFontSizeSmall();
        
        var tweenText = TweenAlphaUIText.Begin(m_GamePadText.gameObject, 1.5f, 1);
        TweenAlphaUI.Begin(m_GamePad.gameObject, 1.5f, 1);

        while(tweenText.value <0.5f)
		{
			yield return null;
		}

		float counter = 0;
		while (counter <= 8)
		{
			if(Input.anyKeyDown)
				break;
			counter += Time.deltaTime;
			yield return null;
		}

		tweenText = TweenAlphaUIText.Begin(m_GamePadText.gameObject, 1f, 0);
        TweenAlphaUI.Begin(m_GamePad.gameObject, 1f, 0);

		while(tweenText.enabled)  //  Wait until the tween is done 
			yield return null;

		yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Fades the logo in over 1.5 seconds. From half alpha it holds up to 4 seconds, or less if any
    /// key is pressed. Then it fades out over 1 second and returns only when that tween has
    /// disabled itself.
    /// </summary>
    private IEnumerator ShowLogo(GameObject logo)
	{
		var ta = TweenAlphaUI.Begin(logo,1.5f,1);
		while (ta.value < 0.5f)
		{
			yield return null;
		}
        
        float counter = 0;
        while (counter <= 4)
        {
            if (Input.anyKeyDown)
                break;
            counter += Time.deltaTime;
            yield return null;
        }

        ta = TweenAlphaUI.Begin(logo, 1.0f, 0);
		while (ta.enabled)
			yield return null;
	}

	/// <summary>
	/// When value is true, it resets the slot buttons and slides them in from the right, and on the
	/// first show it registers input. When value is false, it shrinks the buttons, parks them
	/// off-screen and reparents them. hideFinish also removes every input listener, for the paths
	/// that leave the menu.
	/// </summary>
	private IEnumerator LaunchShow(bool value, bool hideFinish = false)
	{
        m_slotIsFocused = false;
        m_show = value;
        
        // A pending corrupted slot takes over. The corrupted-data dialog opens and the marker is
        // reset to -1 so it is handled once. The coroutine then stops before any layout, with
        // m_show already updated.
        if ( MAUSavedGamesManager.Instance.m_corruptedSlot >= 0 )
        {
            m_selectedSlot = MAUSavedGamesManager.Instance.m_corruptedSlot;
            ShowCorruptedMSG();
            MAUSavedGamesManager.Instance.m_corruptedSlot = -1;
            yield break;
        }
        
        // Every button is laid out with the normal width of the first visible button.
        float sizeX = buttonsToShow[0].m_buttonNormal.x;

        if (value)
		{
            MAUSL.LockInputAndHideCursor();

            foreach (var button in m_buttonSlots)
			{
				button.Reset();
            }

            // Distance from the first button's centre to the last one's. Example: width 300 with
            // three buttons gives (80 + 300) * 2 = 760, so the centres land at x = -380, 0 and
            // 380.
            float totalSize = (SPACING_BETWEEN_SLOTS + sizeX) * (buttonsToShow.Count - 1);

            int i = 0;
            float delay = 0.5f;
            foreach (var button in buttonsToShow)
			{
				var go =  button.gameObject;

				button.SetEnable();

				// Each button starts far to the right at x 2000 and tweens to its slot. The tween
				// time grows by 0.35 seconds per button (0.5, 0.85, 1.2 and so on), so the buttons
				// arrive one after another.
				go.transform.localPosition = new Vector3(2000, MAUResolutionManager.HalfExtraBottomSpace);
				float x = -totalSize / 2 + i * (sizeX + SPACING_BETWEEN_SLOTS);
                Vector3 position = new Vector3(x, MAUResolutionManager.HalfExtraBottomSpace);
                var tween = TweenPositionUI.Begin(go, delay, position);
                delay += 0.35f;
                tween.animationCurve = m_animIntro;
                i += 1;
				
			}
		}
		else
		{
            // The hide path first clears the exit button, veil, dimming and hints. Then it scales
            // each button and its label to zero over 0.15 seconds.
            HideButtonExit();

			MAUWorld.Instance.HideVeil(0.2f,false);

            for(int i =0; i<m_buttonSlots.Count;i++)
            {
                m_buttonSlots[i].FadeIn(0.2f);
            }

            HideGamePadButtons(false);

            foreach (var button in m_buttonSlots)
            {
                button.HideDelete(false);
                var go = button.gameObject;

                TweenAlphaUIText.Begin(button.m_text.gameObject, 0.02f, 0);
                TweenScale.Begin(button.m_text.gameObject, 0.15f, Vector3.zero);
                TweenScale.Begin(go, 0.15f, new Vector3(0, 0), true, m_animCurve);
			}
        }


		if (value)
		{
			// Waits on the first button's position tween, which has the shortest time. The later
			// buttons may still be moving when the coroutine goes on.
			TweenPosition position = buttonsToShow[0].GetComponent<TweenPosition>();
			while (position.enabled)
                yield return null;

            // Input listeners are registered only once per Initialize. The choice depends on
            // whether a gamepad is enabled right now, and later plug events switch the set.
            if (!m_inputSet)
            {
                m_inputSet = true;
                if (MAUGamePad.Instance.GamepadEnabled)
                {
                    OnGamePadPluggedIn(GameEvent.GamepadPluggedIn, null);
                }
                else
                {
                    OnGamePadUnplugged(GameEvent.GamepadPluggedIn, null);
                }
            }

            yield return new WaitForSeconds(1f);

            ShowButtonExit();

            if (MAUWorld.Instance.InputMode == MAUInputMode.Mouse)
            {
                MAUWorld.Instance.UIController.Cursor.HideCursorClose();
                MAUMessaging.Send(GameEvent.UIFocusChange, null);
            }
            m_fade.raycastTarget = false;

            // Input was locked at the start of the show path and stays locked until the buttons
            // are in place and the hints are set.
            MAUSL.UnlockInputAndShowCursor();
		}
		else
		{
			// Slightly longer than the 0.15-second scale tweens, so the buttons move off-screen
			// only after they have shrunk.
			yield return new WaitForSeconds(0.16f);
            foreach (var button in m_buttonSlots)
            {
                var go = button.gameObject;
                // Put all buttons outside again
                go.transform.localPosition = new Vector3(2000, 0);

            }
            HideGamePadButtons(true);
            

            if (m_slotIsFocused)
		    {
				UnfocusSlot(true);
                yield return new WaitForSeconds(0.5f);
			}

			// Returns every button, including a focused one, to the unselected root so none stays
			// drawn above the others.
			foreach (var button in m_buttonSlots)
            {
				button.transform.SetParent(m_unselectedRoot);
			}

			if(hideFinish)
			{
				MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
				MAUMessaging.RemoveListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
                MAUMessaging.RemoveListener(GameEvent.UIFocusChange, OnFocusChange);
                MAUMessaging.RemoveListener(GameEvent.GamepadUnplugged, OnGamePadUnplugged);
                MAUMessaging.RemoveListener(GameEvent.GamepadPluggedIn, OnGamePadPluggedIn);
            }
		}
	}


	/// <summary>
	/// Starts a fresh game. It resets the world, progress, inventory, hotspots and incidents, gives
	/// control to player 1, and waits for the progress incidents to reset. Then it announces
	/// LoadedGame, opens the first scene and deactivates the menu. OnLevelWasLoaded triggers it
	/// once the "Loading" scene is active.
	/// </summary>
	private IEnumerator LoadNewGameCoroutine()
	{
		Debug.Log ("[MAUMain] New game");

		MAUWorld.Instance.ResetAll();

		MAUProgress.Instance.CurrentProgress = 0;
		MAUInventoryManager.Instance.Clear ();

		MAUHotspotManager.Instance.ResetAll();
		MAUWorld.Instance.RemoveAllIncidents ();

		MAUWorld.Instance.CurrentPlayerControl = 1;

		yield return StartCoroutine(MAUProgress.Instance.ResetAllProgressIncidents());

		Debug.Log ("[MAUMain] Loaded succesfully!");

		// Send basic load events
		MAUMessaging.Send(GameEvent.LoadedGame);

		// Change scene
		MAUWorld.Instance.OpenScene("A01_Cell|1");

		// Disable main
		gameObject.SetActive(false);

	}


	/// <summary>
	/// Input stays locked across the delete and the whole menu reload. The dialog flag is cleared
	/// only once the reloaded buttons are shown.
	/// </summary>
	private IEnumerator OnDelete()
	{
        MAUSL.LockInputAndHideCursor();
        MAUSavedGamesManager.Instance.DeleteSlot(m_selectedSlot);

		yield return new WaitForSeconds(0.1f);

        yield return StartCoroutine(ReloadingAccount());

		m_MSGisShowing = false;
        MAUSL.UnlockInputAndShowCursor();
    }

	/// <summary>
	/// Runs after either tutorial answer. It hides the menu, fades to black and fades out the choir
	/// sound over 2.2 seconds. Then it shows the save warning and, outside GamePad mode, the
	/// gamepad tip. Opening "Loading|0" leads OnLevelWasLoaded to start LoadNewGameCoroutine while
	/// this object is still active.
	/// </summary>
	private IEnumerator OnTutorialTipEnd()
	{
		MAUSL.LockInputAndHideCursor();
		yield return new WaitForSeconds(0.3f);
        yield return StartCoroutine(LaunchShow(false,false));

		TweenAlphaUI.Begin(m_fade.gameObject, 0.2f, 0.0f);
		MAUWorld.Instance.Veil.Fade(Color.black, 0.5f);
		yield return new WaitForSeconds(0.5f);
        MAUSL.FadeSound(MAUSoundType.FX, "Choirs", 0.0f, 2.2f);
		yield return StartCoroutine(ShowSaveWarning());

		if( MAUWorld.Instance.InputMode != MAUInputMode.GamePad )
		{
            yield return StartCoroutine(ShowGamepadTip());
        }

		MAUWorld.Instance.OpenScene("Loading|0");
		MAUWorld.Instance.UIController.ControlUIBehaviourEnabled = true;
	}


	/// <summary>
	/// Records whether the slot has data before selecting it. A slot with data hides the menu,
	/// fades to black, loads its autosave and turns the menu off. An empty slot hides the menu and
	/// asks the tutorial question, which leads to a new game through OnTutorialTipEnd.
	/// </summary>
	private IEnumerator ConfirmSlot(int slot)
	{
		bool exist = MAUSavedGamesManager.Instance.GetSlot(slot) != null;
		MAUSavedGamesManager.Instance.SelectSaveSlot(slot);

		if(exist)
		{
            MAUSL.LockInputAndHideCursor();
            yield return new WaitForSeconds(0.3f);
			yield return StartCoroutine(LaunchShow(false,true));
			MAUWorld.Instance.Veil.Fade(Color.black,0.5f);
			yield return new WaitForSeconds(0.5f);
			MAUSavedGamesManager.Instance.LoadAutoSaveGame();
            gameObject.SetActive(false);
            MAUWorld.Instance.UIController.ControlUIBehaviourEnabled = true;
		}
		else
		{
			yield return StartCoroutine(LaunchShow(false,true));
			ShowTutorialMSG();
		}
	}

    /// <summary>
    /// Does nothing before the first Initialize has finished. Otherwise it hides the menu, reloads
    /// the slots from the save manager and shows them again. In GamePad mode it then highlights the
    /// first visible button, because the rebuilt list may have changed.
    /// </summary>
    private IEnumerator ReloadingAccount()
    {
		// This is when we pick another account slot
        if (isInitialized)
        {
            yield return StartCoroutine(LaunchShow(false, false));
			yield return new WaitForSeconds(0.2f);

            yield return StartCoroutine(MAUSavedGamesManager.Instance.LoadSlots());

            yield return StartCoroutine(LaunchShow(true, false));
			if(MAUWorld.Instance.InputMode == MAUInputMode.GamePad && !m_slotIsFocused)
			{
				m_currentProfile = buttonsToShow[0];
				m_currentProfile.SetHover(true);
			}
			CheckGamePadButtons();
			Debug.LogError(">>>> m_MSGisShowing="+m_MSGisShowing + " LockInput="+MAUWorld.Instance.LockInput);
        }
    }

	private void ShowDeleteMSG()
	{
		StartCoroutine(ShowDeleteMSG_Coroutine());
	}

	/// <summary>
	/// Dims the current profile and hides its delete control. For mouse or touch, input is locked
	/// for 0.4 seconds before the YES_NO dialog opens. The dialog routes to DeleteOk or
	/// DeleteCancel, and m_MSGisShowing then blocks gamepad actions until one of them runs.
	/// </summary>
	private IEnumerator ShowDeleteMSG_Coroutine()
	{
		MAUMessaging.Send(GameEvent.UIFocusChange, null);
		m_currentProfile.FadeOut(0.2f);
        m_currentProfile.HideDelete(true);

		if (MAUWorld.Instance.InputMode != MAUInputMode.GamePad)
		{
			MAUWorld.Instance.UIController.Cursor.HideCursorClose();
		
			MAUSL.LockInputAndHideCursor();

			yield return new WaitForSeconds(0.4f);

			MAUSL.UnlockInputAndShowCursor();

			yield return null;
		}

		MAUInfoMsg.ShowMessage("Delete",
			MAUDialogCanvasInfo.InfoType.YES_NO,
			DeleteOk,
			DeleteCancel);
		 
		HideGamePadButtons();
		m_MSGisShowing = true;
	}

    /// <summary>
    /// Only locks input and hides the cursor. The unlock comes later from
    /// MAUSL.UnlockInputAndShowCursor, for example in ShowDeleteMSG_Coroutine for non-gamepad
    /// input.
    /// </summary>
    public void OnDeleteButtonClickLockInput()
    {
        MAUSL.LockInputAndHideCursor();
    }

    /// <summary>
    /// Dims the fade to 0.3 alpha behind the dialog. Both answers store the choice in the current
    /// slot's settings and then continue into OnTutorialTipEnd.
    /// </summary>
    private void ShowTutorialMSG()
	{
		m_MSGisShowing = true;
		TweenAlphaUI.Begin(m_fade.gameObject, 0.4f, 0.3f);

		MAUInfoMsg.ShowMessage("Activate",
			MAUDialogCanvasInfo.InfoType.YES_NO,
			OnTutorialYes,
			OnTutorialNo);
	}

    /// <summary>
    /// Unlocks input first so the dialog can be answered. It is a NORMAL dialog with only an OK
    /// callback, and the slot number is passed along to it.
    /// </summary>
    private void ShowCorruptedMSG()
    {
        MAUSL.UnlockInputAndShowCursor();
        m_MSGisShowing = true;

        MAUInfoMsg.ShowMessage("Corrupted",
            MAUDialogCanvasInfo.InfoType.NORMAL,
            OnCorruptedYes,
            null,
            m_selectedSlot);
    }

	/// <summary>
	/// Acknowledging the corrupted-data message deletes that slot through OnDelete, which then
	/// reloads the menu.
	/// </summary>
	private void OnCorruptedYes()
	{
		m_MSGisShowing = false;

		StartCoroutine(OnDelete());
	}
	
	private void OnTutorialYes()
	{
		m_MSGisShowing = false;
		MAUInfoMsg.TutorialEnabled = true;

		// Save activated Tutorial
		MAUSavedGamesManager.Instance.currentSlot.UserSettings.tutorialEnabled = MAUInfoMsg.TutorialEnabled;

		StartCoroutine(OnTutorialTipEnd());
	}

	private void OnTutorialNo()
	{
		m_MSGisShowing = false;
		MAUInfoMsg.TutorialEnabled = false;

		// Save deactivated Tutorial
		MAUSavedGamesManager.Instance.currentSlot.UserSettings.tutorialEnabled = MAUInfoMsg.TutorialEnabled;

		StartCoroutine(OnTutorialTipEnd());
	}

	/// <summary>
	/// Does nothing when no profile is highlighted, for example after the mouse has left every
	/// slot. Otherwise it raises the profile to the selected root, shows the veil, dims the other
	/// slots and hides the hints. OnFocusedSlot and OnUnFocusedSlot set the fade raycast and the
	/// hints afterwards.
	/// </summary>
	private void FocusSlot()
	{
		// Set parent in order to show de button above the rest
		
		if(m_currentProfile == null)
		{
			return;
		}

		m_slotIsFocused = true;

		m_currentProfile.transform.SetParent(m_selectedRoot);

		// Scale a little the button
		m_currentProfile.SetFocus(true);

		MAUWorld.Instance.ShowVeil(0.2f);

		// Make the rest of buttons a little bit gray, but not the overed button
		for (int i = 0; i < m_buttonSlots.Count; i++)
		{
			if(m_buttonSlots[i] != m_currentProfile)
			{
				m_buttonSlots[i].FadeOut(0.2f);
			}
		}
        
        HideGamePadButtons();
	}

	/// <summary>
	/// Leaves m_slotIsFocused unchanged. That flag is cleared by OnUnFocusedSlot or LaunchShow.
	/// m_currentProfile must not be null here.
	/// </summary>
	private void UnfocusSlot(bool close=false)
	{
        // unset parent and return button to root
        m_currentProfile.SetFocus(false, close);
		
		MAUWorld.Instance.HideVeil(0.2f,false);

		// Gray back this buttons
		for(int i =0; i<m_buttonSlots.Count;i++)
		{
            m_buttonSlots[i].FadeIn(0.2f);
        }

        HideGamePadButtons();
    }

    /// <summary>
    /// Turns the fade into a click catcher so OnFadeRaycastHit can unfocus the slot. It also shows
    /// the focused-slot hints and hides the exit button.
    /// </summary>
    public void OnFocusedSlot()
    {
        m_fade.raycastTarget = true;
        CheckGamePadButtons();
        HideButtonExit();
    }

    public void OnUnFocusedSlot()
    {
        m_fade.raycastTarget = false;
        m_slotIsFocused = false;

        // Guarded because hover tracking may already have cleared the profile.
        if(m_currentProfile!=null)
            m_currentProfile.transform.SetParent(m_unselectedRoot);
        
        MAUWorld.Instance.UIController.Cursor.HideCursorClose();

        CheckGamePadButtons();
        ShowButtonExit();
    }
    
    /// <summary>
    /// Unity calls this after each scene load. It acts only while the menu object is active, and
    /// starts a new game only in the scene named "Loading".
    /// </summary>
    void OnLevelWasLoaded(int _iLevel)
    {
        if (!isEnabled)
            return;

        // Continue new game
        if (SceneManager.GetActiveScene().name.Equals("Loading"))
            StartCoroutine(LoadNewGameCoroutine());
    }

    /// <summary>
    /// Moves the highlight by v and wraps at both ends. v = 0 always selects the first visible
    /// button. Example: with 3 buttons and the highlight at index 2, v = 1 gives 3, which is not
    /// less than 3, so the highlight goes to 0. At index 0, v = -1 goes to 2. When the current
    /// profile is not in the list, IndexOf gives -1, so v = 1 reaches 0 and v = -1 wraps to the
    /// last button.
    /// </summary>
    private void OverElement(int v)
    {
        var buttons = buttonsToShow;
        int id = 0;
        if (v != 0)
            id = buttons.IndexOf(m_currentProfile);
        

        if (id + v >= buttons.Count)
        {
            id = 0;
        }
        else if (id + v < 0)
        {
            id = buttons.Count - 1;
        }
        else
            id += v;

		if(m_currentProfile!=null)
			m_currentProfile.SetHover(false);
		m_currentProfile = buttons[id];
        m_currentProfile.SetHover(true);
    }

    #region Input
    /// <summary>
    /// Returns true early when input is locked or the parameters are not exactly one value, and
    /// returns false otherwise. Left and right move the highlight only while no slot is focused.
    /// </summary>
    bool OnGamepadButtonPressed(GameEvent gameEvent, object[] param)
    {
        if (MAUWorld.Instance.LockInput)
            return true;

        if (param.Length != 1)
            return true;
        // The button comes through as a boxed int and is cast to the enum.
        MAUGamePadButton button = (MAUGamePadButton)((int)param[0]);

        // Don't allow any input when some message is showing
        if (!m_MSGisShowing)
        {
            switch (button)
            {
                case MAUGamePadButton.DPadRight:
                    if(!m_slotIsFocused)
                        OverElement(1);
                    break;
                case MAUGamePadButton.DPadLeft:
                    if(!m_slotIsFocused)
                        OverElement(-1);
                    break;
                case MAUGamePadButton.Accept:
					// Invokes the highlighted button's onClick, so the gamepad goes through the
					// same handlers as a mouse click.
					m_currentProfile.GetComponent<Button>().onClick.Invoke();
                    break;
                case MAUGamePadButton.ViewCharacter:
                    // Delete is offered only for a focused slot that holds loaded data.
                    if (m_slotIsFocused != false && m_currentProfile.isSlotLoaded)
                    {
                        ShowDeleteMSG();
                    }
                    break;
                // Cancel unfocuses a focused slot. Otherwise it opens the exit dialog.
                case MAUGamePadButton.Cancel:
                    if (m_slotIsFocused)
                    {
                        UnfocusSlot(false);
                    }
                    else if(!m_MSGisShowing && !MAUWorld.Instance.LockInput)
                    {
                        OnShowExitDialog();
                    }
                    break;
            }
        }

        return false;
    }

    bool OnGamepadButtonReleased(GameEvent gameEvent, object[] param)
    {
        if (MAUWorld.Instance.LockInput)
            return true;

        if (param.Length != 1)
            return true;
        MAUGamePadButton button = (MAUGamePadButton)((int)param[0]);

        return false;
    }

    /// <summary>
    /// Hover tracking for mouse input only. It returns at once while input is locked, the menu is
    /// hidden or a dialog is open. parameters[0] is the hovered GameObject. A null or empty array
    /// means nothing is hovered, which clears the highlight. While a slot is focused, the close
    /// cursor appears only when nothing is hovered and no message is open.
    /// </summary>
    bool OnFocusChange(GameEvent gameEvent, object[] parameters)
    {
		if(MAUWorld.Instance.LockInput || !m_show || MAUWorld.Instance.InputMode != MAUInputMode.Mouse || MAUDialogCanvasInfo.isShowingInfoDialog)
        {
            return false;
        }

		if(!m_slotIsFocused)
		{
			// Check Hover
			if(parameters != null && parameters.Length>0)
			{
				var go =  (GameObject)parameters[0];
				// Objects without a MAUProfileButton, or buttons outside m_buttonSlots, leave the
				// highlight as it is.
				var slot = go.GetComponent<MAUProfileButton>();
				if(slot!=null && m_buttonSlots.Contains(slot))
				{
					if(m_currentProfile != null)
					{
						m_currentProfile.SetHover(false);
						m_currentProfile = null;
					}
					
					m_currentProfile = go.GetComponent<MAUProfileButton>();
					m_currentProfile.SetHover(true);
				}
				
			}
			else
			{
				if(m_currentProfile != null)
				{
					m_currentProfile.SetHover(false);
					m_currentProfile = null;
				}
			}
				
		}
		else
		{
			if(m_currentProfile!= null)
			{
                if (parameters == null && !m_MSGisShowing)
                {
                    MAUWorld.Instance.UIController.Cursor.ShowCursorClose();
                }
                else
                {
                    MAUWorld.Instance.UIController.Cursor.HideCursorClose();
                }
            }
		}

        return false;
	}

    /// <summary>
    /// Keeps x at the canvas width and tweens y to 0. In GamePad mode it hides the button instead.
    /// HideButtonExit uses the same x with y 96.
    /// </summary>
    public void ShowButtonExit()
    {
        if (MAUWorld.Instance.InputMode != MAUInputMode.GamePad)
        {
            Vector3 toPos = new Vector3(rectTransform.GetWidth(), 0, 0);
            TweenPositionUI.Begin(buttonExitGame, 0.5f, toPos);
        }
        else
        {
            HideButtonExit();
        }
    }

    public void HideButtonExit()
    {
        Vector3 toPos = new Vector3(rectTransform.GetWidth(), 96, 0);
        TweenPositionUI.Begin(buttonExitGame, 0.5f, toPos);
    }

    /// <summary>
    /// Hides the hints and the exit button, sets the dialog flag, dims the fade to 0.3 alpha and
    /// greys every slot before asking YES_NO.
    /// </summary>
    public void OnShowExitDialog()
    {
        HideGamePadButtons();
        HideButtonExit();
        m_MSGisShowing = true;
        TweenAlphaUI.Begin(m_fade.gameObject, 0.4f, 0.3f);

		for(int i =0; i<m_buttonSlots.Count;i++)
		{
			m_buttonSlots[i].FadeOut(0.2f);
		}
        MAUInfoMsg.ShowMessage("ExitGame",
            MAUDialogCanvasInfo.InfoType.YES_NO,
            OnExitGameYes,
            OnExitGameNo);
    }

    void OnExitGameYes()
	{
        StartCoroutine(ExitGameCorroutine());
    }

    /// <summary>
    /// Reverses OnShowExitDialog: clears the fade, brightens the slots, brings back the exit button
    /// and the hints, and reopens input.
    /// </summary>
    void OnExitGameNo()
    {
        TweenAlphaUI.Begin(m_fade.gameObject, 0.2f, 0.0f);
		for(int i =0; i<m_buttonSlots.Count;i++)
		{
			m_buttonSlots[i].FadeIn(0.2f);
		}

		ShowButtonExit();
		CheckGamePadButtons();
        m_MSGisShowing = false;
    }
    
    /// <summary>
    /// Locks input and hides every floating text. It fades the veil and the fade image to black and
    /// calls Application.Quit only after the fade tween ends. In the Unity editor, Quit has no
    /// effect.
    /// </summary>
    IEnumerator ExitGameCorroutine()
    {
		MAUSL.LockInputAndHideCursor();

        // Stop all FloatingText
        MAUFloatingTextManager.Instance.HideAll(0.05f);

        MAUWorld.Instance.Veil.Fade(Color.black, 0.4f);
        TweenAlphaUI tween = TweenAlphaUI.Begin(m_fade.gameObject, 0.4f, 1f);
        while (tween.enabled)
            yield return null;

        Application.Quit();
    }

    /// <summary>
    /// Each listener is removed before it is added, so repeated plug events never register a
    /// handler twice. This switches to gamepad handlers at Highest priority, drops mouse hover
    /// tracking and highlights the first visible button. The plugged-in listener itself is left as
    /// it is.
    /// </summary>
    bool OnGamePadPluggedIn(GameEvent gameEvent, object[] parameters)
    {
        MAUMessaging.RemoveListener(GameEvent.GamepadUnplugged, OnGamePadUnplugged);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
        MAUMessaging.RemoveListener(GameEvent.UIFocusChange, OnFocusChange);

        MAUMessaging.AddListener(GameEvent.GamepadUnplugged, OnGamePadUnplugged, MAUMessaging.Priority.Highest, false);
        MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed, MAUMessaging.Priority.Highest, false);
        MAUMessaging.AddListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased, MAUMessaging.Priority.Highest, false);

		OverElement(0);

		CheckGamePadButtons();
		HideButtonExit();

        return false;
    }

    /// <summary>
    /// Mirrors OnGamePadPluggedIn. It drops the gamepad handlers and listens for plug-in and mouse
    /// hover again. It also destroys the hint texts and shows the exit button.
    /// </summary>
    bool OnGamePadUnplugged(GameEvent gameEvent, object[] parameters)
    {
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
        MAUMessaging.RemoveListener(GameEvent.GamepadPluggedIn, OnGamePadPluggedIn);
        MAUMessaging.RemoveListener(GameEvent.UIFocusChange, OnFocusChange);

        MAUMessaging.AddListener(GameEvent.GamepadPluggedIn, OnGamePadPluggedIn, MAUMessaging.Priority.Highest, false);
		MAUMessaging.AddListener(GameEvent.UIFocusChange, OnFocusChange, false);
		

		HideGamePadButtons(true);
		ShowButtonExit();

		return false;
    }

	/// <summary>
	/// Does anything only while a gamepad is enabled. Hints sit 50 units below the reference
	/// height. A focused slot with data shows Back, Continue and Delete. A focused empty slot shows
	/// Back, Begin and a greyed Delete. Unfocused, and except on Xbox One and PS4, it shows exit,
	/// Select and Navigation at x = 0, half and full width. Example: width 1920 gives 0, 960 and
	/// 1920. With one visible button, exit and Select move to 33% and 66% (633 and 1267), and the
	/// centre hint is hidden.
	/// </summary>
	private void CheckGamePadButtons()
	{
        if( MAUGamePad.Instance.GamepadEnabled )
        {
			int fY = MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50;

	    	// m_currentProfile must not be null while a slot is focused, because the next check
	    	// reads it.
	    	if( m_slotIsFocused )
		    {
				if(m_currentProfile.isSlotLoaded)
				{
					if(m_leftButton == null)
						m_leftButton = MAUFloatingTextManager.Instance.ShowText(
							MAUWorld.Instance.Script.GetGeneralStringText("Back"),
							0, fY, MAUFloatingText.TextPivot.LeftDown, TextAlignment.Left, 0.5f);
					else
						m_leftButton.ShowText (
							MAUWorld.Instance.Script.GetGeneralStringText("Back"),
							0, fY, MAUFloatingText.TextPivot.LeftDown , TextAlignment.Left, 0.5f);


					if(m_centerButton == null)
						m_centerButton = MAUFloatingTextManager.Instance.ShowText (
							MAUWorld.Instance.Script.GetGeneralStringText("Continue"),
							(int)(MAUResolutionManager.WholeScreenReferenceResolution.x * 0.5f), fY, MAUFloatingText.TextPivot.Center , TextAlignment.Center, 0.5f);
					else
						m_centerButton.ShowText (
							MAUWorld.Instance.Script.GetGeneralStringText("Continue"),
							(int)(MAUResolutionManager.WholeScreenReferenceResolution.x * 0.5f), fY, MAUFloatingText.TextPivot.Center , TextAlignment.Center, 0.5f);

					if(m_rightButton == null)
						m_rightButton = MAUFloatingTextManager.Instance.ShowText (
                            MAUWorld.Instance.Script.GetGeneralStringText("Delete"),
							(int)MAUResolutionManager.WholeScreenReferenceResolution.x, fY, MAUFloatingText.TextPivot.RightDown , TextAlignment.Right, 0.5f);
					else
						m_rightButton.ShowText (
                            MAUWorld.Instance.Script.GetGeneralStringText("Delete"),
							(int)MAUResolutionManager.WholeScreenReferenceResolution.x, fY, MAUFloatingText.TextPivot.RightDown , TextAlignment.Right, 0.5f);
				}
				else
				{
					if(m_leftButton == null)
						m_leftButton = MAUFloatingTextManager.Instance.ShowText(
							MAUWorld.Instance.Script.GetGeneralStringText("Back"),
							0, fY, MAUFloatingText.TextPivot.LeftDown, TextAlignment.Left, 0.5f);
					else
						m_leftButton.ShowText (
							MAUWorld.Instance.Script.GetGeneralStringText("Back"),
							0, fY, MAUFloatingText.TextPivot.LeftDown , TextAlignment.Left, 0.5f);


					if(m_centerButton == null)
						m_centerButton = MAUFloatingTextManager.Instance.ShowText (
							MAUWorld.Instance.Script.GetGeneralStringText("Begin"),
							(int)(MAUResolutionManager.WholeScreenReferenceResolution.x * 0.5f), fY, MAUFloatingText.TextPivot.Center , TextAlignment.Center, 0.5f);
					else
						m_centerButton.ShowText (
							MAUWorld.Instance.Script.GetGeneralStringText("Begin"),
							(int)(MAUResolutionManager.WholeScreenReferenceResolution.x * 0.5f), fY, MAUFloatingText.TextPivot.Center , TextAlignment.Center, 0.5f);

					if(m_rightButton == null)
						m_rightButton = MAUFloatingTextManager.Instance.ShowText (
                            MAUWorld.Instance.Script.GetGeneralStringText("Delete"), Color.white*0.5f,
							(int)MAUResolutionManager.WholeScreenReferenceResolution.x, fY, MAUFloatingText.TextPivot.RightDown , TextAlignment.Right, 0.5f);
					else
						m_rightButton.ShowText (
                            MAUWorld.Instance.Script.GetGeneralStringText("Delete"), Color.white * 0.5f,
							(int)MAUResolutionManager.WholeScreenReferenceResolution.x, fY, MAUFloatingText.TextPivot.RightDown , TextAlignment.Right, 0.5f);
				}
					
			}
		    else
		    {
				if (Application.platform != RuntimePlatform.XboxOne && Application.platform != RuntimePlatform.PS4)
				{
					string text = "<ButtonCancel> " + MAUWorld.Instance.Script.GetGeneralStringText("Menu_Main_ExitGame", MAUWorld.Instance.LanguageManager.CurrentLanguage);
					if(buttonsToShow.Count>1)
					{

						if(m_leftButton == null)
							m_leftButton = MAUFloatingTextManager.Instance.ShowText(
								text,
								0, fY, MAUFloatingText.TextPivot.Center, TextAlignment.Center, 0.5f);
						else
							m_leftButton.ShowText (
								text,
								0, fY, MAUFloatingText.TextPivot.Center , TextAlignment.Center, 0.5f);


						if(m_centerButton == null)
							m_centerButton = MAUFloatingTextManager.Instance.ShowText (
                                MAUWorld.Instance.Script.GetGeneralStringText("Select"),
								(int)(MAUResolutionManager.WholeScreenReferenceResolution.x * 0.5f), fY, MAUFloatingText.TextPivot.Center , TextAlignment.Center, 0.5f);
						else
							m_centerButton.ShowText (
                                MAUWorld.Instance.Script.GetGeneralStringText("Select"),
								(int)(MAUResolutionManager.WholeScreenReferenceResolution.x * 0.5f), fY, MAUFloatingText.TextPivot.Center , TextAlignment.Center, 0.5f);

						if(m_rightButton == null)
							m_rightButton = MAUFloatingTextManager.Instance.ShowText (
                                MAUWorld.Instance.Script.GetGeneralStringText("Navigation"),
								(int)MAUResolutionManager.WholeScreenReferenceResolution.x, fY, MAUFloatingText.TextPivot.Center , TextAlignment.Center, 0.5f);
						else
							m_rightButton.ShowText (
                                MAUWorld.Instance.Script.GetGeneralStringText("Navigation"),
								(int)MAUResolutionManager.WholeScreenReferenceResolution.x, fY, MAUFloatingText.TextPivot.Center , TextAlignment.Center, 0.5f);
					}
					else
					{
						if(m_leftButton == null)
                            m_leftButton = MAUFloatingTextManager.Instance.ShowText(
                                text,
                                (int)(MAUResolutionManager.WholeScreenReferenceResolution.x * 0.33f),
                                fY, MAUFloatingText.TextPivot.Center, TextAlignment.Center, 0.5f);
						else
                            m_leftButton.ShowText(
                                text,
                                (int)(MAUResolutionManager.WholeScreenReferenceResolution.x * 0.33f),
                                fY, MAUFloatingText.TextPivot.Center, TextAlignment.Center, 0.5f);

						if(m_centerButton != null)
							m_centerButton.HideText(0.2f,true);

						if(m_rightButton == null)
							m_rightButton = MAUFloatingTextManager.Instance.ShowText (
                                MAUWorld.Instance.Script.GetGeneralStringText("Select"),
								(int)(MAUResolutionManager.WholeScreenReferenceResolution.x * 0.66f), fY, MAUFloatingText.TextPivot.Center , TextAlignment.Center, 0.5f);
						else
							m_rightButton.ShowText (
                                MAUWorld.Instance.Script.GetGeneralStringText("Select"),
								(int)(MAUResolutionManager.WholeScreenReferenceResolution.x * 0.66f), fY, MAUFloatingText.TextPivot.Center , TextAlignment.Center, 0.5f);
					}
				}
		    }
        }
	}
    
	/// <summary>
	/// Fades each hint out over 0.2 seconds. With destroy set, the references are also cleared, so
	/// the next CheckGamePadButtons creates new texts instead of reusing these.
	/// </summary>
	private void HideGamePadButtons(bool destroy = false)
	{
		if(m_leftButton != null)
			m_leftButton.HideText(0.2f, destroy);
		if(m_centerButton != null)
			m_centerButton.HideText(0.2f, destroy);
		if(m_rightButton != null)
			m_rightButton.HideText(0.2f, destroy);
		if (m_gamerTag != null)
			m_gamerTag.HideText(0.2f, destroy);

		if(destroy)
        {
			m_leftButton = null;
			m_centerButton = null;
			m_rightButton = null;
			m_gamerTag = null;
        }
	}
    
    /// <summary>
    /// Filled in Awake. Its width gives the x position of the exit button.
    /// </summary>
    private RectTransform rectTransform;

    Vector3[] cacheSizeButtons;
    /// <summary>
    /// Tweened between y 0 and y 96 by ShowButtonExit and HideButtonExit.
    /// </summary>
    public GameObject buttonExitGame;
    #endregion
}
