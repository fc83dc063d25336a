// Nombres especiales que entienden las funciones de script
public static class MAUTags
{
    // El personaje que controla el jugador
    public const string PLAYER = "PLAYER";
}
