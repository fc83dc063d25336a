using UnityEngine;

public static class MAUVersion
{
	private static bool initialized = false;

	/** Current release version. At release time this must match Assets/Resources/version.txt file content */
	private static string version = "1.0";

	public static string Version {
		get {
			return "v" + version;
		}
	}

	/** Date when Develop version is generated */
	private static string date = "201612141702";

	public static string Date {
		get {
			return date;
		}
	}

	/** Has been initialized? */
	public static bool Initialized {
		get {return initialized;}
	}

	public static void Initialize ()
	{
		if (!initialized) {
			LoadVersion ();
			initialized = true;
		}
	}

	public static void SaveVersion (string version, string date)
	{
	}

	// private methods :

	private static void LoadVersion ()
	{	
			// Load version from the Resources folder (version.txt)
			TextAsset txtVersion = Resources.Load<TextAsset> ("version");
			if (txtVersion != null) {
					string[] sVersion = txtVersion.text.Split ('#');
					if (sVersion.Length == 2) {
							version = sVersion [0];
							date = sVersion [1];
					}
			}
	}
}
