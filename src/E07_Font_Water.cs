/*
 * Once incident E07_Font_SilverPlaqueSalt is Done, each frame fades every water material's albedo
 * alpha down to a target and raises its bump scale up to a target, both at m_Speed per second,
 * then scrolls the main texture sideways.
 */
using UnityEngine;

public class E07_Font_Water : MonoBehaviour {
	
	public MeshRenderer[] m_WaterRenderers;
	private float m_fLiquidTextureOffset;
	
	public int m_AlbedoColorAlphaTarget = 111;
	public float m_NormalMapValueTarget = 0.58f;
	
	public float m_Speed = 0.5f;
	public float m_WaterTextureOffsetSpeed = 0.25f;

	void Start () {}
	
	void Update () 
	{		
		if( MAUUtils.CheckIncident("E07_Font_SilverPlaqueSalt", "Done"))
		{
			Do();
		}
		
	}
	
	void Do()
	{	
		bool alpha_Achieved = false;
		
		for (int i = 0; i < m_WaterRenderers.Length; ++i)
		{
			// Reading .material gives each renderer its own material instance, so the changes
			// affect only these renderers.
			Material material = m_WaterRenderers[i].material;
			float normalMapValue = material.GetFloat("_BumpScale");
			Color albedoColor = material.GetColor("_Color");

			if (albedoColor.a > MAUUtils.ConvertRGBToFloat(m_AlbedoColorAlphaTarget))
			{
				albedoColor.a -= 1.0f * (m_Speed * Time.deltaTime);
				albedoColor.a = Mathf.Clamp(albedoColor.a, MAUUtils.ConvertRGBToFloat(m_AlbedoColorAlphaTarget), 1.0f);
				material.SetColor("_Color", albedoColor);
			}
			
			if(normalMapValue < m_NormalMapValueTarget)
			{
				normalMapValue += m_Speed * Time.deltaTime;
				normalMapValue = Mathf.Clamp(normalMapValue, 0.0f, m_NormalMapValueTarget);
				material.SetFloat("_BumpScale", normalMapValue);
			}
			else
			{
				// Scrolling waits until the bump scale reaches its target, not the alpha.
				alpha_Achieved = true;
			}
						
			if (alpha_Achieved)
			{					
				// This runs once per renderer, so two renderers at speed 0.25 add 0.5 per second
				// and wrap after about two seconds.
				m_fLiquidTextureOffset += m_WaterTextureOffsetSpeed * Time.deltaTime;
				if( m_fLiquidTextureOffset > 1.0f )
				{
					m_fLiquidTextureOffset = 0.0f;
				}
				
				material.SetTextureOffset("_MainTex", new Vector2(m_fLiquidTextureOffset, 0.0f));
			}
		}
	}
}
