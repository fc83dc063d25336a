/*
 * Shows a hint image over the centre of a 3D viewport and keeps it blinking until hidden. Show
 * marks it Showing and, after one second, sets a flag that Update turns into ShowInternal once no
 * dialog is working and input is unlocked. ShowInternal picks a sprite by input mode and viewport
 * type and starts a cycle through the SetState coroutine. The cycle fades in, stays shown three
 * seconds, fades out, stays hidden one second, then fades in again. Update applies the colour fade
 * each frame and starts each wait when a fade ends. The tip also hides the inventory while it
 * shows and can show it again when hidden.
 */
#region Includes

using UnityEngine;
using UnityEngine.UI;
using System.Collections;

#endregion Includes

public class MAUViewportTip : MonoBehaviour
{
    #region Public Variables

    /// <summary>
    /// True from Show until Hide. It blocks repeated Show calls and is what lets a finished
    /// fade-out start the next fade-in.
    /// </summary>
    public bool Showing { get; set; }

    #endregion Public Variables

    #region Private Variables

    private Image image;
    /// <summary>
    /// The current colour fade, or null when none runs. Update copies its value into the image and,
    /// once it is done, moves state on and clears it.
    /// </summary>
    private MAUAnimatedColor fadeAni;
    private MAUViewportTipState state;
    private MAUViewport3D viewport;
    /// <summary>
    /// Set by TryShow and consumed by Update, which holds it until dialogs stop and input unlocks.
    /// </summary>
    private bool tryShow;

    #endregion Private Variables

    #region Unity's Methods

    private void Start()
    {
        image = GetComponent<Image>();
        Showing = false;
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private void Update()
    {
        if (!MAUDialogManager.Instance.IsWorking && !MAUWorld.Instance.LockInput && tryShow)
        {
            ShowInternal();
            tryShow = false;
        }
        if (fadeAni != null)
        {
            if (!fadeAni.IsDone)
            {
                image.color = fadeAni.Value;
            }
            else
            {
                // A finished fade-in waits 3 seconds before fading out. A finished fade-out waits
                // 1 second before fading in, but only while Showing, so after Hide the cycle ends.
                if (state == MAUViewportTipState.FadingIn)
                {
                    state = MAUViewportTipState.WaitingWhileShowing;
                    StartCoroutine(SetState(MAUViewportTipState.FadingOut, 3f));
                }
                else if (state == MAUViewportTipState.FadingOut && Showing)
                {
                    state = MAUViewportTipState.WaitingWhileHidden;
                    StartCoroutine(SetState(MAUViewportTipState.FadingIn, 1f));
                }
                fadeAni = null;
            }
        }
    }

    private IEnumerator SetState(MAUViewportTipState s, float time)
    {
        yield return new WaitForSeconds(time);
        state = s;
        // The state changes only after the wait. Each fade runs linearly for 1.2 seconds from the
        // image's current colour.
        if (state == MAUViewportTipState.FadingOut)
        {
            fadeAni = new MAUAnimatedColor(image.color, Color.clear, 1.2f);
            fadeAni.EasingType = MAUEasingType.Linear;
        }
        else if (state == MAUViewportTipState.FadingIn)
        {
            fadeAni = new MAUAnimatedColor(image.color, Color.white, 1.2f);
            fadeAni.EasingType = MAUEasingType.Linear;
        }
    }

    #endregion Unity's Methods

    #region Public Methods

    public void Show(MAUViewport3D vp)
    {
        if (!Showing)
        {
            Showing = true;
            viewport = vp;
            // The one-second delay uses Invoke; ShowInternal checks Showing again, so a Hide in
            // between keeps the tip from appearing.
            Invoke("TryShow", 1f);
        }
    }

    public void TryShow()
    {
        tryShow = true;
    }

    public void ShowInternal()
    {
        if (Showing)
        {
            Sprite spr = null;
            string type = string.Empty;
            // Input mode picks the sprite folder and file prefix. With mouse input and a Character
            // viewport the path is UI/ViewportTips/PC/PC_Info_HOTSPOT_Character.
            switch (MAUWorld.Instance.InputMode)
            {
                case MAUInputMode.Mouse:
                    type = "PC";
                    break;
                case MAUInputMode.GamePad:
                    type = "Console";
                    break;
                case MAUInputMode.Touch:
                    type = "Touch";
                    break;
            }
            switch (viewport.Type)
            {
                case Viewport3DType.Character:
                    spr = Resources.Load<Sprite>("UI/ViewportTips/" + type + "/" + type + "_Info_HOTSPOT_Character");
                    break;
                case Viewport3DType.Items:
                    spr = Resources.Load<Sprite>("UI/ViewportTips/" + type + "/" + type + "_Info_HOTSPOT_Item");
                    break;
                case Viewport3DType.CameraPathHorizontal:
                    spr = Resources.Load<Sprite>("UI/ViewportTips/" + type + "/" + type + "_Info_HOTSPOT_Camera_Path_Horizontal");
                    break;
                case Viewport3DType.CameraPathVertical:
                    spr = Resources.Load<Sprite>("UI/ViewportTips/" + type + "/" + type + "_Info_HOTSPOT_Camera_Path_Vertical");
                    break;
                case Viewport3DType.Panning2D:
                    spr = Resources.Load<Sprite>("UI/ViewportTips/" + type + "/" + type + "_Info_HOTSPOT_2D");
                    break;
            }

            // Without a sprite, only a warning is logged and no fade starts, but the inventory
            // step below still runs.
            if (spr != null)
            {
                image.sprite = spr;
                // The tip is centred on the viewport, with y negated, and mapped through the
                // reference resolution.
                image.rectTransform.anchoredPosition = MAUResolutionManager.GetPointUsingReferenceResolution(new Vector3(viewport.X + viewport.Width * 0.5f, -(viewport.Y + viewport.Height * 0.5f)));
                StartCoroutine(SetState(MAUViewportTipState.FadingIn, 1f));
            }
            else
            {
                Debug.LogWarning("[MAUViewportTip] No hay imagen para el ViewportTip de tipo: "+ viewport.Type);
            }

            // Oculta el inventario mientras se muestra el Viewport Tip
            if (viewport.Type != Viewport3DType.Items)
            {
                MAUMessaging.Send(GameEvent.ShowInventory, new object[] { false });
            }
        }
    }

    public void Hide(bool animate, bool showInventoryAfterHide = true)
    {
        if (Showing)
        {
            // Cancelling pending waits and setting state to Idle means the end of a running fade
            // starts no further step.
            StopAllCoroutines();
            state = MAUViewportTipState.Idle;
            Showing = false;
            if (animate)
            {
                fadeAni = new MAUAnimatedColor(image.color, Color.clear, 1.2f);
                fadeAni.EasingType = MAUEasingType.SineEaseOut;
            }
        }

        // Without animation the image is cleared at once; this also runs when the tip was not
        // showing.
        if (!animate)
        {
            image.color = Color.clear;
            fadeAni = null;
        }

        // Muestra el inventario (si está configurado para ser mostrado) después de ocultar el Viewport Tip
        if (viewport != null && viewport.AlwaysShowInventory)
        {
            if (showInventoryAfterHide)
            {
                MAUMessaging.Send(GameEvent.ShowInventory, new object[] { true });
            }
        }
    }

    #endregion Public Methods
}
