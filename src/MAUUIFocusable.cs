/*
 * Broadcasts GameEvent.UIFocusChange through MAUMessaging as the pointer interacts with this
 * object. Enter and touch press send the object itself, while exit, touch release and disabling
 * send the event with no argument. Every broadcast is skipped while MAUDialogCanvasInfo reports an
 * info dialog, unless m_force is set. Press and release act only in touch input mode, where they
 * also set and clear the cursor's currentFocusedUIGameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MAUUIFocusable : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler {
    /// <summary>
    /// When true, focus events are sent even while an info dialog is showing.
    /// </summary>
    public bool m_force;
    public void OnPointerEnter(PointerEventData eventData) {
        if (m_force || !MAUDialogCanvasInfo.isShowingInfoDialog) {
            MAUMessaging.Send(GameEvent.UIFocusChange, new object[] { gameObject });
        }
    }
    
    public void OnPointerExit(PointerEventData eventData) {
        if (m_force || !MAUDialogCanvasInfo.isShowingInfoDialog) {
            MAUMessaging.Send(GameEvent.UIFocusChange);
        }
    }
    
    public void OnDisable() {
        if (m_force || !MAUDialogCanvasInfo.isShowingInfoDialog) {
            MAUMessaging.Send(GameEvent.UIFocusChange);
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        if (MAUWorld.Instance != null && MAUWorld.Instance.InputMode == MAUInputMode.Touch) {
            if (m_force || !MAUDialogCanvasInfo.isShowingInfoDialog) {
                MAUWorld.Instance.UIController.Cursor.currentFocusedUIGameObject = gameObject;
                MAUMessaging.Send(GameEvent.UIFocusChange, new object[] { gameObject });
            }
        }
    }
    
    public void OnPointerUp(PointerEventData eventData) {
        if (MAUWorld.Instance != null && MAUWorld.Instance.InputMode == MAUInputMode.Touch) {
            if (m_force || !MAUDialogCanvasInfo.isShowingInfoDialog) {
                MAUWorld.Instance.UIController.Cursor.currentFocusedUIGameObject = null;
                MAUMessaging.Send(GameEvent.UIFocusChange);
            }
        }
    }
}
