// Proporción de la pantalla (NORMAL: otra grafía de 16:9)
public enum AspectRatio
{
    _16_9,
    _4_3,
    Other,
    NORMAL = _16_9
}
