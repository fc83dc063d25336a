// Estado de un elemento de la interfaz que se muestra y oculta con animación
public enum UIElementState
{
    Hidden,
    Showing,
    Visible,
    Hidding,
    Shown = Visible
}
