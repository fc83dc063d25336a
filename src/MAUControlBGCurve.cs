using UnityEngine;
using BansheeGz.BGSpline.Curve;

/*
El objeto que tenga este componente seguira una curva de BGSpline
*/
public class MAUControlBGCurve : MonoBehaviour
{
    /// <summary>
    /// La curva BGSpline a seguir
    /// </summary>
    public BGCurve bgCurve;
    /// <summary>
    /// Tiempo que tarda en completar la curva
    /// </summary>
    public float time = 5;
    Vector3 originalPosition;
    Quaternion originalRotation;
    float started;
    float ratio;
    BGCurveBaseMath curveBaseMath;
    Vector3 nextPoint;
    /// <summary>
    /// Velocidad para la calculacion
    /// </summary>
    public AnimationCurve velocity = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    bool playing;
    /// <summary>
    /// Nivel del giro para el objeto en la curva
    /// </summary>
    public float rotationDump = 0.1f;

    /// <summary>
    /// Se guarda la posicion y la rotación dada, se carga la curva 
    /// </summary>
    void Start()
    {
        originalPosition = transform.position;
        originalRotation = transform.rotation;
        // Built once in Start. Reset rebuilds it so that changes made to the curve since then are
        // used.
        curveBaseMath = new BGCurveBaseMath(bgCurve, false, 30, false);
    }
    /// <summary>
    /// Actualización del punto en el que se encuentra el objeto dentro de la curva, con referencia al tiempo que se tiene que tardar en recorrer
    /// </summary>
    void Update() 
    {
        if(playing)
        {
            // Fraction of the run elapsed. With time 5, 2.5 s after Play gives 0.5, which velocity
            // then maps to a distance ratio along the curve. With time 0 the result is infinite or
            // NaN, neither passes ratio < 1, so the run ends on the first frame.
            ratio = (Time.time - started) / time;
            if(ratio < 1)
            {
                nextPoint = curveBaseMath.CalcPositionByDistanceRatio(velocity.Evaluate(ratio), false);
                // Rotation is computed before the position moves, so the object turns toward the
                // new point from where it stands. Time.deltaTime * rotationDump makes the turn
                // gradual rather than instant.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(-(transform.position - nextPoint).normalized), Time.deltaTime * rotationDump);
                transform.position = nextPoint;
            }
            else
            {
                // The object is not snapped to the curve's end. It stays at the last sampled
                // point.
                playing = false;
            }
        }
	}

    /// <summary>
    /// Empieza a ejecutarse con el contador y el tiempo empezado a contar
    /// </summary>
    public void Play()
    {
        started = Time.time;
        playing = true;
    }
    /// <summary>
    /// Parar la ejecución de la curva
    /// </summary>
    public void Stop()
    {
        playing = false;
    }
    /// <summary>
    /// Reiniciar la curva a cuando empezó a ejecutarse con su posición y rotación originales
    /// </summary>
    public void Reset()
    {        
        // Unity also calls Reset in the editor when the component is added or reset. This guard
        // keeps that call from moving the object there.
        if (!Application.isPlaying) return;
        curveBaseMath = new BGCurveBaseMath(bgCurve, false, 30, false);
        playing = false;
        ratio = 0;
        transform.position = originalPosition;
        transform.rotation = originalRotation;
    }
}
