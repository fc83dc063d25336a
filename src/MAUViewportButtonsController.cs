/*
 * Shows helper buttons above the current 3D viewport: a gamepad variant with talk and explore
 * labels under the first child, and a pointer variant under the second. Show(viewport) waits one
 * frame and, if a dialog is running, defers until DialogEnds; the panel is then placed over the
 * viewport frame and tweened in. Tween callbacks move the state to Visible or Hidden. Hide also
 * hides the main viewport's close-button controller and can close the viewport once its tween
 * ends. Gamepad presses act only while the panel is Visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MAUViewportButtonsController : MonoBehaviour
{
    // Rect where is placed the helper buttons
    public RectTransform rect;
    // Individual rects (helper buttons)
    public RectTransform buttonConversation;
    public RectTransform buttonView;

    // Viewport to use
    MAUIViewport viewport;

    // Buttons
    public MAUInterfaceButton conversationButton;
    public MAUInterfaceButton viewCharacterButton;
    bool lockShowButtons = false;

    // Parameters
    public float yFrameOffset = 3f;         // Offset applied to the frame. Similar to the one used in MAUUIController
    public float delayBeforeShow = 0.15f;
    public MAUEasingType aniShowEase = MAUEasingType.SineEaseIn;
    public float aniShowTime = 0.15f;
    public MAUEasingType aniHideEase = MAUEasingType.SineEaseOut;
    public float aniHideTime = 0.15f;

    UIElementState state = UIElementState.Hidden;
    public float visibleYoffset = -4f;

    public AnimationCurve m_animInCurve;
    public AnimationCurve m_animOutCurve;
    
    /// <summary>
    /// Hide sets these and OnHideAnimEnd consumes them, then resets both.
    /// </summary>
    bool forceCloseViewportAfterAnimation = false;
    bool animateCloseViewport = true;

    void Start()
    {
        rect = GetComponent<RectTransform>();
        MAUMessaging.AddListener(GameEvent.InputModeChange, new MAUMessaging.Callback(OnInputModeChange));
         MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, new MAUMessaging.Callback(OnGamepadButtonPressed));
         MAUMessaging.AddListener(GameEvent.GamepadButtonReleased, new MAUMessaging.Callback(OnGamepadButtonReleased));
    }

    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.InputModeChange, new MAUMessaging.Callback(OnInputModeChange));
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, new MAUMessaging.Callback(OnGamepadButtonPressed));
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonReleased, new MAUMessaging.Callback(OnGamepadButtonReleased));
    }
    /// <summary>
    /// While the viewport animates, the panel is moved every frame to stay on the top edge of the
    /// frame; once the viewport is Visible or Hidden, the panel stays where it was.
    /// </summary>
    void Update() {
        if (viewport != null) {
            // Follow the frame
            if (viewport.State == UIElementState.Showing || viewport.State == UIElementState.Hidding) {
                ViewportFrame frame = (viewport as MAUViewport3D).GetViewportFrame();
                rect.anchoredPosition = new Vector2(
                    viewport.OriginalX + (viewport.OriginalWidth * 0.5f) - rect.GetWidth() * 0.5f,
                    frame.rect.anchoredPosition.y + frame.rect.GetHeight());
            }
        }
    }

    /// <summary>
    /// Clears any lock from LockShowButtons. The one-frame wait lets a dialog that starts in the
    /// same frame show up in IsWorking.
    /// </summary>
    public void Show(MAUViewport3D _viewport)
    {
        viewport = _viewport;
        lockShowButtons = false;
        StartCoroutine(ShowWaitingOneFrameToDetectDialogs());
    }

    IEnumerator ShowWaitingOneFrameToDetectDialogs()
    {
        yield return null;
        if (!MAUDialogManager.Instance.IsWorking) {
            Show(true);
        } else {
            // OnDialogEnds shows the panel without delay and removes itself, so each registration
            // fires once.
            MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEnds);
        }
    }

    bool OnDialogEnds(GameEvent gameEvent, object[] param)
    {
        Show(false);
        MAUMessaging.RemoveListener(GameEvent.DialogEnds, OnDialogEnds);
        return false;
    }

    // Show the helper buttons over the viewport. By default, with a delay
    public void Show(bool delay)
    {
        if (viewport == null)
            return;

        // Matching the width to the viewport makes x equal OriginalX: for OriginalX 100 and width
        // 400, x = 100 + 200 - 200 = 100. The y value is the top of the frame, its y plus its
        // height.
        rect.SetWidth(viewport.OriginalWidth);
        ViewportFrame frame = (viewport as MAUViewport3D).GetViewportFrame();
        rect.anchoredPosition = new Vector2(
                    viewport.OriginalX + (viewport.OriginalWidth * 0.5f) - rect.GetWidth() * 0.5f,
                    frame.rect.anchoredPosition.y + frame.rect.GetHeight());

        // Invoke finds ShowAnimation by its name string, so the two must stay in step.
        if (delay)
            Invoke("ShowAnimation", delayBeforeShow);
        else
            ShowAnimation();
    }

    void ShowAnimation()
    {
        // While locked, nothing moves and the state is unchanged. Only the child for the current
        // input mode is tweened to half the panel's width and height; in gamepad mode its labels
        // are first refreshed from the localized Talk and Explore strings. The state becomes
        // Visible only when that tween ends.
        if (!lockShowButtons) {
            state = UIElementState.Showing;
            TweenPosition tween = null;

            Vector2 destination = new Vector2(rect.GetWidth() * 0.5f, rect.GetHeight() * 0.5f);

            // Activate proper buttons
            if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad) {
                string talkString = MAUWorld.Instance.Script.GetGeneralStringText("Talk", string.Empty);
                string viewString = MAUWorld.Instance.Script.GetGeneralStringText("Explore", string.Empty);
                transform.GetChild(0).GetChild(0).GetComponent<MAUUITextWithButtons>().ShowText(talkString, TextAlignment.Right, 0, null, MAUWorld.Instance.UIController.GetLanguageFontSizeFloatingText());
                transform.GetChild(0).GetChild(1).GetComponent<MAUUITextWithButtons>().ShowText(viewString, TextAlignment.Left, 0, null, MAUWorld.Instance.UIController.GetLanguageFontSizeFloatingText());
                tween = TweenPositionUI.Begin(transform.GetChild(0).gameObject, aniShowTime, destination);
            } else {
                tween = TweenPositionUI.Begin(transform.GetChild(1).gameObject, aniShowTime, destination);
            }

            tween.onFinished.Add(new EventDelegate(OnShowAnimEnd));
        }
    }

    void OnShowAnimEnd()
    {
        state = UIElementState.Visible;
    }

    /// <summary>
    /// If the hide was asked to close the viewport, the viewport's hide animation starts and the
    /// reference is dropped, so Update and gamepad handling ignore it until the next Show.
    /// </summary>
    void OnHideAnimEnd()
    {
        state = UIElementState.Hidden;

        if (forceCloseViewportAfterAnimation) {
            forceCloseViewportAfterAnimation = false;
            (viewport as MAUViewport3D).LaunchHideAnimation(animateCloseViewport);
            viewport = null;

            animateCloseViewport = true;
        }
    }

    /// <summary>
    /// Both children slide to y -100, so whichever one was showing leaves, but only the child for
    /// the current input mode carries the end callback.
    /// </summary>
    public void Hide(bool forceCloseViewport, bool animate = true)
    {
        state = UIElementState.Hidding;
        forceCloseViewportAfterAnimation = forceCloseViewport;
        animateCloseViewport = animate;
        
        // Close the close button in the main viewport also
        MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsControllerClose.Hide(forceCloseViewport, animate);

        TweenPosition tween = null;
        Vector2 destination = new Vector2(rect.GetWidth() * 0.5f, -100);
        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad) {
            tween = TweenPositionUI.Begin(transform.GetChild(0).gameObject, aniHideTime, destination);
            TweenPositionUI.Begin(transform.GetChild(1).gameObject, aniHideTime, destination);
        } else {
            tween = TweenPositionUI.Begin(transform.GetChild(1).gameObject, aniHideTime, destination);
            TweenPositionUI.Begin(transform.GetChild(0).gameObject, aniHideTime, destination);
        }

        tween.onFinished.Add(new EventDelegate(OnHideAnimEnd));
    }

    /// <summary>
    /// If the action will not open a conversation, a DialogEnds listener is added so the buttons
    /// come back after the dialog.
    /// </summary>
    public void OnConversationButton()
    {
        MAUActionOpenConversation action = MAUViewportManager.Instance.CurrentViewport.UnityGameObject.GetComponent<MAUActionOpenConversation>();
        if (action != null) {
            MAUTutorial.Instance.flags.userPressTalkOrSearch = true;
            if (!action.ActionMustOpenConversation()) {
                MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEnds, true);
            }
            action.OnAction();
        } else {
            Debug.LogError("[MAUUIController][OnConversationButton] MAUActionOpenConversation not found! Add it to the same GameObject of the current viewport");
        }
    }

    /// <summary>
    /// The action receives this controller's viewport as CallerViewport before it runs.
    /// </summary>
    public void OnViewCharacterButton()
    {
        MAUActionOpenViewport action = MAUViewportManager.Instance.CurrentViewport.UnityGameObject.GetComponent<MAUActionOpenViewport>();
        if (action != null) {
            MAUTutorial.Instance.flags.userPressTalkOrSearch = true;
            action.CallerViewport = viewport;
            action.OnAction();
        } else {
            Debug.LogError("[MAUUIController][OnViewCharacterButton] MAUActionOpenViewport not found! Add it to the same GameObject of the current viewport");
        }
    }

    bool OnGamepadButtonPressed(GameEvent gameEvent, object[] param)
    {
        // Returns true only for Accept and ViewCharacter, which hide the buttons without closing
        // the viewport before acting. LT and RT hide the buttons while the inventory is showing;
        // param[0] must be a MAUGamePadButton.
        if (state != UIElementState.Visible || viewport == null)
            return false;

        if (param.Length != 1)                          // Safe checking
            return false;

        MAUGamePadButton btn = (MAUGamePadButton)param[0];
        switch (btn) {
            case MAUGamePadButton.Accept:
                Hide(false, true);
                OnConversationButton();
                return true;

            case MAUGamePadButton.ViewCharacter:
                Hide(false, true);
                OnViewCharacterButton();
                return true;

            case MAUGamePadButton.LT:
            case MAUGamePadButton.RT:
                if (MAUInventoryManager.Instance.IsShowing) {
                    // It is better to reactivate the animation. There is something
                    // wrong with the tweens
                    Hide(false, true);
                }
                break;
        }
        return false;
    }

    bool OnGamepadButtonReleased(GameEvent gameEvent, object[] param)
    {
        // Unlike the press handler, this works in any panel state. Releasing LT or RT shows the
        // buttons again only if the inventory is open without its item list and the viewport is
        // Visible.
        if (viewport == null)
            return false;

        if (param.Length != 1)                          // Safe checking
            return false;

        MAUGamePadButton btn = (MAUGamePadButton)param[0];
        switch (btn) {
            case MAUGamePadButton.LT:
            case MAUGamePadButton.RT:
                if (MAUInventoryManager.Instance.IsShowing && !MAUInventoryManager.Instance.UseWindowController.ShowingItems && viewport.State == UIElementState.Visible) {
                    ShowAnimation();
                }
                break;
        }
        return false;
    }

    bool OnInputModeChange(GameEvent gameEvent, object[] param)
    {
        if (param.Length == 1) {
            MAUInputMode mode = (MAUInputMode)param[0];
            bool isPad = (mode == MAUInputMode.GamePad);

            // ShowAnimation reads the new input mode, so hiding and showing again brings in the
            // child that matches it.
            if (viewport != null)
                if (viewport.State == UIElementState.Visible) {
                    Hide(false, true);
                    // It is better to reactivate the animation. There is something
                    // wrong with the tweens
                    ShowAnimation();
                }
        }

        return false;
    }

    /// <summary>
    /// A lock blocks every ShowAnimation, including delayed and gamepad-triggered ones, until it is
    /// unlocked or Show(viewport) clears it.
    /// </summary>
    public void LockShowButtons(bool locked) {
        lockShowButtons = locked;
    }
}
