/*
 * Draws debug name labels over objects in screen space, in debug builds only. Start clones the
 * template into a fixed pool of hidden labels. On each Update, when the world's ShowDebug flag is
 * on, key 1 or 2 chooses whether labels go on interactable hotspots or on renderable scene
 * objects. The chosen targets fill the pool in order, and every label left over is hidden. Each
 * label is placed at the screen position that MAUResolutionManager computes from its target's
 * world position.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MAUDebugCanvasController : MonoBehaviour
{
    public GameObject m_TextTemplate;
    public int m_TotalDebugTexts = 20;

    List<GameObject> m_vDebugTexts = new List<GameObject>();

    int m_iDebugOption = 1;

    // Use this for initialization
    void Start ()
    { 
        // Outside debug builds no pool is made; Update returns on the same check, so the empty
        // pool is never indexed.
        if (!Debug.isDebugBuild)
        {
            return;
        }

        for(int i=0; i<m_TotalDebugTexts; i++)
        {
            GameObject obj = GameObject.Instantiate(m_TextTemplate) as GameObject;
            obj.transform.SetParent(transform);
            obj.transform.localScale = Vector3.one;
            obj.SetActive(false);
            m_vDebugTexts.Add(obj);
        }

        // The template is hidden after cloning so that only the pooled copies appear.
        m_TextTemplate.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!Debug.isDebugBuild || !MAUWorld.Instance.ShowDebug)
        {
            return;
        }

        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            // The option persists across frames and starts at 1.
            m_iDebugOption = 1;
        }
        else if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            m_iDebugOption = 2;
        }

        // Index of the next pooled label to fill; the final loop hides every label from here on.
        int iCounter = 0;

        if(m_iDebugOption == 1)
        {
            // Cursores
            foreach (MAUHotspot h in MAUHotspotManager.Instance.GetAllHotspots())
            {
                if (h != null && h.gameObject.activeInHierarchy)
                {
                    // Skip sub-hotspots si no estan con cursor encima - OR - Si es un hotspot normal y estamos en un viewport
                    if ((h.IsFocused && h.IsSubHotspot) || !h.IsSubHotspot)
                    {
                        if(h.GetComponent<Collider>() != null && h.GetComponent<Collider>().enabled)
                        {
                            // With no viewport open, only normal hotspots get labels; inside a
                            // viewport, only focused sub-hotspots do.
                            if ((MAUViewportManager.Instance.CurrentViewport == null && h.IsSubHotspot) || (MAUViewportManager.Instance.CurrentViewport != null && !h.IsSubHotspot))
                            {
                                continue;
                            }

                            Vector3 tempLocalPosition = MAUResolutionManager.GetCalcFinalScreenPosition(h.gameObject.transform.position);

                            m_vDebugTexts[iCounter].SetActive(true);
                            m_vDebugTexts[iCounter].GetComponent<Text>().text = h.FullName;
                            m_vDebugTexts[iCounter].GetComponent<Text>().color = Color.white;
                            m_vDebugTexts[iCounter].GetComponent<RectTransform>().anchoredPosition = new Vector2(tempLocalPosition.x, tempLocalPosition.y);

                            // The counter stops at the last index, so extra targets never index
                            // past the end of the pool.
                            if(iCounter < m_vDebugTexts.Count - 1)
                            {
                                iCounter++;
                            }
                        }
                    }
                }
            }
        }
        else if(m_iDebugOption == 2)
        {
            // Objetos 3D que puedan ser renderizables
            foreach (GameObject go in FindObjectsOfType<GameObject>())
            {
                // Mode 2 scans every GameObject each frame and keeps only those with a Renderer.
                if (go.GetComponent<Renderer>() == null)
                {
                    continue;
                }

                // Objects whose names start with any listed prefix, or that sit on the UI layer,
                // get no label.
                if(go.name.StartsWith("Inventory") || go.name.StartsWith("Bip") || go.name.StartsWith("Bone") || go.name.StartsWith("Plane") || go.name.StartsWith("MAU") || go.name.StartsWith("UI") || go.name.StartsWith("Chain") || go.layer == LayerMask.NameToLayer("UI"))
                {
                    continue;
                }

                Vector3 tempLocalPosition = MAUResolutionManager.GetCalcFinalScreenPosition(go.transform.position);

                m_vDebugTexts[iCounter].SetActive(true);
                m_vDebugTexts[iCounter].GetComponent<Text>().text = go.name;
                // Yellow marks scene objects, and white marks hotspots.
                m_vDebugTexts[iCounter].GetComponent<Text>().color = Color.yellow;
                m_vDebugTexts[iCounter].GetComponent<RectTransform>().anchoredPosition = new Vector2(tempLocalPosition.x, tempLocalPosition.y);

                if (iCounter < m_vDebugTexts.Count - 1)
                {
                    iCounter++;
                }
            }
        }

        for(int i=iCounter; i<m_vDebugTexts.Count; i++)
        {
            m_vDebugTexts[i].SetActive(false);
        }
    }
}
