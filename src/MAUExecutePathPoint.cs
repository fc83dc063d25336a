/*
 * Path point whose arrival callbacks are invoked by OnArrive with a null event argument.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class MAUExecutePathPoint : MonoBehaviour
{
    public EventTrigger.TriggerEvent onArriveExecute;
    
    public void OnArrive()
    {
        if (onArriveExecute != null)
            onArriveExecute.Invoke(null);        
    }
}
