/*
 * Holds one integer under an incident key with no statuses. IncrementValue and DecrementValue
 * change it and notify MAUAchievementsManager, whereas setting Value does so silently.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MAUIncidentInteger : MAUIncidentObject {
	#region Constructor.
	public MAUIncidentInteger():base(){
		
	}
	public MAUIncidentInteger( string _strKey, int value): 
	base(_strKey, new List<string>()){
		this._value = value;
	}
	#endregion

	#region Properties.
	private int _value;

	public int Value{
		get{
			return _value;
		}
		set{
			_value = value;
		}
	}
	#endregion

	#region Virtuals
	
	public override MAUIncidentObject Clone(){
		MAUIncidentInteger itemCloned = (MAUIncidentInteger)base.Clone();
		itemCloned._value = this._value;
		return itemCloned;
	}
	protected override MAUIncidentObject CreateInstanceForClone(){
		return new MAUIncidentInteger();
	}
	
	public override ETypeIncident IncidentType{
		get {
			return ETypeIncident.ITEM;
		}
	}
	#endregion

	/// <summary>
	/// Negative arguments are not rejected, so IncrementValue(-2) lowers the value by 2. Both
	/// methods return the value after the change.
	/// </summary>
	public int IncrementValue( int increment = 1){
		this._value += increment;
		MAUAchievementsManager.IncidentActivatedTimesChanged (this);
		return this._value;
	}

	public int DecrementValue( int decrement = 1){
		this._value -= decrement;
		MAUAchievementsManager.IncidentActivatedTimesChanged (this);
		return this._value;
	}
}
