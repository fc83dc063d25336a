// Estado del consejo que se muestra sobre un viewport
public enum MAUViewportTipState
{
    /// <summary>
    /// Idle is first, so it is the default value of this enum.
    /// </summary>
    Idle,
    FadingIn,
    WaitingWhileShowing,
    FadingOut,
    WaitingWhileHidden
}
