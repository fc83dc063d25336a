/*
 * Keeps one shared registry of hotspot components in two separate maps, one for screen hotspots
 * and one for item (inventory) hotspots. Each map is indexed first by HotspotKey and then by
 * SubhotspotKey. Hotspots add and remove themselves through RegisterHotspot and UnregisterHotspot.
 * The string lookups split a name into those two keys and feed opening, enabling, disabling and
 * removal, and the last three also get or create the matching MAUIncidentHotspot through MAUWorld.
 * UseItem chooses a target hotspot for an inventory item and hands it to UseItemInternal, which
 * gathers multi-item uses in MAUWorld.UsingItems and runs the combined action through a coroutine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Singleton MonoBehaviour, reached through the static Instance property.
/// </summary>
public class MAUHotspotManager : MonoBehaviour
{
    /// <summary>
    /// Returns the field itself rather than a copy, so callers see and can change the live
    /// registry. After ResetAll swaps in a new dictionary, a reference taken earlier still points
    /// at the old contents.
    /// </summary>
    public Dictionary<string, Dictionary<string, MAUHotspot>> HotspotsDictionary
    {
        get
        {
            return this.m_vHotspotsDictionary;
        }
    }

    public Dictionary<string, Dictionary<string, MAUHotspot>> ItemsHotspotsDictionary
    {
        get
        {
            return this.m_vItemsHotspotsDictionary;
        }
    }

    /// <summary>
    /// Only OpenHotspot sets this, and only for main (non-sub) hotspots; ResetAll clears it.
    /// </summary>
    public MAUHotspot currentHotspot
    {
        get
        {
            return this.m_currentHotspot;
        }
    }

    public MAUHotspot currentSubHotspot
    {
        get
        {
            return this.m_currentSubHotspot;
        }
        set
        {
            this.m_currentSubHotspot = value;
        }
    }

    /// <summary>
    /// Becomes true once some manager has run Awake.
    /// </summary>
    public static bool isLoaded
    {
        get
        {
            return MAUHotspotManager.instance != null;
        }
    }

    public static MAUHotspotManager Instance
    {
        get
        {
            return MAUHotspotManager.instance;
        }
    }

    /// <summary>
    /// Only the first manager to wake becomes the static instance and is kept across scene loads.
    /// Any later one keeps running but is never returned by Instance.
    /// </summary>
    private void Awake()
    {
        if (MAUHotspotManager.instance == null)
        {
            MAUHotspotManager.instance = this;
            UnityEngine.Object.DontDestroyOnLoad(this);
        }
    }

    /// <summary>
    /// The outer bucket is created lazily. If the same HotspotKey/SubhotspotKey pair is registered
    /// twice, an error is logged and the first hotspot keeps the slot.
    /// </summary>
    public void RegisterHotspot(MAUHotspot _hotspot)
    {
        if (_hotspot.IsItemHotspot)
        {
            if (!this.m_vItemsHotspotsDictionary.ContainsKey(_hotspot.HotspotKey))
            {
                this.m_vItemsHotspotsDictionary.Add(_hotspot.HotspotKey, new Dictionary<string, MAUHotspot>());
            }
            if (!this.m_vItemsHotspotsDictionary[_hotspot.HotspotKey].ContainsKey(_hotspot.SubhotspotKey))
            {
                this.m_vItemsHotspotsDictionary[_hotspot.HotspotKey].Add(_hotspot.SubhotspotKey, _hotspot);
            }
            else
            {
                UnityEngine.Debug.LogError("[MAUHotspot] Item Hotspot already registered! " + _hotspot.FullName);
            }
        }
        else
        {
            if (!this.m_vHotspotsDictionary.ContainsKey(_hotspot.HotspotKey))
            {
                this.m_vHotspotsDictionary.Add(_hotspot.HotspotKey, new Dictionary<string, MAUHotspot>());
            }
            if (!this.m_vHotspotsDictionary[_hotspot.HotspotKey].ContainsKey(_hotspot.SubhotspotKey))
            {
                this.m_vHotspotsDictionary[_hotspot.HotspotKey].Add(_hotspot.SubhotspotKey, _hotspot);
            }
            else
            {
                // Names the transform parent of both the new hotspot and the one already
                // registered, which lets the duplicate be located; both hotspots need a parent
                // transform for this line to run.
                UnityEngine.Debug.LogError("[MAUHotspot] Screen Hotspot already registered! " + _hotspot.FullName + "[" + _hotspot.transform.parent.name + "." + _hotspot.name + " COPY_IN: " + this.m_vHotspotsDictionary[_hotspot.HotspotKey][_hotspot.SubhotspotKey].transform.parent.name + "]");
            }
        }
        // This runs even for a duplicate registration. The constructed incident is not stored by
        // this method.
        if (_hotspot.ForceCreateIncident && !MAUWorld.Instance.HasIncident(_hotspot.IncidentKey))
        {
            new MAUIncidentHotspot(_hotspot);
        }
    }

    /// <summary>
    /// A main hotspot removes its whole bucket, which also drops every subhotspot under the same
    /// HotspotKey. A subhotspot removes only its own entry and leaves the bucket in place, even
    /// when it is left empty. Keys that are absent are ignored silently.
    /// </summary>
    public void UnregisterHotspot(MAUHotspot _hotspot)
    {
        if (_hotspot.IsItemHotspot)
        {
            if (!_hotspot.IsSubHotspot)
            {
                if (this.m_vItemsHotspotsDictionary.ContainsKey(_hotspot.HotspotKey))
                {
                    this.m_vItemsHotspotsDictionary.Remove(_hotspot.HotspotKey);
                }
            }
            else if (this.m_vItemsHotspotsDictionary.ContainsKey(_hotspot.HotspotKey) && this.m_vItemsHotspotsDictionary[_hotspot.HotspotKey].ContainsKey(_hotspot.SubhotspotKey))
            {
                this.m_vItemsHotspotsDictionary[_hotspot.HotspotKey].Remove(_hotspot.SubhotspotKey);
            }
        }
        else if (!_hotspot.IsSubHotspot)
        {
            if (this.m_vHotspotsDictionary.ContainsKey(_hotspot.HotspotKey))
            {
                this.m_vHotspotsDictionary.Remove(_hotspot.HotspotKey);
            }
        }
        else if (this.m_vHotspotsDictionary.ContainsKey(_hotspot.HotspotKey) && this.m_vHotspotsDictionary[_hotspot.HotspotKey].ContainsKey(_hotspot.SubhotspotKey))
        {
            this.m_vHotspotsDictionary[_hotspot.HotspotKey].Remove(_hotspot.SubhotspotKey);
        }
    }

    public MAUHotspot[] GetAllHotspots()
    {
        return null;
    }

    /// <summary>
    /// Example: "Kitchen_Drawer_Item" has "_Item" removed, which gives "Kitchen_Drawer" with isItem
    /// true. hotspotKey becomes the text before the first underscore, "Kitchen", while
    /// subhotspotKey stays the full "Kitchen_Drawer". A plain "Kitchen" uses "Kitchen" for both
    /// keys. Every occurrence of "_Item" is stripped, not only a trailing one. A miss returns null
    /// without logging an error.
    /// </summary>
    public MAUHotspot TryToFindHotspot(string _strName)
    {
        MAUHotspot result = null;
        bool isItem = false;
        UnityEngine.Debug.Log("[MAUHotspot] Looking for Hotspot " + _strName);
        if (_strName.Contains("_Item"))
        {
            _strName = _strName.Replace("_Item", string.Empty);
            isItem = true;
        }
        string hotspotKey = _strName;
        string subhotspotKey = _strName;
        if (_strName.Contains("_"))
        {
            hotspotKey = _strName.Split(new char[]
            {
                '_'
            })[0];
        }
        if (!isItem)
        {
            if (this.m_vHotspotsDictionary.ContainsKey(hotspotKey) && this.m_vHotspotsDictionary[hotspotKey].ContainsKey(subhotspotKey))
            {
                UnityEngine.Debug.Log("[MAUHotspot] Screen Hotspot found! " + _strName);
                result = this.m_vHotspotsDictionary[hotspotKey][subhotspotKey];
            }
        }
        else if (this.m_vItemsHotspotsDictionary.ContainsKey(hotspotKey) && this.m_vItemsHotspotsDictionary[hotspotKey].ContainsKey(subhotspotKey))
        {
            UnityEngine.Debug.Log("[MAUHotspot] Item Hotspot found! " + _strName);
            result = this.m_vItemsHotspotsDictionary[hotspotKey][subhotspotKey];
        }
        return result;
    }

    /// <summary>
    /// Same lookup as TryToFindHotspot, but a miss is logged as an error.
    /// </summary>
    public MAUHotspot GetHotspot(string _strName)
    {
        MAUHotspot hotspot = this.TryToFindHotspot(_strName);
        if (hotspot != null)
        {
            return hotspot;
        }
        UnityEngine.Debug.LogError("[MAUHotspot] Hotspot no encontrado " + _strName + " :( Si estás buscando un HS de inventario recuerda poner '_Item'");
        return null;
    }

    /// <summary>
    /// A null hotspot is logged and ignored. Behaviours on the hotspot's GameObject run in
    /// GetComponents order. Actions marked WaitForScript are skipped, and OnOpen is called only
    /// after all the immediate actions have run.
    /// </summary>
    public void OpenHotspot(MAUHotspot _hotspot, bool viewportAnimated = true)
    {
        if (_hotspot == null)
        {
            UnityEngine.Debug.LogError("[MAUHotspot] Hotspot doesn't exist!");
            return;
        }
        if (_hotspot.IsSubHotspot)
        {
            MAUTutorial.Instance.flags.sugusOpened = true;
        }
        // A subhotspot never replaces currentHotspot, so UseItem keeps working against the
        // enclosing main hotspot.
        if (!_hotspot.IsSubHotspot)
        {
            this.m_currentHotspot = _hotspot;
        }
        if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log("[MAUHotspot] Open hotspot " + _hotspot.FullName);
        }
        MonoBehaviour[] components = _hotspot.GetComponents<MonoBehaviour>();
        for (int i = 0; i < components.Length; i++)
        {
            MonoBehaviour component = components[i];
            // This flag is set before OnAction in the same loop pass, so it affects the viewport
            // action being triggered now.
            if (!viewportAnimated && component is MAUActionOpenViewport)
            {
                (component as MAUActionOpenViewport).NextTimeDoAnimation = false;
            }
            if (component is MAUIAction && !(component as MAUIAction).WaitForScript)
            {
                (component as MAUIAction).OnAction();
            }
        }
        _hotspot.OnOpen();
    }

    /// <summary>
    /// On a miss, GetHotspot has already logged an error, so a failed open writes two errors.
    /// </summary>
    public void OpenHotspot(string _strHotspotName, bool animated = true)
    {
        MAUHotspot hotspot = this.GetHotspot(_strHotspotName);
        if (hotspot != null)
        {
            this.OpenHotspot(hotspot, animated);
        }
        else
        {
            UnityEngine.Debug.LogError("[MAUHotspot] Screen Hotspot " + _strHotspotName + " doesn't exist!");
        }
    }

    /// <summary>
    /// Only the entry whose subhotspot key equals its bucket key is touched; for example, bucket
    /// "Kitchen" with entry "Kitchen". Its collider and hotZone are switched off, but the
    /// GameObject stays active. The gamepad MiniA prompt is hidden here, and ReEnableMainHotspots
    /// does not show it again.
    /// </summary>
    public void DisableAllMainHotspots()
    {
        foreach (KeyValuePair<string, Dictionary<string, MAUHotspot>> pair in this.HotspotsDictionary)
        {
            if (pair.Value.ContainsKey(pair.Key))
            {
                MAUHotspot hotspot = pair.Value[pair.Key];
                if (!hotspot.IsSubHotspot)
                {
                    if (hotspot.m_Collider != null)
                    {
                        hotspot.m_Collider.enabled = false;
                    }
                    if (hotspot.hotZone != null)
                    {
                        hotspot.hotZone.enabled = false;
                    }
                }
            }
        }
        MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(false);
    }

    public bool HasHotspot(string hotspotName)
    {
        return this.TryToFindHotspot(hotspotName) != null;
    }

    /// <summary>
    /// Reverses DisableAllMainHotspots for the same self-keyed main entries.
    /// </summary>
    public void ReEnableMainHotspots()
    {
        foreach (KeyValuePair<string, Dictionary<string, MAUHotspot>> pair in this.HotspotsDictionary)
        {
            if (pair.Value.ContainsKey(pair.Key))
            {
                MAUHotspot hotspot = pair.Value[pair.Key];
                if (!hotspot.IsSubHotspot)
                {
                    if (hotspot.m_Collider != null)
                    {
                        hotspot.m_Collider.enabled = true;
                    }
                    if (hotspot.hotZone != null)
                    {
                        hotspot.hotZone.enabled = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Notifies related incidents, destroys the GameObject and then deletes the registry entry. It
    /// finishes by telling the hotspot's own incident, created if missing, that the hotspot is
    /// gone.
    /// </summary>
    public void RemoveHotspot(string _strHotspotFullName)
    {
        MAUHotspot hotspot = this.TryToFindHotspot(_strHotspotFullName);
        _strHotspotFullName = _strHotspotFullName.Replace("_Item", string.Empty);
        if (hotspot != null)
        {
            if (!hotspot.IsSubHotspot)
            {
                // Drops the last two characters of IncidentKey and appends an underscore; for
                // example, "DoorAB" becomes "Door_". IncidentKey needs at least two characters, or
                // string.Remove throws.
                string incidentPrefix = hotspot.IncidentKey.Remove(hotspot.IncidentKey.Length - 2) + "_";
                // While a save is being prepared, pending incidents are notified as well as live
                // ones. The match uses Contains, so the prefix may appear anywhere in the key.
                if (MAUSavedGamesManager.Instance != null && MAUSavedGamesManager.Instance.isPreparingSave)
                {
                    foreach (MAUIIncident pendingIncident in MAUWorld.Instance.PendingIncidentsPrepareDictionary.Values)
                    {
                        if (pendingIncident is MAUIncidentHotspot && pendingIncident.IncidentKey.Contains(incidentPrefix))
                        {
                            (pendingIncident as MAUIncidentHotspot).OnParentRemoved();
                        }
                    }
                }
                foreach (MAUIIncident incident in MAUWorld.Instance.IncidentsDictionary.Values)
                {
                    if (incident is MAUIncidentHotspot && incident.IncidentKey.Contains(incidentPrefix))
                    {
                        (incident as MAUIncidentHotspot).OnParentRemoved();
                    }
                }
            }
            // Unity's Destroy is deferred to the end of the frame, so the hotspot's fields can
            // still be read by the lines below.
            UnityEngine.Object.Destroy(hotspot.gameObject);
            // A subhotspot is removed from its parent's bucket. A hotspot with no parent uses its
            // own stripped name as the bucket key and then drops that whole bucket. Indexing
            // parentKey requires that bucket to exist.
            string parentKey = (!(hotspot.ParentHotspot != null)) ? _strHotspotFullName : hotspot.ParentHotspot.FullName;
            if (hotspot.IsItemHotspot)
            {
                this.m_vItemsHotspotsDictionary[parentKey].Remove(_strHotspotFullName);
                if (parentKey == _strHotspotFullName)
                {
                    this.m_vItemsHotspotsDictionary.Remove(parentKey);
                }
            }
            else
            {
                this.m_vHotspotsDictionary[parentKey].Remove(_strHotspotFullName);
                if (parentKey == _strHotspotFullName)
                {
                    this.m_vHotspotsDictionary.Remove(parentKey);
                }
            }
            MAUIncidentHotspot hotspotIncident = null;
            if (!MAUWorld.Instance.HasIncident(hotspot.IncidentKey))
            {
                hotspotIncident = new MAUIncidentHotspot(hotspot);
            }
            else
            {
                hotspotIncident = (MAUWorld.Instance.GetIncident(hotspot.IncidentKey) as MAUIncidentHotspot);
            }
            hotspotIncident.OnHotspotRemoved();
            UnityEngine.Debug.Log("[MAUHotspot] RemoveHotspot: " + _strHotspotFullName);
        }
        else
        {
            UnityEngine.Debug.LogError("[MAUHotspot] RemoveHotspot: " + _strHotspotFullName + " doesn't exist!");
        }
    }

    /// <summary>
    /// The incident is notified before the hotspot's GameObject is deactivated. The registry entry
    /// stays, so the hotspot can still be found and enabled again.
    /// </summary>
    public void DisableHotspot(string _strHotspotFullName)
    {
        MAUHotspot hotspot = this.TryToFindHotspot(_strHotspotFullName);
        if (hotspot != null)
        {
            MAUIncidentHotspot hotspotIncident = null;
            if (!MAUWorld.Instance.HasIncident(hotspot.IncidentKey))
            {
                hotspotIncident = new MAUIncidentHotspot(hotspot);
            }
            else
            {
                hotspotIncident = (MAUWorld.Instance.GetIncident(hotspot.IncidentKey) as MAUIncidentHotspot);
            }
            hotspotIncident.OnHotspotDisable();
            hotspot.gameObject.SetActive(false);
        }
        else
        {
            UnityEngine.Debug.LogError("[MAUHotspot] DisableHotspot: " + _strHotspotFullName + " doesn't exist!");
        }
    }

    /// <summary>
    /// Mirrors DisableHotspot, and then refreshes the current viewport's subhotspots.
    /// </summary>
    public void EnableHotspot(string _strHotspotFullName)
    {
        MAUHotspot hotspot = this.TryToFindHotspot(_strHotspotFullName);
        if (hotspot != null)
        {
            MAUIncidentHotspot hotspotIncident = null;
            if (!MAUWorld.Instance.HasIncident(hotspot.IncidentKey))
            {
                hotspotIncident = new MAUIncidentHotspot(hotspot);
            }
            else
            {
                hotspotIncident = (MAUWorld.Instance.GetIncident(hotspot.IncidentKey) as MAUIncidentHotspot);
            }
            hotspotIncident.OnHotspotEnable();
            hotspot.gameObject.SetActive(true);
            // Runs after SetActive(true), so the refresh sees the hotspot as active.
            if (MAUViewportManager.Instance.CurrentViewport != null)
            {
                (MAUViewportManager.Instance.CurrentViewport as MAUViewport3D).RefindSubhotspots(false);
            }
        }
        else
        {
            UnityEngine.Debug.LogError("[MAUHotspot] EnableHotspot: " + _strHotspotFullName + " doesn't exist!");
        }
    }

    public MAUHotspot[] GetFocusedHotspots()
    {
        return null;
    }

    /// <summary>
    /// Covers only the screen registry; focused item subhotspots are left as they are.
    /// </summary>
    public void UnfocusAllSubhotspots()
    {
        foreach (Dictionary<string, MAUHotspot> hotspots in this.m_vHotspotsDictionary.Values)
        {
            foreach (MAUHotspot hotspot in hotspots.Values)
            {
                if (hotspot.IsSubHotspot && hotspot.IsFocused)
                {
                    hotspot.OnUnfocus();
                }
            }
        }
    }

    /// <summary>
    /// Chooses which hotspot receives the item, in one of three modes: the inventory viewer is
    /// open, a main hotspot is open, or neither. A null item does nothing, and a null target is
    /// ignored by UseItemInternal.
    /// </summary>
    public void UseItem(MAUInventoryItem _item)
    {
        if (_item == null)
        {
            return;
        }
        MAUHotspot target = null;
        MAUInventoryItemViewer inventoryViewer = MAUWorld.Instance.InventoryViewer;
        if (!MAUWorld.Instance.IsInventoryViewportOpen)
        {
            if (this.m_currentHotspot != null)
            {
                // With name N for the current hotspot, the search tries "N_OnOpen", then "N_N",
                // then any focused subhotspot in bucket N other than those two. It moves to the
                // next step only when the previous candidate is missing, inactive, or has no
                // action for the item key. Bucket N must be registered.
                if (this.m_vHotspotsDictionary[this.m_currentHotspot.Name].ContainsKey(this.m_currentHotspot.Name + "_OnOpen"))
                {
                    target = this.m_vHotspotsDictionary[this.m_currentHotspot.Name][this.m_currentHotspot.Name + "_OnOpen"];
                }
                if (target == null || (target != null && !target.gameObject.activeInHierarchy) || (target != null && !target.HasAction(_item.Key)))
                {
                    if (this.m_vHotspotsDictionary[this.m_currentHotspot.Name].ContainsKey(this.m_currentHotspot.Name + "_" + this.m_currentHotspot.Name))
                    {
                        target = this.m_vHotspotsDictionary[this.m_currentHotspot.Name][this.m_currentHotspot.Name + "_" + this.m_currentHotspot.Name];
                    }
                    if (target == null || (target != null && !target.gameObject.activeInHierarchy) || (target != null && !target.HasAction(_item.Key)))
                    {
                        // Stops at the first focused candidate that has an action. If none has
                        // one, the last focused candidate seen is kept. Active state is not
                        // checked at this step.
                        foreach (MAUHotspot candidate in this.m_vHotspotsDictionary[this.m_currentHotspot.Name].Values)
                        {
                            if (candidate.IsFocused && candidate.IsSubHotspot)
                            {
                                if (!candidate.FullName.Contains("OnOpen"))
                                {
                                    if (!candidate.FullName.Equals(this.m_currentHotspot.Name + "_" + this.m_currentHotspot.Name))
                                    {
                                        target = candidate;
                                        if (target.HasAction(_item.Key))
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                this.UseItemInternal(target, _item);
            }
            else
            {
                // With no open hotspot, the first active, focused, non-OnOpen subhotspot in
                // enumeration order is used without any HasAction check. If none exists, nothing
                // happens.
                foreach (Dictionary<string, MAUHotspot> hotspots in this.m_vHotspotsDictionary.Values)
                {
                    foreach (MAUHotspot candidate in hotspots.Values)
                    {
                        if (!(candidate == null))
                        {
                            if (candidate.gameObject.activeInHierarchy && candidate.IsSubHotspot && candidate.IsFocused)
                            {
                                if (!candidate.FullName.Contains("OnOpen"))
                                {
                                    if (UnityEngine.Debug.isDebugBuild)
                                    {
                                        UnityEngine.Debug.Log("[MAUWorld][UseItem] Use item " + _item.Key + " with " + candidate.FullName);
                                    }
                                    this.UseItemInternal(candidate, _item);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Inside the inventory viewer, the dragged item and the viewed item each get OnUseItem
            // for the other before any hotspot is chosen. The target defaults to
            // "<viewed>_OnOpen_Item" and is swapped for an active, focused item subhotspot only
            // when that subhotspot has an action for this item.
            MAUInventoryItem viewedItem = MAUInventoryManager.Instance.GetItem(inventoryViewer.CurrentItem.name);
            _item.OnUseItem(viewedItem);
            viewedItem.OnUseItem(_item);
            target = this.GetHotspot(inventoryViewer.CurrentItem.name + "_OnOpen_Item");
            if (!target.HasAction(_item.Key))
            {
                foreach (MAUHotspot candidate in this.m_vItemsHotspotsDictionary[inventoryViewer.CurrentItem.name].Values)
                {
                    if (!(candidate == null))
                    {
                        if (candidate.gameObject.activeInHierarchy && candidate.IsSubHotspot && candidate.IsFocused && !candidate.FullName.Contains("OnOpen"))
                        {
                            if (candidate.HasAction(_item.Key))
                            {
                                target = candidate;
                                break;
                            }
                        }
                    }
                }
            }
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.Log("[MAUWorld][UseItem] Use item " + _item.Key + " with " + target.FullName);
            }
            this.UseItemInternal(target, _item);
        }
    }

    /// <summary>
    /// Items not required by the hotspot run OnScriptAction with their key; a false result, or a
    /// multi-item use already in progress, shows the forbidden feedback. Required items are
    /// collected once each in UsingItems. With ItemsNeededCount 3, adding A fires "A" immediately
    /// and shows a question mark. Adding B fires "A&amp;B". Adding C reaches 3, so "A&amp;B&amp;C"
    /// fires after 2 seconds.
    /// </summary>
    private void UseItemInternal(MAUHotspot _hotspot, MAUInventoryItem _item)
    {
        if (_hotspot != null && _item != null)
        {
            List<string> usingItems = MAUWorld.Instance.UsingItems;
            bool needsItems = false;
            // CheckNeedsItem is consulted only when the hotspot declares at least one needed item.
            if (_hotspot.ItemsNeededCount != 0)
            {
                needsItems = _hotspot.CheckNeedsItem(_item);
            }
            if (!needsItems)
            {
                if (usingItems.Count > 0)
                {
                    _item.ShowForbidden();
                }
                else if (_hotspot.OnScriptAction(_item.Key))
                {
                    _item.OnUseItem(_hotspot);
                    MAUInventoryManager.Instance.UseWindowController.OpenItemToUseWithWindow(_item, _hotspot.ItemsNeededCount);
                }
                else
                {
                    _item.ShowForbidden();
                }
            }
            else
            {
                bool useDirectly = true;
                // When the collection is still empty, windows left open from an earlier use are
                // closed before a new collection starts.
                if (usingItems.Count == 0 && MAUInventoryManager.Instance.UseWindowController.ShowingItems)
                {
                    MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
                }
                // Adding an item that has already been collected does nothing.
                if (!usingItems.Contains(_item.Key))
                {
                    usingItems.Add(_item.Key);
                    MAUInventoryManager.Instance.UseWindowController.OpenItemToUseWithWindow(_item, _hotspot.ItemsNeededCount);
                    // A hotspot needing exactly one item skips the coroutine and runs the item's
                    // key action directly.
                    if (_hotspot.ItemsNeededCount != 1)
                    {
                        if (_hotspot.ItemsNeededCount == usingItems.Count)
                        {
                            base.StartCoroutine(this.LaunchUsingItemsAction(_hotspot, 2f));
                            return;
                        }
                        useDirectly = false;
                        MAUInventoryManager.Instance.UseWindowController.ShowQuestionMark = true;
                    }
                    if (useDirectly)
                    {
                        _item.OnUseItem(_hotspot);
                        _hotspot.OnScriptAction(_item.Key);
                    }
                    else if (needsItems)
                    {
                        base.StartCoroutine(this.LaunchUsingItemsAction(_hotspot, 0f));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps input and the cursor locked for the whole run, and the increments at the start must
    /// stay paired with the decrements at the end. UsingItems is read after the delay, so items
    /// added during the wait are included. The joined key, such as "A&amp;B" in collection order,
    /// is tried first. Only if no action handles it is every entry from
    /// GetAllPossileStringCombinations tried.
    /// </summary>
    private System.Collections.IEnumerator LaunchUsingItemsAction(MAUHotspot _hotspot, float delay)
    {
        List<string> usingItems;
        string[] combinations;
        int i;
        MAUMessaging.Send(GameEvent.LockInputSemaphoreIncrement, new object[0]);
        MAUMessaging.Send(GameEvent.CursorSemaphoreIncrement, new object[0]);
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        usingItems = MAUWorld.Instance.UsingItems;
        if (!_hotspot.OnScriptAction(string.Join("&", usingItems.ToArray())))
        {
            combinations = MAUUtils.GetAllPossileStringCombinations(usingItems.ToArray(), true);
            for (i = 0; i < combinations.Length; i++)
            {
                string action = combinations[i];
                if (UnityEngine.Debug.isDebugBuild)
                {
                    UnityEngine.Debug.Log("[MAUWorld][UseItemInternal]" + action);
                }
                _hotspot.OnScriptAction(action);
            }
        }
        // The windows close only once the full required count has been collected; a partial
        // combination leaves them open.
        if (_hotspot.ItemsNeededCount == usingItems.Count)
        {
            MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
        }
        MAUMessaging.Send(GameEvent.LockInputSemaphoreDecrement, new object[0]);
        MAUMessaging.Send(GameEvent.CursorSemaphoreDecrement, new object[0]);
    }

    /// <summary>
    /// Replaces the dictionaries with new ones instead of clearing them, and destroys every
    /// non-null tracked object. No incidents are notified and hotspots are not unregistered one by
    /// one.
    /// </summary>
    public void ResetAll()
    {
        UnityEngine.Debug.Log("[MAUHotspotManager][ResetAll] Borrando toda la informacion de Hotspots");
        this.m_vHotspotsDictionary = new Dictionary<string, Dictionary<string, MAUHotspot>>();
        this.m_vItemsHotspotsDictionary = new Dictionary<string, Dictionary<string, MAUHotspot>>();
        foreach (KeyValuePair<string, List<GameObject>> pair in this.CurrentLoadedPlayerHotspotsAndViewports)
        {
            foreach (GameObject loadedObject in pair.Value)
            {
                if (loadedObject != null)
                {
                    UnityEngine.Object.Destroy(loadedObject);
                }
            }
        }
        this.CurrentLoadedPlayerHotspotsAndViewports = new Dictionary<string, List<GameObject>>();
        this.CurrentLoadedPlayerViewportPrefabs = new Dictionary<string, string>();
        this.m_currentHotspot = null;
        this.m_currentSubHotspot = null;
        this.CurrentHotspotUnderCursor = null;
    }

    /// <summary>
    /// Outer key is HotspotKey; inner key is SubhotspotKey.
    /// </summary>
    private Dictionary<string, Dictionary<string, MAUHotspot>> m_vHotspotsDictionary = new Dictionary<string, Dictionary<string, MAUHotspot>>();

    private Dictionary<string, Dictionary<string, MAUHotspot>> m_vItemsHotspotsDictionary = new Dictionary<string, Dictionary<string, MAUHotspot>>();

    /// <summary>
    /// This class only reads this map in ResetAll, where every object listed in it is destroyed.
    /// </summary>
    public Dictionary<string, List<GameObject>> CurrentLoadedPlayerHotspotsAndViewports = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// Only reset here; this class never reads it.
    /// </summary>
    public Dictionary<string, string> CurrentLoadedPlayerViewportPrefabs = new Dictionary<string, string>();

    private MAUHotspot m_currentHotspot;

    private MAUHotspot m_currentSubHotspot;

    /// <summary>
    /// Only cleared here, by ResetAll.
    /// </summary>
    public MAUHotspot CurrentHotspotUnderCursor;

    /// <summary>
    /// Set by the first Awake and never cleared by this class.
    /// </summary>
    private static MAUHotspotManager instance;
}
