// Lado del viewport de conversación
public enum MAUAlignment
{
    /// <summary>
    /// Only two sides exist, so switches need just these cases.
    /// </summary>
    Left,
    Right
}
