using UnityEngine;
using System.Collections.Generic;

public class MAUAnimatorBoolCheckingIncident : MonoBehaviour
{
    public enum Conditions
    {
        AND,
        OR
    };

    /// <summary>
    /// Incidencias y estados que tienen que aplicarse
    /// </summary>
    public List<MAUEnableDisableIncident> m_IncidentsToCheck;
    /// <summary>
    /// Tipo de comprobación de los estados 
    /// </summary>
    public Conditions condition = Conditions.OR;
    /// <summary>
    /// Nombre del parámetro de bool del animator
    /// </summary>
    public string parameterName;
    /// <summary>
    /// Referencia al animador 
    /// </summary>
    Animator animator;
    /// <summary>
    /// Estamos suscritos al evento de incidencia
    /// </summary>
    void Awake()
    {
        animator = GetComponent<Animator>();
        // The listener lives from Awake to OnDestroy, so incident changes still update the
        // animator while disabled.
        MAUMessaging.AddListener( GameEvent.IncidentChanged, OnIncidentChanged );
    }
	/// <summary>
    /// Se comprueban los estados para actualizar el parámetro del animator
    /// </summary>
	void Start() 
    {
        // OnEnable runs before Start and has already checked once; this repeats it.
        Check();
    }
	/// <summary>
    /// Se elimina la suscripción al evento de incidencia
    /// </summary>
	void OnDestroy() 
    {
        MAUMessaging.RemoveListener( GameEvent.IncidentChanged, OnIncidentChanged );
    }

    /*
     * Hay que comprobar en el onEnable, porque al estar suscrito al evento poner el evento a enabled = false no irá bien
     */
    void OnEnable()
    {
        Check();
    }
    /// <summary>
    /// Si la incidencia cambiada es una de las comprobadas, se vuelve a evaluar el boolean
    /// </summary>
    bool OnIncidentChanged(GameEvent gameEvent, object[] param)
    {
        // Without an Animator on this object every event is ignored.
        if (animator == null)
            return false;

        if (param != null && param.Length > 0)
        {
            MAUIncidentObject Incident = param[0] as MAUIncidentObject;
            if (Incident == null)
                return false;

            foreach (MAUEnableDisableIncident enIncident in m_IncidentsToCheck)
            {
                // Only the key is compared here; the state is read in Check.
                if (enIncident.incident == Incident.m_Key)
                {
                    Check();
                    break;
                }
            }
        }
        else
            Debug.LogError("[MAUEnableDisableCheckingIncidentImproved] OnIncidentChanged requiere un parámetro");

        return false;
    }
    /// <summary>
    /// Comprobacion del estado para cambiar la animación
    /// </summary>
    void Check()
    {
        if (animator == null)
            return;

        // OR starts false and AND starts true, so an empty list sets the parameter false for OR
        // and true for AND.
        bool resultado = (condition == Conditions.OR) ? false : true;

        foreach(MAUEnableDisableIncident mAUEnableDisableIncident in m_IncidentsToCheck)
        {
            if(condition == Conditions.AND)
            {
                // An entry counts only if the incident exists and is in the wanted state; AND
                // stops at the first failure.
                resultado = resultado && (MAUSL.HasIncident(mAUEnableDisableIncident.incident)
                                      && MAUSL.CheckIncidentState(mAUEnableDisableIncident.incident, mAUEnableDisableIncident.state));
                if (resultado == false)
                    break;
            }
            else
            {
                // OR stops at the first entry that matches.
                resultado = resultado || (MAUSL.HasIncident(mAUEnableDisableIncident.incident)
                                    && MAUSL.CheckIncidentState(mAUEnableDisableIncident.incident, mAUEnableDisableIncident.state));
                if (resultado == true)
                    break;
            }
        }

        animator.SetBool(parameterName, resultado);
    }
}
