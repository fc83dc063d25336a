/*
 * Fades the renderer material's emission color toward a target over about m_Time seconds, or sets
 * it instantly. OnFXChangeEmission reads the current emission color, resets progress and starts
 * the fade. Update then advances the fade until progress reaches 1, and IsWorking reports whether
 * a fade is running.
 */
using UnityEngine;

public class MAUFXChangeEmission : MonoBehaviour {
	
	private Color m_CurrentColor;
	private float m_fT;
	private bool m_bDo;
	
	public bool m_PlayOnAwake;
	
	public Color m_ChangeTo = Color.black;
	public float m_Time = 1;
	
	public bool IsWorking {
		get { return m_bDo; }
	}
	
	void OnEnable () 
	{
		if (m_PlayOnAwake)
		{
			OnFXChangeEmission();
		}
	}
	
	void Update () 
	{

		if (m_bDo)
		{
			
			// Lerping from the already-moved color with a growing t eases in; at t=0.5 the color
			// is halfway from the previous frame's color to the target.
			m_CurrentColor = Color.Lerp(m_CurrentColor, m_ChangeTo, m_fT);
			
			GetComponent<Renderer>().material.EnableKeyword ("_EMISSION");
			GetComponent<Renderer>().material.SetColor ("_EmissionColor", m_CurrentColor);
			
			// The frame after t reaches 1 lerps with t≥1, which lands exactly on the target, and
			// then stops the fade.
			if (m_fT < 1)
			{
				m_fT += Time.deltaTime / m_Time;
			}
			else 
			{
				m_bDo = false;
			}

		}
		
	}
	
	public void OnFXChangeEmission()
	{
		OnFXChangeEmission(m_ChangeTo);
	}
	
	public void OnFXChangeEmission(Color _toColor)
	{
		m_ChangeTo = _toColor;
		// Starting from the material's live color lets a new fade pick up smoothly from any point
		// in the previous one.
		m_CurrentColor = GetComponent<Renderer>().material.GetColor ("_EmissionColor");
		
		m_fT = 0;
		m_bDo = true;
	}
	
	public void OnFXSetEmissionInstant(Color _toColor)
	{
		// Sets the color directly without touching fade state, so a running fade keeps overwriting
		// it.
		GetComponent<Renderer>().material.EnableKeyword ("_EMISSION");
		GetComponent<Renderer>().material.SetColor ("_EmissionColor", _toColor);
		return;
	}
}
