/*
 * Gathers everything written to one save slot: user settings, tutorial flags, game progress,
 * collected items, checkpoint saves, the autosave with its PNG or JPG screenshot bytes, and
 * achievement data. The setters replace whole references without copying them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Esta serializado para guardar en fichero
/// </summary>
[System.Serializable]
public class MAUSaveGameSlot
{
    public string SaveGameVersion;

	public MAUUserSettings UserSettings = null;
	public MAUTutorial.TutorialFlags tutorialFlags = new MAUTutorial.TutorialFlags ();
    public int GameProgress;
    public List<string> m_itemsCollected = new List<string>();

	public MAUSaveGame[] SavedCheckpoints;

	public MAUSaveGame autoSaveGame;
	public byte[] autoSaveGameScreenshot;

	public List<MAUAchievementVariable> m_achievementsVariablesList = new List<MAUAchievementVariable>();
	public MAUAchievementsManager.AchievementActivatedHotspots m_achievementsActivatedHotspots = null;

	public MAUSaveGameSlot()
	{
	}

	public void SetCheckpoints(Dictionary<string, MAUSaveGame> checkpoints)
	{
		// Only the dictionary values are kept, in its enumeration order; the keys are dropped.
		SavedCheckpoints = new MAUSaveGame[checkpoints.Count];

		int index = 0;
		foreach (MAUSaveGame nextSaveGame in checkpoints.Values)
		{
			SavedCheckpoints [index++] = nextSaveGame;
		}
	}
    
    public void SetAutoSave(MAUSaveGame autoSave)
    {
        this.autoSaveGame = autoSave;
    }
    
    public void SetTutorialFlags(MAUTutorial.TutorialFlags tutorialFlags)
    {
        this.tutorialFlags = tutorialFlags;
    }
    
    
    public void SetUserSettings(MAUUserSettings UserSettings)
    {
        this.UserSettings = UserSettings;
    }
    
    public Sprite GetScreenshotSprite()
    {
        if (autoSaveGameScreenshot != null)
        {
            // The starting size is a placeholder, because LoadImage resizes the texture to match
            // the decoded image.
            Texture2D screenshotTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            
            screenshotTexture.LoadImage(autoSaveGameScreenshot, true);
            
            // The pivot sits at the sprite's centre.
            return Sprite.Create(screenshotTexture, new Rect(0, 0, screenshotTexture.width, screenshotTexture.height), new Vector2(0.5f, 0.5f));
        }
        
        // Without screenshot bytes, a default sprite is loaded from Resources.
        return Resources.Load<Sprite>("SavegamesScreenshots/Default");
    }

    /// <summary>
    /// Adds collected item
    /// </summary>
    public void CollectItem(string name)
    {
        // A deserialized slot may carry a null list, so it is recreated before use.
        if (m_itemsCollected == null)
            m_itemsCollected = new List<string>();

        // A duplicate name is ignored, so the CollectItem event fires only the first time an item
        // is collected.
        if (!m_itemsCollected.Contains(name))
        {
        	m_itemsCollected.Add(name);
			MAUMessaging.Send(GameEvent.CollectItem);
		}
	}
}
