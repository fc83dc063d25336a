/*
 * Pushes one configured value into a parameter of the character's Animator on start and then every
 * frame. It stops for good if setup finds no character, no Animator or no parameter name.
 */
using UnityEngine;
using System;

public class MAUUpdateAnimParameter : MonoBehaviour
{
	public GameObject m_Character;

	public bool m_ParameterIsBool;
	public bool m_ParameterIsInteger;
	public bool m_ParameterIsFloat;
	
	public string m_ParameterName		= string.Empty;

	public string m_ParameterValue		= string.Empty;
	
	public string m_BoolStateContains	= string.Empty;
	
	private Animator m_Animator;
	private bool m_bOk					= true;
	
	void Start()
	{
		if(m_Character == null)
		{
			Debug.LogError("[MAUUpdateAnimParametersFromIncident] ERROR! Character not found!");
			m_bOk = false;
		}
		else
		{
			m_Animator = m_Character.GetComponent<Animator>();
		}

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
		
		// Upper-casing the filter once here lets the per-frame check ignore case.
		m_BoolStateContains = m_BoolStateContains.ToUpper();
		
		UpdateParameter();
	}
	
	void Update()
	{
		UpdateParameter();
	}
	
	void UpdateParameter()
	{
		if(m_bOk == false)
			return;
		
		// Only the first set flag counts, checked in the order bool, integer, float.
		if(m_ParameterIsBool)
		{
			if(string.IsNullOrEmpty(m_BoolStateContains))
			{
				m_Animator.SetBool(m_ParameterName, bool.Parse(m_ParameterValue));
			}
			else
			{
				// With value "Door Open" and filter "open", "DOOR OPEN" contains "OPEN", so the
				// bool is set true.
				m_Animator.SetBool(m_ParameterName, m_ParameterValue.ToUpper().Contains(m_BoolStateContains));
			}
		}
		else if(m_ParameterIsInteger)
		{
			m_Animator.SetInteger(m_ParameterName, int.Parse(m_ParameterValue));
		}
		else if(m_ParameterIsFloat)
		{
			// Invariant culture makes "0.5" parse with a dot whatever the device locale.
			m_Animator.SetFloat(m_ParameterName, float.Parse(m_ParameterValue, System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}
