/*
 * A per-scene singleton that holds the scene's players, inventory file, viewport prefabs and
 * player hotspot list, and sets up viewports once MAUWorld exists. Awake tags the object and
 * either builds the viewports at once or waits for MAUWorldInitialized. Start runs the block's
 * incidents and listens for ChangePlayer to track the current player. Player hotspot viewports are
 * rebuilt only when the loaded set or the block differs, and they are kept across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(MAUScenePlayerHotspotSettings))]
public class MAUSceneSettings : MonoBehaviour
{
    private static MAUSceneSettings instance = null;

    public static bool isLoaded
    {
        get
        {
            return instance != null;
        }
    }

    public TextAsset m_InventoryItems;

    public MAUPlayer m_PlayerOne;
    public Sprite m_PlayerOneSprite;
    public MAUPlayer m_PlayerTwo;
    public Sprite m_PlayerTwoSprite;

    public GameObject[] m_CacheGameObjects;

    public GameObject[] m_ImportPrefabViewports;

    public string[] m_RequireScenesFromScript;

    private MAUScenePlayerHotspotSettings m_PlayerHotspotSettingsScript;

    private int m_iCurrentPlayer = 1;

    public static MAUSceneSettings Instance { get { return instance; } }

    /// <summary>
    /// The block is the first character of the active scene's name, so scene "B12" is block "B"; an
    /// empty name makes Substring throw.
    /// </summary>
    public string CurrentBlock { get { return SceneManager.GetActiveScene().name.Substring(0, 1); } }

    public TextAsset InventoryItemsFile { get { return m_InventoryItems; } }

    public MAUPlayer PlayerOne { get { return m_PlayerOne; } }
    public Sprite PlayerOneSprite { get { return m_PlayerOneSprite; } }
    public MAUPlayer PlayerTwo { get { return m_PlayerTwo; } }
    public Sprite PlayerTwoSprite { get { return m_PlayerTwoSprite; } }

    public bool HasTwoPlayers { get { return m_PlayerTwo != null; } }

    /// <summary>
    /// With no second player, Player is always player one, whatever CurrentPlayerNumber says.
    /// </summary>
    public MAUPlayer Player { get { return m_PlayerTwo == null ? m_PlayerOne : GetCurrentPlayer(); } }

    public GameObject[] CacheGameObjects { get { return m_CacheGameObjects; } }

    public GameObject[] ImportPrefabViewports { get { return m_ImportPrefabViewports; } }

    public string[] RequireScenesFromScript { get { return m_RequireScenesFromScript; } }


    public MAUScenePlayerHotspot[] PlayerHotspots { get { return m_PlayerHotspotSettingsScript.m_PlayerHotspots; } }

    public int CurrentPlayerNumber { get { return m_iCurrentPlayer; } }

    public List<MAUSceneEntryPoint> m_entryPoints = new List<MAUSceneEntryPoint>();


    void Awake()
    {
        // A later instance does not replace the first one, but it still runs the rest of Awake.
        if (instance == null)
        {
            instance = this;
        }

        if (!gameObject.CompareTag("SceneSettings"))
        {
            gameObject.tag = "SceneSettings";
        }

        m_PlayerHotspotSettingsScript = GetComponent<MAUScenePlayerHotspotSettings>();

        if (MAUWorld.isLoaded)
        {
            InitViewports();
            InitPlayerViewports();
        }
        else
        {
            // The handler removes itself after one run, so the viewports are built once, whichever
            // path Awake takes.
            MAUMessaging.AddListener(GameEvent.MAUWorldInitialized, OnMAUWorldInitialized);
        }
    }

    void OnDestroy()
    {
        // This removes the ChangePlayer listener added in Start; only its own handler removes the
        // MAUWorldInitialized listener.
        MAUMessaging.RemoveListener(GameEvent.ChangePlayer, OnChangePlayer);

        instance = null;
    }

    // Use this for initialization
    void Start()
    {
        LoadIncidents();

        MAUMessaging.AddListener(GameEvent.ChangePlayer, OnChangePlayer, MAUMessaging.Priority.High);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void LoadIncidents()
    {
        // Loads Resources/Incidents/Incidents_ plus the block character and runs ExecuteAll; a
        // missing asset only logs a warning.
        string blockID = SceneManager.GetActiveScene().name.Substring(0, 1);
        MAUScriptableIncidents incidents = Resources.Load("Incidents/Incidents_" + blockID, typeof(MAUScriptableIncidents)) as MAUScriptableIncidents;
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
        // The cast needs the first parameter to be a boxed int; any other value throws.
        m_iCurrentPlayer = (int)param[0];
        return false;
    }

    private MAUPlayer GetCurrentPlayer()
    {
        //We get from CurrentPlayerNumber, if it's 1 return playerOne, else playerTwo.
        //From now:
        //1 = Player One
        //2 = Player Two
        return CurrentPlayerNumber == 1 ? PlayerOne : PlayerTwo;
    }


    private bool OnMAUWorldInitialized(GameEvent gameEvent, object[] param)
    {
        InitViewports();
        InitPlayerViewports();

        MAUMessaging.RemoveListener(GameEvent.MAUWorldInitialized, OnMAUWorldInitialized);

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

            // Instantiate adds "(Clone)" to the name, and removing it gives back the prefab's
            // name: "ViewportA(Clone)" becomes "ViewportA".
            instance.name = instance.name.Replace("(Clone)", string.Empty);

            // Each imported viewport gets a random coordinate between 2000 and 3000 on every axis.
            instance.transform.position = new Vector3(Random.Range(2000f, 3000f), Random.Range(2000f, 3000f), Random.Range(2000f, 3000f));
        }
    }

    public void InitPlayerViewports()
    {
        bool bNeedsUpdate = false;

        //If the hotspot or the viewport prefab has changed we update it.
        foreach (MAUScenePlayerHotspot playerHotspot in PlayerHotspots)
        {
            // Any hotspot that is not loaded, or was loaded with another prefab name, forces a
            // rebuild. The second test indexes the prefab dictionary directly, so it relies on
            // both dictionaries having the same keys, as they are filled together below.
            if (!MAUHotspotManager.Instance.CurrentLoadedPlayerHotspotsAndViewports.ContainsKey(playerHotspot.HotspotName))
            {
                bNeedsUpdate = true;
                break;
            }

            if (MAUHotspotManager.Instance.CurrentLoadedPlayerViewportPrefabs[playerHotspot.HotspotName] != playerHotspot.ViewportPrefab.name)
            {
                bNeedsUpdate = true;
                break;
            }
        }

        //We check fore cache block changes to only run this once per scene.
        char? nCurrentBlock = MAUWorld.Instance.CurrentLoadedBlock;
        // Null counts as character 0, and HasValue is compared too. Null against null and "A"
        // against "A" keep the viewports, while null against "A" or "A" against "B" forces a
        // rebuild.
        char nCurrentBlockNotNull = nCurrentBlock ?? (char)0;
        char? nPreviousBlock = MAUWorld.Instance.PreviousLoadedBlock;

        if (nCurrentBlockNotNull != nPreviousBlock.GetValueOrDefault() || nCurrentBlock.HasValue != nPreviousBlock.HasValue)
        {
            bNeedsUpdate = true;
        }

        if (bNeedsUpdate)
        {
            //We delete the hotspots associated to the previous viewports
            foreach (KeyValuePair<string, List<GameObject>> kvp in MAUHotspotManager.Instance.CurrentLoadedPlayerHotspotsAndViewports)
            {
                foreach (GameObject viewport in kvp.Value)
                {
                    // DestroyImmediate removes the old viewports in this frame, before new ones
                    // with the same hotspot names are created.
                    DestroyImmediate(viewport);
                }
            }

            MAUHotspotManager.Instance.CurrentLoadedPlayerHotspotsAndViewports.Clear();
            MAUHotspotManager.Instance.CurrentLoadedPlayerViewportPrefabs.Clear();

            foreach (MAUScenePlayerHotspot playerHotspot in PlayerHotspots)
            {
                List<GameObject> viewports = MAUUtils.InstantiateHotspot(playerHotspot.HotspotName, playerHotspot.ScreenCode, playerHotspot.ViewportPrefab);
                // The dictionaries were just cleared, so Add throws only if two entries in
                // PlayerHotspots share a HotspotName.
                MAUHotspotManager.Instance.CurrentLoadedPlayerHotspotsAndViewports.Add(playerHotspot.HotspotName, viewports);
                MAUHotspotManager.Instance.CurrentLoadedPlayerViewportPrefabs.Add(playerHotspot.HotspotName, playerHotspot.ViewportPrefab.name);

                //We make the viewports persist along scenes
                foreach (GameObject viewport in viewports)
                {
                    // These viewports survive scene loads, so the next scene's InitPlayerViewports
                    // can reuse them when its hotspots and block match.
                    DontDestroyOnLoad(viewport);
                }
            }
        }
    }
}
