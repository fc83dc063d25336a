using UnityEngine;

// Valor que va de StartValue a EndValue en Length segundos desde que se crea, con la curva EasingType; se consulta, no se actualiza.
// Usa el tiempo sin escalar, como la interfaz y los menús: no se frena si el juego va a cámara lenta o en pausa.
public abstract class MAUAnimatedValue<T>
{
	private float m_StartTime;

	public T StartValue { get; private set; }
	public T EndValue { get; private set; }
	public float Length { get; private set; }
	public MAUEasingType EasingType { get; set; }

	protected MAUAnimatedValue(T startValue, T endValue, float length, MAUEasingType easingType)
	{
		StartValue = startValue;
		EndValue = endValue;
		Length = length;
		EasingType = easingType;
		m_StartTime = Time.unscaledTime;
	}

	public float ElapsedPerOne
	{
		get { return Length > 0f ? Mathf.Clamp01((Time.unscaledTime - m_StartTime) / Length) : 1f; }
	}

	// Cierto desde el frame siguiente al que se cumple el tiempo: quien aplica Value mientras !IsDone aplica una vez EndValue
	public bool IsDone
	{
		get { return Time.unscaledTime - Time.unscaledDeltaTime - m_StartTime >= Length; }
	}

	public T Value
	{
		get
		{
			float t = ElapsedPerOne;
			return t >= 1f ? EndValue : Lerp(StartValue, EndValue, Ease(EasingType, t));
		}
	}

	protected abstract T Lerp(T from, T to, float t);

	public static float Ease(MAUEasingType easingType, float t)
	{
		switch (easingType)
		{
			case MAUEasingType.SineEaseIn:
				return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case MAUEasingType.SineEaseOut:
				return Mathf.Sin(t * Mathf.PI * 0.5f);
			case MAUEasingType.SineEaseInOut:
				return (1f - Mathf.Cos(t * Mathf.PI)) * 0.5f;
			case MAUEasingType.CubicEaseIn:
				return t * t * t;
			case MAUEasingType.CubicEaseOut:
				return 1f - Mathf.Pow(1f - t, 3f);
			case MAUEasingType.CubicEaseInOut:
				return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 3f) * 0.5f;
			case MAUEasingType.QuartEaseIn:
				return t * t * t * t;
			case MAUEasingType.QuintEaseOut:
				return 1f - Mathf.Pow(1f - t, 5f);
			case MAUEasingType.ExpoEaseOut:
				return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default:
				return t;
		}
	}
}
