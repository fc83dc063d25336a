using UnityEngine;
using System.Collections.Generic;

// Lista de incidencias de progreso del juego (Resources/Progress/ProgressIncidents)
public class MAUProgressScriptableIncidents : ScriptableObject {
	[System.Serializable]
	public class MAUProgressIncident{
		/// <summary>
		/// Must be unique and non-null across the list, because MAUProgress.Awake adds each key to
		/// a dictionary.
		/// </summary>
		public string m_Key;
		public bool m_Reached;
	}

	public List<MAUProgressIncident> m_incidents = new List<MAUProgressIncident>();
}
