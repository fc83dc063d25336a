using System;
using UnityEngine;

[Serializable]
public class CALVETIASceneInstantiableHotspot
{
    public string HotspotName;
    public string ScreenCode;
    public GameObject ViewportPrefab;
}

public class CALVETIASceneInstantiateHotspots : MonoBehaviour
{
    public CALVETIASceneInstantiableHotspot[] m_InstantiateHotspots;

    private bool bFirstRun = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (bFirstRun && CALVETIAWorld.isLoaded)
        {
            if (m_InstantiateHotspots != null)
            {
                for (int i = 0; i < m_InstantiateHotspots.Length; i++)
                {
                    CALVETIASceneInstantiableHotspot iH = m_InstantiateHotspots[i];
                    CALVETIAUtils.InstantiateHotspot(iH.HotspotName, iH.ScreenCode, iH.ViewportPrefab);
                }
            }
            bFirstRun = false;
        }
    }
}
