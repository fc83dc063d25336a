// Lado del viewport de conversación en el que está el protagonista
public enum HeroPosition
{
    Left,
    Right
}
