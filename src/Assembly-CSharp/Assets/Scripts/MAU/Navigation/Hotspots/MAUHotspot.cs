/// <summary>
/// Scene component that marks a clickable hotspot, or a sub-hotspot when a parent hotspot is
/// assigned, and ties it to the game script and the incident system. Initialize, run from Start or
/// by callers, works out sub-hotspot status, name and keys, caches components and registers with
/// MAUHotspotManager. Rows for each script action are fetched lazily into rowsPerAction once the
/// world script is loaded. OnOpen runs the script and internal code for the hotspot and chains to a
/// companion "_OnOpen" hotspot, while OnFocus and OnUnfocus track focus, toggle sub-hotspot
/// colliders and show or hide the inventory. Editable settings can be written to and read back from
/// a per-instance binary file.
/// </summary>
[UnityEngine.AddComponentMenu("MAUv1/Hotspots/Hotspot")]
public class MAUHotspot : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 m_FinalScale = UnityEngine.Vector3.one;

	public UnityEngine.Color m_LightColor = UnityEngine.Color.white;

	/// <summary>
	/// Replaced in Awake by the first three characters of the active scene name unless
	/// m_overrideScreenCode is set; IncidentKey also rebuilds it when it isn't exactly three
	/// characters long.
	/// </summary>
	public string ScreenCode = string.Empty;

	/// <summary>
	/// Both keys are overwritten in Initialize: a top-level hotspot uses its own full name for
	/// both, while a sub-hotspot uses its parent's full name and its own.
	/// </summary>
	public string HotspotKey = "NONE";

	public string SubhotspotKey = "NONE";

	public float shadowFocusDiameter = 0.2f;

	/// <summary>
	/// Recomputed in Initialize from whether m_ParentHotspot is set, so an inspector value does not
	/// survive initialization.
	/// </summary>
	public bool m_SubHotspot;

	public MAUHotspot m_ParentHotspot;

	public bool m_EnableWithCamera;

	public bool m_ItemHotspot;

	/// <summary>
	/// Incident keys checked by MAUUtils.CheckIncident in OnOpen; the first one that fails stops
	/// OnOpen before any script runs.
	/// </summary>
	public string[] m_IncidentsToCheck;

	public bool m_HiddenOnUI;

	public float m_DelayOpenInSeconds;

	public string[] m_UpdatePlayerAnimParameters;

	public bool m_ResetAnimParameters;

	public string m_ResetAnimToState = string.Empty;

	public MAUHotspot m_overridedByHotspot;

	public UnityEngine.MonoBehaviour m_callbackOnClick;

	public string m_onClickSendMessage;

	public UnityEngine.MonoBehaviour m_callbackOnOpen;

	public string m_onOpenSendMessage;

	/// <summary>
	/// Refreshed every frame in Update from the PlayerPosition child, or from this transform when
	/// there is none.
	/// </summary>
	private UnityEngine.Vector3 m_PlayerPosition = UnityEngine.Vector3.zero;

	private UnityEngine.Quaternion m_PlayerRotation = UnityEngine.Quaternion.identity;

	public bool m_FreezeScreenAfterDelay = true;

	public bool walkToThisHotspot = true;

	public bool ForceHeightInPath = true;

	/// <summary>
	/// Guards Initialize against repeated runs and keeps GetRows from doing anything until
	/// Initialize has finished.
	/// </summary>
	private bool m_bInitialized;

	private bool m_bIsFocused;

	public UnityEngine.Collider m_Collider;

	private UnityEngine.Transform m_PlayerPositionTransform;

	private MAUNeedsItems m_ItemsNeededScript;

	private bool m_bDoNotDestroyOnLoad;

	public bool removing;

	/// <summary>
	/// Script rows grouped by action label, where a label may join several actions with '|' or
	/// '&amp;'. Stays null until GetRows finds the parent hotspot in the loaded script.
	/// </summary>
	public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MAUScriptRow>> rowsPerAction;

	/// <summary>
	/// Entry matched by the latest successful HasAction; OnScriptAction plays its rows, and its key
	/// short-cuts a repeated query for exactly the same string.
	/// </summary>
	private System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<MAUScriptRow>> lastAction = new System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<MAUScriptRow>>(string.Empty, null);

	/// <summary>
	/// Lower bound of the distance range in CalculateAngleAndDistance; zero unless set by
	/// LoadFromDisk.
	/// </summary>
	private float gamePadActivateMinDistance;

	public float gamePadActivateMaxDistance = 10f;

	public float gamePadActivateMaxAngle = 120f;

	public float gamePadActivateMinAngle = 40f;

	public float gamePadRotateIfAngleBiggerThan = 30f;

	/// <summary>
	/// The three Current values are outputs of CalculateAngleAndDistance.
	/// </summary>
	public float CurrentDistance;

	public float CurrentAngle;

	public float CurrentActivateAngle;

	public bool gamepadGoToHotspot;

	public MAUSceneObjectOwner hotspotOwner;

	public bool IsExit;

	public bool OverrideButtonHotspotPosition;

	public UnityEngine.Vector2 exitArrowPosition = UnityEngine.Vector2.zero;

	public UnityEngine.Vector2 customButtonHotspotPosition = UnityEngine.Vector2.zero;

	public float exitArrowAngle;

	public bool TrackButtonHotspotPosition;

	public UnityEngine.Vector2 trackingButtonOffset = UnityEngine.Vector2.zero;

	public MAUHotZone hotZone;

	public bool m_overrideShowInventoryFromScript;

	public bool m_overridedShowInventory;

	public bool m_overrideScreenCode;

	public bool ForceCreateIncident;

	public string FullName => base.gameObject.name;

	/// <summary>
	/// Needs a scene name of at least three characters whenever ScreenCode has to be rebuilt.
	/// Example: in scene "A12Room", hotspot "Door" gives "A12_DoorHS", while as an item hotspot it
	/// uses the first screen letter plus "00", giving "A00_DoorHS".
	/// </summary>
	public string IncidentKey
	{
		get
		{
			if (string.IsNullOrEmpty(ScreenCode) || ScreenCode.Length != 3)
			{
				ScreenCode = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Substring(0, 3);
			}
			return (IsItemHotspot ? (ScreenCode[0] + "00_") : (ScreenCode + "_")) + FullName + "HS";
		}
	}

	/// <summary>
	/// Returns the second underscore-separated segment, so "Door_Handle" gives "Handle" and "A_B_C"
	/// gives "B"; a name without '_' is returned whole.
	/// </summary>
	public string Name
	{
		get
		{
			if (base.gameObject.name.Contains("_"))
			{
				return base.gameObject.name.Split('_')[1];
			}
			return base.gameObject.name;
		}
	}

	/// <summary>
	/// An override set from script wins; otherwise the value comes from the sub-hotspot's entry in
	/// the script.
	/// </summary>
	public bool ShowInventory
	{
		get
		{
			if (m_overrideShowInventoryFromScript)
			{
				return m_overridedShowInventory;
			}
			return MustShowInventory();
		}
	}

	public bool IsSubHotspot => m_SubHotspot;

	public bool IsItemHotspot => m_ItemHotspot;

	public bool IsColliderEnabled => (!(m_Collider == null)) ? m_Collider.enabled : false;

	public bool EnableWithCamera => m_EnableWithCamera;

	public UnityEngine.Vector3 FinalScale => m_FinalScale;

	public UnityEngine.Color LightColor => m_LightColor;

	public bool IsFocused => m_bIsFocused;

	public UnityEngine.Vector3 PlayerPosition => m_PlayerPosition;

	public UnityEngine.Quaternion PlayerRotation => m_PlayerRotation;

	public UnityEngine.Transform PlayerPositionTransform => m_PlayerPositionTransform;

	public MAUHotspot ParentHotspot => m_ParentHotspot;

	public string[] IncidentsToCheck => m_IncidentsToCheck;

	public string[] ItemsNeeded => (!(m_ItemsNeededScript != null)) ? null : m_ItemsNeededScript.ItemsName;

	public int ItemsNeededCount => (ItemsNeeded != null) ? ItemsNeeded.Length : 0;

	public bool DoNotDestroyOnLoad => m_bDoNotDestroyOnLoad;

	/// <summary>
	/// Keeps a sub-hotspot's collider enabled in Update while it isn't focused; set together with
	/// the collider by EnableDisableCollider.
	/// </summary>
	public bool ForceColliderEnabled
	{
		get;
		set;
	}

	public bool IsHiddenOnUI
	{
		get
		{
			return m_HiddenOnUI;
		}
		set
		{
			m_HiddenOnUI = value;
		}
	}

	public float DelayOpenInSeconds
	{
		get
		{
			return m_DelayOpenInSeconds;
		}
		set
		{
			m_DelayOpenInSeconds = value;
		}
	}

	public string[] UpdatePlayerAnimParameters => m_UpdatePlayerAnimParameters;

	public bool FreezeScreenAfterDelay => m_FreezeScreenAfterDelay;

	private void Awake()
	{
		if (!m_overrideScreenCode)
		{
			ScreenCode = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Substring(0, 3);
		}
		base.gameObject.tag = "Hotspot";
		hotZone = GetComponent<MAUHotZone>();
		// Lets the hotspot retry GetRows when the script is loaded or changes after it was
		// initialized.
		MAUMessaging.AddListener(GameEvent.ScriptLoadedOrUpdated, OnScriptLoadedOrUpdated, false);
	}

	private void OnDestroy()
	{
		MAUMessaging.RemoveListener(GameEvent.ScriptLoadedOrUpdated, OnScriptLoadedOrUpdated);
		if (MAUHotspotManager.Instance != null)
		{
			MAUHotspotManager.Instance.UnregisterHotspot(this);
		}
	}

	private bool OnScriptLoadedOrUpdated(GameEvent gameEvent, object[] param)
	{
		// Rows already loaded are kept; only a hotspot still without rows fetches them again.
		if (rowsPerAction == null)
		{
			GetRows();
		}
		return false;
	}

	private void Start()
	{
		if (!m_bInitialized)
		{
			Initialize();
		}
	}

	/// <summary>
	/// Runs only once; later calls return immediately.
	/// </summary>
	public void Initialize()
	{
		if (m_bInitialized)
		{
			return;
		}
		if (m_ParentHotspot != null)
		{
			m_SubHotspot = true;
		}
		else
		{
			m_SubHotspot = false;
		}
		if (IsSubHotspot)
		{
			// Renames a sub-hotspot to "Parent_Name": parent "Door" and child "Handle" give
			// "Door_Handle". Since Name takes the segment after the first '_', an object that was
			// already renamed keeps its name.
			string text = m_ParentHotspot.Name + "_" + Name;
			if (!base.gameObject.name.Equals(text))
			{
				base.gameObject.name = text;
			}
			// Sub-hotspots whose name contains "onopen" in any letter case are hidden on the UI;
			// the parent's OnOpen opens and focuses them instead.
			if (text.ToLower().Contains("onopen"))
			{
				m_HiddenOnUI = true;
			}
		}
		MAUEnableDisableAccordingToPlayer component = GetComponent<MAUEnableDisableAccordingToPlayer>();
		if (component != null)
		{
			hotspotOwner = component.owner;
		}
		// Optional child marking where the player should stand; Update falls back to this
		// transform when it is absent.
		m_PlayerPositionTransform = base.transform.FindChild("PlayerPosition");
		if (m_Collider == null)
		{
			m_Collider = GetComponent<UnityEngine.Collider>();
		}
		m_ItemsNeededScript = GetComponent<MAUNeedsItems>();
		if (!IsSubHotspot)
		{
			HotspotKey = FullName;
			SubhotspotKey = FullName;
		}
		else
		{
			HotspotKey = ParentHotspot.FullName;
			SubhotspotKey = FullName;
		}
		// Any hotspot that carries a MAUActionOpenScene component counts as an exit.
		IsExit = (GetComponent<MAUActionOpenScene>() != null);
		// Requires MAUHotspotManager.Instance to exist at this point.
		MAUHotspotManager.Instance.RegisterHotspot(this);
		if (rowsPerAction == null)
		{
			GetRows();
		}
		// From here on GetRows can fill rowsPerAction; HasAction and the ScriptLoadedOrUpdated
		// listener retry it while it is still null.
		m_bInitialized = true;
	}

	private void Update()
	{
		if (m_PlayerPositionTransform != null)
		{
			m_PlayerPosition = m_PlayerPositionTransform.position;
			m_PlayerRotation = m_PlayerPositionTransform.rotation;
		}
		else
		{
			m_PlayerPosition = base.transform.position;
			m_PlayerRotation = base.transform.rotation;
		}
		// Sub-hotspot colliders follow focus every frame, so a collider enabled elsewhere stays on
		// only while the sub-hotspot is focused or ForceColliderEnabled is set.
		if (IsSubHotspot && m_Collider != null)
		{
			m_Collider.enabled = (IsFocused || ForceColliderEnabled);
		}
	}

	/// <summary>
	/// Compares the item's Key with each needed item name; returns false when there is no
	/// MAUNeedsItems component or its list is empty.
	/// </summary>
	public bool CheckNeedsItem(MAUInventoryItem _item)
	{
		if (ItemsNeededCount == 0)
		{
			return false;
		}
		for (int i = 0; i < ItemsNeededCount; i++)
		{
			if (ItemsNeeded[i].Equals(_item.Key))
			{
				return true;
			}
		}
		return false;
	}

	public void EnableDisableCollider(bool _bEnable)
	{
		if (m_Collider != null)
		{
			m_Collider.enabled = _bEnable;
			// Also records the choice so that Update keeps the collider on; after passing false,
			// Update enables it again only while focused. Without a collider nothing changes.
			ForceColliderEnabled = _bEnable;
		}
	}

	private void OnDisable()
	{
		// Clears focus, and the inventory state tied to it, when the object is disabled.
		OnUnfocus();
	}

	public void OnOpen()
	{
		// The event and the optional SendMessage callback fire before the incident checks, so they
		// run even when those checks stop the open.
		MAUMessaging.Send(GameEvent.HotspotOnOpen, this);
		if (m_callbackOnOpen != null && m_onOpenSendMessage != null)
		{
			m_callbackOnOpen.SendMessage(m_onOpenSendMessage, this);
		}
		if (IncidentsToCheck != null)
		{
			string[] incidentsToCheck = IncidentsToCheck;
			foreach (string incidentKey in incidentsToCheck)
			{
				if (!MAUUtils.CheckIncident(incidentKey))
				{
					return;
				}
			}
		}
		// An incident registered under this hotspot's key is notified before any script runs.
		if (MAUWorld.Instance.HasIncident(IncidentKey))
		{
			MAUIncidentHotspot mAUIncidentHotspot = MAUWorld.Instance.GetIncident(IncidentKey) as MAUIncidentHotspot;
			mAUIncidentHotspot.OnHotspotOpen();
		}
		// Sub-hotspots are looked up in the script through the parent's name and their own Name,
		// top-level ones through their own Name; item hotspots use the items script.
		if (IsSubHotspot)
		{
			MAUScriptHotspot mAUScriptHotspot = null;
			if (m_ItemHotspot)
			{
				mAUScriptHotspot = MAUWorld.Instance.Script.ItemsScript.GetHotspot(m_ParentHotspot.Name);
			}
			else
			{
				mAUScriptHotspot = MAUWorld.Instance.Script.GetHotspot(m_ParentHotspot.Name);
			}
			if (mAUScriptHotspot != null)
			{
				MAUScriptSubHotspot subHotspot = mAUScriptHotspot.GetSubHotspot(Name);
				if (subHotspot != null)
				{
					// Script hotspots on the "Items" screen use the scene's first letter plus "00"
					// as the screen, so scene "A12Room" gives "A00"; the internal method for
					// sub-hotspot Handle of Door is then "A00_Door_Handle".
					string screen = (!(subHotspot.Hotspot.Screen.ScreenName == "Items")) ? subHotspot.Hotspot.Screen.ScreenName : (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name[0] + "00");
					string methodName = screen + "_" + subHotspot.Hotspot.Name + "_" + subHotspot.Name;
					// Both the script code and the internal method are tried, and a log line notes
					// when both ran for the same action.
					bool scriptExecuted = MAUScriptEngine.Instance.ExecuteScript(subHotspot.ScriptCode, this);
					bool internalScriptExecuted = MAUScriptEngine.Instance.ExecuteInternalScript(screen, methodName);
					if (scriptExecuted && internalScriptExecuted)
					{
						UnityEngine.Debug.Log("[MAUDialogManager] Se ha ejecutado código del guión y código interno para una misma acción");
					}
				}
			}
			else
			{
				UnityEngine.Debug.LogError("[MAUHotspot][OnOpen] ERROR! Parent hotspot " + m_ParentHotspot.Name + " not found!");
			}
			// For a companion "onopen" sub-hotspot, the viewport is told to keep the inventory
			// visible when the script asks for it. The inventory is shown or hidden right away
			// only if this sub-hotspot already has focus.
			if (base.name.ToLower().Contains("onopen"))
			{
				if (ShowInventory && MAUViewportManager.Instance.CurrentViewport != null)
				{
					MAUViewportManager.Instance.CurrentViewport.AlwaysShowInventory = true;
				}
				if (m_bIsFocused)
				{
					if (ShowInventory)
					{
						MAUMessaging.Send(GameEvent.ShowInventory, true);
					}
					else if (!ShowInventory && MAUInventoryManager.Instance.IsShowing && MAUWorld.Instance.CurrentInventoryItem == null)
					{
						MAUMessaging.Send(GameEvent.ShowInventory, false);
					}
				}
			}
		}
		else
		{
			MAUScriptHotspot mAUScriptHotspot2 = null;
			if (IsItemHotspot)
			{
				mAUScriptHotspot2 = MAUWorld.Instance.Script.ItemsScript.GetHotspot(Name);
			}
			else
			{
				mAUScriptHotspot2 = MAUWorld.Instance.Script.GetHotspot(Name);
			}
			if (mAUScriptHotspot2 != null)
			{
				string screen = (!(mAUScriptHotspot2.Screen.ScreenName == "Items")) ? mAUScriptHotspot2.Screen.ScreenName : (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name[0] + "00");
				// Unlike the screen argument, the method name uses the script's own screen name,
				// so item hotspot "Key" in scene "A12Room" calls screen "A00" with method
				// "Items_Key".
				string methodName = mAUScriptHotspot2.Screen.ScreenName + "_" + mAUScriptHotspot2.Name;
				bool scriptExecuted = MAUScriptEngine.Instance.ExecuteScript(mAUScriptHotspot2.ScriptCode, this);
				bool internalScriptExecuted = MAUScriptEngine.Instance.ExecuteInternalScript(screen, methodName);
				if (scriptExecuted && internalScriptExecuted)
				{
					UnityEngine.Debug.Log("[MAUDialogManager] Se ha ejecutado código del guión y código interno para una misma acción");
				}
			}
		}
		// A top-level hotspot then opens and focuses its companion, found by name as
		// "Name_OnOpen", or as "Name_OnOpen_Item" for item hotspots.
		if (!IsSubHotspot)
		{
			MAUHotspot mAUHotspot = null;
			mAUHotspot = ((!IsItemHotspot) ? MAUHotspotManager.Instance.GetHotspot(Name + "_OnOpen") : MAUHotspotManager.Instance.GetHotspot(Name + "_OnOpen_Item"));
			if (mAUHotspot != null)
			{
				mAUHotspot.OnOpen();
				mAUHotspot.OnFocus();
			}
		}
		// Plays the rows of the "Enable" action; for top-level hotspots OnScriptAction returns
		// without doing anything.
		OnScriptAction("Enable");
	}

	/// <summary>
	/// Each missing precondition returns silently and leaves rowsPerAction null, so a later call
	/// can try again. Top-level hotspots have no parent and never get rows here.
	/// </summary>
	private void GetRows()
	{
		if (!m_bInitialized)
		{
			return;
		}
		if (!MAUWorld.isLoaded)
		{
			return;
		}
		if (MAUWorld.Instance.Script == null)
		{
			return;
		}
		if (MAUWorld.Instance.Script.ItemsScript == null)
		{
			return;
		}
		if (MAUWorld.Instance.Script.CurrentScreen == null)
		{
			return;
		}
		if (m_ParentHotspot == null)
		{
			return;
		}
		MAUScriptHotspot mAUScriptHotspot = (!IsItemHotspot) ? MAUWorld.Instance.Script.GetHotspot(m_ParentHotspot.Name) : MAUWorld.Instance.Script.ItemsScript.GetHotspot(m_ParentHotspot.Name);
		if (mAUScriptHotspot != null)
		{
			// Regular hotspots read rows from the screen given by the parent's ScreenCode, item
			// hotspots from the items script; both are keyed by the parent's script name and this
			// sub-hotspot's Name.
			rowsPerAction = ((!IsItemHotspot) ? MAUWorld.Instance.Script.GetScreen(m_ParentHotspot.ScreenCode, false).GetRowsPerAction(mAUScriptHotspot.Name, Name) : MAUWorld.Instance.Script.ItemsScript.GetRowsPerAction(mAUScriptHotspot.Name, Name));
		}
	}

	/// <summary>
	/// An incident named "IncidentKey_action" marks the action as disabled (see ActionEnabled) and
	/// takes precedence over any rows.
	/// </summary>
	public bool HasAction(string _strAction)
	{
		if (MAUWorld.Instance.HasIncident(IncidentKey + "_" + _strAction))
		{
			return false;
		}
		// The cache is checked against the raw query, so it hits only when the query equals the
		// stored label exactly, without the normalization used below.
		if (lastAction.Key == _strAction)
		{
			return true;
		}
		if (rowsPerAction == null)
		{
			GetRows();
			if (rowsPerAction == null)
			{
				return false;
			}
		}
		// Labels and the query are upper-cased and stripped of spaces before matching, so "Use
		// Item" matches a label "USEITEM". The first matching entry in dictionary order wins and
		// is cached.
		foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<MAUScriptRow>> item in rowsPerAction)
		{
			if (ContainsAction(item.Key.ToUpper().Replace(" ", string.Empty), _strAction.ToUpper().Replace(" ", string.Empty)))
			{
				lastAction = item;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Example: "LOOK|USE" matches "USE", while "USE&amp;ITEM" matches only the query
	/// "USE&amp;ITEM" itself. A plain label must equal the query, and a label mixing '&amp;' and
	/// '|' is rejected with an error log.
	/// </summary>
	private bool ContainsAction(string actions, string action)
	{
		bool hasAnd = actions.Contains("&");
		bool hasOr = actions.Contains("|");
		if (hasAnd && hasOr)
		{
			UnityEngine.Debug.LogError("[MAUHotspot] La fila de la accion contiene ANDs y ORs y no se puede procesar: " + actions);
			return false;
		}
		if (hasAnd)
		{
			return actions.Equals(action);
		}
		string[] array = (!hasOr) ? new string[1]
		{
			actions
		} : actions.Split('|');
		foreach (string text in array)
		{
			if (text.Equals(action))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Disabling creates an MAUIncidentObject named "IncidentKey_action" with the "ActionDisabled"
	/// entry, unless one exists already; enabling unregisters that incident from MAUWorld.
	/// </summary>
	public void ActionEnabled(string action, bool enabled)
	{
		if (!enabled)
		{
			if (!MAUWorld.Instance.HasIncident(IncidentKey + "_" + action))
			{
				string name = IncidentKey + "_" + action;
				System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
				list.Add("ActionDisabled");
				new MAUIncidentObject(name, list);
			}
		}
		else
		{
			MAUWorld.Instance.UnregisterIncident(IncidentKey + "_" + action);
		}
	}

	public bool OnScriptAction(string _strAction)
	{
		if (!IsSubHotspot)
		{
			return false;
		}
		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("[MAUHotspot][OnScriptAction] " + FullName + "_" + _strAction);
		}
		// Relies on HasAction having stored the matched entry in lastAction; every row is queued
		// before the dialog starts.
		if (HasAction(_strAction) && lastAction.Value.Count > 0)
		{
			foreach (MAUScriptRow item in lastAction.Value)
			{
				MAUDialogManager.Instance.AddRowToDialog(item);
			}
			MAUDialogManager.Instance.PlayDialog();
			return true;
		}
		return false;
	}

	/// <summary>
	/// An already focused hotspot, or an open viewport tip, leaves focus unchanged.
	/// </summary>
	public void OnFocus()
	{
		if (m_bIsFocused)
		{
			return;
		}
		if (MAUWorld.Instance.UIController.ViewportUI.ViewportTip.Showing)
		{
			return;
		}
		// In a 3D viewport with automatic sub-hotspot focus disabled, all other sub-hotspots are
		// unfocused first so that this one becomes the only current one.
		if (IsSubHotspot && MAUViewportManager.Instance.CurrentViewport != null && MAUViewportManager.Instance.CurrentViewport is MAUViewport3D && ((MAUViewport3D)MAUViewportManager.Instance.CurrentViewport).IsAutomaticSubhotspotFocusDisabled)
		{
			MAUHotspotManager.Instance.UnfocusAllSubhotspots();
			MAUHotspotManager.Instance.currentSubHotspot = null;
		}
		m_bIsFocused = true;
		if (IsSubHotspot)
		{
			MAUHotspotManager.Instance.currentSubHotspot = this;
			if (m_Collider != null)
			{
				m_Collider.enabled = true;
			}
			// The inventory is shown when the script asks for it, and hidden only if it is showing
			// with no item selected.
			if (ShowInventory)
			{
				MAUMessaging.Send(GameEvent.ShowInventory, true);
			}
			else if (!ShowInventory && MAUInventoryManager.Instance.IsShowing && MAUWorld.Instance.CurrentInventoryItem == null)
			{
				MAUMessaging.Send(GameEvent.ShowInventory, false);
			}
		}
	}

	/// <summary>
	/// Requires m_ParentHotspot to be set. Looks up this sub-hotspot in the parent's script entry
	/// and returns false when either one is missing.
	/// </summary>
	private bool MustShowInventory()
	{
		MAUScriptHotspot mAUScriptHotspot = null;
		mAUScriptHotspot = ((!m_ItemHotspot) ? MAUWorld.Instance.Script.GetHotspot(m_ParentHotspot.Name) : MAUWorld.Instance.Script.ItemsScript.GetHotspot(m_ParentHotspot.Name));
		if (mAUScriptHotspot != null)
		{
			MAUScriptSubHotspot subHotspot = mAUScriptHotspot.GetSubHotspot(Name);
			if (subHotspot != null)
			{
				return subHotspot.ShowInventory;
			}
		}
		return false;
	}

	public void OnUnfocus()
	{
		if (!m_bIsFocused)
		{
			return;
		}
		if (IsSubHotspot)
		{
			if (MAUHotspotManager.Instance != null)
			{
				MAUHotspotManager.Instance.currentSubHotspot = null;
			}
			if (m_Collider != null)
			{
				m_Collider.enabled = false;
			}
			// Hides the inventory unless an item is selected or the current viewport asks to
			// always show it. It is then shown again if the viewport wants it and it is hidden.
			if (MAUInventoryManager.Instance.IsShowing && MAUWorld.Instance.CurrentInventoryItem == null && ((MAUViewportManager.Instance.CurrentViewport != null && !MAUViewportManager.Instance.CurrentViewport.AlwaysShowInventory) || MAUViewportManager.Instance.CurrentViewport == null))
			{
				MAUMessaging.Send(GameEvent.ShowInventory, false);
			}
			if (!MAUInventoryManager.Instance.IsShowing && MAUViewportManager.Instance.CurrentViewport != null && MAUViewportManager.Instance.CurrentViewport.AlwaysShowInventory)
			{
				MAUMessaging.Send(GameEvent.ShowInventory, true);
			}
		}
		m_bIsFocused = false;
	}

	public void OnManualFocus()
	{
		if (IsFocused)
		{
			OnUnfocus();
		}
		else
		{
			OnFocus();
		}
	}

	/// <summary>
	/// Must be called before Initialize, which works out sub-hotspot status, name and keys from the
	/// parent.
	/// </summary>
	public void SetParentHotspot(MAUHotspot _hotspot)
	{
		m_ParentHotspot = _hotspot;
	}

	public void MarkAsItemHotspot()
	{
		m_ItemHotspot = true;
	}

	public void MarkAsDoNotDestroyOnLoad()
	{
		m_bDoNotDestroyOnLoad = true;
	}

	private void OnDrawGizmos()
	{
		// For top-level hotspots, draws a unit cube where the player stands, using the position
		// cached by Update.
		if (!IsSubHotspot)
		{
			UnityEngine.Gizmos.color = UnityEngine.Color.cyan;
			UnityEngine.Gizmos.DrawCube(PlayerPosition, UnityEngine.Vector3.one);
		}
	}

	/// <summary>
	/// Distance is measured on the XZ plane, and the angle lies between the flattened direction to
	/// the hotspot and the player's forward. The activation angle shrinks linearly from the max
	/// angle at min distance to the min angle at max distance: with the defaults 0, 10, 40 and 120,
	/// distance 5 gives 120 - 80*5/10 = 80, and distance 15 clamps to 40.
	/// </summary>
	public void CalculateAngleAndDistance(UnityEngine.Vector3 playerPositionXZ)
	{
		if (MAUWorld.Instance.CurrentPlayer != null)
		{
			CurrentDistance = UnityEngine.Vector3.Distance(playerPositionXZ, new UnityEngine.Vector3(base.transform.position.x, 0f, base.transform.position.z));
			UnityEngine.Vector3 from = base.transform.position - MAUWorld.Instance.CurrentPlayerGameObject.transform.position;
			from.y = 0f;
			UnityEngine.Vector3 forward = MAUWorld.Instance.CurrentPlayerGameObject.transform.forward;
			CurrentAngle = UnityEngine.Vector3.Angle(from, forward);
			float angleRange = gamePadActivateMaxAngle - gamePadActivateMinAngle;
			float distanceRange = gamePadActivateMaxDistance - gamePadActivateMinDistance;
			CurrentActivateAngle = UnityEngine.Mathf.Clamp(gamePadActivateMaxAngle - angleRange * (CurrentDistance - gamePadActivateMinDistance) / distanceRange, gamePadActivateMinAngle, gamePadActivateMaxAngle);
		}
	}

	/// <summary>
	/// Writes one file per instance ID. The field order must match LoadFromDisk exactly, and
	/// BoxCollider size and center are appended only when the collider is a BoxCollider.
	/// </summary>
	public void SaveToDisk(string folder)
	{
		string path = folder + "/" + GetInstanceID() + ".Hotspot";
		using (System.IO.FileStream output = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
		{
			System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(output);
			binaryWriter.WriteTransform(base.gameObject.transform);
			binaryWriter.Write(m_EnableWithCamera);
			binaryWriter.Write(m_HiddenOnUI);
			binaryWriter.Write(m_DelayOpenInSeconds);
			binaryWriter.Write(m_ResetAnimParameters);
			binaryWriter.Write(m_ResetAnimToState);
			binaryWriter.Write(m_FreezeScreenAfterDelay);
			binaryWriter.Write(walkToThisHotspot);
			binaryWriter.Write(ForceHeightInPath);
			binaryWriter.Write(m_bDoNotDestroyOnLoad);
			binaryWriter.Write(gamePadActivateMaxDistance);
			binaryWriter.Write(gamePadActivateMinDistance);
			binaryWriter.Write(gamePadActivateMaxAngle);
			binaryWriter.Write(gamePadActivateMinAngle);
			binaryWriter.Write(gamePadRotateIfAngleBiggerThan);
			binaryWriter.WriteVector2(exitArrowPosition);
			binaryWriter.Write(OverrideButtonHotspotPosition);
			binaryWriter.WriteVector2(customButtonHotspotPosition);
			binaryWriter.Write(exitArrowAngle);
			binaryWriter.Write(m_overrideShowInventoryFromScript);
			binaryWriter.Write(m_overridedShowInventory);
			binaryWriter.Write(ForceCreateIncident);
			binaryWriter.Write(shadowFocusDiameter);
			if (m_Collider != null && m_Collider is UnityEngine.BoxCollider)
			{
				binaryWriter.WriteVector3((m_Collider as UnityEngine.BoxCollider).size);
				binaryWriter.WriteVector3((m_Collider as UnityEngine.BoxCollider).center);
			}
		}
	}

	/// <summary>
	/// Nothing is read when no file exists (a log line is written) or when a MAUSetInPosition
	/// component is present; otherwise values are read back in the order SaveToDisk wrote them.
	/// </summary>
	public void LoadFromDisk(string folder)
	{
		string text = folder + "/" + GetInstanceID() + ".Hotspot";
		if (!System.IO.File.Exists(text))
		{
			UnityEngine.Debug.Log("No se ha salvado información para el hotspot " + base.name);
			return;
		}
		if (GetComponent<MAUSetInPosition>() != null)
		{
			return;
		}
		using (System.IO.FileStream input = new System.IO.FileStream(text, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None))
		{
			System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(input);
			binaryReader.ReadTransform(base.gameObject.transform);
			m_EnableWithCamera = binaryReader.ReadBoolean();
			m_HiddenOnUI = binaryReader.ReadBoolean();
			m_DelayOpenInSeconds = binaryReader.ReadSingle();
			m_ResetAnimParameters = binaryReader.ReadBoolean();
			m_ResetAnimToState = binaryReader.ReadString();
			m_FreezeScreenAfterDelay = binaryReader.ReadBoolean();
			walkToThisHotspot = binaryReader.ReadBoolean();
			ForceHeightInPath = binaryReader.ReadBoolean();
			m_bDoNotDestroyOnLoad = binaryReader.ReadBoolean();
			gamePadActivateMaxDistance = binaryReader.ReadSingle();
			gamePadActivateMinDistance = binaryReader.ReadSingle();
			gamePadActivateMaxAngle = binaryReader.ReadSingle();
			gamePadActivateMinAngle = binaryReader.ReadSingle();
			gamePadRotateIfAngleBiggerThan = binaryReader.ReadSingle();
			exitArrowPosition = binaryReader.ReadVector2();
			OverrideButtonHotspotPosition = binaryReader.ReadBoolean();
			customButtonHotspotPosition = binaryReader.ReadVector2();
			exitArrowAngle = binaryReader.ReadSingle();
			m_overrideShowInventoryFromScript = binaryReader.ReadBoolean();
			m_overridedShowInventory = binaryReader.ReadBoolean();
			ForceCreateIncident = binaryReader.ReadBoolean();
			shadowFocusDiameter = binaryReader.ReadSingle();
			// Collider data is read only for a BoxCollider, matching what SaveToDisk wrote for the
			// same collider type.
			if (m_Collider != null && m_Collider is UnityEngine.BoxCollider)
			{
				(m_Collider as UnityEngine.BoxCollider).size = binaryReader.ReadVector3();
				(m_Collider as UnityEngine.BoxCollider).center = binaryReader.ReadVector3();
			}
		}
	}
}
