// Botones del mando; las cruces se escriben DPad y Dpad y ambas grafías son el mismo botón
public enum MAUGamePadButton
{
    None,
    Accept,
    Cancel,
    ViewCharacter,
    ChangeCharacter,
    Start,
    StoryBoard,
    LB,
    RB,
    LT,
    RT,
    LeftJoystick,
    RightJoystick,
    DPadUp,
    DPadDown,
    DPadLeft,
    DPadRight,
    DpadUp = DPadUp,
    DpadDown = DPadDown,
    DpadLeft = DPadLeft,
    DpadRight = DPadRight
}
