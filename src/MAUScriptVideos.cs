/*
 * Parses video hotspot XML elements into hotspots with their sub-hotspots, plus the phrase rows of
 * each hotspot. Both are stored in two dictionaries keyed by hotspot name, and GetRowsFromVideo
 * returns the rows of one video.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;


[Serializable]
public class MAUScriptVideos {

	private Dictionary<string,MAUScriptHotspot> videoHotspot;
	private Dictionary<string,List<MAUScriptRow>> videoRows;

	public MAUScriptVideos() 
	{
		videoHotspot = new Dictionary<string, MAUScriptHotspot> ();
		videoRows = new Dictionary<string, List<MAUScriptRow>> ();
	}

	public Dictionary<string,MAUScriptHotspot> VideoHotspot 
	{
		get 
		{
			return videoHotspot;
		}
		set 
		{
			videoHotspot = value;
		}
	}

	public Dictionary<string,List<MAUScriptRow>> VideoRows 
	{
		get 
		{
			return videoRows;
		}
		
		set 
		{
			videoRows = value;
		}
	}

	/// <summary>
	/// The isvideo, isconversation, showinventory and phraseid attributes must parse as bool or
	/// int, or the Parse calls throw. A repeated hotspot name throws at videoHotspot.Add, which
	/// leaves earlier hotspots stored.
	/// </summary>
	internal void Create (XmlNodeList videoHotspotsList)
	{
		foreach (XmlElement videoHotspotElement in videoHotspotsList) 
		{
			MAUScriptHotspot newHotspot = new MAUScriptHotspot (videoHotspotElement.GetAttribute ("name"));
			newHotspot.IsVideo = bool.Parse (videoHotspotElement.GetAttribute ("isvideo"));
			newHotspot.IsConversation = bool.Parse (videoHotspotElement.GetAttribute ("isconversation"));
			newHotspot.ScriptScreenName = videoHotspotElement.GetAttribute ("screen");

			XmlNode scriptCode = videoHotspotElement.SelectSingleNode ("scriptcode");
			if (scriptCode != null) {
				newHotspot.ScriptCode = scriptCode.InnerText;
			}

			// Find SubHotspots
			XmlNodeList subHotspotList = videoHotspotElement.GetElementsByTagName ("subhotspot");
			foreach (XmlElement subHotspot in subHotspotList) {
				MAUScriptSubHotspot newSubHotspot = new MAUScriptSubHotspot (subHotspot.GetAttribute ("name"));
				newSubHotspot.ShowInventory = bool.Parse (subHotspot.GetAttribute ("showinventory"));
				newSubHotspot.ScriptScreenName = subHotspot.GetAttribute ("screen");

				scriptCode = subHotspot.SelectSingleNode ("scriptcode");
				if (scriptCode != null) {
					newSubHotspot.ScriptCode = scriptCode.InnerText;
				}

				newHotspot.AddSubHotspot (newSubHotspot);
			}

			List<MAUScriptRow> rows = new List<MAUScriptRow> ();
			XmlNodeList phraseList = videoHotspotElement.GetElementsByTagName ("phrase");
			foreach (XmlElement phrase in phraseList) {
				MAUScriptRow row = new MAUScriptRow ();
				// Every row gets the fixed screen "Video" and inherits the hotspot's name and
				// IsVideo flag.
				row.Screen = "Video";
				row.Hotspot = newHotspot.Name;
				row.SubHotspot = phrase.GetAttribute ("subhotspot");
				row.Action = phrase.GetAttribute ("action");
				row.PharseID = int.Parse (phrase.GetAttribute ("phraseid"));
				row.AudioKey = phrase.GetAttribute ("audiokey");
				row.Character = phrase.GetAttribute ("character");
				row.IsVideo = newHotspot.IsVideo;

				scriptCode = phrase.SelectSingleNode ("scriptcode");
				if (scriptCode != null) {
					row.ScriptCode = scriptCode.InnerText;
				}

				// Each available language is looked up as a child element of the phrase, and
				// missing translations are skipped.
				foreach (string strLanguage in MAUWorld.Instance.LanguageManager.AvailableLanguages) {
					XmlNode Language = phrase.SelectSingleNode (strLanguage);
					if (Language != null) {
						row.AddTranslatedText(strLanguage, Language.InnerText);
					}
				}

				rows.Add (row);
			}
				
			videoHotspot.Add (newHotspot.Name, newHotspot);
			videoRows.Add (newHotspot.Name, rows);
		}
	}

	/// <summary>
	/// It returns null, after logging, when the video has no entry.
	/// </summary>
	public List<MAUScriptRow> GetRowsFromVideo( string videoName){
		if(videoRows.ContainsKey(videoName)){
			return videoRows[videoName];
		}
		else
		{
			UnityEngine.Debug.Log("[MAUScriptVideo] No hay frases para el vídeo: " + videoName);
		}
		return null;
	}
	
}
