/*
 * Clones its own GameObject at start, keeping the same name, parent and local position, and links
 * the clone's hotspot to a different parent hotspot.
 */
using UnityEngine;

public class MAUDuplicateHotspotAccordingToPlayer : MonoBehaviour {
    public MAUHotspot m_DuplicatedParentHotspot;

    // Use this for initialization
    void Start () {
        GameObject hotspotGO = Instantiate(gameObject);
        hotspotGO.name = gameObject.name;
        hotspotGO.transform.SetParent(gameObject.transform.parent);
        hotspotGO.transform.localPosition = gameObject.transform.localPosition;
        MAUHotspot hotspot = hotspotGO.GetComponent<MAUHotspot>();
        hotspot.m_ParentHotspot = m_DuplicatedParentHotspot;

        // Without this removal, the clone's Start would clone again, endlessly.
        Destroy(hotspotGO.GetComponent<MAUDuplicateHotspotAccordingToPlayer>());
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
