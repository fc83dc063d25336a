// Modo de entrada; su nombre se guarda en la configuración y se usa como clave de los textos de ayuda
public enum MAUInputMode
{
    Mouse,
    GamePad,
    Touch
}
