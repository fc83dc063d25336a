// Tipo de suelo de los pasos; los nombres llegan como texto desde los eventos de animación (MAUFootsteps.NewStep)
public enum StepType
{
}
