/*
 * Base for all incidents: holds a key, a list of allowed status names and the current status, and
 * registers with MAUWorld when built through the keyed constructor. Subclasses override
 * CreateInstanceForClone so that Clone makes their own type, then extend Clone with their extra
 * fields. Each SetCurrentStatus call is logged in debug builds and broadcast as
 * GameEvent.IncidentChanged. XmlInclude lists the subclasses so XmlSerializer can handle them
 * through this type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
[XmlInclude(typeof(MAUIncidentAnimation))]
[XmlInclude(typeof(MAUIncidentInteger))]
[XmlInclude(typeof(MAUIncidentCharacter))]
[XmlInclude(typeof(MAUIncidentConversation))]
[XmlInclude(typeof(MAUIncidentSound))]
[XmlInclude(typeof(MAUIncidentGameObject))]
[XmlInclude(typeof(MAUIncidentItem))]
[XmlInclude(typeof(MAUIncidentHotspot))]
[XmlInclude(typeof(MAUIncidentChain))]
public class MAUIncidentObject : MAUIIncident{
	public List<string> m_Status;
	public string m_Key = string.Empty;
	public string m_CurrentStatus = string.Empty;
	
	#region Constructor
	public MAUIncidentObject():base(){}
	
	public MAUIncidentObject( string _strKey, List<string> _vStatus ):
		base(){
		m_Key = _strKey;
		// Copies the list so later edits to the caller's list don't affect this incident; OnStart
		// then registers and selects the first status if there is one.
		m_Status = new List<string>(_vStatus);
		
		OnStart();
	}
	#endregion
	
	#region Properties
	public int Count{
		get{
			return this.m_Status.Count;
		}
	}
	#endregion
	
	#region Virtuals
	public virtual MAUIncidentObject Clone()
	{
		MAUIncidentObject incidentCloned = CreateInstanceForClone();
		incidentCloned.m_Key = m_Key;
		// The status list is copied, so AddStatus or RemoveStatus on the clone leaves the source
		// unchanged.
		incidentCloned.m_Status = new List<string>(this.m_Status);
		incidentCloned.m_CurrentStatus = this.m_CurrentStatus;
		return incidentCloned;
	}
	
	protected virtual MAUIncidentObject CreateInstanceForClone()
	{
		return new MAUIncidentObject();
	}
	
	public virtual void OnStart(){
		OnRegisterIncident();
		
		if( this.m_Status != null && this.m_Status.Count > 0)
			this.SetCurrentStatus(0);
		
	}
	#endregion
	
	#region Interface
	public string IncidentKey{
		get{
			return m_Key;
		}
	}
	public virtual ETypeIncident IncidentType{
		get{
			return ETypeIncident.UNDEFINED;
		}
	}
	public string CurrentStatus{
		get{
			return this.m_CurrentStatus;
		}
	}
	
	public void SetCurrentStatus(int _iIndexStatus)
	{
		// The index must be within m_Status. With statuses Enabled, Disabled and Removed, index 1
		// selects Disabled.
		SetCurrentStatus (this.m_Status[_iIndexStatus]);
	}
	
	public void SetCurrentStatus(string _strStatus)
	{
		// Any string is stored, even one missing from m_Status.
		this.m_CurrentStatus = _strStatus;
		if (Debug.isDebugBuild) {
			Debug.Log ("[MAUIncident] Incident key " + this.m_Key + " status changed to:" + this.m_CurrentStatus);
		}
		MAUMessaging.Send (GameEvent.IncidentChanged, this, true);
	}
	
	/// <summary>
	/// Same as SetCurrentStatus except that the message is sent with false as its last argument.
	/// </summary>
	public void __SetCurrentStatusDEBUG(string _strStatus)
	{
		this.m_CurrentStatus = _strStatus;
		if (Debug.isDebugBuild) {
			Debug.Log ("[MAUIncident] Incident key " + this.m_Key + " status changed to:" + this.m_CurrentStatus);
		}
		MAUMessaging.Send (GameEvent.IncidentChanged, this, false);
	}
	
	public virtual void OnRegisterIncident(){
		Debug.Log ("[MAUIncident] Registering incident type " + IncidentType.ToString() + " with key " + this.m_Key );
		
		// IncidentRegistered is sent only when MAUWorld accepts the registration.
		if (MAUWorld.Instance.RegisterIncident(this))
		{
			MAUMessaging.Send(GameEvent.IncidentRegistered, this);
		}
	}
	
	public bool StatusExists(string status)
	{
		return this.m_Status.Contains(status);
	}
	
	public void AddStatus(string newStatus)
	{
		if(!StatusExists(newStatus)){
			this.m_Status.Add(newStatus);
		}
	}
	
	public void RemoveStatus(string newStatus)
	{
		if(StatusExists(newStatus)){
			this.m_Status.Remove(newStatus);
		}
	}
	
	#endregion
}
