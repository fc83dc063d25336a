/*
 * Static script API over the game's systems: incidents in MAUWorld and MAUProgress, hotspots in
 * MAUHotspotManager, scene objects, inventory items in MAUInventoryManager, scene loading and
 * fades. Most methods pass a single call through. Those with their own logic rebuild incident keys
 * for hotspots that are gone from the scene, split hotspot names into item names, or add up
 * item-use counts. Incidents are looked up by string key, and calls with unknown keys mostly do
 * nothing or return an empty or zero result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// MAU Script Language: fachada estática con la que el código de las pantallas y el MAUScriptEngine manejan el juego.
/// </summary>
public static partial class MAUSL
{
    #region Incidents

    public static bool HasIncident(string _strKey)
    {
        return MAUWorld.Instance.HasIncident(_strKey);
    }

    public static bool CheckIncidentState(string _strKey, string _strStatus)
    {
        return MAUWorld.Instance.CheckIncident(_strKey, _strStatus);
    }

    public static string GetCurrentIncidentState(string _strKey)
    {
        MAUIIncident incident = MAUWorld.Instance.GetIncident(_strKey);
        // An unknown key gives an empty string rather than null.
        return (incident != null) ? incident.CurrentStatus : string.Empty;
    }

    // _bAddStatus: el estado no está en la lista del incidente (contadores, cantidades...) y se añade
    public static void SetIncident(string _strKey, string _strStatus, bool _bAddStatus = false)
    {
        MAUIIncident incident = MAUWorld.Instance.GetIncident(_strKey);
        // Unknown keys are ignored without a log.
        if (incident != null)
        {
            if (_bAddStatus)
            {
                (incident as MAUIncidentObject).AddStatus(_strStatus);
            }

            // The status is added first, so it is already in the incident's list when it becomes
            // current.
            incident.SetCurrentStatus(_strStatus);
        }
    }

    public static void RegisterIncident(string _strKey, params string[] _vStatus)
    {
        // Registers a key only once; an existing incident keeps its statuses, and the new object
        // is not kept in a variable here.
        if (!MAUWorld.Instance.HasIncident(_strKey))
        {
            new MAUIncidentObject(_strKey, new List<string>(_vStatus));
        }
    }

    public static void SetProgressIncident(string _strKey)
    {
        MAUProgress.Instance.SetProgressIncident(_strKey);
    }

    public static int GetActivatedTimes(string _strHotspot)
    {
        MAUIncidentHotspot incident = MAUWorld.Instance.GetIncident(GetHotspotIncidentKey(_strHotspot)) as MAUIncidentHotspot;
        // Returns zero both when no incident exists and when the incident is not a hotspot
        // incident.
        return (incident != null) ? incident.TimesActivated : 0;
    }

    // Clave del incidente de un hotspot, aunque ya no esté en escena (eliminado)
    private static string GetHotspotIncidentKey(string _strHotspot)
    {
        MAUHotspot hotspot = MAUHotspotManager.Instance.TryToFindHotspot(_strHotspot);
        if (hotspot != null)
        {
            // A hotspot still present in the scene supplies its own key.
            return hotspot.IncidentKey;
        }

        // Otherwise the key is rebuilt from the first three characters of the active scene's name,
        // which must be at least three characters long.
        string screenCode = SceneManager.GetActiveScene().name.Substring(0, 3);
        bool isItem = _strHotspot.Contains("_Item");
        // For example, in scene "A12Cellar", "Door" gives "A12_DoorHS" and "Key_Item" gives
        // "A00_KeyHS": item hotspots use the scene's first letter plus "00" and lose their "_Item"
        // suffix.
        return (isItem ? (screenCode[0] + "00_") : (screenCode + "_")) + _strHotspot.Replace("_Item", string.Empty) + "HS";
    }

    #endregion

    #region Hotspots

    public static void OpenHotspot(string _strHotspot, bool _bAnimated = true)
    {
        MAUHotspotManager.Instance.OpenHotspot(_strHotspot, _bAnimated);
    }

    public static void EnableHotspot(string _strHotspot)
    {
        MAUHotspotManager.Instance.EnableHotspot(_strHotspot);
    }

    public static void DisableHotspot(string _strHotspot)
    {
        MAUHotspotManager.Instance.DisableHotspot(_strHotspot);
    }

    public static void RemoveHotspot(string _strHotspot)
    {
        MAUHotspotManager.Instance.RemoveHotspot(_strHotspot);
    }

    public static bool IsHotspotEnabled(string _strHotspot)
    {
        MAUHotspot hotspot = MAUHotspotManager.Instance.TryToFindHotspot(_strHotspot);
        // Uses activeSelf, so a hotspot under an inactive parent still counts as enabled; a
        // hotspot that cannot be found counts as disabled.
        return hotspot != null && hotspot.gameObject.activeSelf;
    }

    // _bItemHotspot: hotspot del visor de objetos (se busca como <nombre>_Item)
    public static void HotspotActionEnabled(string _strAction, string _strHotspot, bool _bEnabled, bool _bItemHotspot = false)
    {
        // Hotspots that are not found are skipped without error.
        MAUHotspot hotspot = MAUHotspotManager.Instance.GetHotspot(_strHotspot + (_bItemHotspot ? "_Item" : string.Empty));
        if (hotspot != null)
        {
            hotspot.ActionEnabled(_strAction, _bEnabled);
        }
    }

    #endregion

    #region GameObjects

    public static void CacheGameObject(string _strGo)
    {
        MAUWorld.Instance.CacheGameObject(_strGo);
    }

    public static void EnableGameObject(string _strGo)
    {
        MAUWorld.Instance.EnableGameObject(_strGo);
    }

    public static void EnableGameObject(GameObject _go)
    {
        MAUWorld.Instance.EnableGameObject(_go, null);
    }

    // _bCache: se guarda en la caché para poder encontrarlo (desactivado) al volver a habilitarlo
    public static void DisableGameObject(string _strGo, bool _bCache = false)
    {
        if (_bCache)
        {
            // The object is cached before it is disabled, while it is still active.
            MAUWorld.Instance.CacheGameObject(_strGo);
        }

        MAUWorld.Instance.DisableGameObject(_strGo);
    }

    public static void DisableGameObject(GameObject _go, bool _bCache = false)
    {
        if (_bCache)
        {
            MAUWorld.Instance.CacheGameObject(_go);
        }

        MAUWorld.Instance.DisableGameObject(_go, null);
    }

    public static bool IsEnabledGameObject(string _strGo)
    {
        return MAUWorld.Instance.IsEnabledGameObject(_strGo);
    }

    public static void SetGOTransform(string _strGo, string _strDummy, bool _bWarpAgent = false)
    {
        GameObject go = MAUWorld.Instance.GetGameObject(_strGo);
        // Both names must resolve to objects; the dummy's world position and rotation are copied
        // onto the target.
        Transform dummy = MAUWorld.Instance.GetGameObject(_strDummy).transform;

        go.transform.position = dummy.position;
        go.transform.rotation = dummy.rotation;

        NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
        // The agent is warped only on request and only while active, so its navigation position
        // matches the new transform.
        if (_bWarpAgent && agent != null && agent.isActiveAndEnabled)
        {
            agent.Warp(dummy.position);
        }
    }

    #endregion

    #region Inventory

    // Coge el objeto del hotspot <Hotspot>_<Objeto> (p.ej. "Boot_Boot", "CorpseGround_Note"; "Wedge_OnOpen" es el objeto Wedge)
    public static void GetItem(string _strHotspot)
    {
        // For example, "CorpseGround_Note" splits into "CorpseGround" and "Note", and the second
        // token is tried as the item first.
        string[] tokens = _strHotspot.Split('_');
        MAUInventoryItem item = (tokens.Length > 1) ? MAUInventoryManager.Instance.GetItem(tokens[1]) : null;
        if (item == null)
        {
            // Falls back to the first token: "Wedge_OnOpen" finds no item called "OnOpen" and
            // resolves to "Wedge"; a name with no '_' comes straight here.
            item = MAUInventoryManager.Instance.GetItem(tokens[0]);
        }

        if (item != null)
        {
            // The item's incident is set to Taken before the hotspot is removed under its full
            // original name.
            SetIncident(item.IncidentKey, "Taken");
            RemoveHotspot(_strHotspot);
        }
        else
        {
            Debug.LogError("[MAUSL][GetItem] No item for hotspot " + _strHotspot);
        }
    }

    public static void ShowForbidden(string _strItem)
    {
        // The item must exist in the current inventory; GetItem's result is used without a check.
        MAUInventoryManager.Instance.GetItem(_strItem).ShowForbidden();
    }

    public static void ShowItem(string _strItem)
    {
        MAUWorld.Instance.ViewInventoryItem(_strItem);
    }

    public static void ShowItemCurrentViewport(string _strItem, bool _bLaunchHotspot)
    {
        // Makes the same call as ChangeInventoryItemInViewport below.
        MAUWorld.Instance.ChangeInventoryItemInViewport(_strItem, _bLaunchHotspot);
    }

    public static void ChangeInventoryItemInViewport(string _strItem, bool _bLaunchHotspot)
    {
        MAUWorld.Instance.ChangeInventoryItemInViewport(_strItem, _bLaunchHotspot);
    }

    public static void CloseAllItemToUseWithWindows()
    {
        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
    }

    // _bExtended: cuenta también los usos con sus subhotspots (<objeto>_<subhotspot>)
    public static int Item_GetUsedTimesWith(string _strItem, string _strObject, bool _bExtended = false)
    {
        MAUInventoryItem item = MAUInventoryManager.Instance.GetItem(_strItem);
        if (item == null)
        {
            return 0;
        }

        if (!_bExtended)
        {
            // Without _bExtended, only uses with the exact object name are counted, through the
            // item itself.
            return item.GetUsedTimesWithObject(_strObject);
        }

        int times = 0;
        foreach (KeyValuePair<string, int> kvp in item.UsedWithDictionary)
        {
            // The underscore keeps similar names apart: for "Door", the entries {"Door":2,
            // "Door_Lock":1, "DoorFrame":4} add up to 3.
            if (kvp.Key == _strObject || kvp.Key.StartsWith(_strObject + "_"))
            {
                times += kvp.Value;
            }
        }

        return times;
    }

    public static int Item_GetUsedTimesWithMultiple(string _strObject, out Dictionary<string, int> _usedTimes, string[] _vItems)
    {
        // A new dictionary is made each call; an empty _vItems gives an empty dictionary and a
        // total of 0.
        _usedTimes = new Dictionary<string, int>();
        int total = 0;
        foreach (string strItem in _vItems)
        {
            // Only exact-name counts are used; an item listed twice is added to the total twice
            // but keeps a single dictionary entry.
            int times = Item_GetUsedTimesWith(strItem, _strObject);
            _usedTimes[strItem] = times;
            total += times;
        }

        return total;
    }

    #endregion

    #region Scene

    public static void OpenScene(string _strScene, bool _bResetAll = false)
    {
        MAUWorld.Instance.OpenScene(_strScene, _bResetAll);
    }

    public static void SetFullScreenCinematicMode(string _strEnable)
    {
        // bool.Parse accepts "true" or "false" in any letter case and throws FormatException for
        // anything else.
        MAUWorld.Instance.SetFullscreenCinematicMode(bool.Parse(_strEnable));
    }

    public static void Fade(string _strFadeObj, float _fR, float _fG, float _fB, float _fA, float _fTime)
    {
        // The components go straight into a Unity Color, which normally uses the 0 to 1 range.
        MAUWorld.Instance.Fade(_strFadeObj, new Color(_fR, _fG, _fB, _fA), _fTime);
    }

    #endregion
}
