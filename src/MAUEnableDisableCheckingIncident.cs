/*
 * Every frame, once every listed incident passes the check, asks the world to enable one set of
 * objects and disable another. On any frame where an incident fails, it does nothing.
 */
using UnityEngine;

public class MAUEnableDisableCheckingIncident : MonoBehaviour 
{
    public string[] m_IncidentsToCheck;
    public GameObject[] m_EnableObjects;
    public GameObject[] m_DisableObjects;

    public string[] IncidentsToCheck
    {
        get 
        { 
            return m_IncidentsToCheck;
        }
    }

	void Start () 
    {
	
	}

    void Update()
    {
        // A null incident list counts as satisfied, so the objects are toggled on every frame.
        if (IncidentsToCheck != null)
        {
            foreach (string incident in IncidentsToCheck)
            {
                if (!MAUUtils.CheckIncident(incident))
                    return;
            }
        }

        if (m_EnableObjects != null)
        {
            for (int i = 0; i < m_EnableObjects.Length; i++)
            {
                MAUWorld.Instance.EnableGameObject(m_EnableObjects[i]);
            }
        }

        if (m_DisableObjects != null)
        {
            for (int i = 0; i < m_DisableObjects.Length; i++)
            {
                MAUWorld.Instance.DisableGameObject(m_DisableObjects[i]);
            }
        }
    }
}
