/*
 * Drives one player's inventory bar. The bar slides up and down through a Hidden, Showing, Visible
 * and Hidding state machine that Update steps each frame. It lays out two horizontal scrolls, one
 * for regular items and one for info items, with the players panel placed between them. AddItem
 * creates items in a keyed dictionary, but an item gets a slot Position only when an
 * InventoryItemStatusChange message arrives for this PlayerNumber. UpdateInventoryVisual then
 * computes target positions and widths and queues animations, which UpdateAnimations plays until
 * all are done. Gamepad trigger presses and releases open, focus and close the bar, and later
 * viewport or use-window messages re-focus or close it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI component for a single PlayerNumber. Start must run before messages arrive, because it caches
/// the RectTransform and registers every listener that OnDestroy removes.
/// </summary>
public class MAUInventory : MonoBehaviour
{
    public MAUInventoryPlayers Players; // Reference to players inventory (Ramón, Bríday or both).
    public RectTransform PlayersRect;   // Reference to players RectTransform.
    public RectTransform m_ItemsScroll; // Reference to scroll of whole items except InfoItems.
    public GameObject m_ItemsScrollContent; // Reference to all items GameObjects.
    public RectTransform m_InfoItemsScroll; // Reference to scroll of InfoItems.
    public GameObject m_InfoItemsScrollContent; // Reference to all InfoItems GameObject.

    /// <summary>
    /// Cached in Start. Every slide of the bar writes anchoredPosition on this rect.
    /// </summary>
    protected RectTransform thisRect;
    public float m_ItemWidth = 168;                 // Item width.
    public float m_ItemHeight = 168;                // Item height.
    /// <summary>
    /// Captured in Start as the fully open spot. The bar is always placed at this point moved down
    /// by m_fOffsetY.
    /// </summary>
    protected Vector2 m_DefaultPosition;            // Storage anchored position.
    /// <summary>
    /// 0 means fully open and inventoryOffsetY means fully closed. ControlState clamps animated
    /// values into that range.
    /// </summary>
    protected float m_fOffsetY;                     // Current offset Y.
    /// <summary>
    /// Taken from the players panel height in Start. OnClick closes the bar only for pointer Y
    /// values above it, in reference-resolution units.
    /// </summary>
    protected float m_fMinYToClose;                 // Min mouse Y point to close inventory.
    /// <summary>
    /// Also the next free Position for a regular item. Only OnInventoryItemStatusChange and Clear
    /// change it.
    /// </summary>
    protected int m_iCurrentItems;                  // Items count
    /// <summary>
    /// Also the next free Position for an info item. It is kept the same way as the regular count.
    /// </summary>
    protected int m_iCurrentInfoItems;              // InfoItems count
    /// <summary>
    /// Assigned by SetState when entering Showing or Hidding. ControlState reads it only in those
    /// two states.
    /// </summary>
    protected MAUAnimatedFloat animationInventory;  // Animation
    public bool takingItem;

    protected int currentItems
    {
        get
        {
            return m_iCurrentItems;
        }
        set
        {
            m_iCurrentItems = value;
        }
    }

    protected int currentInfoItems
    {
        get
        {
            return m_iCurrentInfoItems;
        }
        set
        {
            m_iCurrentInfoItems = value;
        }
    }

    /// <summary>
    /// Keyed by the key given to AddItem. Holds both kinds, told apart by IsInfoItem, including
    /// hidden items whose Position is -1.
    /// </summary>
    protected Dictionary<string, MAUInventoryItem> m_vItemsDictionary = new Dictionary<string, MAUInventoryItem>();
    /// <summary>
    /// Baseline slot count per scroll. UpdateInventoryVisual resets both slot counts to it before
    /// lending spare slots from one scroll to the other.
    /// </summary>
    public int defaultItemsCountInScroll = 5;
    /// <summary>
    /// Computed in UpdateInventoryVisual. Applied to the scroll content only once every queued
    /// layout animation has finished.
    /// </summary>
    private float targetInventoryContentWidth;
    private float targetInfoItemsContentWidth;
    /// <summary>
    /// Only items whose NumberOfPlayer equals this are laid out. Gamepad input is handled only
    /// while this player has control.
    /// </summary>
    public int PlayerNumber = 1;
    public float disbledPlayersAlpha = 0.4f;
    /// <summary>
    /// Downward distance, in anchored units, between the open and the closed bar.
    /// </summary>
    public float inventoryOffsetY = 220f;

    public MAUScrollRect inventoryScrollRect;   // Reference to inventory scroll.
    public MAUScrollRect infoItemsScrollRect;   // Reference to infoitems scroll.
    private Vector2 backupInventoryScrollPosition;  // Position of scroll when the inventory is disabled.
    private Vector2 backupInfoItemsScrollPosition;

    /// <summary>
    /// Turned on during a timed Show. Turned off when that timer is cancelled or the bar reaches
    /// Hidden.
    /// </summary>
    public GameObject eventsWall; 
    public bool ShowInventoryOnDialogEnds;  // Show inventory when exit from dialog if is necessary.
    /// <summary>
    /// Item selected with the gamepad. FocusItem sets it and a trigger release clears it.
    /// IsItemFocused reports whether it is set.
    /// </summary>
    private MAUInventoryItem currentFocusedItem;

    // State
    protected UIElementState state = UIElementState.Hidden;

    /// <summary>
    /// Last focused Position of each kind. The focus helpers try it first, and FocusItem compares
    /// against it to decide which edge to scroll to.
    /// </summary>
    private int lastInventoryIndex;
    private int lastInfoItemIndex;

    /// <summary>
    /// Indexed by item Position and filled from ScrollItemsVisibleStateChange messages. While it is
    /// null, FocusItem does no scrolling.
    /// </summary>
    private List<bool> itemsVisibleInScroll;    // Viewport issues: is a inventory item visible on inventory of gamepad.
    private List<bool> infoItemsVisibleInScroll;

    // Animations
    private Dictionary<RectTransform, MAUAnimatedVector3> InventoryPositionAnis = new Dictionary<RectTransform, MAUAnimatedVector3>();
    /// <summary>
    /// Width animations keyed by rect. Together with the position animations, a non-empty
    /// dictionary means a layout animation is running. UpdateInventoryVisual clears both before
    /// adding, because keys must be unique.
    /// </summary>
    private Dictionary<RectTransform, MAUAnimatedFloat> InventorySizeAnis = new Dictionary<RectTransform, MAUAnimatedFloat>();

    /// <summary>
    /// Slot counts after lending, used with the item counts for scroll offsets. Example: 5 slots
    /// and 8 items at width 168 give an offset of (5-8)*168 = -504.
    /// </summary>
    public int inventoryItemSlots = 5;
    public int infoItemSlots = 5;

    /// <summary>
    /// Returns the dictionary instance itself, so callers that change it change this inventory's
    /// items.
    /// </summary>
    public Dictionary<string, MAUInventoryItem> GetItems()
    {
        return m_vItemsDictionary;
    }

    // State
    public bool IsShowing
    {
        // Showing counts as showing. A bar still sliding open already takes clicks and the showing
        // branch of gamepad input.
        get { return state == UIElementState.Showing || state == UIElementState.Visible; }
    }

    // State
    public bool IsInPosition
    {
        // True when the bar is within 0.05 units of its open spot.
        get { return m_fOffsetY <= 0.05f; }
    }

    public UIElementState State
    {
        get { return state; }
    }

    // Initialize
    void Awake()
    {
    }

    void Start()
    {
        thisRect = GetComponent<RectTransform>();
        m_DefaultPosition = thisRect.anchoredPosition;

        // Example: with a 200-unit-high players panel, a click at y 350 closes the bar, while a
        // click at y 150 does not.
        m_fMinYToClose = PlayersRect.sizeDelta.y;

        // Listeners
        MAUMessaging.AddListener(GameEvent.Click, OnClick, MAUMessaging.Priority.Medium);
        // Every listener added here is removed in OnDestroy with the same delegate, so the two
        // lists must stay in sync.
        MAUMessaging.AddListener(GameEvent.InventoryItemStatusChange, OnInventoryItemStatusChange);
        MAUMessaging.AddListener(GameEvent.ChangePlayer, OnChangePlayer);
        MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
        MAUMessaging.AddListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
        MAUMessaging.AddListener(GameEvent.ScrollItemsVisibleStateChange, OnScrollItemsVisibleStateChange);
        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds);
        MAUMessaging.AddListener(GameEvent.ItemsToUseWithWindowsClosed, OnItemsToUseWithWindowsClosed);

        // Dialog Events
        MAUMessaging.AddListener(GameEvent.DialogStarts, OnDialogStarts);
        MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEnds);


        // Close inventory
        thisRect.anchoredPosition = m_DefaultPosition + new Vector2(0, -inventoryOffsetY);
        // Starts closed with offset and position set together. The first SetState(Showing) then
        // animates from inventoryOffsetY to 0.
        m_fOffsetY = inventoryOffsetY;

        // Continuous displacement
        SubscribeContinuousDisplacement();

        // Configure fade effect effect type.
        ConfigureFadeEffect();
    }

    /// <summary>
    /// Unregisters everything Start registered, so a destroyed inventory gets no more messages.
    /// </summary>
    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.Click, OnClick);
        MAUMessaging.RemoveListener(GameEvent.InventoryItemStatusChange, OnInventoryItemStatusChange);
        MAUMessaging.RemoveListener(GameEvent.ChangePlayer, OnChangePlayer);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
        MAUMessaging.RemoveListener(GameEvent.ScrollItemsVisibleStateChange, OnScrollItemsVisibleStateChange);
        MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds);
        MAUMessaging.RemoveListener(GameEvent.ItemsToUseWithWindowsClosed, OnItemsToUseWithWindowsClosed);

        // dialog Events
        MAUMessaging.RemoveListener(GameEvent.DialogStarts, OnDialogStarts);
        MAUMessaging.RemoveListener(GameEvent.DialogEnds, OnDialogEnds);

        UnsubscribeContinuousDisplacement();
    }

    // Inventory close when click out of Canvas
    protected virtual bool OnClick(GameEvent gameEvent, params object[] param)
    {
        // Closes only when the bar is showing and no viewport is open. Returns true only when it
        // closes; every other path returns false.
        if (IsShowing && !MAUViewportManager.Instance.HasViewportsOpened)
        {
            if (MAUResolutionManager.GetMousePositionUsingReferenceResolution().y > m_fMinYToClose)
            {
                AutoClose();
                return true;
            }
        }
        return false;
    }

    // New item
    protected virtual bool OnInventoryItemStatusChange(GameEvent gameEvent, params object[] param)
    {
        // param[0] must be a MAUInventoryItem, otherwise the cast throws.
        MAUInventoryItem item = (MAUInventoryItem)param[0];
        MAUInventoryItemStatus status = item.GetCurrentStatus();

        bool animate = false;
        bool inventoryItemAdded = false;
        bool infoItemAdded = false;

        // Items of another player are ignored, with no layout update at all.
        if (item.NumberOfPlayer == PlayerNumber)
        {
            // A newly visible item with no slot gets the next free slot at the end. Example: with
            // items at 0 to 2, it gets 3 and the count becomes 4. Only regular items are recorded
            // in the saved game through CollectItem.
            if (!status.HideInInventory && item.Position == -1)
            {
                if (item.IsInfoItem)
                {
                    item.Position = m_iCurrentInfoItems;
                    m_iCurrentInfoItems++;
                    infoItemAdded = true;
                }
                else
                {
                    item.Position = m_iCurrentItems;
                    m_iCurrentItems++;
                    inventoryItemAdded = true;
                    MAUSavedGamesManager.Instance.currentSlot.CollectItem(item.name);
                }
            }
            else if (status.HideInInventory && item.Position != -1)
            {
                // Change every position
                foreach (MAUInventoryItem otherItem in m_vItemsDictionary.Values)
                {
                    MAUInventoryItemStatus status2 = otherItem.GetCurrentStatus();

                    if (status2 != null && !status2.HideInInventory)
                    {
                        // Compacts slots of the same kind after the hidden item. Example: hiding 1
                        // among 0, 1, 2, 3 turns 2 into 1 and 3 into 2. Items with no status or
                        // already hidden are skipped.
                        if (otherItem.Position > item.Position && item.IsInfoItem == otherItem.IsInfoItem)
                        {
                            otherItem.Position -= 1;
                        }
                    }
                }

                // Position -1 marks an item as not shown, which FocusItem skips.
                item.Position = -1;
                if (item.IsInfoItem)
                {
                    m_iCurrentInfoItems--;
                }
                else
                {
                    m_iCurrentItems--;
                }

                // Only removals animate. Added items jump straight to their slot.
                animate = true;
            }

            // Layout is rebuilt for every status change of this player, even when neither branch
            // above ran.
            UpdateInventoryVisual(animate);
        
            if (inventoryItemAdded)
            {   
                // Scrolls so the newest item sits at the right edge. Example: 5 slots, 7 items,
                // width 168 give (5-7)*168 = -336.
                inventoryScrollRect.SetSnap((inventoryItemSlots - currentItems) * m_ItemWidth, m_ItemWidth);
            }
            else if (infoItemAdded)
            {
                infoItemsScrollRect.SetSnap((infoItemSlots - currentInfoItems) * m_ItemWidth, m_ItemWidth);
            }
        }

        return false;
    }

    protected virtual bool OnChangePlayer(GameEvent gameEvent, object[] param)
    {
        return false;
    }

    // Item animation
    void Update()
    {
        // Runs the slide state before the layout animations each frame.
        ControlState();
        UpdateAnimations();
    }

    /// <summary>
    /// Each frame, writes the current value of every unfinished animation to its rect. Once all are
    /// done, it clears both dictionaries, applies the target content widths, re-snaps both scrolls
    /// and sends InventoryItemsAnimationEnds once. Later frames then return early.
    /// </summary>
    protected virtual void UpdateAnimations()
    {
        // Means that they are done
        if (InventoryPositionAnis.Count == 0 && InventorySizeAnis.Count == 0)
            return;

        // Stays true only if every queued animation reports IsDone.
        bool done = true;

        foreach (var pair in InventoryPositionAnis)
        {
            if (!pair.Value.IsDone)
            {
                done = false;

                pair.Key.localPosition = pair.Value.Value;
            }
        }

        foreach (var pair in InventorySizeAnis)
        {
            if (!pair.Value.IsDone)
            {
                done = false;

                pair.Key.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, pair.Value.Value);
            }
        }

        if (done)
        {
            InventoryPositionAnis.Clear();
            InventorySizeAnis.Clear();

            // Content widths change here, after the animations, not when UpdateInventoryVisual
            // computes them.
            RectTransform itemScrollContentAux = m_ItemsScrollContent.GetComponent<RectTransform>();
            itemScrollContentAux.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, targetInventoryContentWidth);

            RectTransform infoItemScrollContentAux = m_InfoItemsScrollContent.GetComponent<RectTransform>();
            infoItemScrollContentAux.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, targetInfoItemsContentWidth);

            // Set scroll inertia to the right position
            inventoryScrollRect.SetSnap((inventoryItemSlots - currentItems) * m_ItemWidth, 0);
            infoItemsScrollRect.SetSnap((infoItemSlots - currentInfoItems) * m_ItemWidth, 0);

            // Messaging of end animation
            MAUMessaging.Send(GameEvent.InventoryItemsAnimationEnds);
        }
    }

    /// <summary>
    /// Computes the whole bar layout. Each scroll starts with defaultItemsCountInScroll slots; when
    /// one kind overflows and the other has spare slots, the overflowing scroll gets the smaller of
    /// its overflow and the spare count. The players panel goes right after the inventory scroll
    /// and the info scroll right after the panel.
    /// </summary>
    protected virtual void UpdateInventoryVisual(bool animate)
    {
        Vector2 playersPosition = PlayersRect.anchoredPosition;
        // Drops animations still in progress. New ones start from each rect's current position.
        InventoryPositionAnis.Clear();
        InventorySizeAnis.Clear();

        inventoryItemSlots = defaultItemsCountInScroll;
        infoItemSlots = defaultItemsCountInScroll;

        // If number of items are bigger than default count and number of info items is less than this count, so more inventory items have to show in the middle scroll.
        if (currentItems > defaultItemsCountInScroll && currentInfoItems < defaultItemsCountInScroll)
        {
            int itemsCount = currentItems - defaultItemsCountInScroll;
            int infoItemsCount = defaultItemsCountInScroll - currentInfoItems;

            // Example, default 5: 8 items and 2 info items give overflow 3 and spare 3, difference
            // 0, so 3 slots move (8 and 2). 6 items and 1 info item give overflow 1 and spare 4,
            // so 1 moves (6 and 4).
            inventoryItemSlots += ((infoItemsCount - itemsCount) <= 0) ? infoItemsCount : itemsCount;
            infoItemSlots -= ((infoItemsCount - itemsCount) <= 0) ? infoItemsCount : itemsCount;

            // Panel x equals the inventory scroll width. Example: 6 slots give 6*168+24 = 1032,
            // the 24 being 12 units of padding on each side.
            playersPosition.x = m_ItemWidth * inventoryItemSlots + 24;
        }
        // If number of items info are bigger than default count and number of items is less than this count, so more info items have to show in the middle scroll.
        else if (currentItems < defaultItemsCountInScroll && currentInfoItems > defaultItemsCountInScroll)
        {
            // Mirror case: itemsCount holds the info overflow and infoItemsCount the spare regular
            // slots. Example: 2 items and 9 info items give overflow 4 and spare 3, so 3 slots
            // move (2 and 8).
            int itemsCount = currentInfoItems - defaultItemsCountInScroll;
            int infoItemsCount = defaultItemsCountInScroll - currentItems;

            inventoryItemSlots -= ((infoItemsCount - itemsCount) <= 0) ? infoItemsCount : itemsCount;
            infoItemSlots += ((infoItemsCount - itemsCount) <= 0) ? infoItemsCount : itemsCount;

            playersPosition.x = m_ItemWidth * inventoryItemSlots + 24;
        }
        else
        {
            // Both kinds within default, both overflowing, or exactly at default: the panel is
            // centred on the reference width.
            playersPosition.x = MAUConstants.REFERENCE_RESOLUTION_WIDTH * 0.5f - PlayersRect.sizeDelta.x * 0.5f;
        }

        // The inventory scroll width animates to the panel's x in every branch, so the scroll ends
        // where the panel starts. The EasingType initializer replaces the Linear constructor
        // argument.
        InventorySizeAnis.Add(m_ItemsScroll, new MAUAnimatedFloat(m_ItemsScroll.GetWidth(), playersPosition.x, 0.3f, MAUEasingType.Linear) { EasingType = MAUInventoryManager.Instance.inventoryAnisEase });
        // Example: 7 items give 7*168+24 = 1200.
        targetInventoryContentWidth = m_ItemWidth * currentItems + 24f; 

        // Inventory items
        List<MAUInventoryItem> items = new List<MAUInventoryItem>();
        foreach (var item in m_vItemsDictionary.Values)
        {
            if (!item.IsInfoItem && item.GetCurrentStatus() != null && !item.GetCurrentStatus().HideInInventory)
            {
                items.Add(item);
            }
        }
        // Sorting uses the item type's own ordering. It decides only the order of the staggered
        // delays; targets come from Position.
        items.Sort();

        int iteration = 0;
        foreach (var item in items)
        {
            RectTransform rect = item.GetComponent<RectTransform>();
            // Centre of slot Position inside 12 units of padding. Example: Position 2 gives
            // 168*2+84+12 = 432.
            Vector3 newPosition = new Vector3(m_ItemWidth * item.Position + m_ItemWidth * 0.5f + 12, 0.0f, 0.0f);

            // Only moving items animate. Each takes 0.25 s plus 0.1 s per animation queued before
            // it, so the first takes 0.25 and the second 0.35.
            if (animate && newPosition != rect.localPosition)
            {
                InventoryPositionAnis.Add(
                    rect,
                    new MAUAnimatedVector3(rect.localPosition, newPosition, 0.25f + (iteration++ / 10.0f))
                    { EasingType = MAUInventoryManager.Instance.inventoryAnisEase });
            }
            else
            {
                rect.localPosition = newPosition;
            }
        }

        // The players panel always gets a position animation, even when animate is false, with its
        // delay following the item stagger.
        InventoryPositionAnis.Add(
            PlayersRect,
            new MAUAnimatedVector3(PlayersRect.localPosition, playersPosition, 0.25f + (iteration++ / 10.0f))
            { EasingType = MAUInventoryManager.Instance.inventoryAnisEase });


        // Info items
        // Set size and position of scrohll
        InventoryPositionAnis.Add(m_InfoItemsScroll, new MAUAnimatedVector3(m_InfoItemsScroll.anchoredPosition,
                                                                            new Vector3(playersPosition.x + PlayersRect.sizeDelta.x, 0),
                                                                            0.25f + iteration / 10.0f) { EasingType = MAUInventoryManager.Instance.inventoryAnisEase });
        // The info scroll moves to panel x plus panel width and resizes to its slots, e.g.
        // 4*168+24 = 696. Its move and resize share the same duration, because only this line
        // advances iteration.
        InventorySizeAnis.Add(m_InfoItemsScroll, new MAUAnimatedFloat(m_InfoItemsScroll.GetWidth(), m_ItemWidth * infoItemSlots + 24, 0.25f + (iteration++ / 10.0f), MAUEasingType.Linear) { EasingType = MAUInventoryManager.Instance.inventoryAnisEase });
        // Example: 3 info items give 3*168+24 = 528.
        targetInfoItemsContentWidth = m_ItemWidth * currentInfoItems + 24f; 

        // Set position of items
        List<MAUInventoryItem> infoItems = new List<MAUInventoryItem>();
        foreach (var item in m_vItemsDictionary.Values)
        {
            if (item.IsInfoItem && item.GetCurrentStatus() != null && !item.GetCurrentStatus().HideInInventory)
            {
                infoItems.Add(item);
            }
        }
        infoItems.Sort();

        foreach (var item in infoItems)
        {
            RectTransform rect = item.GetComponent<RectTransform>();
            // Same slot formula as regular items, relative to the info content.
            Vector3 newPosition = new Vector3(m_ItemWidth * item.Position + m_ItemWidth * 0.5f + 12, 0.0f, 0.0f);

            if (animate && newPosition != rect.localPosition)
            {
                InventoryPositionAnis.Add(
                    rect,
                    new MAUAnimatedVector3(rect.localPosition, newPosition, 0.25f + (iteration++ / 10.0f)) 
                    { EasingType = MAUInventoryManager.Instance.inventoryAnisEase });
            }
            else
            {
                rect.localPosition = newPosition;
            }
        }
    }

    // Update player button
    public virtual void UpdatePlayersButton()
    {
        // Player buttons can be used only while no viewport is open.
        if (MAUViewportManager.Instance.HasViewportsOpened)
        {
            Players.SetInteractable(false);
        }
        else
        {
            Players.SetInteractable(true);
        }
    }

    /// <summary>
    /// true opens and false closes. A positive _fTimeBeforceClose schedules AutoClose after that
    /// many seconds, with a temporary single-player button mode and the events wall. During a
    /// dialog, unless an item is being taken, it does not open and only flags a reopen for
    /// OnDialogEnds.
    /// </summary>
    public virtual void Show(bool _bShow = true, float _fTimeBeforceClose = 0)
    {
        // Reset on every call, so a later Show(false) also drops a pending reopen after the
        // dialog.
        ShowInventoryOnDialogEnds = false;

        if (_bShow)
        {
            if (MAUDialogManager.Instance.IsWorking && !MAUInventoryManager.Instance.TakingItem)
            {
                ShowInventoryOnDialogEnds = true;

                if (MAUViewportManager.Instance.CurrentViewport == null && !MAUInventoryManager.Instance.CurrentInventory.Players.SwappingPlayer)
                {
                    MAUWorld.Instance.HideVeil(0.1f);
                }
            }
            else
            {
                // Cancel invoke to avoid autoclose
                if (IsInvoking("AutoClose"))
                {
                    // Calling Show again during a timed show cancels the pending close and undoes
                    // its temporary mode and wall, so the bar stays open.
                    CancelInvoke("AutoClose");
                    Players.RestoreButtonsMode();
                    eventsWall.SetActive(false);
                }

                // A timer is armed only when opening from not showing. Example: Show(true, 3) from
                // hidden opens the bar and closes it 3 s later unless another Show cancels it.
                if (!IsShowing && _fTimeBeforceClose > 0)
                {
                    Players.SetTempButtonsMode(PlayerButtonsMode.Single, PlayerNumber);
                    Invoke("AutoClose", _fTimeBeforceClose);
                    eventsWall.SetActive(true);
                }

                if (!IsShowing)
                {
                    SetState(UIElementState.Showing);
                }
            }
        }
        else if (IsShowing)
        {
            // Closing drops any pending timed close.
            CancelInvoke("AutoClose");

            if (!MAUViewportManager.Instance.HasViewportsOpened && !MAUInventoryManager.Instance.CurrentInventory.Players.SwappingPlayer)
            {
                MAUWorld.Instance.HideVeil(MAUInventoryManager.Instance.animationInventoryHideTime);
            }

            SetState(UIElementState.Hidding);
        }
    }

    /// <summary>
    /// Restores the normal UI only when no viewport is open. It always ends in Show(false), which
    /// does nothing unless the bar is showing.
    /// </summary>
    public virtual void AutoClose()
    {
        if (!MAUViewportManager.Instance.HasViewportsOpened)
        {
            MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(false);
            MAUWorld.Instance.HideVeil(MAUInventoryManager.Instance.animationInventoryHideTime);
            MAUMessaging.Send(GameEvent.ShowUIButtons, true);
        }
        Show(false, 0);
    }

    /// <summary>
    /// Sends ClearInventory first, while the items still exist. Then it destroys every item's
    /// GameObject, empties the dictionary and zeroes both counters.
    /// </summary>
    public virtual void Clear()
    {
        MAUMessaging.Send(GameEvent.ClearInventory, null);

        for (int i = 0; i < 2; ++i)
        {
            foreach (MAUInventoryItem item in m_vItemsDictionary.Values)
            {
                Destroy(item.gameObject);
            }

            m_vItemsDictionary.Clear();
            m_iCurrentItems = 0;
            m_iCurrentInfoItems = 0;
        }
    }

    /// <summary>
    /// Builds an item from the UI/InventoryItem resource under the content of its kind and
    /// registers it by key. A duplicate key logs an error and returns null. The item has no
    /// Position until its status change message arrives.
    /// </summary>
    public virtual MAUInventoryItem AddItem(string _strKey, string _strIncidentKey, bool _bIsInfoItem, int _iNumberOfPlayer)
    {
        // Check if it already exists
        if (!m_vItemsDictionary.ContainsKey(_strKey))
        {
            GameObject invItem = (GameObject)Instantiate(Resources.Load("UI/InventoryItem"), Vector3.zero, Quaternion.identity);

            if (invItem != null)
            {
                invItem.transform.SetParent(this.transform);
                invItem.name = "InventoryItem - " + _strKey;

                RectTransform rt = invItem.GetComponent<RectTransform>();
                // Scale and position are reset after the first SetParent. The item waits at y -300
                // until layout places it.
                rt.localScale = Vector3.one;
                rt.localPosition = new Vector3(0, -300, 1);

                if (_bIsInfoItem)
                    rt.SetParent(m_InfoItemsScrollContent.transform);
                else
                    rt.SetParent(m_ItemsScrollContent.transform);

                MAUInventoryItem vItem = invItem.GetComponent<MAUInventoryItem>();
                // Configure receives the scroll of the item's kind (the content's parent) and this
                // inventory.
                vItem.Configure(_strKey, _strIncidentKey, _bIsInfoItem, _iNumberOfPlayer, !_bIsInfoItem ? m_ItemsScrollContent.transform.parent : m_InfoItemsScrollContent.transform.parent, this);

                m_vItemsDictionary.Add(_strKey, vItem);

                Debug.Log("[MAUInventory][AddItem] AddItem " + vItem.Key);

                return vItem;
            }
        }
        else
        {
            Debug.LogError("ERROR - Item actualmente en el inventario! Key=" + _strKey);
        }

        return null;
    }

    /// <summary>
    /// Returns null for an unknown name.
    /// </summary>
    public virtual MAUInventoryItem GetItem(string _strName)
    {
        // Check if it already exists
        if (m_vItemsDictionary.ContainsKey(_strName))
        {
            return m_vItemsDictionary[_strName];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// In Showing or Hidding, moves the bar to the clamped animation value each frame. When the
    /// animation is done, it sends InventoryAnimationEnd, lets SetState send InventoryStatusChange
    /// and snap the bar, then sends InventoryClosed or InventoryOpened.
    /// </summary>
    protected virtual void ControlState()
    {
        if (state == UIElementState.Hidding || state == UIElementState.Showing)
        {
            // Animation is completed
            if (animationInventory.IsDone)
            {
                MAUMessaging.Send(GameEvent.InventoryAnimationEnd);

                SetState(state == UIElementState.Showing ? UIElementState.Visible : UIElementState.Hidden);
                if (state == UIElementState.Hidden)
                {
                    MAUMessaging.Send(GameEvent.InventoryClosed);
                }
                else
                {
                    MAUMessaging.Send(GameEvent.InventoryOpened);
                }
            }
            // Animation in course
            else
            {
                // Clamps any ease overshoot: -10 becomes 0, and 230 with an offset of 220 becomes
                // 220.
                m_fOffsetY = Mathf.Clamp(animationInventory.Value, 0, inventoryOffsetY);
                thisRect.anchoredPosition = m_DefaultPosition + new Vector2(0, -m_fOffsetY);
            }
        }
    }

    /// <summary>
    /// InventoryAnimationBegin is sent only when an animation starts from rest, so reversing
    /// mid-slide does not send it again. InventoryStatusChange is sent on every call. Animations
    /// start from the current m_fOffsetY, so a reversal continues from where the bar is.
    /// </summary>
    public virtual void SetState(UIElementState newState)
    {
        if (newState == UIElementState.Hidding || newState == UIElementState.Showing)
        {
            if (state == UIElementState.Hidden || state == UIElementState.Visible)
            {
                MAUMessaging.Send(GameEvent.InventoryAnimationBegin);
            }
        }

        state = newState;
        MAUMessaging.Send(GameEvent.InventoryStatusChange, state);

        if (state == UIElementState.Visible)
        {
            m_fOffsetY = 0;
            thisRect.anchoredPosition = m_DefaultPosition + new Vector2(0, -m_fOffsetY);
        }
        else if (state == UIElementState.Hidden)
        {
            m_fOffsetY = inventoryOffsetY;
            thisRect.anchoredPosition = m_DefaultPosition + new Vector2(0, -m_fOffsetY);
            // Reaching Hidden also undoes the timed-show wall and button mode.
            if (eventsWall.activeInHierarchy)
            {
                eventsWall.SetActive(false);
                Players.RestoreButtonsMode();
            }
        }
        else if (state == UIElementState.Hidding)
        {
            // Slides from the current offset to fully closed over the manager's hide time and
            // ease.
            animationInventory = new MAUAnimatedFloat(m_fOffsetY, inventoryOffsetY, MAUInventoryManager.Instance.animationInventoryHideTime, MAUInventoryManager.Instance.animationInventoryHideEase);
        }
        else if (state == UIElementState.Showing)
        {
            animationInventory = new MAUAnimatedFloat(m_fOffsetY, 0, MAUInventoryManager.Instance.animationInventoryShowTime, MAUInventoryManager.Instance.animationInventoryShowEase);
        }
    }

    /// <summary>
    /// Slides the bar away and remembers to bring it back when the dialog ends.
    /// </summary>
    protected virtual bool OnDialogStarts(GameEvent gameEvent, object[] param)
    {
        if (IsShowing)
        {
            SetState(UIElementState.Hidding);
            ShowInventoryOnDialogEnds = true;
        }

        return false;
    }

    /// <summary>
    /// Reopens through SetState, not Show. The follow-up Show(true, 0) is made only when this
    /// player has control and the current sub-hotspot wants the inventory and has no "onopen" in
    /// its name, case-insensitively. Show then applies its own dialog check; once past it, it
    /// cancels a pending AutoClose, since the bar is already Showing.
    /// </summary>
    protected virtual bool OnDialogEnds(GameEvent gameEvent, object[] param)
    {
        if (ShowInventoryOnDialogEnds)
        {
            SetState(UIElementState.Showing);
            ShowInventoryOnDialogEnds = false;

            if (PlayerNumber == MAUWorld.Instance.CurrentPlayerControl && MAUHotspotManager.Instance.currentSubHotspot != null && 
                !MAUHotspotManager.Instance.currentSubHotspot.gameObject.name.ToLower().Contains("onopen") && MAUHotspotManager.Instance.currentSubHotspot.ShowInventory)
            {
                Show(true, 0);
            }
        }

        return false;
    }

    // IsPointInside
    public virtual bool IsPointInside(Vector2 point)
    {
        // The point must be in this rect's local space. Edges count as outside, because every
        // comparison is strict.
        return (point.x > thisRect.rect.xMin &&
                point.x < thisRect.rect.xMax &&
                point.y > thisRect.rect.yMin &&
                point.y < thisRect.rect.yMax);
    }

    /// <summary>
    /// Basic leaves the scrolls alone. Gradient turns off each scroll's Mask and Image where
    /// present. Any other value changes nothing.
    /// </summary>
    public virtual void ConfigureFadeEffect()
    {
        Mask mask = null;
        UnityEngine.UI.Image img = null;

        switch (MAUInventoryManager.Instance.fadeEffect)
        {
            case MAUInventoryManager.FadeEffect.Basic:
                // Nothing to do
                break;
            case MAUInventoryManager.FadeEffect.Gradient:

                // [+] Items scroll
                // Mask
                mask = m_ItemsScroll.GetComponent<Mask>();
                if (mask != null)
                    mask.enabled = false;

                // Image
                img = m_ItemsScroll.GetComponent<UnityEngine.UI.Image>();
                if (img != null)
                    img.enabled = false;


                // [+] Info items scroll
                // Mask
                mask = m_InfoItemsScroll.GetComponent<Mask>();
                if (mask != null)
                    mask.enabled = false;

                // Image
                img = m_InfoItemsScroll.GetComponent<UnityEngine.UI.Image>();
                if (img != null)
                    img.enabled = false;

                break;
        }
    }

    public bool IsItemFocused
    {
        get { return currentFocusedItem != null; }
    }

    /// <summary>
    /// param must hold one button as a boxed value. When hidden, LT and RT open the bar and focus a
    /// kind 0.1 s later, ViewCharacter opens the player viewport, and ChangeCharacter in double
    /// mode focuses the other player. When showing, buttons act on focus. Every path returns false.
    /// </summary>
    protected virtual bool OnGamepadButtonPressed(GameEvent gameEvent, object[] param)
    {
        if (param.Length != 1)
            return false;

        // Not focused player
        if (PlayerNumber != MAUWorld.Instance.CurrentPlayerControl)
        {
            return false;
        }

        // Lock inventory
        if (MAUInventoryManager.Instance.Lock)
            return false;

		MAUGamePadButton pressedButton = (MAUGamePadButton)(int)param[0];
        if (!IsShowing)
        {
            // No viewport or dialog. To use inventory items and player button on viewports. To show dialogs
            if (MAUViewportManager.Instance.CurrentViewport == null && !MAUDialogManager.Instance.IsShowingDialog)
            {

                // Inventory
                if (pressedButton == MAUGamePadButton.LT)
                {
                    if (!Players.SwappingPlayer)
                    {
                        MAUMessaging.Send(GameEvent.ShowInventory, true);
                        // The 0.1 s delay can be cancelled: releasing the trigger first calls
                        // CancelInvoke on it.
                        Invoke("FocusInventoryItem", 0.1f);
                    }
                }

                // Info items
                else if (pressedButton == MAUGamePadButton.RT)
                {
                    if (!Players.SwappingPlayer)
                    {
                        MAUMessaging.Send(GameEvent.ShowInventory, true);
                        Invoke("FocusInfoItem", 0.1f);
                    }
                }
                // Change player
                else if (pressedButton == MAUGamePadButton.ViewCharacter)
                {
                    // Only when continue is active
                    if (MAUViewportManager.Instance.CurrentViewport == null &&
                        !MAUDialogManager.Instance.IsShowingDialog &&
                        !MAUWorld.Instance.UIController.IsStoryBoardOpened &&
                        !MAUWorld.Instance.UIController.MenuWindowManager.IsShowing)
                    {
                        // Like the mouse click for open
                        MAUUtils.LastClickPosition = new Vector2(960f, 540f);

                        // Sets a fixed click point as if the screen had been clicked there, then
                        // opens the current player's viewport.
                        MAUWorld.Instance.OpenPlayerViewport(MAUWorld.Instance.CurrentPlayerControl, false);
                    }
                }
                else if (MAUInventoryManager.Instance.playerButtonsMode == PlayerButtonsMode.Double &&
                         MAUSceneSettings.Instance.HasTwoPlayers &&
                         pressedButton == MAUGamePadButton.ChangeCharacter &&
                         !Players.SwappingPlayer)
                {
                    MAUMessaging.Send(GameEvent.ShowInventory, true);
                    // Example: control 1 gives FocusPlayer(1), and control 2 gives FocusPlayer(0).
                    Players.FocusPlayer(MAUWorld.Instance.CurrentPlayerControl % 2);
                }
            }
        }
        else if (IsShowing)
        {
            // Use item with interactionisreverse
            if (pressedButton == MAUGamePadButton.Accept)
            {
                if (currentFocusedItem != null)
                {
                    // An item focus takes precedence over a focused player button.
                    currentFocusedItem.DoClick(null);
                }
                else if (Players.focused != -1 && !Players.ButtonsAnimationRunning)
                {
                    Players.OnPointerClick(null);
                    Players.FocusPlayer(-1);
                }
            }

            // Clse inventory or viewport
            if (pressedButton == MAUGamePadButton.Cancel)
            {
                // Inventory
                if (currentFocusedItem == null)
                {
                    // Viewport
                    if (MAUViewportManager.Instance.CurrentViewport != null)
                    {
                        // The `as` cast passes null when the current viewport is not a
                        // MAUViewport3D.
                        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Show(MAUViewportManager.Instance.CurrentViewport as MAUViewport3D, null);
                    }
                    // Inventory
                    else if (Players.focused != -1)
                    {
                        Players.FocusPlayer(-1);
                        Show(false);
                    }
                }
            }

            // Change behaviour button
            else if (pressedButton == MAUGamePadButton.LT)
            {
                if (!Players.SwappingPlayer)
                {
                    // Pressing a trigger while open cancels a close queued for the end of the
                    // viewport animation.
                    closeInventoryPending = false;
                    Players.FocusPlayer(-1);
                    FocusInventoryItem();
                }
            }

            else if (pressedButton == MAUGamePadButton.RT)
            {
                if (!Players.SwappingPlayer)
                {
                    closeInventoryPending = false;
                    Players.FocusPlayer(-1);
                    FocusInfoItem();
                }
            }

            else if (pressedButton == MAUGamePadButton.DPadRight)
            {
                if (currentFocusedItem != null)
                {
                    // LT picks the regular count and RT the info count.
                    int count = MAUButtonsMapping.triggerButtonPressed == MAUGamePadButton.LT ? m_iCurrentItems : m_iCurrentInfoItems;

                    if (count == 0)
                        return false;

                    // Wraps around, e.g. Position 4 of 5 goes to 0. Each slot is tried at most
                    // once, skipping slots FocusItem refuses, and the loop stops at the first
                    // success.
                    int toGo = (currentFocusedItem.Position + 1) % count;
                    for (int i = 0; i < count; ++i)
                    {
                        if (!FocusItem(toGo, MAUButtonsMapping.triggerButtonPressed == MAUGamePadButton.RT))
                            toGo = (toGo + 1) % count;
                        else
                            break;
                    }
                }
            }

            else if (pressedButton == MAUGamePadButton.DPadLeft)
            {
                if (currentFocusedItem != null)
                { 
                    int count = MAUButtonsMapping.triggerButtonPressed == MAUGamePadButton.LT ? m_iCurrentItems : m_iCurrentInfoItems;

                    if (count == 0)
                        return false;

                    // C# % keeps the sign, so Position 0 gives -1, which the next line turns into
                    // count-1. Example with count 5: 0 goes to 4, then 3 if 4 is refused.
                    int toGo = (currentFocusedItem.Position - 1) % count;
                    for (int i = 0; i < count; ++i)
                    {
                        toGo = (toGo >= 0) ? toGo : count - 1;

                        if (!FocusItem(toGo, MAUButtonsMapping.triggerButtonPressed == MAUGamePadButton.RT))
                            toGo = (toGo - 1) % count;
                        else
                            break;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Releasing either trigger ends gamepad browsing. It hides MiniA unless MiniA sits on the
    /// dialog balloon or a conversation is showing. It cancels delayed focus and unfocuses, then
    /// closes now or after the viewport close animation.
    /// </summary>
    protected virtual bool OnGamepadButtonReleased(GameEvent gameEvent, object[] param)
    {
        if (param.Length != 1)
            return false;

        // Not focused player
        if (PlayerNumber != MAUWorld.Instance.CurrentPlayerControl)
        {
            return false;
        }

        // Lock inventory
        if (MAUInventoryManager.Instance.Lock)
            return false;

		MAUGamePadButton releasedButton = (MAUGamePadButton)(int)param[0];

        if (releasedButton == MAUGamePadButton.LT ||
            releasedButton == MAUGamePadButton.RT)
        {
            if (!Players.SwappingPlayer)
            {
                // Get transform from gamepad.
                if (MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.parent != MAUWorld.Instance.UIController.godDialogCanvas.imageBalloon.transform && !MAUDialogManager.Instance.IsShowingConversation)
                    MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(false);

                CancelInvoke("FocusInventoryItem");
                CancelInvoke("FocusInfoItem");

                if (currentFocusedItem != null)
                {
                    currentFocusedItem.OnPointerExit(null);
                    currentFocusedItem = null;
                }

                if (MAUViewportManager.Instance.CurrentViewport == null)
                {
                    if (IsShowing)
                    {
                        AutoClose();
                    }
                }
                // Close the inventory once the viewport close animation ends.
                else
                {
                    // Consumed by OnViewportCloseAnimationEnds.
                    closeInventoryPending = true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Tries the last regular slot first, then the nearest eligible slot below or above it. If none
    /// is found, FocusItem gets -1.
    /// </summary>
    private void FocusInventoryItem()
    {
        FocusItem(lastInventoryIndex, false);
        if (currentFocusedItem == null)
        {
            FocusItem(FindNearItemAvailable(lastInventoryIndex, false), false);
        }
    }

    /// <summary>
    /// Same as FocusInventoryItem, for info items.
    /// </summary>
    private void FocusInfoItem()
    {
        FocusItem(lastInfoItemIndex, true);
        if (currentFocusedItem == null)
        {
            FocusItem(FindNearItemAvailable(lastInfoItemIndex, true), true);
        }
    }

    /// <summary>
    /// Returns the highest eligible Position below currentIndex, else the lowest above it, else -1.
    /// Example: positions 0, 2 and 5 with current 3 give 2; with current 0 they give 2. Eligible
    /// means the same kind, no use window open, and not the item in the InventoryViewer.
    /// </summary>
    private int FindNearItemAvailable(int currentIndex, bool isInfoItem)
    {
        int cIndex = -1;
        int cIndexUp = int.MaxValue;
        foreach (MAUInventoryItem item in m_vItemsDictionary.Values)
        {
            if (item.IsInfoItem == isInfoItem && !MAUInventoryManager.Instance.UseWindowController.IsItemOpened(item))
            {
                // Matches by name using the same "InventoryItem - " prefix that AddItem gives.
                if (MAUWorld.Instance.InventoryViewer.CurrentItem == null || "InventoryItem - " + MAUWorld.Instance.InventoryViewer.CurrentItem.name != item.name)
                {
                    if (item.Position > cIndex && item.Position < currentIndex)
                        cIndex = item.Position;
                    if (item.Position < cIndexUp && item.Position > currentIndex)
                        cIndexUp = item.Position;
                }
            }
        }
        return cIndex == -1 ? (cIndexUp == int.MaxValue ? -1 : cIndexUp) : cIndex;
    }

    /// <summary>
    /// With position 0 or more, focuses the eligible item at that Position. With -1, it takes the
    /// first eligible item the loop reaches. Skips the item in use, items with an open use window
    /// and items with Position -1. On success it scrolls, records the index, moves MiniA and
    /// returns true.
    /// </summary>
    private bool FocusItem(int position, bool isInfoItem)
    {
        int minPos = int.MaxValue;

        foreach (MAUInventoryItem item in m_vItemsDictionary.Values)
        {
            if (item.IsInfoItem == isInfoItem)
            {
                if (position > -1 && item.Position != position)
                    continue;

                // Already using the item
                if (item == MAUWorld.Instance.CurrentInventoryItem)
                    continue;

                // Already opened the window use item
                if (MAUInventoryManager.Instance.UseWindowController.IsItemOpened(item))
                    continue;

                // If not showed. Invalid items
                if (item.Position == -1)
                    continue;

                // Searming nerest item
                if (position == -1)
                {
                    if (item.Position > minPos)
                        continue;
                }

                minPos = item.Position;

                currentFocusedItem = item;
                currentFocusedItem.OnPointerEnter(null);

                if (!isInfoItem)
                {
                    // Scroll to the focused item when it is not visible
                    if (itemsVisibleInScroll != null && position >= 0 && position < itemsVisibleInScroll.Count && !itemsVisibleInScroll[position])
                    {
                        // Example with 5 slots, 8 items and width 168: the last slot 7 gives
                        // (5-8)*168 = -504. Moving right to 5 gives (5-5-1)*168 = -168, putting
                        // its right edge at the viewport edge. Moving left to 2 gives -336,
                        // putting it at the left edge.
                        if (position == 0)
                            inventoryScrollRect.SetSnap(0, 0);
                        else if (position == itemsVisibleInScroll.Count - 1)
                            inventoryScrollRect.SetSnap((inventoryItemSlots - currentItems) * m_ItemWidth, 0);
                        else if (position == lastInventoryIndex)
                            inventoryScrollRect.SetSnap(-position * m_ItemWidth, 0);
                        else if (position > lastInventoryIndex)
                            inventoryScrollRect.SetSnap((inventoryItemSlots - position - 1) * m_ItemWidth, 0);
                        else if (position < lastInventoryIndex)
                            inventoryScrollRect.SetSnap(-position * m_ItemWidth, 0);
                    }
                }
                else
                {
                    // Scroll to the focused item when it is not visible
                    if (infoItemsVisibleInScroll != null && position >= 0 && position < infoItemsVisibleInScroll.Count && !infoItemsVisibleInScroll[position])
                    {
                        if (position == 0)
                            infoItemsScrollRect.SetSnap(0, 0);
                        else if (position == infoItemsVisibleInScroll.Count - 1)
                            infoItemsScrollRect.SetSnap((infoItemSlots - currentInfoItems) * m_ItemWidth, 0);
                        else if (position == lastInfoItemIndex)
                            infoItemsScrollRect.SetSnap(-position * m_ItemWidth, 0);
                        else if (position > lastInfoItemIndex)
                            infoItemsScrollRect.SetSnap((infoItemSlots - position - 1) * m_ItemWidth, 0);
                        else if (position < lastInfoItemIndex)
                            infoItemsScrollRect.SetSnap(-position * m_ItemWidth, 0);
                    }
                }

                if (!isInfoItem)
                {
                    lastInventoryIndex = currentFocusedItem.Position;
                }
                else
                {
                    lastInfoItemIndex = currentFocusedItem.Position;
                }

                // MiniA is reparented to the focused item at a fixed local offset.
                MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.SetParent(currentFocusedItem.transform);
                MAUWorld.Instance.UIController.GamePadUI.MiniA.SetPosition(new Vector2(96, 206));

                // MiniA is hidden at once and shown after the layout animations.
                StartCoroutine(ShowMiniAOnAnimationFinished());

                if (currentFocusedItem != null)
                {
                    MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsController.Hide(false, true);
                    MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsControllerClose.Hide(false, true);
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Waits at least one frame, then until both animation dictionaries are empty. It shows MiniA
    /// only if an item is still focused.
    /// </summary>
    private System.Collections.IEnumerator ShowMiniAOnAnimationFinished()
    {
        MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(false);
        yield return null;

        while (InventoryPositionAnis.Count > 0 || InventorySizeAnis.Count > 0)
        {
            yield return null;
        }
        if (currentFocusedItem != null)
        {
            MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(true);
        }
    }

    /// <summary>
    /// param holds the scroll and a List&lt;bool&gt;. The scroll is matched against the
    /// MAUScrollRect on each scroll's object, and the list is stored by reference.
    /// </summary>
    protected virtual bool OnScrollItemsVisibleStateChange(GameEvent gameEvent, object[] param)
    {
        if (param != null && param.Length == 2)
        {
            var scroll = (MAUScrollRect)param[0];

            // Inventory visible items
            if (scroll == m_ItemsScroll.gameObject.GetComponent<MAUScrollRect>())
            {
                itemsVisibleInScroll = (List<bool>)param[1];
            }
            // InfoItem visible items
            else if (scroll == m_InfoItemsScroll.gameObject.GetComponent<MAUScrollRect>())
            {
                infoItemsVisibleInScroll = (List<bool>)param[1];
            }
        }
        else
        {
            Debug.Log("[OnScrollItemsVisibleStateChange] Parámetros incorrectos.");
        }

        return false;
    }

    /// <summary>
    /// Set when a trigger is released while a viewport is open. Cleared when used or when a trigger
    /// is pressed again.
    /// </summary>
    bool closeInventoryPending;

    /// <summary>
    /// A queued close wins. Otherwise an open bar re-focuses the kind of the held trigger.
    /// </summary>
    protected virtual bool OnViewportCloseAnimationEnds(GameEvent gameEvent, object[] param)
    {
        if (closeInventoryPending)
        {
            AutoClose();
            closeInventoryPending = false;
        }
        else
        {
            if (IsShowing)
            {
                if (MAUButtonsMapping.triggerButtonPressed == MAUGamePadButton.LT)
                {
                    FocusInventoryItem();
                }
                else if (MAUButtonsMapping.triggerButtonPressed == MAUGamePadButton.RT)
                {
                    FocusInfoItem();
                }
            }
        }

        return false;
    }

    protected virtual bool OnItemsToUseWithWindowsClosed(GameEvent gameEvent, object[] param)
    {
        // Focus is retried in a coroutine, not at once.
        StartCoroutine(RequeteFocus());

        return false;
    }

    /// <summary>
    /// Waits one frame, then focuses by the held trigger. With neither trigger held, it does
    /// nothing.
    /// </summary>
    private System.Collections.IEnumerator RequeteFocus()
    {
        yield return null;

        if (MAUButtonsMapping.triggerButtonPressed == MAUGamePadButton.LT)
        {
            FocusInventoryItem();
        }
        else if (MAUButtonsMapping.triggerButtonPressed == MAUGamePadButton.RT)
        {
            FocusInfoItem();
        }
    }

    /// <summary>
    /// The component is optional. Without it there is no hold-to-repeat movement.
    /// </summary>
    protected virtual void SubscribeContinuousDisplacement()
    {
        MAUGamepadContinuousDisplacement continuousDisplacement = GetComponent<MAUGamepadContinuousDisplacement>();

        if (continuousDisplacement != null)
        {
            continuousDisplacement.AddListener(DisplacementUpdateCondition, DisplacementCallback);
        }
    }

    protected virtual void UnsubscribeContinuousDisplacement()
    {
        MAUGamepadContinuousDisplacement continuousDisplacement = GetComponent<MAUGamepadContinuousDisplacement>();

        if (continuousDisplacement != null)
        {
            continuousDisplacement.RemoveListener(DisplacementUpdateCondition, DisplacementCallback);
        }
    }

    protected virtual bool DisplacementUpdateCondition()
    {
        // this != null uses Unity's check, so a destroyed component reports false. Repeats fire
        // only with gamepad input, this player in control, the bar showing and an item focused.
        return (this != null &&
                MAUWorld.Instance.InputMode == MAUInputMode.GamePad &&
                PlayerNumber == MAUWorld.Instance.CurrentPlayerControl &&
                !MAUInventoryManager.Instance.Lock &&
                IsShowing &&
                IsItemFocused);
    }

	/// <summary>
	/// Feeds DPadLeft and DPadRight back as synthetic presses; other directions are ignored.
	/// </summary>
	protected virtual void DisplacementCallback(MAUGamePadButton dir)
    {
        switch (dir)
        {
            case MAUGamePadButton.DPadLeft:
                OnGamepadButtonPressed(GameEvent.GamepadButtonPressed, new object[] { MAUGamePadButton.DPadLeft });
                break;
            case MAUGamePadButton.DPadRight:
                OnGamepadButtonPressed(GameEvent.GamepadButtonPressed, new object[] { MAUGamePadButton.DPadRight });
                break;
        }
    }
}
