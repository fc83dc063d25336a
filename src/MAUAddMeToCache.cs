using UnityEngine;

public class MAUAddMeToCache : MonoBehaviour
{
    // Awake no vale, puede ser que el awake del MAUWorld no se haya ejecutado aun
    void Start ()
    {
        if(MAUWorld.isLoaded)
        {
            MAUWorld.Instance.CacheGameObject(gameObject);
        }
        else
        {
            // MAUWorld may not be initialized yet, so caching waits for its initialized event
            // instead.
            MAUMessaging.AddListener( GameEvent.MAUWorldInitialized, OnMAUWorldInitialized, true );
        }
    }

    void OnDestroy()
    {
        // Skipped when the world is not loaded, so Instance is never touched during teardown.
        if (MAUWorld.isLoaded)
        {
            MAUWorld.Instance.RemoveFromCache(gameObject);
        }
    }

    bool OnMAUWorldInitialized( GameEvent gameEvent, object[] param )
    {
        MAUWorld.Instance.CacheGameObject( gameObject );

        return false;
    }
}
