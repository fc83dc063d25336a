/*
 * Keeps the game's save data: up to four numbered slot files, each holding checkpoint saves, an
 * autosave, progress, tutorial flags, user settings and achievement data, plus one config file.
 * The static Initialize coroutine adds a single instance to the world object, choosing a platform
 * subclass on consoles. It then reads checkpoint definitions from script strings, loads the config
 * and slot files, and starts the disk writer loop. A save is built in three stages: a save game is
 * prepared on a worker thread, a worker thread snapshots the selected slot into a mutex-guarded
 * hand-off field, and the writer coroutine later serializes that snapshot on its own thread.
 * Loading switches to the loading scene, replays progress and incidents, opens the saved level,
 * and restores players and inventories once scene settings are applied.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Threading;
using System.Diagnostics;

public class MAUSavedGamesManager : MonoBehaviour
{
	/// <summary>
	/// Slots are numbered 1 to MAX_SLOTS in file names and in savedSlots, and LoadSlots probes each
	/// of these numbers.
	/// </summary>
	public const int MAX_SLOTS = 4;
	/// <summary>
	/// Base of every slot file name: GetSaveFilePath appends the slot number and the extension.
	/// </summary>
	public const string SAVE_GAME_NAME = "YesterdayOriginsSaveGame";
	public const string CONFIG_FILE_NAME = "YesterdayOriginsConfig";

	/// <summary>
	/// Used by both the Prepare wait in SaveCoroutine and the snapshot wait in DumpToDisk; the disk
	/// write in MemorySlotWriter has no timeout.
	/// </summary>
	public const float THREAD_TIMEOUT = 8; //segundos para que se cancele el thread si no hay respuesta

	protected bool m_bLoading = false;
	protected bool m_bSavingGame = false;
	/// <summary>
	/// Set while SaveToMemory runs on its worker thread, and while LoadSlots or LoadConfig run;
	/// DumpToDisk polls it each frame to learn when the snapshot is done.
	/// </summary>
	protected bool m_busy = false;
	/// <summary>
	/// Set by the writer coroutine and cleared by the write thread, both in SaveToDisk and in the
	/// lambda's finally block; the coroutine waits on it each frame.
	/// </summary>
	protected bool m_writingToDisk = false;
	protected bool m_preparing = false;
	protected bool m_slotsLoaded = false;

	protected Thread m_thread = null;
	protected Thread m_threadWriting = null;

	private bool binaryMode = true;

	protected bool m_threadComplete = false;
	protected MAUSaveConfig m_config = null;
	/// <summary>
	/// PNG bytes from the last Capture, copied into every generated slot as its autosave
	/// screenshot.
	/// </summary>
	protected byte[] m_currentScreenshot = null;
	protected byte[] m_autoSaveScreenshot = null;
	/// <summary>
	/// Hand-off between SaveToMemory on a worker thread and MemorySlotWriter on the main thread,
	/// read and written only under m_mutex; a newer snapshot replaces one not yet taken, so only
	/// the latest is written.
	/// </summary>
	protected MAUSaveGameSlot m_memorySlot = null;
	protected int m_memorySlotIndex = 1;
	/// <summary>
	/// Copied from m_memorySlotIndex by MemorySlotWriter before the write thread starts, so
	/// SaveToDisk writes to the slot that was selected when the snapshot was taken.
	/// </summary>
	protected int m_writingSlotIndex = 1;

	/// <summary>
	/// Stamped into every slot built by GenerateCurrentStateSlot.
	/// </summary>
	protected readonly string m_strSaveVersion = "1.0";

	/// <summary>
	/// Every file path is built from this field, including in SaveToDisk on the write thread; it
	/// stays null until Initialize sets it.
	/// </summary>
	public static string persistentDataPath = null;



	/// <summary>
	/// Set once by Initialize to a component of the concrete platform type; the static accessors
	/// read it.
	/// </summary>
	protected static MAUSavedGamesManager instance = null;

	public static bool isLoaded { get { return instance != null; } }
	public static MAUSavedGamesManager Instance { get { return instance; } }

	public bool isLoading { get { return m_bLoading; } }
	public bool isSavingGame { get { return m_bSavingGame; } }
	public bool isBusy { get { return m_busy; } }
	public bool isWritingToDisk { get { return m_writingToDisk; } }
	public bool isPreparingSave { get { return m_preparing; } }

	public bool SlotsAreLoaded { get { return m_slotsLoaded; } }

	/// <summary>
	/// Maps a cleaned incident code to the checkpoint it triggers; filled by LoadCheckpoints and
	/// read by OnIncidentChanged.
	/// </summary>
	protected static Dictionary<string, MAUSaveCheckpoint> checkpoints = new Dictionary<string, MAUSaveCheckpoint>();
	/// <summary>
	/// Saves of the selected slot keyed by checkpoint name; SelectSaveSlot rebuilds it and
	/// GenerateCurrentStateSlot copies it into each snapshot.
	/// </summary>
	protected static Dictionary<string, MAUSaveGame> savedCheckpoints = new Dictionary<string, MAUSaveGame>();

	/// <summary>
	/// Save name given to autosaves; LoadCheckpoints skips the script string with this key, and
	/// LoadGame reads this name as a request for the autosave.
	/// </summary>
	public string autoSaveGameTag = "X99_Savegame_1";

	/// <summary>
	/// Selected slot number, 1-based, set by SelectSaveSlot; currentSlot, currenFileName and the
	/// snapshot's target slot all follow it.
	/// </summary>
	protected static int s_iLoadSlot = 1;


	/// <summary>
	/// Slot number to slot data; LoadSlots fills it from files, and SelectSaveSlot adds an empty
	/// slot for a number that has none.
	/// </summary>
	protected static Dictionary<int, MAUSaveGameSlot> savedSlots = new Dictionary<int, MAUSaveGameSlot>();


	public int SelectedSlot {
		get	{ return s_iLoadSlot; }
	}

	/// <summary>
	/// Last slot number whose file failed to deserialize in LoadSlots; it stays -1 until such a
	/// failure.
	/// </summary>
	public int m_corruptedSlot = -1;

	/// <summary>
	/// Returns null for a slot number with no entry, so currentSlot and its callers can see null.
	/// </summary>
	public MAUSaveGameSlot GetSlot(int slot) {
		if (savedSlots.Count > 0 && savedSlots.ContainsKey (slot)) {
			return savedSlots [slot];
		}
		return null;
	}

	public MAUSaveGameSlot currentSlot {
		get { return GetSlot(s_iLoadSlot); }
	}

	protected static string currenFileName {
		get { return SAVE_GAME_NAME + s_iLoadSlot; }
	}
	/// <summary>
	/// If no config was loaded, builds a default one and writes it to disk before returning it.
	/// </summary>
	public MAUSaveConfig config { get { if (m_config == null) { GenerateConfig(); } return m_config; } }

	/// <summary>
	/// Reads and writes through the current slot; with no current slot, reading gives null and
	/// setting does nothing.
	/// </summary>
	protected MAUSaveGame autoSaveGame { get { return currentSlot == null ? null : currentSlot.autoSaveGame; } set { if (currentSlot != null) currentSlot.autoSaveGame = value; } }

	private static bool initialized = false;

	/// <summary>
	/// Guards only m_memorySlot and m_memorySlotIndex.
	/// </summary>
	protected Mutex m_mutex = new Mutex();
	/// <summary>
	/// Kept so OnDestroy can stop the writer loop.
	/// </summary>
	public static Coroutine memorySlotWriterCoroutine = null;

	private void Awake()
	{
		
	}

	/// <summary>
	/// Runs its steps in order: adds the platform component, records the data path, reads
	/// checkpoints, subscribes to incident changes, loads the config and then the slots (skipped on
	/// Xbox One), and starts the writer. The initialized flag is set only after every step has
	/// finished.
	/// </summary>
	public static IEnumerator Initialize() {

		if (initialized) {
			yield break;
		}

		if (instance == null) {

			if (Application.platform == RuntimePlatform.XboxOne) {

				instance = MAUWorld.Instance.gameObject.AddComponent<MAUSavedGamesManager_XboxOne_Connected>();

			} else if (Application.platform == RuntimePlatform.PS4) {

				instance = MAUWorld.Instance.gameObject.AddComponent<MAUSavedGamesManager_PS4>();

			} else {

				instance = MAUWorld.Instance.gameObject.AddComponent<MAUSavedGamesManager>();

			}

		}

		// Must be set before LoadConfig and LoadSlots build file paths.
		persistentDataPath = Application.persistentDataPath;
		instance.LoadCheckpoints();
		MAUMessaging.AddListener(GameEvent.ProgressIncidentChanged, instance.OnIncidentChanged);


		yield return instance.StartCoroutine(instance.LoadConfig());

		if (Application.platform != RuntimePlatform.XboxOne) {
			yield return instance.StartCoroutine (instance.LoadSlots ());
		}

		// This loop is what writes snapshots to disk, and it runs for the component's lifetime.
		memorySlotWriterCoroutine = instance.StartCoroutine(instance.MemorySlotWriter());
		initialized = true;
	}

	protected virtual void OnDestroy () {
		
		// Once the writer coroutine is stopped, a snapshot still waiting in m_memorySlot is not
		// written.
		MAUMessaging.RemoveListener(GameEvent.ProgressIncidentChanged, OnIncidentChanged);

		if (memorySlotWriterCoroutine != null) {
			base.StopCoroutine (memorySlotWriterCoroutine);
			memorySlotWriterCoroutine = null;
		}
	}

	/// <summary>
	/// Reads script strings whose key contains "Savegame", other than the autosave tag, and
	/// registers the cleaned script code as an incident key. For example, key "B02 Savegame" with
	/// code " inc_7\n" registers "inc_7" for checkpoint "B02Savegame". A code already registered
	/// keeps its first checkpoint and logs an error; an empty code is logged and skipped.
	/// </summary>
	private void LoadCheckpoints()
	{
		if (MAUWorld.Instance != null)
		{
			foreach (var item in MAUWorld.Instance.Script.GeneralStringsDictionary) {

				// Spaces, newlines, carriage returns and tabs are stripped from both the key and
				// the code before they are compared or stored.
				string key = item.Value.Key.Replace(" ", string.Empty).Replace("\n", string.Empty).Replace("\r", string.Empty).Replace("\t", string.Empty);

				if ((key != autoSaveGameTag) && (key.Contains("Savegame")))
				{
					string value = item.Value.ScriptCode.Replace(" ", string.Empty).Replace("\n", string.Empty).Replace("\r", string.Empty).Replace("\t", string.Empty);

					if (value != string.Empty)
					{
						if (checkpoints.ContainsKey(value)) {

							UnityEngine.Debug.LogError("[MAUSavedGamesManager_LoadCheckpoints] El SaveGameCheckpoint '" + key + "' tiene la misma incidencia que '" + checkpoints[value].m_Key + "'!");

						} else {
							
							UnityEngine.Debug.Log("[MAUSavedGamesManager_LoadCheckpoints] " + key + " - " + value);
							checkpoints.Add(value, new MAUSaveCheckpoint(key, value));

						}

					}
					else {
						UnityEngine.Debug.Log("[MAUSavedGamesManager_LoadCheckpoints] El SaveGameCheckpoint '" + key + "' no tiene codigo de incidencia");
					}
				}

			}

		}
	}

	protected Dictionary<string, MAUIncidentObject> pendingIncidents = new Dictionary<string, MAUIncidentObject>();

	public Dictionary<string, MAUIncidentObject> PendingIncidents {
		get { return pendingIncidents; }
	}


	/// <summary>
	/// Expects param[0] to be the incident key and param[1] the save flag. An incident mapped to a
	/// checkpoint saves under that checkpoint's name. Any other incident saves with an empty name,
	/// which SaveGame ignores unless the flag asks for an autosave. A key containing "_InitBlock"
	/// marks the save as the start of a block. The method always returns false.
	/// </summary>
	private bool OnIncidentChanged(GameEvent gameEvent, object[] param)
	{
		if (param != null && param.Length > 0) {
			string incidentKey = (string)param [0];
			bool save = (bool)param [1];

			//Thread safe
			if (incidentKey == null) {
				return false;
			}

			if (checkpoints.ContainsKey (incidentKey)) {

				UnityEngine.Debug.Log ("[MAUSavedGamesManager] Salvando partida en checkpoint: '" + checkpoints [incidentKey].m_Key + "'. Inicio de bloque? " + (incidentKey.Contains ("_InitBlock") ? "SI" : "NO"));

				this.SaveGame (checkpoints [incidentKey].m_Key, save, incidentKey.Contains ("_InitBlock"));

			} else {

				this.SaveGame (string.Empty, save, incidentKey.Contains ("_InitBlock"));
			}

		} else {
			UnityEngine.Debug.LogError("[MAUSavedGamesManager] OnIncidentChanged requiere un parametro");
		}
		return false;
	}

	public virtual string[] GetCheckpointNames()
	{
		UnityEngine.Debug.Log ("[MAUSavedGamesManager] savedCheckpoints.Count=" + savedCheckpoints.Count);

		// Names come out in the dictionary's enumeration order.
		string[] checkpointNames = new string[savedCheckpoints.Count];
		int i = 0;
		foreach (string name in savedCheckpoints.Keys) {

			checkpointNames[i++] = name;
		}

		return checkpointNames;
	}

	/// <summary>
	/// Builds a fresh slot from live state: highest progress, the current screenshot, all saved
	/// checkpoints, the autosave, tutorial flags, user settings, checked achievement variables,
	/// activated hotspots and collected items. It dereferences currentSlot, so a slot must already
	/// be selected. User settings are created if missing and then refreshed with Prepare before
	/// they are stored.
	/// </summary>
	protected MAUSaveGameSlot GenerateCurrentStateSlot()
	{

		MAUSaveGameSlot slot = new MAUSaveGameSlot();

		slot.SaveGameVersion = m_strSaveVersion;

		slot.GameProgress = MAUProgress.Instance.HighestProgress;

		// Also records the screenshot in m_autoSaveScreenshot.
		m_autoSaveScreenshot = m_currentScreenshot;

		slot.autoSaveGameScreenshot = m_autoSaveScreenshot;

		slot.SetCheckpoints(savedCheckpoints);

		slot.SetAutoSave(autoSaveGame);

		slot.SetTutorialFlags (MAUTutorial.Instance.flags);

		if (currentSlot.UserSettings == null)
		{
			currentSlot.UserSettings = new MAUUserSettings();
		}
		currentSlot.UserSettings.Prepare();
		slot.SetUserSettings(currentSlot.UserSettings);

		slot.m_achievementsVariablesList = MAUAchievementsManager.SanityCheckVariables(currentSlot.m_achievementsVariablesList);

		slot.m_achievementsActivatedHotspots = MAUAchievementsManager.GetAchievementActivatedHotspots ();

		//save items collected
		for(int i = 0; i < currentSlot.m_itemsCollected.Count; i++){
			slot.m_itemsCollected.Add(currentSlot.m_itemsCollected[i]);
		}

		return slot;
	}

	/// <summary>
	/// Creates a default config, runs the achievement sanity check, and writes the config to disk
	/// at once.
	/// </summary>
	protected void GenerateConfig()
	{

		UnityEngine.Debug.Log ("[MAUSavedGamesManager] Creando config... ");

		m_config = new MAUSaveConfig ();
		m_config.CheckSanityAchievements();
		SaveConfig ();
	}

	/// <summary>
	/// Runs on the worker thread started by DumpToDisk. It stores one generated slot in savedSlots
	/// for the selected slot. It then hands a second, separately generated slot to the writer under
	/// the mutex. Clearing m_busy is the signal that DumpToDisk waits for.
	/// </summary>
	private void SaveToMemory()
	{
		m_busy = true;

		savedSlots [s_iLoadSlot] = this.GenerateCurrentStateSlot ();

		// The slot number is read before the lock is taken, so the writer targets the slot
		// selected at snapshot time.
		int slotIndex = s_iLoadSlot;
		MAUSaveGameSlot slot = this.GenerateCurrentStateSlot ();
		m_mutex.WaitOne ();
		m_memorySlot = slot;
		m_memorySlotIndex = slotIndex;
		m_mutex.ReleaseMutex ();

		m_busy = false;
	}

	/// <summary>
	/// Runs on the write thread. It creates or overwrites the file for m_writingSlotIndex, writes
	/// the config, and sends SavedGame. A null slot is logged and nothing is written. Exceptions
	/// are not caught here, so they reach the lambda in MemorySlotWriter, which logs them.
	/// </summary>
	protected virtual void SaveToDisk(MAUSaveGameSlot memorySlot)
	{
		if (memorySlot == null) {
			UnityEngine.Debug.LogError ("[MAUSavedGamesManager][SaveToDisk] Error, el memory slot es nulo");
			m_writingToDisk = false;
			return;
		}

		if (!binaryMode) {
			XmlSerializer serializer = new XmlSerializer (typeof(MAUSaveGameSlot));
			using (TextWriter writer = new StreamWriter(GetSaveFilePath (m_writingSlotIndex))) {
				serializer.Serialize (writer, memorySlot);
			}
		} else {

			using (FileStream fs = File.Create (GetSaveFilePath (m_writingSlotIndex)))
			{
				BinaryFormatter formatter = new BinaryFormatter ();
				formatter.Serialize (fs, memorySlot);
			}
		}

		// Every slot write is followed by a config write, and SavedGame is sent only after both.
		Instance.SaveConfig ();

		MAUMessaging.Send(GameEvent.SavedGame);

		this.m_writingToDisk = false;
	}


	/// <summary>
	/// Does nothing while no config exists. Otherwise it runs the achievement check and overwrites
	/// the config file in the current format.
	/// </summary>
	public virtual void SaveConfig()
	{
		if (m_config != null)
		{
			m_config.CheckSanityAchievements();
			if (binaryMode) {
				using (FileStream fs = File.Create (GetConfigFilePath ()))
				{
					BinaryFormatter formatter = new BinaryFormatter ();
					formatter.Serialize (fs, m_config);
				}
			} else {
				XmlSerializer serializer = new XmlSerializer (typeof(MAUSaveConfig));
				using (TextWriter writer = new StreamWriter (GetConfigFilePath ())) {
					serializer.Serialize (writer, m_config);
				}
			}
		}
	}


	/// <summary>
	/// Acts only when a checkpoint with this fixed name exists. It is refused, with a log, while
	/// another save is running. Otherwise it makes that checkpoint the autosave and snapshots the
	/// slot.
	/// </summary>
	public void SetAutoSaveEndGame()
	{
		if (savedCheckpoints.ContainsKey("A90_Savegame_1") == true)
		{
			if (m_bSavingGame == true)
			{
				UnityEngine.Debug.LogError("[MAUSavedGamesManager] Hay un hilo de salvado en curso, no se puede guardar en estos momentos :(");
				return;
			}
			
			this.StartCoroutine(SetAutoSaveEndGame_Coroutine());

		}
	}

	private IEnumerator SetAutoSaveEndGame_Coroutine()
	{
		m_bSavingGame = true;

		autoSaveGame = savedCheckpoints ["A90_Savegame_1"];

		yield return StartCoroutine(DumpToDisk ());

		m_thread = null;

		m_bSavingGame = false;

		UnityEngine.Debug.LogWarning("[MAUSavedGamesManager] Fin del juego. Dejando autoguardado al principio :)");
	}

	public void AutoSaveSceneChanged() {
		//Si no hay una escena cargada anteriormente, no salvamos porque esta escena nunca se va a cargar!
		if (MAUWorld.Instance.PreviousLoadedScene != string.Empty) {
			this.AutoSave();
		}
	}

	public void AutoSave()
	{
		/*do not used anymore*/
	}



	/// <summary>
	/// Returns without saving when there is neither a checkpoint name nor an autosave request, or
	/// when a save is already running. Unity runs the coroutine body up to its first yield inside
	/// StartCoroutine, so m_bSavingGame is already set when this returns.
	/// </summary>
	public virtual void SaveGame(string checkpointName, bool autoSave, bool isInitOfBlock = false)
	{
		if (checkpointName == string.Empty && !autoSave) {
			return;
		}

		if (m_bSavingGame == true)
		{
			UnityEngine.Debug.LogError("[MAUSavedGamesManager] Hay un hilo de salvado en curso, no se puede guardar en estos momentos :(");
			return;
		}

		this.StartCoroutine(SaveCoroutine(checkpointName, autoSave, isInitOfBlock));
	}

	/// <summary>
	/// Prepares the save on a thread, with a timeout. It then stores the save in memory and
	/// snapshots the slot. With autoSave true and checkpoint "C1", the autosave is replaced and
	/// "C1" gets its own copy. With autoSave false and "C1", only checkpoint "C1" is stored.
	/// </summary>
	protected virtual IEnumerator SaveCoroutine (string checkpointName, bool autoSave, bool isInitOfBlock)
	{
		MAUTimer.Begin ("SaveGame_ToMemory");

		m_bSavingGame = true;

		MAUMessaging.Send(GameEvent.SavingGame);

		// Whenever autoSave is set, the save is named with the autosave tag, even if a checkpoint
		// name was given.
		MAUSaveGame saveGame = new MAUSaveGame (autoSave?autoSaveGameTag:checkpointName, isInitOfBlock);

		float timer = .0f;

		m_preparing = true;
		m_thread = new Thread(saveGame.Prepare);
		m_thread.Start();
		// Checked once per frame; the timer sums frame deltas, so the abort comes on the first
		// frame after more than THREAD_TIMEOUT seconds.
		while(!saveGame.prepareCompleted)
		{
			yield return null;
			timer += Time.deltaTime;
			if(timer > THREAD_TIMEOUT)
			{
				AbortSaveThreads("TIMEOUT: Abortando salvado al hacer Prepare");
				yield break;
			}
		}
		m_preparing = false;
		m_thread = null;



		//Guardamos en memoria!
		if (autoSave) {
			autoSaveGame = saveGame;

			if (checkpointName != string.Empty) {
				//Si tambien es un checkpoint, hacemos una copia del save y guardamos un checkpoint!
				MAUSaveGame checkpointSave = new MAUSaveGame(checkpointName, isInitOfBlock);
				// The checkpoint save is a new object filled from the prepared autosave through
				// QuickPrepare.
				checkpointSave.QuickPrepare(saveGame);

				savedCheckpoints [checkpointName] = checkpointSave;
			}

		} else if (checkpointName != string.Empty) {
			savedCheckpoints [checkpointName] = saveGame;
		}

		// DumpToDisk only queues a snapshot; the file is written later by MemorySlotWriter, so
		// m_bSavingGame clears before the data reaches disk.
		yield return StartCoroutine(DumpToDisk ());

		m_thread = null;

		m_bSavingGame = false;

		UnityEngine.Debug.Log("[MAUSavedGamesManager] Game on memory! [Checkpoint: " + (checkpointName != string.Empty?checkpointName:"NO") + "] [AutoSaved: " + (autoSave?"YES":"NO") + "]");

		MAUTimer.End ("SaveGame_ToMemory");
	}

	public virtual void SaveUserSettings()
	{
		if (m_bSavingGame == true)
		{
			UnityEngine.Debug.LogError("[MAUSavedGamesManager] Hay un hilo de salvado en curso, no se puede guardar en estos momentos :(");
			return;
		}

		// Set here, before the coroutine starts, so a second call in the same frame is refused.
		m_bSavingGame = true;

		this.StartCoroutine(SaveUserSettingsCoroutine());
	}

	/// <summary>
	/// Refreshes the current slot's user settings with Prepare and then snapshots the whole slot;
	/// no new save game is created.
	/// </summary>
	protected virtual IEnumerator SaveUserSettingsCoroutine()
	{
		MAUTimer.Begin ("SaveUserSettings_ToMemory");

		MAUMessaging.Send(GameEvent.SavingGame);

		if (currentSlot.UserSettings == null)
		{
			currentSlot.UserSettings = new MAUUserSettings();
		}

		currentSlot.UserSettings.Prepare();

		yield return StartCoroutine(DumpToDisk ());

		m_thread = null;

		m_bSavingGame = false;

		UnityEngine.Debug.Log("[MAUSavedGamesManager] User Settings Saved");

		MAUTimer.End ("SaveUserSettings_ToMemory");
	}

	/// <summary>
	/// Starts SaveToMemory on a thread and waits frame by frame until it clears m_busy, aborting
	/// after THREAD_TIMEOUT. When this finishes, the snapshot is queued for writing, not yet
	/// written.
	/// </summary>
	private IEnumerator DumpToDisk()
	{
		float timer = .0f;

		m_busy = true;
		m_thread = new Thread(SaveToMemory);
		m_thread.Start();
		while(m_busy)
		{
			yield return null;
			timer += Time.deltaTime;
			if(timer > THREAD_TIMEOUT)
			{
				AbortSaveThreads("TIMEOUT: Abortando salvado al hacer SaveToMemory");
				yield break;
			}
		}
	}

	/// <summary>
	/// Each pass takes the pending snapshot under the mutex, writes it on a separate thread, waits
	/// frame by frame until the write ends, and then pauses for one second. Snapshots made while a
	/// write or a pause is under way collapse into the latest one.
	/// </summary>
	protected IEnumerator MemorySlotWriter()
	{
		MAUSaveGameSlot tempMemorySlot = null;

		while (true) {
			m_mutex.WaitOne ();
			if (m_memorySlot != null) {
				tempMemorySlot = m_memorySlot;
				m_writingSlotIndex = m_memorySlotIndex;
				m_memorySlot = null;
			}
			m_mutex.ReleaseMutex ();

			if (tempMemorySlot != null) {

				MAUTimer.Begin ("SaveGame_ToDisk");

				m_writingToDisk = true;

				bool connectionFailed = false;
				if (!connectionFailed) {
					// The finally block clears m_writingToDisk even when the write throws, so the
					// wait below ends after a failed write as well.
					m_threadWriting = new Thread (() => {
						try {
							SaveToDisk (tempMemorySlot);
						} catch (Exception e) {
							UnityEngine.Debug.LogError ("[MAUSavedGamesManager][SaveToDisk] Write Error: " + e);
						} finally {
							m_writingToDisk = false;
						}
					});
					m_threadWriting.Start ();

					while (m_writingToDisk) {
						yield return null;
					}
				} else {
					m_writingToDisk = false;
				}

				// Cleared only after the write thread has finished with it.
				tempMemorySlot = null;

				MAUTimer.End ("SaveGame_ToDisk");
			}

			yield return new WaitForSeconds (1);
		}


	}

	/// <summary>
	/// Aborts only m_thread, which is the prepare or snapshot thread; the disk write thread is left
	/// alone. It clears the busy and saving flags so that new saves are accepted. A snapshot
	/// already handed to m_memorySlot is still written.
	/// </summary>
	protected virtual void AbortSaveThreads(string msg)
	{
		UnityEngine.Debug.LogWarning("[MAUSavedGamesManager][AbortSaveThreads] " + msg);
		if(m_thread != null) {
			m_thread.Abort();
			m_thread = null;
		}
		m_busy = false;
		m_bSavingGame = false;
	}

	/// <summary>
	/// Waits delay seconds, captures the veil's screenshot, keeps it as PNG bytes and destroys the
	/// texture; the next generated slot picks up these bytes.
	/// </summary>
	public virtual IEnumerator Capture(float delay = 1.0f)
	{
		yield return new WaitForSeconds(delay);
		Texture2D screenShot = MAUWorld.Instance.Veil.TakeScreenshotToTexture2D();
		m_currentScreenshot = screenShot.EncodeToPNG();
		UnityEngine.Object.Destroy(screenShot);
	}

	public virtual bool HasAutoSave()
	{
		return autoSaveGame != null;
	}

	public virtual void LoadAutoSaveGame()
	{
		this.LoadGame(autoSaveGameTag);
	}

	protected MAUSaveGame gameToLoad = null;

	/// <summary>
	/// Resolves the name to the autosave or to a checkpoint of the selected slot; an unknown name
	/// is logged and gameToLoad stays null. It then locks the UI buttons and input and opens the
	/// loading scene. The restore itself starts from OnLevelWasLoaded.
	/// </summary>
	public virtual void LoadGame(string saveName)
	{
		gameToLoad = null;
		if (saveName == autoSaveGameTag) {
			if (autoSaveGame != null) {
				gameToLoad = autoSaveGame;
			}
		} else {
			if (savedCheckpoints.ContainsKey (saveName)) {
				gameToLoad = savedCheckpoints [saveName];
			}
		}

		if (gameToLoad == null)
		{
			UnityEngine.Debug.LogError("[MAUSavedGamesManager] La partida que se intenta cargar no existe :(");
			return;
		}

		MAUMessaging.Send(GameEvent.LoadingGame);

		MAUTutorial.Instance.StopTutorial();

		MAUTimer.Begin ("LoadGame");
		m_bLoading = true;

		if (MAUWorld.Instance != null)
		{
			MAUMessaging.Send(GameEvent.ShowUIButtons, false);
			MAUWorld.Instance.UIController.UIButtonsLocked = true;
			MAUSL.LockInputAndHideCursor();
		}

		StartCoroutine(OpenLoadingScene());

	}

	/// <summary>
	/// Hides any open storyboard and starts a 0.3-second fade-out. It waits 0.5 seconds, longer
	/// than the fade, before it opens the loading scene.
	/// </summary>
	protected virtual IEnumerator OpenLoadingScene()
	{
		if (MAUWorld.Instance.UIController.IsStoryBoardOpened)
		{
			MAUWorld.Instance.UIController.StoryBoard.Hide(true);
		}

		MAUWorld.Instance.Veil.FadeOut(0.3f, 0.0f);

		yield return new WaitForSeconds(0.5f);

		MAUWorld.Instance.OpenScene("Loading|0", true);
	}

	/// <summary>
	/// Unity scene-load message. It starts LoadGameCoroutine only in the "Loading" scene, and only
	/// when the game is not heading to the main menu and MAUMain is not enabled. It relies on
	/// gameToLoad having been set by LoadGame.
	/// </summary>
	protected virtual void OnLevelWasLoaded(int _iLevel)
	{
		if (!MAUWorld.Instance.UIController.MenuWindowManager.GoingToMainMenu)
		{
			if (SceneManager.GetActiveScene().name.Equals("Loading"))
			{
				if (!MAUMain.isEnabled)
				{
					this.StartCoroutine(LoadGameCoroutine());
				}
			}
		}
	}

	/// <summary>
	/// Resets the world, progress, inventory, hotspots, incidents and pending incidents. It replays
	/// the saved progress incidents and registers clones of the saved incidents, yielding in
	/// batches. It subscribes OnSceneSettingsApplied and then opens the saved level.
	/// </summary>
	protected virtual IEnumerator LoadGameCoroutine()
	{
		UnityEngine.Debug.Log("[MAUSavedGamesManager] Loading saved game: " + gameToLoad.SaveName);

		MAUWorld.Instance.ResetAll();

		MAUProgress.Instance.CurrentProgress = gameToLoad.CurrentProgress;

		MAUInventoryManager.Instance.Clear();

		MAUHotspotManager.Instance.ResetAll();

		MAUWorld.Instance.RemoveAllIncidents();

		pendingIncidents.Clear();

		MAUWorld.Instance.CurrentPlayerControl = gameToLoad.CurrentPlayer;

		UnityEngine.Debug.Log("[MAUSavedGamesManager] Number of progress incidents: " + gameToLoad.ProgressIncidents.Length);
		yield return StartCoroutine(MAUProgress.Instance.ResetAllProgressIncidents());
		// Yields first after 20 updates and then every 10; with 45 progress incidents it yields
		// after the 20th, 30th and 40th.
		int counter = 20; //optimizacion
		for (int i = 0; i < gameToLoad.ProgressIncidents.Length; i++)
		{
			MAUProgress.Instance.UpdateIncidentValue(gameToLoad.ProgressIncidents[i].m_Key, gameToLoad.ProgressIncidents[i].m_Reached);
			counter--;
			if (counter <= 0)
			{
				counter = 10;
				yield return null;
			}
		}


		UnityEngine.Debug.Log("[MAUSavedGamesManager] Number of incidents: " + gameToLoad.Incidents.Length);
		// Here each batch is 20; with 45 incidents it yields after the 20th and 40th.
		counter = 20; //optimizacion
		for (int i = 0; i < gameToLoad.Incidents.Length; i++)
		{
			// Each incident is registered as a Clone, not as the stored object itself.
			MAUWorld.Instance.RegisterIncident(gameToLoad.Incidents[i].Clone());
			counter--;
			if (counter <= 0)
			{
				counter = 20;
				yield return null;
			}
		}

		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
		MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = false;
		MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;

		UnityEngine.Debug.Log("[MAUSavedGamesManager] Loaded succesfully!");

		MAUMessaging.Send(GameEvent.LoadedGame);


		MAUMessaging.AddListener(GameEvent.SceneSettingsApplied, OnSceneSettingsApplied, true);

		MAUWorld.Instance.Veil.FadeOut(0, 0);

		yield return null;

		// Appends "|" and the entry point unless it is -1: level "L1" with entry point 2 opens
		// "L1|2", and with -1 it opens "L1".
		MAUWorld.Instance.OpenScene(gameToLoad.CurrentLevel + (gameToLoad.EntryPoint != -1?"|" + gameToLoad.EntryPoint:string.Empty));
	}


	/// <summary>
	/// Runs once the saved level's scene settings exist. It restores player control, both players'
	/// positions and rotations, and the inventory used-with counts. It then unlocks the UI and
	/// input, restarts the tutorial, and clears gameToLoad and the loading flag. It returns false.
	/// </summary>
	protected virtual bool OnSceneSettingsApplied(GameEvent gameEvent, object[] param)
	{
		MAUWorld.Instance.ChangePlayerControl(gameToLoad.CurrentPlayer);

		// Both arrays are needed; index 0 positions PlayerOne and index 1 positions PlayerTwo.
		if (gameToLoad.PlayerPosition != null && gameToLoad.PlayerRotation != null)
		{
			if (MAUSceneSettings.Instance.PlayerOne != null)
			{
				// Movement is locked and the agent disabled while the transform is written, and
				// both are restored in reverse order afterwards.
				MAUSceneSettings.Instance.PlayerOne.LockMovement(true);
				if (MAUSceneSettings.Instance.PlayerOne.agent != null)
				{
					MAUSceneSettings.Instance.PlayerOne.agent.enabled = false;
				}

				MAUSceneSettings.Instance.PlayerOne.transform.position = gameToLoad.PlayerPosition[0].V3;
				MAUSceneSettings.Instance.PlayerOne.transform.rotation = gameToLoad.PlayerRotation[0].Q;

				if (MAUSceneSettings.Instance.PlayerOne.agent != null)
				{
					MAUSceneSettings.Instance.PlayerOne.agent.enabled = true;
				}
				MAUSceneSettings.Instance.PlayerOne.LockMovement(false);

				// An enabled rescaler is told to update the scale for the new position.
				MAURescaler rescaler_1 = MAUSceneSettings.Instance.PlayerOne.GetComponent<MAURescaler>();
				if (rescaler_1 != null && rescaler_1.enabled == true) {
					rescaler_1.ForceUpdateScale ();
				}
			}

			if (MAUSceneSettings.Instance.PlayerTwo != null)
			{
				MAUSceneSettings.Instance.PlayerTwo.LockMovement(true);
				if (MAUSceneSettings.Instance.PlayerTwo.agent != null)
				{
					MAUSceneSettings.Instance.PlayerTwo.agent.enabled = false;
				}

				MAUSceneSettings.Instance.PlayerTwo.transform.position = gameToLoad.PlayerPosition[1].V3;
				MAUSceneSettings.Instance.PlayerTwo.transform.rotation = gameToLoad.PlayerRotation[1].Q;

				if (MAUSceneSettings.Instance.PlayerTwo.agent != null)
				{
					MAUSceneSettings.Instance.PlayerTwo.agent.enabled = true;
				}
				MAUSceneSettings.Instance.PlayerTwo.LockMovement(false);

				MAURescaler rescaler_2 = MAUSceneSettings.Instance.PlayerTwo.GetComponent<MAURescaler> ();
				if (rescaler_2 != null && rescaler_2.enabled == true) {
					rescaler_2.ForceUpdateScale ();
				}
			}
		}

		MAUInventory inventory = null;
		MAUInventoryItem item = null;

		if (gameToLoad.Inventories != null)
		{
			for (int i = 0; i < gameToLoad.Inventories.Length; i++)
			{
				// A missing inventory or item is logged and skipped. Only the used-with counts are
				// restored here, not which items an inventory holds.
				inventory = MAUInventoryManager.Instance.inventories[gameToLoad.Inventories[i].inventoryID];

				if (inventory == null)
				{
					UnityEngine.Debug.LogError("[MAUSavedGamesManager][OnSceneSettingsApplied] No existe el inventario con ID=" + gameToLoad.Inventories[i].inventoryID);
					continue;
				}

				for (int j = 0; j < gameToLoad.Inventories[i].items.Length; j++)
				{
					item = inventory.GetItem(gameToLoad.Inventories[i].items[j].itemName);

					if (item == null)
					{
						UnityEngine.Debug.LogError("[MAUSavedGamesManager][OnSceneSettingsApplied] No existe el el item " + gameToLoad.Inventories[i].items[j].itemName + " en el inventario con ID=" + gameToLoad.Inventories[i].inventoryID);
						continue;
					}

					foreach (MAUSaveInventoryItemTimesUsedWith used in gameToLoad.Inventories[i].items[j].timesUsedWith)
					{
						// Assignment overwrites any existing count for that other item.
						item.UsedWithDictionary[used.otherItemName] = used.usedTimes;
					}

				}

			}
		}

		StartCoroutine(FadeInIfNecesary());

		MAUWorld.Instance.UIController.UIButtonsLocked = false;
		MAUMessaging.Send(GameEvent.ShowUIButtons, true);

		MAUInventoryManager.Instance.Lock = false;

		MAUSL.UnlockInputAndShowCursor();

		MAUTutorial.Instance.StartTutorial();

		gameToLoad = null;

		m_bLoading = false;

		MAUTimer.End ("LoadGame");

		return false;
	}

	/// <summary>
	/// Waits two frames and then fades in over 2 seconds, but only if the veil is still hidden.
	/// </summary>
	private IEnumerator FadeInIfNecesary()
	{
		yield return null;
		yield return null;

		if (MAUWorld.Instance.Veil.State == UIElementState.Hidden) {
			MAUWorld.Instance.Veil.FadeIn (2.0f);
		}
	}

	/// <summary>
	/// Deletes only the file; the slot's entry in savedSlots stays in memory.
	/// </summary>
	public virtual void DeleteSlot(int slot)
	{
		UnityEngine.Debug.Log("[MAUSavedGamesManager] deleting: " + GetSaveFilePath(slot));
		if (this.FileExists(GetSaveFilePath(slot)))
		{
			File.Delete(GetSaveFilePath(slot));
		}
	}


	/// <summary>
	/// Clears savedSlots and reads every existing slot file from 1 to MAX_SLOTS. A file that fails
	/// to deserialize leaves no entry and sets m_corruptedSlot. Outside the "KickStart" scene, it
	/// then subscribes so that the selected slot is applied once the world initializes.
	/// </summary>
	public virtual IEnumerator LoadSlots()
	{
		m_slotsLoaded = false;

		m_busy = true;

		savedSlots.Clear ();

		for (int i = 0; i < MAX_SLOTS; i++)
		{
			if (this.FileExists(this.GetSaveFilePath(i + 1)))
			{
				string tempPath = (!binaryMode?"file:///":string.Empty) + this.GetSaveFilePath(i + 1);

				UnityEngine.Debug.Log("[MAUSavedGamesManager] loading: " + tempPath);

				if (binaryMode) {

					using (var fs = new FileStream (tempPath, FileMode.Open)) {
						try {
							// The binder limits which types the file may name; a rejected type
							// throws inside the try and is logged as a load error.
							BinaryFormatter formatter = new BinaryFormatter { Binder = new SaveTypesBinder () };
							MAUSaveGameSlot slot = (MAUSaveGameSlot)formatter.Deserialize (fs);

							savedSlots.Add (i + 1, slot);

							UnityEngine.Debug.Log ("[MAUSavedGamesManager] File Loaded: " + tempPath);
						} catch (Exception e) {
							m_corruptedSlot = i + 1;
							UnityEngine.Debug.LogError ("[MAUSavedGamesManager] Load Error: " + e);
						}
					}

				} else {

					using (WWW a = new WWW (tempPath)) {

						yield return a;

						if (a.text != null) {
							XmlSerializer serializer = new XmlSerializer (typeof(MAUSaveGameSlot));

							try {
								using (TextReader reader = new StringReader (a.text)) {
									MAUSaveGameSlot slot = (MAUSaveGameSlot)serializer.Deserialize (reader);

									savedSlots.Add (i + 1, slot);

									UnityEngine.Debug.Log ("[MAUSavedGamesManager] File Loaded: " + a.url);

								}
							} catch (Exception e) {
								m_corruptedSlot = i + 1;
								UnityEngine.Debug.LogError ("[MAUSavedGamesManager] Load Error: " + e);
							}
						}

					}

				}
			}
		}

		m_slotsLoaded = true;

		UnityEngine.Debug.Log("[MAUSavedGamesManager] slots loaded: " + savedSlots.Count);

		if (SceneManager.GetActiveScene().name != "KickStart")
		{
			MAUMessaging.AddListener(GameEvent.MAUWorldInitialized, OnMAUWorldInitialized);
		}

		m_busy = false;
	}

	/// <summary>
	/// Reapplies the selected slot once the world is initialized, and returns false.
	/// </summary>
	private bool OnMAUWorldInitialized(GameEvent gameEvent, object[] param)
	{
		SelectSaveSlot(SelectedSlot);
		return false;
	}

	/// <summary>
	/// Reads the config file if it exists and otherwise generates and writes a default one. A
	/// binary load that throws is logged and leaves m_config as it was; a null config is later
	/// built by the config property.
	/// </summary>
	public virtual IEnumerator LoadConfig()
	{
		m_busy = true;

		if (FileExists (GetConfigFilePath ())) {
			string configPath = (!binaryMode?"file:///":string.Empty) + GetConfigFilePath ();

			UnityEngine.Debug.Log("[MAUSavedGamesManager] loading config file: " + configPath);

			if (binaryMode) {
				using (var fs = new FileStream (configPath, FileMode.Open)) {
					try {
						BinaryFormatter formatter = new BinaryFormatter { Binder = new SaveTypesBinder () };
						m_config = (MAUSaveConfig)formatter.Deserialize (fs);

						m_config.CheckSanityAchievements();

						UnityEngine.Debug.Log ("[MAUSavedGamesManager] Config Loaded: " + configPath);
					} catch (Exception e) {
						UnityEngine.Debug.LogError ("[MAUSavedGamesManager] Load Error saveConfig: " + e);
					}
				}
			} else {
				using (WWW a = new WWW (configPath)) {
					yield return a;

					if (a.text != null) {
						XmlSerializer serializer = new XmlSerializer (typeof(MAUSaveConfig));

						using (TextReader reader = new StringReader (a.text)) {
							m_config = (MAUSaveConfig)serializer.Deserialize (reader);

							m_config.CheckSanityAchievements ();

							UnityEngine.Debug.Log ("[MAUSavedGamesManager] Config Loaded: " + a.url);

						}
					}
				}
			}
		} else {
			GenerateConfig ();
		}

		m_busy = false;
	}

	/// <summary>
	/// Clears the checkpoint cache and switches to the slot. An existing slot restores its
	/// settings, highest progress, checkpoints, tutorial flags and achievement hotspots. A missing
	/// slot gets a new empty entry, with progress reset to 0 and fresh tutorial flags.
	/// </summary>
	public virtual void SelectSaveSlot (int _iSlot)
	{
		UnityEngine.Debug.Log("[MAUSavedGamesManager] Selected game slot: " + _iSlot);

		ClearCache ();

		s_iLoadSlot = _iSlot;

		if (currentSlot != null) {
			if (currentSlot.UserSettings != null) {
				currentSlot.UserSettings.Restore ();
			}

			MAUProgress.Instance.HighestProgress = currentSlot.GameProgress;

			for (int i = 0; i < currentSlot.SavedCheckpoints.Length; i++) {
				// Add throws if the slot holds two checkpoints with the same name.
				savedCheckpoints.Add (currentSlot.SavedCheckpoints [i].SaveName, currentSlot.SavedCheckpoints [i]);
			}

			if (currentSlot.tutorialFlags != null) {
				MAUTutorial.Instance.flags = currentSlot.tutorialFlags;
			}

			if (currentSlot.m_achievementsActivatedHotspots != null) {
				MAUAchievementsManager.LoadAchievementActivatedHotspots (currentSlot.m_achievementsActivatedHotspots);
			}
		} else {
			savedSlots [s_iLoadSlot] = new MAUSaveGameSlot ();
			savedSlots [s_iLoadSlot].UserSettings = new MAUUserSettings ();
			savedSlots [s_iLoadSlot].m_itemsCollected = new List<string> ();
			MAUProgress.Instance.HighestProgress = 0;
			MAUProgress.Instance.CurrentProgress = 0;
			savedCheckpoints = new Dictionary<string, MAUSaveGame> ();
			MAUTutorial.Instance.flags = new MAUTutorial.TutorialFlags ();
		}
	}

	protected virtual void ClearCache () {
		savedCheckpoints.Clear ();
	}

	public virtual string GetSaveFilePath(int _iSlot)
	{
		// For example, slot 2 in binary mode gives persistentDataPath + "/" + SAVE_GAME_NAME +
		// "2.yo".
		return persistentDataPath + "/" + SAVE_GAME_NAME + _iSlot + (!binaryMode?".xml":".yo");
	}

	public virtual string GetConfigFilePath()
	{
		return persistentDataPath + "/" + CONFIG_FILE_NAME + (!binaryMode?".xml":".yo");
	}

	protected bool FileExists(string path)
	{
		return File.Exists(path);
	}

	public bool ExistsPendingIncident(string incidentKey) {
		return pendingIncidents.ContainsKey (incidentKey);
	}

	/// <summary>
	/// Throws KeyNotFoundException for a key that is not pending; check with ExistsPendingIncident
	/// first.
	/// </summary>
	public MAUIncidentObject GetPendingIncident(string incidentKey) {
		return pendingIncidents [incidentKey];
	}

	/// <summary>
	/// An existing key is overwritten, with a warning logged first.
	/// </summary>
	public void AddPendingIncident(string incidentKey, MAUIncidentObject incident) {
		UnityEngine.Debug.Log("[MAUSavedGamesManager][AddPendingIncident] Agregando incidencia " + incident.IncidentType + " pendiente: " + incidentKey);
		if (pendingIncidents.ContainsKey (incidentKey)) {
			UnityEngine.Debug.LogWarning("[MAUSavedGamesManager][AddPendingIncident] CUIDADO: Se esta sobreescribiendo una incidencia pendiente (esto puede provocar cambios al cargar): " + incidentKey);
		}
		pendingIncidents[incidentKey] = incident;
	}

	/// <summary>
	/// A key that is not pending is ignored after logging.
	/// </summary>
	public void RemovePendingIncident(string incidentKey) {
		UnityEngine.Debug.Log("[MAUSavedGamesManager][RemovePendingIncidents] Eliminando incidencia pendiente: " + incidentKey);
		if (pendingIncidents.ContainsKey (incidentKey)) {
			pendingIncidents.Remove (incidentKey);
		}
	}

	public void RemoveAllPendingIncidents () {
		pendingIncidents.Clear ();
	}

	/// <summary>
	/// Runs only in debug builds or on Android. It deserializes a bundled resource into slot 4,
	/// replacing that slot in memory; any failure, including a missing resource, is logged.
	/// </summary>
	public void HACK_WriteStoryBoardDebug()
	{
		if (UnityEngine.Debug.isDebugBuild == true || Application.platform == RuntimePlatform.Android)
		{
			try
			{
				TextAsset debugAsset = Resources.Load("YesterdayOriginsSaveDebugFull") as TextAsset;

				using (MemoryStream memStream = new MemoryStream(debugAsset.bytes))
				{
					BinaryFormatter binForm = new BinaryFormatter();
					savedSlots[4] = (MAUSaveGameSlot)binForm.Deserialize(memStream);
					UnityEngine.Debug.LogError("[MAUSavedGamesManager] Hack Loaded");
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError("[MAUSavedGamesManager] Load Error: " + e);
			}
		}
	}

	/// <summary>
	/// Letters without a case, including 'L', return null.
	/// </summary>
	private string GetInitSceneName(char blockLetter)
	{
		switch (blockLetter)
		{
			case 'A':
				return "A01_Cell";
			case 'B':
				return "B01_Paris";
			case 'C':
				return "C02_Taller";
			case 'D':
				return "D01_MainEntrance";
			case 'E':
				return "E02_Toribio";
			case 'F':
				return "F01_Goodbye";
			case 'G':
				return "G01_Plane";
			case 'H':
				return "H01_SellingNiou";
			case 'I':
				return "I05_NYhotel";
			case 'J':
				return "J06_CaytirsRoom";
			case 'K':
				return "K01_Houseboat";
			case 'M':
				return "M02_Intro";
			case 'N':
				return "N06_Cell_Chandelier";
			default:
				return null;
		}
	}

	/// <summary>
	/// Builds a save that starts levelName with player 1 and zero progress, with empty incident and
	/// inventory arrays. Its positions are null, so OnSceneSettingsApplied skips player placement.
	/// </summary>
	private MAUSaveGame GenerateHackInitBlockSaveGame(string saveName, string levelName)
	{
		MAUSaveGame m_StartBlockSave = new MAUSaveGame();

		m_StartBlockSave.SaveName = saveName;
		m_StartBlockSave.CurrentLevel = levelName;
		m_StartBlockSave.CurrentPlayer = 1;
		m_StartBlockSave.CurrentProgress = 0;
		m_StartBlockSave.PlayerPosition = null;
		m_StartBlockSave.PlayerRotation = null;
		m_StartBlockSave.Incidents = new MAUIncidentObject[0];
		m_StartBlockSave.ProgressIncidents = new MAUProgressScriptableIncidents.MAUProgressIncident[0];
		m_StartBlockSave.Inventories = new MAUSaveInventory[0];

		return m_StartBlockSave;
	}

	// The save files are the user's: only the types a save is made of are read from them (the game's own, and arrays and lists of them and of plain values).
	private class SaveTypesBinder : SerializationBinder
	{
		/// <summary>
		/// Passing true to Type.GetType makes an unknown type name throw. A known type that
		/// IsSaveType rejects throws SerializationException, which the load methods catch and log.
		/// </summary>
		public override Type BindToType (string assemblyName, string typeName)
		{
			Type type = Type.GetType (typeName + ", " + assemblyName, true);
			if (!IsSaveType (type))
				throw new SerializationException ("[MAUSavedGamesManager] A save holds no " + typeName);
			return type;
		}

		/// <summary>
		/// Unwraps arrays and List&lt;T&gt; recursively: List&lt;string&gt;[] reduces to string and
		/// is accepted, and int[] is accepted. Dictionary&lt;string, int&gt; is rejected, because
		/// it is not a List and comes from another assembly.
		/// </summary>
		private static bool IsSaveType (Type type)
		{
			if (type.IsArray)
				return IsSaveType (type.GetElementType ());
			if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof(List<>))
				return IsSaveType (type.GetGenericArguments () [0]);
			return type.IsPrimitive || type == typeof(string) || type.Assembly == typeof(MAUSaveGameSlot).Assembly;
		}
	}
}
