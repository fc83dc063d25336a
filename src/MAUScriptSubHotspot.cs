/*
 * A serializable holder for a named sub-hotspot of a script hotspot, with its script code, screen
 * name, and inventory and usage flags.
 */
using UnityEngine;
using System;


[Serializable]
public class MAUScriptSubHotspot  {
	
	public MAUScriptSubHotspot(string _strName) {
		Name = _strName;
	}

	public MAUScriptHotspot Hotspot {
		get;
		set;
	}

	public string Name {
		get;
		set;
	}

	public bool ShowInventory {
		get;
		set;
	}

	public string ScriptCode {
		get;
		set;
	}

	public bool AllUsedCount {
		get;
		set;
	}

	public string AllUsedCountOverride {
		get;
		set;
	}

	public string ScriptScreenName {
		get;
		set;
	}
}
