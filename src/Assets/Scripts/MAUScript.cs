/*
 * Loads the game's dialogue script from XML into an in-memory model of screens, hotspots,
 * subhotspots and phrase rows, then answers lookups and feeds rows to the dialog manager.
 * LoadScript fills the items, conversations, general strings, videos and credits sections only
 * while each is still null or empty. It then parses every screen of the main script into
 * ScreensLoadedDictionary and sends ScriptLoadedOrUpdated. All parsed state sits in one
 * MAUScriptData object, which BinaryFormatter can write out and read back. Calling
 * DeserializeScriptData before LoadScript therefore lets the null checks skip parsing for every
 * section it restored. GetRows maps the names "Conv", "Item" and "Video" to dedicated sections,
 * and the Play and Insert methods filter its rows by subhotspot, action and phrase id.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps every parsed section in one serializable object, so SerializeScriptData captures all of it
/// in one call; the MAUScript properties only forward to it.
/// </summary>
[Serializable]
public class MAUScriptData
{
	public MAUScriptScreen ItemsScript { get; set; }
	public MAUScriptScreen Conversations { get; set; }
	public MAUScriptVideos Videos { get; set; }
	public MAUScriptScreen Credits { get; set; }

	/// <summary>
	/// Keyed by each screen element's name attribute. LoadScreen writes through the indexer, so
	/// re-parsing replaces entries instead of throwing on existing keys.
	/// </summary>
	public Dictionary<string, MAUScriptScreen> m_vScreensLoadedDictionary = new Dictionary<string, MAUScriptScreen>();
	/// <summary>
	/// Filled with Add, so a repeated key in the XML throws and stops the general-strings load
	/// there; the catch logs it, and entries added before the repeat stay.
	/// </summary>
	public Dictionary<string, MAUScriptGeneralString> m_vGeneralStringsDictionary = new Dictionary<string, MAUScriptGeneralString>();
}

public class MAUScript : MonoBehaviour
{
	/// <summary>
	/// DeserializeScriptData replaces this whole reference, so a dictionary a caller fetched
	/// earlier still points at the old data afterwards.
	/// </summary>
	MAUScriptData scriptData = new MAUScriptData();

	public TextAsset ScriptFile { get; set; }
	public TextAsset ConversationsFile { get; set; }
	public TextAsset VideosFile { get; set; }
	public TextAsset ItemsScriptFile { get; set; }
	public TextAsset GeneralStringsFile { get; set; }
	public TextAsset ScriptDataFile { get; set; }

	public string ScreenToLoad { get; set; }

	public MAUScriptScreen ItemsScript 
	{ 
		get{ return scriptData.ItemsScript; } 
		set{ scriptData.ItemsScript = value;} 
	}
	public MAUScriptScreen Conversations 
	{ 
		get{ return scriptData.Conversations; } 
		set{ scriptData.Conversations = value;} 
	}
	public MAUScriptVideos Videos 
	{ 
		get{ return scriptData.Videos; } 
		set{ scriptData.Videos = value;} 
	}
	public MAUScriptScreen Credits 
	{ 
		get{ return scriptData.Credits; } 
		set{ scriptData.Credits = value;} 
	}
	public Dictionary<string, MAUScriptGeneralString> GeneralStringsDictionary 
	{ 
		get{ return scriptData.m_vGeneralStringsDictionary; } 
		set{ scriptData.m_vGeneralStringsDictionary = value;} 
	}
	public Dictionary<string, MAUScriptScreen> ScreensLoadedDictionary 
	{ 
		get{ return scriptData.m_vScreensLoadedDictionary; } 
		set{ scriptData.m_vScreensLoadedDictionary = value;} 
	}

	/// <summary>
	/// Indexes the dictionary by the active scene's name prefix, so it throws KeyNotFoundException
	/// when that screen has not been parsed yet.
	/// </summary>
	public MAUScriptScreen CurrentScreen { get { return ScreensLoadedDictionary[GetCurrentLevelName()]; } }
	
	/****************************/
	/*    LECTURA DEL SCRIPTS   */
	/****************************/
	public void LoadScript()
	{
		bool bDebug = false;

		// Comprobamos que existe el fichero de script para poder cargarlo!
		if(ScriptFile == null) 
		{
			Debug.LogError("ERROR - No se ha especificado el archivo de guión");
			return;
		}

		// In a debug build that has a ScriptFiles folder under the data path, each section is read
		// from loose XML files on disk instead of the assigned TextAssets.
		if(Debug.isDebugBuild && Directory.Exists(Application.dataPath + "\\ScriptFiles"))
		{
			bDebug = true;
		}

		// Miramos el item script
		if(ItemsScript == null)
		{
			try
			{
				XmlDocument xDoc = new XmlDocument();
				// With no resolver, XmlDocument resolves no external DTDs or entities while
				// loading.
				xDoc.XmlResolver = null;

				if(!bDebug)
				{
					xDoc.LoadXml(ItemsScriptFile.text);
				}
				else
				{
					xDoc.Load(Application.dataPath + "\\ScriptFiles\\Items.xml");
				}

				// Assigned before parsing, so if an attribute fails to parse below, ItemsScript
				// stays non-null with partial content and later LoadScript calls skip this block.
				ItemsScript = new MAUScriptScreen("Items");

				XmlNodeList hotspotsList = xDoc.GetElementsByTagName("hotspot");
				// The "Item" tag makes Script_ParseHotspots take each row's Screen from the
				// hotspot's own screen attribute instead of from this tag.
				Script_ParseHotspots(ItemsScript,hotspotsList, "Item");
				
				
				if(Debug.isDebugBuild)
				{
					Debug.Log("[MAUScript] Items loaded!");
				}
				
			}
			catch(Exception e)
			{
				Debug.LogError("ERROR - Ha habido un error interpretando los items del script: " + e.Message);
			}
		}

		// Miramos el conversations
		if(Conversations == null)
		{
			try
			{
				XmlDocument xDoc = new XmlDocument();
				xDoc.XmlResolver = null;

				if(!bDebug)
				{
					xDoc.LoadXml(ConversationsFile.text);
				}
				else
				{
					xDoc.Load(Application.dataPath + "\\ScriptFiles\\Conversations.xml");
				}

				Conversations = new MAUScriptScreen("Conversations");
				
				XmlNodeList hotspotsList = xDoc.GetElementsByTagName("hotspot");
				// "Conv" becomes each row's Screen, the same name GetRows maps back to
				// Conversations.
				Script_ParseHotspots(Conversations, hotspotsList,"Conv");
				if(Debug.isDebugBuild)
				{
					Debug.Log("[MAUScript] Conversations loaded!");
				}
				
			}
			catch(Exception e)
			{
				Debug.LogError("ERROR - Ha habido un error interpretando las conversaciones: " + e.Message);
			}
		}

		// Miramos las general strings
		if(GeneralStringsDictionary.Count == 0)
		{
			// Runs only while the dictionary is empty, so strings that are already loaded or
			// restored from the binary snapshot are not parsed again.
			try
			{
				XmlDocument xDoc = new XmlDocument();
				xDoc.XmlResolver = null;

				if(!bDebug)
				{
					xDoc.LoadXml(GeneralStringsFile.text);
				}
				else
				{
					xDoc.Load(Application.dataPath + "\\ScriptFiles\\GeneralStrings.xml");
				}

				XmlNodeList stringsList = xDoc.GetElementsByTagName("string");
				foreach(XmlElement node in stringsList)
				{
					MAUScriptGeneralString newGeneralString = new MAUScriptGeneralString();
					
					newGeneralString.Key = node.GetAttribute("key");
					newGeneralString.Character = node.GetAttribute("character");
					
					XmlNode nodeScriptCode = node.SelectSingleNode("scriptcode");
					if(nodeScriptCode != null)
					{
						newGeneralString.ScriptCode = nodeScriptCode.InnerText;
					}

					// Only child elements named after a language the language manager lists are
					// read. A missing language gets no entry, so GetTranslatedText returns an
					// empty string for it.
					foreach(string strLangCode in MAUWorld.Instance.LanguageManager.AvailableLanguages)
					{
						XmlNode nodeText = node.SelectSingleNode(strLangCode);
						if(nodeText != null)
						{
							newGeneralString.AddTranslatedText(strLangCode, nodeText.InnerText);
						}
					}
					
					GeneralStringsDictionary.Add(newGeneralString.Key, newGeneralString);
				}
				
				if(Debug.isDebugBuild)
				{
					Debug.Log("[MAUScript] GeneralStrings loaded!");
				}
				
			}
			catch(Exception e)
			{
				Debug.LogError("ERROR - Ha habido un error interpretando las general strings: " + e.Message);
			}
		}
		
		// Cargamos videos
		if(Videos == null)
		{
			try
			{
				XmlDocument xDoc = new XmlDocument();
				xDoc.XmlResolver = null;

				if(!bDebug)
				{
					xDoc.LoadXml(VideosFile.text);
				}
				else
				{
					xDoc.Load(Application.dataPath + "\\ScriptFiles\\Videos.xml");
				}

				// Unlike the items block, this block hands the whole hotspot list to
				// MAUScriptVideos.Create instead of Script_ParseHotspots.
				Videos = new MAUScriptVideos();
				XmlNodeList hotspotsList = xDoc.GetElementsByTagName("hotspot");
				Videos.Create(hotspotsList);
				if(Debug.isDebugBuild)
				{
					Debug.Log("[MAUScript] Videos loaded!");
				}
			}
			catch(Exception e)
			{
				Debug.LogError("ERROR - Ha habido un error interpretando el fichero videos.xml: " + e.Message);
			}
		}
		
		// Miramos creditos comportamiento especial
		if(Credits == null)
		{
			// Credits come from the screen named "X70" in the main script file; LoadCredits
			// returns false when no screen element carries that name.
			if(!LoadCredits())
			{
				Debug.LogError("[MAUScript] Error en la carga de los creditos");
			}
		}
		
		
		// Cargamos la pantalla actual
		if(LoadScreen(ScreenToLoad))
		{
			// LoadScreen has no try block, so a malformed script file throws out of LoadScript and
			// the event below is not sent.
			Debug.Log("[MAUScript] Screen " + ScreenToLoad + " loaded!");
			
			// Avisamos que cargamos o actualizamos el guion
			MAUMessaging.Send(GameEvent.ScriptLoadedOrUpdated,null);
		}
	}
	
	

	/// <summary>
	/// Re-reads the whole main script file on every call and stores every screen element in it,
	/// whatever name is passed. It returns true unless an exception escapes to the caller. GetRows
	/// and GetScreen both use it as their fallback.
	/// </summary>
	private bool LoadScreen(string screenName)
	{
		Debug.LogWarning("[MAUScript] Ejecutando Script.LoadScreen() esto solo debe saltar en el arranque si se actualiza el guion");
		// Cargamos el script de la pantalla especificada
		bool bDebug = false;
		if(Debug.isDebugBuild && Directory.Exists(Application.dataPath + "\\ScriptFiles"))
		{
			bDebug = true;
		}
		XmlDocument xDocCurrentScreenScript = new XmlDocument();
		xDocCurrentScreenScript.XmlResolver = null;
		
		if(!bDebug)
		{
			xDocCurrentScreenScript.LoadXml(ScriptFile.text);
		}
		else
		{
			xDocCurrentScreenScript.Load(Application.dataPath + "\\ScriptFiles\\Script.xml");
		}
		// GetElementsByTagName matches screen elements at any depth of the document.
		XmlNodeList screenList = xDocCurrentScreenScript.GetElementsByTagName("screen");
		foreach (XmlElement node in screenList) 
		{
			string strScreenName = node.GetAttribute("name");
			
			MAUScriptScreen newScreen = new MAUScriptScreen(strScreenName);
			
			// Scoped to this screen element, so each screen collects only the hotspots nested
			// inside it.
			XmlNodeList hotspotsList = node.GetElementsByTagName("hotspot");
			Script_ParseHotspots(newScreen, hotspotsList, strScreenName);
						
			this.ScreensLoadedDictionary[strScreenName] = newScreen;
		}
		return true;
	}
	
	/// <summary>
	/// Parses only the first screen named "X70" and returns as soon as it is stored; the other
	/// screens are left for LoadScreen.
	/// </summary>
	private bool LoadCredits()
	{
		bool bDebug = false;
		if(Debug.isDebugBuild && Directory.Exists(Application.dataPath + "\\ScriptFiles"))
		{
			bDebug = true;
		}
		XmlDocument xDocCurrentScreenScript = new XmlDocument();
		xDocCurrentScreenScript.XmlResolver = null;

		if(!bDebug)
		{
			xDocCurrentScreenScript.LoadXml(ScriptFile.text);
		}
		else
		{
			xDocCurrentScreenScript.Load(Application.dataPath + "\\ScriptFiles\\Script.xml");
		}

		XmlNodeList screenList = xDocCurrentScreenScript.GetElementsByTagName("screen");
		foreach (XmlElement node in screenList) 
		{
			string strScreenName = node.GetAttribute("name");
			// Si la pantalla que estamos leyendo es la del credits
			if(strScreenName.Equals("X70"))
			{
				Credits = new MAUScriptScreen(strScreenName);
				
				XmlNodeList hotspotsList = node.GetElementsByTagName("hotspot");
				Script_ParseHotspots(Credits, hotspotsList, strScreenName);
				return true;
			}
			
		}
		return false;
	}

	/// <summary>
	/// Builds one MAUScriptHotspot per element, along with its subhotspots and phrase rows.
	/// GetAttribute returns an empty string for a missing attribute, so a hotspot without isvideo,
	/// isconversation or allusedcount makes bool.Parse throw. That ends the whole section in the
	/// caller's catch.
	/// </summary>
	private void Script_ParseHotspots(MAUScriptScreen _saveTo, XmlNodeList _hotspotsList, string _strScreenName)
	{
		foreach (XmlElement nodeHotspot in _hotspotsList) 
		{
			MAUScriptHotspot newHotspot = new MAUScriptHotspot(nodeHotspot.GetAttribute("name"));

			newHotspot.IsVideo = bool.Parse(nodeHotspot.GetAttribute("isvideo"));
			newHotspot.IsConversation = bool.Parse(nodeHotspot.GetAttribute("isconversation"));
			newHotspot.AllUsedCount = bool.Parse(nodeHotspot.GetAttribute("allusedcount"));
			newHotspot.AllUsedCountOverride = nodeHotspot.GetAttribute("allusedcountoverride");
			newHotspot.ScriptScreenName = nodeHotspot.GetAttribute("screen");
			
			XmlNode nodeScriptCode = nodeHotspot.SelectSingleNode("scriptcode");
			if(nodeScriptCode != null)
			{
				newHotspot.ScriptCode = nodeScriptCode.InnerText;
			}
			// SUBHOTSPOT
			XmlNodeList subhotspotsList = nodeHotspot.GetElementsByTagName("subhotspot");
			// A repeated subhotspot name inside one hotspot is logged by AddSubHotspot and
			// dropped, so the first definition wins.
			foreach (XmlElement subNode in subhotspotsList) 
			{
				
				MAUScriptSubHotspot newSubHotspot = new MAUScriptSubHotspot(subNode.GetAttribute("name"));

				newSubHotspot.ShowInventory = bool.Parse(subNode.GetAttribute("showinventory"));
				newSubHotspot.AllUsedCount = bool.Parse(subNode.GetAttribute("allusedcount"));
				newSubHotspot.AllUsedCountOverride = subNode.GetAttribute("allusedcountoverride");
				newSubHotspot.ScriptScreenName = subNode.GetAttribute("screen");
				
				XmlNode nodeSubHotspotScriptCode = subNode.SelectSingleNode("scriptcode");
				if(nodeSubHotspotScriptCode != null)
				{
					newSubHotspot.ScriptCode = nodeSubHotspotScriptCode.InnerText;
				}
				
				newHotspot.AddSubHotspot(newSubHotspot);
			}

			// PHARSES
			XmlNodeList pharsesList = nodeHotspot.GetElementsByTagName("phrase");
			// Each phrase becomes a row that carries its hotspot's name and video flag.
			foreach (XmlElement nodePhrase in pharsesList) 
			{
				MAUScriptRow newRow = new MAUScriptRow();
				
				// For the items section, a hotspot with screen="X12" gives its rows Screen "X12";
				// every other section stamps the tag passed in.
				newRow.Screen = _strScreenName == "Item" ? nodeHotspot.GetAttribute("screen") : _strScreenName;
				newRow.Hotspot = newHotspot.Name;
				newRow.SubHotspot = nodePhrase.GetAttribute("subhotspot");
				newRow.Action = nodePhrase.GetAttribute("action");
				// A missing or non-numeric phraseid throws here, with the same effect as a bad
				// boolean attribute.
				newRow.PharseID = int.Parse(nodePhrase.GetAttribute("phraseid"));
				newRow.AudioKey =  nodePhrase.GetAttribute("audiokey");
								
				newRow.Character = nodePhrase.GetAttribute("character");
				newRow.IsVideo = newHotspot.IsVideo;
				
				XmlNode nodePhraseScriptCode = nodePhrase.SelectSingleNode("scriptcode");
				if(nodePhraseScriptCode != null)
				{
					newRow.ScriptCode = nodePhraseScriptCode.InnerText;
				}
				
				foreach(string strLangCode in MAUWorld.Instance.LanguageManager.AvailableLanguages)
				{
					XmlNode nodeText = nodePhrase.SelectSingleNode(strLangCode);
					if(nodeText != null)
					{
						newRow.AddTranslatedText(strLangCode, nodeText.InnerText);
					}
				}
				
				// Rows are added before their hotspot, and each row is added to the screen
				// directly as well as being tied to the hotspot by name.
				_saveTo.AddRow(newRow);
			}
			
			_saveTo.AddHotspot(newHotspot);
		}
	}
	
	/*********************/ 
	/*		GETTERS	     */
	/*********************/
	public MAUScriptGeneralString GetGeneralString(string _strKey)
	{
		// Returns null for an unknown key instead of throwing.
		if(GeneralStringsDictionary.ContainsKey(_strKey))
		{
			return GeneralStringsDictionary[_strKey];
		}
		else
		{
			return null;
		}
	}
	/// <summary>
	/// Always returns upper-case text. The key itself is the fallback when the key is unknown or
	/// has no text for the language, so "menu_play" with no entry gives "MENU_PLAY". An empty
	/// language code means the current language.
	/// </summary>
	public string GetGeneralStringText(string _strKey, string _strLanguageCode = "")
	{
		if(GeneralStringsDictionary.ContainsKey(_strKey))
		{
			string strRet = GeneralStringsDictionary[_strKey].GetTranslatedText(_strLanguageCode);
			if(string.IsNullOrEmpty(strRet))
			{
				strRet = _strKey;
			}
			return strRet.ToUpper();
		}
		else
		{
			return _strKey.ToUpper();
		}
	}	
	public MAUScriptHotspot GetHotspot(string _strName)
	{
		// The current screen is searched first. CurrentScreen throws if the active scene's screen
		// is not loaded, so the fallback below never runs in that case.
		MAUScriptHotspot ret = CurrentScreen.GetHotspot(_strName);
		if(ret == null)
		{
			// Miramos en el resto de pantallas
			foreach (string screenKey in ScreensLoadedDictionary.Keys)
			{
				// The loop also revisits the current screen. The first screen in dictionary
				// enumeration order that has the hotspot wins.
				ret = ScreensLoadedDictionary[screenKey].GetHotspot(_strName);

				if(ret != null)
				{
					break;
				}						
			}
		}
		
		if(ret == null)
		{
			Debug.LogWarning("[MAUScript][GetHotspot] WARNING: Hotspot " + _strName + " not found in Script");
		}
		
		return ret;
	}

	/// <summary>
	/// Takes the scene name up to the first underscore, so "X12_Night" gives "X12" and a name
	/// without an underscore is returned whole.
	/// </summary>
	public string GetCurrentLevelName()
	{
		string currentScreenCode = SceneManager.GetActiveScene().name;
		
		// Del nombre de la escena cogemos el codigo con el que llamaremos
		//the name of the scene we get the code with which we call
		string[] strSceneNameSplit = currentScreenCode.Split('_');

		return strSceneNameSplit[0];
	}
	public MAUScriptRow[] GetRowsFromHotspot(string _strHotspot)
	{
		// Like GetHotspot, but it skips the current screen in the fallback. It can return null or
		// an empty array when no screen has rows for the hotspot.
		MAUScriptRow[] _rows = CurrentScreen.GetRowsFromHotspot(_strHotspot);
		
		if(_rows == null || (_rows != null && _rows.Length == 0))
		{
			// Miramos en el resto de pantallas
			foreach (string screenKey in ScreensLoadedDictionary.Keys)
			{
				if(ScreensLoadedDictionary[screenKey] == CurrentScreen)
					continue;
				
				_rows = ScreensLoadedDictionary[screenKey].GetRowsFromHotspot(_strHotspot);
				if(_rows != null && _rows.Length > 0)
				{
					break;
				}							
			}
		}
		return _rows;		
	}
	
	/*********************/ 
	/*	DIALOGMANAGER API */
	/*********************/
	
	public List<MAUScriptRow> GetRows(string screenName, string hotspotName)
	{
		// Resolves a screen name to its row list: the three reserved names first, then loaded
		// screens, then a full re-parse through LoadScreen. Every branch except "Video" copies the
		// screen's row array into a new list.
		List<MAUScriptRow> rowsList = null;
		
			if(screenName == "Conv")
			{
				rowsList = new List<MAUScriptRow>(Conversations.GetRowsFromHotspot(hotspotName));
			}
			else if(screenName == "Item")
			{
				rowsList = new List<MAUScriptRow>(ItemsScript.GetRowsFromHotspot(hotspotName));
			}
			else if(screenName == "Video")
			{
				rowsList = Videos.GetRowsFromVideo(hotspotName);
			}		
			else if(ScreensLoadedDictionary.ContainsKey(screenName))
			{
				rowsList = new List<MAUScriptRow>(ScreensLoadedDictionary[screenName].GetRowsFromHotspot(hotspotName));
			}
			else if(LoadScreen(screenName))
			{
				// After LoadScreen re-parses, the indexer still throws if the script file has no
				// screen with this name.
				rowsList = new List<MAUScriptRow>(ScreensLoadedDictionary[screenName].GetRowsFromHotspot(hotspotName));
			}
			else
			{
				return null;
			}
		
		return rowsList;
	}
		
	/// <summary>
	/// Returns the first row matching subhotspot, action and phrase id, or null. With the defaults,
	/// GetRow("X12","Door","Open") looks for action "Enable", phrase 1.
	/// </summary>
	public MAUScriptRow GetRow(string screenName, string hotspotName, string subHotspotName, string actionName = "Enable", int line = 1)
	{
		
		List<MAUScriptRow> rowsList = GetRows(screenName, hotspotName);

		if(rowsList == null)
		{
			return null;
		}
		
		foreach(MAUScriptRow row in rowsList)
		{
			// Si no es la frase que nos interesa, pasamos siguiente
			if(row.SubHotspot != subHotspotName || row.Action != actionName || row.PharseID != line)
			{
				continue;
			}
			
			return row;
		}
		
		
		return null;
	}
	
	// Si lines = null, los reproducimos todos, sino solo los indicados
	public bool PlayRows(string screenName, string hotspotName, string subHotspotName, string actionName, params int[] lines)
	{
		// Appends matching rows to the dialog in list order and returns true only if at least one
		// row was queued.
		List<MAUScriptRow> rowsList = GetRows(screenName, hotspotName);
		
		if(rowsList == null)
		{
			return false;
		}
		
		List<int> linesList = null;
		// Calling with no line arguments gives an empty params array, which counts like null, so
		// every matching phrase plays. PlayRows("X12","Door","Open","Use",2,3) queues only phrases
		// 2 and 3.
		if(lines != null && lines.Length > 0)
		{
			linesList = new List<int>(lines);
		}
		
		int iLinesInserted = 0;
		
		foreach(MAUScriptRow row in rowsList)
		{
			// Si no es la frase que nos interesa, pasamos siguiente
			if(row.SubHotspot != subHotspotName || row.Action != actionName)
			{
				continue;
			}
			else
			{
				// Si es la frase que nos interesa miramos si están permitidas todas las lineas o no 
				if(linesList == null)
				{
					// No hay especificadas lineas concretasColocamos la pharse en el dialogo
					MAUDialogManager.Instance.AddRowToDialog(row);
					iLinesInserted ++;
				}
				else if(linesList.Contains(row.PharseID))
				{
					// Si hay especificadas lineas concretas miramos si la linea está entre ellas
					MAUDialogManager.Instance.AddRowToDialog(row);
					iLinesInserted ++;
				}
			}
		}
		return iLinesInserted > 0;
		
	}
	
	// Si lines = null, los reproducimos todos, sino todos menos los dados
	public bool PlayRowsBut(string screenName, string hotspotName, string subHotspotName, string actionName, params int[] lines)
	{
		
		List<MAUScriptRow> rowsList = GetRows(screenName, hotspotName);

		if(rowsList == null)
		{
			return false;
		}
		
		List<int> linesList = null;
		if(lines != null && lines.Length > 0)
		{
			linesList = new List<int>(lines);
		}
		
		int iLinesInserted = 0;
		
		foreach(MAUScriptRow row in rowsList)
		{
			// Si no es la frase que nos interesa, pasamos siguiente
			if(row.SubHotspot != subHotspotName || row.Action != actionName)
			{
				continue;
			}
			else
			{
				// Si es la frase que nos interesa miramos si están permitidas todas las lineas o no 
				if(linesList == null)
				{
					// No hay especificadas lineas concretas COLOCAMOS LA PHARSE EN EL DIALOGO
					MAUDialogManager.Instance.AddRowToDialog(row);
					iLinesInserted ++;
				}
				else if(!linesList.Contains(row.PharseID))
				{
					// Si hay especificadas lineas concretas miramos si la linea está entre ellas
					// y solo la colocamos si NO está
					MAUDialogManager.Instance.AddRowToDialog(row);
					iLinesInserted ++;
				}
			}
		}
		return iLinesInserted > 0;
	}

	// Si lines = null, los reproducimos todos, sino solo los indicados
	public bool InsertRows(string screenName, string hotspotName, string subHotspotName, string actionName, params int[] lines)
	{
		
		// Same filtering as PlayRows, but each row goes through AddRowToDialogInCurrentPosition
		// instead of AddRowToDialog.
		List<MAUScriptRow> rowsList = GetRows(screenName, hotspotName);

		if(rowsList == null)
		{
			return false;
		}
		
		List<int> linesList = null;
		if(lines != null && lines.Length > 0)
		{
			linesList = new List<int>(lines);
		}
		
		int iLinesInserted = 0;
		
		foreach(MAUScriptRow row in rowsList)
		{
			// Si no es la frase que nos interesa, pasamos siguiente
			if(row.SubHotspot != subHotspotName || row.Action != actionName)
			{
				continue;
			}
			else
			{
				// Si es la frase que nos interesa miramos si están permitidas todas las lineas o no 
				if(linesList == null || linesList.Contains(row.PharseID))
				{
					MAUDialogManager.Instance.AddRowToDialogInCurrentPosition(row);
					iLinesInserted ++;
				}
			}
		}
		return iLinesInserted > 0;
	}	


	// Si lines = null, los reproducimos todos, sino solo los indicados
	public bool InsertRowsTextOnly(string screenName, string hotspotName, string subHotspotName, string actionName, params int[] lines)
	{
		
		// Same as InsertRows, except the dialog receives text-only clones with an empty ScriptCode
		// and PharseID 9999, so the script code of the source row does not travel with it.
		List<MAUScriptRow> rowsList = GetRows(screenName, hotspotName);

		if(rowsList == null)
		{
			return false;
		}
		
		List<int> linesList = null;
		if(lines != null && lines.Length > 0)
		{
			linesList = new List<int>(lines);
		}
		
		int iLinesInserted = 0;
		
		foreach(MAUScriptRow row in rowsList)
		{
			// Si no es la frase que nos interesa, pasamos siguiente
			if(row.SubHotspot != subHotspotName || row.Action != actionName)
			{
				continue;
			}
			else
			{
				// Si es la frase que nos interesa miramos si están permitidas todas las lineas o no 
				if(linesList == null || linesList.Contains(row.PharseID))
				{
					MAUDialogManager.Instance.AddRowToDialogInCurrentPosition(row.CloneRowOnlyText());
					iLinesInserted ++;
				}
			}
		}
		return iLinesInserted > 0;
	}	

	
	/// <summary>
	/// Clears the shared dictionaries in place, so anyone holding them sees them empty. Credits is
	/// not reset, so a later LoadScript keeps the existing credits and does not call LoadCredits
	/// again.
	/// </summary>
	public void Reset()
	{
		ScreenToLoad = string.Empty;

		ScreensLoadedDictionary.Clear();
		GeneralStringsDictionary.Clear();
		Videos = null;
		ItemsScript = null;
		Conversations = null;
		
		System.GC.Collect();
		
	}

	/// <summary>
	/// Returns a loaded screen. With forceLoad, a missing screen triggers a full re-parse;
	/// otherwise an error is logged and null is returned.
	/// </summary>
	public MAUScriptScreen GetScreen(string _strScreenCode, bool forceLoad = false)
	{
		if(ScreensLoadedDictionary.ContainsKey(_strScreenCode) )
		{
			return ScreensLoadedDictionary[_strScreenCode];
		}
		else if(forceLoad && LoadScreen(_strScreenCode))
		{
			return ScreensLoadedDictionary[_strScreenCode];
		}
		else
		{
			Debug.LogError("[MAUScript] ERROR: Screen with code " + _strScreenCode +"not loaded!");
			return null;
		}
		
	}
	
	// Returns traslated name in the current selected language.
	public string GetTranslatedItemName(string ItemName)
	{
		// The item's display name is the row with phrase id 0 and action "None", in the current
		// language. An empty string comes back if no such row exists. ItemsScript must already be
		// filled, or this throws.
		List<MAUScriptRow> rowsList = null;

		rowsList =  new List<MAUScriptRow>(ItemsScript.GetRowsFromHotspot(ItemName));
		foreach(MAUScriptRow row in rowsList)
		{
			if(row.PharseID == 0 && row.Action == "None")
			{
				return 	row.GetTranslatedText(string.Empty);
			}
		}
		
		return string.Empty;
	}

	public void SerializeScriptData()
	{
		Debug.LogWarning("[MAUScript] Serializando el script del juego a binario");
		// Creates or overwrites ScriptData.bytes under Resources/GameScripts with a 64 KB buffer.
		// The finally block closes the file even when serialization throws, and that error is only
		// logged.
		FileStream scriptCreateFile = File.Create(Application.dataPath + "\\Resources\\GameScripts\\ScriptData.bytes", 65536);

		try
		{
			BinaryFormatter bFormatter = new BinaryFormatter();
			bFormatter.Serialize(scriptCreateFile, scriptData);
		}
		catch(System.Exception e)
		{
			Debug.LogError("[MAUScript] Error serializando el script: " + e.Message); 
		}
		finally
		{
			scriptCreateFile.Close();
		}

		// The timestamp file is written even if serialization above failed.
		string dateInBinary = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
		File.WriteAllText(Application.dataPath + "\\Resources\\GameScripts\\BINDate.txt", dateInBinary);
	}

	/// <summary>
	/// On success the snapshot replaces scriptData, and the TextAsset is unloaded and cleared. A
	/// second call then fails on the null ScriptDataFile, and the catch resets scriptData to an
	/// empty object, so every section is lost.
	/// </summary>
	public void DeserializeScriptData()
	{
		Debug.Log("[MAUScript] Deserializando el script del juego desde binario");

		try
		{
			BinaryFormatter bf = new BinaryFormatter();
			Stream fileScript = new MemoryStream (ScriptDataFile.bytes);
			scriptData = (MAUScriptData)bf.Deserialize(fileScript);
			fileScript.Close();

			Resources.UnloadAsset(ScriptDataFile);
			ScriptDataFile = null;
		}
		catch(System.Exception e)
		{
			Debug.LogError("[MAUScript] Error deserializando el script: " + e.Message);
			// An empty object leaves every section null or empty, so the next LoadScript parses
			// all XML again.
			scriptData = new MAUScriptData();
		}
	}
}

/***********************************/
/* 		SCRIPT AUXILIAR CLASSES    */
/***********************************/

[Serializable]
public class MAUScriptGeneralString
{
	public string Key { get; set; }
	public string Character { get; set; }
	public string ScriptCode { get; set; }
	/// <summary>
	/// Keyed by language code; only the first text added for a code is kept.
	/// </summary>
	Dictionary<string, string> vTranslatedTextDictionary = new Dictionary<string, string>();
	
	
	public void AddTranslatedText(string _strLanguageCode, string _strText)
	{
		if(!vTranslatedTextDictionary.ContainsKey(_strLanguageCode))
		{
			vTranslatedTextDictionary.Add(_strLanguageCode,_strText);
		}
	}
	/// <summary>
	/// An empty code resolves to the current language. An unknown code yields an empty string,
	/// which GetGeneralStringText turns into the key.
	/// </summary>
	public string GetTranslatedText(string _strLanguageCode = "")
	{
		if(_strLanguageCode == string.Empty)
		{
			_strLanguageCode = MAUWorld.Instance.LanguageManager.CurrentLanguage;
		}
		
		if(vTranslatedTextDictionary.ContainsKey(_strLanguageCode))
		{
			return vTranslatedTextDictionary[_strLanguageCode];
		}
		
		return string.Empty;
	}
	
}


[Serializable]
public class MAUScriptHotspot
{
	public MAUScriptScreen Screen { get; set; }
	
	public string Name { get; set; }
	public bool IsVideo { get; set; }
	public bool IsConversation { get; set; }
	public string ScriptCode { get; set; }
	public bool AllUsedCount { get; set; }
	public string AllUsedCountOverride { get; set; }

	public string ScriptScreenName { get; set; }


	/// <summary>
	/// Keyed by subhotspot name. Only AddSubHotspot inserts, and it enforces unique names.
	/// </summary>
	Dictionary<string, MAUScriptSubHotspot> vSubHotspotsDictionary = new Dictionary<string, MAUScriptSubHotspot>();
	public Dictionary<string, MAUScriptSubHotspot> SubHotspots
	{
		get{return vSubHotspotsDictionary;}
	}
	
	public MAUScriptHotspot(string _strName)
	{
		this.Name= _strName;
	}
	/// <summary>
	/// Sets the subhotspot's back reference to this hotspot only when the subhotspot is accepted; a
	/// duplicate is logged and keeps whatever Hotspot it had.
	/// </summary>
	public void AddSubHotspot(MAUScriptSubHotspot _subHotSpot)
	{
		if(!vSubHotspotsDictionary.ContainsKey(_subHotSpot.Name))
		{
			_subHotSpot.Hotspot = this;
			vSubHotspotsDictionary.Add(_subHotSpot.Name, _subHotSpot);
		}
		else
		{
			Debug.LogError("ERROR - Intentando añadir SubHostpot " + _subHotSpot.Name + " previamente creado en el mismo hotspot! " + Name);
		}
	}
	public string[] GetSubHotspotNames()
	{
		// Returns a new array in the dictionary's enumeration order.
		string[] ret = new string[vSubHotspotsDictionary.Keys.Count];
		vSubHotspotsDictionary.Keys.CopyTo(ret , 0);
		return ret;
	}
	
	public MAUScriptSubHotspot GetSubHotspot(string _strName)
	{
		if(!vSubHotspotsDictionary.ContainsKey(_strName))
		{
			return null;
		}
		else
		{
			return vSubHotspotsDictionary[_strName];
		}
	}	
}
[Serializable]
public class MAUScriptRow
{
	/// <summary>
	/// Filled from the XML audiokey attribute. It stays empty when that attribute is absent, which
	/// makes the getter build it on first read.
	/// </summary>
	string audioKey;  // Unique audio key asociated to the row.
	public string AudioKey
	{
		get
		{
			// Example: Screen "X12", Hotspot "Door", SubHotspot "Open", Action "Use" and PharseID
			// 2 give "X12_Door_Open_Use_2".
			if (string.IsNullOrEmpty(audioKey))
			{
				BuildAudioKey();
			}
			return audioKey;
		}
		set{ audioKey = value;}
	}

	/// <summary>
	/// Uses the same format as BuildAudioKey but is always recomputed, so it differs from AudioKey
	/// whenever the XML supplied its own audio key.
	/// </summary>
	public string Key{get {return Screen + "_" + Hotspot + "_" + SubHotspot + "_" +  Action + "_" + PharseID;} }

	public string Screen { get; set; }
	public string Hotspot { get; set; }
	public string SubHotspot { get; set; }
	public string Action { get; set; }
	public int PharseID { get; set; }
	
	public string Character { get; set; }
	public string Viewport { get; set; }
	public string ScriptCode { get; set; }
	public bool IsVideo { get; set; }
		
	Dictionary<string, string> vTranslatedTextDictionary = new Dictionary<string, string>();
	
	public MAUScriptRow()
	{
		// -1 marks a row whose phrase id was never set; the parser always overwrites it with the
		// parsed id.
		PharseID = -1;
	}
	
	public void AddTranslatedText(string _strLanguageCode, string _strText)
	{
		// Uses Add, so a second text for the same language throws, unlike MAUScriptGeneralString,
		// which ignores it.
		vTranslatedTextDictionary.Add(_strLanguageCode,_strText);
	}
	
	/// <summary>
	/// Returns display text. Spans between square brackets and between double dashes are removed
	/// for as long as StringExtension.Between finds one. The text is then upper-cased, '·' is
	/// replaced with 'x', and the result is trimmed. An unknown language yields an empty string.
	/// </summary>
	public string GetTranslatedText(string _strLanguageCode = "")
	{
		if(_strLanguageCode == string.Empty)
		{
			_strLanguageCode = MAUWorld.Instance.LanguageManager.CurrentLanguage;
		}
		
		if(vTranslatedTextDictionary.ContainsKey(_strLanguageCode))
		{
			string strWork = string.Empty;
			string strTextWork = vTranslatedTextDictionary[_strLanguageCode];

			// LIVE TIMECODES
			do
			{
				strWork = StringExtension.Between(strTextWork,"[","]");
				if(!string.IsNullOrEmpty(strWork))
				{
					// Replace removes every occurrence of the exact span, not only the first one.
					strTextWork = strTextWork.Replace("[" + strWork + "]",string.Empty);
				}
				
			}while(!string.IsNullOrEmpty(strWork));
			
			// SFX TIMECODES
			do
			{
				strWork = StringExtension.Between(strTextWork,"--","--");
				if(!string.IsNullOrEmpty(strWork))
				{
					strTextWork = strTextWork.Replace("--" + strWork + "--",string.Empty);
				}
				
			}while(!string.IsNullOrEmpty(strWork));
			
			strTextWork = strTextWork.ToUpper();
			strTextWork = strTextWork.Replace ('·', 'x');
			
			return strTextWork.Trim();
		}
		else
		{
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Returns the stored text unchanged, with its bracket and dash markers, which ExtractQuotes
	/// relies on.
	/// </summary>
	public string GetTranslatedTextWithQuotes(string _strLanguageCode = "")
	{
		if(_strLanguageCode == string.Empty)
		{
			_strLanguageCode = MAUWorld.Instance.LanguageManager.CurrentLanguage;
		}
		
		if(vTranslatedTextDictionary.ContainsKey(_strLanguageCode))
		{
			return vTranslatedTextDictionary[_strLanguageCode];
		}
		else
		{
			return string.Empty;
		}
	}
	
	public string GetAudioText()
	{
		// Uses the audio language, which the language manager keeps separately from the text
		// language.
		return GetTranslatedTextWithQuotes(MAUWorld.Instance.LanguageManager.currentAudioLanguage);
	}

	public void BuildAudioKey()
	{
		AudioKey = Screen + "_" + Hotspot + "_" + SubHotspot + "_" +  Action + "_" + PharseID;
	}

	/// <summary>
	/// The clone shares the source's translation dictionary by reference, so a text added to either
	/// row shows in both.
	/// </summary>
	public MAUScriptRow CloneRowOnlyText()
	{
		MAUScriptRow cloned = new MAUScriptRow();
		
		cloned.Screen = Screen;
		cloned.Hotspot = Hotspot;
		cloned.SubHotspot = SubHotspot;

		cloned.Action = Action;

		cloned.PharseID = 9999; // valor bastante alto que no nos machaque nada
		
		cloned.Character = Character;
		cloned.Viewport = Viewport;
		cloned.ScriptCode = string.Empty;
		cloned.IsVideo = IsVideo;

		cloned.vTranslatedTextDictionary = vTranslatedTextDictionary;
		// Read through the getter, so the clone carries the source's audio key, built from the
		// source's phrase id if it was empty, not one derived from 9999.
		cloned.AudioKey = AudioKey;
		
		return cloned;
	}

	/// <summary>
	/// Collects each bracketed span of the audio text with its relative position. The position is
	/// the index of the first '[' divided by the text length after that span is removed. For
	/// "AB[x]CD", when Between yields "x", IndexOf gives 2 and the text shrinks to "ABCD" of length
	/// 4, so the quote is stored at 0.5.
	/// </summary>
	public List<QuoteInfo> ExtractQuotes()
	{
		List<QuoteInfo> quotesList = new List<QuoteInfo>();

		string strAudioText = GetAudioText();
		string strWork = string.Empty;
		
		do
		{
			strWork = StringExtension.Between(strAudioText,"[","]");
			if(!string.IsNullOrEmpty(strWork))
			{
				int posicion = strAudioText.IndexOf("[");
				strAudioText = strAudioText.Replace("[" + strWork + "]",string.Empty);
				// Float division does not throw. If removal leaves the text empty, the position
				// becomes NaN or infinity.
				quotesList.Add(new QuoteInfo(Character,strWork,(float)posicion/(float)strAudioText.Length));
			}
		}while(!string.IsNullOrEmpty(strWork));

		return quotesList;
	}
}	
