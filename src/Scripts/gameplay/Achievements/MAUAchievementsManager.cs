/*
 * Tracks achievement progress: it loads the achievement database, builds a per-block table of
 * countable hotspots from the loaded script, and reacts to messaging events. Initialize must run
 * first. It creates the platform-specific instance on the world object, fills the static
 * dictionaries, then subscribes to incident-change and hotspot-open events. Opening a hotspot
 * marks its key once, raises its block's count, and at 90 percent adds to an ALL_HOTSPOTS_BLOCK_
 * variable. Incident or variable changes make each locked achievement that uses them recompute its
 * progress. Hotspot state is flattened into serializable arrays for saving and read back into the
 * same static dictionaries.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Base manager; subclasses override the virtual PlatformDependent hooks and _OnAchievementUnlocked
/// to report to a platform service. Most state is static, and Initialize creates an instance only
/// while none exists.
/// </summary>
public class MAUAchievementsManager : MonoBehaviour
{
	/// <summary>
	/// Seconds accumulated toward the next MINUTE_COUNTER increment; it is reset to zero after each
	/// increment, so any time beyond 60 is dropped.
	/// </summary>
	private float m_counter = 0;

	#region Singleton Instance
	/// <summary>
	/// Set only by Initialize; static callers such as HotspotActivated_Process and
	/// OnAchievementUnlocked use it, so they need Initialize to have run.
	/// </summary>
	private static MAUAchievementsManager instance;
    public static MAUAchievementsManager Instance
    {
		get { return instance; }
    }
	#endregion

	#region Database
	private static MAUAchievementDatabase cacheDatabase;

	/// <summary>
	/// True once the saved-games manager holds a config, which the base PlatformDependentInit
	/// starts loading; it does not check the database.
	/// </summary>
	public static bool Initialized
	{
		get
		{ return MAUSavedGamesManager.Instance != null && MAUSavedGamesManager.Instance.config != null; }
	}

	/// <summary>
	/// Loaded lazily from Resources on first access and cached; a failed load leaves the cache
	/// null, so it is tried again on the next access.
	/// </summary>
	public static MAUAchievementDatabase database
	{
		get
		{
			if (cacheDatabase == null)
			{
				cacheDatabase = Resources.Load<MAUAchievementDatabase>("Progress/AchievementDatabase");
				Debug.Log("[MAUAchievementsManager] Database Loaded: " + (cacheDatabase != null ? "SUCCESS" : "FAIL"));
			}
			return cacheDatabase;
		}
	}
	#endregion

	#region Database Abstraction
	/// <summary>
	/// Returns the database's own list, so changes to it persist; without a database a new empty
	/// list is returned on each call, and anything added to it is lost.
	/// </summary>
	public static List<MAUAchievement> achievements
	{
		get
		{
			return database != null ?
				database.m_achievementsList : 
				new List<MAUAchievement>();
		}
	}
	/// <summary>
	/// Variables live in the current save slot rather than in the database, so their values follow
	/// the slot; with no manager or slot a throwaway empty list is returned and GetVariable finds
	/// nothing.
	/// </summary>
	public static List<MAUAchievementVariable> variables
	{
		get
		{
			return MAUSavedGamesManager.Instance != null && MAUSavedGamesManager.Instance.currentSlot != null ?
				MAUSavedGamesManager.Instance.currentSlot.m_achievementsVariablesList :
				new List<MAUAchievementVariable>();
		}
	}
	#endregion

	/// <summary>
	/// One saved entry per tracked hotspot key: the key, whether it has been opened, and its block
	/// letter.
	/// </summary>
	[System.Serializable]
	public struct ActivatedHotspot
	{
		public string name;
		public bool activated;
		public string block;
	}
	/// <summary>
	/// Saved opened-count for one block.
	/// </summary>
	[System.Serializable]
	public struct BlockActivatedHotspots
	{
		public string block;
		public int count;
	}

	/// <summary>
	/// Container serialized with the save; GetAchievementActivatedHotspots builds it and
	/// LoadAchievementActivatedHotspots reads it back.
	/// </summary>
	[Serializable]
	public class AchievementActivatedHotspots
	{
		public ActivatedHotspot[] activatedHotspots;
		public BlockActivatedHotspots[] blockActivatedHotspots;
	}

	/// <summary>
	/// Maps a block letter to (hotspot key to opened flag); keys join screen name and hotspot name
	/// with an underscore, with a third part for sub-hotspots.
	/// </summary>
	private static Dictionary<string, Dictionary<string, bool>> usedHotspotsDictionary;
	/// <summary>
	/// Maps a hotspot key to an override string whose first character is a block letter and whose
	/// text from index 2 is another key; opening the first also counts the second.
	/// </summary>
	private static Dictionary<string, string> usedHotspotsOverrideDictionary;
	/// <summary>
	/// Maps a block letter to the number of hotspots opened in that block.
	/// </summary>
	private static Dictionary<string, int> usedHotspotsCount;

	/// <summary>
	/// Returns the live dictionary, or a new empty one before Initialize, so callers never get
	/// null.
	/// </summary>
	public static Dictionary<string, Dictionary<string, bool>> ActivatedHotspots
	{
		get { return usedHotspotsDictionary != null ? usedHotspotsDictionary : new Dictionary<string, Dictionary<string, bool>>(); }
	}
	public static Dictionary<string, int> UsedHotspotsCount
	{
		get { return usedHotspotsCount != null ? usedHotspotsCount : new Dictionary<string, int>(); }
	}

	/// <summary>
	/// Number of keys registered across all blocks; it sizes the array built for saving.
	/// </summary>
	private static int totalHotspots;

	#region Startup
	/// <summary>
	/// Coroutine that needs MAUWorld.Instance and its loaded script. The component type is chosen
	/// by runtime platform, and the database is loaded directly here instead of through the lazy
	/// property.
	/// </summary>
	public static IEnumerator Initialize()
    {
		if (instance == null)
        {
			if (Application.platform == RuntimePlatform.PS4)
				instance = MAUWorld.Instance.gameObject.AddComponent<MAUAchievementsManager_PS4>();
			else if (Application.platform == RuntimePlatform.XboxOne)
				instance = MAUWorld.Instance.gameObject.AddComponent<MAUAchievementsManager_XboxOne>();
			else if (Application.platform == RuntimePlatform.Android)
				instance = MAUWorld.Instance.gameObject.AddComponent<MAUAchievementsManager_Android>();
            else
                instance = MAUWorld.Instance.gameObject.AddComponent<MAUAchievementsManager>();

			cacheDatabase = Resources.Load<MAUAchievementDatabase>("Progress/AchievementDatabase");
		}

		// Waits one frame before platform setup.
		yield return null;

		// The base version starts loading the saved-games config; subclasses may replace this.
		instance.PlatformDependentInit();

		// The dictionaries are rebuilt on every call, which discards any activation state loaded
		// earlier, so LoadAchievementActivatedHotspots must come after Initialize.
		totalHotspots = 0;

		usedHotspotsDictionary = new Dictionary<string, Dictionary<string, bool>>();
		usedHotspotsOverrideDictionary = new Dictionary<string, string>();
		usedHotspotsCount = new Dictionary<string, int>();
		// Screen hotspots are registered first, then item hotspots; both add to the same
		// dictionaries and raise totalHotspots through the ref count.
		LoadUsedHotspots(ref totalHotspots);
		LoadUsedItemsHotspots(ref totalHotspots);
		
		Debug.Log("[MAUAchievementsManager] Total Hotspots Successfully Loaded: " + totalHotspots);

		// Subscribed last, after the dictionaries exist; HotspotActivated returns early while
		// usedHotspotsDictionary is null.
		MAUMessaging.AddListener(GameEvent.IncidentChanged, new MAUMessaging.Callback(_OnUpdateVariable), false);
		MAUMessaging.AddListener(GameEvent.HotspotOnOpen, new MAUMessaging.Callback(_OnHotspotActivated), false);
	}

	/// <summary>
	/// Walks every loaded screen and registers each hotspot and sub-hotspot flagged AllUsedCount as
	/// an unopened key in its block. The block is the first character of the screen name, e.g.
	/// screen "C12" goes in block "C". Entries that are not flagged but carry an override go to the
	/// override table instead. Duplicate keys are logged and not counted again.
	/// </summary>
	private static void LoadUsedHotspots(ref int count)
    {
		foreach(KeyValuePair<string, MAUScriptScreen> pair in MAUWorld.Instance.Script.ScreensLoadedDictionary)
        {
			string screenName = pair.Value.ScreenName;
			string blockLetter = screenName[0].ToString();

			// Every screen gets a block entry with a zero count, even if none of its hotspots are
			// counted.
			if (!usedHotspotsDictionary.ContainsKey(blockLetter))
				usedHotspotsDictionary.Add(blockLetter, new Dictionary<string, bool>());

			if (!usedHotspotsCount.ContainsKey(blockLetter))
				usedHotspotsCount.Add(blockLetter, 0);

			using (Dictionary<string, MAUScriptHotspot>.Enumerator enumerator = pair.Value.HotspotsDictionary.GetEnumerator())
            {
				while (enumerator.MoveNext())
                {
					KeyValuePair<string, MAUScriptHotspot> hotspotPair = enumerator.Current;
					bool allUsedCount = hotspotPair.Value.AllUsedCount;
					string hotspotName = hotspotPair.Value.Name;

                    if (allUsedCount)
                    {
						// Key form: screen + "_" + hotspot.
						if (!usedHotspotsDictionary[blockLetter].ContainsKey(screenName + "_" + hotspotName))
						{
							usedHotspotsDictionary[blockLetter].Add(screenName + "_" + hotspotName, false);
							count++;
						}
						else
							Debug.LogError("[MAUAchievementsManager][LoadAllUsedCount] Hotspot '" + screenName + "_" + hotspotName + "' ya existe en el diccionario");
					}
					else if (hotspotPair.Value.AllUsedCountOverride != null && hotspotPair.Value.AllUsedCountOverride != string.Empty)
					{
						if (!usedHotspotsOverrideDictionary.ContainsKey(screenName + "_" + hotspotName))
                        {
							usedHotspotsOverrideDictionary.Add(screenName + "_" + hotspotName, hotspotPair.Value.AllUsedCountOverride);
						}
                        else
							Debug.LogError("[MAUAchievementsManager][LoadAllUsedCount] HotspotOverride '" + screenName + "_" + hotspotName + "' ya existe en el diccionario de overrides");
					}

					// Sub-hotspots are checked even when their parent hotspot is not counted.
					using (Dictionary<string, MAUScriptSubHotspot>.Enumerator enumerator2 = hotspotPair.Value.SubHotspots.GetEnumerator())
                    {
						while (enumerator2.MoveNext())
                        {
							KeyValuePair<string, MAUScriptSubHotspot> subHotspotPair = enumerator2.Current;
							bool subHsAllUsedCount = subHotspotPair.Value.AllUsedCount;
							string subHSName = subHotspotPair.Value.Name;
							// A sub-hotspot with its parent's name is skipped, so no
							// screen_name_name key is made for it.
							if (subHSName == hotspotName)
								continue;

							if (subHsAllUsedCount)
                            {
								// Key form: screen + "_" + hotspot + "_" + sub-hotspot.
								if (!usedHotspotsDictionary[blockLetter].ContainsKey(screenName + "_" + hotspotName + "_" + subHSName))
								{
									usedHotspotsDictionary[blockLetter].Add(screenName + "_" + hotspotName + "_" + subHSName, false);
									count++;
								}
								else
									Debug.LogError("[MAUAchievementsManager][LoadAllUsedCount] SubHotspot '" + screenName + "_" + hotspotName + "_" + subHSName + "' ya existe en el diccionario");
							}
							else if (subHotspotPair.Value.AllUsedCountOverride != null && subHotspotPair.Value.AllUsedCountOverride != string.Empty)
							{
								if (!usedHotspotsOverrideDictionary.ContainsKey(screenName + "_" + hotspotName + "_" + subHSName))
                                {
									usedHotspotsOverrideDictionary.Add(screenName + "_" + hotspotName + "_" + subHSName, subHotspotPair.Value.AllUsedCountOverride);
								}
                                else
									Debug.LogError("[MAUAchievementsManager][LoadAllUsedCount] SubHotspotOverride '" + screenName + "_" + hotspotName + "_" + subHSName + "' ya existe en el diccionario de overrides");
							}
						}
					}
				}
			}
		}

		Debug.Log("[MAUAchievementsManager] Used hotspots loaded");
	}
	/// <summary>
	/// Same registration for the items script's hotspots, with two differences: the block letter
	/// comes from the first character of ScriptScreenName while the key uses Screen.ScreenName, and
	/// overrides are not read here.
	/// </summary>
	private static void LoadUsedItemsHotspots(ref int count)
	{
		foreach (KeyValuePair<string, MAUScriptHotspot> pair in MAUWorld.Instance.Script.ItemsScript.HotspotsDictionary)
		{
			string hotspotName = pair.Value.Name;
			string screenName = pair.Value.Screen.ScreenName;
			string blockLetter = pair.Value.ScriptScreenName[0].ToString();
			bool allUsedCount = pair.Value.AllUsedCount;

			if (!usedHotspotsDictionary.ContainsKey(blockLetter))
				usedHotspotsDictionary.Add(blockLetter, new Dictionary<string, bool>());

			if (!usedHotspotsCount.ContainsKey(blockLetter))
				usedHotspotsCount.Add(blockLetter, 0);

			if (allUsedCount)
            {
				if (!usedHotspotsDictionary[blockLetter].ContainsKey(screenName + "_" + hotspotName))
				{
					usedHotspotsDictionary[blockLetter].Add(screenName + "_" + hotspotName, false);
					count++;
				}
				else
					Debug.LogError("[MAUAchievementsManager][LoadAllUsedCount] Item Hotspot '" + blockLetter + "_" + screenName + "_" + hotspotName + "' ya existe en el diccionario");
			}

			using (Dictionary<string, MAUScriptSubHotspot>.Enumerator enumerator = pair.Value.SubHotspots.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, MAUScriptSubHotspot> subHotspotPair = enumerator.Current;
					bool subHsAllUsedCount = subHotspotPair.Value.AllUsedCount;
					string subHSName = subHotspotPair.Value.Name;

					// Same skip as for screen sub-hotspots.
					if (subHSName == hotspotName)
						continue;
					
					if (subHsAllUsedCount)
                    {
						if (!usedHotspotsDictionary[blockLetter].ContainsKey(screenName + "_" + hotspotName + "_" + subHSName))
						{
							usedHotspotsDictionary[blockLetter].Add(screenName + "_" + hotspotName + "_" + subHSName, false);
							count++;
						}
						else
							Debug.LogError("[MAUAchievementsManager][LoadAllUsedCount] Item SubHotspot '" + blockLetter + "_" + screenName + "_" + hotspotName + "_" + subHSName + "' ya existe en el diccionario");
					}
				}
			}
		}

		Debug.Log("[MAUAchievementsManager] Used items hotspots loaded");
	}

	#region Activated Hotspots Parsing
	/// <summary>
	/// Builds the runtime key as screen code (or "Items" for item hotspots) + "_" + FullName, with
	/// the block taken from the screen code's first character. Null hotspots, calls before
	/// Initialize and hotspots with no screen code are ignored.
	/// </summary>
	private static void HotspotActivated(MAUHotspot hs)
    {
        if (hs == null)
            return;

		if (usedHotspotsDictionary == null)
        {
			return;
		}
		if (hs.ScreenCode == null || hs.ScreenCode == string.Empty)
        {
			return;
		}

		string blockLetter = hs.ScreenCode[0].ToString();
		string hotspotName = (!hs.IsItemHotspot ? hs.ScreenCode : "Items") + "_" + hs.FullName;

        HotspotActivated_Process(blockLetter, hotspotName);

		// An override makes the same opening count for a second key; e.g. override text "B_xyz"
		// yields block "B" and key "xyz", since Substring(2) drops the letter and the character
		// after it.
		if (usedHotspotsOverrideDictionary.ContainsKey(hotspotName)) {
			blockLetter = usedHotspotsOverrideDictionary[hotspotName][0].ToString();
			hotspotName = usedHotspotsOverrideDictionary[hotspotName].Substring(2);

			HotspotActivated_Process(blockLetter, hotspotName);
		}
	}

	/// <summary>
	/// Counts a key only on its first opening; unknown blocks, unknown keys and keys already opened
	/// do nothing, so repeated openings never inflate the count.
	/// </summary>
	private static void HotspotActivated_Process(string blockLetter, string hotspotName)
    {
		if (usedHotspotsDictionary.ContainsKey(blockLetter) &&
			usedHotspotsDictionary[blockLetter].ContainsKey(hotspotName) &&
			!usedHotspotsDictionary[blockLetter][hotspotName])
		{
			// The platform hook runs before the count changes, and it requires instance to exist.
			instance.PlatformDependentOnActivedHotspot ();

			usedHotspotsCount[blockLetter] = usedHotspotsCount[blockLetter] + 1;
			usedHotspotsDictionary[blockLetter][hotspotName] = true;

			Debug.Log("[MAUAchievementsManager] Activado HS: " + hotspotName +
				", Total Activados [" + blockLetter + "]: " + usedHotspotsCount[blockLetter] +
				", Total Bloque: " + usedHotspotsDictionary[blockLetter].Count +
				", Porcentaje [" + blockLetter + "]: " + (GetHotspotsActivatedPercentajeInBlock(blockLetter) * 100f).ToString("n2") + "%");

			// The threshold is 90 percent, not 100: e.g. 9 of 10 keys gives 0.9 and passes. Every
			// later first-time opening in that block while at or above the threshold adds 1 again.
			if (GetHotspotsActivatedPercentajeInBlock(blockLetter) >= 0.9f)
            {
				Debug.Log("[MAUAchievementsManager] Activados todos los hotspots del bloque " + blockLetter);

				// The variable must exist in the current slot; GetVariable returns null otherwise.
				GetVariable("ALL_HOTSPOTS_BLOCK_" + blockLetter).Value += 1;
            }
		}
	}

	/// <summary>
	/// Handler for HotspotOnOpen; param[0] must be a MAUHotspot or the cast throws. Empty parameter
	/// lists are ignored.
	/// </summary>
	private static bool _OnHotspotActivated(GameEvent gameEvent, params object[] param)
	{
		if (param.Length == 0)
			return false;

		MAUAchievementsManager.HotspotActivated((MAUHotspot)param[0]);

		return false;
	}
    #endregion

	/// <summary>
	/// The base setup starts the saved-games config load as a coroutine on this component;
	/// overrides replace it.
	/// </summary>
	public virtual void PlatformDependentInit()
    {
		StartCoroutine(MAUSavedGamesManager.Instance.LoadConfig());
    }
	/// <summary>
	/// Empty by default; subclasses may override it.
	/// </summary>
	public virtual void PlatformDependentOnLevelWasLoaded()
    {

    }
	/// <summary>
	/// Called once per hotspot key on its first opening, before the count is raised.
	/// </summary>
	public virtual void PlatformDependentOnActivedHotspot()
	{
		
	}
	#endregion

	#region Getters

	/// <summary>
	/// Linear search by id in database order; returns the first match or null.
	/// </summary>
	public static MAUAchievement GetAchievement(string id)
	{
		for (int i = 0; i < achievements.Count; i++)
		{
			if (achievements[i].id == id)
				return achievements[i];
		}

		return null;
	}

	/// <summary>
	/// Returns the first variable in the current slot with this id, or null.
	/// </summary>
	public static MAUAchievementVariable GetVariable(string id)
	{
		return variables.Find(x => x.m_id == id);
	}
	#endregion

	#region Incidents (Logros de Incidencias) stuff

	/// <summary>
	/// Adds value to an integer incident, creating one at 0 when MAUSL has none with that name. An
	/// existing incident of another type is logged and left unchanged.
	/// </summary>
	public static void IncrementIncident(string incidentName, int value = 1)
	{
		MAUIncidentInteger incident = null;

		if (!MAUSL.HasIncident(incidentName))
			incident = new MAUIncidentInteger(incidentName, 0);
		else
		{
			incident = MAUWorld.Instance.GetIncident(incidentName) as MAUIncidentInteger;
			if (incident == null)
            {
				Debug.LogError("[MAUAchievementsManager] La incidencia " + incidentName + " no es de tipo Integer");
				return;
            }
		}

		incident.IncrementValue(value);
	}
	#endregion

	#region Variables Bank
	/// <summary>
	/// Reconciles a saved variable list with the database and returns the same list, modified in
	/// place. An empty list is filled with clones of every database variable. Otherwise, database
	/// variables with no match under MAUAchievementVariable.Equals are cloned in, and saved
	/// variables with no database match are removed.
	/// </summary>
	public static List<MAUAchievementVariable> SanityCheckVariables(List<MAUAchievementVariable> variablesList)
	{
		// First case, we load the default DB
		if (variablesList.Count == 0)
		{
			foreach (MAUAchievementVariable variable in database.m_variablesList)
			{
				variablesList.Add(variable.Clone());
			}
		}
		else
		{
			// To remove, if the DB does not have the Variable, but the sys has it
			List<string> toRemoveID = new List<string>();
			// First, we check the DB
			foreach (MAUAchievementVariable DBvariable in MAUAchievementsManager.database.m_variablesList)
			{
				// If the SysVars has no Variable from DB, then clone it to the SysVars
				if (variablesList.Find(x => MAUAchievementVariable.Equals(x, DBvariable)) == null)
					variablesList.Add(DBvariable.Clone());
			}
			// Later, we check the SysVars
			foreach (MAUAchievementVariable variable in variablesList)
			{
				// If the DB doe not have the Variable from the SystemVariable, then 
				// it needs to be removed from sys vars, but we do it later, since we are 
				// enumerating the list. That's why we are using the temp list.
				if (database.m_variablesList.Find(x => MAUAchievementVariable.Equals(x, variable)) == null)
					toRemoveID.Add(variable.m_id);
			}
			// Each collected id removes the first entry that has that id; removing inside the
			// foreach above would throw, because a List cannot change while it is being
			// enumerated.
			for (int i = 0; i < toRemoveID.Count; i++)
			{
				MAUAchievementVariable rVar = variablesList.Find(x => x.m_id == toRemoveID[i]);
				if (rVar != null)
					variablesList.Remove(rVar);
			}
		}

		return variablesList;
	}

	/// <summary>
	/// Static entry point for variable changes; it does nothing before Initialize creates the
	/// instance.
	/// </summary>
	public static void OnUpdateVariable(MAUAchievementVariable variable)
    {
		if (instance != null)
			instance._OnUpdateVariable(variable);
    }
    #endregion

    #region Achievements
    /// <summary>
    /// The id must exist in the database; GetAchievement returns null for unknown ids.
    /// </summary>
    public static void UnlockAchievement(string id)
    {
		GetAchievement(id).Unlock();
	}

	/// <summary>
	/// Forwards to the instance so the platform subclass can report the unlock; requires Initialize
	/// to have run.
	/// </summary>
	public static void OnAchievementUnlocked(string id)
    {
		instance._OnAchievementUnlocked(id);
    }
    #endregion

    #region Callbacks

    #region Monobehaviours

    /// <summary>
    /// Counts play time only while the world is loaded and no KickStart or Loading scene,
    /// storyboard or menu window is showing. Once m_counter reaches 60 seconds, the next frame adds
    /// 1 to the MINUTE_COUNTER incident and resets the counter to 0.
    /// </summary>
    public virtual void Update()
	{
		// if Time Variable
		if (MAUWorld.isLoaded)
        {
			Scene activeScene = SceneManager.GetActiveScene();
			if (activeScene.name != "KickStart" &&
				!MAUWorld.Instance.CurrentLoadedScene.Contains("KickStart") &&
				!MAUWorld.Instance.CurrentLoadedScene.Contains("Loading") &&
				!MAUWorld.Instance.UIController.IsStoryBoardOpened &&
				!MAUWorld.Instance.UIController.MenuWindowManager.IsShowing)
            {
				if (m_counter < 60f)
				{
					m_counter += Time.deltaTime;
				}
				else
				{
					IncrementIncident("MINUTE_COUNTER", 1);

					m_counter = 0;
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Lets incident code report a change directly, through the same handler that IncidentChanged
	/// messages reach.
	/// </summary>
	public static void IncidentActivatedTimesChanged(MAUIIncident incident)
    {
		_OnUpdateVariable(GameEvent.IncidentChanged, incident);
    }

	#region Handle Achievement Variables callbacks

	/// <summary>
	/// Callback when a Achievement Variable has changed its value
	/// </summary>
	/// <param name="variable">Variable.</param>
	internal virtual void _OnUpdateVariable(MAUAchievementVariable variable)
	{
		// update all achievements that are using this variable

		foreach (MAUAchievement ach in achievements)
		{
			// Only locked achievements that reference this variable's id recompute their progress;
			// unlocked ones are skipped.
			if (ach.ContainsVariable(variable.m_id) && !ach.isUnlocked)
			{
				ach.OnProgressUpdate();

				Debug.Log("[MAUAchievementsManager] OnProgressUpdate: " + variable.m_id + " [" + variable.Value + "]");
			}
		}
	}

	/// <summary>
	/// Callback when an incident has changed its value
	/// </summary>
	private static bool _OnUpdateVariable(GameEvent gameEvent, params object[] param)
	{
        // Handler for IncidentChanged; param[0] must be a MAUIncidentObject, and its IncidentKey
        // is checked against each achievement with ContainsVariable.
        if (param == null || param.Length == 0)
			return false;

        MAUIncidentObject incident = (MAUIncidentObject) param[0];

		foreach (MAUAchievement ach in achievements)
		{
			if (ach.ContainsVariable(incident.IncidentKey) && !ach.isUnlocked)
			{
				ach.OnProgressUpdate();
			}
		}

		return false;
    }
    #endregion

    #region Handle Achievements
    /// <summary>
    /// Callback when a Achievement has been completed, to unlock it
    /// </summary>
    /// <param name="id">ID of the Achievement to unlock</param>
    internal virtual void _OnAchievementUnlocked(string id)
	{
		// The base version only logs; platform subclasses override this to report the unlock.
		Debug.LogError("[MAUAchievementsManager] Achievement Unlocked: " + id);
	}
    #endregion

    #endregion

    #region Getter functions
    /// <summary>
    /// Returns the opened count for a block, or -1 when the block is unknown, which tells it apart
    /// from a known block with none opened.
    /// </summary>
    public static int GetHotspotsActivatedInBlock(string block)
    {
		if (!usedHotspotsCount.ContainsKey(block))
			return -1;
		else
			return usedHotspotsCount[block];
    }
	/// <summary>
	/// Divides the opened count by the block's registered key count, e.g. 9 of 12 gives 0.75;
	/// unknown blocks give 0.
	/// </summary>
	public static float GetHotspotsActivatedPercentajeInBlock(string block)
	{
		if (!usedHotspotsCount.ContainsKey(block) || !usedHotspotsDictionary.ContainsKey(block))
			return 0f;
		else
			return (float)usedHotspotsCount[block] / (float)usedHotspotsDictionary[block].Count;
	}
    #endregion

    #region Save Logic

    /// <summary>
    /// Flattens every block's keys into one array sized by totalHotspots, with one entry per key
    /// and its block letter; returns null before Initialize.
    /// </summary>
    private static ActivatedHotspot[] GetActivatedHotspotsArray()
	{
        if (usedHotspotsDictionary == null)
			return null;

		var sysHotspots = new ActivatedHotspot[totalHotspots];
		int total = 0;

		using (var enumerator1 = usedHotspotsDictionary.GetEnumerator())
		{
			while (enumerator1.MoveNext())
			{
				KeyValuePair<string, Dictionary<string, bool>> pair = enumerator1.Current;
				using (var enumerator2 = pair.Value.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						KeyValuePair<string, bool> pair2 = enumerator2.Current;
						sysHotspots[total] = default(ActivatedHotspot);
						sysHotspots[total].name = pair2.Key;
						sysHotspots[total].activated = pair2.Value;
						sysHotspots[total].block = pair.Key;

						total++;
					}
				}
			}
		}

		return sysHotspots;
	}
	/// <summary>
	/// Restores saved flags into the dictionaries, creating them if needed. An entry with no block
	/// uses the first character of its key. Known keys get their flag overwritten; unknown keys are
	/// added, and totalHotspots grows so the save array keeps room for them.
	/// </summary>
	private static void LoadActivatedHotspotsArray(ActivatedHotspot[] hss)
	{
		if (hss == null)
			return;

		if (usedHotspotsDictionary == null)
			usedHotspotsDictionary = new Dictionary<string, Dictionary<string, bool>>();

		if (usedHotspotsCount == null)
			usedHotspotsCount = new Dictionary<string, int>();

		for (int i = 0; i < hss.Length; i++)
		{
			string blockLetter = hss[i].block != null ? hss[i].block : hss[i].name[0].ToString();

			if (!usedHotspotsDictionary.ContainsKey(blockLetter))
				usedHotspotsDictionary.Add(blockLetter, new Dictionary<string, bool>());

			if (!usedHotspotsCount.ContainsKey(blockLetter))
				usedHotspotsCount.Add(blockLetter, 0);

			if (usedHotspotsDictionary[blockLetter].ContainsKey(hss[i].name))
			{
				usedHotspotsDictionary[blockLetter][hss[i].name] = hss[i].activated;
            }
			else
			{
				usedHotspotsDictionary[blockLetter].Add(hss[i].name, hss[i].activated);
				usedHotspotsCount[blockLetter] = usedHotspotsCount[blockLetter] + 1;
				totalHotspots++;
            }
		}
	}

	/// <summary>
	/// Builds one entry per block with its opened count; returns null before Initialize.
	/// </summary>
	private static BlockActivatedHotspots[] GetBlockActivatedHotspotsArray()
	{
		if (usedHotspotsCount == null)
			return null;

		var bhss = new BlockActivatedHotspots[usedHotspotsCount.Count];
		int total = 0;

		using (var enumerator1 = usedHotspotsCount.GetEnumerator())
		{
			while (enumerator1.MoveNext())
			{
				KeyValuePair<string, int> pair = enumerator1.Current;
				bhss[total] = default(BlockActivatedHotspots);
				bhss[total].block = pair.Key;
				bhss[total].count = pair.Value;

				total++;
			}
		}

		return bhss;
	}
	/// <summary>
	/// Saved per-block counts replace the current ones; blocks not yet known are added.
	/// </summary>
	private static void LoadBlockActivatedHotspotsArray(BlockActivatedHotspots[] bhss)
	{
		if (bhss == null)
			return;

		if (usedHotspotsCount == null)
			usedHotspotsCount = new Dictionary<string, int>();

		for (int i = 0; i < bhss.Length; i++)
		{
			if (usedHotspotsCount.ContainsKey(bhss[i].block))
			{
				usedHotspotsCount[bhss[i].block] = bhss[i].count;
			}
			else
			{
                usedHotspotsCount.Add(bhss[i].block, bhss[i].count);
			}

		}
	}

	/// <summary>
	/// Takes a snapshot of hotspot state for saving; either array is null if Initialize has not
	/// run.
	/// </summary>
	public static AchievementActivatedHotspots GetAchievementActivatedHotspots()
	{
		var achievementHostpots = new AchievementActivatedHotspots();

		achievementHostpots.activatedHotspots = GetActivatedHotspotsArray();

		achievementHostpots.blockActivatedHotspots = GetBlockActivatedHotspotsArray();
	
		return achievementHostpots;
    }

	/// <summary>
	/// Block counts are restored first, then per-key flags; a null object leaves the state
	/// untouched.
	/// </summary>
	public static void LoadAchievementActivatedHotspots(AchievementActivatedHotspots obj)
	{
		if (obj != null)
		{
			LoadBlockActivatedHotspotsArray(obj.blockActivatedHotspots);

			LoadActivatedHotspotsArray(obj.activatedHotspots);
		}
	}

    #endregion

    /// <summary>
    /// Rich presence text: the current block letter picks a row of the RichPresence table,
    /// translated to the current language. With no block, or a letter that is not listed, the Main
    /// row is used.
    /// </summary>
    public static string getPresenceString()
    {
		if (MAUWorld.Instance.CurrentLoadedBlock.HasValue)
		{
			var loadedBlock = MAUWorld.Instance.CurrentLoadedBlock.Value;
			switch (loadedBlock)
			{
				case 'A': // Villar
					return MAUWorld.Instance.Script.GetRow("X60", "RichPresence", "Villar").GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage);
				case 'C': // Paris
				case 'D': // Paris
				case 'M': // Paris
				case 'N': // Paris
				case 'B': // Paris
					return MAUWorld.Instance.Script.GetRow("X60", "RichPresence", "Paris").GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage);
				case 'E': // Brigida
					return MAUWorld.Instance.Script.GetRow("X60", "RichPresence", "Brigida").GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage);
				case 'F': // Paris
					return MAUWorld.Instance.Script.GetRow("X60", "RichPresence", "Paris").GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage);
				case 'G': // Atlantic
					return MAUWorld.Instance.Script.GetRow("X60", "RichPresence", "Atlantic").GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage);
				case 'H': // Paris
					return MAUWorld.Instance.Script.GetRow("X60", "RichPresence", "Paris").GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage);
				case 'I': // NYC
					return MAUWorld.Instance.Script.GetRow("X60", "RichPresence", "NewYork").GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage);
				case 'J': // inverloch
					return MAUWorld.Instance.Script.GetRow("X60", "RichPresence", "Inverloch").GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage);
				case 'K': // Amsterdam
					return MAUWorld.Instance.Script.GetRow("X60", "RichPresence", "Amsterdam").GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage);
			}
		}
		return MAUWorld.Instance.Script.GetRow("X60", "RichPresence", "Main").GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage);
	}
}
