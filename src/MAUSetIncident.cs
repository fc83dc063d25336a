/*
 * When the component starts, creates one incident from its fields unless MAUWorld already has the
 * key, using the same type choices as MAUScriptableIncidents.ExecuteAll.
 */
using System.Collections.Generic;
using UnityEngine;

public class MAUSetIncident : MonoBehaviour
{
	public ETypeIncident m_Type;
	public List<string> m_Status;
	public string m_Key = string.Empty;
	private void Start()
	{
		if (!MAUWorld.Instance.HasIncident(this.m_Key)){
			// Each constructor registers the new incident itself, so the result is not kept.
			// CONVERSATION drops m_Status and INTEGER starts at 0.
			if( m_Type == ETypeIncident.ITEM ){
				new MAUIncidentItem (this.m_Key, this.m_Status);
			}
			else if( m_Type == ETypeIncident.UNDEFINED ){
				new MAUIncidentObject (this.m_Key, this.m_Status);
			}
			else if( m_Type == ETypeIncident.ANIMATION ){
				new MAUIncidentAnimation (this.m_Key, this.m_Status);
			}
			else if( m_Type == ETypeIncident.CONVERSATION ){
				new MAUIncidentConversation (this.m_Key, new List<string>());
			}
			else if( m_Type == ETypeIncident.INTEGER ){
				new MAUIncidentInteger (this.m_Key, 0);
			}
			else{
				Debug.LogError("¡¡¡¡¡¡¡¡¡¡¡¡¡¡¡¡¡¡¡NO IMPLEMENTADO!!!!!!!!!!!!!!!!!");;
			}
		}
	}
}
