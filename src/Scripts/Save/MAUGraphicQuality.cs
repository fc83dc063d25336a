// Calidad gráfica; su valor es el nivel de QualitySettings y el índice del botón en el menú
public enum MAUGraphicQuality
{
	Medium,
	High,
	VeryHigh
}
