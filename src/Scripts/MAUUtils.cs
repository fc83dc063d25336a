using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class MAUUtils
{
	//--------------------------------------------------------------------------------
	// Gestion del touch en la pantalla. La última posición del touch en donde se ha tocado.
	//--------------------------------------------------------------------------------
	public static Vector2 LastClickPosition;
	
	//--------------------------------------------------------------------------------
	// Devuelve TRUE si la incidencia pasada por parámetro es correcta
	//--------------------------------------------------------------------------------
	public static bool CheckIncident(string _strIncidentAndStatus)
	{
		// Expects "name|status". Zero or several '|' return false.
		string[] strSplits = _strIncidentAndStatus.Split('|');
		if ( strSplits.Length == 2 )
		{
			return CheckIncident(strSplits[0],strSplits[1]);
		}
		else
		{
			return false;
		}
	}
	
	public static bool CheckIncident(string _strIncidentName, string _strIncidentStatus)
	{
		MAUIIncident _incidentToCheck = MAUWorld.Instance.GetIncident(_strIncidentName);
		
		if(_incidentToCheck == null)
		{
			return false;
		}
		
		// Ordinal, case-sensitive comparison.
		return _incidentToCheck.CurrentStatus.Equals(_strIncidentStatus);
	}
	
	//--------------------------------------------------------------------------------
	// Generador de combinaciones de las strings pasadas por parámetro
	//--------------------------------------------------------------------------------
	private static bool[] vCombinationsIndexUsed;
	private static List<List<int>> vCombinations;
	
	/// <summary>
	/// Returns every ordering of all strings joined with '&amp;', e.g. {"a","b"} gives "a&amp;b"
	/// and "b&amp;a". Needs at least one string: an empty input yields one empty combination, and
	/// Remove(0,1) then throws. Uses static fields, so calls must not overlap.
	/// </summary>
	public static string[] GetAllPossileStringCombinations(string[] _vStrings, bool _bRemoveIndividuals)
	{
		// Creamos un array de índices que mas tarde serán rellenados con todas las combinaciones
		int[] vArray = new int[_vStrings.Length];
		vCombinationsIndexUsed = new bool[_vStrings.Length];
		for (int i=0; i<vArray.Length ; ++i)
		{
			vArray[i] = i;
		}
		
		// Generamos combinaciones en forma de lista de indices
		MAUUtils.vCombinations = new List<List<int>>();
		List<int> tCombination = new List<int>();
		GetCombination(vArray,0, tCombination);
		
		//Partiendo de la combinación de índices, generamos conjunto de strings
		List<string> vGeneratedStrings = new List<string>();
		foreach (List<int> tComb in MAUUtils.vCombinations)
		{
			// Construimos la string combinación
			string strResult = "";
			foreach(int iIndex in tComb)
			{
				strResult += "&" + _vStrings[iIndex];
			}
			// Drops the leading '&' added before the first string.
			strResult = strResult.Remove(0,1);
			
			// Añadimos
			vGeneratedStrings.Add(strResult);
		}
		
		// Limpiamos
		vCombinationsIndexUsed = null;
		vCombinations = null;
		
		// Devolvemos
		return vGeneratedStrings.ToArray();
	}
	
	/// <summary>
	/// Builds full-length orderings (permutations) rather than subsets, so n strings give n!
	/// results. _iIndex is only the depth. vCombinationsIndexUsed marks which positions the current
	/// prefix already holds.
	/// </summary>
	private static void GetCombination(int[] _vArray, int _iIndex, List<int> _vCurrentComb)
	{
		// Si ya no indices libres que procesar, add combination to the static list object
		if ( _iIndex >= _vArray.Length )
		{
			// Copy the list, because _vCurrentComb keeps being changed by the add and remove
			// steps.
			vCombinations.Add( new List<int>(_vCurrentComb) );
			return;
		}
		
		// Sequentially making combinations of the words
		for (int i=0; i<_vArray.Length; ++i)
		{
			if (vCombinationsIndexUsed[i] == false)
			{
				// Mark index as used
				vCombinationsIndexUsed[i] = true;
				
				// Change arbitrarily
				_vCurrentComb.Add (_vArray[i]);
				
				// Search of the words from the sentence newly modified the condition of so
				GetCombination(_vArray,_iIndex+1, _vCurrentComb);
				
				// Start the next search with the state before you change the word when you reflect on the above reduction
				_vCurrentComb.RemoveAt(_vCurrentComb.Count-1);
				
				// Not used again mark as index of the one retreat
				vCombinationsIndexUsed[i] = false;
			}
		}
	}
	
	/// <summary>
	/// Returns the aspect ratio of the current screen.
	/// </summary>
	public static Vector2 GetAspectRatio()
	{
		// 1920x1080 gives 1.78 (16:9), 1280x800 gives 1.6 (16:10), and 1024x768 gives 1.33 (4:3).
		// Thresholds are checked from widest down, so the order matters.
		float ar = (((float)Screen.width)/((float)Screen.height));
		if( ar >= 1.7f )
		{
			return new Vector2(16f,9f);
		}
		else if( ar >= 1.6f )
		{
			return new Vector2(16f,10f);
		}
		else if( ar >= 1.5f )
		{
			return new Vector2(3f,2f);
		}
		else
		{
			return new Vector2(4f,3f);
		}
	}
	
	/// <summary>
	/// Viewports offset calculation mathematics.
	/// </summary>
	public static Vector2 CalcViewportsOffset()
	{
		// Calc Aspect Ratio of the current Screen
		Vector2 vAspectRatio = GetAspectRatio();
		
		Vector2 vOffset = Vector2.zero;
		
		// The values are exact constants from GetAspectRatio, so Approximately just matches them.
		// 3:2 and 4:3 keep a zero offset.
		if ( Mathf.Approximately(vAspectRatio.x,16f) && Mathf.Approximately(vAspectRatio.y,9f) )
		{
			vOffset.y = MAUConstants.VIEWPORTS_VERTICAL_OFFSET_16_9;
		}
		else if( Mathf.Approximately(vAspectRatio.x,16f) && Mathf.Approximately(vAspectRatio.y,10f) )
		{
			vOffset.y = MAUConstants.VIEWPORTS_VERTICAL_OFFSET_16_10;
		}
		
		return vOffset;
	}
	
	/// <summary>
	/// Converts the RGBA to float.
	/// </summary>
	public static float ConvertRGBToFloat(int _iColorValue)
	{
		// Not clamped: 128 gives about 0.502, and 300 gives about 1.18.
		return _iColorValue/255f;
	}
	
	//--------------------------------------------------------------------------------
	// Vectores serializables que me valen para crear un SaveGame
	//--------------------------------------------------------------------------------
	[Serializable]
	public struct Vector3Serializer
	{
		private float x;
		private float y;
		private float z;
		
		public Vector3 V3
		{
			get	{ return new Vector3(x,y,z);	}
			set	{ x = value.x; y = value.y; z = value.z;	}
		}
	}
	
	[Serializable]
	public struct QuaternionSerializer
	{
		private float x;
		private float y;
		private float z;
		private float w;
		
		public Quaternion Q
		{
			get	{ return new Quaternion(x,y,z,w);	}
			set	{ x = value.x; y = value.y; z = value.z;	w = value.w;}
		}
	}
	
	//--------------------------------------------------------------------------------
	// Instancia una cantidad fija de hotspots con un tag concreto
	//--------------------------------------------------------------------------------
	public static List<GameObject> InstantiateHotspot(string _strHotspotName, string _strScreenCode, UnityEngine.Object _viewportPrefab)
	{
		List<GameObject> vAllHotspots = new List<GameObject>();
		
		// Generamos el Hotspot
		GameObject GO_Hotspot = new GameObject(_strHotspotName);
		MAUHotspot cHotspot = GO_Hotspot.AddComponent<MAUHotspot>();
		cHotspot.ScreenCode = _strScreenCode;
		cHotspot.ForceCreateIncident = true;
		cHotspot.IsHiddenOnUI = true;
		
		// Instanciamos el viewport generico, su posición no importa, siempre se recoloca
		GameObject GO_Viewport_instantiated = MonoBehaviour.Instantiate(_viewportPrefab) as GameObject;
		GO_Viewport_instantiated.name = (_strHotspotName + "Viewport");
		// Placed 4000–5000 units away on each axis so it stays outside the scene until it is
		// repositioned.
		GO_Viewport_instantiated.transform.position = new Vector3( UnityEngine.Random.Range(4000f,5000f), UnityEngine.Random.Range(4000f,5000f), UnityEngine.Random.Range(4000f,5000f) );

		// Linkamos en el viewport el hotspot padre
		MAUHotspot[] vChildHotspots = GO_Viewport_instantiated.GetComponentsInChildren<MAUHotspot>(true);
		foreach( MAUHotspot childhotspot in vChildHotspots )
		{
			childhotspot.m_ParentHotspot = cHotspot;
			childhotspot.ScreenCode = _strScreenCode;
		}

		if (MAUWorld.isLoaded) {
			MAUWorld.Instance.CacheGameObject (GO_Hotspot);
			MAUWorld.Instance.CacheGameObject (GO_Viewport_instantiated);
		}
		
		// Callers get the hotspot first and the viewport second.
		vAllHotspots.Add(GO_Hotspot);
		vAllHotspots.Add(GO_Viewport_instantiated);
		
		return vAllHotspots;
	}
	
	//--------------------------------------------------------------------------------
	// Devuelve la longitud (in seconds) de un clip de animación.
	//--------------------------------------------------------------------------------
	public static float GetAnimationClipLengthInSeconds(AnimationClip _clip)
	{
		if (_clip == null)
		{
			// -1 marks a null clip, since a real length is never negative.
			return -1;
		}
		
		return _clip.length;
	}
	
	public static string ToXML<T>(this T value)
	{
		StringWriter stringWriter = new StringWriter();
		string strXML = string.Empty;
		
		XmlSerializer serializer = new XmlSerializer(typeof(T));    
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings);
		
		if (null != xmlWriter)
		{
			xmlWriter.WriteStartDocument();    
			serializer.Serialize(xmlWriter, value);
			xmlWriter.WriteEndDocument();
			// XmlWriter buffers its output, so flush before reading the StringWriter.
			xmlWriter.Flush();
			
			strXML = stringWriter.ToString();
		}
		else
		{
			Debug.LogError("[MAUUtils] Error making XML!");
		}
		
		return strXML;
	}
	
	public static bool IsNumberOdd(int _iNumber)
	{
		// Comparing with 0 keeps negatives right: -3 % 2 is -1, so -3 counts as odd.
		return !((_iNumber % 2) == 0);
	}
	
	public static bool IsNumberEven(int _iNumber)
	{
		return ((_iNumber % 2) == 0);
	}

	/// <summary>
	/// Calcula la distancia al cuadrado entre un punto C y un segmento definido por sus extremos: A y B,
	/// realizando comparación discreta, es decir, contando el origen en caso de que se salga
	/// del segmento AB ya que sólo calcula la distancia del punto y A o B, estos extremos del AB
	/// </summary>
	public static float SqrDistanceToDiscrete2DLine(Vector2 A, Vector2 B, Vector2 C)
	{
		// r is where C projects onto AB: 0 at A, 1 at B. For A=(0,0), B=(2,0), C=(3,1): r = 6/4 =
		// 1.5, so the result is |BC|² = 2. A and B must differ, or r and the result are NaN.
		float r_numerator = (C.x - A.x) * (B.x - A.x) + (C.y - A.y) * (B.y - A.y);
		float r_denomenator = (B.x - A.x) * (B.x - A.x) + (B.y - A.y) * (B.y - A.y);
		float r = r_numerator / r_denomenator;
		if( r > 1f )
			return Mathf.Pow( Vector2.Distance(B, C), 2f );
		else if( r < 0f )
		    return Mathf.Pow( Vector2.Distance(A, C), 2f );
		else
			return SqrDistanceTo2DLine (A, B, C);
	}

	/// <summary>
	/// Calcula la distancia al cuadrado entre un punto C y un segmento definido por sus extremos: A y B,
	/// el método realiza una comparación directa entre los puntos, es decir, no tiene en cuenta si el punto C se sale del segmento AB
	/// </summary>
	public static float SqrDistanceTo2DLine(Vector2 A, Vector2 B, Vector2 C)
	{
		// Squared cross product over squared length gives the squared distance to the infinite
		// line. For A=(0,0), B=(2,0), C=(1,3): 6² / 4 = 9.
		float cross = (B.x - A.x) * (C.y - A.y) - (B.y - A.y) * (C.x - A.x);
		cross *= cross;
		float norm = (B.x - A.x) * (B.x - A.x) + (B.y - A.y) * (B.y - A.y);
		return cross / norm;
	}

	/// <summary>
	/// Crea un fichero que devuelve lo que tendrian que escribirse en el fichero para la configuracion de Steamworks 
	/// (Se genera con la script de developConsole demo)
	/// </summary>
	public static void CreateAchievementsTextJSONFileForSteam()
	{
		// Reads exactly 72 rows, so the script must supply at least that many. Each achievement is
		// a Title row followed by a Description row; both keys use the index before it is advanced
		// on the Description.
		List<MAUScriptRow> achievements = MAUWorld.Instance.Script.GetRows("X80","OnOpen");
		string strStr2Write = "\"lang\"\n{\n";
		int iActIndex = 1;
		int iAchievIndex = 0;
		// vLanguages and vLanguageCodes are paired by position and must stay the same length and
		// order.
		string[] vLanguages = new string[] {"english","german","french","italian","spanish","russian","polish","dutch"};
		string[] vLanguageCodes = new string[] {"en","de","fr","it","es","ru","po","nl"};
		for (int i=0; i< vLanguages.Length; ++i)
		{
			// Add Language
			strStr2Write += ("\t\"" + vLanguages[i] + "\"\n\t{\n");
			
			// Add Tokens
			strStr2Write += "\t\t\"Tokens\"\n\t\t{\n";
			
			// 72 achievements
			for (int ij=0; ij<72; ++ij)
			{
				MAUScriptRow scrRow = achievements[ij];
				if(scrRow.Action == "Title")
				{
					strStr2Write += "\t\t\t\"NEW_ACHIEVEMENT_" + iActIndex + "_" + iAchievIndex + "_NAME\"\t\"" + scrRow.GetTranslatedTextWithQuotes(vLanguageCodes[i]) + "\"\n";
				}
				if(scrRow.Action == "Description")
				{
					strStr2Write += "\t\t\t\"NEW_ACHIEVEMENT_" + iActIndex + "_" + iAchievIndex + "_DESC\"\t\"" + scrRow.GetTranslatedTextWithQuotes(vLanguageCodes[i]) + "\"\n";
					
					// Next ACHIEVEMENT, like A21, A31 etc...
					iAchievIndex++;
					// No achievement A2 oficially, A3 instead
					if( iAchievIndex == 18 ) { iAchievIndex = 19; }
					// Final de actividad
					if( iAchievIndex == 32 )
					{
						iActIndex++;
						iAchievIndex = 0;
					}
					// "act1_main" doesn't count
					if( iActIndex == 2 && iAchievIndex == 2 )
					{
						iAchievIndex = 3;
					}
				}
			}
			strStr2Write += "\t\t}\n\t}\n";
			
			// Reset so every language block gets the same key names.
			iActIndex = 1;
			iAchievIndex = 0;
		}
		strStr2Write += "}\n";
		
		// Written relative to the process's current working directory.
		File.WriteAllText("465280_loc_all.vdf", strStr2Write);
	}
}
