/*
 * Holds a conversation's scene setup: viewports, per-character viewport and balloon-peak settings,
 * and the hero position for each level. Start moves every viewport to one of two fixed screen
 * positions. It then either raises the first-run flag at once or waits for the world-initialized
 * message to raise it. Update plays the conversation through MAUDialogManager on the next frame
 * and clears the flag. Lookup methods find viewports by index, object name or script character
 * name.
 */
using System;
using UnityEngine;

public class MAUSetConversation : MonoBehaviour {

	private bool m_bFirstRun;

	public HeroPosition m_HeroPosition;
	public MAUSetConversation.MAULevelHeroPosition[] heroPositionPerLevel = null;

	public MAUViewport3D[] m_Viewports;
	public MAUSetConversation.MAUConversationCharacterSetup[] m_CharactersSetup;

	public string m_ConversationID = string.Empty;

	[Serializable]
	public class MAUConversationCharacterSetup {
		public MAUViewport3D m_Viewport;
		public string m_CharacterNameInScript = string.Empty;
		public BallonPeakPosition balloonPeakPosition = BallonPeakPosition.NoPeak;
		public float balloonPeakOffsetPercent = 0.2f;
	}

	[Serializable]
	public class MAULevelHeroPosition
	{
		public int level = 0;
		public HeroPosition heroPosition;
	}

	void Start () {

		foreach(MAUViewport3D vp in m_Viewports)
		{
			// A viewport whose original X is left of 960 goes to (212,168), otherwise to
			// (988,168); for example, OriginalX 1200 ends at (988,168).
			if (vp.OriginalX < 960)
			{
				vp.SetScreenPosition(212, 168);
			}
			else
			{
				vp.SetScreenPosition(988, 168);
			}
		}

		// Launch conversation
		if (MAUWorld.isLoaded && MAUWorld.Instance.isInitialized) // Si el world ya esta cargado, iniciamos el evento
		{
			m_bFirstRun = true;
		}
		else // Si no, lo ponemos a la espera del evento de carga
		{
			MAUMessaging.AddListener(GameEvent.MAUWorldInitialized, OnMAUWorldInitialized);
		}

	}

	bool OnMAUWorldInitialized(GameEvent gameEvent, object[] param)
	{
		m_bFirstRun = true;
		return false;
	}

	void OnDestroy()
	{
		// Don't forget to deregister!
		MAUMessaging.RemoveListener(GameEvent.MAUWorldInitialized, OnMAUWorldInitialized);
	}
	
	void Update () {
		// Clearing the flag after playing means each raise of the flag starts the conversation
		// once.
		if (m_bFirstRun)
		{
			MAUDialogManager.Instance.PlayConversation(m_ConversationID, this);
			m_bFirstRun = false;
		}
	}

	public MAUViewport3D GetConversationViewport(int _idViwport)
	{
		// No bounds check is made; an index outside the array throws.
		return m_Viewports[_idViwport];
	}

	public MAUViewport3D GetConversationViewport(string _strViewportName)
	{
		// The first viewport whose object name compares equal (culture-sensitive CompareTo) is
		// returned; null if none matches.
		for (int i = 0; i < m_Viewports.Length; i++) {
			if(m_Viewports[i].UnityGameObject.name.CompareTo(_strViewportName) == 0)
			{
				return m_Viewports[i];
			}
		}
		return null;
	}

	public MAUViewport3D GetConversationViewportFromCharacter(string _strCharacterName)
	{
		// The first matching character entry wins; null if no entry uses that name.
		for (int i = 0; i < m_CharactersSetup.Length; i++) {
			if(m_CharactersSetup[i].m_CharacterNameInScript.CompareTo(_strCharacterName) == 0)
			{
				return m_CharactersSetup[i].m_Viewport;
			}
		}
		return null;
	}

	public HeroPosition GetHeroPosition(int level)
	{
		HeroPosition? heroPosition = null;

		if (heroPositionPerLevel != null)
		{
			// The loop does not break, so with duplicate level entries the last one wins.
			for (int i = 0; i < heroPositionPerLevel.Length; i++) 
			{
				if (heroPositionPerLevel[i].level == level) 
				{
					heroPosition = heroPositionPerLevel[i].heroPosition;
				}	
			}
		}
		
		// Falls back to m_HeroPosition when the array is null or no entry matches the level.
		if (heroPosition == null)
		{
			heroPosition = m_HeroPosition;
		}

		return (HeroPosition)heroPosition;
	}

}
