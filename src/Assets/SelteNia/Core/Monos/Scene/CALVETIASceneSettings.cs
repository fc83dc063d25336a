using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(CALVETIAScenePlayerHotspotSettings))]
public class CALVETIASceneSettings : MonoBehaviour
{
    private static CALVETIASceneSettings instance = null;

    public static bool isLoaded
    {
        get
        {
            return instance != null;
        }
    }

    public TextAsset m_InventoryItems;

    public CALVETIAPlayer m_PlayerOne;
    public Sprite m_PlayerOneSprite;
    public CALVETIAPlayer m_PlayerTwo;
    public Sprite m_PlayerTwoSprite;

    public GameObject[] m_CacheGameObjects;

    public GameObject[] m_ImportPrefabViewports;

    public string[] m_RequireScenesFromScript;

    private CALVETIAScenePlayerHotspotSettings m_PlayerHotspotSettingsScript;

    private int m_iCurrentPlayer = 1;

    public static CALVETIASceneSettings Instance { get { return instance; } }

    public string CurrentBlock { get { return SceneManager.GetActiveScene().name.Substring(0, 1); } }

    public TextAsset InventoryItemsFile { get { return m_InventoryItems; } }

    public CALVETIAPlayer PlayerOne { get { return m_PlayerOne; } }
    public Sprite PlayerOneSprite { get { return m_PlayerOneSprite; } }
    public CALVETIAPlayer PlayerTwo { get { return m_PlayerTwo; } }
    public Sprite PlayerTwoSprite { get { return m_PlayerTwoSprite; } }

    public bool HasTwoPlayers { get { return m_PlayerTwo != null; } }

    public CALVETIAPlayer Player { get { return m_PlayerTwo == null ? m_PlayerOne : GetCurrentPlayer(); } }

    public GameObject[] CacheGameObjects { get { return m_CacheGameObjects; } }

    public GameObject[] ImportPrefabViewports { get { return m_ImportPrefabViewports; } }

    public string[] RequireScenesFromScript { get { return m_RequireScenesFromScript; } }


    public CALVETIAScenePlayerHotspot[] PlayerHotspots { get { return m_PlayerHotspotSettingsScript.m_PlayerHotspots; } }

    public int CurrentPlayerNumber { get { return m_iCurrentPlayer; } }

    public List<CALVETIASceneEntryPoint> m_entryPoints = new List<CALVETIASceneEntryPoint>();


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        if (!gameObject.CompareTag("SceneSettings"))
        {
            gameObject.tag = "SceneSettings";
        }

        m_PlayerHotspotSettingsScript = GetComponent<CALVETIAScenePlayerHotspotSettings>();

        if (CALVETIAWorld.isLoaded)
        {
            InitViewports();
            InitPlayerViewports();
        }
        else
        {
            CALVETIAMessaging.AddListener(GameEvent.CALVETIAWorldInitialized, OnCALVETIAWorldInitialized);
        }
    }

    void OnDestroy()
    {
        CALVETIAMessaging.RemoveListener(GameEvent.ChangePlayer, OnChangePlayer);

        instance = null;
    }

    // Use this for initialization
    void Start()
    {
        LoadIncidents();

        CALVETIAMessaging.AddListener(GameEvent.ChangePlayer, OnChangePlayer, CALVETIAMessaging.Priority.High);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void LoadIncidents()
    {
        string blockID = SceneManager.GetActiveScene().name.Substring(0, 1);
        CALVETIAScriptableIncidents incidents = Resources.Load("Incidents/Incidents_" + blockID, typeof(CALVETIAScriptableIncidents)) as CALVETIAScriptableIncidents;
        if (incidents != null)
        {
            incidents.ExecuteAll();
        }
        else
        {
            Debug.LogWarning("Hay que eliminar el objeto incident de la escena y crear el Scriptable en Resources/Incidents");
        }
    }

    private bool OnChangePlayer(GameEvent gameEvent, params object[] param)
    {
        m_iCurrentPlayer = (int)param[0];
        return false;
    }

    private CALVETIAPlayer GetCurrentPlayer()
    {
        //We get from CurrentPlayerNumber, if it's 1 return playerOne, else playerTwo.
        //From now:
        //1 = Player One
        //2 = Player Two
        return CurrentPlayerNumber == 1 ? PlayerOne : PlayerTwo;
    }


    private bool OnCALVETIAWorldInitialized(GameEvent gameEvent, object[] param)
    {
        InitViewports();
        InitPlayerViewports();

        CALVETIAMessaging.RemoveListener(GameEvent.CALVETIAWorldInitialized, OnCALVETIAWorldInitialized);

        return false;
    }

    private void InitViewports()
    {
        GameObject parent = GameObject.Find("Viewports");

        foreach (GameObject viewport in m_ImportPrefabViewports)
        {
            GameObject instance = Instantiate(viewport);
            if (parent != null)
            {
                instance.transform.SetParent(parent.transform);
            }

            instance.name = instance.name.Replace("(Clone)", string.Empty);

            instance.transform.position = new Vector3(Random.Range(2000f, 3000f), Random.Range(2000f, 3000f), Random.Range(2000f, 3000f));
        }
    }

    public void InitPlayerViewports()
    {
        bool bNeedsUpdate = false;

        //If the hotspot or the viewport prefab has changed we update it.
        foreach (CALVETIAScenePlayerHotspot playerHotspot in PlayerHotspots)
        {
            if (!CALVETIAHotspotManager.Instance.CurrentLoadedPlayerHotspotsAndViewports.ContainsKey(playerHotspot.HotspotName))
            {
                bNeedsUpdate = true;
                break;
            }

            if (CALVETIAHotspotManager.Instance.CurrentLoadedPlayerViewportPrefabs[playerHotspot.HotspotName] != playerHotspot.ViewportPrefab.name)
            {
                bNeedsUpdate = true;
                break;
            }
        }

        //We check fore cache block changes to only run this once per scene.
        char? nCurrentBlock = CALVETIAWorld.Instance.CurrentLoadedBlock;
        char nCurrentBlockNotNull = nCurrentBlock ?? (char)0;
        char? nPreviousBlock = CALVETIAWorld.Instance.PreviousLoadedBlock;

        if (nCurrentBlockNotNull != nPreviousBlock.GetValueOrDefault() || nCurrentBlock.HasValue != nPreviousBlock.HasValue)
        {
            bNeedsUpdate = true;
        }

        if (bNeedsUpdate)
        {
            //We delete the hotspots associated to the previous viewports
            foreach (KeyValuePair<string, List<GameObject>> kvp in CALVETIAHotspotManager.Instance.CurrentLoadedPlayerHotspotsAndViewports)
            {
                foreach (GameObject viewport in kvp.Value)
                {
                    DestroyImmediate(viewport);
                }
            }

            CALVETIAHotspotManager.Instance.CurrentLoadedPlayerHotspotsAndViewports.Clear();
            CALVETIAHotspotManager.Instance.CurrentLoadedPlayerViewportPrefabs.Clear();

            foreach (CALVETIAScenePlayerHotspot playerHotspot in PlayerHotspots)
            {
                List<GameObject> viewports = CALVETIAUtils.InstantiateHotspot(playerHotspot.HotspotName, playerHotspot.ScreenCode, playerHotspot.ViewportPrefab);
                CALVETIAHotspotManager.Instance.CurrentLoadedPlayerHotspotsAndViewports.Add(playerHotspot.HotspotName, viewports);
                CALVETIAHotspotManager.Instance.CurrentLoadedPlayerViewportPrefabs.Add(playerHotspot.HotspotName, playerHotspot.ViewportPrefab.name);

                //We make the viewports persist along scenes
                foreach (GameObject viewport in viewports)
                {
                    DontDestroyOnLoad(viewport);
                }
            }
        }
    }
}
