using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Esta serializado para guardar en XML
/// </summary>
[System.Serializable]
[XmlInclude(typeof(MAUAchievement))]
public class MAUSaveConfig
{
	[SerializeField]
    public string SaveGameVersion;

    [SerializeField]
    public string inputMode = null;
    [SerializeField]
    public string resolution = null;
    
	[SerializeField]
	public List<string> m_achievementsIDList = new List<string>();
	[SerializeField]
	public List<bool> m_achievementsStateList = new List<bool>();
	
	[SerializeField]
	public string graphicQuality = MAUGraphicQuality.VeryHigh.ToString ();

	public MAUSaveConfig()
	{
	}

	public bool GetAchievementIsUnlocked(string id)
	{
		return ( m_achievementsIDList.Contains(id) && m_achievementsStateList[m_achievementsIDList.IndexOf(id)] );
	}

	public void SetAchievementIsUnlocked(string id, bool value)
	{
		if ( m_achievementsIDList.Contains(id))
		{
			m_achievementsStateList[m_achievementsIDList.IndexOf(id)] = value;
		}
	}
	
	/// <summary>
	/// Calidad gráfica
	/// </summary>
	public MAUGraphicQuality GetGraphicQuality()
	{
		// Si hay valor serializado lo usamos
		// (podria usar el operador ?? pero no esta soportado completamente por el compilador de Unity)
		if (graphicQuality != null)
			return (MAUGraphicQuality)System.Enum.Parse (typeof(MAUGraphicQuality), graphicQuality);

		// Si no usamos el valor por defecto
		return (MAUGraphicQuality)QualitySettings.GetQualityLevel ();
		
	}
	
	/// <summary>
	/// Modo de entrada
	/// </summary>
	public MAUInputMode GetInputMode ()
	{
		if (inputMode != null)
			return (MAUInputMode)System.Enum.Parse (typeof(MAUInputMode), inputMode);
		
		return MAUWorld.Instance.InputMode;
    }
	
	/// <summary>
	/// Create a copy of achievements if it is the first time
	/// </summary>
	public void CheckSanityAchievements()
	{
		// Crea copia de achievements si es la primera vez
		if ( m_achievementsIDList.Count == 0 ||
		     MAUAchievementsManager.database.m_achievementsList.Count != m_achievementsIDList.Count )
		{
			// Limpia lo anterior
			m_achievementsIDList.Clear();
			m_achievementsStateList.Clear();
			
			for ( int i = 0; i < MAUAchievementsManager.database.m_achievementsList.Count; i ++)
			{
				m_achievementsIDList.Add(MAUAchievementsManager.database.m_achievementsList[i].id);
				m_achievementsStateList.Add(false);
			}
		}
	}
}
