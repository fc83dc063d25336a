// Comportamiento de la interfaz según el modo de entrada y la proporción de pantalla
public enum UIBehaviour
{
    Mouse_Non_4_3,
    Mouse_Touch_4_3,
    Touch_Non_4_3,
    GamePad
}
