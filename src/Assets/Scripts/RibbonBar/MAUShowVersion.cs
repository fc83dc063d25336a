/*
 * Shows a version and date label for five seconds when a hidden input combination is entered while
 * the KickStart scene is loaded. Awake initializes the version source, hides and clears the label,
 * and registers two gamepad callbacks that keep flags for the held triggers and shoulder buttons.
 * Update fills the label once version data is ready, hides it when the timer runs out, and shows
 * it and restarts the timer whenever CombinationDetected finds a match for the current input mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAUShowVersion : MonoBehaviour
{
  public Text versionText;

  /// <summary>
  /// Seconds the label stays visible after the last detected combination.
  /// </summary>
  private float showTime = 5f;
  private float elapsedTime;

  private bool leftTrigger;
  private bool rightTrigger;
  private bool leftButton;
  private bool rightButton;

  ///<summary>
  /// Called on object initialization.
  /// Gets references to components
  /// Initializes variables
  ///</summary>
  private void Awake()
  {
    MAUVersion.Initialize();

    // deactivate text
    versionText.gameObject.SetActive(false);
    // An empty text is the signal Update uses to fill the label once version data is available.
    versionText.text = string.Empty;

    MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed, false);
    MAUMessaging.AddListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased, false);
  }

  ///<summary>
  /// Called at each frame.
  /// Checks combination of keys for showing version
  ///</summary>
  private void Update()
  {
    // init text
    if (string.IsNullOrEmpty(versionText.text) && MAUVersion.Initialized)
    {
      // This runs only once, because the text is no longer empty afterwards.
      versionText.text = MAUVersion.Version + " - " + MAUVersion.Date;
    }

    elapsedTime += Time.deltaTime;
    // The timer keeps counting while the label is hidden, so it stays hidden until the combination
    // resets the timer.
    if (elapsedTime >= showTime)
    {
      versionText.gameObject.SetActive(false);
    }

    // checks combination
    if (CombinationDetected())
    {
      // activate text
      versionText.gameObject.SetActive(true);
      // Holding all four gamepad buttons or four touches matches every frame and keeps the label
      // up, while the mouse check fires only on the frame F2 goes down.
      elapsedTime = 0f;
    }
  }

  ///<summary>
  /// Checks the combination of keys
  ///</summary>
  private bool CombinationDetected()
  {
    if (MAUWorld.Instance.CurrentLoadedScene != "KickStart") return false;

    switch (MAUWorld.Instance.InputMode)
    {
      case MAUInputMode.Mouse:
        return Input.GetKey(KeyCode.RightControl) && Input.GetKeyDown(KeyCode.F2);
      case MAUInputMode.GamePad:
        // All four flags must be true together, and they are set by the pressed and released
        // callbacks.
        return leftTrigger && rightTrigger && leftButton && rightButton;
      case MAUInputMode.Touch:
        return Input.touchCount >= 4;
      default:
        return false;
    }
  }

  ///<summary>
  /// Callback called on gamepad button released event
  ///<params name="param">
  /// 0 : MAUGamePadButton
  ///</params>
  ///</summary>
  private bool OnGamepadButtonReleased(GameEvent gameEvent, params object[] param)
  {
    // Events that do not carry exactly one argument leave the flags unchanged.
    if (param.Length != 1) return false;

    MAUGamePadButton button = (MAUGamePadButton)param[0];

    MAUGamePadButton MAULT = MAUGamePadButton.LT;
    MAUGamePadButton MAURT = MAUGamePadButton.RT;
    MAUGamePadButton MAULB = MAUGamePadButton.LB;
    MAUGamePadButton MAURB = MAUGamePadButton.RB;

    if (button == MAULT)
    {
      leftTrigger = false;
    }
    else
    {
      if (button == MAURT)
      {
        rightTrigger = false;
      }
      else
      {
        if (button == MAULB)
        {
          leftButton = false;
        }
        else
        {
          if (button == MAURB)
          {
            rightButton = false;
          }
        }
      }
    }

    return false;
  }

  ///<summary>
  /// Callback called on gamepad button pressed event
  ///<params name="param">
  /// 0 : MAUGamePadButton
  ///</params>
  ///</summary>
  private bool OnGamepadButtonPressed(GameEvent gameEvent, params object[] param)
  {
    // Same argument check as the release handler.
    if (param.Length != 1) return false;

    MAUGamePadButton button = (MAUGamePadButton)param[0];

    MAUGamePadButton MAULT = MAUGamePadButton.LT;
    MAUGamePadButton MAURT = MAUGamePadButton.RT;
    MAUGamePadButton MAULB = MAUGamePadButton.LB;
    MAUGamePadButton MAURB = MAUGamePadButton.RB;

    if (button == MAULT)
    {
      leftTrigger = true;
    }
    else
    {
      if (button == MAURT)
      {
        rightTrigger = true;
      }
      else
      {
        if (button == MAULB)
        {
          leftButton = true;
        }
        else
        {
          if (button == MAURB)
          {
            rightButton = true;
          }
        }
      }
    }

    return false;
  }
}
