using System;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MAUUIController : MonoBehaviour
{
    [Serializable]
    public class MAULanguageFont
    {
        [SerializeField]
        public MAULanguage language;
        [SerializeField]
        public Font font;
        [SerializeField]
        public int sizeBig = 42;
        [SerializeField]
        public int sizeSmall = 32;
        [SerializeField]
        public int sizeFloatingTexts = 34;
        [SerializeField]
        public int sizeInfoItem = 50;
        [SerializeField]
        public Vector2 offset = new Vector2(0f, 0f);
        [SerializeField]
        public Vector2 conversationOffset = new Vector2(0f, 0f);
        [Range(0f, 1f)]
        [SerializeField]
        public float textIconsYPos = 0.25f;
        [SerializeField]
        public Vector2 padding = new Vector2(64, 64);
        [SerializeField]
        public float lineSpacing = 1.25f;

    }



    public GameObject m_OptionsButton;
    public GameObject m_HotspotsButton;
    public GameObject m_InventoryButton;
    public GameObject m_ConversationButton;
    public GameObject m_ViewCharacterButton;
    public GameObject m_skipVideoRoot;
    public MAUCursor Cursor;
    public MAUViewportUI ViewportUI;
    public MAUMain main;
    public MAUMenuWindowManager MenuWindowManager;
    public MAUConversationController ConversationController;
    public MAUDialogCanvas defaultDialogCanvas;
    public MAUDialogCanvas godDialogCanvas;
    public MAUDialogCanvasInfo infoDialogCanvas;
    public MAUDialogCanvasInfoGamepad infoGamepadDialogCanvas;
    public MAUStoryBoard StoryBoard;
    public MAUGamePadUI GamePadUI;
    public MAUHotspotHelperManager HelperManager;
    public RectTransform UpperStrip;
    public RectTransform LowerStrip;
    public RectTransform TextCanvas;
    public Image m_pauseGraph;
    public Image m_inputMouseGraph;
    public Image m_inputGamepadGraph;
    public MAUFloatingText m_videoButtonsGamepad;
    public RectTransform LoadingImage;
    public RectTransform LoadingText;
    public GameObject fpsCounter;
    public GameObject fullFade;


    UIElementState buttonsState = UIElementState.Hidden;
   
    private bool m_overridePlatform = false;
    public RuntimePlatform m_overridePlatformDebug = RuntimePlatform.WindowsEditor;


    private Vector2 m_DefaultOptionsButtonPostion;
    private Vector2 m_DefaultHotspotsButtonPostion;
    private Vector2 m_DefaultInventoryButtonPostion;
    public float buttonsHiddenOffsetY = 150;

    float m_fButtonsOffsetY = 0;
    MAUAnimatedFloat animationUIButtons;

    public MAUEasingType buttonsHideEase;
    public MAUEasingType buttonsShowEase;
    public float buttonsHideTime = 0.5f;
    public float buttonsShowTime = 0.5f;


    public bool UIButtonsLocked
    {
        get;
        set;
    }
    public bool UIButtonsForceShow
    {
        get;
        set;
    }

    private bool showUIButtonsAfterHideInventory;
    private bool showInventoryAfterHideButtons;
    private float timeBeforeHideInventory;
    private int openInventoryOfPlayer = -1;


    private bool m_skipVideoInputEnable = false;
    public float m_hideSkipVideosTime = 5.0f;
    public bool m_skipVideoButtonsShowing = false;
    private bool m_pausedVideo = false;
    private float m_timerVideo = 0;
    private RectTransform optionsButtonRect;
    private RectTransform hotspotsButtonRect;
    private RectTransform inventoryButtonRect;

    public Texture2D touchCursorTexture;
    public Vector2 touchCursorHotspot;

    UIBehaviour uiBehaviour = UIBehaviour.Mouse_Non_4_3;
    public bool IsStoryBoardOpened
    {
        get { return StoryBoard.isActiveAndEnabled; }
    }
    public UIBehaviour CurrentUIBehaviour
    {
        get { return uiBehaviour; }
    }
    public UIElementState ButtonsState
    {
        get { return buttonsState; }
    }
    public float upperUIHideButtonsZone = 100f;
    #region PlayMaker

    void Awake()
    {
        inventoryButtonRect = m_InventoryButton.GetComponent<RectTransform>();
        optionsButtonRect = m_OptionsButton.GetComponent<RectTransform>();
        hotspotsButtonRect = m_HotspotsButton.GetComponent<RectTransform>();

        m_DefaultInventoryButtonPostion = inventoryButtonRect.anchoredPosition;
        m_DefaultOptionsButtonPostion = optionsButtonRect.anchoredPosition;
        m_DefaultHotspotsButtonPostion = hotspotsButtonRect.anchoredPosition;

        optionsButtonRect.anchoredPosition = m_DefaultOptionsButtonPostion + new Vector2(0, buttonsHiddenOffsetY);
        hotspotsButtonRect.anchoredPosition = m_DefaultHotspotsButtonPostion + new Vector2(0, buttonsHiddenOffsetY);
        inventoryButtonRect.anchoredPosition = m_DefaultInventoryButtonPostion + new Vector2(0, -buttonsHiddenOffsetY);

        m_fButtonsOffsetY = buttonsHiddenOffsetY;
        
        MAUMessaging.AddListener(GameEvent.InputModeChange, OnInputModeChange);
        MAUMessaging.AddListener(GameEvent.ResolutionChange, OnResolutionChange);
        MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVideoStateChange);
        for (int a = 0; a < fonts.Length; a++) 
        {
            if (fontDictionary.ContainsKey(fonts[a].language)) 
            {
                Debug.LogError("[MAUUIController][Awake] Ya existe una fuente para el lenguage: " + fonts[a].language);
                continue;
            }
            fontDictionary.Add(fonts[a].language, fonts[a]);
        }
    }
    // Use this for initialization
    void Start()
    {
        MenuWindowManager.Initialize();
        SetMousePointerVisible(false);

        MAUMessaging.AddListener(GameEvent.InventoryStatusChange, OnInventoryStatusChange);
        MAUMessaging.AddListener(GameEvent.ShowUIButtons, OnShowUIButtons);
        MAUMessaging.AddListener(GameEvent.ShowInventory, OnShowInventory);
        MAUMessaging.AddListener(GameEvent.FullscreenCinematicModeChange, OnFullscreenCinematicModeChange);
        MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed, MAUMessaging.Priority.Highest);
    }
    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.InventoryStatusChange, OnInventoryStatusChange);
        MAUMessaging.RemoveListener(GameEvent.ShowUIButtons, OnShowUIButtons);
        MAUMessaging.RemoveListener(GameEvent.ShowInventory, OnShowInventory);
        MAUMessaging.RemoveListener(GameEvent.FullscreenCinematicModeChange, OnFullscreenCinematicModeChange);
        MAUMessaging.RemoveListener(GameEvent.InputModeChange, OnInputModeChange);
        MAUMessaging.RemoveListener(GameEvent.ResolutionChange, OnResolutionChange);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
    }
    #endregion
    [ExecuteInEditMode]
	void Update()
	{
       if (Application.isPlaying)
        {
           
  
            ControlUIButtons();
            ControlUIBehaviour();
        }

        if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown(KeyCode.F9) && MAUViewportManager.Instance.CurrentViewport == null && !MAUWorld.Instance.LockInput 
                && MAUWorld.Instance.InputSemaphoreIsGreen 
                && !MAUDialogManager.Instance.IsShowingDialog
                && !StoryBoard.isActiveAndEnabled)
            {
                Scene scene = SceneManager.GetActiveScene();

                if (scene.name != "KickStart" && !MAUSavedGamesManager.Instance.isLoading && !MAUInventoryManager.Instance.IsShowing)
                {
                    MAUSavedGamesManager.Instance.HACK_WriteStoryBoardDebug();
                    StartCoroutine(StoryBoardCoroutine(4));
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape) && MAUViewportManager.Instance.CurrentViewport == null
            && !MAUWorld.Instance.LockInput && MAUWorld.Instance.InputSemaphoreIsGreen
            && !MAUDialogManager.Instance.IsShowingDialog
            && !StoryBoard.isActiveAndEnabled)
        {
            if (SceneManager.GetActiveScene().name != "KickStart" && !MAUSavedGamesManager.Instance.isLoading && 
                !MAUInventoryManager.Instance.IsShowing && !MenuWindowManager.IsShowing)
            {
                MenuWindowManager.Show(MAUMenuWindowManager.Window.Main);
            }
        }

        // Swap Between Normal Hotspot Click and Help ON/OFF
        if(Input.GetMouseButtonDown(1))
        {
            SwapRadialVeilState();
        }

        if (Input.GetMouseButton(0))
        {
            Rect r = new Rect(0, 0, Screen.width, Screen.height);
            if (r.Contains(MAUInput.mousePosition))
            {
                SetMousePointerVisible(false);
            }
            else
            {
                SetMousePointerVisible(true);
            }
        }
    }

    void SwapRadialVeilState()
    {
        if (MAUViewportManager.Instance.CurrentViewport != null && MAUWorld.Instance.UIController.ViewportUI.radialVeil.currentHotspot != null)
        {
            if (MAUWorld.Instance.UIController.ViewportUI.radialVeil.Enabled)
            {
                MAUWorld.Instance.UIController.ViewportUI.radialVeil.Hide();
                MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Show(MAUViewportManager.Instance.CurrentViewport as MAUViewport3D, null);
                MAUMessaging.Send(GameEvent.RadialVeilEnabled, false);
                MAUWorld.Instance.UIController.ViewportUI.radialVeil.Enabled = false;
            }
            else if (!MAUWorld.Instance.UIController.ViewportUI.radialVeil.Enabled)
            {
                MAUWorld.Instance.UIController.ViewportUI.radialVeil.Enabled = true;
                MAUWorld.Instance.UIController.ViewportUI.radialVeil.Show();
                MAUMessaging.Send(GameEvent.RadialVeilEnabled, true);
            }
            if (!saveSettingOnViewportCloseProgrammed)
            {
                MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, SaveSettingsOnViewportCloseAnimationEnds, true);
                saveSettingOnViewportCloseProgrammed = true;
            }
            
        }
    }
    bool SaveSettingsOnViewportCloseAnimationEnds(GameEvent gameEvent, object[] param)
    {
        MAUSavedGamesManager.Instance.SaveUserSettings();
        saveSettingOnViewportCloseProgrammed = false;
        return false;
    }

    public void OnInventoryButton()
    {
        showInventoryAfterHideButtons = true;
        SetUIButtonsState(UIElementState.Hidding);
    }
    public void OnOptionsButton()
    {
        SetUIButtonsState(UIElementState.Hidding);

        if (MAUViewportManager.Instance.CurrentViewport == null && !MAUWorld.Instance.LockInput
            && MAUWorld.Instance.InputSemaphoreIsGreen
            && !MAUDialogManager.Instance.IsShowingDialog
            && !StoryBoard.isActiveAndEnabled)
        {
            if (SceneManager.GetActiveScene().name != "KickStart" && !MAUSavedGamesManager.Instance.isLoading && 
                !MAUInventoryManager.Instance.IsShowing && !MenuWindowManager.IsShowing)
            {
                MenuWindowManager.Show(MAUMenuWindowManager.Window.Main);
            }
        }
    }
    public void OnStoryBoardButton()
    {
        if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetButton(MAUButtonsMapping.Mapping.ButtonChangeCharacter) && MAUViewportManager.Instance.CurrentViewport == null && !MAUWorld.Instance.UIController.IsStoryBoardOpened
                && !MAUWorld.Instance.LockInput
                && MAUWorld.Instance.InputSemaphoreIsGreen
                && !MAUDialogManager.Instance.IsShowingDialog
                && !MAUInventoryManager.Instance.IsShowing)
            {
                Scene scene = SceneManager.GetActiveScene();

                if (scene.name != "KickStart" && !MAUSavedGamesManager.Instance.isLoading && !MenuWindowManager.IsShowing)
                {
                    MAUSavedGamesManager.Instance.HACK_WriteStoryBoardDebug();
                    StartCoroutine(StoryBoardCoroutine(4));
                    MAUWorld.Instance.SoundController.PauseAllSound();
                }
            }
        }

    }
    public void OnPauseVideoButton()
    {
        MAUViewportVideo videoCurrent = (MAUViewportVideo)MAUViewportManager.Instance.CurrentViewport;

        if (videoCurrent != null && videoCurrent.VideoState != VideoState.Paused && videoCurrent.VideoState != VideoState.Playing)
            return;

        if (videoCurrent == null)
        {
            m_skipVideoInputEnable = false;
            m_pausedVideo = false;
            return;
        }
        if (videoCurrent.VideoState == VideoState.Paused)
        {
            TweenAlphaUI.Begin(m_pauseGraph.gameObject, 0.2f, 0.0f);
            videoCurrent.Resume();
            MAUMessaging.Send(GameEvent.UserPauseResumeVideo, false);
        }
        else if (videoCurrent.VideoState == VideoState.Playing)
        {
            m_pauseGraph.color = Color.white;
            m_pauseGraph.rectTransform.localScale = Vector3.one * 0.64f;
            TweenAlphaUI.Begin(m_pauseGraph.gameObject, 2.0f, 0.0f);
            TweenScale.Begin(m_pauseGraph.gameObject, 2.0f, Vector3.one);
            videoCurrent.Pause();
            MAUMessaging.Send(GameEvent.UserPauseResumeVideo, true);
        }

        m_pausedVideo = !m_pausedVideo;

        if(!MAUGamePad.Instance.GamepadEnabled)
            OnSwapPauseResumeButton();
    }
    public void OnSwapPauseResumeButton()
    {
        Transform skipVideoButton = m_skipVideoRoot.transform.FindChild("SkipVideoButton");
        Transform pauseButton = m_skipVideoRoot.transform.FindChild("PauseVideoButton");
        Transform resumeButton = m_skipVideoRoot.transform.FindChild("ResumeVideoButton");
        pauseButton.localPosition = (m_pausedVideo == false) ?
            new Vector3(pauseButton.localPosition.x, skipVideoButton.localPosition.y) : new Vector3(pauseButton.localPosition.x, skipVideoButton.localPosition.y - 200);
        resumeButton.localPosition = (m_pausedVideo == true) ?
            new Vector3(resumeButton.localPosition.x, skipVideoButton.localPosition.y) : new Vector3(resumeButton.localPosition.x, skipVideoButton.localPosition.y - 200);
    }
    public void OnSkipVideoButton()
    {
        m_skipVideoInputEnable = false;


        foreach (var viewport in MAUViewportManager.Instance.AvailableViewports.Values)
        {
            if (viewport.UnityGameObject.activeSelf)
            {
                if (viewport is MAUViewportVideo)
                {
                    MAUViewportVideo videoViewport = viewport as MAUViewportVideo;
                    if (videoViewport.IsFullScreen)
                    {
                        if(videoViewport.VideoState == VideoState.Playing || videoViewport.VideoState == VideoState.Paused)
                            videoViewport.Skip();
                    }
                }
            }
        }
        m_pausedVideo = false;
        MAUAchievementsManager.IncrementIncident("SKIP_VIDEO_COUNTER", 1);
        MAUGamePad.Instance.StopVibrate();
    }
    public void OnHotspotHelperButton()
    {
        HelperManager.Active(true);
    }
    void ControlUIButtons()
    {
        if (buttonsState == UIElementState.Showing || buttonsState == UIElementState.Hidding)
        {
            if (animationUIButtons.IsDone)
            {
                SetUIButtonsState(UIElementState.Showing == buttonsState ? UIElementState.Visible : UIElementState.Hidden);
                
                if(showInventoryAfterHideButtons)
                {
                    MAUMessaging.Send(GameEvent.ShowInventory, true, timeBeforeHideInventory, openInventoryOfPlayer);
                    showInventoryAfterHideButtons = false;
                    timeBeforeHideInventory = 0;
                    openInventoryOfPlayer = -1;

                    MAUWorld.Instance.ShowVeil(MAUInventoryManager.Instance.animationInventoryShowTime);
                }
            }
            else
            {
                m_fButtonsOffsetY = Mathf.Clamp(animationUIButtons.Value, 0, buttonsHiddenOffsetY);

                optionsButtonRect.anchoredPosition = m_DefaultOptionsButtonPostion + new Vector2(0, m_fButtonsOffsetY);
                hotspotsButtonRect.anchoredPosition = m_DefaultHotspotsButtonPostion + new Vector2(0, m_fButtonsOffsetY);
                inventoryButtonRect.anchoredPosition = m_DefaultInventoryButtonPostion + new Vector2(0, -m_fButtonsOffsetY);
            }
        }

        if(m_skipVideoInputEnable)
        {
            if (Input.anyKeyDown)
            {
                if (MAUWorld.Instance.CurrentLoadedScene != "KickStart")
                {
                    MAUViewportVideo videoViewport = (MAUViewportVideo)MAUViewportManager.Instance.CurrentViewport;
                    if (videoViewport != null && videoViewport.AllowSkip)
                    {
                        if (!MAUGamePad.Instance.GamepadEnabled)
                        {
                            m_skipVideoRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_skipVideoRoot.GetComponent<RectTransform>().anchoredPosition.x, -MAUResolutionManager.BottomSpace + MAUResolutionManager.HalfExtraBottomSpace);
                            m_skipVideoRoot.SetActive(true);
                        }
                        m_timerVideo = m_hideSkipVideosTime;
                        if (!m_skipVideoButtonsShowing)
                            ShowVideoButtonsUI(true);
                    }
                }
                else
                    OnSkipVideoButton();
                
            }
            else if (m_skipVideoButtonsShowing && !m_pausedVideo)
            {
                if (m_timerVideo <= 0)
                {
                    ShowVideoButtonsUI(false);
                }
                else
                {
                    m_timerVideo -= Time.deltaTime;
                }
            }
        }


    }
    public void SetUIButtonsState(UIElementState newState)
    {

        if (ControlUIBehaviourEnabled == false)
            return;

        if (UIButtonsLocked)
            return;


        if (newState == UIElementState.Visible || newState == UIElementState.Hidden)
        {
            buttonsState = newState;
            m_fButtonsOffsetY = buttonsState == UIElementState.Visible ? 0 : buttonsHiddenOffsetY;
            optionsButtonRect.anchoredPosition = m_DefaultOptionsButtonPostion + new Vector2(0, m_fButtonsOffsetY);
            hotspotsButtonRect.anchoredPosition = m_DefaultHotspotsButtonPostion + new Vector2(0, m_fButtonsOffsetY);
            inventoryButtonRect.anchoredPosition = m_DefaultInventoryButtonPostion + new Vector2(0, -m_fButtonsOffsetY);
        }
        else if (newState == UIElementState.Hidding && buttonsState != UIElementState.Hidden)
        {
            buttonsState = newState;
            animationUIButtons = new MAUAnimatedFloat(m_fButtonsOffsetY, buttonsHiddenOffsetY, buttonsHideTime, buttonsHideEase);
        }
        else if(newState == UIElementState.Showing && buttonsState != UIElementState.Visible)
        {
            buttonsState = newState;
            animationUIButtons = new MAUAnimatedFloat(m_fButtonsOffsetY, 0, buttonsShowTime, buttonsShowEase);
        
        }
    }


    bool OnVideoStateChange(GameEvent gameEvent, object[] param)
    {
        if (param.Length > 0)
        {
            MAUViewportVideo video = (MAUViewportVideo)param[0];
            if (video.IsFullScreen)
            {
                if (video.VideoState == VideoState.Playing)
                {
                    if (!MAUViewportManager.Instance.AvoidCloseViewportWithClick)
                    {
                        m_skipVideoInputEnable = true;
                    }
                }
                else if (video.VideoState == VideoState.End)
                {
                    ShowVideoButtonsUI(false);
                    m_skipVideoInputEnable = false;
                    Cursor.ForceState(MAUCursor.CursorState.None);
                }
            }
        }
        return false;
    }


    bool OnInventoryStatusChange(GameEvent gameEvent, object[] param)
    {
        UIElementState newState = (UIElementState)param[0];

        if(newState == UIElementState.Hidden && showUIButtonsAfterHideInventory)
        {
            showUIButtonsAfterHideInventory = false;
            SetUIButtonsState(UIElementState.Showing);
        }

        return false;
    }
    bool OnShowUIButtons(GameEvent gameEvent, object[] param)
    {
        if (ControlUIBehaviourEnabled == false)
            return false;

        if (UIButtonsLocked)
            return false;

        if (param != null && param.Length >= 1)
        {
            bool value = (bool)param[0];


            if (value)
            {
                if (uiBehaviour == UIBehaviour.Touch_Non_4_3)
                {
                    if (MAUInventoryManager.Instance.State == UIElementState.Hidding)
                    {
                        showUIButtonsAfterHideInventory = true;
                    }
                    else if (MAUInventoryManager.Instance.State == UIElementState.Hidden)
                    {
                        SetUIButtonsState(UIElementState.Showing);
                    }
                    else
                    {
                        MAUInventoryManager.Instance.Show(false, 0);
                        showUIButtonsAfterHideInventory = true;
                    }
                }
            }
            else
            {
                SetUIButtonsState(UIElementState.Hidding);
            }




        }
        else
        {
            Debug.LogError("[MAUUIController] OnShowUIButtons: requiere al menos un parámetro");
        }


        return true;
    }
    bool OnShowInventory(GameEvent gameEvent, object[] param)
    {
        if (MAUInventoryManager.Instance.Lock)
            return false;


        if (param != null && param.Length > 0)
        {
            bool value = (bool)param[0];
            timeBeforeHideInventory = (param.Length == 3) ? (float)param[1] : 0;
            openInventoryOfPlayer = (param.Length == 3) ? (int)param[2] : -1;
            if (value)
            {
                if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
                {
                    // SOLO NO MOSTRAR EN 4:3
                    if(MAUResolutionManager.aspectRatio != AspectRatio._4_3 || !MAUConstants.SPECIAL_BEHAVIOUR_4_3)
                        MAUWorld.Instance.ShowVeil(MAUInventoryManager.Instance.animationInventoryShowTime);

                    MAUInventoryManager.Instance.Show(true, timeBeforeHideInventory, openInventoryOfPlayer);
                    timeBeforeHideInventory = 0;
                    openInventoryOfPlayer = -1;
                }
                else
                {
                    if (buttonsState == UIElementState.Visible || buttonsState == UIElementState.Showing)
                    {
                        showInventoryAfterHideButtons = true;
                        SetUIButtonsState(UIElementState.Hidding); 
                    }
                    else if(buttonsState == UIElementState.Hidding)
                    {
                        showInventoryAfterHideButtons = true;
                    }
                    else if(buttonsState == UIElementState.Hidden)
                    {
                        // SOLO NO MOSTRAR EN 4:3
                        if (MAUResolutionManager.aspectRatio != AspectRatio._4_3 || !MAUConstants.SPECIAL_BEHAVIOUR_4_3)
                            MAUWorld.Instance.ShowVeil(MAUInventoryManager.Instance.animationInventoryShowTime);

                        MAUInventoryManager.Instance.Show(true, timeBeforeHideInventory, openInventoryOfPlayer);
                        timeBeforeHideInventory = 0;
                        openInventoryOfPlayer = -1;
                    }
                }
            }
            else
            {
                if(!MAUInventoryManager.Instance.TakingItem)
                {
                    MAUInventoryManager.Instance.Show(false, timeBeforeHideInventory, openInventoryOfPlayer);
                    timeBeforeHideInventory = 0;
                    openInventoryOfPlayer = -1;
                }
            }

        }
        else
        {
            Debug.LogError("[MAUUIController] OnShowInventory: requiere al menos un parámetro");
        }


        return true;
    }
    bool OnFullscreenCinematicModeChange(GameEvent gameEvent, object[] param)
    {
        if (param.Length > 0)
        {
            bool value = (bool)param[0];

            if (value)
            {
                SetUIButtonsState(UIElementState.Hidding);
                UIButtonsLocked = true;
            }
            else
            {
                //HACK : UNLOCK BUTTONS
                UIButtonsLocked = false;
                SetUIButtonsState(UIElementState.Showing);
            }



        }

        return false;
    }
    public MAUConversationController GetConversationController()
    {
        ConversationController.gameObject.SetActive(true);
        return ConversationController;
    }
    public void ReleaseConversationController()
    {
        ConversationController.gameObject.SetActive(false);
    }

    void SetMousePointerVisible(bool visible)
    {
        UnityEngine.Cursor.visible = visible;
    }
    bool OnInputModeChange(GameEvent gameEvent, object[] param)
    {
        if (param.Length == 1)
        {
            MAUInputMode inputMode = (MAUInputMode)(int)param[0];

            SetUIBehaviour(inputMode, MAUResolutionManager.aspectRatio);

            if (MAUWorld.Instance.InputSemaphoreIsGreen && MAUWorld.Instance.Veil.State == UIElementState.Hidden 
                && !MAUWorld.Instance.LockInput)
            {
                Image _graph = null;

                switch (inputMode)
                {
                    case MAUInputMode.Mouse:
                        _graph = m_inputMouseGraph;
                        break;
                    case MAUInputMode.GamePad:
                        if (Application.platform == RuntimePlatform.PS4 || Application.platform == RuntimePlatform.XboxOne)
                        {
                            if (m_inputGamepadGraph.sprite != null)
                            {
                                m_inputGamepadGraph.sprite = null;
                            }
                        }

                        _graph = m_inputGamepadGraph;
                        break;
                    case MAUInputMode.Touch:
                        break;
                    default:
                        break;
                }

                if (Application.platform != RuntimePlatform.PS4 && Application.platform != RuntimePlatform.XboxOne)
                {
                    _graph.color = Color.white;
                    _graph.rectTransform.localScale = Vector3.one * 0.64f;
                    TweenAlphaUI.Begin(_graph.gameObject, 2.0f, 0.0f);
                    TweenScale.Begin(_graph.gameObject, 2.0f, Vector3.one);
                }
            }
        }
        return false;
    }
    bool OnResolutionChange(GameEvent gameEvent, object[] param)
    {
        if (param.Length == 3)
        {
            AspectRatio aspectRatio = (AspectRatio)(int)(param[2]);


            SetUIBehaviour(MAUWorld.Instance.InputMode, aspectRatio);

            if(MAUResolutionManager.TopSpace > 1f)
            {
                UpperStrip.gameObject.SetActive(true);
                UpperStrip.SetHeight(MAUResolutionManager.TopSpace);
            }
            else
            {
                UpperStrip.gameObject.SetActive(false);
                UpperStrip.SetHeight(1);
            }

            if(MAUResolutionManager.BottomSpace > 1f)
            {
                LowerStrip.gameObject.SetActive(true);
                LowerStrip.SetHeight(MAUResolutionManager.BottomSpace + 2);
            }
            else
            {
                LowerStrip.gameObject.SetActive(false);
                LowerStrip.SetHeight(1);
            }

            TextCanvas.anchoredPosition = new Vector2(TextCanvas.anchoredPosition.x, MAUResolutionManager.BottomSpace); 

            if (aspectRatio == AspectRatio._4_3 && MAUConstants.SPECIAL_BEHAVIOUR_4_3)
            {
                m_DefaultOptionsButtonPostion = new Vector2(-48, -72);
                m_DefaultHotspotsButtonPostion = new Vector2(48, -72);
            }
            else
            {
                m_DefaultOptionsButtonPostion = new Vector2(-48, -48);
                m_DefaultHotspotsButtonPostion = new Vector2(48, -48);
            }
        }

        return false;
    }

	void SetUIBehaviour(MAUInputMode inputMode, AspectRatio aspectRatio)
	{
		GraphicRaycaster _raycasterUI = GetComponent<GraphicRaycaster>();

		if (inputMode == MAUInputMode.GamePad)
		{
			uiBehaviour = UIBehaviour.GamePad;
			_raycasterUI.enabled = false;
            UnityEngine.Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
			SetMousePointerVisible(false);
		}
		else if (inputMode == MAUInputMode.Mouse)
		{
			uiBehaviour = aspectRatio == AspectRatio._4_3 && MAUConstants.SPECIAL_BEHAVIOUR_4_3 ? UIBehaviour.Mouse_Touch_4_3 : UIBehaviour.Mouse_Non_4_3;
			_raycasterUI.enabled = true;
            UnityEngine.Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
			SetMousePointerVisible(false);
		}
        else if (inputMode == MAUInputMode.Touch)
        {
            uiBehaviour = aspectRatio == AspectRatio._4_3 && MAUConstants.SPECIAL_BEHAVIOUR_4_3 ? UIBehaviour.Mouse_Touch_4_3 : UIBehaviour.Touch_Non_4_3;
            _raycasterUI.enabled = true;
            UnityEngine.Cursor.SetCursor(touchCursorTexture, touchCursorHotspot, CursorMode.Auto);
            SetMousePointerVisible(true);
        }

		Debug.Log("[UIControler] SetUIBehaviour: " + uiBehaviour);


		if (uiBehaviour == UIBehaviour.GamePad)
		{
			m_OptionsButton.SetActive(false);
			m_HotspotsButton.SetActive(false);
			m_InventoryButton.SetActive(false);
		}
		else if (uiBehaviour == UIBehaviour.Mouse_Touch_4_3 || uiBehaviour == UIBehaviour.Mouse_Non_4_3)
		{
			m_OptionsButton.SetActive(true);
			m_HotspotsButton.SetActive(true);
			m_InventoryButton.SetActive(false);
		}
		else if (uiBehaviour == UIBehaviour.Touch_Non_4_3)
		{
			m_OptionsButton.SetActive(true);
			m_HotspotsButton.SetActive(true);
			m_InventoryButton.SetActive(true);
		}
	}

    public float lowerUITimeToShow = 1;
    public float upperUITimeToShow = 0.5f;
    public bool ControlUIBehaviourEnabled = true;
    void ControlUIBehaviour()
	{
        if (showTempOptionsPanel)
            return;

        if (Cursor.IsVisible == false)
            return;

        if (ControlUIBehaviourEnabled == false)
			return;

		switch (uiBehaviour)
		{
			case UIBehaviour.GamePad:
				break;
			case UIBehaviour.Mouse_Non_4_3:
				if (MAUViewportManager.Instance.CurrentViewport != null)
					return;

				if (MAUWorld.Instance.LockInput)
					return;


                if (MAUResolutionManager.GetMousePositionUsingReferenceResolution().y >= MAUResolutionManager.WholeScreenReferenceResolution.y - 2)
                {
                    if(!MAUInventoryManager.Instance.IsShowing && ButtonsState == UIElementState.Hidden && !this.IsInvoking("ShowUpperUI"))
                        Invoke("ShowUpperUI", upperUITimeToShow);
                }
                else if(MAUResolutionManager.GetMousePositionUsingReferenceResolution().y < MAUResolutionManager.WholeScreenReferenceResolution.y - upperUIHideButtonsZone)
                {
                    if (this.IsInvoking("ShowUpperUI"))
                        this.CancelInvoke("ShowUpperUI");

                    if (ButtonsState == UIElementState.Showing || ButtonsState == UIElementState.Visible)
                    {
                        SetUIButtonsState(UIElementState.Hidding);
                    }
                }






				if (MAUResolutionManager.GetMousePositionUsingReferenceResolution().y <= 5 && !MAUInventoryManager.Instance.Lock)
				{
					if (!MAUInventoryManager.Instance.IsShowing && !this.IsInvoking("ShowLowerUI"))
						Invoke("ShowLowerUI", lowerUITimeToShow);
				}
				else
				{
					if (this.IsInvoking("ShowLowerUI"))
						this.CancelInvoke("ShowLowerUI");
				}

                if (MAUResolutionManager.GetMousePositionUsingReferenceResolution().y > 200 && !MAUInventoryManager.Instance.Lock)
                {
                    if (this.IsInvoking("ShowLowerUI"))
                        this.CancelInvoke("ShowLowerUI");

                    if (MAUInventoryManager.Instance.IsShowing && InventoryOpenedButUserHasNotInteractedWith)
                    {
                        MAUInventoryManager.Instance.Show(false,0);
                    }
                }
                

				break;
			case UIBehaviour.Touch_Non_4_3:
                {
                    bool szShowUIButtons =  showingLoadingMessage == false && MAUWorld.Instance.CurrentLoadedScene != "KickStart" && MAUWorld.Instance.CurrentLoadedScene != "Loading"   && MAUViewportManager.Instance.CurrentViewport == null && !MAUWorld.Instance.UIController.IsStoryBoardOpened && !MAUWorld.Instance.UIController.MenuWindowManager.IsShowing && !MAUWorld.Instance.LockInput && !MAUDialogManager.Instance.IsWorking && MAUWorld.Instance.Veil.State == UIElementState.Hidden;
                    szShowUIButtons = szShowUIButtons || UIButtonsForceShow;

                    if (UIButtonsLocked || !szShowUIButtons)
                    {
                        // Hide
                        if (ButtonsState == UIElementState.Showing || ButtonsState == UIElementState.Visible)
                        {
                            if(ButtonsState != UIElementState.Hidding)
                                SetUIButtonsState(UIElementState.Hidding);
                        }
                    }
                    else if (ButtonsState == UIElementState.Hidden)
                    {
                        // Show
                        SetUIButtonsState(UIElementState.Showing);
                    }
                }
				break;
            case UIBehaviour.Mouse_Touch_4_3:
                {
                    bool szShowUIButtons = showingLoadingMessage == false && MAUWorld.Instance.CurrentLoadedScene != "KickStart" && MAUWorld.Instance.CurrentLoadedScene != "Loading" && MAUViewportManager.Instance.CurrentViewport == null && !MAUWorld.Instance.UIController.IsStoryBoardOpened && !MAUWorld.Instance.UIController.MenuWindowManager.IsShowing && !MAUWorld.Instance.LockInput && !MAUDialogManager.Instance.IsWorking && MAUWorld.Instance.Veil.State == UIElementState.Hidden;
                    szShowUIButtons = szShowUIButtons || UIButtonsForceShow;

                    if (UIButtonsLocked || !szShowUIButtons)
                    {
                        // Hide
                        if (ButtonsState == UIElementState.Showing || ButtonsState == UIElementState.Visible)
                        {
                            if (ButtonsState != UIElementState.Hidding)
                                SetUIButtonsState(UIElementState.Hidding);
                        }
                    }
                    else if (ButtonsState == UIElementState.Hidden)
                    {
                        // Show
                        SetUIButtonsState(UIElementState.Showing);
                    }

                    if(MAUInventoryManager.Instance.CurrentInventory != null)
                    {
                        ((MAUInventory_4_3)MAUInventoryManager.Instance.CurrentInventory).ForceShow = szShowUIButtons;
                    }
                }
                break;
		}
	}
    void ShowUpperUI()
    {
        SetUIButtonsState(UIElementState.Showing);
    }
	void ShowLowerUI()
	{
        InventoryOpenedButUserHasNotInteractedWith = true;
        MAUWorld.Instance.ShowVeil(MAUInventoryManager.Instance.animationInventoryShowTime);
        MAUInventoryManager.Instance.Show(true,0);
	}

	void ShowVideoButtonsUI(bool value)
	{
		if (value)
		{
            Cursor.ForceState(MAUCursor.CursorState.Visible);
            StartCoroutine(WaitForShowVideoButtons());
		}
		else
		{
            Cursor.ForceState(MAUCursor.CursorState.Hidden);
            StartCoroutine(WaitForHideVideoButtons());
		}
	}

    IEnumerator WaitForShowVideoButtons()
    {
        yield return new WaitForSeconds(0.5f);
        m_skipVideoButtonsShowing = true;
    }

    IEnumerator WaitForHideVideoButtons()
    {
        m_skipVideoButtonsShowing = false;
        if (MAUGamePad.Instance.GamepadEnabled && m_videoButtonsGamepad != null)
        {
            if(m_videoButtonsGamepad!=null)
                m_videoButtonsGamepad.HideText(0.5f);
            while(m_videoButtonsGamepad != null && m_videoButtonsGamepad.Text.alpha > 0)
            {
                yield return null;
            }
        }
        else
        {
            m_skipVideoRoot.SetActive(false);
            yield return new WaitForSeconds(0.5f);
        }
        m_skipVideoButtonsShowing = false;
    }



	void OnLevelWasLoaded(int _iLevel)
	{
		
	}
    
    bool showTempOptionsPanel = false;


#region OnGUI NewOptionsPanel
    Rect winRect = new Rect(Screen.width * 0.25f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.5f);
    int opcSelected = -1;


    void OnGUI ()
    {

        if (showTempOptionsPanel)
            GUI.Window(290, winRect, DoMyWindow, "Options");
    }

    void DoMyWindow (int windowID)
    {
    }
#endregion

    public void ShowStoryBoard()
    {
        if (!this.IsStoryBoardOpened)
        {
            StartCoroutine(StoryBoardCoroutine(MAUSavedGamesManager.Instance.SelectedSlot));
        }
    }

	
    IEnumerator StoryBoardCoroutine(int slot)
    {
        MAUSL.LockInputAndHideCursor();

        if (MAUSavedGamesManager.Instance.SelectedSlot != slot)
		    MAUSavedGamesManager.Instance.SelectSaveSlot (slot);


        MAUWorld.Instance.ShowVeil(0.3f);

        yield return new WaitForSeconds(0.3f);
        StoryBoard.gameObject.SetActive(true);
        StoryBoard.Show();
    }
    void VuelveAPantallaChapuzaTerrorifica ()
    {
        MAUWorld.Instance.HideVeil(0.1f, false);
        UIButtonsLocked = false;
    }

    private bool saveSettingOnViewportCloseProgrammed = false;
    void ShowGamepadSkipButtons()
    {
        string texto = (m_pausedVideo ? MAUWorld.Instance.Script.GetGeneralStringText("Resume", string.Empty) : MAUWorld.Instance.Script.GetGeneralStringText("Pause", string.Empty)) + "   " + MAUWorld.Instance.Script.GetGeneralStringText("Skip", string.Empty);
        if (m_videoButtonsGamepad == null)
        {
            m_videoButtonsGamepad = MAUFloatingTextManager.Instance.ShowText(texto, 0, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.LeftDown, TextAlignment.Left, 0.5f);
        }
        else
        {
            float time = m_videoButtonsGamepad.Text.alpha > 0 ? 0 : 0.5f;
            m_videoButtonsGamepad.ShowText(texto, 0, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.LeftDown, TextAlignment.Left, time);
        }
    }
    bool OnGamepadButtonPressed(GameEvent gameEvent, object[] param)
    {
        if (param.Length != 1)
            return false;
        MAUGamePadButton pressed = (MAUGamePadButton)((int)param[0]);

        if(m_skipVideoInputEnable && !m_skipVideoButtonsShowing)
        {
            MAUViewportVideo videoViewport = (MAUViewportVideo)MAUViewportManager.Instance.CurrentViewport;
            if (videoViewport != null && videoViewport.AllowSkip)
            {
                ShowGamepadSkipButtons();
            }
        }
        else if(m_skipVideoInputEnable && m_skipVideoButtonsShowing)
        {

            switch (pressed)
            {
                case MAUGamePadButton.Accept:
                    OnPauseVideoButton();
                    ShowGamepadSkipButtons();
                    break;
                case MAUGamePadButton.Cancel:
                    OnSkipVideoButton();
                    break;
            }
        }
        else if(pressed == MAUGamePadButton.Start)
        {
            OnOptionsButton();
        }
        else if (pressed == MAUGamePadButton.StoryBoard)
        {
            OnStoryBoardButton();
        }

        if (pressed == MAUGamePadButton.RightJoystick)
        {
            SwapRadialVeilState();
        }
        

        return false;
    }
    public MAULanguageFont defaultFont;
    public MAULanguageFont[] fonts;

    Dictionary<MAULanguage, MAULanguageFont> fontDictionary = new Dictionary<MAULanguage, MAULanguageFont>();

    public Font GetLanguageFont ()
    {
        MAULanguage currentLanguage = MAUWorld.Instance.LanguageManager.CurrentLanguageEnum;

        if (!fontDictionary.ContainsKey(currentLanguage))
            return defaultFont.font;

        return fontDictionary[currentLanguage].font;
    }

    public int GetLanguageFontSizeSmall()
    {
        MAULanguage currentLanguage = MAUWorld.Instance.LanguageManager.CurrentLanguageEnum;

        if (!fontDictionary.ContainsKey(currentLanguage))
            return defaultFont.sizeSmall;

        return fontDictionary[currentLanguage].sizeSmall;
    }

    public int GetLanguageFontSizeBig()
    {
        MAULanguage currentLanguage = MAUWorld.Instance.LanguageManager.CurrentLanguageEnum;

        if (!fontDictionary.ContainsKey(currentLanguage))
            return defaultFont.sizeBig;

        return fontDictionary[currentLanguage].sizeBig;
    }

    public int GetLanguageFontSizeFloatingText()
    {
        MAULanguage currentLanguage = MAUWorld.Instance.LanguageManager.CurrentLanguageEnum;

        if (!fontDictionary.ContainsKey(currentLanguage))
            return defaultFont.sizeFloatingTexts;

        return fontDictionary[currentLanguage].sizeFloatingTexts;
    }

    public int GetLanguageFontSizeInfoItem()
    {
        MAULanguage currentLanguage = MAUWorld.Instance.LanguageManager.CurrentLanguageEnum;

        if (!fontDictionary.ContainsKey(currentLanguage))
            return defaultFont.sizeInfoItem;

        return fontDictionary[currentLanguage].sizeInfoItem;
    }
    public Vector2 GetLanguageFontOffset()
    {
        MAULanguage currentLanguage = MAUWorld.Instance.LanguageManager.CurrentLanguageEnum;

        if (!fontDictionary.ContainsKey(currentLanguage))
            return defaultFont.offset;

        return fontDictionary[currentLanguage].offset;
    }
    public Vector2 GetLanguageFontConversationOffset()
    {
        MAULanguage currentLanguage = MAUWorld.Instance.LanguageManager.CurrentLanguageEnum;

        if (!fontDictionary.ContainsKey(currentLanguage))
            return defaultFont.conversationOffset;

        return fontDictionary[currentLanguage].conversationOffset;
    }

    public float GetLanguageFontTextIconsYPos()
    {
        MAULanguage currentLanguage = MAUWorld.Instance.LanguageManager.CurrentLanguageEnum;

        if (!fontDictionary.ContainsKey(currentLanguage))
            return defaultFont.textIconsYPos;

        return fontDictionary[currentLanguage].textIconsYPos;
    }

    public Vector2 GetLanguageFontPadding()
    {
        MAULanguage currentLanguage = MAUWorld.Instance.LanguageManager.CurrentLanguageEnum;

        if (!fontDictionary.ContainsKey(currentLanguage))
            return defaultFont.padding;

        return fontDictionary[currentLanguage].padding;
    }

    public float GetLanguageFontLineSpacing()
    {
        MAULanguage currentLanguage = MAUWorld.Instance.LanguageManager.CurrentLanguageEnum;

        if (!fontDictionary.ContainsKey(currentLanguage))
            return defaultFont.lineSpacing;

        return fontDictionary[currentLanguage].lineSpacing;
    }
    public void ShowLoadingMessage(bool showText = false)
    {
        showingLoadingMessage = true;
        this.LoadingImage.gameObject.SetActive(true);
        if(showText)
            this.LoadingText.gameObject.SetActive(true);
    }
    public void HideLoadingMessage()
    {
        LoadingImage.gameObject.SetActive(false);
        LoadingText.gameObject.SetActive(false);

        showingLoadingMessage = false;
    }

    bool showingLoadingMessage;
    public bool InventoryOpenedButUserHasNotInteractedWith = false;
}
