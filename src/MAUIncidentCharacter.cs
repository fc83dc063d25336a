/*
 * Marks an incident as a character; it adds no state, so registration and cloning come from
 * MAUIncidentObject, and only the reported type and the clone's concrete class differ.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MAUIncidentCharacter : MAUIncidentObject {
	#region Constructor.
	public MAUIncidentCharacter():base(){
		
	}
	public MAUIncidentCharacter( string _strKey, List<string> _vStatus ): 
	base(_strKey, _vStatus){
		
	}
	#endregion
	
	#region Virtuals
	
	public override MAUIncidentObject Clone(){
		MAUIncidentCharacter characterCloned = (MAUIncidentCharacter)base.Clone();
		
		return characterCloned;
	}
	protected override MAUIncidentObject CreateInstanceForClone(){
		return new MAUIncidentCharacter();
	}
	
	public override ETypeIncident IncidentType{
		get {
			return ETypeIncident.CHARACTER;
		}
	}
	#endregion
}
