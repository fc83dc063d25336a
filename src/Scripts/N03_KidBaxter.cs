using UnityEngine;
using System.Collections.Generic;

public class N03_KidBaxter : MonoBehaviour
{
	MAUViewport3D KidBaxterVP;
	MAUViewport3D BaxterVP;
	MAUViewport3D GinesVP;

	MAUVideoPlayer handVideo;
	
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
		if ((KidBaxterVP==null) || (BaxterVP==null) || (GinesVP==null)) return false;
		
		MAUScriptRow dialogRow = (MAUScriptRow)param[0];
		string dialogText = dialogRow.GetTranslatedTextWithQuotes("en");
		string dialogCharacter = dialogRow.Character;

		//A different way of doing the switch-case to avoid so much if-else comparisions over strings
		switch(dialogCharacter){
			case "KIDBAXTER":
			case "GINES":
				KidBaxterVP.Show();
				GinesVP.Show();
				BaxterVP.Hide();
				break;
			case "BAXTER":
				KidBaxterVP.Hide();
				GinesVP.Show();
				BaxterVP.Show();
				break;
			default: break;
		}

	return false;
	}
	
	bool OnDialogEnds(GameEvent gameEvent, params object[] param)
	{
		if ((KidBaxterVP==null) || (BaxterVP==null) || (GinesVP==null)) return false;
		return false;
	}
	
	System.Collections.IEnumerator HideNoPlayerVPWhenDialogEnds()
	{
		// Wait till the end of this frame
		yield return null;
		
		// If it's not the end of the conversation then exit and don't close the viewports
		if (MAUDialogManager.Instance.IsShowingDialog) yield break;
		
		KidBaxterVP.Show();
		BaxterVP.Hide();
		GinesVP.Hide();
	}

	public void Conv_N03_KidBaxter ()
	{
		MAUViewportManager.Instance.HideConversationViewports();
	
		if ((KidBaxterVP==null) || (BaxterVP==null) || (GinesVP==null))
		{
			foreach (MAUViewport3D vp in MAUDialogManager.Instance.ConversationSettings.m_Viewports)
			{
				if (vp.Name == "KidBaxter") KidBaxterVP = vp;
				if (vp.Name == "Baxter") BaxterVP = vp;
				if (vp.Name == "Gines") GinesVP = vp;
			}
		}
	}

	public void Conv_N03_KidBaxter_OnOpen()
	{
		MAUSL.UnlockInputAndShowCursor();
	}

	// LEVEL 1
	public void Conv_N03_KidBaxter_Lv1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv1_Enable_2()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv1_Ch1_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv1_Ch1_2()
	{
	}

	public void Conv_N03_KidBaxter_Lv1_Ch1_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv1_Ch1_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv1_Ch1_8()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv1_Ch2_1()
	{
	}

	public void Conv_N03_KidBaxter_Lv1_Ch2_2()
	{
	}

	public void Conv_N03_KidBaxter_Lv1_Ch2_4()
	{
	}

	// LEVEL 2
	public void Conv_N03_KidBaxter_Lv2()
	{
	}

	public void Conv_N03_KidBaxter_Lv2_Enable_2()
	{
		if (MAUSL.Conv_Level_GetChosenTimes("N03_KidBaxter", 2) > 0) 
			MAUSL.SkipDialogPhrase(new int[]{2, 4});
	}

	public void Conv_N03_KidBaxter_Lv2_Enable_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv2_Ch1_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv2_Ch1_2()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv2_Ch1_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv2_Ch1_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv2_Ch1_8()
	{
	}

	public void Conv_N03_KidBaxter_Lv2_Ch1_90()
	{
		CheckEndOfLv2();
	}

	public void Conv_N03_KidBaxter_Lv2_Ch2_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv2_Ch2_2()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv2_Ch2_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv2_Ch2_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv2_Ch2_8()
	{
		if ((MAUSL.Conv_Option_GetChosenTimes("N03_KidBaxter", 2, 1) == 0) || 
		(MAUSL.Conv_Option_GetChosenTimes("N03_KidBaxter", 2, 3) == 0))
			
			MAUSL.SkipDialogPhrase(new int[]{8,10});
	}

	public void Conv_N03_KidBaxter_Lv2_Ch2_10()
	{
	}

	public void Conv_N03_KidBaxter_Lv2_Ch2_90()
	{
		CheckEndOfLv2();
	}

	public void Conv_N03_KidBaxter_Lv2_Ch3_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv2_Ch3_2()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv2_Ch3_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv2_Ch3_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv2_Ch3_90()
	{
		CheckEndOfLv2();
	}

	public void Conv_N03_KidBaxter_Lv2_Ch4_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv2_Ch4_2()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv2_Ch4_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv2_Ch4_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv2_Ch4_90()
	{
		CheckEndOfLv2();
	}

	void CheckEndOfLv2()
	{
		if ((MAUSL.Conv_Option_GetChosenTimes("N03_KidBaxter", 2, 1) > 0) &&
		(MAUSL.Conv_Option_GetChosenTimes("N03_KidBaxter", 2, 2) > 0) &&
		(MAUSL.Conv_Option_GetChosenTimes("N03_KidBaxter", 2, 3) > 0) &&
		(MAUSL.Conv_Option_GetChosenTimes("N03_KidBaxter", 2, 4) > 0))
		{
			MAUSL.Conv_SetNextLevel(3);
		}
		else
		{	
			MAUSL.Conv_SetNextLevel(2);
		}
	}
	
	// LEVEL 3
	public void Conv_N03_KidBaxter_Lv3()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv3_Enable_2()
	{
		if (MAUSL.Conv_Level_GetChosenTimes("N03_KidBaxter", 3) > 0) 
			MAUSL.SkipDialogPhrase(new int[]{2, 4});
	}

	public void Conv_N03_KidBaxter_Lv3_Enable_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv3_Ch1_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv3_Ch1_2()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv3_Ch1_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv3_Ch1_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv3_Ch2_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv3_Ch2_2()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv3_Ch2_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv3_Ch2_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv3_Ch2_8()
	{
	}

	public void Conv_N03_KidBaxter_Lv3_Ch3_10()
	{
	}

	public void Conv_N03_KidBaxter_Lv3_Ch2_12()
	{
	}

	public void Conv_N03_KidBaxter_Lv3_Ch3_14()
	{
	}

	public void Conv_N03_KidBaxter_Lv3_Ch2_16()
	{
	}

	public void Conv_N03_KidBaxter_Lv3_Ch3_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv3_Ch3_2()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv3_Ch3_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv3_Ch3_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv3_Ch3_8()
	{
	}
	

	// LEVEL 4
	public void Conv_N03_KidBaxter_Lv4()
	{
		if (MAUSL.Conv_Level_GetChosenTimes("N03_KidBaxter", 5) == 0) 
			MAUSL.Conv_RemoveOption("4");
	}

	void CheckGoToLv5()
	{
		if (MAUSL.Conv_Level_GetChosenTimes("N03_KidBaxter", 5) == 0)
		{
			if ((MAUSL.Conv_Option_GetChosenTimes("N03_KidBaxter", 4, 1) > 0) && 
			(MAUSL.Conv_Option_GetChosenTimes("N03_KidBaxter", 4, 2) > 0) && 
			(MAUSL.Conv_Option_GetChosenTimes("N03_KidBaxter", 4, 3) > 0))
			{
				MAUSL.Conv_SetNextLevel(5);
			}
			else
			{	
				MAUSL.Conv_SetNextLevel(4);
			}
		}
		else
		{	
			MAUSL.Conv_SetNextLevel(4);
		}
	}
	
	public void Conv_N03_KidBaxter_Lv4_Enable_2()
	{
		if (MAUSL.Conv_Level_GetChosenTimes("N03_KidBaxter", 4) > 0) 
			MAUSL.SkipDialogPhrase(new int[]{2, 4, 6, 8});
	}

	public void Conv_N03_KidBaxter_Lv4_Enable_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv4_Enable_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv4_Enable_8()
	{
	}

	public void Conv_N03_KidBaxter_Lv4_Ch1_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv4_Ch1_2()
	{
		CheckGoToLv5();
	}
	
	public void Conv_N03_KidBaxter_Lv4_Ch1_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv4_Ch1_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv4_Ch1_8()
	{
	}

	public void Conv_N03_KidBaxter_Lv4_Ch1_10()
	{
	}

	public void Conv_N03_KidBaxter_Lv4_Ch2_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv4_Ch2_2()
	{
		CheckGoToLv5();
	}
	
	public void Conv_N03_KidBaxter_Lv4_Ch2_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv4_Ch2_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv4_Ch2_8()
	{
	}

	public void Conv_N03_KidBaxter_Lv4_Ch3_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv4_Ch3_2()
	{
		CheckGoToLv5();
	}
	
	public void Conv_N03_KidBaxter_Lv4_Ch3_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv4_Ch3_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv4_Ch4_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv4_Ch4_2()
	{
	}
	
	
	// LEVEL 5
	public void Conv_N03_KidBaxter_Lv5()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Enable_2()
	{
		if (MAUSL.Conv_Level_GetChosenTimes("N03_KidBaxter", 5) > 0)
			MAUSL.SkipDialogPhrase(new int[]{2, 4, 6, 8, 10, 12});
	}
	
	public void Conv_N03_KidBaxter_Lv5_Enable_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Enable_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Enable_8()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Enable_10()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Enable_12()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Ch1_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv5_Ch1_2()
	{
		CheckGoToLv6();
	}
	
	public void Conv_N03_KidBaxter_Lv5_Ch1_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Ch1_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Ch1_8()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Ch1_10()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Ch1_12()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Ch1_14()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Ch2_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv5_Ch2_2()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv5_Ch3_1()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv5_Ch3_2()
	{
		CheckGoToLv6();
	}
	
	public void Conv_N03_KidBaxter_Lv5_Ch3_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Ch3_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Ch3_8()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Ch3_10()
	{
	}

	public void Conv_N03_KidBaxter_Lv5_Ch3_12()
	{
	}

	void CheckGoToLv6()
	{
		if ((MAUSL.Conv_Option_GetChosenTimes("N03_KidBaxter", 5, 1) > 0) && 
		(MAUSL.Conv_Option_GetChosenTimes("N03_KidBaxter", 5, 3) > 0)) 
		{
			MAUSL.Conv_SetNextLevel(6);
		}
		else 
		{
			MAUSL.Conv_SetNextLevel(5);
		}
	}
	
	// LEVEL 6
	public void Conv_N03_KidBaxter_Lv6()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_2()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv6_Enable_4()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_6()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_8()
	{
		handVideo = MAUSL.OverlapVideoInConversationViewport("VN_KidBaxterHand", MAUAlignment.Left, false, OnVN_KidBaxterHandEnds);
	}
	
	void OnVN_KidBaxterHandEnds()
    {
    }

	public void Conv_N03_KidBaxter_Lv6_Enable_10()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_12()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_14()
	{
		if (handVideo != null) 
		{
			// Release the video managed by MAU
			MAUWorld.Instance.VideoManager.Release(handVideo);
			handVideo = null;
		}

		// Show Gines die
		MAUSL.SetAnimParameter("Gines1967", "Die", "B", "True");
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_16()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_18()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_20()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_22()
	{
		MAUSL.SetAnimParameter("Gines1967", "Die", "B", "False");
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_24()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_26()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_28()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_30()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_32()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_34()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_36()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_38()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_40()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_42()
	{
	}

	public void Conv_N03_KidBaxter_Lv6_Enable_44()
	{
	}
	
	public void Conv_N03_KidBaxter_Lv6_Enable_90()
	{
		GoToTreasonConversation();
	}

	void GoToTreasonConversation()
	{
		// Lock input and hide cursor, unlock in the new conversation
		MAUSL.LockInputAndHideCursor();
		
		// Wait till the conversation is closed
		MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnConversationEnds, true);

		// Exit conversation, will close all the conversation and reset the SetUp
		MAUSL.Conv_Exit();
	}

	bool OnConversationEnds(GameEvent gameEvent, params object[] param)
	{
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;

		// Everything ends, N03 is done
		GetComponent<N03>().ExecuteBacktoN03();

		return false;
	}
}
