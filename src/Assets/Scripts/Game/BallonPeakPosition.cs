// Pico del globo de diálogo; su valor es el índice en MAUDialogCanvas.peaks (NoPeak: sin pico)
public enum BallonPeakPosition
{
    NoPeak = -1,
    BottomLeft,
    TopLeft,
    TopRight,
    BottomRight
}
