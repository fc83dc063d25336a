using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// class that manages all the application menu. 
/// </summary>
public class MAUMenuWindowManager : MonoBehaviour
{
	#region public var's

	/// <summary>
	/// Default font size
	/// </summary>
	public int defaultFontSize = 48;

	/// <summary>
	/// Default font.
	/// </summary>
	public Font defaultFont;

	/// <summary>
	/// Default text material.
	/// </summary>
	public Material textMaterial;
	#endregion

	#region private var's
	private Dictionary<Window, MAUMenuWindow> windows = new Dictionary<Window, MAUMenuWindow>();
	private Window currentWindow = Window.NONE;
	private bool transitionInProgress = false;
	private bool initialized = false;
	#endregion

	#region language fonts
	/// <summary>
	/// Define a font for an specific Language
	/// </summary>
	[System.Serializable]public class MAULaguageFont
	{
		[SerializeField]
		public MAULanguage language; 				///< Linked to a MAULanguage enum
		[SerializeField]
		public Font font;					///< Linked to a Font
		[SerializeField]/**This value is used when the language is selected, the MAULanguageChanger scripts uses this value to set text font sizes*/
		public int size = 48;				///< Font size for the language
	}
	/** For each language used it must have a MAULanguageInfo definition here. The LanguageChanger ($see MAULanguageChanger) uses this data to change the Language,the Material and Font used on Text*/
	public MAULaguageFont[] languageFonts;

	/// <summary>
	/// Dictionary to get fonts for each language
	/// </summary>
	public Dictionary<MAULanguage, MAULaguageFont> fontDictionary = new Dictionary<MAULanguage, MAULaguageFont>();
	#endregion

	#region public properties
	/// <summary>
	/// Gets a value indicating whether this instance is showing.
	/// </summary>
	/// <value><c>true</c> if this instance is showing; otherwise, <c>false</c>.</value>
	public bool IsShowing { get { return gameObject.activeInHierarchy; } }

	/// <summary>
	/// Gets the current shown Window
	/// </summary>
	/// <value>The current window.</value>
	public Window CurrentWindow { get { return currentWindow; } }

	/// <summary>
	/// Gets a value indicating if a window show/hide animation is in progress
	/// </summary>
	/// <value><c>true</c> if transition in progress; otherwise, <c>false</c>.</value>
	public bool TransitionInProgress { get { return transitionInProgress; } }

	/// <summary>
	/// Gets a value indicating whether this <see cref="MAUMenuWindowManager"/> is initialized.
	/// </summary>
	/// <value><c>true</c> if initialized; otherwise, <c>false</c>.</value>
	public bool Initialized { get { return initialized; } }

	/// <summary>
	/// Boolean to know if the application is going to the MainMenu scene so the "Hide" function should unload the scene and go to it
	/// </summary>
	/// <value><c>true</c> if going to main menu; otherwise, <c>false</c>.</value>
	public bool GoingToMainMenu { get; set; }
    #endregion

    public bool MustSave;

    public MAUMenuWindow nextWindow;

    /// <summary>
    /// Flag to indicate if end credits are being showed
    /// </summary>
    private bool showingEndCredits;
    /// <summary>
    /// Gets a value indicating whether this instance is showing end credits.
    /// </summary>
    /// <value><c>true</c> if this instance is showing end credits; otherwise, <c>false</c>.</value>
    public bool IsShowingEndCredits { get { return showingEndCredits; } }

    /// <summary>
    /// Callback invoked when the end credits finish
    /// </summary>
    /// <param name="completed">if set to <c>true</c> the credits were completed</param>
    public delegate void OnEndCreditsFinished(bool completed);

    private OnEndCreditsFinished onEndCreditsFinished;

    public GameObject buttonClose;

    private bool showingButtonClose;

    public GameObject buttonBack;

	private bool showingButtonBack;

    public bool IsInputLocked
    {
        get { return inputLocker.raycastTarget; }
    }

    public Image inputLocker;

    private RectTransform rectTransform;

    public RectTransform RectTransform
    {
        get { return rectTransform; }
    }

	#region public methods

	/// <summary>
	/// Initialize this instance the windows storyboard creation and general setting of variables.
	/// </summary>
	public void Initialize()
	{
		if(!initialized)
		{
			// The object is activated first because a coroutine cannot be started on an inactive
			// GameObject. Initialization ends by deactivating it again.
			gameObject.SetActive(true);
            rectTransform = GetComponent<RectTransform>();
            StartCoroutine(InitializeCoroutine());
		}
	}

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	private IEnumerator InitializeCoroutine()
	{
        // The Windows container is lifted by half the extra bottom space reported by
        // MAUResolutionManager.
        transform.FindChild("Windows").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, (float)MAUResolutionManager.HalfExtraBottomSpace);

        //dictionary for language fonts
        for(int fontIndex = 0; fontIndex < languageFonts.Length; fontIndex++)
		{
			// For a duplicate language the first entry is kept and later ones are only logged.
			if(fontDictionary.ContainsKey(languageFonts[fontIndex].language))
				Debug.LogError("[MAUMenuWindowManager][InitializeCoroutine] Ya existe una fuente para el lenguage: " + languageFonts[fontIndex].language);
			else
				fontDictionary.Add(languageFonts[fontIndex].language, languageFonts[fontIndex]);
		}

		//find all windows to store in the dictionary
		FindWindows();

		//Step 1
		foreach(KeyValuePair<Window, MAUMenuWindow> pair in windows)
		{
			// WindowManager is assigned before BuildWindow_Step1, so windows can already reach the
			// manager while building.
			pair.Value.WindowManager = this;
			pair.Value.BuildWindow_Step1();
		}

		// One frame passes between the two passes, so Step 2 of any window runs only after every
		// window has finished Step 1.
		yield return null;

		//Step 2
		foreach(KeyValuePair<Window, MAUMenuWindow> pair in windows)
		{
			pair.Value.BuildWindow_Step2();
			pair.Value.Initialize();
			// Every window starts disabled, and so does the menu root below, until Show enables
			// them.
			pair.Value.gameObject.SetActive(false);
		}

        gameObject.SetActive(false);
        // The locker object stays active but transparent and non-blocking, so LockInput only has
        // to set raycastTarget and tween alpha.
        inputLocker.gameObject.SetActive(true);
        inputLocker.color = Color.clear;
        inputLocker.raycastTarget = false;

        SubscribeContinuousDisplacement();

        Debug.Log("[MAUMenuWindowManager] Initialized");
        initialized = true;
	}

	/// <summary>
	/// Shows this instance.
	/// </summary>
	public virtual void Show(MAUMenuWindowManager.Window window)
	{
		Debug.Log("[MAUMenuWindowManager] Show");

        // The end-credits flag is cleared on every Show call, even one rejected below.
        // ShowEndCredits sets it and calls ShowCoroutine directly so it survives.
        showingEndCredits = false;

        if (transitionInProgress)
		{
			Debug.LogWarning("[MAUMenuWindowManager] No se pudo ejecutar Show() pues ya hay una transicion de ventanas en curso :/");
			return;
		}

		if(!IsShowing)
		{
			// Input is locked while the world state is frozen, then unlocked right after the menu
			// root is activated.
			MAUSL.LockInputAndHideCursor();
			MAUWorld.Instance.ShowVeil(0.1f);
			MAUHotspotManager.Instance.DisableAllMainHotspots();
			MAUInventoryManager.Instance.CurrentInventory.Show(false, 0f);
			MAUInventoryManager.Instance.Lock = true;

			MAUSL.HideUI();
			MAUWorld.Instance.UIController.UIButtonsLocked = true;
			gameObject.SetActive(true);

			//limpity clear
			MAUSL.UnlockInputAndShowCursor();

            //pause all sound
            MAUWorld.Instance.SoundController.PauseAllSound();
		}

		StartCoroutine(ShowCoroutine(window));
	}

    /// <summary>
    /// Shows the end credits.
    /// </summary>
    public void ShowEndCredits(OnEndCreditsFinished callback = null)
    {
        showingEndCredits = true;
        MAUSL.LockInputAndHideCursor();
        // Callbacks accumulate with +=. The list is invoked once and then cleared, and only while
        // end credits are showing.
        onEndCreditsFinished += callback;

        MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);
        MAUWorld.Instance.ShowVeil(0.1f);
        MAUHotspotManager.Instance.DisableAllMainHotspots();
        MAUInventoryManager.Instance.CurrentInventory.Show(false, 0f);
        MAUInventoryManager.Instance.Lock = true;

        MAUSL.HideUI();
        MAUWorld.Instance.UIController.UIButtonsLocked = true;
        gameObject.SetActive(true);
        
        //limpity clear
        MAUSL.UnlockInputAndShowCursor();

        StartCoroutine(ShowCoroutine(Window.Credits));
    }

    /// <summary>
    /// Sends the end credits finished action. This is called from the credits window
    /// </summary>
    /// <param name="completed"></param>
    public void SendEndCreditsFinished(bool completed)
    {
        // Calls outside end credits are ignored and leave any registered callback in place.
        if (showingEndCredits)
        {
            Debug.Log("[MAUMenuWindowManager] Creditos finales completados? " + completed);
            if (onEndCreditsFinished != null)
                onEndCreditsFinished(completed);
            onEndCreditsFinished = null;
        }
    }

	/// <summary>
	/// Shows a specific Window.
	/// </summary>
	/// <param name="window">Window.</param>
	private IEnumerator ShowCoroutine(Window window)
	{
		transitionInProgress = true;

		nextWindow = GetMenuWindow(window);
		if(nextWindow != null)
		{
            if (window == Window.Main || window == Window.DemoFinalWindow || window == Window.Credits || window == Window.Web)
                HideButtonBack(true);  

            // The current window is hidden without closing the menu root. If no window is shown
            // yet, e.g. currentWindow is NONE, that part is skipped.
            yield return StartCoroutine(HideCoroutine(false));

            // allow input at this time
            UnlockInput();

			if(nextWindow.rebuildOnShow)
			{
                // The window is moved far off screen while it is rebuilt, then put back at the
                // origin after BuildWindow_Step2. The half-built layout is never drawn in place.
                nextWindow.RectTransform.anchoredPosition = new Vector2(10000.0f, 10000.0f);
                nextWindow.BeforeRebuild();
				nextWindow.BuildWindow_Step1();

                // Step 1 and EnableWindow each get their own end-of-frame wait. Each step then
                // runs on the layout the previous frame produced. Keep both waits and this order.
                yield return new WaitForEndOfFrame();

				nextWindow.EnableWindow();

                yield return new WaitForEndOfFrame();

				nextWindow.BuildWindow_Step2();
                nextWindow.RectTransform.anchoredPosition = new Vector2(0f, 0f);
            }

			nextWindow.EnableWindow();
			nextWindow.BeforeShow();
			nextWindow.Show();
			// currentWindow changes before the show animation ends. Code that reads it during the
			// animation sees the new window.
			currentWindow = window;

			while(nextWindow.AnimationInProgress)
				yield return null;

            // Credits, DemoFinalWindow and Web get no close button. Main also gets no back button.
            if (window != Window.Credits && window != Window.DemoFinalWindow && window != Window.Web)
            {
                ShowButtonClose(true);
            }

            if (window != Window.Main && window != Window.DemoFinalWindow && window != Window.Credits && window != Window.Web)
                ShowButtonBack(true);

            nextWindow.ShowEnds();

            nextWindow = null;
		}
		else
			Debug.LogError("[MAUMenuWindowManager] No se ha encontrado la ventana " + window);

		transitionInProgress = false;
	}

	/// <summary>
	/// Hides this instance.
	/// </summary>
	public virtual void Hide(bool gointToStoryBoard = false)
	{

		Debug.Log("[MAUMenuWindowManager] Hide");

		if(transitionInProgress)
		{
			Debug.LogWarning("[MAUMenuWindowManager] No se pudo ejecutar Hide() pues ya hay una transicion de ventanas en curso :/");
			return;
		}

        if (IsShowing)
		{

            // Hiding from the Graphics window does not lock input or hide the cursor.
            if(CurrentWindow != Window.Graphics)
			    MAUSL.LockInputAndHideCursor();

            StartCoroutine(HideCoroutine(true, gointToStoryBoard));
		}
	}

	/// <summary>
	/// Hides the Window
	/// </summary>
	private IEnumerator HideCoroutine(bool hideMenuRoot = false, bool goingToStoryBoard = true)
	{
		// Every path that starts this coroutine sets the flag, but only the hideMenuRoot branch
		// below clears it. When ShowCoroutine calls in with false, ShowCoroutine clears the flag
		// itself once the new window is shown.
		transitionInProgress = true;

        if (hideMenuRoot)
        {
            HideButtonClose(true);
            HideButtonBack(true);
        }

        MAUMenuWindow current = GetMenuWindow(CurrentWindow);
        if (current != null && current.IsShowing)
		{
			current.Hide();

			// wait for hide animation
			while(current.AnimationInProgress)
				yield return null;

            current.HideEnds();

			current.DisableWindow();

			// The root is not hidden until any pending game save has finished.
			while(MAUSavedGamesManager.Instance.isSavingGame)
				yield return null;
		}

		// espera a que oculte el indicador de progreso de guardado de la configuracion si estuviese visible
		while(MAUDialogCanvasInfo.isShowingInfoDialog)
			yield return null;

		if(hideMenuRoot)
		{
            if (!GoingToMainMenu)
            {
                Resources.UnloadUnusedAssets();

                gameObject.SetActive(false);

                // When going to the storyboard the veil stays, hotspots and the inventory stay
                // locked and sound stays paused. Only the other path restores them.
                if (!goingToStoryBoard)
                {
                    MAUWorld.Instance.HideVeil(0.1f, false);

                    if (MAUInventoryManager.Instance.CurrentInventory != null)
                    {
                        MAUInventoryManager.Instance.CurrentInventory.Show(false, 0f);
                    }

                    MAUInventoryManager.Instance.Lock = false;
                    MAUHotspotManager.Instance.ReEnableMainHotspots();
                    MAUWorld.Instance.UIController.UIButtonsLocked = false;

                    MAUSL.UnlockInputAndShowCursor();
                    
                    //resume all sound
                    MAUWorld.Instance.SoundController.ResumeAllSound();
                }
            }
            else
            {
                // Going to the main menu loads the "KickStart" scene and resets the flag, so the
                // next Hide takes the normal path.
                MAUTutorial.Instance.StopTutorial();
                GoingToMainMenu = false;
                UnityEngine.SceneManagement.SceneManager.LoadScene("KickStart");
                gameObject.SetActive(false);
            }
			transitionInProgress = false;
		}
	}

    /// <summary>
    /// Gets a specific menu window
    /// </summary>
    /// <param name="window">window to get</param>
    /// <returns>a menu window, null if there is not such window</returns>
    public MAUMenuWindow GetMenuWindow(Window window) {
        // Returns null for any value without a child window. That includes NONE unless a child is
        // named "NONE".
        if (!windows.ContainsKey(window)) {
            return null;
        } else {
            return windows[window];
        }
    }
	#endregion

	#region private methods
	void Update()
	{
		// Escape is ignored during a transition, while the world locks input, and in the Web
		// window.
		if(Input.GetKeyDown(KeyCode.Escape) && !transitionInProgress && !MAUWorld.Instance.LockInput 
           && currentWindow != Window.Web)
		{
			// During end credits Escape leaves to the main menu instead of just closing.
			if (currentWindow == Window.Credits && IsShowingEndCredits)
				OnButtonClosePressed();
			else
				Hide();
		}
	}

	#region window change events
	/// <summary>
	/// Event triggered when the button close is pressed.
	/// </summary>
	public void OnButtonClosePressed()
	{
		if (CurrentWindow == Window.Credits && IsShowingEndCredits)
		{
			MAUSL.LockInputAndHideCursor();
			MAUWorld.Instance.Veil.FadeOut(0.3f, 0.0f);
			MAUWorld.Instance.UIController.MenuWindowManager.GoingToMainMenu = true;			
			MAUWorld.Instance.UIController.MenuWindowManager.Hide();			
		}
		else
		{
			// With mouse or touch, close shuts the whole menu and saves settings first if MustSave
			// is set. With a gamepad, it steps back to the previous window, and only closes from
			// Main.
			if(MAUWorld.Instance.InputMode != MAUInputMode.GamePad)
			{
				if (MAUWorld.Instance.UIController.MenuWindowManager.MustSave)
				{
					MAUSavedGamesManager.Instance.SaveUserSettings();
					MAUWorld.Instance.UIController.MenuWindowManager.MustSave = false;
				}
				//close all the menu
				Hide();
			}
			else
			{
				if(CurrentWindow != Window.Main)
				{
					Window goToWindow = GetMenuWindow(CurrentWindow).previousWindow;

					// A window with no previous window falls back to Main.
					if(goToWindow == Window.NONE)
						Show(Window.Main);
					else
						Show(goToWindow);
				}
				else
				{
					Hide();
				}
			}
		}
	}
	
	/// <summary>
	/// Event triggered when the button back is pressed.
	/// </summary>
	public void OnButtonBackPressed()
	{
		if (CurrentWindow == Window.Credits && IsShowingEndCredits)
		{
			MAUSL.LockInputAndHideCursor();
			MAUWorld.Instance.Veil.FadeOut(0.3f, 0.0f);
			MAUWorld.Instance.UIController.MenuWindowManager.GoingToMainMenu = true;			
			MAUWorld.Instance.UIController.MenuWindowManager.Hide();			
		}
		else
		{
			MAUMenuWindowManager.Window goToWindow = GetMenuWindow(CurrentWindow).previousWindow;

			if(goToWindow == Window.NONE)
				Show(Window.Main);
			else
				Show(goToWindow);
		}
	}
	#endregion

	void OnEnable()
    {
        // Click is registered at Highest priority, the gamepad events at High.
        MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed, MAUMessaging.Priority.High);
        MAUMessaging.AddListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased, MAUMessaging.Priority.High);
        MAUMessaging.AddListener(GameEvent.Click, OnClick, MAUMessaging.Priority.Highest);

        MAUMessaging.AddListener(GameEvent.GamepadPluggedIn, OnGamepadPluggedIn, MAUMessaging.Priority.High);
        MAUMessaging.AddListener(GameEvent.GamepadUnplugged, OnGamepadUnplugged, MAUMessaging.Priority.High);
    }

    void OnDisable()
    {
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
        MAUMessaging.RemoveListener(GameEvent.Click, OnClick);

        MAUMessaging.RemoveListener(GameEvent.GamepadPluggedIn, OnGamepadPluggedIn);
        MAUMessaging.RemoveListener(GameEvent.GamepadUnplugged, OnGamepadUnplugged);
    }

    /// <summary>
    /// Listeners are removed here too. The continuous-displacement listener, added once during
    /// initialization, is removed only here.
    /// </summary>
    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
        MAUMessaging.RemoveListener(GameEvent.Click, OnClick);

        MAUMessaging.RemoveListener(GameEvent.GamepadPluggedIn, OnGamepadPluggedIn);
        MAUMessaging.RemoveListener(GameEvent.GamepadUnplugged, OnGamepadUnplugged);

        UnsubscribeContinuousDisplacement();
    }

    #region close and back button
    /// <summary>
    /// Shows the close button
    /// </summary>
    /// <param name="animated">if set to <c>true</c> button appears with animation</param>
    public void ShowButtonClose(bool animated = true)
    {
        // In gamepad mode the button is never shown. Hiding still runs in every mode, so switching
        // to gamepad can move it away.
        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
        {
            return;
        }

        // The close button rests at the top-right corner, at half the width and half the height.
        // On a 1920x1080 rect that is (960, 540).
        Vector3 finalPos = new Vector3(RectTransform.GetWidth() * 0.5f, RectTransform.GetHeight() * 0.5f, 0);
        if (animated)
        {
            TweenPositionUI.Begin(buttonClose, 0.5f, finalPos);
        }
        else
        {
            buttonClose.GetComponent<RectTransform>().anchoredPosition = finalPos;
        }
        showingButtonClose = true;
    }

    /// <summary>
    /// Hides the close button
    /// </summary>
    /// <param name="animated">If set to <c>true</c> button hides with animation</param>
    public void HideButtonClose(bool animated = true)
    {
        // Hidden means 96 units above the shown position, e.g. (960, 636) on a 1920x1080 rect.
        Vector3 finalPos = new Vector3(RectTransform.GetWidth() * 0.5f, RectTransform.GetHeight() * 0.5f + 96, 0);
        if (animated)
        {
            TweenPositionUI.Begin(buttonClose, 0.5f, finalPos);
        }
        else
        {
            buttonClose.GetComponent<RectTransform>().anchoredPosition = finalPos;
        }
        showingButtonClose = false;
    }

    /// <summary>
    /// Check when the close button should show or hide if the user is using the mouse or touch
    /// </summary>
    private void CloseButtonUpdate()
    {
        // In Credits the close button is left as it is, whatever the input mode.
        if (currentWindow != Window.Credits)
        {
            if (MAUWorld.Instance.InputMode == MAUInputMode.Mouse || MAUWorld.Instance.InputMode == MAUInputMode.Touch)
            {
                if (MouseInUpperControlsZone() && !IsInputLocked)
                {
                    if (!showingButtonClose)
                    {
                        ShowButtonClose(true);
                    }
                }
                else if (showingButtonClose)
                {
                    HideButtonClose(true);
                }
            }
            else if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
            {
                if (showingButtonClose)
                {
                    HideButtonClose(true);
                }
            }
        }
    }

    /// <summary>
    /// Checks if the mouse is in the top zone that the close button is showing or overlapping
    /// </summary>
    /// <returns>bool that indicates if the mouse is in that zone</returns>
    private bool MouseInUpperControlsZone()
    {
        if (!showingButtonClose)
        {
            var mousePos = MAUResolutionManager.GetMousePositionUsingReferenceResolution();
            // Hysteresis. While hidden, the button appears only within 2 reference units of the
            // top edge. Once shown, it stays while the pointer is within 100 units. With a
            // reference height of 1080 it shows at y ≥ 1078 and hides below y = 980.
            return mousePos.y >= MAUResolutionManager.WholeScreenReferenceResolution.y - 2f;
        }
        else
        {
            var mousePos = MAUResolutionManager.GetMousePositionUsingReferenceResolution();
            return mousePos.y >= MAUResolutionManager.WholeScreenReferenceResolution.y - 100f;
        }
    }
    #endregion


    #region back button
    /// <summary>
    /// Shows the button back
    /// </summary>
    /// <param name="animated">If set to <c>true</c> button shows with animation.</param>
    public void ShowButtonBack(bool animated = true)
    {
        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
        {
            return;
        }
        // The back button mirrors the close button on the left, e.g. (-960, 540) on a 1920x1080
        // rect. Hidden it sits 96 units higher.
        Vector3 finalPosition = new Vector3(-RectTransform.GetWidth() * 0.5f, RectTransform.GetHeight() * 0.5f, 0f);
        if (animated)
        {
            TweenPositionUI.Begin(buttonBack, 0.5f, finalPosition);
        }
        else
        {
            buttonBack.GetComponent<RectTransform>().anchoredPosition = (Vector2)finalPosition;
        }
        this.showingButtonBack = true;
    }

    /// <summary>
    /// Hides the button back
    /// </summary>
    /// <param name="animated">If set to <c>true</c> button hides with animation.</param>
    public void HideButtonBack(bool animated = true)
    {
        Vector3 finalPosition = new Vector3(-RectTransform.GetWidth() * 0.5f, RectTransform.GetHeight() * 0.5f + 96f, 0f);
        if (animated)
        {
            TweenPositionUI.Begin(buttonBack, 0.5f, finalPosition);
        }
        else
        {
            buttonBack.GetComponent<RectTransform>().anchoredPosition = (Vector2)finalPosition;
        }
        this.showingButtonBack = false;
    }
    #endregion

    /// <summary>
    /// Called when a gamepad button was pressed during the menu and pas the event to the current menu window
    /// </summary>
    /// <param name="gameEvent">Game event.</param>
    /// <param name="param">buttonPressed (MAUGamePadButton).</param>
	private bool OnGamepadButtonPressed(GameEvent gameEvent, object[] param)
    {
        // While input is locked the handler returns false. On a malformed parameter array, during
        // a transition or while hidden it returns true without acting. Otherwise it returns true
        // except in the Web window.
        if (IsInputLocked)
        {
            return false;
        }

        if (param.Length != 1 || transitionInProgress || !IsShowing)
        {
            return true;
        }

        MAUGamePadButton buttonPressed = (MAUGamePadButton)param[0];

        switch (buttonPressed)
        {
            case MAUGamePadButton.Cancel:
                // Cancel goes to the window only if it takes over default gamepad events.
                // Otherwise it acts as the close button.
                if (currentWindow != Window.NONE && windows[currentWindow].delegateDefaultGamepadEvents)
                {
                    windows[currentWindow].OnGamepadButtonPressed(buttonPressed);
                }
                else
                {
                    OnButtonClosePressed();
                }
                break;
            case MAUGamePadButton.Accept:
            case MAUGamePadButton.DPadUp:
            case MAUGamePadButton.DPadRight:
            case MAUGamePadButton.DPadDown:
            case MAUGamePadButton.DPadLeft:
                if (currentWindow != Window.NONE)
                {
                    windows[currentWindow].OnGamepadButtonPressed(buttonPressed);
                }
                break;
        }

        return currentWindow != Window.Web;
    }

    /// <summary>
    /// Called when a gamepad button is released.
    /// </summary>
    /// <param name="gameEvent">Game event.</param>
    /// <param name="param">released button (MAUGamePadButton).</param>
	private bool OnGamepadButtonReleased(GameEvent gameEvent, object[] param)
    {
        if (IsInputLocked)
        {
            return false;
        }

        if (param.Length != 1 || transitionInProgress || !IsShowing)
        {
            return true;
        }

        MAUGamePadButton buttonPressed = (MAUGamePadButton)param[0];

        switch (buttonPressed)
        {
            // On release, Cancel is forwarded only to windows that take over default gamepad
            // events.
            case MAUGamePadButton.Cancel:
                if (currentWindow != Window.NONE && windows[currentWindow].delegateDefaultGamepadEvents)
                {
                    windows[currentWindow].OnGamepadButtonReleased(buttonPressed);
                }
                break;
            case MAUGamePadButton.Accept:
            case MAUGamePadButton.DPadUp:
            case MAUGamePadButton.DPadRight:
            case MAUGamePadButton.DPadDown:
            case MAUGamePadButton.DPadLeft:
                if (currentWindow != Window.NONE)
                {
                    windows[currentWindow].OnGamepadButtonReleased(buttonPressed);
                }
                break;
        }

        return currentWindow != Window.Web;
    }

    /// <summary>
    /// Callback for when the user clicks
    /// </summary>
    /// <param name="gameEvent">The game event.</param>
    /// <param name="param">The click param.</param>
    private bool OnClick(GameEvent gameEvent, object[] param)
    {
        // Returns false in the Web window, or when input is locked while an info dialog is
        // showing.
        return currentWindow != Window.Web && (!IsInputLocked || !MAUDialogCanvasInfo.isShowingInfoDialog);
    }
		

    /// <summary>
    /// Gets a font for a specific Language
    /// </summary>
    /// <returns>The language font.</returns>
    /// <param name="language">Language.</param>
    public Font GetLanguageFont(MAULanguage language)
	{
		// Languages without an entry fall back to defaultFont. GetLanguageFontSize falls back to
		// defaultFontSize the same way.
		if(!fontDictionary.ContainsKey(language))
			return defaultFont;
		else
			return fontDictionary[language].font;
	}

	/// <summary>
	/// Gets the size of the language font.
	/// </summary>
	/// <returns>The language font size.</returns>
	/// <param name="language">Language.</param>
	public int GetLanguageFontSize(MAULanguage language)
	{
		if(!fontDictionary.ContainsKey(language))
			return defaultFontSize;
		else
			return fontDictionary[language].size;
	}

	/// <summary>
	/// Finds the windows in the childs of this Game Object.
	/// </summary>
	private void FindWindows()
	{
		MAUMenuWindow[] childWindows = gameObject.GetComponentsInChildren<MAUMenuWindow>(true);

		for(int windowIndex = 0; windowIndex < childWindows.Length; windowIndex++)
		{
			try
			{
				// The child's Name must match a Window member exactly. A name that doesn't parse
				// is logged and skipped. A second child with the same name makes Dictionary.Add
				// throw ArgumentException, which the same catch logs, so the first window found
				// keeps the slot.
				Window window = (Window)System.Enum.Parse(typeof(Window), childWindows[windowIndex].Name);
				windows.Add(window, childWindows[windowIndex]);
			}
			catch(System.ArgumentException)
			{
				Debug.LogError("[MAUWindowManager] No existe un enumerado Window con nombre valido para la MAUMenuWindow: " + childWindows[windowIndex].Name);
			}
		}
	}
    #endregion

	#region input locker
	public void LockInput()
	{
		// The locker starts clear and fades to alpha 0.5 over 0.2 s. IsInputLocked reads
		// raycastTarget, not the colour.
		inputLocker.raycastTarget = true;
		inputLocker.color = Color.clear;
		var tween = TweenAlphaUI.Begin(inputLocker.gameObject, 0.2f, 0.5f);
        MAUMessaging.Send(GameEvent.UIFocusChange, null);
    }

    public void UnlockInput()
    {
        StartCoroutine(UnlockInputCoroutine());
    }

    private IEnumerator UnlockInputCoroutine()
    {
        var tween = TweenAlphaUI.Begin(inputLocker.gameObject, 0.2f, 0.0f);
        // raycastTarget stays true until the fade-out tween stops, so input is blocked for the
        // whole 0.2 s fade.
        while (tween.enabled)
        {
            yield return null;
        }
        inputLocker.raycastTarget = false;
        MAUMessaging.Send(GameEvent.UIFocusChange, null);
    }
    #endregion

    #region gamepad + inputmode
    private bool OnGamepadPluggedIn(GameEvent gameEvent, object[] param)
    {
        OnInputModeChanged();
        return false;
    }

    private bool OnGamepadUnplugged(GameEvent gameEvent, object[] param)
    {
        OnInputModeChanged();
        return false;
    }

    private void OnInputModeChanged()
    {
        var inputMode = MAUWorld.Instance.InputMode;

        switch (inputMode)
        {
            case MAUInputMode.Mouse:
                // Switching to mouse restores the same buttons ShowCoroutine would show for the
                // current window. Touch leaves them as they are.
                if (currentWindow != Window.Credits && currentWindow != Window.DemoFinalWindow && currentWindow != Window.Web)
                {
                    ShowButtonClose(true);
                }
                if (currentWindow != Window.Main && currentWindow != Window.DemoFinalWindow && currentWindow != Window.Credits && currentWindow != Window.Web)
                    ShowButtonBack(true);
                break;
            case MAUInputMode.GamePad:
                if (showingButtonClose)
                {
                    HideButtonClose(true);
                }
                if (showingButtonBack)
                {
                    HideButtonBack(true);
                }
                break;
            case MAUInputMode.Touch:
                break;
        }

        if (currentWindow != Window.NONE)
        {
            // After the buttons are updated, the new input mode is forwarded to the shown window.
            windows[currentWindow].OnInputModeChanged(inputMode);
        }
    }
    #endregion

    private void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus)
        {
            if (IsShowing)
            {
                var window = GetMenuWindow(currentWindow);
                if (window != null)
                {
                    if (window.focusableElements != null)
                    {
                        window.focusableElements.UnfocusCurrentElement();
                    }
                }

                //Cleaning the eventsystem current object
                var eventSystem = EventSystem.current;
                // Toggling the EventSystem off and on drops its current selection when the
                // application loses focus.
                eventSystem.enabled = false;
                eventSystem.enabled = true;
            }
        }
    }

    #region continuous displacement

    private void SubscribeContinuousDisplacement()
    {
        var displScript = GetComponent<MAUGamepadContinuousDisplacement>();
        if (displScript != null)
        {
            displScript.AddListener(DisplacementUpdateCondition, DisplacementCallback);
        }
    }

    private void UnsubscribeContinuousDisplacement()
    {
        var displScript = GetComponent<MAUGamepadContinuousDisplacement>();
        if (displScript != null)
        {
            displScript.RemoveListener(DisplacementUpdateCondition, DisplacementCallback);
        }
    }

    private bool DisplacementUpdateCondition()
    {
        // The callback below indexes windows[currentWindow] directly and relies on this condition
        // to exclude NONE, Web and Credits.
        return IsShowing && currentWindow != Window.NONE && currentWindow != Window.Web
                         && currentWindow != Window.Credits;
    }

    private void DisplacementCallback(MAUGamePadButton dir)
    {
        windows[currentWindow].OnGamepadButtonPressed(dir);
    }
    #endregion

    #region Window enum
    /// <summary>
    /// Enumerado MenuWindows.
	/// 
	/// This value have to coincide with the name of the GameObject inside Windows, otherwise it will not be possible to find the corresponding WorldWindow.
    /// </summary>
    public enum Window
	{
		/// <summary>
		/// Each name must equal the Name of a child MAUMenuWindow, or FindWindows cannot map it.
		/// </summary>
		NONE = 0,
		Main = 1,
		Story = 2,
		Language = 3,
		Audio = 4,
		Graphics = 5,
		Controls = 6,
		Web = 7,
		Credits = 8,
		Settings = 9,
        DemoFinalWindow = 10,
        ControlsPC = 11
    }
    #endregion
}
