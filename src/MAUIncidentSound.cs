/*
 * Stores a sound's playback state (type, time, channel state, suspension flag and fragment index)
 * as public fields of an incident, each copied in Clone on top of the base key and statuses.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MAUIncidentSound : MAUIncidentObject {

	public MAUSoundType soundType;
	public float time;
	public MAUChannel.MAUChannelState channelState;
	public bool suspended;
	public int fragmentIndex;

	#region Constructor.
	public MAUIncidentSound():base(){
		
	}
	/// <summary>
	/// Statuses come from the caller, and OnStart selects the first one.
	/// </summary>
	public MAUIncidentSound( string _strKey, List<string> _vStatus ): 
	base(_strKey, _vStatus){
		
	}
	#endregion

	#region Virtuals
	
	public override MAUIncidentObject Clone(){
		MAUIncidentSound itemCloned = (MAUIncidentSound)base.Clone();
		itemCloned.soundType = soundType;
		itemCloned.time = time;
		itemCloned.channelState = channelState;
		itemCloned.suspended = suspended;
		itemCloned.fragmentIndex = fragmentIndex;
		return itemCloned;
	}
	protected override MAUIncidentObject CreateInstanceForClone(){
		return new MAUIncidentSound();
	}
	
	public override ETypeIncident IncidentType{
		get {
			return ETypeIncident.SOUND;
		}
	}
	#endregion

}
