/*
 * Draws one dot per inventory item of this inventory's player and info-item kind, laid out in a
 * row at spacing × item position. Inventory status events create and remove dots. Highlight events
 * resize them, and visibility events from the paired MAUScrollRect tint them. Size changes are
 * stored in anis as MAUAnimatedFloat entries, using the timing and easing fields on scrollRect.
 * Update applies each entry to width and height every frame until it finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MAUScrollDots : MonoBehaviour
{
    public MAUInventory inventory;
    public MAUScrollRect scrollRect;
    public bool infoItems;
    public float spacing = 24f;
    public float normalSize = 8f;
    public float bigSize = 16f;
    public float smallSize = 8f;
    public Color visibleDotsColor = new Color(1f, 1f, 1f, 1f);
    public Color hiddenDotsColor = new Color(1f, 1f, 1f, 0.5f);

    /// <summary>
    /// Maps each item to its dot. Layout reads each item's Position, not dictionary order.
    /// </summary>
    private Dictionary<MAUInventoryItem, RectTransform> dots = new Dictionary<MAUInventoryItem, RectTransform>();
    /// <summary>
    /// Holds the running size animation per dot. Assigning a new entry replaces one already in
    /// progress.
    /// </summary>
    private Dictionary<RectTransform, MAUAnimatedFloat> anis = new Dictionary<RectTransform, MAUAnimatedFloat>();

    public Dictionary<MAUInventoryItem, RectTransform> Dots
    {
        get { return dots; }
    }

    void Start()
    {
        // This handler is registered at the lowest priority.
        MAUMessaging.AddListener(GameEvent.InventoryItemStatusChange, OnInventoryItemStatusChange, MAUMessaging.Priority.Lowest);
        MAUMessaging.AddListener(GameEvent.HighlightInventoryItem, OnHighlightInventoryItem);
        MAUMessaging.AddListener(GameEvent.ScrollItemsVisibleStateChange, OnScrollItemsVisibleStateChange);
        MAUMessaging.AddListener(GameEvent.ChangePlayer, OnChangePlayer);
        MAUMessaging.AddListener(GameEvent.ClearInventory, OnClearInventory);
    }

    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.InventoryItemStatusChange, OnInventoryItemStatusChange);
        MAUMessaging.RemoveListener(GameEvent.HighlightInventoryItem, OnHighlightInventoryItem);
        MAUMessaging.RemoveListener(GameEvent.ScrollItemsVisibleStateChange, OnScrollItemsVisibleStateChange);
        MAUMessaging.RemoveListener(GameEvent.ChangePlayer, OnChangePlayer);
        MAUMessaging.RemoveListener(GameEvent.ClearInventory, OnClearInventory);
    }

    /// <summary>
    /// Destroys every dot object and drops all pending animations together, so Update never resizes
    /// a dot that was cleared here.
    /// </summary>
    private bool OnClearInventory(GameEvent gameEvent, object[] param)
    {
        foreach (RectTransform trans in dots.Values)
            Destroy(trans.gameObject);

        dots.Clear();
        anis.Clear();

        return false;
    }

    /// <summary>
    /// Ignores items from another player or of the other info kind. A Position of -1 removes the
    /// item's dot. Any other Position adds a dot at zero size, if the item has none, and lets
    /// addDot grow it.
    /// </summary>
    private bool OnInventoryItemStatusChange(GameEvent gameEvents, object[] param)
    {
        if (param != null && param.Length > 0)
        {
            MAUInventoryItem item = (MAUInventoryItem)param[0];

            if (item.NumberOfPlayer != inventory.PlayerNumber)
                return false;

            if (item.IsInfoItem != infoItems)
                return false;

            if (item.Position == -1)
            {
                if (dots.ContainsKey(item))
                {
                    // The shrink animation starts before the key is removed, and the relayout in
                    // removeDot runs without this item.
                    StartCoroutine(removeDot(dots[item]));
                    dots.Remove(item);
                }
            }
            else
            {
                if (!dots.ContainsKey(item))
                {
                    GameObject go = Instantiate(Resources.Load<GameObject>("UI/ScrollDot")) as GameObject;
                    go.name = "Dot_" + item.name;
                    go.transform.SetParent(this.transform);

                    RectTransform trans = go.GetComponent<RectTransform>();
                    trans.SetWidth(0);
                    trans.SetHeight(0);

                    dots[item] = trans;

                    StartCoroutine(addDot(trans));
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A null parameter returns every dot to normalSize. An item that has a dot grows to bigSize
    /// while all others shrink to smallSize. An item without a dot changes nothing. Any other first
    /// parameter shrinks every dot.
    /// </summary>
    private bool OnHighlightInventoryItem(GameEvent gameEvent, object[] param)
    {
        if (inventory.State == UIElementState.Hidden)
            return false;

        if (param == null)
        {
            foreach (KeyValuePair<MAUInventoryItem, RectTransform> entry in Dots)
            {
                if (entry.Value.GetWidth() != normalSize)
                    anis[entry.Value] = new MAUAnimatedFloat(entry.Value.GetWidth(), normalSize, scrollRect.highlightAniTimeOut, scrollRect.highlightAniEaseOut);
            }
        }
        else if (param[0] is MAUInventoryItem)
        {
            MAUInventoryItem item = (MAUInventoryItem)param[0];

            if (Dots.ContainsKey(item))
            {
                foreach (KeyValuePair<MAUInventoryItem, RectTransform> entry in Dots)
                {
                    if (entry.Key == item)
                        anis[entry.Value] = new MAUAnimatedFloat(entry.Value.GetWidth(), bigSize, scrollRect.highlightAniTimeIn, scrollRect.highlightAniEaseIn);
                    else
                        anis[entry.Value] = new MAUAnimatedFloat(entry.Value.GetWidth(), smallSize, scrollRect.highlightAniTimeOut, scrollRect.highlightAniEaseOut);
                }
            }
        }
        else
        {
            foreach (KeyValuePair<MAUInventoryItem, RectTransform> entry in Dots)
            {
                anis[entry.Value] = new MAUAnimatedFloat(entry.Value.GetWidth(), smallSize, scrollRect.highlightAniTimeOut, scrollRect.highlightAniEaseOut);
            }
        }

        return false;
    }

    /// <summary>
    /// Expects the scroll rect and a List&lt;bool&gt; indexed by item position, the pair
    /// ManageHiddenItems sends. Dots whose position falls beyond the list keep their colour.
    /// </summary>
    private bool OnScrollItemsVisibleStateChange(GameEvent gameEvent, object[] param)
    {
        if (param != null && param.Length == 2)
        {
            MAUScrollRect sr = (MAUScrollRect)param[0];
            if (sr == scrollRect)
            {
                List<bool> visibleItems = (List<bool>)param[1];
                foreach (KeyValuePair<MAUInventoryItem, RectTransform> entry in Dots)
                {
                    if (entry.Key.Position < visibleItems.Count)
                        entry.Value.GetComponent<Image>().color = visibleItems[entry.Key.Position] ? visibleDotsColor : hiddenDotsColor;
                }
            }
        }
        else
        {
            Debug.Log("[OnScrollItemsVisibleStateChange] Parámetros incorrectos.");
        }

        return false;
    }

    private bool OnChangePlayer(GameEvent gameEvent, object[] param)
    {
        return false;
    }

    /// <summary>
    /// Layout waits one frame, so it runs after the handler that created the dot has returned. The
    /// dot grows to bigSize, holds, then settles to normalSize. With the defaults, the shrink
    /// starts 0.8 s (0.4 + 0.4) after the grow.
    /// </summary>
    private IEnumerator addDot(RectTransform trans)
    {
        yield return null;

        putDots();

        if (trans != null)
        {
            anis[trans] = new MAUAnimatedFloat(trans.GetWidth(), bigSize, scrollRect.takeObjectAniTimeIn, scrollRect.takeObjectAniEaseIn);
        }

        yield return new WaitForSeconds(scrollRect.takeObjectAniTimeIn + scrollRect.takeObjectAniWaitTime);

        if (trans != null)
        {
            anis[trans] = new MAUAnimatedFloat(trans.GetWidth(), normalSize, scrollRect.takeObjectAniTimeOut, scrollRect.takeObjectAniEaseOut);
        }
    }

    /// <summary>
    /// The dot shrinks to zero, and the object is destroyed 0.2 s after that animation's length.
    /// The remaining dots are then laid out again.
    /// </summary>
    private IEnumerator removeDot(RectTransform trans)
    {
        anis[trans] = new MAUAnimatedFloat(trans.GetWidth(), 0, scrollRect.highlightAniTimeOut, scrollRect.highlightAniEaseOut);
        yield return new WaitForSeconds(scrollRect.highlightAniTimeOut + 0.2f);
        Destroy(trans.gameObject);
        putDots();
    }

    /// <summary>
    /// The row is as wide as the distance between the first and last dot. For example, 4 dots at
    /// spacing 24 give a width of 72 and x positions 0, 24, 48 and 72.
    /// </summary>
    private void putDots()
    {
        GetComponent<RectTransform>().SetWidth((Dots.Count - 1) * spacing);

        foreach (KeyValuePair<MAUInventoryItem, RectTransform> entry in Dots)
        {
            entry.Value.localScale = Vector3.one;
            entry.Value.localPosition = Vector3.zero;
            entry.Value.anchoredPosition = new Vector3(spacing * entry.Key.Position, 0, 0);
        }
    }

    void Update()
    {
        if (anis.Count > 0)
        {
            List<RectTransform> toRemove = new List<RectTransform>();

            // Finished entries are collected first and removed after the loop, because a
            // dictionary cannot change while it is being enumerated.
            foreach (KeyValuePair<RectTransform, MAUAnimatedFloat> entry in anis)
            {
                if (!entry.Value.IsDone)
                {
                    float aniVal = entry.Value.Value;
                    // A dot destroyed elsewhere compares equal to null, so its entry is skipped
                    // until it finishes.
                    if (entry.Key != null)
                    {
                        entry.Key.SetWidth(aniVal);
                        entry.Key.SetHeight(aniVal);
                    }
                }
                else
                {
                    toRemove.Add(entry.Key);
                }
            }

            foreach (RectTransform trans in toRemove)
                anis.Remove(trans);
        }
    }
}
