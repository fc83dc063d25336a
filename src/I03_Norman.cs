/*
 * Handles the Conv_I03_Norman conversation by level, choice and phrase. Its only state,
 * entrerWithInfoDog, is set by I03.GoToDogConv: OnOpen then jumps to level 4 with going back
 * disabled. Level 1 choice 1 picks phrases from the InfoFrequency and Binoculars incidents and can
 * hand over the binoculars. Level 4 choices move to level 5 once choices 1 to 3 have each been
 * picked and the binoculars are untaken; level 5 gives them and exits. Level 6, also played by
 * I03's give-back sequence, marks them Lost and exits.
 */
using UnityEngine;

public class I03_Norman : MonoBehaviour {
	
	/// <summary>
	/// True only between I03.GoToDogConv and its first read here; OnOpen and Lv4 both clear it.
	/// </summary>
	public bool entrerWithInfoDog;
	
	public void Conv_I03_Norman()
	{}
	
	public void Conv_I03_Norman_OnOpen()
	{
		// Unlock input
		MAUSL.UnlockInputAndShowCursor();
		
		// InfoDog
		if(entrerWithInfoDog)
		{
			// Make Norman go straight to secret conversation
			MAUDialogManager.Instance.SetNextConversationLevel(4);
			// Going back is disabled with -1, so the secret level cannot be left back to level 1.
			MAUSL.Conv_SetEnableGoBack(false, -1); // make him not go back
			// Cleared so the jump happens only once per GoToDogConv.
			entrerWithInfoDog = false;
		}
	}
	
	/// <summary>
	/// Option 4 is hidden until InfoDog has been used on the conversation hotspot at least once.
	/// </summary>
	public void Conv_I03_Norman_Lv1()
	{
		// If InfoDog was not used on Norman yet
		if(MAUSL.Item_GetUsedTimesWith("InfoDog", "Norman_OnOpen") == 0)
			MAUSL.Conv_RemoveOption("4");
	}
	
	public void Conv_I03_Norman_Lv1_Enable_2() // Island
	{
		// If InfoDog was not used on Norman yet
		if(MAUSL.Item_GetUsedTimesWith("InfoDog", "Norman_OnOpen") == 0)
			MAUSL.Conv_RemoveOption("4");
		
		// Do not check first question again
		if(MAUSL.Conv_Level_GetChosenTimes("I03_Norman", 1) > 0)
		{
			// Once level 1 has been chosen before, phrases 2 and 4 are skipped.
			MAUSL.SkipDialogPhrase(2, 4);
			return;
		}
	}
	
	public void Conv_I03_Norman_Lv1_Enable_4()
	{
	}
	
	public void Conv_I03_Norman_Lv1_Ch1_1()
	{}

	/// <summary>
	/// First explanation: untaken binoculars keep 4, 6, 8 and 10, Lost keeps 20 and 22, and Taken
	/// hits neither call. Once InfoFrequency is no longer NotAvailable, 4 and 6 are kept.
	/// </summary>
	public void Conv_I03_Norman_Lv1_Ch1_2()
	{
		// First time explained
		if(MAUSL.CheckIncidentState("I00_InfoFrequency", "NotAvailable"))
		{
			if(MAUSL.CheckIncidentState("I00_Binoculars", "NotTaken"))
				MAUSL.KeepPhrase(4, 6, 8, 10);
			else if(MAUSL.CheckIncidentState("I00_Binoculars", "Lost"))
				MAUSL.KeepPhrase(20, 22);
		}
		// Repeated explanation
		else
			MAUSL.KeepPhrase(4, 6);
	}
	
	public void Conv_I03_Norman_Lv1_Ch1_4() {}
	
	public void Conv_I03_Norman_Lv1_Ch1_6()	{}
	
	public void Conv_I03_Norman_Lv1_Ch1_8()	{}
	
	public void Conv_I03_Norman_Lv1_Ch1_10() {}

	public void Conv_I03_Norman_Lv1_Ch1_22()
	{
		// Binoculars become Taken only after row 22 ends, which also makes I03.Update hide the
		// mesh.
		MAUSL.ExecuteOnCurrentRowEnds(GetBinocularsAfterRow);
	}
		
	
	public void GetBinocularsAfterRow()
	{
		MAUSL.SetIncident("I00_Binoculars", "Taken", false);
	}
	
	public void Conv_I03_Norman_Lv1_Ch1_20() {}
	
	public void Conv_I03_Norman_Lv1_Ch2_1()
	{}
	
	public void Conv_I03_Norman_Lv1_Ch2_2()	{}
	
	public void Conv_I03_Norman_Lv1_Ch2_4()
	{}
	
	public void Conv_I03_Norman_Lv1_Ch2_6()
	{}
	
	public void Conv_I03_Norman_Lv1_Ch2_8()
	{}
	
	public void Conv_I03_Norman_Lv1_Ch3_1()
	{}
	
	public void Conv_I03_Norman_Lv1_Ch3_2()	{}
	
	public void Conv_I03_Norman_Lv1_Ch3_4()
	{}
	
	public void Conv_I03_Norman_Lv1_Ch3_6()
	{}
	
	public void Conv_I03_Norman_Lv1_Ch4_1()
	{}
	
	public void Conv_I03_Norman_Lv1_Ch4_2()	{}
	
	/// <summary>
	/// Option 3 stays hidden until option 4 of level 2 has been chosen once.
	/// </summary>
	public void Conv_I03_Norman_Lv2()
	{
		// Regalo: If it's the first time, do not allow the chooses to skip
		if(MAUSL.Conv_Option_GetChosenTimes("I03_Norman", 2, 4) == 0)
			MAUSL.Conv_RemoveOption("3");
	}
	
	public void Conv_I03_Norman_Lv2_Ch1_1()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch1_2()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch1_4()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch1_6()
	{}

	public void Conv_I03_Norman_Lv2_Ch1_8()
	{}

	public void Conv_I03_Norman_Lv2_Ch1_10()
	{}

	public void Conv_I03_Norman_Lv2_Ch1_12()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch2_1()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch2_2()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch2_4()
	{}

	public void Conv_I03_Norman_Lv2_Ch2_6()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch2_8()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch3_1()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch3_2()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch3_4()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch3_6()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch4_1()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch4_2()
	{}
		
	public void Conv_I03_Norman_Lv2_Ch4_4()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch4_6()
	{}
	
	public void Conv_I03_Norman_Lv2_Ch4_8()
	{}
	
	/// <summary>
	/// Going back is enabled with argument 1.
	/// </summary>
	public void Conv_I03_Norman_Lv3()	{
		// You always go back
		MAUSL.Conv_SetEnableGoBack(true, 1);
	}
	
	public void Conv_I03_Norman_Lv3_Ch1_1()
	{}

	public void Conv_I03_Norman_Lv3_Ch1_2()
	{}

	public void Conv_I03_Norman_Lv3_Ch1_4()
	{}
	
	public void Conv_I03_Norman_Lv3_Ch1_6()
	{}

	public void Conv_I03_Norman_Lv3_Ch2_1()
	{}
	
	public void Conv_I03_Norman_Lv3_Ch2_2()
	{}
	
	public void Conv_I03_Norman_Lv3_Ch2_4()
	{}
	
	public void Conv_I03_Norman_Lv3_Ch2_6()
	{}

	public void Conv_I03_Norman_Lv3_Ch3_1()
	{}

	public void Conv_I03_Norman_Lv3_Ch3_2()
	{}

	public void Conv_I03_Norman_Lv3_Ch3_4()
	{}

	public void Conv_I03_Norman_Lv3_Ch3_6()
	{}
	
	public void Conv_I03_Norman_Lv4(){
		// Going back is allowed only when the level was not entered through InfoDog; the flag is
		// then cleared.
		MAUSL.Conv_SetEnableGoBack(!entrerWithInfoDog, 1);
		entrerWithInfoDog = false;
	}
	
	public void Conv_I03_Norman_Lv4_Enable_2()
	{
		// InfoDog all chooses
		if(MAUSL.Conv_Level_GetChosenTimes("I03_Norman", 4) > 0)
		{
			// After level 4 has been chosen before, phrases 2, 4, 6 and 8 are skipped.
			MAUSL.SkipDialogPhrase(2, 4, 6, 8);
			return;
		}
	}

	public void Conv_I03_Norman_Lv4_Enable_4()
	{}
	
	public void Conv_I03_Norman_Lv4_Enable_6()
	{}
	
	public void Conv_I03_Norman_Lv4_Enable_8()
	{}
	
	public void Conv_I03_Norman_Lv4_Ch1_1()
	{
	}
	
	public void Conv_I03_Norman_Lv4_Ch1_2()
	{
	}
	
	/// <summary>
	/// Shared by choices 1 to 3. For example, chosen counts 1, 0, 2 keep level 4. With all three
	/// above zero, level 5 follows only for untaken binoculars; with them Taken or Lost, no level
	/// is set here.
	/// </summary>
	public void Conv_I03_Norman_Lv4_Ch1_4()
	{
		// All options chosen once?
		if( MAUSL.Conv_Option_GetChosenTimes("I03_Norman", 4, 1) > 0 &&
			MAUSL.Conv_Option_GetChosenTimes("I03_Norman", 4, 2) > 0 &&
			MAUSL.Conv_Option_GetChosenTimes("I03_Norman", 4, 3) > 0)
		{
			// Binoculars not taken
			if(MAUSL.CheckIncidentState("I00_Binoculars", "NotTaken"))
				MAUSL.Conv_SetNextLevel(5);
		}
		else
			MAUSL.Conv_SetNextLevel(4);
	}

	public void Conv_I03_Norman_Lv4_Ch1_6()	{}
	
	public void Conv_I03_Norman_Lv4_Ch2_1()	{}
	
	public void Conv_I03_Norman_Lv4_Ch2_2()	{}
	
	public void Conv_I03_Norman_Lv4_Ch2_4()
	{
		// All options chosen once?
		if( MAUSL.Conv_Option_GetChosenTimes("I03_Norman", 4, 1) > 0 &&
			MAUSL.Conv_Option_GetChosenTimes("I03_Norman", 4, 2) > 0 &&
			MAUSL.Conv_Option_GetChosenTimes("I03_Norman", 4, 3) > 0)
		{
			// Binoculars not taken
			if(MAUSL.CheckIncidentState("I00_Binoculars", "NotTaken"))
				MAUSL.Conv_SetNextLevel(5);
		}
		else
			MAUSL.Conv_SetNextLevel(4);
	}
	
	public void Conv_I03_Norman_Lv4_Ch2_6()	{}
	
	public void Conv_I03_Norman_Lv4_Ch3_1() {}
	
	public void Conv_I03_Norman_Lv4_Ch3_2()	{}
	
	public void Conv_I03_Norman_Lv4_Ch3_4()
	{
		// All options chosen once?
		if( MAUSL.Conv_Option_GetChosenTimes("I03_Norman", 4, 1) > 0 &&
			MAUSL.Conv_Option_GetChosenTimes("I03_Norman", 4, 2) > 0 &&
			MAUSL.Conv_Option_GetChosenTimes("I03_Norman", 4, 3) > 0)
		{
			// Binoculars not taken
			if(MAUSL.CheckIncidentState("I00_Binoculars", "NotTaken"))
				MAUSL.Conv_SetNextLevel(5);
		}
		else
			MAUSL.Conv_SetNextLevel(4);
	}
	
	public void Conv_I03_Norman_Lv4_Ch3_6() {}
	
	public void Conv_I03_Norman_Lv4_Ch3_8()	{}
	
	public void Conv_I03_Norman_Lv5() {}
	
	public void Conv_I03_Norman_Lv5_Enable_2()
	{}
	
	public void Conv_I03_Norman_Lv5_Enable_4()	{}
	
	public void Conv_I03_Norman_Lv5_Enable_6()	{}
	
	/// <summary>
	/// Locks input, hides the balloon and pauses the dialog until the inventory closes.
	/// OnBinocularsTaken undoes this, and the conversation exits after this row.
	/// </summary>
	public void Conv_I03_Norman_Lv5_Enable_8()
	{
		// Lock input
		MAUSL.LockInputAndHideCursor();
		
		// Hide ballon dialog
		MAUSL.BallonDialogHide();
		
		// Pause dialog
		MAUDialogManager.Instance.Paused = true;
		
		// Registered before the incident is set.
		MAUMessaging.AddListener(GameEvent.InventoryClosed, OnBinocularsTaken);
				
		MAUSL.SetIncident("I00_Binoculars", "Taken", false);
		
		MAUSL.ExecuteOnCurrentRowEnds(Conv_I03_Norman_Lv5_Enable_8_Ends);
	}
		
	bool OnBinocularsTaken(GameEvent gameEvent, params object[] param)
	{
		// Unpause dialog
		MAUDialogManager.Instance.Paused = false;
		
		// Unlock input
		MAUSL.UnlockInputAndShowCursor();
		
		return false;
		
	}
	
	void Conv_I03_Norman_Lv5_Enable_8_Ends()
	{
		MAUSL.Conv_Exit();
		MAUSL.ShowUI();
	}
	
	public void Conv_I03_Norman_Lv6()
	{
		// Level 6 always skips phrase 2.
		MAUSL.SkipDialogPhrase(2);
	}
	
	public void Conv_I03_Norman_Lv6_Enable_2()
	{}
	
	/// <summary>
	/// Lost is no longer Taken, so I03.Update fires "GotBinoculars" and shows the mesh again.
	/// </summary>
	public void Conv_I03_Norman_Lv6_Enable_4()
	{
		// Lost binoculars
		MAUSL.SetIncident("I00_Binoculars", "Lost", false);
	}
	
	public void Conv_I03_Norman_Lv6_Enable_6()
	{}
	
	public void Conv_I03_Norman_Lv6_Enable_8()
	{}
	
	public void Conv_I03_Norman_Lv6_Enable_90()
	{
		// Phrase 90 ends the conversation and restores the UI.
		MAUSL.Conv_Exit();
		MAUSL.ShowUI();
	}
}
