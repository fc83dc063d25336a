/*
 * Tracks which named progress incidents have been reached, keyed by the list loaded in Awake.
 * SetProgressIncident marks a key reached the first time, raises CurrentProgress and
 * HighestProgress and broadcasts ProgressIncidentChanged. UpdateIncidentValue and
 * ResetAllProgressIncidents change flags without touching the counters or sending messages.
 * Instance is set only in Awake, so callers need that to have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Progreso de la partida: incidencias de progreso (Resources/Progress/ProgressIncidents), que lanzan autosalvado y checkpoints
public class MAUProgress : MonoBehaviour {

	private static MAUProgress instance;

	private Dictionary<string, MAUProgressScriptableIncidents.MAUProgressIncident> m_ProgressIncidents = new Dictionary<string, MAUProgressScriptableIncidents.MAUProgressIncident>();

	public static MAUProgress Instance {
		get { return instance; }
	}

	public int CurrentProgress { get; set; }

	public int HighestProgress { get; set; }

	void Awake() {
		instance = this;

		MAUProgressScriptableIncidents asset = Resources.Load<MAUProgressScriptableIncidents>("Progress/ProgressIncidents");
		foreach (MAUProgressScriptableIncidents.MAUProgressIncident incident in asset.m_incidents) {
			// New objects are stored instead of the asset's entries, so runtime flags never write
			// into the loaded asset, and every m_Reached starts false whatever the asset holds.
			MAUProgressScriptableIncidents.MAUProgressIncident progressIncident = new MAUProgressScriptableIncidents.MAUProgressIncident();
			progressIncident.m_Key = incident.m_Key;
			// Add throws on a duplicate key in the asset, which ends Awake before the remaining
			// keys are loaded.
			m_ProgressIncidents.Add(incident.m_Key, progressIncident);
		}
	}

	public void SetProgressIncident(string key) {
		MAUProgressScriptableIncidents.MAUProgressIncident incident;
		if (!m_ProgressIncidents.TryGetValue(key, out incident)) {
			Debug.LogError("[MAUProgress] La incidencia de progreso '" + key + "' no existe en Progress/ProgressIncidents");
			return;
		}

		// A key that is already reached returns here, so repeating a call never counts twice.
		if (incident.m_Reached) {
			return;
		}

		incident.m_Reached = true;
		// HighestProgress only moves up: Current 3 and Highest 5 give 4 and 5, while Current 5 and
		// Highest 5 give 6 and 6.
		CurrentProgress++;
		if (CurrentProgress > HighestProgress) {
			HighestProgress = CurrentProgress;
		}

		Debug.Log("[MAUProgress] Incidencia de progreso alcanzada: " + key + " (" + CurrentProgress + ")");
		MAUMessaging.Send(GameEvent.ProgressIncidentChanged, key, true);
	}

	public void UpdateIncidentValue(string key, bool reached) {
		MAUProgressScriptableIncidents.MAUProgressIncident incident;
		if (m_ProgressIncidents.TryGetValue(key, out incident)) {
			incident.m_Reached = reached;
		} else {
			Debug.LogWarning("[MAUProgress] La incidencia de progreso guardada '" + key + "' no existe en Progress/ProgressIncidents");
		}
	}

	public IEnumerator ResetAllProgressIncidents() {
		// The coroutine waits one frame after every 20 flags it clears, so 45 entries wait twice,
		// after the 20th and the 40th.
		int counter = 20; //optimizacion
		foreach (MAUProgressScriptableIncidents.MAUProgressIncident incident in m_ProgressIncidents.Values) {
			incident.m_Reached = false;
			counter--;
			if (counter <= 0) {
				counter = 20;
				yield return null;
			}
		}
	}

	// Se llama desde el hilo de MAUSaveGame.Prepare: copia para que el salvado no cambie después
	public MAUProgressScriptableIncidents.MAUProgressIncident[] GetProgressIncidentsArray() {
		List<MAUProgressScriptableIncidents.MAUProgressIncident> progressIncidents = new List<MAUProgressScriptableIncidents.MAUProgressIncident>();
		foreach (MAUProgressScriptableIncidents.MAUProgressIncident incident in m_ProgressIncidents.Values) {
			MAUProgressScriptableIncidents.MAUProgressIncident copy = new MAUProgressScriptableIncidents.MAUProgressIncident();
			copy.m_Key = incident.m_Key;
			copy.m_Reached = incident.m_Reached;
			progressIncidents.Add(copy);
		}
		return progressIncidents.ToArray();
	}
}
