// Plataforma para la que se leen las variables de MAUPlatformVarsDatabase
public enum MAUPlatform
{
    /// <summary>
    /// Member order fixes each value's underlying integer, so reordering changes any value stored
    /// or compared as a number.
    /// </summary>
    EDITOR,
    PC,
    OSX,
    PS4,
    XBOXONE,
    IOS,
    ANDROID
}
