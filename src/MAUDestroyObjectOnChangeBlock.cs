using UnityEngine;
using UnityEngine.SceneManagement;

/*
Vamos a destruir los GameObjects adjuntos a este script en el momento en el que cambie el bloque, así evitamos tener que modificar el figaro y todos los script que los llaman, con una única modificación en el script que asocía el
bloque será suficiente 
*/
public class MAUDestroyObjectOnChangeBlock : MonoBehaviour
{
    /// <summary>
    /// Primera letra del nombre de la escena que asociará el objeto
    /// </summary>
    string goBlock;    
    /// <summary>
    ///  Asociar nombre del bloque cuando se va a cargar, suscribirse a eventos
    /// </summary>
    void Awake()
    {
        // Captured in Awake, so the block is the one active when this object wakes.
        goBlock = CurrentBlock;
        // Any game load destroys the object, whatever the block.
        MAUMessaging.AddListener(GameEvent.LoadingGame, DestroyGameObject);
        MAUMessaging.AddListener(GameEvent.LevelFullyLoaded, CheckIfBlockChange);
    }

    string CurrentBlock
    {
        // The block is the first character of the active scene name, e.g. scenes "A12" and "A3"
        // share block "A".
        get { return SceneManager.GetActiveScene().name.Substring(0, 1); }
    }
    
    bool BlockChanged()
    {
        // Arriving at the Loading scene always counts as a block change.
        if (MAUWorld.Instance.CurrentLoadedScene == "Loading") 
        {
			return true;
		}
		return goBlock != CurrentBlock;
    }
    /// <summary>
    ///   Si ha cambiado de bloque se toma el evento de que ha cargado el nivel para destruir el gameObject
    /// </summary>
    bool CheckIfBlockChange(GameEvent gameEvent, object[] param)
    {
        if (BlockChanged())
        {
            // Reuses the teardown path so both listeners are removed before destroying.
            DestroyGameObject(GameEvent.LevelFullyLoaded, null);
        }
        return false;
    }    
    /// <summary>
    /// Se desuscribe de los eventos y destruye el GameObject si todavía existe
    /// </summary>
    bool DestroyGameObject(GameEvent gameEvent, object[] param)
    {
        MAUMessaging.RemoveListener(GameEvent.LoadingGame, DestroyGameObject);
        MAUMessaging.RemoveListener(GameEvent.LevelFullyLoaded, CheckIfBlockChange);
        // Unity's overloaded null check also catches a component or object that was already
        // destroyed.
        if (this != null && gameObject != null)
        {
            Destroy(gameObject);
        }

        return false;
    }
    /// <summary>
    /// Desubscribirse del evento en caso de que hayamos destruido el GameObject al cargar el bloque para evitar dobles ejecucines
    /// </summary>
    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.LoadingGame, DestroyGameObject);
        MAUMessaging.RemoveListener(GameEvent.LevelFullyLoaded, CheckIfBlockChange);
    }
}
