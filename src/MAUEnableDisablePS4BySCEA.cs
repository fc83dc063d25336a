using UnityEngine;

public class MAUEnableDisablePS4BySCEA : MonoBehaviour {

	void Awake () {
        CheckVariable();
	}

    // Use this for initialization
    void Start () {
        CheckVariable();
    }
	
	// Update is called once per frame
	void Update () {
        CheckVariable();
	}

    /// <summary>
    /// Only this component is disabled; the object stays active.
    /// </summary>
    void CheckVariable()
    {
        this.enabled = false;
    }
}
