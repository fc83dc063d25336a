/*
 * Singleton that owns one MAUInventory per player number, stored in inventories, and sends most
 * queries to the current player's inventory through CurrentInventory. SetupInventoryItems reads an
 * XML item list. On a player's first item it creates that player's inventory from a UI template,
 * then adds items and their statuses and asks the item viewer to build the 3D objects. Button mode
 * and sprites are stored here and pushed to every inventory, including those created later. Clear
 * tears everything down and broadcasts ClearInventory, so the viewer drops its items too.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class MAUInventoryManager : MonoBehaviour {
    public enum FadeEffect
    {
        Basic,
        Gradient
    }

    private static MAUInventoryManager instance;

    static MAUInventoryManager()
    {
    }

    public static bool isLoaded { get { return instance != null; } }

    public static MAUInventoryManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Keyed by player number; entries are created in SetupInventoryItems and destroyed in Clear.
    /// </summary>
    public Dictionary<int, MAUInventory> inventories = new Dictionary<int, MAUInventory>();

    public MAUInventory CurrentInventory
    {
        get
        {
            // Returns null with an error log when the current player has no inventory; members
            // that skip a null check need one to exist.
            if (inventories.ContainsKey(MAUWorld.Instance.CurrentPlayerControl))
            {
                return inventories[MAUWorld.Instance.CurrentPlayerControl];
            }
            else
            {
                Debug.LogError("[MAUInventory] No hay inventario para el player " + MAUWorld.Instance.CurrentPlayerControl);
                return null;
            }
        }
    }

    public MAUUseWindowController UseWindowController;

    /// <summary>
    /// The last imported asset, used to skip importing the same file again.
    /// </summary>
    private TextAsset m_InventoryItems;

    // Inventory animations


    public float animationInventoryHideTime = 0.2f;
    public MAUEasingType animationInventoryHideEase = MAUEasingType.QuartEaseIn;

    public float animationInventoryShowTime = 0.3f;
    public MAUEasingType animationInventoryShowEase = MAUEasingType.CubicEaseOut;

    public MAUEasingType inventoryAnisEase = MAUEasingType.SineEaseOut;

    
    /// <summary>
    /// ContainsKey is checked first, so a missing inventory gives false without CurrentInventory's
    /// error log.
    /// </summary>
    public bool SwappingPlayers { get { return inventories.ContainsKey(MAUWorld.Instance.CurrentPlayerControl) && inventories[MAUWorld.Instance.CurrentPlayerControl].Players.SwappingPlayer; } }

    private bool locked;
    public bool Lock
    {
        get { return locked; }
        set
        {
            // Logged only when the value changes.
            if (locked != value) Debug.Log("[MAUInventoryLocked] Lock = " + value);
            locked = value;
        }
    }

    public bool DontCloseInventoryNextTime { get; set; }
            
    /// <summary>
    /// Uses the same guard as SwappingPlayers.
    /// </summary>
    public bool IsShowing { get { return inventories.ContainsKey(MAUWorld.Instance.CurrentPlayerControl) && CurrentInventory.IsShowing; } }
    /// <summary>
    /// The setter requires a current inventory.
    /// </summary>
    public bool TakingItem { get { return CurrentInventory != null && CurrentInventory.takingItem; } set { CurrentInventory.takingItem = value; } }

    /// <summary>
    /// Requires a current inventory.
    /// </summary>
    public UIElementState State { get { return CurrentInventory.State; } }

    public PlayerButtonsMode playerButtonsMode;

    public bool IsDragging;

    public FadeEffect fadeEffect;
    public Dictionary<int, Sprite> buttonSprites = new Dictionary<int, Sprite>();

    public AnimationCurve gradientFadeLeftCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public AnimationCurve gradientFadeRightCurve = AnimationCurve.Linear(0, 0, 1, 1);

    void Awake()
    {
        if (instance == null)
        {
            // Only the first instance becomes the singleton; its parent is kept across scene
            // loads.
            instance = this;
            DontDestroyOnLoad(transform.parent);
        }

        MAUMessaging.AddListener(GameEvent.ResolutionChange, OnResolutionChange);
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.ResolutionChange, OnResolutionChange);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Clear()
    {
        foreach (MAUInventory inv in inventories.Values)
            Destroy(inv.gameObject);

        inventories.Clear();

        // Cleared so the next setup imports again, even from the same asset.
        m_InventoryItems = null;

        // MAUInventoryItemViewer listens for this event and destroys its 3D items.
        MAUMessaging.Send(GameEvent.ClearInventory);
    }

    public void SetupInventoryItems(TextAsset _inventoryFile, MAUInventoryItemViewer _inventoryViewer)
    {
        if (_inventoryFile == null)
            return;

        // Compared through GetHashCode; the same asset passed again is skipped.
        if (m_InventoryItems != null && m_InventoryItems.GetHashCode() == _inventoryFile.GetHashCode())
            return;        

        // Stored before parsing, so a file that fails partway is not retried when the same asset
        // is passed again.
        m_InventoryItems = _inventoryFile;

        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external entities and DTDs are not fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(m_InventoryItems.text);

            XmlNodeList itemsList = xmlDoc.GetElementsByTagName("item");

            for (int i = 0; i < itemsList.Count; i++)
            {
                var itemsXml = (XmlElement)itemsList[i];

                string strKey = itemsXml.GetAttribute("key");
                // A missing incidentkey child makes this line throw, which ends the whole import
                // in the catch below; items added earlier stay.
                string incidentKey = itemsXml.SelectSingleNode("incidentkey").InnerText;

                bool isInfoItem = false;
                bool.TryParse(itemsXml.GetAttribute("isinfoitem"), out isInfoItem);

                int numberofplayer = 1;
                // TryParse leaves 0 on failure, so a missing or invalid attribute means player 1,
                // as does any value below 1.
                int.TryParse(itemsXml.GetAttribute("numberofplayer"), out numberofplayer);
                if (numberofplayer <= 0) numberofplayer = 1;

                if (!inventories.ContainsKey(numberofplayer))
                {
                    GameObject go = null;
                    
                    // The 4:3 template is used only when the screen is 4:3 and the special 4:3
                    // constant is on.
                    if (MAUResolutionManager.aspectRatio == AspectRatio._4_3 && MAUConstants.SPECIAL_BEHAVIOUR_4_3)
                    {
                        go = Instantiate(Resources.Load("UI/InventoryTemplate_4_3"), Vector3.zero, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        go = Instantiate(Resources.Load("UI/InventoryTemplate"), Vector3.zero, Quaternion.identity) as GameObject;
                    }

                    if (go != null)
                    {
                        go.transform.SetParent(transform);
                        go.transform.localScale = Vector3.one;
                        go.name = "Inventory_" + numberofplayer;
                        go.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

                        MAUInventory inv = go.GetComponent<MAUInventory>();
                        inv.PlayerNumber = numberofplayer;
                        // New inventories get the stored button mode and sprites, so they match
                        // inventories created earlier.
                        inv.Players.SetButtonsMode(playerButtonsMode, true);

                        foreach (KeyValuePair<int, Sprite> kpair in buttonSprites)                        
                            inv.Players.SetPlayerButtonSprite(kpair.Key, kpair.Value);

                        inventories.Add(numberofplayer, inv);
                    }
                    else
                    {
                        Debug.LogError("[MAUInventory] Error al instanciar InventoryTemplate");
                    }
                }

                // Each item goes into its player's inventory, and the viewer builds its 3D object
                // under the same key.
                MAUInventoryItem item = inventories[numberofplayer].AddItem(strKey, incidentKey, isInfoItem, numberofplayer);

                if (_inventoryViewer != null)
                {
                    _inventoryViewer.Add3DItem(strKey);

                }

                // This is a descendant search, so status elements nested deeper under the item are
                // read as well.
                XmlNodeList statusList = itemsXml.GetElementsByTagName("status");

                for (int j = 0; j < statusList.Count; j++)
                {
                    var statusXml = (XmlElement)statusList[j];

                    MAUInventoryItemStatus status = new MAUInventoryItemStatus();
                    // All four child nodes must exist; the setters turn each path into an "Items/"
                    // resource path.
                    status.IconImagePath = statusXml.SelectSingleNode("iconimage").InnerText;
                    status.GameViewportImagePath = statusXml.SelectSingleNode("gameviewport").InnerText;
                    status.InventoryViewportImagePath = statusXml.SelectSingleNode("inventoryviewport").InnerText;
                    status.CursorImagePath = statusXml.SelectSingleNode("cursor").InnerText;

                    bool bHideInventory = false;
                    // A missing or invalid attribute means the status is not hidden.
                    bool.TryParse(statusXml.GetAttribute("hideininventory"), out bHideInventory);

                    status.HideInInventory = bHideInventory;

                    item.AddStatus(statusXml.GetAttribute("key"), status);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("ERROR CRITICO - Error al importar archivo de inventario. " + e.Message);
		}
	}

    public void Show(bool _bShow = true, float _fTimeBeforceClose = 0.0f, int openInventoryOfPlayer = -1)
    {
        // While locked, requests to show and to hide are both ignored.
        if (Lock)
            return;

        // One close request is swallowed and the flag is reset, so the next close goes through.
        if (!_bShow && DontCloseInventoryNextTime)
        {
            DontCloseInventoryNextTime = false;
            return;
        }

        if (openInventoryOfPlayer == -1)
        {
            if (CurrentInventory != null)
                CurrentInventory.Show(_bShow, _fTimeBeforceClose);
        }
        else
        {
            // With a player number, that player's inventory gets the request and every other
            // inventory is hidden; a number with no inventory hides them all.
            foreach (MAUInventory inv in inventories.Values)
            {
                if (inv.PlayerNumber == openInventoryOfPlayer)
                {
                    inv.Show(_bShow, _fTimeBeforceClose);
                }
                else
                {
                    inv.Show(false);
                }
            }
        }
    }

    public MAUInventoryItem GetItem(string name)
    {
        // Requires a current inventory; see CurrentInventory.
        return CurrentInventory.GetItem(name);
    }

    public bool IsPointInside(Vector2 point)
    {
        return CurrentInventory.IsPointInside(point);
    }
    
    public void SetButtonsMode(PlayerButtonsMode mode)
    {
        // Stored so inventories created later get the same mode.
        playerButtonsMode = mode;
        foreach (MAUInventory inv in inventories.Values)
            inv.Players.SetButtonsMode(playerButtonsMode, true);
    }

    public void SetPlayerButtonSprite(int player, Sprite sprite)
    {
        // Replaces any sprite already stored for that player.
        buttonSprites[player] = sprite;

        foreach (MAUInventory inv in inventories.Values)
            inv.Players.SetPlayerButtonSprite(player, sprite);
    }

    public void UpdatePlayersButton()
    {
        foreach (MAUInventory inv in inventories.Values)
            inv.UpdatePlayersButton();
    }

    public void SetInteractable(bool interactable)
    {
        foreach (MAUInventory inv in inventories.Values)
            inv.Players.SetInteractable(interactable);
    }

    private bool OnResolutionChange(GameEvent gameEvent, params object[] param)
    {
        // The height is set to the full-screen height of the reference resolution.
        GetComponent<RectTransform>().SetHeight(MAUResolutionManager.WholeScreenReferenceResolution.y);

        return false;
    }
}
