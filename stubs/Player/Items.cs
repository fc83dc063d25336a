// The Player's prefabs for the inventory: the 3D item of each item the inventory files list, the window of an item in use.
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
	// 3DItems/<key> for each item (not info item: those are videos) of the levels' inventory files, as MAUInventoryItemViewer.Add3DItem loads them; blank.
	static void RegisterItems()
	{
		foreach (string folder in PlayerHost.ResourceFolders)
		{
			string inventories = Path.Combine(folder, "Inventory");
			if (!Directory.Exists(inventories)) continue;
			foreach (string file in Directory.GetFiles(inventories, "*.xml"))
			{
				XmlDocument xml = new XmlDocument();
				xml.Load(file);
				foreach (XmlElement item in xml.GetElementsByTagName("item"))
					if (item.GetAttribute("isinfoitem") != "true") PlayerHost.RegisterPrefab("3DItems/" + item.GetAttribute("key"), Item3D(item.GetAttribute("key")));
			}
		}
	}

	static GameObject Item3D(string key)
	{
		GameObject go = Build.Asset(key);
		Build.Add<MAUItemViewportInfo>(go);
		return go;
	}

	// The window MAUUseWindowController clones for an item in use: the item's image and the two question marks of a several-item use.
	static MAUItemToUseWith ItemToUseWith(Transform parent)
	{
		MAUItemToUseWith window = Build.Child<MAUItemToUseWith>(parent, "ItemToUseWith");
		window.questionMarkImage = new[] { Build.Child<Image>(window.transform, "QuestionMark1"), Build.Child<Image>(window.transform, "QuestionMark2") };
		window.gameObject.SetActive(false);
		return window;
	}
}
