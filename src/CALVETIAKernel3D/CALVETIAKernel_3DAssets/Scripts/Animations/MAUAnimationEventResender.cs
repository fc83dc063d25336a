/*
 * Relays string-keyed calls to inspector-configured callback lists. Awake indexes eventsToResend
 * by eventKey, and EventReceiver looks a key up in that index and invokes the matching callbacks
 * with null event data, logging a warning when the key is unknown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class MAUAnimationEventResender : MonoBehaviour {

	[Serializable]
	public class EventResend {
		public string eventKey;
		public EventTrigger.TriggerEvent callbacks;
	}
	public EventResend[] eventsToResend;
	Dictionary<string, EventResend> events;

	void Awake() {
		events = new Dictionary<string, EventResend>();
		for(int i=0; i<eventsToResend.Length; i++){
			// Entries with no persistent listeners are left out of the index, so their key is
			// later reported as unassigned even if listeners were added at runtime.
			if(eventsToResend[i] != null && eventsToResend[i].callbacks!=null && eventsToResend[i].callbacks.GetPersistentEventCount()>0){
				if(events.ContainsKey(eventsToResend[i].eventKey)){
					Debug.LogError("[MAUAnimationEventResender] Evento de reenvio duplicado: " + name + "::" + eventsToResend[i].eventKey);
				}
				else{
					events.Add(eventsToResend[i].eventKey, eventsToResend[i]);
				}
			}
		}
	}

	void EventReceiver(string eventKey){
		if(events.ContainsKey(eventKey) == false){
			Debug.LogWarning("[MAUAnimationEventResender] No hay ningun callback asignado al evento: " + name + "::" + eventKey);
			return;
		}
		events[eventKey].callbacks.Invoke(null);
	}
}
