/*
 * Shows or hides this object, or enables or disables its hotspot, depending on whether the listed
 * incidents are in their required states, combined with AND or OR. It listens for incident changes
 * from Awake to OnDestroy and re-evaluates only when the changed incident's key is in its list.
 * Non-hotspot objects also evaluate on Start and OnEnable, whereas hotspot mode evaluates only on
 * matching incident changes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One entry: an incident key and the state it must be in for the entry to count as met.
/// </summary>
[System.Serializable]
public class MAUEnableDisableIncident
{
    public string incident;
    public string state;
}

public class MAUEnableDisableCheckingIncidentImproved : MonoBehaviour 
{
    public enum Conditions
    {
        AND,
        OR
    };

    /// <summary>
    /// When true, the result goes to the hotspot registered under this object's MAUHotspot name
    /// instead of to the object's active flag.
    /// </summary>
    public bool isHotspot;
    public List<MAUEnableDisableIncident> m_IncidentsToCheck;
    public Conditions condition = Conditions.OR;

    void Awake()
    {
        MAUMessaging.AddListener( GameEvent.IncidentChanged, OnIncidentChanged );
    }

	void Start () 
    {
        if (!isHotspot)
            Check();
	}

    void OnDestroy()
    {
        MAUMessaging.RemoveListener( GameEvent.IncidentChanged, OnIncidentChanged);
    }

    /*
     * Hay que comprobar en el onEnable, porque al estar suscrito al evento poner el evento a enabled = false no irá bien
     */
    void OnEnable()
    {
        if (!isHotspot)
            Check();
    }

    bool OnIncidentChanged(GameEvent gameEvent, object[] param)
    {
        if (param != null && param.Length > 0)
        {
            MAUIncidentObject Incident = param[0] as MAUIncidentObject;
            if (Incident == null)
                return false;

            foreach (MAUEnableDisableIncident enIncident in m_IncidentsToCheck)
            {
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

    public void Check()
    {
        // Starts from the neutral value of the chosen operation, so an empty list gives false
        // under OR and true under AND. The loop stops once the result can no longer change; for
        // example, under AND the first unmet entry fixes it at false.
        bool resultado = (condition == Conditions.OR) ? false : true;

        foreach(MAUEnableDisableIncident mAUEnableDisableIncident in m_IncidentsToCheck)
        {
            if(condition == Conditions.AND)
            {
                // An entry is met only when the incident exists and is in the required state, so a
                // missing incident counts as unmet.
                resultado = resultado && (MAUSL.HasIncident(mAUEnableDisableIncident.incident)
                                      && MAUSL.CheckIncidentState(mAUEnableDisableIncident.incident, mAUEnableDisableIncident.state));
                if (resultado == false)
                    break;
            }
            else
            {
                resultado = resultado || (MAUSL.HasIncident(mAUEnableDisableIncident.incident)
                                    && MAUSL.CheckIncidentState(mAUEnableDisableIncident.incident, mAUEnableDisableIncident.state));
                if (resultado == true)
                    break;
            }
        }

        if (!isHotspot)
        {
            // The listener stays registered until OnDestroy, so deactivating the object here does
            // not unsubscribe it.
            gameObject.SetActive(resultado);
        }
        else
        {
            MAUHotspot Hotspot = GetComponent<MAUHotspot>();
            if (Hotspot == null)
            {
                Debug.LogError("[MAUEnableDisableCheckingIncidentImproved] El componente del objeto " + gameObject.name + " se ha marcado como que es un hotspot, pero no se ha podido encontrar dicho hotspot");
                // Without the hotspot component it falls back to toggling the object itself.
                gameObject.SetActive(resultado);
                return;
            }

            // A hotspot unknown to the manager is left alone, and the object is not changed
            // either.
            if (!MAUHotspotManager.Instance.HasHotspot(Hotspot.Name))
            {
                Debug.Log("[MAUEnableDisableCheckingIncidentImproved][Check_Hotspot] El hotspot se ha debido borrar, pues no se ha encontrado (esto no tiene por qué ser un error)");
                return;
            }

            if (resultado)
                MAUSL.EnableHotspot(Hotspot.Name);
            else
                MAUSL.DisableHotspot(Hotspot.Name);
        }
    }
}
