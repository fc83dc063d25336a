/*
 * Gamepad variant of the info dialog: Show fades in a warning veil, listens only for gamepad
 * button presses and for a gamepad being plugged in, and builds the balloon at the default
 * position. Every button press is swallowed without acting, and plugging in a gamepad hides the
 * dialog, which removes both listeners and fades the veil out. Unlike the base Hide, this Hide
 * leaves isShowingInfoDialog and the Yes/No callbacks untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAUDialogCanvasInfoGamepad : MAUDialogCanvasInfo {

    public Image warningVeil;

    public override void Show(string dialog, InfoType infoType, ButtonCallback callbackYES = null, ButtonCallback callbackNO = null, Vector2? fixedPosition = null, bool withVeil = false)
    {
        Hide();
        TweenAlphaUI.Begin(warningVeil.gameObject, 0.2f, 0.5f);

        MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamePadPressed, MAUMessaging.Priority.Highest);
        MAUMessaging.AddListener(GameEvent.GamepadPluggedIn, OnGamepadPluggedIn, MAUMessaging.Priority.Highest);
        gameObject.SetActive(true);

        StartCoroutine(ShowBalloon(dialog, infoType));


    }

    public override void Hide()
    {
        ReturnAllTextWithButtons();
        ReturnAllGaps();

        imageBalloon.enabled = false;
        HideGamepadA();
        balloonRectTransform.localScale = Vector2.zero;

        gameObject.SetActive(false);

        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamePadPressed);
        MAUMessaging.RemoveListener(GameEvent.GamepadPluggedIn, OnGamepadPluggedIn);

        TweenAlphaUI.Begin(warningVeil.gameObject, 0.2f, 0f);
    }

    /// <summary>
    /// Empty, so this dialog never shows the gamepad A prompt.
    /// </summary>
    public override void ShowGamepadA()
    {
    }

    private bool OnGamePadPressed(GameEvent gameEvent, object[] param)
    {
        return true;
    }

    private bool OnGamepadPluggedIn(GameEvent gameEvent, object[] param)
    {
        Hide();
        return false;
    }
}
