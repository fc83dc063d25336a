/*
 * Keeps an Animator parameter in step with the CurrentStatus string of the incident named
 * m_IncidentName. Start checks the setup, subscribes to incident changes and applies the status at
 * once, or after MAUWorldInitialized if the world isn't loaded yet; OnEnable reapplies it on later
 * enables. The first set flag, in the order bool, integer, float, picks how the status is
 * converted.
 */
using UnityEngine;
using System;
using System.Globalization;

public class MAUUpdateAnimParameterFromIncident : MonoBehaviour
{
	public bool m_ParameterIsBool;
	public bool m_ParameterIsInteger;
	public bool m_ParameterIsFloat;
	
	public string m_ParameterName		= string.Empty;
	public string m_IncidentName		= string.Empty;
	
	public string m_BoolStateContains	= string.Empty;
	
	private bool m_bOk;
	private Animator m_Animator;

	void OnEnable()
	{
		// On the first enable this runs before Start, while m_bOk is still false, so it does
		// nothing until Start has validated the setup.
		UpdateParameter();
	}

	void Start()
	{
		m_Animator = GetComponent<Animator>();
		
		m_bOk = true;
		if(m_Animator == null)
		{
			Debug.LogError("[MAUUpdateAnimParametersFromIncident] ERROR! Animator not found!");
			m_bOk = false;
		}
		
		if(string.IsNullOrEmpty(m_ParameterName))
		{
			Debug.LogError("[MAUUpdateAnimParametersFromIncident] ERROR! Parameter Name must be filled!");
			m_bOk = false;
		}
		
		if(string.IsNullOrEmpty(m_IncidentName))
		{
			Debug.LogError("[MAUUpdateAnimParametersFromIncident] ERROR! Incident Name must be filled!");
			m_bOk = false;
		}
		
		// Stored upper-cased so the Contains tests below ignore case: "OPEN" matches a status of
		// "half_open".
		m_BoolStateContains = m_BoolStateContains.ToUpper();

		// A failed check leaves the component inert: it never subscribes and UpdateParameter
		// returns early.
		if(m_bOk)
		{
			MAUMessaging.AddListener(GameEvent.IncidentChanged, OnIncidentChange);
			if(MAUWorld.isLoaded)
				UpdateParameter();
			else
				MAUMessaging.AddListener(GameEvent.MAUWorldInitialized,OnMAUWorldInitialized);
		}
	}

	bool OnMAUWorldInitialized(GameEvent gameEvent, object[] param){
		// Removes itself so the initial update runs only once.
		MAUMessaging.RemoveListener(GameEvent.MAUWorldInitialized,OnMAUWorldInitialized);
		UpdateParameter();
		return false;
	}
	
	void OnDestroy()
	{
		MAUMessaging.RemoveListener(GameEvent.IncidentChanged, OnIncidentChange);
	}
	
	bool OnIncidentChange(GameEvent gameEvent, object[] param)
	{
		if(param != null && param.Length > 0)
		{
			MAUIncidentObject pIncidentInfo = param[0] as MAUIncidentObject;
			// Changes to other incidents are ignored, as is any change that arrives before the
			// Animator is initialized.
			if(pIncidentInfo.IncidentKey == m_IncidentName && m_Animator.isInitialized)
			{
				if(m_ParameterIsBool)
				{
					if(string.IsNullOrEmpty(m_BoolStateContains))
					{
						m_Animator.SetBool(m_ParameterName, bool.Parse(pIncidentInfo.CurrentStatus));
					}
					else
					{
						// With a match string set, the bool is true when the status contains it,
						// instead of being parsed from the status.
						m_Animator.SetBool(m_ParameterName, pIncidentInfo.CurrentStatus.ToUpper().Contains(m_BoolStateContains));
					}
				}
				else if(m_ParameterIsInteger)
				{
					m_Animator.SetInteger(m_ParameterName, int.Parse(pIncidentInfo.CurrentStatus));
				}
				else if(m_ParameterIsFloat)
				{
					m_Animator.SetFloat(m_ParameterName, float.Parse(pIncidentInfo.CurrentStatus, CultureInfo.InvariantCulture));
				}
			}
		}
		
		return false;
	}
	
	void Update()
	{
	
	}
	
	void UpdateParameter()
	{
		if((m_bOk == false) || (MAUWorld.isLoaded == false))
			return;
		
		// An incident that MAUWorld doesn't know leaves the parameter untouched.
		if((MAUWorld.isLoaded)&&(MAUWorld.Instance.HasIncident(m_IncidentName)))
		{
			if(m_ParameterIsBool)
			{
				if(string.IsNullOrEmpty(m_BoolStateContains))
				{
					m_Animator.SetBool(m_ParameterName, bool.Parse(MAUWorld.Instance.GetIncident(m_IncidentName).CurrentStatus));
				}
				else
				{
					m_Animator.SetBool(m_ParameterName, MAUWorld.Instance.GetIncident(m_IncidentName).CurrentStatus.ToUpper().Contains(m_BoolStateContains));
				}
			}
			else if(m_ParameterIsInteger)
			{
				m_Animator.SetInteger(m_ParameterName, int.Parse(MAUWorld.Instance.GetIncident(m_IncidentName).CurrentStatus));
			}
			else if(m_ParameterIsFloat)
			{
				m_Animator.SetFloat(m_ParameterName, float.Parse(MAUWorld.Instance.GetIncident(m_IncidentName).CurrentStatus, CultureInfo.InvariantCulture));
			}
		}
	}
}
