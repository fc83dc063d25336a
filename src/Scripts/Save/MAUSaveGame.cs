/*
 * Captures one saved game in two stages. The constructor records the scene name, the entry point
 * and both players' transforms. Prepare, or QuickPrepare from an earlier save, then fills in
 * progress, the active player, the incidents and the inventories, and sets prepareCompleted.
 * Prepare reads the live singletons MAUProgress, MAUWorld, MAUSavedGamesManager and
 * MAUInventoryManager, so they must exist when it runs. A save flagged isInitBlock stores only the
 * incidents outside the current block and skips the inventories.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

[Serializable]
public class MAUSaveGame
{
		public string SaveName = null;
		public string CurrentLevel;
		public int CurrentProgress = 0;
		public int ExtraProgress = 0;
		public int CurrentPlayer = 1;
		/// <summary>
		/// Index 0 holds player one and index 1 holds player two; the constructor replaces both
		/// arrays with freshly built two-element arrays.
		/// </summary>
		public MAUUtils.Vector3Serializer[] PlayerPosition = new MAUUtils.Vector3Serializer[2];
		public MAUUtils.QuaternionSerializer[] PlayerRotation = new MAUUtils.QuaternionSerializer[2];
		/// <summary>
		/// -1 is the default when the caller passes no entry point.
		/// </summary>
		public int EntryPoint = -1;
		
		//Para guardar el bloque que estamos inicializando.
		public bool isInitBlock = false;

		/// <summary>
		/// These three arrays stay null until Prepare or QuickPrepare fills them.
		/// </summary>
		public MAUIncidentObject[] Incidents;
		public MAUProgressScriptableIncidents.MAUProgressIncident[] ProgressIncidents;
		public MAUSaveInventory[] Inventories;

		// Indica si el preparado de datos para guardar ha terminado completamente
		[NonSerialized]
		public bool prepareCompleted = false;

		public MAUSaveGame ()
		{
				
		}

		public MAUSaveGame (string saveName, bool isInitofBlock = false, int entryPoint = -1)
		{
				SaveName = saveName;
				this.isInitBlock = isInitofBlock;
				this.EntryPoint = entryPoint;
		
				CurrentLevel = SceneManager.GetActiveScene().name;
		
				MAUSceneSettings settings = MAUSceneSettings.Instance;
		
				MAUUtils.Vector3Serializer pp1, pp2;
				pp1 = new MAUUtils.Vector3Serializer ();
		
				// A missing player is stored at the origin with identity rotation, so both array
				// slots always hold a value.
				if (settings.PlayerOne != null)
						pp1.V3 = settings.PlayerOne.transform.position;
				else
						pp1.V3 = Vector3.zero;
		
				pp2 = new MAUUtils.Vector3Serializer ();
		
				if (settings.PlayerTwo != null)
						pp2.V3 = settings.PlayerTwo.transform.position;
				else
						pp2.V3 = Vector3.zero;
		
				MAUUtils.QuaternionSerializer pr1, pr2;
				pr1 = new MAUUtils.QuaternionSerializer ();

				if (settings.PlayerOne != null)
						pr1.Q = settings.PlayerOne.transform.rotation;
				else
						pr1.Q = Quaternion.identity;
		
				pr2 = new MAUUtils.QuaternionSerializer ();
		
				if (settings.PlayerTwo != null)
						pr2.Q = settings.PlayerTwo.transform.rotation;
				else
						pr2.Q = Quaternion.identity;
		
				PlayerPosition = new MAUUtils.Vector3Serializer[] {pp1, pp2};
				PlayerRotation = new MAUUtils.QuaternionSerializer[] {pr1, pr2};
		}

		/// <summary>
		/// Prepara los datos para salvar de forma profunda
		/// </summary>
		public void Prepare ()
		{
				CurrentProgress = MAUProgress.Instance.CurrentProgress;
		
				// A pending NextScenePlayerControl takes priority; for example, current 1 and next
				// 2 store 2, while next -1 stores the current control, 1.
				CurrentPlayer = (MAUWorld.Instance.NextScenePlayerControl == -1) ? MAUWorld.Instance.CurrentPlayerControl : MAUWorld.Instance.NextScenePlayerControl;
		
				ProgressIncidents = MAUProgress.Instance.GetProgressIncidentsArray ();
		
				Dictionary<string, MAUIIncident> incidents = MAUWorld.Instance.IncidentsDictionary;
				
				//Si es un Save cualquiera
				if (!isInitBlock) {
					
						List<MAUIncidentObject> incidentObjectsList = new List<MAUIncidentObject> ();
		
						foreach (MAUIIncident i in incidents.Values) {
								// Incidents that have a pending version are skipped here and taken
								// from the pending list below, so each key is stored once, in its
								// pending form.
								if (MAUSavedGamesManager.Instance.ExistsPendingIncident (i.IncidentKey) == false) {
										// The cast throws if an incident in the dictionary is not
										// a MAUIncidentObject; the clone keeps later game changes
										// out of the save.
										incidentObjectsList.Add (((MAUIncidentObject)i).Clone ());
								}
						}
		
						// Añadimos las incidencias pendientes, que son las que no se han inicializado para avanzar lo mínimo los bloques
						foreach (KeyValuePair<string, MAUIncidentObject> pendingIncident in MAUSavedGamesManager.Instance.PendingIncidents) {
								incidentObjectsList.Add (pendingIncident.Value.Clone ());
						}
		
						Incidents = incidentObjectsList.ToArray ();
		
						// Serializamos el inventario
						Inventories = new MAUSaveInventory[MAUInventoryManager.Instance.inventories.Count];
						int countInv = 0;
						int countItem = 0;
						int countTime = 0;
						foreach (KeyValuePair<int, MAUInventory> inv in MAUInventoryManager.Instance.inventories) {
								Inventories [countInv] = new MAUSaveInventory (inv.Key, inv.Value.GetItems ().Count);
								countItem = 0;
								foreach (KeyValuePair<string, MAUInventoryItem> item in inv.Value.GetItems()) {
										Inventories [countInv].items [countItem] = new MAUSaveInventoryItem (item.Key, item.Value.UsedWithDictionary.Count);
										countTime = 0;
										foreach (KeyValuePair<string, int> usedWith in item.Value.UsedWithDictionary) {
												Inventories [countInv].items [countItem].timesUsedWith [countTime] = new MAUSaveInventoryItemTimesUsedWith (usedWith.Key, usedWith.Value);
												countTime++;
										}
										countItem++;
								}
								countInv++;
						}
						
				//Si es un guardado de inicialización de bloque
				} else {
						
						// In an init-block save, Inventories is not assigned, so it keeps its
						// earlier value.
						List<MAUIIncident> incidentObjectsList = new List<MAUIIncident> ();
						char? currentBlock = MAUWorld.Instance.CurrentLoadedBlock;
		
						foreach (MAUIIncident i in incidents.Values) {
								//Guarda todas menos las del bloque inicializado y las del sonido
								if ((i.IncidentKey [0] != currentBlock || !currentBlock.HasValue) && !(i.IncidentKey.StartsWith ("Audio"))) {
										incidentObjectsList.Add (i);
								}
						}
		
						Incidents = new MAUIncidentObject[incidentObjectsList.Count];
						for (int i = 0; i < incidentObjectsList.Count; i++) {
		                    Incidents[i] = ((MAUIncidentObject)incidentObjectsList[i]).Clone();
						}
				}
		
				// This flag is NonSerialized, so it marks completion only in memory and never
				// reaches the file.
				prepareCompleted = true;
		}

		/// <summary>
		/// Prepara los datos para salvar de forma rápida, copiando parte de datos de otro SaveGame.
		/// </summary>
		public void QuickPrepare (MAUSaveGame otherSave)
		{
				// Level, name and positions stay as the constructor set them. The arrays are
				// assigned by reference, so this save and otherSave share the same incident and
				// inventory arrays.
				CurrentProgress = otherSave.CurrentProgress;
				CurrentPlayer = otherSave.CurrentPlayer;
				ProgressIncidents = otherSave.ProgressIncidents;
				this.Incidents = otherSave.Incidents;
				this.Inventories = otherSave.Inventories;
		
				prepareCompleted = true;
		}
}
