/*
 * Provides debug-only controls. On its first Update it forces the incident statuses listed in the
 * inspector. On later frames it can let keyboard keys toggle inventory items between hidden and
 * shown statuses, and let the arrow keys cycle the antialiasing mode. The key-to-item map is built
 * lazily from the current inventory and shared by the toggle handler and the key legend drawn in
 * OnGUI. Start disables the component, so none of this runs until something enables it again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class MAUDebug : MonoBehaviour
{

    /// <summary>
    /// Set by the most recent Awake; a second instance logs an error but still replaces the first.
    /// </summary>
    private static MAUDebug _instance;
    public List<MAUHotspot> m_SkipHotspots = new List<MAUHotspot>();

    public bool ApplyDebugIncidents = true;
    /// <summary>
    /// Each entry has the form 'incidentName|status' and is applied once, on the first Update, when
    /// ApplyDebugIncidents is set.
    /// </summary>
    public List<string> ForceSetIncidentStatusOnStart = new List<string>();

    public bool enableInGameInventoryHack;
    public bool PickUpItemsWithoutAnimation;
    bool showKeyMapInfo = true;

    /// <summary>
    /// Built once by MapInventoryInKeyboard and then reused. It stays null until an inventory
    /// manager exists, and later inventory changes are not picked up.
    /// </summary>
    Dictionary<KeyCode, MAUInventoryItem> map;
    bool bFirstRun = true;

    public static MAUDebug Instance
    {
        get { return _instance; }
    }

    // ___________________________________________________________
    void Awake()
    {
        if (_instance != null)
            Debug.LogError("[MAUDebug][Awake] Hay mas de un objeto MAUDebug");

        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // A disabled component gets no Update or OnGUI calls from Unity until enabled is set back
        // to true elsewhere.
        enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(bFirstRun)
        {
            if(ApplyDebugIncidents)
            {
                foreach(string summary in ForceSetIncidentStatusOnStart)
                {
                    // For 'Door|Open', index 0 is the incident name and index 1 the status; an
                    // entry without '|' has no index 1, so reading it throws.
                    string[] splittedString = summary.Split('|');
                    MAUIIncident incident = MAUWorld.Instance.GetIncident(splittedString[0]);
                    if(incident != null)
                    {
                        incident.SetCurrentStatus(splittedString[1]);
                    }
                    else
                    {
                        // When the world has no incident by that name, a new incident object with
                        // an empty list is built and given the status.
                        incident = new MAUIncidentObject(splittedString[0], new List<string>());
                        incident.SetCurrentStatus(splittedString[1]);
                    }
                }
            }

            // Returning here means inventory keys and antialiasing cycling start one frame after
            // the forced statuses are applied.
            bFirstRun = false;
            return;
        }

        if (enableInGameInventoryHack)
        {
            ManageInventoryKeyboard();
        }

        if(MAUAntialiasing.antialiasDebugEnabled)
        {
            if(Input.GetKeyDown(KeyCode.RightArrow))
            {
                // Steps forward through the modes. Null goes to FXAA2, a defined value goes to the
                // next one, and stepping past the last defined value wraps to null, so null is one
                // more position in the cycle; the new mode, null included, is then sent as a game
                // event.
                MAUAntialiasing.antialiasMode = MAUAntialiasing.antialiasMode == null ? AAMode.FXAA2 : MAUAntialiasing.antialiasMode = System.Enum.IsDefined(typeof(AAMode), MAUAntialiasing.antialiasMode + 1) ? MAUAntialiasing.antialiasMode + 1 : null;
                MAUMessaging.Send(GameEvent.AntialiasingType, MAUAntialiasing.antialiasMode);
            }

            else if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                // Steps backward through the modes. Null goes to the value numbered one less than
                // the count of AAMode names, and stepping below the first defined value wraps to
                // null.
                MAUAntialiasing.antialiasMode = MAUAntialiasing.antialiasMode == null ? (AAMode)(System.Enum.GetNames(typeof(AAMode)).Length-1) : MAUAntialiasing.antialiasMode = System.Enum.IsDefined(typeof(AAMode), MAUAntialiasing.antialiasMode - 1) ? MAUAntialiasing.antialiasMode - 1 : null;
                MAUMessaging.Send(GameEvent.AntialiasingType, MAUAntialiasing.antialiasMode);
            }
        }
    }

    // _________________________________________
    /// <summary>
    /// Mapea el inventario en las teclas asignadas.
    /// </summary>
    private void MapInventoryInKeyboard()
    {
        if (map != null) return; // Ya todo mapeado, no hagamos nada.
        
        // Ten keys serve ordinary items and ten serve info items. With twelve ordinary items, the
        // first ten in GetItems order get Q through P and the last two get no key.
        KeyCode[] invItems = new KeyCode[] { KeyCode.Q, KeyCode.W, KeyCode.E, KeyCode.R, KeyCode.T, KeyCode.Y, KeyCode.U, KeyCode.I, KeyCode.O, KeyCode.P };
        KeyCode[] infoItems = new KeyCode[] { KeyCode.Z, KeyCode.X, KeyCode.C, KeyCode.V, KeyCode.B, KeyCode.N, KeyCode.M, KeyCode.F, KeyCode.G, KeyCode.J };
        
        int i = 0;
        int j = 0;

        if (MAUInventoryManager.Instance != null)
        {
            map = new Dictionary<KeyCode, MAUInventoryItem>();            
            foreach (KeyValuePair<string, MAUInventoryItem> item in MAUInventoryManager.Instance.CurrentInventory.GetItems())
            {
                if (!item.Value.IsInfoItem)
                {
                    if (i < invItems.Length)
                        map.Add(invItems[i++], item.Value);
                }
                else
                {
                    if (j < infoItems.Length)
                        map.Add(infoItems[j++], item.Value);
                }
            }
        }               
    }

    /// <summary>
    /// Each press of a mapped key flips that item's visibility. A hidden current status switches to
    /// the first non-hidden status found in GetAvailableStatus, and a visible one switches to the
    /// first hidden status; if no status qualifies, nothing changes.
    /// </summary>
    private void ManageInventoryKeyboard()
    {
        MapInventoryInKeyboard();
        if(map==null) return; // if map is off, no continue.

        // H only toggles the legend window drawn by OnGUI.
        if (Input.GetKeyDown(KeyCode.H)) showKeyMapInfo = !showKeyMapInfo;

        if (MAUInventoryManager.Instance != null)
        {
            foreach (KeyValuePair<KeyCode, MAUInventoryItem> item in map)
            {
                // Items with no current status are skipped, since HideInInventory is read from
                // that status.
                if (Input.GetKeyDown(item.Key) && item.Value.GetCurrentStatus() != null)
                {
                    if (item.Value.GetCurrentStatus().HideInInventory)
                    {
                        foreach (KeyValuePair<string, MAUInventoryItemStatus> it in item.Value.GetAvailableStatus())
                        {
                            if (!it.Value.HideInInventory)
                            {
                                item.Value.Incident.SetCurrentStatus(it.Key);
                                break;
                            }
                        }
                        
                    }
                    else
                    {
                        foreach (KeyValuePair<string, MAUInventoryItemStatus> it in item.Value.GetAvailableStatus())
                        {
                            if (it.Value.HideInInventory)
                            {
                                item.Value.Incident.SetCurrentStatus(it.Key);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    // OnGUI is called for rendering and handling GUI events.
    void OnGUI()
    {
        // Window id 0 spans the full screen width and is 70 pixels tall, at the top of the screen.
        if(map!=null && showKeyMapInfo && enableInGameInventoryHack) 
            GUI.Window(0, new Rect(0, 0, Screen.width, 70), DoMyWindow, "KeyMap Info (H: Muestra/Oculta esta ventanuca)");
    }
   // --------------------------------------------------
   // This is the actual window.
   void DoMyWindow(int windowID) 
     {
         if (map != null)
         {
             // Lays out two rows, ordinary items first and info items second, each label showing
             // the item's Key followed by its assigned key code.
             GUILayout.BeginVertical();
             GUILayout.BeginHorizontal();
             
             foreach (KeyValuePair<KeyCode, MAUInventoryItem> item in map) 
             {
                 if (!item.Value.IsInfoItem)
                 {
                     GUILayout.Label(item.Value.Key + ": " + item.Key.ToString() + "   ");
                 }
             }
             GUILayout.EndHorizontal();
             GUILayout.BeginHorizontal();

             foreach (KeyValuePair<KeyCode, MAUInventoryItem> item in map)
             {
                 if (item.Value.IsInfoItem)
                 {
                     GUILayout.Label(item.Value.Key + ": " + item.Key.ToString() + "   ");
                 }
             }
             
             
             GUILayout.EndHorizontal();
             GUILayout.EndVertical();
         }
     }

}
