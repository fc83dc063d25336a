using UnityEngine;

public class MAUNavMeshNoStopArea : MonoBehaviour {

    /// <summary>
    /// Defaults to "NoStop"; nothing in this class reads it.
    /// </summary>
    public string m_NoStopAreaName = "NoStop";

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
