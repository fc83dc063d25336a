/*
 * Keeps one screen's hotspots by name and its script rows grouped by hotspot name, then by row
 * key. The two collections are independent: AddRow accepts a row for a hotspot name that was never
 * added, while AddSubHotspot needs the hotspot added first. Duplicate names or keys are logged as
 * errors and the new item is dropped, not thrown.
 */
using UnityEngine;
using System;

using System.Collections.Generic;



[Serializable]
public class MAUScriptScreen {
	private Dictionary<string, MAUScriptHotspot> vHotspotsDictionary = new Dictionary<string, MAUScriptHotspot>();
	/// <summary>
	/// Outer key is each row's Hotspot and inner key its Key; AddRow creates the inner dictionary
	/// on the first row for a hotspot.
	/// </summary>
	private Dictionary<string, Dictionary<string, MAUScriptRow>> vRowsPerHotspot = new Dictionary<string, Dictionary<string, MAUScriptRow>>();

	public MAUScriptScreen(string _strScreenName) {
		ScreenName = _strScreenName;
	}

	public string ScreenName {
		get;
		private set;
	}

	public Dictionary<string, MAUScriptHotspot> HotspotsDictionary {
		get { return vHotspotsDictionary; }
	}

	public void AddHotspot(MAUScriptHotspot _hotSpot) {
		if (!vHotspotsDictionary.ContainsKey (_hotSpot.Name)) {
			// The back-reference is set only when the hotspot is accepted, so a rejected duplicate
			// is not tied to this screen.
			_hotSpot.Screen = this;
			vHotspotsDictionary.Add (_hotSpot.Name, _hotSpot);
		} else {
			Debug.LogError("[MAUScript] ScriptHotspot " + ScreenName + " - " + _hotSpot.Name +" previamente creado!");
		}
	}

	public void AddSubHotspot(string _strHotspot, MAUScriptSubHotspot _subHotSpot) {
		if (vHotspotsDictionary.ContainsKey(_strHotspot)) {
			vHotspotsDictionary[_strHotspot].AddSubHotspot(_subHotSpot);
		} else {
			Debug.LogError("ERROR - Intentando añadir SubHotspot ("+_subHotSpot.Name+") a Hotspot no creado! " + _strHotspot);
		}
	}

	public void AddRow(MAUScriptRow _row) {
		if (!vRowsPerHotspot.ContainsKey(_row.Hotspot)) {
			vRowsPerHotspot.Add(_row.Hotspot, new Dictionary<string, MAUScriptRow>());
		}

		if (!vRowsPerHotspot[_row.Hotspot].ContainsKey(_row.Key)) {
			vRowsPerHotspot[_row.Hotspot].Add(_row.Key, _row);
		} else {
			Debug.LogError("[MAUScriptScreen] ERROR - Intentando añadir Row con un ID ya existente: " + _row.Key);
		}
	}

	public MAUScriptRow[] GetRowsFromHotspot(string _strHotspot) {
		if (vRowsPerHotspot.ContainsKey(_strHotspot)) {
			// Callers get a new array, so changing it leaves the stored rows dictionary as it is;
			// the row objects themselves are shared.
			MAUScriptRow[] result = new MAUScriptRow[vRowsPerHotspot[_strHotspot].Values.Count];
			vRowsPerHotspot[_strHotspot].Values.CopyTo(result, 0);
			return result;
		} else {
			return new MAUScriptRow[0];
		}

	}

	// Obtención de diccionario con los scripts dividido por acciones del Hotspot
	public Dictionary<string, List<MAUScriptRow>> GetRowsPerAction(string hotspot, string subHotspot){

		// Stays null when the hotspot is unknown or no row matches subHotspot, so callers must
		// check for null, not an empty dictionary.
		Dictionary<string, List<MAUScriptRow>> result = null;

		if(vRowsPerHotspot.ContainsKey(hotspot)){

			MAUScriptRow currRow;
			foreach(MAUScriptRow rowPending in vRowsPerHotspot[hotspot].Values){
				currRow = rowPending;

				if(currRow.SubHotspot == subHotspot){

					if(result == null){
						result = new Dictionary<string, List<MAUScriptRow>>();
					}
					if(!result.ContainsKey(currRow.Action))
						result.Add(currRow.Action, new List<MAUScriptRow>());
					
					result[currRow.Action].Add(currRow);

				}
			}

		}

		return result;
	}
	
	public void RemoveRowFromHotspot(string _strHotspot, string _strSubHotsspot, int _iPhraseID) {
		if (vRowsPerHotspot.ContainsKey(_strHotspot)) {
			string strKeyToRemove = string.Empty;
			foreach (string strKey in vRowsPerHotspot[_strHotspot].Keys) {
				// Only the first row matching both SubHotspot and PharseID is removed; the loop
				// breaks and removes afterwards so the key collection is not changed while it is
				// being enumerated.
				if (vRowsPerHotspot[_strHotspot][strKey].SubHotspot.Equals(_strSubHotsspot) && vRowsPerHotspot[_strHotspot][strKey].PharseID == _iPhraseID) {
					strKeyToRemove = strKey;
					break;
				}
			}

			if (!string.IsNullOrEmpty(strKeyToRemove)) {
				vRowsPerHotspot[_strHotspot].Remove(strKeyToRemove);
			}
		} else {
			Debug.LogError("[MAUScriptScreen] Trying to remove a Row from a Hotspot that doesn't exist");
		}

	}

	public void RemoveRowFromHotspot(string _strHotspot, string _strRowKey) {
		if (vRowsPerHotspot.ContainsKey(_strHotspot)) {
			// A row key that is not present is ignored without logging; only an unknown hotspot is
			// reported.
			vRowsPerHotspot[_strHotspot].Remove(_strRowKey);
		} else {
			Debug.LogError("[MAUScriptScreen] Trying to remove a Row from a Hotspot that doesn't exist");
		}
	}

	public MAUScriptHotspot GetHotspot(string _strName) {
		if (vHotspotsDictionary.ContainsKey(_strName)) {
			return vHotspotsDictionary[_strName];
		}

		return null;
	}
}
