/*
 * Persistent singleton that starts the engine once and then runs every scene change, incident
 * lookup, input lock and item use. Start creates the managers, UI canvas, veil, inventory viewport
 * and sound controller, loads the game script, registers message listeners and then simulates a
 * first level load. OpenScene saves animator and chain state as incidents and loads the target
 * scene; OnLevelWasLoaded then tracks the block letter, places players at entry points, rebuilds
 * the GameObject cache and restores saved state, and Update applies scene settings and incidents
 * one frame later. Incidents live in one committed dictionary plus pending buffers that hold
 * changes made while a save is being prepared, and LateUpdate merges them. A counter raised and
 * lowered by animation begin and end messages decides whether mouse releases become Click
 * messages, and UseItem routes inventory items to focused hotspots, collecting several items when
 * a hotspot needs more than one.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

using System.IO;
using System.Globalization;

using System.Threading;

// 1. La cámara lógica hay que setearla con SetLogicCamera()

[RequireComponent(typeof(MAUCameraControl))]
[RequireComponent(typeof(MAUViewportManager), typeof(MAUDialogManager), typeof(MAUScriptEngine), typeof(MAUHotspotManager))]
public class MAUWorld: MonoBehaviour
{
    /// <summary>
    /// Set by the first MAUWorld to run Awake; any later MAUWorld leaves it pointing at that first
    /// one.
    /// </summary>
    private static MAUWorld instance;
    /// <summary>
    /// Becomes true in Start after the listeners are registered and the resolution is changed, just
    /// before MAUWorldInitialized is sent, so it turns true before isInitialized does.
    /// </summary>
    public static bool isLoaded = false;

    public static MAUWorld Instance
    {
        get { return instance; }
    }

    // Booleans
    private bool m_bFirstRun = true;
    /// <summary>
    /// Raised by OnLevelWasLoaded for every scene except KickStart and consumed by Update on a
    /// later frame, which applies scene settings, adjusts incidents and launches any OnOpen
    /// hotspot, then clears it.
    /// </summary>
    private bool m_bDoAfterLevelLoad = false;

    /// <summary>
    /// Set only at the very end of Start, after the input mode is sent; GoToKickStart does nothing
    /// until it is true.
    /// </summary>
    private bool m_initialized = false;

    /// <summary>
    /// Written only through SetFullscreenCinematicMode, which also sets LockInput to the same
    /// value.
    /// </summary>
    private bool m_bIsFullscreenCinematic;
    
    /// <summary>
    /// Separate from the counted semaphore: Update emits clicks only when this is false and the
    /// semaphore is also zero.
    /// </summary>
    private bool lockInput = false;
    /// <summary>
    /// When true, each counted change of the input semaphore is logged with its new value and the
    /// event that caused it.
    /// </summary>
    private bool m_showSemaphore = false;

    // Managers
    private MAUViewport3D m_InventoryViewport;
    
    /// <summary>
    /// Added as a component of this object in Start, before anything else is built.
    /// </summary>
    private MAULanguageManager m_LanguageManager;
    /// <summary>
    /// Lives on its own GameObject, created in Start and kept across scene loads.
    /// </summary>
    private MAUVideoManager m_VideoManager;
    
    /// <summary>
    /// Built once by SetGameScript; later calls only update its ScreenToLoad prefix, and
    /// ClearScript drops it so the next call rebuilds it.
    /// </summary>
    private MAUScript m_Script;
    /// <summary>
    /// Committed incidents keyed by IncidentKey; AdjustIncidents, the save path and the debug log
    /// read this one.
    /// </summary>
    private Dictionary<string, MAUIIncident> m_vIncidentsDictionary = new Dictionary<string, MAUIIncident>();

    // Aquí se guardan las incidencias pendientes a aplicar porque hay que esperar
    // a que termine de escribir la información al archivo.
    // Esto no es óptimo pero es mejor que añadirlo todo como independiente y sin salvar en disco
    private Dictionary<string, MAUIIncident> m_vPendingIncidentsPrepareDictionary = new Dictionary<string, MAUIIncident>();
    /// <summary>
    /// Keys queued for removal while a save is being prepared; PullPendingIncidentsPrepare removes
    /// them from the committed dictionary after copying the pending additions.
    /// </summary>
    private HashSet<string> m_vPendingIncidentsRemovedPrepare = new HashSet<string>();

    /// <summary>
    /// Root objects of conversation scenes loaded additively, keyed by the root's name;
    /// Dictionary.Add throws if a root with the same name is added while another is still listed.
    /// </summary>
    private Dictionary<string, GameObject> m_vConversationsDictionary = new Dictionary<string, GameObject>();

    /// <summary>
    /// Taken in Start from the required MAUCameraControl on this object.
    /// </summary>
    private MAUCameraControl m_CameraControl;
    
    /// <summary>
    /// Captured from Camera.main in ApplySceneSettings; ResetLogicCamera hands it back to the
    /// camera control, so it is null until the first scene settings are applied.
    /// </summary>
    private Camera m_MainCamera;

    // Renders - By Default Cameras
    private MAUCameraRender m_CameraRender;

    /// <summary>
    /// Found by tag in ApplySceneSettings; CurrentPlayer and CurrentPlayerGameObject read the
    /// player from it and return null while it is unset.
    /// </summary>
    private MAUSceneSettings m_SceneSettings;
    
    /// <summary>
    /// Index 0 holds the entry point code for player 1 and index 1 for player 2, with -1 meaning
    /// none. OpenScene fills them from "Scene|code|code2": for "A01_Hall|3|5" they become 3 and 5,
    /// while "A01_Hall|3" sets only index 0 and leaves index 1 as it was.
    /// </summary>
    private int[] m_EntryPointID = new int[] { -1, -1 };
    
    /// <summary>
    /// Set by OpenScene to the scene being left, unless that scene is the Loading scene, and set to
    /// empty when a saved game is loaded without an entry code.
    /// </summary>
    private string m_strPreviousLoadedScene;
    /// <summary>
    /// Written by OnLevelWasLoaded from the active scene name; GoToKickStart compares it with
    /// "KickStart".
    /// </summary>
    private string m_strCurrentLoadedScene;

    public MAULanguageManager LanguageManager
    {
        get { return m_LanguageManager; }
    }

    public MAUVideoManager VideoManager
    {
        get { return m_VideoManager; }
    }

    public MAUScript Script
    {
        get { return m_Script; }
    }

    public MAUCameraControl CameraControl
    {
        get { return m_CameraControl; }
    }

    /// <summary>
    /// Has a public setter, so it is assigned from outside; nothing in this class fills it.
    /// </summary>
    public MAUCameraRender CameraRender
    {
        get { return m_CameraRender; }
        set { m_CameraRender = value; }
    }

    // En caso de ser nulos, esta primera escena cargada es la KickStart o la Loading y es a la que venimos de cargar un partida, no de la KickStart
    private char? m_previousLoadedBlock = null;
    /// <summary>
    /// The first letter of the scene name, taken only when the name has '_' at index 3 and does not
    /// start with "Conv_"; for "M05_Room" it is 'M'.
    /// </summary>
    private char? m_currentLoadedBlock = null;

    public char? PreviousLoadedBlock
    {
        get { return m_previousLoadedBlock; }
    }

    public char? CurrentLoadedBlock
    {
        get { return m_currentLoadedBlock; }
    }

    /// <summary>
    /// True after a saved-game load, when OnLevelWasLoaded runs with -1, and false after each
    /// normal scene load.
    /// </summary>
    private bool PreviousSceneWasLoadingScene = false;
    
    /// <summary>
    /// PLAYER 1 = 1
    /// PLAYER 2 = 2
    /// </summary>
    private int m_iNextScenePlayerControl = -1;
    /// <summary>
    /// 1 or 2 once ChangePlayerControl accepts a number; -1 at start and after ResetAll, and
    /// ApplySceneSettings switches it to 1 when it is still -1.
    /// </summary>
    private int m_iCurrentPlayerControl = -1;

    // UI
    private GameObject uICanvas;
    /// <summary>
    /// Taken from the canvas found or created in Start.
    /// </summary>
    private MAUUIController m_UIController;

    public GameObject UICanvas
    {
        get { return uICanvas; }
        set { uICanvas = value; }
    }

    /// <summary>
    /// Comes from the UIEventSystem prefab instantiated in Start and kept across scene loads.
    /// </summary>
    private UnityEngine.EventSystems.EventSystem m_UIEventSystem;

    /// <summary>
    /// Component on the same instantiated ItemViewport object as the inventory viewport.
    /// </summary>
    private MAUInventoryItemViewer m_InventoryViewer;

    // Debug UI
    private GameObject m_UIDebugCanvas;
    /// <summary>
    /// Exposed read-only through ShowDebug; no method here writes it.
    /// </summary>
    private bool m_bShowDebug = false;

    // Gameobjects chache
    private Dictionary<string, GameObject> m_vGameObjectsCacheDictionary = new Dictionary<string, GameObject>();

    // Items que uso
    private List<string> m_vUsingItems = new List<string>();
    /// <summary>
    /// Keys of the inventory items picked so far for a hotspot that needs several items; cleared on
    /// each level load other than KickStart and by ResetAll.
    /// </summary>
    public List<string> UsingItems
    {
        get { return m_vUsingItems; }
    }

    // Veil
    // Single Veil. We move between scenes
    public MAUVeil Veil;
    
    public MAUUIController UIController
    {
        get { return m_UIController; }
    }
    public UnityEngine.EventSystems.EventSystem UIEventSystem
    {
        get { return m_UIEventSystem; }
    }

    public MAUInventoryItemViewer InventoryViewer
    {
        get { return m_InventoryViewer; }
    }

    public bool ShowDebug
    {
        get { return m_bShowDebug; }
    }

    /// <summary>
    /// Set by ViewInventoryItem to the item whose 3D view is being opened.
    /// </summary>
    public MAUInventoryItem CurrentInventoryItem { get; set; }

    public GameObject CurrentPlayerGameObject
    {
        get { return (m_SceneSettings != null) ? m_SceneSettings.Player.gameObject : null; }
    }

    public MAUPlayer CurrentPlayer
    {
        get { return (m_SceneSettings != null) ? m_SceneSettings.Player : null; }
    }

    /// <summary>
    /// Set to false at the end of initialisation and to true by OpenPlayerViewport when a player
    /// hotspot opens.
    /// </summary>
    public bool IsPlayerViewport { get; set; }

    public bool UseDoubleClickToTeleport = true;
    /// <summary>
    /// Compares references with the single inventory viewport created in Start, so any other open
    /// viewport reads as false.
    /// </summary>
    public bool IsInventoryViewportOpen
    {
        get { return MAUViewportManager.Instance.CurrentViewport == m_InventoryViewport; }
    }

    /// <summary>
    /// True from the start of LoadConversation until OnConversationLoaded runs after the additive
    /// load.
    /// </summary>
    public bool IsLoadingConversation { get; private set; }
    
    // Sound
    private MAUSoundController soundController;

    public MAUSoundController SoundController
    {
        get { return soundController; }
        set { soundController = value; }
    }

    // Input
    public MAUInputMode InputMode;

    /// <summary>
    /// Scratch value for the semaphore handlers: the green state before the change, used to detect
    /// a change between locked and unlocked.
    /// </summary>
    bool previousGreenState = true;
    
    /// <summary>
    /// True between the LoadingGame and LoadedGame messages; OnLevelWasLoaded returns at once while
    /// it is set, and OnLoadedGame clears it before calling OnLevelWasLoaded(-1) itself.
    /// </summary>
    private bool m_bLoading = false;

    /// <summary>
    /// The setter sends LockInputChange on every assignment, even when the value does not change;
    /// only the log line depends on a change.
    /// </summary>
    public bool LockInput
    {
        get
        {
            return lockInput;
        }
        set
        {
            if (value != lockInput) {
                Debug.Log("[LockInputChanged] LockInput = " + value);
            }
            lockInput = value;
            MAUMessaging.Send(GameEvent.LockInputChange, lockInput);   
        }
    }
    
    /// <summary>
    /// Green means no counted animation is running; Update turns mouse releases into clicks only
    /// while this holds.
    /// </summary>
    public bool InputSemaphoreIsGreen
    {
        get
        {
            return (semaphore == 0);
        }
    }

    /// <summary>
    /// Raised by each begin message and lowered by each end message; every begin needs its end, or
    /// input stays locked until a saved-game load zeroes it through _ResetInputSemaphore.
    /// </summary>
    private int semaphore = 0;

    /// <summary>
    /// Maximum seconds between two mouse releases for the second to count as a double click: with
    /// 0.2, releases 0.15 s apart give Click then DoubleClick, while releases 0.3 s apart give two
    /// Clicks.
    /// </summary>
    public float timeToDetectDoubleClick = 0.2f;
    /// <summary>
    /// Time of the last single Click; it is zeroed after a double click so that a third quick
    /// release starts a new Click instead of another DoubleClick.
    /// </summary>
    private float dblClickStart;

    public bool isInitialized
    {
        get
        {
            return m_initialized;
        }
    }

    public bool AlwaysTeleportToHotspot;

    /// <summary>
    /// Stops GoToKickStart from starting its coroutine twice; cleared right after the KickStart
    /// load is requested.
    /// </summary>
    private bool goingToKickStart = false;

    public bool GoingToKickStart
    {
        get
        {
            return goingToKickStart;
        }
    }

    // Pausable managers that needs to be pausable between internal level calls
    private Dictionary<Animator, List<MAUViewport3D> > pausableAnimations = new Dictionary<Animator, List<MAUViewport3D> >();
    /// <summary>
    /// Particle systems paused by ShowVeil and resumed by HideVeil; the list can hold the same
    /// system twice.
    /// </summary>
    private List<ParticleSystem> pausableParticleSystem = new List<ParticleSystem>();

    /// <summary>
    /// Static so the delegate is built once and reused for each background load thread.
    /// </summary>
    static ThreadStart loadModulesThreadStart;

    /// <summary>
    /// Zeroes the counter directly without sending LockInputChange or UnlockInputChange, unlike the
    /// two semaphore handlers.
    /// </summary>
    private void _ResetInputSemaphore()
    {
        semaphore = 0;
    }

    private void CopySavegamesToPersistentDataPath()
    {
    }

    /// <summary>
    /// Only the first instance marks its GameObject to survive scene loads.
    /// </summary>
    private void Awake()
    {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    /// <summary>
    /// Runs as a coroutine so it can wait for the saved-games and achievements managers before
    /// building the rest; ApplyQualitySettings reads the saved configuration, so it must come after
    /// that wait. The order of steps below is the initialisation order the other systems depend on.
    /// </summary>
    IEnumerator Start()
    {
        MAUTimer.Begin("MAUEngineInit");
        
        // Initialize LanguageManager
        InitializeLanguageManager();

        // Progress
        gameObject.AddComponent<MAUProgress>();
        
        // Inicializamos aquí el Video Manager que es un singleton y no heredad de MAUGameManager
        // para que en la primera escena no de problemas con la inicialización de los Singletons al ser dependecias con AVProVideo
        // https://forum.unity.com/threads/reinitializemediaplayersbeforeplay-field-error.598898/
        InitializeVideoManager();
        
        // Loads the game script from the active scene name before the saved-games wait, so
        // MAUScript exists early.
        SetGameScript(SceneManager.GetActiveScene().name);

        // Wait for Save Games Manager to load first
        yield return StartCoroutine(MAUSavedGamesManager.Initialize());
        
        // Set Resolutions
        MAUResolutionManager.SetDefaultResolution();

        // Set Achievements Manager
        yield return StartCoroutine(MAUAchievementsManager.Initialize());

        // CAMERAS
        m_CameraControl = GetComponent<MAUCameraControl>();
        
        // Veil
        GameObject goVeil = Instantiate(Resources.Load("UI/VeilCamera"), new Vector3(3000, 2000, 4000), Quaternion.identity) as GameObject;
        // The veil prefab is placed at a fixed far position, like the item viewport below, and
        // kept across scene loads.
        if (goVeil)
        {
            Veil = goVeil.GetComponent<MAUVeil>();
        }
        // Zero duration applies the veil fade immediately.
        Veil.FadeOut(0, 0);
        DontDestroyOnLoad(goVeil);
        
        // UI
        // Hacemos primero un canvas de UI que emula a la resolución de Nexus 6.0 y así cuando detectemos el rendimiento de la máquina se pondrá la resolución de Unity a la correcta pero sin interferir con la resolución de las GUI
        // Ojo el canvas de UI tiene que estar desde el principio o mientras se carga el Script, el botón de menú no responderá.
        UnityEngine.Object[] arrayCanvas = FindObjectsOfType(typeof(MAUUIController));
        // Reuses a MAUUIController already present in the scene and instantiates the canvas prefab
        // only when none is found.
        if (arrayCanvas == null || arrayCanvas.Length == 0)
        {
            UICanvas = Instantiate(Resources.Load("UI/Canvas_UI")) as GameObject;
        }
        else
        {
            UICanvas = ((MAUUIController) arrayCanvas[0]).gameObject;
        }
        m_UIController = UICanvas.GetComponent<MAUUIController>();

        GameObject uiEventSystemGO = Instantiate(Resources.Load("UI/UIEventSystem")) as GameObject;
        m_UIEventSystem = uiEventSystemGO.GetComponent<UnityEngine.EventSystems.EventSystem>();

        // Get Viewport Item
        GameObject inventoryViewport = Instantiate(Resources.Load("3DItems/ItemViewport")) as GameObject;
        m_InventoryViewport = inventoryViewport.GetComponent<MAUViewport3D>();
        // Parks the item viewport at a fixed far point, apart from the veil position.
        m_InventoryViewport.transform.position = new Vector3(3000, 3000, 3000);

        m_InventoryViewer = inventoryViewport.GetComponent<MAUInventoryItemViewer>();

        // Canvas, event system and item viewport are kept across scene loads along with this
        // object.
        DontDestroyOnLoad(UICanvas);
        DontDestroyOnLoad(uiEventSystemGO);
        DontDestroyOnLoad(inventoryViewport);

        // Sound controller
        GameObject goSound = Instantiate<GameObject>(Resources.Load<GameObject>("Sound/MAUSoundController"));
        goSound.name = "MAUSoundController";
        SoundController = goSound.GetComponent<MAUSoundController>();

        // Simulate first level loaded to link all objects
        OnLevelWasLoaded(SceneManager.GetActiveScene().buildIndex);
        // Runs after the simulated level load and after the saved-games manager is ready, since it
        // reads the saved graphic quality.
        ApplyQualitySettings();

        IsPlayerViewport = false;

        // Add MAUWorld listeners
        MAUMessaging.AddListener(GameEvent.Click, OnClick, MAUMessaging.Priority.High);
        MAUMessaging.AddListener(GameEvent.LoadedGame, OnLoadedGame, MAUMessaging.Priority.High);
        MAUMessaging.AddListener(GameEvent.LoadingGame, OnLoadingGame, MAUMessaging.Priority.High);
        MAUMessaging.AddListener(GameEvent.SavingGame, OnSavingGame, MAUMessaging.Priority.High);
        MAUMessaging.AddListener(GameEvent.SavedGame, OnSavedGame, MAUMessaging.Priority.High);
        MAUMessaging.AddListener(GameEvent.InputModeChange, OnInputModeChange, MAUMessaging.Priority.Highest);


        // Lock input semaphore listeners
        MAUMessaging.AddListener(GameEvent.LockInputSemaphoreIncrement, OnIncreaseInputSemaphore, MAUMessaging.Priority.Highest);
        // Each begin event raises the semaphore and the matching end event lowers it, so every one
        // of these messages must come in balanced pairs.
        MAUMessaging.AddListener(GameEvent.LockInputSemaphoreDecrement, OnDecreaseInputSemaphore, MAUMessaging.Priority.Highest);
        MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationBegin, OnIncreaseInputSemaphore, MAUMessaging.Priority.Highest);
        MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, OnDecreaseInputSemaphore, MAUMessaging.Priority.Highest);
        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationBegin, OnIncreaseInputSemaphore, MAUMessaging.Priority.Highest);
        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnDecreaseInputSemaphore, MAUMessaging.Priority.Highest);
        
        // Inventory items semaphore
        MAUMessaging.AddListener(GameEvent.ItemsToUseWithWindowsOpenAnimationBegin, OnIncreaseInputSemaphore, MAUMessaging.Priority.Highest);
        MAUMessaging.AddListener(GameEvent.ItemsToUseWithWindowsOpenAnimationEnd, OnDecreaseInputSemaphore, MAUMessaging.Priority.Highest);
        MAUMessaging.AddListener(GameEvent.ItemsToUseWithWindowsCloseAnimationBegin, OnIncreaseInputSemaphore, MAUMessaging.Priority.Highest);
        MAUMessaging.AddListener(GameEvent.ItemsToUseWithWindowsCloseAnimationEnd, OnDecreaseInputSemaphore, MAUMessaging.Priority.Highest);

        MAUMessaging.AddListener(GameEvent.InventoryAnimationBegin, OnIncreaseInputSemaphore, MAUMessaging.Priority.Highest);
        MAUMessaging.AddListener(GameEvent.InventoryAnimationEnd, OnDecreaseInputSemaphore, MAUMessaging.Priority.Highest);
        MAUMessaging.AddListener(GameEvent.TakingObjectAnimationBegin, OnIncreaseInputSemaphore, MAUMessaging.Priority.Highest);
        MAUMessaging.AddListener(GameEvent.TakingObjectAnimationEnd, OnDecreaseInputSemaphore, MAUMessaging.Priority.Highest);

        MAUResolutionManager.ChangeResolution();

        isLoaded = true;
        
        MAUMessaging.Send(GameEvent.MAUWorldInitialized, null);
        
        // Input starts locked at the end of initialisation; Update emits no Click until something
        // sets LockInput back to false.
        LockInput = true;
        
        // Lip sync and expression data load on a background thread only when the game starts from
        // the KickStart scene; from any other scene they load synchronously here.
        LoadOtherModules(SceneManager.GetActiveScene().name == "KickStart");

        // Set InputMode on init
        if (MAUSavedGamesManager.Instance.config.inputMode == null || MAUSavedGamesManager.Instance.config.inputMode == string.Empty)
        {
            // With no saved input mode the choice follows whether a gamepad is present. A saved
            // GamePad mode is kept only when a pad is present, and any other saved value, Touch
            // included, becomes Mouse.
            if (MAUGamePad.isGamePadPresent)
            {
                MAUMessaging.Send(GameEvent.InputModeChange, MAUInputMode.GamePad);
            }
            else
            {
                MAUMessaging.Send(GameEvent.InputModeChange, MAUInputMode.Mouse);
            }
        }
        else
        {
            if (MAUSavedGamesManager.Instance.config.inputMode == MAUInputMode.GamePad.ToString() && MAUGamePad.isGamePadPresent)
            {
                MAUMessaging.Send(GameEvent.InputModeChange, MAUInputMode.GamePad);
            }
            else
            {
                MAUMessaging.Send(GameEvent.InputModeChange, MAUInputMode.Mouse);
            }
        }

        Debug.Log("[MAUWorld] Initialized succesfully");

        m_initialized = true;

        // Called after m_initialized is set to true.
        MAUInfoMsg.Initialize();
        
        MAUTimer.End("MAUEngineInit");
    }

    /// <summary>
    /// The Prepare steps always run on the calling thread. When asyncLoad is true only the two Load
    /// calls move to a new thread that is started and never joined, so Start can finish while the
    /// data is still loading.
    /// </summary>
    private void LoadOtherModules(bool asyncLoad)
    {
        // Lip sync data
        MAULipSync.PrepareLipSyncDataResources();

        // Expressions data
        MAUExpressionsData.PrepareAssets();

        if (asyncLoad)
        {
            if (loadModulesThreadStart == null) {
                loadModulesThreadStart = () =>
                        {
                            MAULipSync.LoadLipSyncData();

                            MAUExpressionsData.Load();
                        };
            }
            Thread loadModulesThread = new Thread(loadModulesThreadStart);
            
                loadModulesThread.Start();
        }
        else
        {
            MAULipSync.LoadLipSyncData();

            // Expressions data
            MAUExpressionsData.Load();
        }
    }

    /// <summary>
    /// Viewport open and close begin messages that carry a single full-screen MAUViewport3D are
    /// ignored. Any other begin raises the counter, and a LockInputChange is sent only when it
    /// leaves zero: with two overlapping animations, 0 to 1 sends it and 1 to 2 sends nothing.
    /// </summary>
    private bool OnIncreaseInputSemaphore(GameEvent gameEvent, object[] param)
    {
        if (gameEvent == GameEvent.ViewportOpenAnimationBegin || gameEvent == GameEvent.ViewportCloseAnimationBegin)
        {
            if (param.Length == 1)
            {
                MAUViewport3D vp = param[0] as MAUViewport3D;

                if (vp.IsFullScreen)
                {
                    // No interesa por que esta animación no nos bloquea
                    return false;
                }
            }
        }

        previousGreenState = InputSemaphoreIsGreen;

        semaphore++;

        if (previousGreenState != InputSemaphoreIsGreen)
        {
            // After an increment the count is nonzero exactly when input just became locked, so
            // this picks LockInputChange.
            MAUMessaging.Send((semaphore != 0 ? GameEvent.LockInputChange : GameEvent.UnlockInputChange));
        }

        if (m_showSemaphore)
        {
            Debug.Log("[LockInputSemaphore] " + semaphore + " [ADD] [" + gameEvent.ToString() + "]");
        }

        return false;
    }

    /// <summary>
    /// Mirrors the increment: full-screen viewport end messages are skipped so that the count stays
    /// balanced with the begin side, and UnlockInputChange goes out only when the count returns to
    /// zero. An end without a begin drives the count to -1, which also reads as not green.
    /// </summary>
    private bool OnDecreaseInputSemaphore(GameEvent gameEvent, object[] param)
    {
        if (gameEvent == GameEvent.ViewportOpenAnimationEnds || gameEvent == GameEvent.ViewportCloseAnimationEnds)
        {
            if (param.Length == 1)
            {
                MAUViewport3D vp = param[0] as MAUViewport3D;

                if (vp.IsFullScreen)
                {
                    // No interesa por que esta animación no nos bloquea
                    return false;
                }
            }
        }

        previousGreenState = InputSemaphoreIsGreen;

        semaphore--;

        if (previousGreenState != InputSemaphoreIsGreen)
        {
            MAUMessaging.Send((semaphore != 0 ? GameEvent.LockInputChange : GameEvent.UnlockInputChange));
        }

        if (m_showSemaphore)
        {
            Debug.Log("[LockInputSemaphore] " + semaphore + " [SUB] [" + gameEvent.ToString() + "]");
        }

        return false;
    }

    /// <summary>
    /// Removes the click, load and save listeners registered in Start.
    /// </summary>
    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.Click, OnClick);
        MAUMessaging.RemoveListener(GameEvent.LoadedGame, OnLoadedGame);
        MAUMessaging.RemoveListener(GameEvent.LoadingGame, OnLoadingGame);
        MAUMessaging.RemoveListener(GameEvent.SavingGame, OnSavingGame);
        MAUMessaging.RemoveListener(GameEvent.SavedGame, OnSavedGame);
    }

    private void InitializeLanguageManager()
    {
        m_LanguageManager = gameObject.AddComponent<MAULanguageManager>();
    }

    private void InitializeVideoManager()
    {
        GameObject goVideoManager = new GameObject("VideoManager");
        m_VideoManager = goVideoManager.AddComponent<MAUVideoManager>();
        DontDestroyOnLoad(goVideoManager);
    }

    /// <summary>
    /// Writes the current animator and chain states into incidents when saving starts, so they go
    /// out with the save.
    /// </summary>
    private bool OnSavingGame(GameEvent gameEvent, params object[] param)
    {
        SaveCurrentSceneState();
        
        return false;
    }

    private bool OnSavedGame(GameEvent gameEvent, params object[] param)
    {
        return false;
    }
    
    /// <summary>
    /// Covers the screen with the veil over one second, stops the dialog and any conversation, and
    /// sets m_bLoading so that scene loads triggered while the game is restored skip
    /// OnLevelWasLoaded.
    /// </summary>
    private bool OnLoadingGame(GameEvent gameEvent, params object[] param)
    {
        ShowVeil(1);

        MAUDialogManager.Instance.StopDialog();

        if (MAUDialogManager.Instance.IsShowingConversation)
        {
            MAUDialogManager.Instance.StopConversation();
        }
        
        m_bLoading = true;
        
        return false;
    }
        
    /// <summary>
    /// Clears m_bLoading before calling OnLevelWasLoaded, which would otherwise return at once; -1
    /// selects the saved-game path that zeroes both semaphores and resets the block tracking.
    /// </summary>
    private bool OnLoadedGame(GameEvent gameEvent, params object[] param)
    {
        HideVeil(1);
        SetFullscreenCinematicMode(false);

        m_bLoading = false;

        SoundController.GeneralSoundPaused = false;
        
        OnLevelWasLoaded(-1);
        
        return false;
    }

    private bool OnClick(GameEvent gameEvent, params object[] param)
    {
        // Stores the click position in reference resolution coordinates for other code to read
        // through MAUUtils.
        MAUUtils.LastClickPosition = MAUResolutionManager.GetMousePositionUsingReferenceResolution();
        return false;
    }

    private bool OnInputModeChange(GameEvent gameEvent, object[] param)
    {
        // Expects the new mode as the only parameter; with any other parameter count InputMode
        // stays unchanged.
        if (param.Length == 1)
        {
            InputMode = (MAUInputMode) param[0];
        }
        return false;
    }

    private void ApplyQualitySettings()
    {
        Debug.Log("[MAUWorld] GPU: " + SystemInfo.graphicsDeviceName + " (" + SystemInfo.graphicsMemorySize + "MB)");

        // Desktop builds use the saved graphic quality and 60 fps, consoles set FXAA and PS4 also
        // caps at 60, mobile forces quality 0 and 30 fps, and platforms not listed keep the Unity
        // defaults.
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                int qualityLevel = (int)MAUSavedGamesManager.Instance.config.GetGraphicQuality();
                QualitySettings.SetQualityLevel(qualityLevel);
                MAUAntialiasing.antialiasMode = AAMode.FXAA2;
                Application.targetFrameRate = 60;
                break;
            case RuntimePlatform.XboxOne:
                MAUAntialiasing.antialiasMode = AAMode.FXAA2;
                break;
            case RuntimePlatform.PS4:
                MAUAntialiasing.antialiasMode = AAMode.FXAA2;
                Application.targetFrameRate = 60;
                break;
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                QualitySettings.SetQualityLevel(0);
                Application.targetFrameRate = 30;
                break;
            case RuntimePlatform.PSM:
                break;
        }
    }

    private void ApplySceneSettings()
    {
        // Runs from Update one frame after a level load, once the scene objects exist.
        GameObject gameObject = GameObject.FindGameObjectWithTag("SceneSettings");

        if (gameObject != null) {

            m_MainCamera = Camera.main;

            m_SceneSettings = gameObject.GetComponent<MAUSceneSettings>();

            if (m_SceneSettings != null) {
                // Config buttons
                
                MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Single);
                MAUInventoryManager.Instance.SetPlayerButtonSprite(1, m_SceneSettings.PlayerOneSprite);
                
                // Player 1 takes control when no player was chosen yet; a number stored by
                // GiveNextLevelControlToPlayerNumber then overrides it and is consumed, so calling
                // it with 2 before a scene change makes the new scene start with player 2.
                if (CurrentPlayerControl == -1)
                {
                    ChangePlayerControl(1);
                }
                
                if (m_iNextScenePlayerControl != -1)
                {
                    ChangePlayerControl(m_iNextScenePlayerControl);
                    m_iNextScenePlayerControl = -1;
                }
                
                if (m_SceneSettings.PlayerTwo != null)
                {
                    MAUInventoryManager.Instance.SetPlayerButtonSprite(2, m_SceneSettings.PlayerTwoSprite);
                }
                
                if (m_SceneSettings.InventoryItemsFile != null) {
                    MAUInventoryManager.Instance.SetupInventoryItems(m_SceneSettings.InventoryItemsFile, m_InventoryViewer);
                }
                
                // Sent only when the SceneSettings object and its MAUSceneSettings component are
                // both found.
                MAUMessaging.Send(GameEvent.SceneSettingsApplied);
            }
            else {
                Debug.LogError("[MAUWorld] SceneSettings no encontrado!");
            }
        }
        else {
            Debug.LogError("[MAUWorld] GameObject con Tag SceneSettings no encontrado!");
        }
    }

    private void AdjustIncidents()
    {
        Scene activeScene = SceneManager.GetActiveScene();
        // Nos saltamos la KickStart
        if (activeScene.name != "KickStart")
        {
            // The screen code is the first three characters of the scene name, so "M05_Room" gives
            // "M05"; only incidents with that ScreenCode are applied.
            string screenCode = SceneManager.GetActiveScene().name.Substring(0, 3);

            foreach (KeyValuePair<string, MAUIIncident> kvp in m_vIncidentsDictionary)
            {
                if (kvp.Value is MAUIncidentHotspot)
                {
                    MAUIncidentHotspot incidentHotspot = kvp.Value as MAUIncidentHotspot;

                    if (incidentHotspot.ScreenCode == screenCode)
                    {
                        // Hotspot Enabled / Disabled / Removed
                        if (incidentHotspot.CurrentStatus == "Enabled")
                        {
                            // Item hotspots are registered under their full name plus "_Item", so
                            // the suffix is added before the lookup. Status strings other than
                            // Enabled, Disabled and Removed leave the hotspot as it is.
                            MAUHotspotManager.Instance.EnableHotspot(incidentHotspot.HotspotFullName + (incidentHotspot.IsItemHotspot ? "_Item" : string.Empty));
                        }
                        else if (incidentHotspot.CurrentStatus == "Disabled")
                        {
                            MAUHotspotManager.Instance.DisableHotspot(incidentHotspot.HotspotFullName + (incidentHotspot.IsItemHotspot ? "_Item" : string.Empty));
                        }
                        else if (incidentHotspot.CurrentStatus == "Removed")
                        {
                            MAUHotspotManager.Instance.RemoveHotspot(incidentHotspot.HotspotFullName + (incidentHotspot.IsItemHotspot ? "_Item" : string.Empty));
                        }
                    }
                }
                else if (kvp.Value is MAUIncidentGameObject) {
                    MAUIncidentGameObject incidentGO = kvp.Value as MAUIncidentGameObject;

                    if (incidentGO.ScreenCode == screenCode) {
                        // GetGameObject falls back to GameObject.Find, which finds only active
                        // objects, so an object saved as Disabled must be in the cache for a later
                        // Enabled status to reach it.
                        GameObject go = GetGameObject(incidentGO.GameObjectName);

                        // Chequeamos si existe en escena
                        if (go != null) {

                            // Enabled / Disabled / Removed
                            if (incidentGO.CurrentStatus == "Enabled") {
                                go.SetActive(true);
                            }
                            else if (incidentGO.CurrentStatus == "Disabled") {
                                go.SetActive(false);
                            }
                            else if (incidentGO.CurrentStatus == "Removed") {
                                Destroy(go);
                            }
                        }
                        else {
                            Debug.LogError("[MAUWorld] Ajustando incidencias. El game object '" + incidentGO.GameObjectName + "' no existe en la escena o está deshabilitado. Agrégalo a la caché.");
                        }
                    }
                }
            }
        }
        // Sent even for KickStart, where no incident is applied.
        MAUMessaging.Send(GameEvent.IncidentsAdjusted);
    }

    private void SetGameScript(string _strScreenLoaded)
    {
        // A new script is needed when there is none or when the scene name does not start with the
        // stored prefix. Only the first case builds and loads a script; the second only updates
        // ScreenToLoad, for example from "K01" to "K02" when "K02_Street" loads.
        bool needsNewScript = false;
        
        // Check if need new Script
        if (m_Script == null) {
            needsNewScript = true;
        }
        else {
            if (!_strScreenLoaded.StartsWith(m_Script.ScreenToLoad)) {
                needsNewScript = true;
            }
        }
        
        if (!needsNewScript) return;
        
        // The prefix is the text before the first underscore of the scene name.
        string screenCode = _strScreenLoaded.Split(new char[] {'_'})[0];

        if (m_Script == null) {
            
        m_Script = gameObject.AddComponent<MAUScript>();

        // A missing XMLDate leaves the XML date at its maximum and a missing BINDate leaves the
        // binary date at its minimum, so either missing file selects the XML path; with equal
        // dates the binary data wins. ParseExact throws if a date file does not match the format.
        DateTime dateXML = DateTime.MaxValue;
        DateTime dateBin = DateTime.MinValue;

        TextAsset txtAssetXMLDate = Resources.Load("GameScripts/XMLDate") as TextAsset;
        if (txtAssetXMLDate != null) {
            dateXML = DateTime.ParseExact(txtAssetXMLDate.text, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);

            Resources.UnloadAsset(txtAssetXMLDate);
        }

        TextAsset txtAssetBinDate = Resources.Load("GameScripts/BINDate") as TextAsset;
        if (txtAssetBinDate != null) {
            dateBin = DateTime.ParseExact(txtAssetBinDate.text, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);

            Resources.UnloadAsset(txtAssetBinDate);
        }

        m_Script.ScriptDataFile = Resources.Load("GameScripts/ScriptData") as TextAsset;

        // The binary data is used only when it is at least as new as the XML date and the
        // ScriptData asset exists.
        bool existBinFile = (dateBin >= dateXML) && (m_Script.ScriptDataFile != null);

        if (!existBinFile)
        {
            m_Script.ScriptFile = Resources.Load("GameScripts/Script") as TextAsset;
            m_Script.ConversationsFile = Resources.Load("GameScripts/Conversations") as TextAsset;
            m_Script.VideosFile = Resources.Load("GameScripts/Videos") as TextAsset;
            m_Script.ItemsScriptFile = Resources.Load("GameScripts/Items") as TextAsset;
            m_Script.GeneralStringsFile = Resources.Load("GameScripts/GeneralStrings") as TextAsset;
            
            // Load the script
            m_Script.LoadScript();
        
            // After parsing the XML sources the parsed data is serialized with
            // SerializeScriptData.
            m_Script.SerializeScriptData();
        }
        else {
            m_Script.DeserializeScriptData();
        }
        }

        m_Script.ScreenToLoad = screenCode;
        
        // Forces a garbage collection after the load or prefix change.
        GC.Collect();
    }

    public void ClearScript()
    {
        // The next SetGameScript call builds and loads the script again from the resources.
        m_Script = null;
        GC.Collect();
    }

    void Update()
    {
        // Double click detection using this system to avoid time Scale problem
        if (InputSemaphoreIsGreen && Input.GetMouseButtonUp(0) && !LockInput && InputMode != MAUInputMode.GamePad)
        {
            // Mouse releases, not presses, are counted, and only while the semaphore is green,
            // LockInput is false and the input mode is not GamePad; this block runs before the
            // first-frame check, so clicks are handled from the first frame.
            if (Time.time - dblClickStart < timeToDetectDoubleClick)
            {
                MAUMessaging.Send(GameEvent.DoubleClick, null);
                dblClickStart = 0;
            }
            else
            {
                MAUMessaging.Send(GameEvent.Click, null);
                dblClickStart = Time.time;
            }
        }
        
        // The first Update only clears this flag, so the deferred level work queued by the
        // simulated load in Start runs on a later frame.
        if (m_bFirstRun)
        {
            m_bFirstRun = false;
            
            return;
        }        
        
        if (m_bDoAfterLevelLoad)
        {
            // Se hace hasta la siguiente trama
            ApplySceneSettings();

            // Scene settings go first so that the player and inventory exist before hotspot and
            // GameObject incidents are applied and before LevelFullyLoaded is sent.
            AdjustIncidents();

            MAUMessaging.Send(GameEvent.LevelFullyLoaded);

            // Comprobar si tenemos un hotspot OnOpen y lanzarlo automáticamente
            if (MAUHotspotManager.Instance.HotspotsDictionary.ContainsKey("OnOpen"))
            {
                Debug.Log("[MAUWorld] Hotspot OnOpen encontrado!");
                // Expects the "OnOpen" group to hold a hotspot also keyed "OnOpen". It opens when
                // its incident is Enabled or when no incident is found; GetIncident logs an error
                // in that second case.
                MAUHotspot hotspotOnOpen = MAUHotspotManager.Instance.HotspotsDictionary["OnOpen"]["OnOpen"];
                MAUIncidentHotspot incidentHotspot = Instance.GetIncident(hotspotOnOpen.IncidentKey) as MAUIncidentHotspot;

                if (incidentHotspot != null)
                {
                    if (incidentHotspot.CurrentStatus == "Enabled")
                    {
                        MAUHotspotManager.Instance.OpenHotspot(hotspotOnOpen, true);
                    }
                }
                else
                {
                    MAUHotspotManager.Instance.OpenHotspot(hotspotOnOpen, true);
                }
            }

            m_bDoAfterLevelLoad = false;
            return;
        }
    }

    private void LateUpdate()
    {
        // Marks the cached mouse position stale so that the first read in the next frame samples
        // the mouse again.
        MAUInput.SetDirty();

        // Merges incident changes made during save preparation once that preparation has ended.
        PullPendingIncidentsPrepare();
    }

    public void ClearCache()
    {
        ClearGameObjectsCache();
    }

    public string GetGeneralStringTranslatedText(string _strKey, string _strLanguageCode)
    {
        // Both string lookups go through the script, so they need SetGameScript to have run.
        return Script.GetGeneralStringText(_strKey, _strLanguageCode);
    }

    public MAUScriptGeneralString GetGeneralString(string _strKey)
    {
        return Script.GetGeneralString(_strKey);
    }

    public bool CheckUsingItem(MAUInventoryItem _item)
    {
        // Matches by item Key against the keys collected for a multi-item hotspot.
        return m_vUsingItems.Contains(_item.Key);
    }

    public bool IsCursorRefreshing
    {
        get
        {
            return ProMouse.Instance.MouseBusy;
        }
    }

    public bool IsFullscreenCinematic
    {
        get
        {
            return m_bIsFullscreenCinematic;
        }
    }

    public void SetFullscreenCinematicMode(bool _bEnable)
    {
        m_bIsFullscreenCinematic = _bEnable;
        // Entering cinematic mode locks input and leaving it unlocks it, whatever LockInput was
        // before.
        LockInput = _bEnable;
        MAUMessaging.Send(GameEvent.FullscreenCinematicModeChange, m_bIsFullscreenCinematic);
    }

    public MAUIIncident GetIncident(string _strKey)
    {
        // Pending incidents are checked first, so one registered during save preparation is
        // visible immediately; a missing key logs an error and returns null.
        if (m_vPendingIncidentsPrepareDictionary.ContainsKey(_strKey))
        {
            return m_vPendingIncidentsPrepareDictionary[_strKey];
        }

        if (m_vIncidentsDictionary.ContainsKey(_strKey))
        {            
            return m_vIncidentsDictionary[_strKey];
        }

        Debug.LogError("[MAUIncident] Incident " + _strKey + " doesn't exist");

        return null;
    }
    
    public bool HasIncident(string _strKey)
    {
        // Does not consult the removal queue, so a key queued for removal still reports true until
        // the pending changes are merged.
        return m_vPendingIncidentsPrepareDictionary.ContainsKey(_strKey) ||  m_vIncidentsDictionary.ContainsKey(_strKey);
    }

    public Dictionary<string, MAUIIncident> IncidentsDictionary
    {
        get
        {
            return m_vIncidentsDictionary;
        }
    }

    public Dictionary<string, MAUIIncident> PendingIncidentsPrepareDictionary
    {
        get
        {
            return m_vPendingIncidentsPrepareDictionary;
        }
    }

    public HashSet<string> PendingIncidentsRemovedPrepare
    {
        get
        {
            return m_vPendingIncidentsRemovedPrepare;
        }
    }

    public bool RegisterIncident(MAUIIncident _incident)
    {
        // A key already present in either dictionary is rejected with an error and false. During
        // save preparation new incidents wait in the pending dictionary so they do not change the
        // set being written.
        if (m_vPendingIncidentsPrepareDictionary.ContainsKey(_incident.IncidentKey))
        {
            Debug.LogError("[MAUIncident] Incident previously registered! Key: " + _incident.IncidentKey + " / Type: " + _incident.IncidentType);
            return false;
        }
        if (m_vIncidentsDictionary.ContainsKey(_incident.IncidentKey))
        {
            Debug.LogError("[MAUIncident] Incident previously registered! Key: " + _incident.IncidentKey + " / Type: " + _incident.IncidentType);
            return false;
        }
        if (MAUSavedGamesManager.Instance != null && MAUSavedGamesManager.Instance.isPreparingSave)
        {
            // Guardamos momentaneamente en la lista de pendientes hasta que termine de guardar incidencias
            m_vPendingIncidentsPrepareDictionary.Add(_incident.IncidentKey, _incident);
        } else
        {
            // Si guardamos directamente no hay problemas
            m_vIncidentsDictionary.Add(_incident.IncidentKey, _incident);
        }
        return true;
    }

    public bool UnregisterIncident(string key)
    {
        // Looks only in the committed dictionary, so an incident that is only pending returns
        // false; during save preparation the key is queued and removed later.
        if (m_vIncidentsDictionary.ContainsKey(key))
        {
            if (MAUSavedGamesManager.Instance != null && MAUSavedGamesManager.Instance.isPreparingSave)
            {
                m_vPendingIncidentsRemovedPrepare.Add(key);
            }
            else
            {
                m_vIncidentsDictionary.Remove(key);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Migrate pending incidents that will be saved in next SaveIncidents() call
    /// </summary>
    private void PullPendingIncidentsPrepare()
    {
        // Skipped while no saved-games manager exists or a save is being prepared. Additions
        // overwrite committed entries with the same key and removals run after them, so a key both
        // added and queued for removal ends up removed.
        if (MAUSavedGamesManager.Instance != null && !MAUSavedGamesManager.Instance.isPreparingSave)
        {
            if (m_vPendingIncidentsPrepareDictionary.Count > 0 || m_vPendingIncidentsRemovedPrepare.Count > 0)
            {
                Debug.Log("[MAUWorld] Volcando incidencias pendientes!!! => Changed: " + m_vPendingIncidentsPrepareDictionary.Count + " Removed: " + m_vPendingIncidentsRemovedPrepare.Count);
                // Incorporamos
                foreach (KeyValuePair<string, MAUIIncident> k in m_vPendingIncidentsPrepareDictionary)
                {
                    m_vIncidentsDictionary[k.Key] = k.Value;
                }

                // los eliminamos
                foreach (string key in m_vPendingIncidentsRemovedPrepare)
                {
                    m_vIncidentsDictionary.Remove(key);
                }

                m_vPendingIncidentsPrepareDictionary.Clear();
                m_vPendingIncidentsRemovedPrepare.Clear();
            }
        }
    }

    public bool CheckIncident(string _strIncident, string _strCheckValue)
    {
        // Null or empty arguments give false without a lookup; otherwise the status must equal the
        // check value exactly, and a missing incident gives false after GetIncident logs its
        // error.
        if (string.IsNullOrEmpty(_strIncident) || string.IsNullOrEmpty(_strCheckValue))
        {
            return false;
        }

        MAUIIncident incidentRef = GetIncident(_strIncident);

        if (incidentRef != null)
        {
            return (incidentRef.CurrentStatus.Equals(_strCheckValue));
        }

        return false;
    }

    public void OpenPlayerViewport(int _iPlayer, bool fromCenter = false)
    {
        // Takes the first player hotspot of that player whose incidents all pass, opens the
        // viewport named HotspotName plus "Viewport" and then the hotspot itself; when none
        // passes, nothing opens and IsPlayerViewport is left unchanged.
        foreach (MAUScenePlayerHotspot playerHotspot in MAUSceneSettings.Instance.PlayerHotspots)
        {
            if (playerHotspot.PlayerNumber == _iPlayer)
            {
                // Check if it has player incidents
                bool playeableHotspot = true;
                foreach (string incidentCode in playerHotspot.IncidentsToCheck)
                {
                    if (! MAUUtils.CheckIncident(incidentCode))
                    {
                        playeableHotspot = false;
                        break;
                    }
                }

                if (playeableHotspot)
                {
                    IsPlayerViewport = true;
                    MAUViewportManager.Instance.OpenViewport(playerHotspot.HotspotName + "Viewport", false, fromCenter, true);
                    MAUHotspotManager.Instance.OpenHotspot(playerHotspot.HotspotName, true);
                    break;
                }
            }
        }
    }

    public void OpenScene(string _strOpenScene, bool _bResetAll = false)
    {
        // With _bResetAll the inventory is emptied before leaving the scene.
        if (_bResetAll)
        {
            MAUInventoryManager.Instance.Clear();
        }

        Debug.Log("[MAUWorld][OpenScene] Opening scene");

        // Queued dialog, the current dialog and all viewports are closed before the target string
        // is parsed, even when it turns out to be malformed.
        MAUDialogManager.Instance.FlushQueue();
        MAUDialogManager.Instance.StopDialog();
        MAUViewportManager.Instance.CloseAllViewports();

        string[] tokensScene = _strOpenScene.Split('|');

        if (tokensScene.Length > 1)
        {
            if (tokensScene.Length == 2)
            {
                Debug.Log("[MAUWorld][OpenScene] Opening scene " + tokensScene[0] + " with code " + tokensScene[1]);
                // int.Parse throws when an entry code is not numeric; any tokens after the third
                // are ignored.
                m_EntryPointID[0] = int.Parse(tokensScene[1]);                
            }
            else
            {
                Debug.Log("[MAUWorld][OpenScene] Opening scene " + tokensScene[0] + " with code " + tokensScene[1] + "and second code " + tokensScene[2]);
                m_EntryPointID[0] = int.Parse(tokensScene[1]);
                m_EntryPointID[1] = int.Parse(tokensScene[2]);
            }

            Scene activeScene = SceneManager.GetActiveScene();
            
            // State is saved only when leaving a real scene, not the Loading scene, which is also
            // not remembered as the previous scene.
            if (activeScene.name != "Loading")
            {
                m_strPreviousLoadedScene = SceneManager.GetActiveScene().name;
                SaveCurrentSceneState();
            }

            Debug.Log("[MAUWorld][OpenScene] Loading scene");

            StartCoroutine(LoadSceneAync(tokensScene[0]));
        }
        else
        {
            // A name without an entry code is accepted only while a saved game is loading; both
            // entry points go back to -1 so no EntryPoint is launched.
            if (MAUSavedGamesManager.Instance.isLoading)
            {
                m_EntryPointID[0] = m_EntryPointID[1] = -1;
                Debug.Log("[MAUWorld][OpenScene] Loading SavedGame without entryPoint code");
                // Si cargamos una partida reiniciamos los valores de los handlers
                m_strPreviousLoadedScene = string.Empty;
                
                StartCoroutine(LoadSceneAync(tokensScene[0]));
            }
            else
            {
                Debug.LogError("[MAUWorld][OpenScene] ERROR: You must use the following format: <SceneName>|<EntranceCode>");
            }
        }
    }
    
    // No entiendo por qué pero añade estos mensajes al volver de la conversación.
    // "[MAUWorld][OnLevelWasLoaded] Animator incident registered! M05_Char_Alva"
    // "[MAUWorld][OnLevelWasLoaded] Chain incident registered! Chain"
    private IEnumerator LoadSceneAync(string name)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(name);

        // The loading message is shown for every load, with true when the target is the Loading
        // scene itself.
        if (UIController != null)
        {
            UIController.ShowLoadingMessage(name == "Loading");
        }
        
        yield return async;
        
        // After the load finishes the message is hidden, except when the target was the Loading
        // scene.
        if (name != "Loading")
        {
            if (UIController != null)
            {
                UIController.HideLoadingMessage();
            }
        }
    }

    private void SaveCurrentSceneState()
    {
        // Guardamos el estado de los animators que hay y mientras estén en previousScene
        Animator[] anims = FindObjectsOfType<Animator>();
        foreach (Animator anim in anims)
        {
            if (anim != null)
            {
                if (anim.runtimeAnimatorController != null)
                {
                    // Keys have the form scene_object_Animation, so two animators on objects with
                    // the same name in one scene share one incident.
                    string strIncidentKey = SceneManager.GetActiveScene().name + "_" + anim.gameObject.name + "_Animation";

                    MAUIncidentAnimation incidentAnimation = null;
                    // When no incident exists yet, a new MAUIncidentAnimation is created with this
                    // key; an existing one is fetched and updated.
                    if (!HasIncident(strIncidentKey))
                    {
                        incidentAnimation = new MAUIncidentAnimation(strIncidentKey, new List<string>());
                        Debug.Log("[MAUWorld][OnLevelWasLoaded] Animator incident registered! " + anim.gameObject.name);
                    }
                    else
                    {
                        incidentAnimation = GetIncident(strIncidentKey) as MAUIncidentAnimation;
                    }

                    if (incidentAnimation != null)
                    {
                        // Only layer 0 is recorded: its state hash and normalized time, which the
                        // restore in OnLevelWasLoaded plays back.
                        incidentAnimation.AnimationStateHash = anim.GetCurrentAnimatorStateInfo(0).fullPathHash;
                        incidentAnimation.AnimationStateNormalizedTime = anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
                    }
                }
            }
        }

        MAUChain[] chains = FindObjectsOfType<MAUChain>();

        foreach (MAUChain chain in chains) {
            if (chain != null) {
                // Chains follow the same scheme with a _Chain suffix: an existing incident is
                // updated from the chain, otherwise a new one is created from it.
                string strIncidentKey = SceneManager.GetActiveScene().name + "_" + chain.gameObject.name + "_Chain";

                MAUIncidentChain incidentChain = null;
                if (HasIncident(strIncidentKey)) {
                    incidentChain = GetIncident(strIncidentKey) as MAUIncidentChain;
                    incidentChain.UpdateChain(chain);
                }
                else {
                    incidentChain = new MAUIncidentChain(strIncidentKey, chain);
                    Debug.Log("[MAUWorld][OnLevelWasLoaded] Chain incident registered! " + chain.gameObject.name);
                }
            }
        }
    }

    private void OnLevelWasLoaded(int _iLevel)
    {
        // Unity calls this on each scene load, and Start and OnLoadedGame call it directly; while
        // a saved game is being loaded it does nothing.
        if (m_bLoading) return;
        
        Debug.Log("[MAUWorld][OnLevelWasLoaded] Level loaded " + SceneManager.GetActiveScene().name);

        m_strCurrentLoadedScene = SceneManager.GetActiveScene().name;

        if (m_strCurrentLoadedScene != "KickStart")
        {
            // En caso de -1 significa que se ha lanzado la escena por el parametro de carga de partida directo en el inspector
            // y no es útil sacar un mensaje de previous/current en este caso
            if (_iLevel == -1)
            {
                // -1 means a saved game was just loaded, so both input semaphores go back to zero
                // and the block history is cleared.
                _ResetInputSemaphore();
                UIController.Cursor._ResetCursorSemaphore();

                m_currentLoadedBlock = null;
                m_previousLoadedBlock = null;
                PreviousSceneWasLoadingScene = true;
            }
            else
            {
                // Conversation scenes and names without '_' at index 3 leave the block letters
                // unchanged.
                if (!m_strCurrentLoadedScene.StartsWith("Conv_"))
                {
                    if (m_strCurrentLoadedScene[3] == '_')
                    {
                        m_previousLoadedBlock = m_currentLoadedBlock;
                        m_currentLoadedBlock = m_strCurrentLoadedScene[0];

                        // On the first block seen, previous is set equal to current, so no
                        // block-change incident fires for it.
                        if (!m_previousLoadedBlock.HasValue)
                        {
                            m_previousLoadedBlock = m_currentLoadedBlock;
                        }
                    }
                }

                if (MAUSceneSettings.Instance != null)
                {
                    MAUSceneSettings.Instance.InitPlayerViewports();
                }

                // Añadir incidencias de progreso SÓLO cuando cambiamos de bloque R/S/T/B/M/A...

                if (PreviousLoadedBlock.HasValue && (PreviousLoadedBlock != CurrentLoadedBlock))
                {
                    string strProgressIncidentKey = CurrentLoadedBlock + "P_InitBlock";
                    Debug.Log("[MAUWorld][OnLevelWasLoaded] Lanzando incidencia de progreso de cambio de bloque. Nuevo bloque: " + CurrentLoadedBlock);
                    MAUSL.SetProgressIncident(strProgressIncidentKey);
                }

                PreviousSceneWasLoadingScene = false;
            }

            // The scene settings, incidents and OnOpen hotspot are applied from Update on a later
            // frame.
            m_bDoAfterLevelLoad = true;

            // Clear using Items
            m_vUsingItems.Clear();

            // Spotlight System
            if (m_CameraControl != null)
            {
                GameObject mainCameraGO = GameObject.FindGameObjectWithTag("MainCamera");

                if (mainCameraGO != null)
                {
                    // The camera tagged MainCamera becomes the logic camera used for hotspot and
                    // floor picking.
                    m_CameraControl.SetCamera(mainCameraGO.GetComponent<Camera>());
                }
                else
                {
                    Debug.LogError("[MAUWorld][OnLevelWasLoaded] ERROR - MainCamera tag NOT FOUND in this scene");
                }
            }
            else
            {
                Debug.LogError("[MAUWorld][OnLevelWasLoaded] ERROR - CameraControl is NULL!!");
            }

            // Initiates at EntryPoint
            if (m_EntryPointID[0] > -1)
            {
                // Entry points are found by the name "EntryPoint_" plus the code, and each is
                // launched with the number of the player it is for.
                GameObject goEntryPoint = GameObject.Find("EntryPoint_" + m_EntryPointID[0]);

                if (goEntryPoint != null)
                {
                    MAUSceneEntryPoint sceneEntryPoint = goEntryPoint.GetComponent<MAUSceneEntryPoint>();
                    
                    if (sceneEntryPoint != null) 
                    {
                        sceneEntryPoint.LaunchEntryPoint(1);
                    }
                }
            }

            if (m_EntryPointID[1] > -1)
            {
                GameObject goEntryPoint = GameObject.Find("EntryPoint_" + m_EntryPointID[1]);

                if (goEntryPoint != null)
                {
                    MAUSceneEntryPoint sceneEntryPoint = goEntryPoint.GetComponent<MAUSceneEntryPoint>();

                    if (sceneEntryPoint != null)
                    {
                        sceneEntryPoint.LaunchEntryPoint(2);
                    }
                }
            }

            if (m_EntryPointID[0] > -1)
            {
            }

            if (m_EntryPointID[1] > -1)
            {                
            }

            // The cache is rebuilt from the list in the scene settings; other names fall back to
            // GameObject.Find in GetGameObject.
            ClearGameObjectsCache();

            // Gameobject Cache
            if ((MAUSceneSettings.isLoaded) && (MAUSceneSettings.Instance.CacheGameObjects != null))
            {
                foreach (GameObject go in MAUSceneSettings.Instance.CacheGameObjects)
                {
                    if (go != null)
                    {
                        CacheGameObject(go);
                    }
                }
            }

            // Animators
            Animator[] anims = FindObjectsOfType<Animator>();
            
            foreach (Animator anim in anims)
            {
                if (anim != null)
                {
                    if (anim.runtimeAnimatorController != null)
                    {
                        // Excluimos al jugador, ya que pueden hacerse animaciones / impulsos de fuerza que se salvarían y no se recargarían bien
                        if (anim.gameObject.GetComponent<MAUPlayer>())
                        {
                            continue;
                        }
                        string strIncidentKey = SceneManager.GetActiveScene().name + "_" + anim.gameObject.name + "_Animation";

                        MAUIncidentAnimation incidentAnimation = null;
                        if (HasIncident(strIncidentKey))
                        {
                            incidentAnimation = GetIncident(strIncidentKey) as MAUIncidentAnimation;

                            // The saved state is played only if layer 0 of the current controller
                            // still has it, at the saved normalized time.
                            if (anim.HasState(0, incidentAnimation.AnimationStateHash))
                            {
                                anim.Play(incidentAnimation.AnimationStateHash, -1, incidentAnimation.AnimationStateNormalizedTime);
                            }
                        }
                    }
                }
            }

            MAUChain[] chains = FindObjectsOfType<MAUChain>();

            foreach (MAUChain chain in chains)
            {
                string strIncidentKey = SceneManager.GetActiveScene().name + "_" + chain.gameObject.name + "_Chain";

                MAUIncidentChain incidentChain = null;
                if (HasIncident(strIncidentKey))
                {
                    incidentChain = GetIncident(strIncidentKey) as MAUIncidentChain;

                    // Chains with a saved incident get their saved slave positions and rotations
                    // back.
                    chain.RestoreChain(incidentChain._slavesPosition, incidentChain._slavesRotation);
                }
            }

            GameObject finalCameraGO = GameObject.FindGameObjectWithTag("FinalCamera");
            if (finalCameraGO != null)
            {
                // A FinalCamera left in the scene is reported and deactivated.
                Debug.LogError("[MAUWorld] Desactiva o elimina el objeto FinalCamera de la escena");
                finalCameraGO.SetActive(false);
            }
        }
        else
        {
            // KickStart clears both block letters, so the next level starts its block history from
            // scratch.
            m_currentLoadedBlock = null;
            m_previousLoadedBlock = null;
        }

        // Runs for KickStart too, but not while a saved game is loading, since the method returns
        // early then.
        MAUAchievementsManager.Instance.PlatformDependentOnLevelWasLoaded();
    }

    public void GoToKickStart()
    {
        // Ignored before initialisation completes, while a return is already under way, and when
        // KickStart is already the current scene.
        if (instance != null)
        {
            if (instance.isInitialized)
            {
                if (!goingToKickStart)
                {
                    if (CurrentLoadedScene != "KickStart")
                    {
                        goingToKickStart = true;

                        StartCoroutine(GoToKickStart_Coroutine());
                    }
                }
            }
        }
    }

    private IEnumerator GoToKickStart_Coroutine()
    {
        // Input is locked and the cursor hidden before the menu and storyboard are closed, then
        // again after waiting for them to go.
        MAUSL.LockInputAndHideCursor();

        if (UIController.MenuWindowManager.IsShowing)
        {
            UIController.MenuWindowManager.Hide(false);
            while (UIController.MenuWindowManager.IsShowing)
            {
                yield return null;
            }
        }

        if (UIController.IsStoryBoardOpened)
        {
            UIController.StoryBoard.Hide(false);
            while (UIController.IsStoryBoardOpened)
            {
                yield return null;
            }
        }

        MAUSL.LockInputAndHideCursor();
        
        MAUFloatingTextManager.Instance.HideAll(0.05f);

        HideVeil(0.3f, true);
        Veil.FadeOut(0.3f, 0);

        MAUTutorial.Instance.StopTutorial();

        if (MAUDialogManager.Instance.IsShowingConversation)
        {
            MAUSL.Conv_Exit();
        }

        if (MAUViewportManager.Instance.CurrentViewport != null)
        {
            // A full-screen video is skipped instead of closed; any other open viewport closes
            // through MAUSL.
            MAUViewportVideo currentVideo = MAUViewportManager.Instance.CurrentViewport as MAUViewportVideo;
            
            // Si estamos lanzando un video fullscreen forzamos a que termine en vez de cerrar.
            // El jugador se siente más comodo así.
            if (currentVideo != null && currentVideo.IsFullScreen)
            {
                currentVideo.Skip();
            }
            else
            {
                MAUSL.CloseAllViewports();   
            }
        }

        if (MAUDialogManager.Instance.IsWorking)
        {
            MAUDialogManager.Instance.FlushQueue();
            MAUDialogManager.Instance.StopDialog();
        }

        // After one second the inventory is hidden and locked, and after another 0.3 seconds
        // KickStart is loaded synchronously.
        yield return new WaitForSeconds(1);

        MAUInventoryManager.Instance.Show(false);
        MAUInventoryManager.Instance.Lock = true;

        yield return new WaitForSeconds(0.3f);

        SceneManager.LoadScene("KickStart");

        // Cleared right after the load is requested, so a later call can start a new return.
        goingToKickStart = false;
    }

    public void ChangePlayerControl(int _iToPlayer)
    {
        // Only 1 and 2 are accepted; other numbers log an error and change nothing.
        if (_iToPlayer < 1 || _iToPlayer > 2)
        {
            Debug.LogError("[MAUWorld][ChangePlayerControl] ERROR! Player number must be 1 or 2");
        }
        else
        {
            // The inventory is locked while ChangePlayer listeners run and unlocked afterwards,
            // even if it was locked before.
            MAUInventoryManager.Instance.Lock = true;
            m_iCurrentPlayerControl = _iToPlayer;
            MAUMessaging.Send(GameEvent.ChangePlayer, _iToPlayer);
            MAUInventoryManager.Instance.Lock = false;
        }
    }
    
    public void GiveNextLevelControlToPlayerNumber(int _iToPlayer)
    {
        // Consumed by ApplySceneSettings on the next scene, which then resets it to -1.
        m_iNextScenePlayerControl = _iToPlayer;
    }

    public int CurrentEntryPointPlayer1
    {
        get
        {
            return m_EntryPointID[0];
        }
    }

    public int CurrentEntryPointPlayer2
    {
        get
        {
            return m_EntryPointID[1];
        }
    }

    public int CurrentPlayerControl
    {
        get
        {
            return m_iCurrentPlayerControl;
        }
        set
        {
            // Setting this directly sends no ChangePlayer message, unlike ChangePlayerControl.
            m_iCurrentPlayerControl = value;
        }
    }

    public int NextScenePlayerControl
    {
        get
        {
            return m_iNextScenePlayerControl;
        }
    }

    public void SetLogicCamera(Camera _camera)
    {
        // A null camera is ignored, and the error is logged only in debug builds.
        if (_camera != null)
        {
            Debug.Log("[MAUWorld][SetLogicCamera] Logic camera = " + _camera.name);
            m_CameraControl.SetCamera(_camera);
        }
        else if (Debug.isDebugBuild)
        {
            Debug.LogError("[MAUWorld][SetLogicCamera] Camera is null or disabled! ");
        }
    }

    public void ResetLogicCamera()
    {
        // Gives back the Camera.main captured by ApplySceneSettings, which is null before the
        // first scene settings.
        m_CameraControl.SetCamera(m_MainCamera);
    }

    public Camera GetLogicCamera()
    {
        if (m_CameraControl != null)
        {
            return m_CameraControl.CurrentCamera;
        }
        return null;
    }

    public void DisableLogicCamera()
    {
        // With no camera, hotspot and floor picking in MAUCameraControl find nothing.
        m_CameraControl.DisableCamera();
    }

    public string PreviousLoadedScene
    {
        get
        {
            return m_strPreviousLoadedScene;
        }
    }

    public string CurrentLoadedScene
    {
        get
        {
            return m_strCurrentLoadedScene;
        }
    }

    public void Fade(string _strFadeObj, Color _color, float _fTime)
    {
        // The object name is not used; only the colour and time reach the veil.
        if (Veil != null)
        {
            // Herramienta de fundido a color (negro)
            Veil.Fade(_color, _fTime);
        }
    }

    public void ShowVeil (float time)
    {
        // Animators registered with a null list always stop; others stop unless the viewport now
        // open is one of their listed viewports. Particle systems pause with their children, and
        // main hotspots are disabled.
        foreach (KeyValuePair<Animator, List<MAUViewport3D> > kvp in pausableAnimations)
        {
            if (kvp.Value == null)
                kvp.Key.speed = 0.0f;
            else if (!kvp.Value.Contains(MAUViewportManager.Instance.CurrentViewport as MAUViewport3D))
                kvp.Key.speed = 0.0f;
        }

        foreach (ParticleSystem particleSystem in pausableParticleSystem)
        {
            particleSystem.Pause(true);
        }

        if (Veil != null)
        {
            Veil.SetVisible(true, time);
        }

        MAUHotspotManager.Instance.DisableAllMainHotspots();
    }

    public void HideVeil (float time, bool forceHide = false)
    {
        foreach (KeyValuePair<Animator, List<MAUViewport3D> > kvp in pausableAnimations)
        {
            // Every registered animator goes back to speed 1 and every particle system plays
            // again, even when the veil stays up.
            kvp.Key.speed = 1.0f;
        }

        foreach (ParticleSystem particleSystem in pausableParticleSystem)
        {
            particleSystem.Play(true);
        }

        // Si todavía tenemos viewports abiertos, no cerramos el velo
        if (!forceHide && MAUViewportManager.Instance.OpenedViewports.Count > 0)
        {
            return;
        }

        if (Veil != null)
        {
            Veil.SetVisible(false, time);
        }

        MAUHotspotManager.Instance.ReEnableMainHotspots();
    }

    // Usar un objeto de inventario
    // _item = Objeto del Inventario que se intenta usa

    // Están 2 ocasiones:
    //   [Definidas en UnityEditor] [3D Items] Personajes usan objetos - no gestionamos usar objetos con otros objetos (son Hotspots no IDs)
    //   Van en las conversaciones - en este caso no hay clase MAUIDHotspot, si se gestiona en el inv de forma interna
    public void UseItem(MAUInventoryItem _item)
    {
        if (_item == null)
        {
            return;
        }

        // Search all hotspots activated in current scene
        MAUHotspot hotspot = null;

        // Three cases: an open hotspot searches its own group, no open hotspot takes the first
        // focused subhotspot anywhere, and an open inventory viewport uses the viewed item's
        // hotspots.
        if (!IsInventoryViewportOpen)
        {
            if (MAUHotspotManager.Instance.currentHotspot != null)
            {
                // Search First in Focused Hotspots
                foreach (MAUHotspot iHotspot in MAUHotspotManager.Instance.HotspotsDictionary[MAUHotspotManager.Instance.currentHotspot.Name].Values)
                {
                    // Only focused subhotspots count, skipping OnOpen ones and the group's own
                    // parent hotspot, and the first with an action for this item wins.
                    if (!iHotspot.IsFocused) continue;
                    if (!iHotspot.IsSubHotspot) continue;
                    if (iHotspot.FullName.Contains("OnOpen")) continue;
                    if (iHotspot.FullName.Equals(MAUHotspotManager.Instance.currentHotspot.Name + "_" + MAUHotspotManager.Instance.currentHotspot.Name)) continue;

                    if (iHotspot.HasAction(_item.Key))
                    {
                        hotspot = iHotspot;
                        break;
                    }
                }

                // En caso de no tener ninguna de las acciones con ese objeto hay que lanzar el OnOpen de la escena con el objeto y no el
                // OnOpen del objeto del Inventario.
                // Buscar a continuación y el primero en OnOpen
                MAUHotspot hotspotParent = null;
                // Fallbacks for the open hotspot "Desk": "Desk_Desk" first, then "Desk_OnOpen";
                // each one that exists without the action shows the forbidden mark.
                if (hotspot == null && MAUHotspotManager.Instance.HotspotsDictionary[MAUHotspotManager.Instance.currentHotspot.Name].ContainsKey(MAUHotspotManager.Instance.currentHotspot.Name + "_" + MAUHotspotManager.Instance.currentHotspot.Name))
                {
                    hotspotParent = MAUHotspotManager.Instance.HotspotsDictionary[MAUHotspotManager.Instance.currentHotspot.Name][MAUHotspotManager.Instance.currentHotspot.Name + "_" + MAUHotspotManager.Instance.currentHotspot.Name];

                    if (hotspot == null && hotspotParent.HasAction(_item.Key))
                    {
                        hotspot = hotspotParent;
                    }
                    else
                    {
                        // No hacemos nada.
                        // Si no tenemos Hotspot (Null) no haremos nada
                        _item.ShowForbidden();
                    }
                }

                //... si no probamos con el de OnOpen del padre
                if (hotspot == null && MAUHotspotManager.Instance.HotspotsDictionary[MAUHotspotManager.Instance.currentHotspot.Name].ContainsKey(MAUHotspotManager.Instance.currentHotspot.Name + "_OnOpen"))
                {
                    hotspotParent = MAUHotspotManager.Instance.HotspotsDictionary[MAUHotspotManager.Instance.currentHotspot.Name][MAUHotspotManager.Instance.currentHotspot.Name + "_OnOpen"];

                    if (hotspot == null && hotspotParent.HasAction(_item.Key))
                    {
                        hotspot = hotspotParent;
                    } else
                    {
                        // No hacemos nada.
                        // Si no tenemos Hotspot (Null) no haremos nada
                        _item.ShowForbidden();
                    }
                }
                
                // When no hotspot was found this is given null and does nothing.
                UseItemInternal(hotspot, _item);
            }
            else
            {
                // Without an open hotspot the first active, focused, non-OnOpen subhotspot gets
                // the item whether or not it has an action for it, and dictionary order decides
                // which one is first.
                foreach (Dictionary<string, MAUHotspot> dictHotspo in MAUHotspotManager.Instance.HotspotsDictionary.Values)
                {
                    foreach (MAUHotspot iHotspot in dictHotspo.Values)
                    {
                        if (iHotspot != null)
                        {
                            if (iHotspot.gameObject.activeInHierarchy)
                            {
                                if (iHotspot.IsSubHotspot)
                                {
                                    if (iHotspot.IsFocused)
                                    {
                                        if (iHotspot.FullName.Contains("OnOpen")) continue;

                                        if (Debug.isDebugBuild)
                                        {
                                            Debug.Log("[MAUWorld][UseItem] Use item " + _item.Key + " with " + iHotspot.FullName);
                                        }
                                        UseItemInternal(iHotspot, _item);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Este caso es sólo para cuando estamos con el viewport del inventario abierto.
            MAUInventoryItem itemInventoryActual = MAUInventoryManager.Instance.GetItem(m_InventoryViewer.CurrentItem.name);
            // Each of the two items is told about the other before a hotspot is searched.
            _item.OnUseItem(itemInventoryActual);
            itemInventoryActual.OnUseItem(_item);

            // The viewed item's OnOpen_Item hotspot is used unless it lacks the action, in which
            // case the first focused non-OnOpen subhotspot of that item with the action replaces
            // it.
            hotspot = MAUHotspotManager.Instance.GetHotspot(m_InventoryViewer.CurrentItem.name + "_OnOpen_Item");

            // In case we don't have the action with OnOpen_Item, use the other one
            if (!hotspot.HasAction(_item.Key))
            {
                foreach (MAUHotspot iHotspot in MAUHotspotManager.Instance.ItemsHotspotsDictionary[m_InventoryViewer.CurrentItem.name].Values)
                {
                    if (iHotspot != null)
                    {
                        if (iHotspot.gameObject.activeInHierarchy)
                        {
                            if (iHotspot.IsSubHotspot)
                            {
                                if (iHotspot.IsFocused)
                                {
                                    if (iHotspot.FullName.Contains("OnOpen")) continue;

                                    if (iHotspot.HasAction(_item.Key))
                                    {
                                        hotspot = iHotspot;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (Debug.isDebugBuild)
            {
                Debug.Log("[MAUWorld][UseItem] Use item " + _item.Key + " with " + hotspot.FullName);
            }
            UseItemInternal(hotspot, _item);
        }
    }

    private void UseItemInternal(MAUHotspot _hotspot, MAUInventoryItem _item)
    {
        if (_hotspot != null && _item != null)
        {
            Debug.Log("[MAUWorld] Use " + _item.IncidentKey + " with " + _hotspot.IncidentKey);

            // The key hotspot incident key, underscore, item key marks a pair already used; if
            // that incident exists the item is refused.
            string itemHotspotKey = _hotspot.IncidentKey + "_" + _item.Key;

            // Check if we have already used this item with this hotspot (changing scenes per example)
            if (Instance.HasIncident(itemHotspotKey))
            {
                _item.ShowForbidden();
                return;
            }

            // A hotspot with ItemsNeededCount 0, or whose needed items do not include this one,
            // takes the single-item path.
            bool hotspotNeedsUsingItems = _hotspot.ItemsNeededCount != 0 ? _hotspot.CheckNeedsItem(_item) : false;

            if (!hotspotNeedsUsingItems)
            {
                // Si no se usan objetos aquí no podemos usar ninguno
                if (m_vUsingItems.Count > 0)
                {
                    _item.ShowForbidden();
                }
                else
                {
                    if (!_hotspot.OnScriptAction(_item.Key))
                    {
                        _item.ShowForbidden();
                    }
                    else
                    {
                        _item.OnUseItem(_hotspot);
                        MAUInventoryManager.Instance.UseWindowController.OpenItemToUseWithWindow(_item, _hotspot.ItemsNeededCount);
                    }
                }
            }
            else
            {
                bool solvedUsingItems = true;

                // When collection starts afresh and the use window still shows items, those
                // windows close first.
                if (m_vUsingItems.Count == 0 && MAUInventoryManager.Instance.UseWindowController.ShowingItems)
                {
                    MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
                }

                // Picking an item already in the list does nothing.
                if (!m_vUsingItems.Contains(_item.Key))
                {
                    // Añadimos item a lista
                    m_vUsingItems.Add(_item.Key);

                    MAUInventoryManager.Instance.UseWindowController.OpenItemToUseWithWindow(_item, _hotspot.ItemsNeededCount);

                    // Tamaño de la lista
                    if (_hotspot.ItemsNeededCount == 1)
                    {
                    }
                    else
                    {
                        // With ItemsNeededCount 3, the first and second picks show the question
                        // mark and start an immediate attempt with the items picked so far; the
                        // third pick fills the list and the combined attempt runs after two
                        // seconds.
                        if (_hotspot.ItemsNeededCount == m_vUsingItems.Count)
                        {
                            // Comprobamos si tenemos todos los objetos. Si tenemos los objetos debemos de comprobar ahora si se están usando simultáneamente
                            // a otros hots
                            solvedUsingItems = false;
                            int l = 0;
                            // Chequeamos si nos piden todos los objetos que estamos usando
                            for (int i = 0; i < _hotspot.ItemsNeededCount; i++)
                            {
                                if (m_vUsingItems.Contains(_hotspot.ItemsNeeded[i]))
                                {
                                    l++;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            // Coincidimos con todos los objetos en la lista, hay que apretar Start para que se resuelva la lógica
                            StartCoroutine(LaunchUsingItemsAction(_hotspot, 2));
                            return;
                        }
                        else
                        {
                            // No hay coincidencia, ni tengo todos los objetos es imposible que estén todos seleccionados + estén en la lista
                            solvedUsingItems = false;
                            MAUInventoryManager.Instance.UseWindowController.ShowQuestionMark = true;
                        }
                    }

                    // Ha resuelto el Using
                    if (solvedUsingItems)
                    {
                        // Al estar usando ya todos los objetos, iniciamos la lógica
                        _item.OnUseItem(_hotspot);

                        // Iniciamos la acción del hotspot con el item actual
                        _hotspot.OnScriptAction(_item.Key);
                    }
                    else
                    {
                        if (hotspotNeedsUsingItems)
                        {
                            StartCoroutine(LaunchUsingItemsAction(_hotspot, 0));
                        }
                    }
                }
            }
        }
    }

    private IEnumerator LaunchUsingItemsAction(MAUHotspot _hotspot, float delay)
    {
        // Both semaphores stay raised until the attempt ends, and the inventory and hotspot
        // buttons are hidden meanwhile.
        MAUMessaging.Send(GameEvent.LockInputSemaphoreIncrement);
        MAUMessaging.Send(GameEvent.CursorSemaphoreIncrement);
        
        MAUInventoryManager.Instance.Show(false);
        Instance.UIController.ViewportUI.HotspotsController.Hide();

        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        // Iniciamos la acción del hotspot con el item actual
        // En el Lllaardvark al ser un juego de menor número de incidencias a cumplir el número de items a usar se reduce.
        // CAMBIO - Más adelante DE v1.3.0.0 a v1.4.0.0. Ahora hacemos tb las combinaciones posibles para no forzar el orden 
        // de los items en cadenas de varios items.
        if (!_hotspot.OnScriptAction(string.Join("&", m_vUsingItems.ToArray())))
        {
            // Lllaardvart: La combinatoria en este caso deberá ser combinada también con un "reverse"
            string[] combinatory = MAUUtils.GetAllPossileStringCombinations(m_vUsingItems.ToArray(), true);

            foreach (string action in combinatory)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log("[MAUWorld][UseItemInternal]" + action);
                }
                _hotspot.OnScriptAction(action);
            }
        }
        
        // The inventory comes back and the semaphores drop; the collected item list is not cleared
        // here.
        MAUInventoryManager.Instance.Show();
        
        MAUMessaging.Send(GameEvent.LockInputSemaphoreDecrement);
        MAUMessaging.Send(GameEvent.CursorSemaphoreDecrement);
    }

    // Opción para visualizar un objeto
    public void ViewInventoryItem(MAUInventoryItem _item)
    {
        // The result of Open3DItem is not used; the item is stored and its coroutine hides the
        // inventory while the item viewport shows.
        if (Debug.isDebugBuild)
        {
            Debug.Log("[MAUWorld][ViewInventoryItem] View inventory item: " + _item.Key);
        }
        if (m_InventoryViewer.Open3DItem(_item.Key, _item.IsInfoItem, true, false))
        {
        }

        // Store current viewed item
        CurrentInventoryItem = _item;

        // Con esta corrutina a la vez que escondemos el inventory mostramos el viewport del objeto
        StartCoroutine(CurrentInventoryItem.HideToShowViewport());
    }

    public void ViewInventoryItem(string _strItemName)
    {
        // Looks the item up by name in the inventory; a missing item logs an error in debug
        // builds.
        MAUInventoryItem item = MAUInventoryManager.Instance.GetItem(_strItemName);
        if (item != null)
        {
            ViewInventoryItem(item);
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("[MAUWorld][ViewInventoryItem] Item not found! " + _strItemName);    
            }            
        }
    }

    public void ChangeInventoryItemInViewport(MAUInventoryItem _item, bool launchHotspot = false)
    {
        // Comprobamos si efectivamente tenemos un viewport tipo Inventario
        if (MAUViewportManager.Instance.CurrentViewport != null && MAUViewportManager.Instance.CurrentViewport as MAUViewport3D == m_InventoryViewport)
        {
            // Rect de la cámara anterior (viewport que ocupa el item)
            Rect camRect = m_InventoryViewport.ViewportCamera.pixelRect;

            m_InventoryViewer.Open3DItem(_item.Key, _item.IsInfoItem, launchHotspot);
            m_InventoryViewport.SetCamera(m_InventoryViewer.CurrentCamera);

            // Asignamos el rect de la cámara anterior (viewport que ocupa el item)
            m_InventoryViewport.ViewportCamera.pixelRect = camRect;
        }
        else if (Debug.isDebugBuild)
        {
            Debug.LogError("[MAUWorld][ChangeInventoryItemInViewport] No hay abierto ningun viewport de Inventario. Abre primero uno para poder hacer el cambio de objeto");
        }
    }

    public void ChangeInventoryItemInViewport(string _strItemName, bool launchHotspot = false)
    {
        // Name-based form that looks the item up in the inventory first.
        MAUInventoryItem item = MAUInventoryManager.Instance.GetItem(_strItemName);
        if (item != null)
        {
            ChangeInventoryItemInViewport(item, launchHotspot);
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("[MAUWorld][ChangeInventoryItemInViewport] Item not found! " + _strItemName);
            }
        }
    }

    public void OpenInventoryViewport(MAUInventoryItem _item, bool _fromCenter = false)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("[MAUWorld][ViewInventoryItem] View inventory item: " + _item.Key);
        }
        // The viewport opens only when Open3DItem succeeds, and the item camera is assigned after
        // the viewport opens.
        if (m_InventoryViewer.Open3DItem(_item.Key, _item.IsInfoItem, false, _fromCenter))
        {
            MAUViewportManager.Instance.OpenViewport(m_InventoryViewport, false, _fromCenter, true);
            m_InventoryViewport.SetCamera(m_InventoryViewer.CurrentCamera);
        }
    }

    public IEnumerator LoadConversation(string _strConversationSceneName)
    {
        // Skipped when an object named like the scene already exists, so the conversation scene's
        // root object must carry the scene's name.
        if (!GameObject.Find(_strConversationSceneName))
        {
            IsLoadingConversation = true;

            // Debemos bloquear el control de botones antes de que termine aunque aún no haya cargado??
            MAUMessaging.Send(GameEvent.ShowUIButtons, false);
            MAUMessaging.Send(GameEvent.ShowInventory, false);
            Instance.UIController.UIButtonsLocked = true;

            // AsyncLoad Scene
            if (Debug.isDebugBuild)
            {
                Debug.Log("[MAUWorld][LoadConversation] Loading conversation " + _strConversationSceneName);
            }

            AsyncOperation loadAsync = SceneManager.LoadSceneAsync(_strConversationSceneName, LoadSceneMode.Additive);

            yield return loadAsync;

            if (Debug.isDebugBuild)
            {
                Debug.Log("[MAUWorld][LoadConversation] " + _strConversationSceneName + " succesfully loaded");
            }

            // The root is found by the scene name after the load, and the name becomes the current
            // conversation.
            GameObject convGO = GameObject.Find(_strConversationSceneName);

            MAUDialogManager.Instance.CurrentConversationName = _strConversationSceneName;

            OnConversationLoaded(convGO);
        }
    }

    public void LoadConversationFromMAUSL(string _strConversationSceneName)
    {
        StartCoroutine(Instance.LoadConversation(_strConversationSceneName));
    }

    private void OnConversationLoaded(GameObject _conversationGO)
    {
        IsLoadingConversation = false;

        // CHECK - Quitamos los componentes sobrantes y necesarios de la escena de conversación
        for (int i = 0; i < _conversationGO.transform.childCount; i++)
        {
            Transform tChild = _conversationGO.transform.GetChild(i);
            if (Debug.isDebugBuild)
            {
                Debug.Log("[MAUWorld][OnConversationLoaded] Checking for unwanted object... " + tChild.name);
            }
            if (tChild.name.StartsWith("MAU") || tChild.GetComponent<Camera>() != null)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log("[MAUWorld][OnConversationLoaded] Unwanted object found! Destroying " + tChild.name);
                }
                GameObject.Destroy(tChild.gameObject);
            }
        }
        // The conversation is moved to a random point between 500 and 600 on each axis.
        _conversationGO.transform.position = new Vector3(UnityEngine.Random.Range(500.0f, 600.0f), UnityEngine.Random.Range(500.0f, 600.0f), UnityEngine.Random.Range(500.0f, 600.0f));

        // Añadimos al inventario de las escenas de conversación que tenemos abiertas para poder en caso de cierre forzoso cerrarlas correctamente
        m_vConversationsDictionary.Add(_conversationGO.name, _conversationGO);

        MAUMessaging.Send(GameEvent.ConversationLoaded);
    }

    public void OnStopConversation(MAUSetConversation _conversation)
    {
        if (_conversation != null)
        {
            string strConvName = _conversation.gameObject.name;

            // Removes the conversation's root name from the open list; an unknown name changes
            // nothing.
            m_vConversationsDictionary.Remove(strConvName);
        }
    }

    #region === GAMEOBJECTS ===

    public void DisableGameObject(string _strGo)
    {
        // Found through the cache or GameObject.Find, so an inactive object outside the cache
        // cannot be found by name.
        GameObject go = GetGameObject(_strGo);
        if (go != null)
        {
            DisableGameObject(go);
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("[MAUWorld][DisableGameObject] GameObject " + _strGo + " not found! (NOTE: Maybe it is disabled and for that reason it can't be found)");
            }
        }
    }

    public void DisableGameObject(GameObject go, string screen = null)
    {
        if (go != null)
        {
            // Acts only on active objects; the incident is updated before the object is
            // deactivated, and a null or empty screen means the active scene's three-letter code.
            if (go.activeInHierarchy)
            {
                // Set Incident before set
                MAUIncidentGameObject incidentGO = GetGameObjectIncident(go, screen);
                incidentGO.OnDisable();

                go.SetActive(false);
            }
        }
        else if (Debug.isDebugBuild)
        {
            Debug.LogError("[MAUWorld][DisableGameObject] Given GameObject is null. You are calling DisableGameObject function with null GameObject");
        }
    }

    public void EnableGameObject(string _strGo)
    {
        GameObject go = GetGameObject(_strGo);
        if (go != null)
        {
            EnableGameObject(go);
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("[MAUWorld][EnableGameObject] GameObject " + _strGo + " not found! (NOTE: Maybe it is disabled and for that reason it can't be found)");
            }
        }
    }

    public void EnableGameObject(GameObject go, string screen = null)
    {
        if (go != null)
        {
            // Acts only when the object is inactive in the hierarchy; under an inactive parent it
            // stays inactive after SetActive(true).
            if (!go.activeInHierarchy)
            {
                MAUIncidentGameObject incidentGO = GetGameObjectIncident(go, screen);
                incidentGO.OnEnable();
                
                go.SetActive(true);
            }
        }
        else if (Debug.isDebugBuild)
        {
            Debug.LogError("[MAUWorld][EnableGameObject] Given GameObject is null. You are calling EnableGameObject function with null GameObject");
        }
    }

    public bool IsEnabledGameObject(string _strGo)
    {
        GameObject go = GetGameObject(_strGo);
        if (go != null)
        {
            return IsEnabledGameObject(go, null);
        }
        
        if (Debug.isDebugBuild)
        {
            Debug.LogError("[MAUWorld][IsEnableGameObject] GameObject " + _strGo + " not found! (NOTE: Maybe it is disabled and for that reason it can't be found)");
        }
        
        return false;
    }

    public bool IsEnabledGameObject(GameObject go, string screen = null)
    {
        if (go != null)
        {
            // Answers from the incident status, not from the object's current active state.
            MAUIncidentGameObject incidentGO = GetGameObjectIncident(go, screen);
            return incidentGO.CurrentStatus == "Enabled";
        }
        
        if (Debug.isDebugBuild)
        {
            Debug.LogError("[MAUWorld][IsEnableGameObject] Given GameObject is null. You are calling EnableGameObject function with null GameObject");
        }
        
        return false;
    }

    public bool IsGameObjectDisabled(GameObject go, string screen = null)
    {
        // Same incident lookup, testing for the Disabled status.
        return GetGameObjectIncident(go, screen).CurrentStatus == "Disabled";
    }

    private MAUIncidentGameObject GetGameObjectIncident(GameObject go, string screen = null)
    {
        if (string.IsNullOrEmpty(screen))
        {
            screen = SceneManager.GetActiveScene().name.Substring(0, 3);
        }
        
        // Key is screen, underscore, object name and "GO", such as "M05_DoorGO"; when none exists
        // a new MAUIncidentGameObject is created from the name and screen.
        string incidentKey = screen + "_" + go.name + "GO";
        MAUIncidentGameObject incidentGO = null;

        if (HasIncident(incidentKey))
        {
            incidentGO = GetIncident(incidentKey) as MAUIncidentGameObject;
        }
        else
        {
            incidentGO = new MAUIncidentGameObject(go.name, screen);
        }

        return incidentGO;
    }

    // Cacheo
    public GameObject GetGameObject(string _strGo)
    {
        // Cached objects are returned first; otherwise GameObject.Find is used, which finds only
        // active objects.
        if (m_vGameObjectsCacheDictionary.ContainsKey(_strGo))
        {
            return m_vGameObjectsCacheDictionary[_strGo];
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogWarning("[MAUWorld][GetGameObject] GameObject " + _strGo + " is not added to cache. Add it to cache for better performance.");
            }

            return GameObject.Find(_strGo);
        }
    }

    public void CacheGameObject(string _strGo)
    {
        // Names already cached are not searched again; a name that Find cannot locate logs an
        // error in debug builds.
        if (!m_vGameObjectsCacheDictionary.ContainsKey(_strGo))
        {
            GameObject go = GameObject.Find(_strGo);
            if (go != null)
            {
                CacheGameObject(go);
            }
            else
            {
                if (Debug.isDebugBuild)
                {
                    Debug.LogError("[MAUWorld][CacheGameObject] GameObject " + _strGo + " not found!");
                }
            }
        }
    }

    public void CacheGameObject(GameObject _go)
    {
        if (_go != null)
        {
            // Keyed by object name: the first object cached under a name wins and later ones are
            // ignored.
            if (!m_vGameObjectsCacheDictionary.ContainsKey(_go.name))
            {
                m_vGameObjectsCacheDictionary.Add(_go.name, _go);
            }
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("[MAUWorld][CacheGameObject] GameObject not found!");
            }
        }
    }

    public void RemoveFromCache(GameObject _go)
    {
        if (_go != null)
        {
            // Removes by the object's name, so it drops whichever object was cached under that
            // name.
            if (m_vGameObjectsCacheDictionary.ContainsKey(_go.name))
            {
                m_vGameObjectsCacheDictionary.Remove(_go.name);
            }
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("[MAUWorld][CacheGameObject] GameObject not found!");
            }
        }
    }

    public void ClearGameObjectsCache()
    {
        // OnLevelWasLoaded calls this before refilling the cache from the scene settings.
        m_vGameObjectsCacheDictionary.Clear();
    }
    
    #endregion

    // Used to reset MAUWorld when a new user is created
    public void ResetAll()
    {        
        // Clears the script engine, collected items, all incidents, both player control values and
        // item hotspots; the GameObject cache, entry points and loaded script stay.
        MAUScriptEngine.Instance.Reset();
        m_vUsingItems.Clear();
        m_vPendingIncidentsPrepareDictionary.Clear();
        m_vPendingIncidentsRemovedPrepare.Clear();
        m_vIncidentsDictionary.Clear();
        m_iNextScenePlayerControl = -1;
        CurrentPlayerControl = -1;
        MAUHotspotManager.Instance.ItemsHotspotsDictionary.Clear();
    }
    
    // LOGS
    public void DebugLogHotspots()
    {
    }

    public void DebugLogIncidents(bool _bSaveToFile = false)
    {
        // Works only in debug builds and lists committed incidents, not pending ones.
        if (!Debug.isDebugBuild)
        {
            return;
        }
        string strIncidents = " -------- [MAU] INCIDENTs ---------\n";

        foreach (string key in m_vIncidentsDictionary.Keys)
        {
            strIncidents += "Key:" + key + "|Current status:" + m_vIncidentsDictionary[key].CurrentStatus + "\n";
        }

        if (_bSaveToFile)
        {
            try
            {
                // Writes Incidents.txt under the data path, replacing any previous file; write
                // errors are logged and the text is still sent to the log.
                StreamWriter sw = new StreamWriter(Application.dataPath + "\\Incidents.txt", false);
                if (sw != null)
                {
                    sw.Write(strIncidents);
                }
                sw.Dispose();                
            }
            catch (Exception e)
            {
                Debug.LogError("[MAUWorld][DebugLogIncidents] Error " + e.Message);
            }
        }

        Debug.Log(strIncidents);
    }

    public void DebugGameObjects()
    {
    }

    public void RegisterPausableAnimation(Animator animator, List<MAUViewport3D> dontPauseWhenOpenViewport)
    {
        if (animator != null)
        {
            // Dictionary.Add throws when the same animator is registered twice; a null list means
            // ShowVeil always pauses it.
            pausableAnimations.Add(animator, dontPauseWhenOpenViewport);
        }
    }

    public void UnregisterPausableAnimation(Animator animator)
    {
        if (animator != null)
        {
            pausableAnimations.Remove(animator);
        }
    }

    public void RegisterPausableParticleSystem(ParticleSystem particleSystem)
    {
        if (particleSystem != null)
        {
            // Duplicates are allowed here, and unregistering removes one occurrence.
            pausableParticleSystem.Add(particleSystem);
        }
    }

    public void UnregisterPausableParticleSystem(ParticleSystem particleSystem)
    {
        if (particleSystem != null)
        {
            pausableParticleSystem.Remove(particleSystem);
        }
    }

    public MAUViewportVideo ShowVideoFullScreenFromMAUSL(string sVideo, string getRowsFromHotspot = "", string getEventsFrom = "", string getAudioFromHotspot = "")
    {
        // The video viewport lives on a new GameObject named after the video, carrying the
        // viewport and its controller.
        GameObject videoViewportGO = new GameObject(sVideo);
        MAUViewportVideo viewportVideo = videoViewportGO.AddComponent<MAUViewportVideo>();
        viewportVideo.hotspotName = getAudioFromHotspot;
        
        MAUVideoController videoController = videoViewportGO.AddComponent<MAUVideoController>();

        // If the video fails to load the object is destroyed and null is returned, so callers must
        // check for null.
        if (!viewportVideo.LoadVideoFullScreenVideo(sVideo))
        {
            Destroy(videoViewportGO);
            return null;
        }

        videoController.Initialize(viewportVideo, getRowsFromHotspot, getEventsFrom);

        // The controller is initialised before the viewport opens.
        MAUViewportManager.Instance.OpenViewport(viewportVideo, false, false, true);

        return viewportVideo;
    }

    public void RemoveAllIncidents()
    {
        Debug.Log("[MAUWorld][RemoveAllIncidents] Borrando todas las incidencias existentes");
        m_vPendingIncidentsPrepareDictionary.Clear();
        m_vPendingIncidentsRemovedPrepare.Clear();
        // A new dictionary replaces the committed one, so any reference obtained earlier from
        // IncidentsDictionary still holds the old entries.
        m_vIncidentsDictionary = new Dictionary<string, MAUIIncident>();
    }
}
