/*
 * Holds a list of hotspots to create for a scene and creates them once, on the first Update after
 * MAUWorld reports it is loaded.
 */
using System;
using UnityEngine;

[Serializable]
public class MAUSceneInstantiableHotspot
{
    public string HotspotName;
    public string ScreenCode;
    public GameObject ViewportPrefab;
}

public class MAUSceneInstantiateHotspots : MonoBehaviour
{
    public MAUSceneInstantiableHotspot[] m_InstantiateHotspots;

    private bool bFirstRun = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // bFirstRun is cleared even when the array is null, so assigning the array later creates
        // nothing.
        if (bFirstRun && MAUWorld.isLoaded)
        {
            if (m_InstantiateHotspots != null)
            {
                for (int i = 0; i < m_InstantiateHotspots.Length; i++)
                {
                    MAUSceneInstantiableHotspot iH = m_InstantiateHotspots[i];
                    MAUUtils.InstantiateHotspot(iH.HotspotName, iH.ScreenCode, iH.ViewportPrefab);
                }
            }
            bFirstRun = false;
        }
    }
}
