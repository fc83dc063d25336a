/*
 * Shows a gamepad-only "Close" prompt that slides in under the active 3D viewport, slides away
 * again, and can close that viewport once the slide-out finishes. Game events registered in Start
 * call Show or Hide: a viewport finishing its open animation, dialogs starting and ending, input
 * locking, input-mode changes and the LT/RT triggers. Show picks the viewport and waits one frame,
 * then Show(bool) checks the blocking conditions before ShowAnimation tweens the first child into
 * view. Hide tweens that child out, and OnHideAnimEnd uses the flags Hide stored to hide the
 * viewport itself. The state field tracks the prompt through Hidden, Showing, Visible and Hidding.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MAUViewportButtonsController_Close : MonoBehaviour
{
    public RectTransform rect;

    /// <summary>
    /// Viewport the prompt sits under. Show() sets it, and it is cleared only when a forced close
    /// finishes in OnHideAnimEnd; most handlers do nothing while it is null.
    /// </summary>
    private MAUIViewport viewport;
    public MAUIViewport Viewport { get { return viewport; } }

    /// <summary>
    /// Every Hide call sets this and OnHideAnimEnd reads it. While it is true, Show(bool) refuses
    /// to show; once the hide ends, the viewport is closed and both flags return to their defaults.
    /// </summary>
    private bool m_forceCloseViewport = false;
    private bool m_animateCloseViewport = true;

    private MAUUITextWithButtons textWithButton;

    public AnimationCurve m_animInCurve;
    public AnimationCurve m_animOutCurve;

    public float delayBeforeShow = 0.15f;
    public float aniShowTime = 0.15f;
    public float aniHideTime = 0.15f;

    /// <summary>
    /// The prompt's own animation state, separate from the viewport's; Hide branches on it, and
    /// OnDialogBegins hides only from Visible.
    /// </summary>
    private UIElementState state = UIElementState.Hidden;

    // Use this for initialization
    void Start ()
    {
        rect = GetComponent<RectTransform>();
        MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, OnOpenViewport);
        MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
        MAUMessaging.AddListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
        MAUMessaging.AddListener(GameEvent.LockInputChange, OnLockInputChange);
        MAUMessaging.AddListener(GameEvent.InputModeChange, OnInputModeChanged);
        MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEnds);
        MAUMessaging.AddListener(GameEvent.DialogStarts, OnDialogBegins);

        // The first child carries the text and is the object both tweens move; rect itself is only
        // resized and placed.
        textWithButton = transform.GetChild(0).GetComponent<MAUUITextWithButtons>();
    }

    /// <summary>
    /// Each listener added in Start is removed here, so no handler of a destroyed object stays
    /// registered.
    /// </summary>
    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, OnOpenViewport);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
        MAUMessaging.RemoveListener(GameEvent.LockInputChange, OnLockInputChange);
        MAUMessaging.RemoveListener(GameEvent.InputModeChange, OnInputModeChanged);
        MAUMessaging.RemoveListener(GameEvent.DialogEnds, OnDialogEnds);
        MAUMessaging.RemoveListener(GameEvent.DialogStarts, OnDialogBegins);
    }

    // Update is called once per frame
    void Update ()
    {
        if (viewport != null)
        {
            // While the viewport animates its frame moves, so the prompt is placed again every
            // frame to follow it; at rest it keeps its last position.
            if (viewport.State == UIElementState.Showing || viewport.State == UIElementState.Hidding)
            {
                Reposition();
            }
        }
    }

    public void Show()
    {
        // During a conversation the prompt belongs under the main character's viewport instead of
        // whichever viewport is current.
        if (!MAUDialogManager.Instance.IsShowingConversation)
        {
            viewport = MAUViewportManager.Instance.CurrentViewport;
        }
        else
        {
            viewport = MAUViewportManager.Instance.MainCharacterViewport;
        }

        // Waiting a frame lets a dialog that starts in the same frame set IsShowingDialog first,
        // so the prompt is not shown only to be hidden again.
        StartCoroutine(ShowWaitingOneFrameToDetectDialogs());
    }

    private void Show(bool delay)
    {
        // The prompt is shown only for gamepad input; in other modes this does nothing and state
        // stays as it was.
        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
        {
            if (viewport == null || MAUViewportManager.Instance.CurrentViewport == null)
                return;

            // Any one of these blocks the prompt: click exit disabled for conversations, the
            // viewport marked to avoid closing by click, locked input, an open dialog, a focused
            // inventory item, a hidden or hiding viewport, or a pending forced close.
            if (!MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled
                || MAUViewportManager.Instance.AvoidCloseViewportWithClick
                || MAUWorld.Instance.LockInput || MAUDialogManager.Instance.IsShowingDialog
                || MAUInventoryManager.Instance.CurrentInventory.IsItemFocused
                || viewport.State == UIElementState.Hidden || viewport.State == UIElementState.Hidding
                || m_forceCloseViewport)
            {
                return;
            }

            Reposition();

            if (delay)
                Invoke("ShowAnimation", delayBeforeShow);
            else
                ShowAnimation();
        }
    }

    private void ShowAnimation()
    {
        state = UIElementState.Showing;

        TweenPosition pTween = null;

        // The target is the centre of rect raised by 6 units; for a 400 by 40 rect that is (200,
        // 26).
        Vector2 pos = new Vector2(rect.GetWidth() * 0.5f, rect.GetHeight() * 0.5f + 6);
        if (!MAUDialogManager.Instance.IsShowingConversation)
        {
            textWithButton.ShowText(MAUWorld.Instance.Script.GetGeneralStringText("Close", string.Empty), TextAlignment.Center, 0, null, MAUWorld.Instance.UIController.GetLanguageFontSizeFloatingText());
        }
        else
        {
            textWithButton.ShowText(MAUWorld.Instance.Script.GetGeneralStringText("CloseConversation", string.Empty), TextAlignment.Center, 0, null, MAUWorld.Instance.UIController.GetLanguageFontSizeFloatingText());
        }

        pTween = TweenPositionUI.Begin(transform.GetChild(0).gameObject, aniShowTime, pos);
        // state becomes Visible only when the slide-in ends; until then it stays Showing.
        pTween.onFinished.Add(new EventDelegate(OnShowAnimEnd, true));
    }

    public void Hide(bool forceCloseViewport = false, bool animateCloseViewport = true)
    {
        // These are stored even when no hide runs, because OnHideAnimEnd reads them on every path
        // below.
        m_forceCloseViewport = forceCloseViewport;
        m_animateCloseViewport = animateCloseViewport;

        if (state == UIElementState.Showing || state == UIElementState.Visible)
        {
            state = UIElementState.Hidding;

            // The slide-out target keeps the horizontal centre but moves to a fixed y of 110.
            Vector2 pos = new Vector2(rect.GetWidth() * 0.5f, 110);

            if (animateCloseViewport)
            {
                var pTween = TweenPositionUI.Begin(transform.GetChild(0).gameObject, aniHideTime, pos);
                pTween.onFinished.Add(new EventDelegate(OnHideAnimEnd, true));
            }
            else
            {
                transform.GetChild(0).GetComponent<RectTransform>().localPosition = pos;
                OnHideAnimEnd();
            }
        }
        else if (state == UIElementState.Hidden)
        {
            // The prompt is already hidden, but the end handler still runs so that a requested
            // forced close of the viewport happens.
            OnHideAnimEnd();
        }
        else if (state == UIElementState.Hidding)
        {
            // The prompt is already hiding: any TweenPosition on this object has its callbacks
            // cleared and is disabled, then the hide completes at once with the newly stored
            // flags.
            TweenPosition pTween = GetComponent<TweenPosition>();
            if (pTween != null)
            {
                pTween.onFinished.Clear();
                pTween.enabled = false;
            }

            OnHideAnimEnd();
        }
    }

    IEnumerator ShowWaitingOneFrameToDetectDialogs()
    {
        yield return null;
        if (!MAUDialogManager.Instance.IsShowingDialog)
            Show(false);
    }

    private bool OnDialogBegins(GameEvent gameEvent, params object[] param)
    {
        if (state == UIElementState.Visible)
        {
            Hide();
        }

        return false;
    }

    private bool OnDialogEnds(GameEvent gameEvent, params object[] param)
    {
        // Goes straight to the checked show, without the one-frame wait and without choosing a new
        // viewport.
        Show(false);

        return false;
    }

    private bool OnOpenViewport(GameEvent gameEvent, params object[] param)
    {
        // The payload only has to be non-empty; its contents are not read.
        if (param != null && param.Length > 0)
        {
            Show();
        }

        return false;
    }

    private bool OnGamepadButtonPressed(GameEvent gameEvent, params object[] param)
    {
        if (viewport == null)
            return false;

        if (param.Length != 1)
            return false;

        // The payload is a single value, cast through int to the button enum.
        MAUGamePadButton buttonPressed = (MAUGamePadButton)(int)param[0];

        switch(buttonPressed)
        {
            // Pressing either trigger while the inventory is open slides the prompt away;
            // releasing it, below, brings the prompt back.
            case MAUGamePadButton.LT:
            case MAUGamePadButton.RT:
                if (MAUInventoryManager.Instance.IsShowing)
                {
                    Hide(forceCloseViewport: false, animateCloseViewport: true);
                }
                break;
        }

        return false;
    }

    private bool OnGamepadButtonReleased(GameEvent gameEvent, params object[] param)
    {
        if (viewport == null)
            return false;

        if (param.Length != 1)
            return false;

        MAUGamePadButton buttonReleased = (MAUGamePadButton)(int)param[0];

        if (buttonReleased == MAUGamePadButton.LT || buttonReleased == MAUGamePadButton.RT)
        {
            if (MAUInventoryManager.Instance.IsShowing)
            {
                Show();
            }
        }

        return false;
    }

    private void OnShowAnimEnd()
    {
        state = UIElementState.Visible;
    }

    private void OnHideAnimEnd()
    {
        state = UIElementState.Hidden;

        // A forced close hides the viewport using the stored animate flag and then forgets it, so
        // later events ignore it until Show runs again.
        if (m_forceCloseViewport)
        {
            if (viewport != null)
            {
                (viewport as MAUViewport3D).LaunchHideAnimation(m_animateCloseViewport);
                viewport = null;
            }

            m_forceCloseViewport = false;
            m_animateCloseViewport = true;
        }
    }

    private void Reposition()
    {
        if (viewport != null)
        {
            rect.SetWidth(viewport.OriginalWidth);
            ViewportFrame vpFrame = (viewport as MAUViewport3D).GetViewportFrame();
            // Centres the prompt under the viewport and puts it one prompt height below the frame,
            // raised 16 units. For OriginalX 100, width 400, height 40 and frame y -300: x = 100 +
            // 200 - 200 = 100 and y = -300 - 40 + 16 = -324.
            rect.anchoredPosition = new Vector2(viewport.OriginalX + viewport.OriginalWidth * 0.5f - rect.GetWidth() * 0.5f,
                vpFrame.rect.anchoredPosition.y - rect.GetHeight() + 16);
        }
    }

    private bool OnLockInputChange(GameEvent gameEvent, params object[] param)
    {
        if (viewport == null)
            return false;

        // Locking input hides the prompt; unlocking retries the show, which still applies every
        // blocking check.
        if (MAUWorld.Instance.LockInput)
        {
            Hide();
        }
        else
        {
            Show(false);
        }

        return false;
    }

    private bool OnInputModeChanged(GameEvent gameEvent, params object[] param)
    {
        if (param.Length < 1)
            return false;

        // Gamepad mode shows the prompt if a viewport is open. Mouse mode hides it without
        // animation and without closing the viewport. Any other mode is ignored.
        MAUInputMode inputMode = (MAUInputMode)(int)param[0];
        switch (inputMode)
        {
            case MAUInputMode.GamePad:
                if (MAUViewportManager.Instance.CurrentViewport != null)
                {
                    Show();
                }
                break;
            case MAUInputMode.Mouse:
                Hide(false, false);
                break;
        }

        return false;
    }

}
