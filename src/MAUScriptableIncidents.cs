/*
 * Keeps a list of incident definitions in an asset, and ExecuteAll creates an incident for every
 * definition whose key MAUWorld does not yet have.
 */
using UnityEngine;
using System.Collections.Generic;

public class MAUScriptableIncidents : ScriptableObject {
	[System.Serializable]
	public class MAUScriptableIncident{
		public string m_Key;
		public ETypeIncident m_Type;
		public List<string> m_Status;
	}

	public List<MAUScriptableIncident> m_incidents = new List<MAUScriptableIncident>();

	public void ExecuteAll(){
		// The created objects are not stored because the constructors register themselves with
		// MAUWorld. Conversations ignore the listed statuses and integers start at 0. Types other
		// than the five handled are only logged as errors.
		foreach( var temp in m_incidents ){
			if (!MAUWorld.Instance.HasIncident(temp.m_Key)){
				if( temp.m_Type == ETypeIncident.ITEM ){
					new MAUIncidentItem (temp.m_Key, temp.m_Status);
				}
				else if( temp.m_Type == ETypeIncident.UNDEFINED ){
					new MAUIncidentObject (temp.m_Key, temp.m_Status);
				}
				else if( temp.m_Type == ETypeIncident.ANIMATION ){
					new MAUIncidentAnimation (temp.m_Key, temp.m_Status);
				}
				else if( temp.m_Type == ETypeIncident.CONVERSATION ){
					new MAUIncidentConversation (temp.m_Key, new List<string>());
				}
				else if( temp.m_Type == ETypeIncident.INTEGER ){
					new MAUIncidentInteger (temp.m_Key, 0);
				}
				else{
					Debug.LogError("¡¡¡¡¡¡¡¡¡¡¡¡¡¡¡¡¡¡¡NO IMPLEMENTADO!!!!!!!!!!!!!!!!!");;
				}
			}
		}
	}

}
