/*
 * Whenever this component is enabled, restarts each listed object by deactivating it if it is
 * active and then activating it, skipping null entries.
 */
using UnityEngine;

public class MAUEnableGameObjectsOnEnable : MonoBehaviour 
{
    public GameObject[] GameObjectsToEnable;

    void OnEnable()
    {
        for(int i = 0; i < GameObjectsToEnable.Length; i++)
        {
            if (GameObjectsToEnable[i] == null)
                continue;

            // Turning an active object off first makes it run its disable and enable callbacks
            // again.
            if (GameObjectsToEnable[i].activeSelf)
            {
                GameObjectsToEnable[i].SetActive(false);
            }
            
            GameObjectsToEnable[i].SetActive(true);
        }
    }
}
