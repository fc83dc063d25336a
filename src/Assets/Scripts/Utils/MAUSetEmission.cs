/*
 * Each frame, finds the first state whose incident check passes and sends its color to the
 * required MAUFXChangeEmission, blended or instantly. While a blend is running, the match is
 * skipped, but the search still stops there.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(MAUFXChangeEmission))]
public class MAUSetEmission : MonoBehaviour {

	public MAUSetEmission.MAUSetEmissiveSetting[] m_States;

	public bool m_Blending = true;

	MAUFXChangeEmission m_ChangeEmissionScript;
	
	[Serializable]
	public class MAUSetEmissiveSetting
	{
		public string IncidentToCheck = string.Empty;
		public Color ToColor = Color.white;
	}

	void Start () {
	
		m_ChangeEmissionScript = GetComponent<MAUFXChangeEmission>();

	}
	
	void Update () {
		Check();
	}

	void OnEnable()
	{
		// Before Start runs, the cached script is null, so the first enable skips the check.
		if (MAUWorld.Instance != null && MAUWorld.Instance.isInitialized && m_ChangeEmissionScript != null)
		{
			Check();
		}
	}

	void Check()
	{
		for(int i = 0; i<m_States.Length; ++i)
		{

			MAUSetEmissiveSetting toColorSetting = m_States[i];

			if (MAUUtils.CheckIncident(toColorSetting.IncidentToCheck))
			{
				if (!m_ChangeEmissionScript.IsWorking) 
				{
					
					// Once a blend finishes, a still-matching state starts a new blend toward the
					// same color on the next frame.
					if (m_Blending)
					{
						m_ChangeEmissionScript.OnFXChangeEmission(toColorSetting.ToColor);
					}
					else
					{
						m_ChangeEmissionScript.OnFXSetEmissionInstant(toColorSetting.ToColor);
					}
				}
				
				// Stopping at the first match gives earlier states priority over later ones.
				break;
				
			}
			
		}
	}
}
