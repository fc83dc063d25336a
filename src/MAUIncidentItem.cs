/*
 * Marks an incident as an item; it adds no state, so its key, statuses, registration and cloning
 * all come from MAUIncidentObject.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MAUIncidentItem : MAUIncidentObject {
	#region Constructor.
	public MAUIncidentItem():base(){
		
	}
	public MAUIncidentItem( string _strKey, List<string> _vStatus ): 
	base(_strKey, _vStatus){
		
	}
	#endregion
	
	#region Virtuals
	
	public override MAUIncidentObject Clone(){
		MAUIncidentItem itemCloned = (MAUIncidentItem)base.Clone();
		
		return itemCloned;
	}
	protected override MAUIncidentObject CreateInstanceForClone(){
		return new MAUIncidentItem();
	}
	
	public override ETypeIncident IncidentType{
		get {
			return ETypeIncident.ITEM;
		}
	}
	#endregion
}
