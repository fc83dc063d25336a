using UnityEngine;
using System.Collections.Generic;

public class N03_Treason : MonoBehaviour
{
	MAUViewport3D JohnVP;
	MAUViewport3D BaxterVP;
    MAUViewport3D GinesVP;

	string lastCharacter = "GINES";
	bool avoidOpenGinesVPNextTime = false;

	MAUIViewport tempVP;
	MAUVideoPlayer tempVideo;

	void Start ()
	{
		// This a trick to avoid opening the automatic secondary viewport when either Baxter or Gines is talking
		MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = true;
		
		MAUMessaging.AddListener(GameEvent.PlayDialogRow, OnPlayDialogRow);
		MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEnds);
	}
	
	void OnDestroy()
	{
		//resert this trick to avoid opening the automatic secondary viewport between screens
		MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = false;
		
		MAUMessaging.RemoveListener(GameEvent.PlayDialogRow, OnPlayDialogRow);
		MAUMessaging.RemoveListener(GameEvent.DialogEnds, OnDialogEnds);
	}

	bool OnPlayDialogRow(GameEvent gameEvent, params object[] param)
	{
		// If "viewports" are null means that the conversation is not running. Avoid executing this messaging event controler
		if ((JohnVP==null) || (BaxterVP==null) || (GinesVP==null)) return false;
		
		MAUScriptRow dialogRow = (MAUScriptRow)param[0];
		string dialogText = dialogRow.GetTranslatedTextWithQuotes("en");
		string dialogCharacter = dialogRow.Character;

		//A different way of doing the switch-case to avoid so much if-else comparisions over strings
		switch(dialogCharacter){
			case "JOHN":
				switch(lastCharacter){
					case "GINES":
						BaxterVP.Hide();
						GinesVP.Show();
						break;
					case "BAXTER":
						BaxterVP.Show();
						GinesVP.Hide();
						break;
					default: break;
				}
				break;
			case "BAXTER":
				lastCharacter = "BAXTER";
				JohnVP.Show();
				BaxterVP.Show();
				GinesVP.Hide();
				break;
			case "GINES":
				lastCharacter = "GINES";
				JohnVP.Show();
				BaxterVP.Hide();
				if (!avoidOpenGinesVPNextTime) GinesVP.Show();
				break;
			default: break;
		}

		avoidOpenGinesVPNextTime = false;
		return false;
	}
	
	bool OnDialogEnds(GameEvent gameEvent, params object[] param)
	{
		if ((JohnVP==null) || (BaxterVP==null) || (GinesVP==null)) return false;
		return false;
	}
	
	System.Collections.IEnumerator HideNoPlayerVPWhenDialogEnds()
	{
		// Wait till the end of this frame
		yield return null;
		
		// If it's not the end of the conversation then exit and don't close the viewports
		if (MAUDialogManager.Instance.IsShowingDialog) yield break;
		
		JohnVP.Show();
		BaxterVP.Hide();
		GinesVP.Hide();
	}
	
	void SetHeroRight()
	{
		JohnVP.SetScreenPosition(988, 113);
		MAUDialogManager.Instance.ConversationSettings.m_HeroPosition = HeroPosition.Right;
		MAUDialogManager.Instance.ConversationSettings.m_CharactersSetup[0].balloonPeakPosition = BallonPeakPosition.TopRight;
	}

	void SetHeroLeft()
	{
		JohnVP.SetScreenPosition(212, 113);
		MAUDialogManager.Instance.ConversationSettings.m_HeroPosition = HeroPosition.Left;
		MAUDialogManager.Instance.ConversationSettings.m_CharactersSetup[0].balloonPeakPosition = BallonPeakPosition.TopLeft;
	}

	public void Conv_N03_Treason ()
	{
		MAUViewportManager.Instance.HideConversationViewports();
		
		if ((JohnVP==null) || (BaxterVP==null) || (GinesVP==null))
		{
			foreach (MAUViewport3D vp in MAUDialogManager.Instance.ConversationSettings.m_Viewports)
			{
				if (vp.Name == "John") JohnVP = vp;
				if (vp.Name == "Baxter") BaxterVP = vp;
				if (vp.Name == "Gines") GinesVP = vp;
			}
		}
	}

	public void Conv_N03_Treason_OnOpen()
	{
		MAUSL.UnlockInputAndShowCursor();
	}
	
	void OpenCorpseHangingVP(bool closeOnRowEnds)
	{
		tempVP = MAUSL.OpenSecondaryViewportInConversation("Conv_CorpseHanging_VP", false);
		GinesVP.Hide();
		
		if (closeOnRowEnds)
			MAUSL.ExecuteOnCurrentRowEnds(CloseCorpseHangingVP);
	}
	
	void CloseCorpseHangingVP()
	{
		MAUSL.CloseViewport("Conv_CorpseHanging_VP", false);
	}
	
	void OpenFergusVP(bool closeOnRowEnds)
	{
		tempVP = MAUSL.OpenSecondaryViewportInConversation("Conv_Fergus_VP", false);
		GinesVP.Hide();
		
		if (closeOnRowEnds)
			MAUSL.ExecuteOnCurrentRowEnds(CloseFergusVP);
	}

	void CloseFergusVP()
	{
		MAUSL.CloseViewport("Conv_Fergus_VP", false);
	}

	// LEVEL 1
	public void Conv_N03_Treason_Lv1()
	{
	}
	
	public void Conv_N03_Treason_Lv1_Enable_2()
	{
	}

	public void Conv_N03_Treason_Lv1_Enable_10()
	{
	}

	public void Conv_N03_Treason_Lv1_Enable_12()
	{
		if (!MAUSL.CheckIncidentState("N03_JohnForgivesGines", "No"))
			MAUSL.SkipDialogPhrase(new int[]{12});
	}

	public void Conv_N03_Treason_Lv1_Enable_14()
	{
		if (!MAUSL.CheckIncidentState("N03_JohnForgivesGines", "Yes"))
			MAUSL.SkipDialogPhrase(new int[]{14});
	}

	public void Conv_N03_Treason_Lv1_Enable_16()
	{
	}

	public void Conv_N03_Treason_Lv1_Enable_18()
	{
	}

	public void Conv_N03_Treason_Lv1_Ch1_1()
	{
	}
	
	public void Conv_N03_Treason_Lv1_Ch1_2()
	{
	}
	
	public void Conv_N03_Treason_Lv1_Ch1_4()
	{
	}
	
	public void Conv_N03_Treason_Lv1_Ch1_6()
	{
	}

	public void Conv_N03_Treason_Lv1_Ch1_8()
	{
	}

	public void Conv_N03_Treason_Lv1_Ch1_10()
	{
	}

	void OnVN_VJOutroJohnTrappedEnds()
    {
		MAUDialogManager.Instance.Paused = false;
    	MAUSL.UnlockInputAndShowCursor();
		GinesVP.Show();
        MAUSL.CloseViewport(tempVP.Name, false);
        MAUSL.ReleaseVideo(tempVideo);
    }

	public void Conv_N03_Treason_Lv1_Ch1_12()
	{
	}

	public void Conv_N03_Treason_Lv1_Ch1_14()
	{
	}

	public void Conv_N03_Treason_Lv1_Ch1_16()
	{
	}

	public void Conv_N03_Treason_Lv1_Ch2_1()
	{
	}
	
	public void Conv_N03_Treason_Lv1_Ch2_2()
	{
	}

	public void Conv_N03_Treason_Lv1_Ch2_4()
	{
	}
	
	public void Conv_N03_Treason_Lv1_Ch2_6()
	{
	}

	public void Conv_N03_Treason_Lv1_Ch2_8()
	{
	}

	public void Conv_N03_Treason_Lv1_Ch2_10()
	{
	}

	public void Conv_N03_Treason_Lv1_Ch2_12()
	{
	}

	public void Conv_N03_Treason_Lv1_Ch2_14()
	{
	}

	public void Conv_N03_Treason_Lv1_Ch2_16()
	{
	}
	
	public void Conv_N03_Treason_Lv1_Ch1_18()
	{
	}
	
	// LEVEL 2
	public void Conv_N03_Treason_Lv2()
	{
	}

	public void Conv_N03_Treason_Lv2_Enable_2()
	{
		if (MAUSL.Conv_Level_GetChosenTimes("N03_Treason", 2) > 0) 
			MAUSL.SkipDialogPhrase(new int[]{2, 4, 6, 8});
	}
	
	public void Conv_N03_Treason_Lv2_Enable_4()
	{
	}

	public void Conv_N03_Treason_Lv2_Enable_6()
	{
	}

	public void Conv_N03_Treason_Lv2_Enable_8()
	{
	}

	public void Conv_N03_Treason_Lv2_Ch1_1()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch1_2()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch1_4()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch1_6()
	{
	}

	public void Conv_N03_Treason_Lv2_Ch1_8()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch1_90()
	{		
		CloseConversation();
	}
	
	public void Conv_N03_Treason_Lv2_Ch2_1()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch2_2()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch2_4()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch2_6()
	{
	}

	public void Conv_N03_Treason_Lv2_Ch2_8()
	{
	}

	public void Conv_N03_Treason_Lv2_Ch2_10()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch2_12()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch2_14()
	{
	}

	public void Conv_N03_Treason_Lv2_Ch2_90()
	{
		CloseConversation();
	}
	
	public void Conv_N03_Treason_Lv2_Ch3_1()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch3_2()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch3_4()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch3_6()
	{
	}

	public void Conv_N03_Treason_Lv2_Ch3_8()
	{
	}

	public void Conv_N03_Treason_Lv2_Ch3_10()
	{
	}

	public void Conv_N03_Treason_Lv2_Ch3_12()
	{
	}
	
	public void Conv_N03_Treason_Lv2_Ch3_90()
	{
		CloseConversation();
	}

	void CloseConversation()
	{
		// Lock input and hide cursor
		MAUSL.LockInputAndHideCursor();
		
		// Wait till the conversation is closed
		MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnConversationEnds, true);

		// Exit conversation, will close all the conversation and reset the SetUp
		MAUSL.Conv_Exit();
	}

	bool OnConversationEnds(GameEvent gameEvent, params object[] param)
	{
		ExecuteOutroN03();
		return false;
	}

	
	void ExecuteOutroN03()
	{
		// Lock input and hide cursor
		MAUSL.LockInputAndHideCursor();

		// Everything ends, close N03 an go to next scene
		GetComponent<N03>().ExecuteOutroN03();
	}
}
