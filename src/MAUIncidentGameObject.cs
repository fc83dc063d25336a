/*
 * Tracks whether a scene object is enabled, disabled or removed, under a key built from its screen
 * code and name, and keeps the name, screen and hotspot flag through cloning.
 */
using System.Collections.Generic;

[System.Serializable]
public class MAUIncidentGameObject: MAUIncidentObject {
	public bool IsItemHotspot;
	public string GameObjectName;
	public string ScreenCode = "UNDEFINED";
	
	public MAUIncidentGameObject():base(){}

	public MAUIncidentGameObject(string name, string screen){
		
		// For name Door and screen S1 the key is S1_DoorGO. Key and statuses are set before
		// OnStart so that it registers them and takes status 0, Enabled.
		m_Key = screen + "_" + name + "GO";
		m_Status = new List<string>(){"Enabled", "Disabled", "Removed"};
		GameObjectName = name;
		ScreenCode = screen;
		
		base.OnStart();
	}

	public override MAUIncidentObject Clone(){
		MAUIncidentGameObject itemCloned = (MAUIncidentGameObject)base.Clone();
		itemCloned.IsItemHotspot = IsItemHotspot;
		itemCloned.GameObjectName = GameObjectName;
		itemCloned.ScreenCode = ScreenCode;
		return itemCloned;
	}
	protected override MAUIncidentObject CreateInstanceForClone(){
		return new MAUIncidentGameObject();
	}
	
	public override ETypeIncident IncidentType{
		get {
			return ETypeIncident.GAMEOBJECT;
		}
	}

	public void OnDisable(){
		SetCurrentStatus ("Disabled");
	}

	public void OnEnable(){
		SetCurrentStatus ("Enabled");
	}

	public void OnRemoved(){
		SetCurrentStatus ("Removed");
	}
}
