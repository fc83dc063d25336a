/*
 * Mirrors a MAUHotspot as an incident with four statuses, copying its key, full name, screen code
 * and item flag, and counts how often it is opened, notifying MAUAchievementsManager on each open.
 * Unlike the keyed constructor of MAUIncidentObject, its constructor picks the initial status from
 * the hotspot's game object and then registers.
 */
using System.Collections.Generic;

[System.Serializable]
public class MAUIncidentHotspot: MAUIncidentObject {
	
	int m_iTimesActivated;
	public bool IsItemHotspot;
	public string HotspotFullName;
	public string ScreenCode = "UNDEFINED";
	
	public MAUIncidentHotspot():base(){}

	public MAUIncidentHotspot(MAUHotspot hotspot)
	{
		m_Key = hotspot.IncidentKey;
		m_Status = new List<string>(){"Enabled", "Disabled", "Removed", "ParentRemoved"};
		IsItemHotspot = hotspot.IsItemHotspot;
		HotspotFullName = hotspot.FullName;
		ScreenCode = hotspot.ScreenCode;
		
		// A missing game object gives Removed, an inactive one Disabled and an active one Enabled.
		// Each change is sent as IncidentChanged before the registration below.
		if( hotspot.gameObject == null ){
			OnHotspotRemoved();
		}
		else{
			if( hotspot.gameObject.activeSelf )
				OnHotspotEnable();
			else
				OnHotspotDisable();
		}
		
		OnRegisterIncident();
	}
	
	public int TimesActivated
	{
		get{ return m_iTimesActivated; }
		// The setter changes the count without notifying achievements, unlike OnHotspotOpen.
		set{ m_iTimesActivated = value; }
	}
	
	public override MAUIncidentObject Clone(){
		MAUIncidentHotspot itemCloned = (MAUIncidentHotspot)base.Clone();
		itemCloned.m_iTimesActivated = m_iTimesActivated;
		itemCloned.IsItemHotspot = IsItemHotspot;
		itemCloned.HotspotFullName = HotspotFullName;
		itemCloned.ScreenCode = ScreenCode;
		return itemCloned;
	}
	protected override MAUIncidentObject CreateInstanceForClone(){
		return new MAUIncidentHotspot();
	}
	
	public override ETypeIncident IncidentType{
		get {
			return ETypeIncident.HOTSPOT;
		}
	}

	public void OnHotspotOpen() {
		m_iTimesActivated = m_iTimesActivated + 1;
		MAUAchievementsManager.IncidentActivatedTimesChanged (this);
	}

	public void OnHotspotDisable()
	{
		SetCurrentStatus ("Disabled");
	}
	
	public void OnHotspotEnable()
	{
		SetCurrentStatus ("Enabled");
	}
	
	public void OnHotspotRemoved()
	{
		SetCurrentStatus ("Removed");
	}
	
	public void OnParentRemoved()
	{
		SetCurrentStatus ("ParentRemoved");
	}
}
