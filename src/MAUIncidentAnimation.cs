/*
 * Holds an incident's animation state (a state hash, a normalized time and a string array of
 * settings) on top of the key and statuses kept by MAUIncidentObject, and copies all three in
 * Clone.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MAUIncidentAnimation : MAUIncidentObject {
	#region Constructor.
	public MAUIncidentAnimation():base(){
		
	}
	public MAUIncidentAnimation( string _strKey, List<string> _vStatus ): 
	base(_strKey, _vStatus){
		// Only this constructor starts the settings as an empty array; the parameterless one,
		// which cloning uses, leaves it null until Clone assigns it.
		AnimationSettings = new string[0];
	}
	#endregion
	
	#region Properties.
	public int AnimationStateHash {
		get;
		set;
	}
	public string [] AnimationSettings {
		get;
		set;
	}
	public float AnimationStateNormalizedTime{
		get;
		set;
	}
	#endregion
	
	#region Virtuals
	
	public override MAUIncidentObject Clone(){
		MAUIncidentAnimation itemCloned = (MAUIncidentAnimation)base.Clone();
		
		itemCloned.AnimationStateHash = this.AnimationStateHash;
		itemCloned.AnimationSettings = (string []) AnimationSettings.Clone();
		itemCloned.AnimationStateNormalizedTime = AnimationStateNormalizedTime;
		return itemCloned;
	}
	protected override MAUIncidentObject CreateInstanceForClone(){
		return new MAUIncidentAnimation();
	}
	
	public override ETypeIncident IncidentType{
		get {
			return ETypeIncident.ANIMATION;
		}
	}
	#endregion
}
