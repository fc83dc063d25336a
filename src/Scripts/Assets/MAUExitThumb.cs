/*
 * Animates one exit thumbnail by scaling its mask object in response to broadcast events, matching
 * an event to itself by comparing the event's name parameter with this GameObject's name. Full
 * size is scale 540, the small size is 270 and hidden is 0, with durations and curves taken from
 * the shared manager. Listeners are added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class MAUExitThumb : MonoBehaviour {

    public MAUExitThumbsManager manager;
    public GameObject maskObject;

    TweenScale tween;

    private void Start()
    {
        MAUMessaging.AddListener(GameEvent.ShowExitThumb, OnShowExitThumb);
        MAUMessaging.AddListener(GameEvent.HideExitThumb, OnHideExitThumb);
        MAUMessaging.AddListener(GameEvent.ShowSmallExitThumb, OnShowSmallExitThumb);
        MAUMessaging.AddListener(GameEvent.ActiveGamepadHotspotUI, OnActiveGamepadHotspotUI);
    }

    private void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.ShowExitThumb, OnShowExitThumb);
        MAUMessaging.RemoveListener(GameEvent.HideExitThumb, OnHideExitThumb);
        MAUMessaging.RemoveListener(GameEvent.ShowSmallExitThumb, OnShowSmallExitThumb);
        MAUMessaging.RemoveListener(GameEvent.ActiveGamepadHotspotUI, OnActiveGamepadHotspotUI);
    }

    //Param0 = string nombre del exit?
    bool OnShowExitThumb(GameEvent gameEvent, object[] param)
    {
        if (param != null && param.Length > 0)
        {
            string name = (string)param[0];
            if (name == this.name)
            {
                tween = TweenScale.Begin(maskObject, manager.openAnimationTime, new Vector3(540f, 540f, 1), manager.openAnimationCurve);
            }
        }
        return false;
    }

    /// <summary>
    /// Hides the thumb whatever name the event carries, and only starts a tween when the mask is
    /// not already at zero width.
    /// </summary>
    bool OnHideExitThumb(GameEvent gameEvent, object[] param)
    {
        if (maskObject.transform.localScale.x > 0)
        {
            tween = TweenScale.Begin(maskObject, manager.closeAnimationTime, Vector3.zero, manager.closeAnimationCurve);
        }
        return false;
    }

    //Param0 = string nombre del exit?
    //Param1 = bool mostrar/ocultar
    bool OnShowSmallExitThumb(GameEvent gameEvent, object[] param)
    {
        // Needs exactly two parameters; the named thumb grows to the small size when show is true,
        // while every other thumb, and the named one when show is false, shrinks to zero.
        if (param != null && param.Length == 2)
        {
            string name = (string)param[0];
            bool show = (bool)param[1];
            if (name == this.name && show != false)
            {
                tween = TweenScale.Begin(maskObject, manager.openAnimationTime, new Vector3(270f, 270f, 1), manager.openAnimationCurve);
            }
            else
            {
                tween = TweenScale.Begin(maskObject, manager.closeAnimationTime, Vector3.zero, manager.closeAnimationCurve);
            }
        }
        return false;
    }

    bool OnActiveGamepadHotspotUI(GameEvent gameEvent, object[] param)
    {
        if (param != null && param.Length > 0)
        {
            MAUGamePadUIHotspot ui = (MAUGamePadUIHotspot)param[0];
            // The hotspot's own thumb grows to full size; any other thumb wider than the small
            // size shrinks to 270 instead of hiding, so one at 540 goes to 270 and one at 270 or 0
            // is left alone.
            if (!string.IsNullOrEmpty(ui.exitName) && ui.exitName == this.name)
            {
                tween = TweenScale.Begin(maskObject, manager.openAnimationTime, new Vector3(540f, 540f, 1), manager.openAnimationCurve);
            }
            else
            {
                if (maskObject.transform.localScale.x > 270f)
                {
                    tween = TweenScale.Begin(maskObject, manager.closeAnimationTime, new Vector3(270f, 270f, 1), manager.closeAnimationCurve);
                }
            }
        }
        return false;
    }
}
