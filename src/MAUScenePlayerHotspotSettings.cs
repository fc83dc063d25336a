using System;
using UnityEngine;

/// <summary>
/// A per-player hotspot entry, read by MAUSceneSettings through PlayerHotspots.
/// </summary>
[Serializable]
public class MAUScenePlayerHotspot
{
    public string HotspotName;
    public int PlayerNumber;
    public string ScreenCode;
    public GameObject ViewportPrefab;
    public string[] IncidentsToCheck;
}

public class MAUScenePlayerHotspotSettings : MonoBehaviour
{
    public MAUScenePlayerHotspot[] m_PlayerHotspots;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
