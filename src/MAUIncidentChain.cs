/*
 * Keeps a snapshot of a MAUChain's positions and rotations in serializable arrays, taken when
 * constructed and again on each UpdateChain call.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MAUIncidentChain : MAUIncidentObject {

	public MAUUtils.Vector3Serializer [] _slavesPosition;
	public MAUUtils.QuaternionSerializer [] _slavesRotation;

	public MAUIncidentChain():base(){
	}
	public MAUIncidentChain(string _strKey, MAUChain chain):	
	base(_strKey, new List<string>() ){
		UpdateChain( chain );
	}

	public override ETypeIncident IncidentType{
		get {
			return ETypeIncident.CHAIN;
		}
	}

	public override MAUIncidentObject Clone(){
		MAUIncidentChain itemCloned = (MAUIncidentChain)base.Clone();
		// Assigns the same array references, so the clone and the source share the arrays until
		// either one calls UpdateChain.
		itemCloned._slavesPosition = _slavesPosition;
		itemCloned._slavesRotation = _slavesRotation;

		return itemCloned;
	}
	protected override MAUIncidentObject CreateInstanceForClone(){
		return new MAUIncidentChain();
	}
  
	public void UpdateChain( MAUChain chain ){
		_slavesPosition = chain.GetPositions ();
		_slavesRotation = chain.GetRotations ();
	}
}
