// Botón de la interfaz que representa un MAUInterfaceButton (se asigna en el inspector)
public enum InterfaceButton
{
}
