// Curvas de aceleración de los valores animados (MAUAnimatedValue.Ease)
public enum MAUEasingType
{
	Linear,
	SineEaseIn,
	SineEaseOut,
	SineEaseInOut,
	CubicEaseIn,
	CubicEaseOut,
	CubicEaseInOut,
	QuartEaseIn,
	QuintEaseOut,
	ExpoEaseOut
}
