// Modo de los botones de jugador del inventario (Simple: otra grafía de Single)
public enum PlayerButtonsMode
{
    Single,
    Double,
    Exclusive,
    Simple = Single
}
