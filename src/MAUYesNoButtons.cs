/*
 * Forwards the end of the yes and no buttons' animations to two events assigned in the inspector,
 * each invoked with null event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MAUYesNoButtons : MonoBehaviour
{
    public MAUInterfaceButton buttonYes;
    public MAUInterfaceButton buttonNo;
    public EventTrigger.TriggerEvent onYesClicked;
    public EventTrigger.TriggerEvent onNoClicked;

    /// <summary>
    /// Kept so OnDestroy can remove exactly the listeners Start added.
    /// </summary>
    private UnityAction<BaseEventData> yesListener;
    private UnityAction<BaseEventData> noListener;

    // Use this for initialization
    void Start ()
    {
        if (buttonYes != null)
        {
            yesListener = (eventData) => {
                OnYesClicked();
            };
            // Hooked to the button's animation-end callback, so the yes event fires only once that
            // callback is raised.
            buttonYes.m_OnEndAnim_callback.AddListener(yesListener);
        }

        if (buttonNo != null)
        {
            noListener = (eventData) => {
                OnNoClicked();
            };
            buttonNo.m_OnEndAnim_callback.AddListener(noListener);
        }
    }

    void OnDestroy()
    {
        if (buttonYes != null && yesListener != null)
            buttonYes.m_OnEndAnim_callback.RemoveListener(yesListener);

        if (buttonNo != null && noListener != null)
            buttonNo.m_OnEndAnim_callback.RemoveListener(noListener);
    }

    public void OnYesClicked()
    {
        // Public so it can also be called directly; an unassigned event is skipped.
        if(onYesClicked != null)
        {
            onYesClicked.Invoke(null);
        }
    }

    public void OnNoClicked()
    {
        if (onNoClicked != null)
        {
            onNoClicked.Invoke(null);
        }
    }
}
