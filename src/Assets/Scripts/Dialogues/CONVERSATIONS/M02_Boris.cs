/*
 * Drives the M02_Boris conversation through callbacks whose names encode level, choice and row,
 * most of them empty hooks. On open, one of two public flags can force a one-shot exchange: it
 * registers OnDialogEndsCloseConv for DialogEnds, sets the next level to close-down, plays fixed
 * rows and clears its flag. Conv_M02_Boris_Lv1 trims the level-one menu from incident states, and
 * a few row hooks replay rows or pick which rows of a choice stay. Row 90 of Lv3 Ch2 returns the
 * level to default, runs the lighter hand-over coroutine and sets a progress incident once that
 * row ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class M02_Boris : MonoBehaviour
{
	/// <summary>
	/// Set from outside this class; Conv_M02_Boris_OnOpen reads each flag and clears it after its
	/// branch runs, so one set flag yields one forced exchange.
	/// </summary>
	public bool M02_UseTorchWithBorisOnOpenActivated;
	public bool M02_AskForThirstOnOpenActivated;
	
	
    public void Conv_M02_Boris () {}
	
	public void Conv_M02_Boris_OnOpen () 
	{
		// The torch flag wins: if both flags are set, only this branch runs and
		// M02_AskForThirstOnOpenActivated stays true for the next open.
		if ( M02_UseTorchWithBorisOnOpenActivated )
		{
			// The listener is registered before the rows play, so the DialogEnds that follows them
			// reaches OnDialogEndsCloseConv.
			MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEndsCloseConv, true);
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			MAUSL.PlayRowsBut("Conv", "M02_Boris", "Lv3", "Ch2", new int[] {1,2});
			M02_UseTorchWithBorisOnOpenActivated = false;
		}
		else if ( M02_AskForThirstOnOpenActivated )
		{
			MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEndsCloseConv, true);
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			MAUSL.PlayRows("M02", "Boris", "OnOpen", "Canteen", new int[] {2,4});
			M02_AskForThirstOnOpenActivated = false;
		}
	}		
	
    /// <summary>
    /// DialogEnds handler added by the forced open branches; it only calls Conv_Exit and returns
    /// false.
    /// </summary>
    private bool OnDialogEndsCloseConv(GameEvent gameEvent, object[] param) {
        MAUSL.Conv_Exit();
        return false;
    }
	
	
    // BORIS, ACTIVATED
	public void Conv_M02_Boris_Lv1 () 
	{
		// REMOVE OPTIONS
		List<string> optionsLeft = new List<string>();
		// Exactly one of options 1–5 survives. Before M03_OnOpen exists, the laser-point states
		// choose among 1–3; afterwards, M04_OnOpen chooses 4 over 5.
		if ( !MAUSL.HasIncident("M03_OnOpen") )
		{
			// Both laser points Hidden gives 1, exactly one Hidden gives 2, and none Hidden gives
			// 3. For example, Point1 "Hidden" with Point2 "Up" fails the first test and passes the
			// second, so option 2 stays.
			if ( MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint1_Status") == "Hidden" && 
					MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint2_Status") == "Hidden")
				optionsLeft.Add("1");			
			else if ( (MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint1_Status") == "Hidden" && 
					MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint2_Status") != "Hidden") || 
					(MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint2_Status") == "Hidden" && 
					MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint1_Status") != "Hidden") )
				optionsLeft.Add("2");
			else optionsLeft.Add("3");
		}
		else if ( MAUSL.HasIncident("M04_OnOpen") ) optionsLeft.Add("4");
		else optionsLeft.Add("5");
		// Option 6 is added unconditionally, so the loop below never removes it.
		optionsLeft.Add("6");
		// Option 7 needs M02_Boris_FlashlightHS to have been activated at least once while
		// M00_Lighter is still NotTaken.
		if ( MAUSL.GetActivatedTimes("M02_Boris_FlashlightHS") >= 1 &&
			MAUSL.GetCurrentIncidentState("M00_Lighter") == "NotTaken" )
			optionsLeft.Add("7");
		
		// Removes every id from 1 to 7 that is missing from optionsLeft. With both points Hidden
		// and no flashlight use the list is {1, 6}, so 2, 3, 4, 5 and 7 are removed.
		for ( int i = 1 ; i < 8 ; i++ )
		{
			string index = i.ToString();
			if ( !optionsLeft.Contains(index) )
				MAUSL.Conv_RemoveOption( index );
		}
	}
	// 1
	public void Conv_M02_Boris_Lv1_Ch1_1 () {}
	// 1
	public void Conv_M02_Boris_Lv1_Ch1_2 () {}
	// 2
	public void Conv_M02_Boris_Lv1_Ch1_4 () {}
	// 3
	public void Conv_M02_Boris_Lv1_Ch1_6 () {}
	// 3
	public void Conv_M02_Boris_Lv1_Ch1_8 () {}
	
	
    // 1
	public void Conv_M02_Boris_Lv1_Ch2_1 () {}
	// 1
	public void Conv_M02_Boris_Lv1_Ch2_2 () {}
	// 2
	public void Conv_M02_Boris_Lv1_Ch2_4 () 
	{
		// The row-4 hooks of choices 2, 3 and 4 each replay rows 6 and 8 of the Lv1 Ch1 section
		// rather than holding their own lines.
		MAUSL.PlayRows("M02", "(Conv)Boris", "Lv1", "Ch1", new int[] {6,8});
	}
	
	
    // 2
	public void Conv_M02_Boris_Lv1_Ch3_1 () {}
	// 1
	public void Conv_M02_Boris_Lv1_Ch3_2 () {}
	// 2
	public void Conv_M02_Boris_Lv1_Ch3_4 () 
	{
		MAUSL.PlayRows("M02", "(Conv)Boris", "Lv1", "Ch1", new int[] {6,8});
	}
	
    // 3
	public void Conv_M02_Boris_Lv1_Ch4_1 () {}
	// 1
	public void Conv_M02_Boris_Lv1_Ch4_2 () {}
	// 2
	public void Conv_M02_Boris_Lv1_Ch4_4 () 
	{
		MAUSL.PlayRows("M02", "(Conv)Boris", "Lv1", "Ch1", new int[] {6,8});
	}
	
    // 4
	public void Conv_M02_Boris_Lv1_Ch5_1 () {}
	// 1
	public void Conv_M02_Boris_Lv1_Ch5_2 () {}
	// 2
	public void Conv_M02_Boris_Lv1_Ch5_4 () {}
	// 3
	public void Conv_M02_Boris_Lv1_Ch5_6 () {}
	// 4
	public void Conv_M02_Boris_Lv1_Ch5_10 () {}
	// 5
	public void Conv_M02_Boris_Lv1_Ch5_12 () {}
	// 6
	public void Conv_M02_Boris_Lv1_Ch5_14 () {}	
	
	
    // 5
	public void Conv_M02_Boris_Lv1_Ch6_1 () {}
	// 1
	public void Conv_M02_Boris_Lv1_Ch6_2 () {}
	// 2
	public void Conv_M02_Boris_Lv1_Ch6_4 () {}
	// 3
	public void Conv_M02_Boris_Lv1_Ch6_6 () {}
	
	
    // 6
	public void Conv_M02_Boris_Lv1_Ch7_1 () {}
	// 1
	public void Conv_M02_Boris_Lv1_Ch7_2 () {}
	// 2
	public void Conv_M02_Boris_Lv1_Ch7_4 () {}
	// 3
	public void Conv_M02_Boris_Lv1_Ch7_6 () {}
	// 4
	public void Conv_M02_Boris_Lv1_Ch7_10 () {}
	
	
    // 7
	public void Conv_M02_Boris_Lv1_Ch8_1 () {}
	// 1
	public void Conv_M02_Boris_Lv1_Ch8_2 () {}
	// 2
	public void Conv_M02_Boris_Lv1_Ch8_4 () {}
	// 3
	public void Conv_M02_Boris_Lv1_Ch8_6 () {}
	// 4
	public void Conv_M02_Boris_Lv1_Ch8_8 () {}
	
	
    // 8
	public void Conv_M02_Boris_Lv1_Ch9_1 () {}
	// 1
	public void Conv_M02_Boris_Lv1_Ch9_2 () {}
	// 2
	public void Conv_M02_Boris_Lv1_Ch9_4 () {}
	// 3
	public void Conv_M02_Boris_Lv1_Ch9_6 () {}
	// 4
	public void Conv_M02_Boris_Lv1_Ch9_8 () {}
	// 5
	public void Conv_M02_Boris_Lv1_Ch9_10 () {}
	
	
	
    // BORIS, LEVEL 2, ACTIVATED 2+
	public void Conv_M02_Boris_Lv2 () {}
    // 1
	public void Conv_M02_Boris_Lv2_Ch1_1 () {}
	// 1
	public void Conv_M02_Boris_Lv2_Ch1_2 () {}
	// 2
	public void Conv_M02_Boris_Lv2_Ch1_4 () {}
	// 3
	public void Conv_M02_Boris_Lv2_Ch1_6 () {}
	
    // 2
	public void Conv_M02_Boris_Lv2_Ch2_1 () {}
	// 1
	public void Conv_M02_Boris_Lv2_Ch2_2 () {}
	// 2
	public void Conv_M02_Boris_Lv2_Ch2_4 () {}
	// 3
	public void Conv_M02_Boris_Lv2_Ch2_6 () {}
	// 4
	public void Conv_M02_Boris_Lv2_Ch2_10 () {}
	
    // 3
	public void Conv_M02_Boris_Lv2_Ch3_1 () {}
	// 1
	public void Conv_M02_Boris_Lv2_Ch3_2 () {}
	// 2
	public void Conv_M02_Boris_Lv2_Ch3_4 () {}
	// 3
	public void Conv_M02_Boris_Lv2_Ch3_6 () {}
	
	
	
    // BORIS, LEVEL 3, TAKE LIGHTER
	public void Conv_M02_Boris_Lv3 () {}
    // 1
	public void Conv_M02_Boris_Lv3_Ch1_1 () {}
	// 1
	public void Conv_M02_Boris_Lv3_Ch1_2 () {}
	// 2
	public void Conv_M02_Boris_Lv3_Ch1_4 () {}
	// 3
	public void Conv_M02_Boris_Lv3_Ch1_6 () {}	
	// 4
	public void Conv_M02_Boris_Lv3_Ch1_10 () {}
	
    // 2
	public void Conv_M02_Boris_Lv3_Ch2_1 () {}
	// 1
	public void Conv_M02_Boris_Lv3_Ch2_2 () {}
    // 2
	public void Conv_M02_Boris_Lv3_Ch2_4 () 
	{
		// Picks the rows kept after this one. While option 3 of level 3 has never been chosen,
		// only rows 4 and 6 remain; otherwise rows 4, 10 and 90 remain, and row 90's hook performs
		// the lighter hand-over.
		if ( MAUSL.Conv_Option_GetChosenTimes("M02_Boris", 3, 3) == 0 )
			MAUSL.KeepPhrase(new int[] { 4, 6 });
		else
		    MAUSL.KeepPhrase(new int[] { 4, 10, 90});
	}
	
    // 3
	public void Conv_M02_Boris_Lv3_Ch2_6 () 
	{
	}
	// 4
	public void Conv_M02_Boris_Lv3_Ch2_10 () 
	{
	}
	// 5
	public void Conv_M02_Boris_Lv3_Ch2_90 () 
	{
        // The hand-over runs as a coroutine on this component, so it advances over frames while
        // the row plays instead of blocking this hook.
        MAUSL.Conv_SetNextLevel(kDialogConversationLevel.kLV_DEFAULT);			
        StartCoroutine(MAUSL.Conv_GiveItemToCharacter("M00_Lighter", "Taken", "VM_JohnTakesLighter", "VM_BorisGivesLighter", false, false, 3.5f));
        // OnLighterTaken is deferred to the end of the current row rather than called here, so the
        // progress incident is set only after this row has played.
        MAUSL.ExecuteOnCurrentRowEnds( OnLighterTaken );
		
	}
	
	public void OnLighterTaken(){
        MAUSL.SetProgressIncident("MP_GetItemLighter");

	}
	
    // 3
	public void Conv_M02_Boris_Lv3_Ch3_1 () {}
	// 1
	public void Conv_M02_Boris_Lv3_Ch3_2 () {}
	// 2
	public void Conv_M02_Boris_Lv3_Ch3_4 () {}
	// 3
	public void Conv_M02_Boris_Lv3_Ch3_6 () {}
	// 4
	public void Conv_M02_Boris_Lv3_Ch3_8 () {}
	// 5
	public void Conv_M02_Boris_Lv3_Ch3_10 () {}
	// 6
	public void Conv_M02_Boris_Lv3_Ch3_12 () {}
	// 6
	public void Conv_M02_Boris_Lv3_Ch3_14 () {}
	// 6
	public void Conv_M02_Boris_Lv3_Ch3_16 () {}
	// 6
	public void Conv_M02_Boris_Lv3_Ch3_18 () {}
	
	

}
