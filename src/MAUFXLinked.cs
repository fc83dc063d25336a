/*
 * Swaps one set of renderers for another once any listed incident reaches a given status, fading
 * the originals out and the linked ones in. Start hides the linked renderers, by zero alpha or, in
 * cutout mode, by a full _Cutoff with renderer and collider disabled. Update polls the incidents
 * until DoLink sets the flag, then steps both sets by m_FadeSpeed per second each frame.
 */
using System;
using UnityEngine;

public class MAUFXLinked : MonoBehaviour
{

	public Renderer[] m_OriginalRenderers;
	public Renderer[] m_LinkedRenderers;
	public string[] m_IncidentsToCheck;

	bool m_bDoLink = false;
	
	public float m_FadeSpeed = 3;
	
	public bool m_UseCutout = true;
	
	void Start () 
	{
		for (int i = 0; i < m_LinkedRenderers.Length; i++) 
		{
			if (!m_UseCutout)
			{
				// Renderer.materials returns instances owned by this renderer, so the fade does
				// not change the shared material.
				Color color = m_LinkedRenderers[i].materials[0].color;
				color.a = 0;
				m_LinkedRenderers[i].materials[0].color = color;
			}
			else
			{
				m_LinkedRenderers[i].materials[0].SetFloat("_Cutoff", 1);
				
				Collider col = m_LinkedRenderers[i].gameObject.GetComponent<Collider>();
				if (col != null)
				{
					col.enabled = false;
				}
				
				m_LinkedRenderers[i].enabled = false;
			}
		}
	}
	
	void Update () 
	{
		
		if (!m_bDoLink)
		{
			for (int i = 0; i < m_IncidentsToCheck.Length; i++) 
			{
				
				// Each entry is an incident key and a status separated by '|'; the status is
				// compared case-insensitively, and the first match starts the link.
				string[] stuff = m_IncidentsToCheck[i].Split('|');
					
					if (MAUWorld.Instance.HasIncident(stuff[0]))
					{
						MAUIIncident incident = MAUWorld.Instance.GetIncident(stuff[0]);
						
						if (incident != null && incident.CurrentStatus.ToUpper().Equals(stuff[1].ToUpper()))
						{
							DoLink();
							break;
						}
				}
				
			}
		}
		else
		{
			
			if (m_OriginalRenderers != null)
			{
				for (int i = 0; i < m_OriginalRenderers.Length; i++) 
				{
					if (!m_UseCutout)
					{
						Color color = m_OriginalRenderers[i].materials[0].color;
						// At m_FadeSpeed 3 and 60 frames per second alpha drops 0.05 a frame,
						// going from 1 to 0 in 20 frames, about a third of a second.
						color.a -= m_FadeSpeed * Time.deltaTime;
						m_OriginalRenderers[i].materials[0].color = color;
					}
					else
					{
						if (m_OriginalRenderers[i].materials[0].GetFloat("_Cutoff") < 1)
						{
							m_OriginalRenderers[i].materials[0].SetFloat("_Cutoff", m_OriginalRenderers[i].materials[0].GetFloat("_Cutoff") + m_FadeSpeed * Time.deltaTime);
						}
						else
						{
							// Once the cutoff reaches 1 the original renderer is hidden and its
							// collider disabled.
							m_OriginalRenderers[i].enabled = false;
							
							Collider col = m_OriginalRenderers[i].gameObject.GetComponent<Collider>();
							if (col != null)
							{
								col.enabled = false;
							}
						}
					}
					
				}	
			}
			
			if (m_LinkedRenderers != null)
			{
				for (int i = 0; i < m_LinkedRenderers.Length; i++) 
				{
					if (!m_UseCutout)
					{
						Color color = m_LinkedRenderers[i].materials[0].color;
						color.a += m_FadeSpeed * Time.deltaTime;
						m_LinkedRenderers[i].materials[0].color = color;	
					}
					else
					{
						// Linked renderers and their colliders are enabled again on every frame
						// while their cutoff is lowered.
						m_LinkedRenderers[i].enabled = true;
						
						Collider col = m_LinkedRenderers[i].gameObject.GetComponent<Collider>();
						if (col != null)
						{
							col.enabled = true;
						}
						
						m_LinkedRenderers[i].materials[0].SetFloat("_Cutoff", m_LinkedRenderers[i].materials[0].GetFloat("_Cutoff") - m_FadeSpeed * Time.deltaTime);
					}
				}
			}
		}	
	}

	public void DoLink()
	{
		m_bDoLink = true;
	}
}
