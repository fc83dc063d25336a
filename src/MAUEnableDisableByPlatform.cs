/*
 * Keeps or removes its GameObject according to a named platform variable, checking every frame
 * until the platform manager is ready.
 */
using UnityEngine;

public class MAUEnableDisableByPlatform : MonoBehaviour {

    public string platformVarId;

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

    void CheckVariable()
    {
        if (MAUPlatformManager.Instance != null && MAUPlatformManager.Instance.Initialized)
        {
            // When the variable is enabled, only this component is switched off, which ends the
            // checking. Otherwise the whole GameObject is deactivated.
            if (MAUPlatformManager.Instance.CheckIsEnabled(platformVarId))
            {
                this.enabled = false;
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
