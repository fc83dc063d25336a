/*
 * Holds the data for one state of an inventory item: its key, a hide flag, a 3D viewport key and
 * four image paths. Each image path is turned into a Resources-style path under "Items/" as it is
 * assigned.
 */
using UnityEngine;
using System.IO;

public class MAUInventoryItemStatus
{
    private bool m_bHideInInventory;
    private string m_strKey = "";
    private string m_strIconImagePath = "";
    private string m_strGameViewportImagePath = "";
    private string m_strInventoryViewportImagePath = "";
	private string m_strCursorImagePath = "";

    private string m_strInventory3DViewportKey = "";

    public string Key
    {
        get { return this.m_strKey; }
        set { this.m_strKey = value; }
    }

    public bool HideInInventory
    {
        get { return this.m_bHideInInventory; }
        set { this.m_bHideInInventory = value; }
    }

    public string IconImagePath
    {
        get { return this.m_strIconImagePath; }
        // The setter stores the converted path, so reading the property never gives back the raw
        // value.
        set { this.m_strIconImagePath = ParsePathToUnityPath(value); }
    }

    public string GameViewportImagePath
    {
        get { return this.m_strGameViewportImagePath; }
        set { this.m_strGameViewportImagePath = ParsePathToUnityPath(value); }
    }

    public string InventoryViewportImagePath
    {
        get { return this.m_strInventoryViewportImagePath; }
        set { this.m_strInventoryViewportImagePath = ParsePathToUnityPath(value); }
    }

	public string CursorImagePath
	{
		get { return this.m_strCursorImagePath; }
		set { this.m_strCursorImagePath = ParsePathToUnityPath(value); }
	}

    /// <summary>
    /// Stored as given, with no path conversion.
    /// </summary>
    public string Inventory3DVieportKey
    {
        get { return this.m_strInventory3DViewportKey; }
        set { this.m_strInventory3DViewportKey = value; }
    }

    /// <summary>
    /// Keeps only the file name without its extension: "Art/Icons/key_icon.png" becomes
    /// "Items/key_icon"; null or empty gives "".
    /// </summary>
    private string ParsePathToUnityPath(string _strPath)
    {
        return string.IsNullOrEmpty(_strPath) ? "" : "Items/" + Path.GetFileNameWithoutExtension(_strPath);
    }
}
