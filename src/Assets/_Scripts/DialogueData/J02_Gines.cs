using UnityEngine;

public class J02_Gines : MonoBehaviour
{
	public J02_Gines()
	{
	}

	//-------------------------------CONVERSATION-------------------------------
	
	public void Conv_J02_Gines() // OnTellNews
	{
	}
	
	public void Conv_J02_Gines_OnOpen() // OnOpen
	{
		// Gines, he neither agrees with the Queen.
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;	// Make exit with click possible again
	}
	
	public void Conv_J02_Gines_Lv1() // Level 1
	{
		if(MAUSL.GetActivatedTimes("Glove_OnOpen") > 0)
		{
			MAUSL.Conv_RemoveOption("1");
		}
		else
		{
			MAUSL.Conv_RemoveOption("6");
		}
	}

	public void Conv_J02_Gines_Lv1_Enable_2() // Skip F
	{
		if(MAUSL.Conv_Level_GetChosenTimes("J02_Gines", 1) > 0 || MAUSL.Conv_GetActivatedTimes("J02_Gines") > 1)
		{
			MAUSL.SkipDialogPhrase(2,4,6,8,10,12);
		}
	}

	public void Conv_J02_Gines_Lv1_Enable_4() // State F, Ch 1
	{}

	public void Conv_J02_Gines_Lv1_Enable_6() // State F, Ch 2
	{}

	public void Conv_J02_Gines_Lv1_Enable_8() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv1_Enable_10() // State F, Ch 4
	{}

	public void Conv_J02_Gines_Lv1_Enable_12() // State F, Ch 5
	{}

	public void Conv_J02_Gines_Lv1_Enable_14() // State F, Ch 6
	{}

	public void Conv_J02_Gines_Lv1_Ch1_1() // NPCPhrase M, Ch 1
	{}

	public void Conv_J02_Gines_Lv1_Ch1_2() // States T, Ch 1
	{}

	public void Conv_J02_Gines_Lv1_Ch1_4() // State F, Ch 1
	{}

	public void Conv_J02_Gines_Lv1_Ch1_6() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv1_Ch1_8() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv1_Ch2_1() // NPCPhrase T, Ch 2
	{}

	public void Conv_J02_Gines_Lv1_Ch2_2() // State F, Ch 2
	{}

	public void Conv_J02_Gines_Lv1_Ch2_4() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv1_Ch2_6() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv1_Ch3_1() // NPCPhrase M, Ch 3
	{}

	public void Conv_J02_Gines_Lv1_Ch3_2() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv1_Ch3_4() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv1_Ch4_1() // NPCPhrase T, Ch 4
	{}

	public void Conv_J02_Gines_Lv1_Ch4_2() // State F, Ch 4
	{}

	public void Conv_J02_Gines_Lv1_Ch5_1() // NPCPhrase M, Ch 5
	{}

	public void Conv_J02_Gines_Lv1_Ch5_2() // State F, Ch 5
	{}

	public void Conv_J02_Gines_Lv1_Ch6_1() // NPCPhrase T, Ch 6
	{}

	public void Conv_J02_Gines_Lv1_Ch6_2() // State F, Ch 6
	{}

	public void Conv_J02_Gines_Lv1_Ch6_4() // State T, Ch 6
	{
		int timesSelected = MAUSL.Conv_Option_GetChosenTimes("J02_Gines", 1, 6);
		if((timesSelected % 3) == 1)
		{
			MAUSL.KeepPhrase(4,6);
		}
		else if((timesSelected % 3) == 2)
		{
			MAUSL.KeepPhrase(8,10);
		}
		else if((timesSelected % 3) == 0)
		{
			MAUSL.KeepPhrase(12,14);
		}
	}

	public void Conv_J02_Gines_Lv1_Ch6_6() // State T, Ch 6
	{}

	public void Conv_J02_Gines_Lv1_Ch6_8() // State T, Ch 6
	{}

	public void Conv_J02_Gines_Lv1_Ch6_10() // State T, Ch 6
	{}

	public void Conv_J02_Gines_Lv1_Ch6_12() // State T, Ch 6
	{}

	public void Conv_J02_Gines_Lv1_Ch6_14() // State T, Ch 6
	{}

	public void Conv_J02_Gines_Lv2() // Level 2
	{
		MAUSL.Conv_SetEnableGoBack(true, 1);
	}

	public void Conv_J02_Gines_Lv2_Ch1_1() // NPCPhrase M, Ch 1
	{}

	public void Conv_J02_Gines_Lv2_Ch1_2() // States T, Ch 1
	{}

	public void Conv_J02_Gines_Lv2_Ch2_1() // NPCPhrase M, Ch 2
	{}

	public void Conv_J02_Gines_Lv2_Ch2_2() // States T, Ch 2
	{}

	public void Conv_J02_Gines_Lv3() // Level 3
	{
		MAUSL.Conv_SetEnableGoBack(true, 2);
	}

	public void Conv_J02_Gines_Lv3_Ch1_1() // NPCPhrase T, Ch 1
	{}

	public void Conv_J02_Gines_Lv3_Ch1_2() // State F, Ch 1
	{}

	public void Conv_J02_Gines_Lv3_Ch1_4() // State F, Ch 1
	{}

	public void Conv_J02_Gines_Lv3_Ch1_6() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv3_Ch1_8() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv3_Ch1_10() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv3_Ch1_12() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv3_Ch1_14() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv3_Ch2_1() // NPCPhrase T, Ch 2
	{}

	public void Conv_J02_Gines_Lv3_Ch2_2() // State F, Ch 2
	{}

	public void Conv_J02_Gines_Lv3_Ch2_4() // State F, Ch 2
	{}

	public void Conv_J02_Gines_Lv3_Ch2_6() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv3_Ch2_8() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv3_Ch2_10() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv3_Ch2_12() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv3_Ch3_1() // NPCPhrase M, Ch 3
	{}

	public void Conv_J02_Gines_Lv3_Ch3_2() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv3_Ch3_4() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv3_Ch3_6() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv3_Ch3_8() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv3_Ch3_10() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv3_Ch3_12() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv3_Ch3_14() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv3_Ch3_16() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv3_Ch3_18() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv4() // Level 4
	{
		MAUSL.Conv_SetEnableGoBack(true, 2);
	}

	public void Conv_J02_Gines_Lv4_Enable_4() // State F, Ch 1
	{}

	public void Conv_J02_Gines_Lv4_Enable_6() // State F, Ch 2
	{}

	public void Conv_J02_Gines_Lv4_Ch1_1() // NPCPhrase M, Ch 1
	{}

	public void Conv_J02_Gines_Lv4_Ch1_2() // States T, Ch 1
	{}

	public void Conv_J02_Gines_Lv4_Ch1_4() // State F, Ch 1
	{}

	public void Conv_J02_Gines_Lv4_Ch1_6() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv4_Ch1_8() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv4_Ch1_10() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv4_Ch2_1() // NPCPhrase M, Ch 2
	{}

	public void Conv_J02_Gines_Lv4_Ch2_2() // States T, Ch 2
	{}

	public void Conv_J02_Gines_Lv4_Ch2_4() // State F, Ch 2
	{}

	public void Conv_J02_Gines_Lv4_Ch2_6() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv4_Ch2_8() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv4_Ch3_1() // NPCPhrase T, Ch 3
	{}

	public void Conv_J02_Gines_Lv4_Ch3_2() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv4_Ch3_4() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv4_Ch3_6() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv4_Ch3_8() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv4_Ch3_10() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv4_Ch4_1() // NPCPhrase T, Ch 4
	{}

	public void Conv_J02_Gines_Lv4_Ch4_2() // State F, Ch 4
	{}

	public void Conv_J02_Gines_Lv4_Ch4_4() // State F, Ch 4
	{}

	public void Conv_J02_Gines_Lv4_Ch4_6() // State F, Ch 4
	{}

	public void Conv_J02_Gines_Lv4_Ch4_8() // State T, Ch 4
	{}

	public void Conv_J02_Gines_Lv4_Ch4_10() // State T, Ch 4
	{}

	public void Conv_J02_Gines_Lv5() // Level 5
	{
		MAUSL.Conv_SetEnableGoBack(true, 1);
		if(MAUSL.CheckIncidentState("J00_InfoWell", "NotAvailable"))
		{
			MAUSL.Conv_RemoveOption("4");
		}
	}
	
	public void Conv_J02_Gines_Lv5_Ch1_1() // NPCPhrase M, Ch 1
	{}

	public void Conv_J02_Gines_Lv5_Ch1_2() // State F, Ch 1
	{}

	public void Conv_J02_Gines_Lv5_Ch1_4() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv5_Ch1_6() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv5_Ch2_1() // NPCPhrase T, Ch 2
	{}

	public void Conv_J02_Gines_Lv5_Ch2_2() // State F, Ch 2
	{}

	public void Conv_J02_Gines_Lv5_Ch2_4() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv5_Ch2_6() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv5_Ch2_8() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv5_Ch2_10() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv5_Ch3_1() // NPCPhrase M, Ch 3
	{}

	public void Conv_J02_Gines_Lv5_Ch3_2() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv5_Ch3_4() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv5_Ch3_6() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv5_Ch3_8() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv5_Ch3_10() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv5_Ch3_12() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv5_Ch4_1() // NPCPhrase T, Ch 4
	{}

	public void Conv_J02_Gines_Lv5_Ch4_2() // State F, Ch 4
	{}

	public void Conv_J02_Gines_Lv5_Ch4_4() // State T, Ch 4
	{}

	public void Conv_J02_Gines_Lv5_Ch4_6() // State T, Ch 4
	{}

	public void Conv_J02_Gines_Lv5_Ch4_8() // State T, Ch 4
	{}

	public void Conv_J02_Gines_Lv5_Ch4_10() // State T, Ch 4
	{}

	public void Conv_J02_Gines_Lv6() // Level 6
	{
		MAUSL.Conv_SetEnableGoBack(true, 1);
		if(MAUSL.CheckIncidentState("J00_InfoUrsusBleeds", "NotAvailable"))
		{
			MAUSL.Conv_RemoveOption("1");
		}
	}

	public void Conv_J02_Gines_Lv6_Ch1_1() // NPCPhrase M, Ch 1
	{}

	public void Conv_J02_Gines_Lv6_Ch1_2() // State F, Ch 1
	{}

	public void Conv_J02_Gines_Lv6_Ch1_4() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv6_Ch1_6() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv6_Ch1_8() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv6_Ch1_10() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv6_Ch2_1() // NPCPhrase T, Ch 2
	{}

	public void Conv_J02_Gines_Lv6_Ch2_2() // State F, Ch 2
	{}

	public void Conv_J02_Gines_Lv6_Ch2_4() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv6_Ch2_6() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv6_Ch2_8() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv6_Ch3_1() // NPCPhrase M, Ch 3
	{}

	public void Conv_J02_Gines_Lv6_Ch3_2() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv6_Ch3_4() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv6_Ch3_6() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv6_Ch3_8() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv7() // Level 7
	{
		MAUSL.Conv_SetEnableGoBack(true, 1);
	}

	public void Conv_J02_Gines_Lv7_Ch1_1() // NPCPhrase M, Ch 1
	{}

	public void Conv_J02_Gines_Lv7_Ch1_2() // State F, Ch 1
	{}

	public void Conv_J02_Gines_Lv7_Ch1_4() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv7_Ch1_6() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv7_Ch1_8() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv7_Ch1_10() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv7_Ch1_12() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv7_Ch1_14() // State T, Ch 1
	{}

	public void Conv_J02_Gines_Lv7_Ch2_1() // NPCPhrase T, Ch 2
	{}

	public void Conv_J02_Gines_Lv7_Ch2_2() // State F, Ch 2
	{}

	public void Conv_J02_Gines_Lv7_Ch2_4() // State T, Ch 2
	{
		if(MAUSL.Conv_Option_GetChosenTimes("J03_Caytir",3,2)==0)
		{
			MAUSL.KeepPhrase(4,8,10,12,14);
		}
		else
		{
		    MAUSL.KeepPhrase(6,8,10,12,14);
		}
	}

	public void Conv_J02_Gines_Lv7_Ch2_6() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv7_Ch2_8() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv7_Ch2_10() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv7_Ch2_12() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv7_Ch2_14() // State T, Ch 2
	{}

	public void Conv_J02_Gines_Lv7_Ch3_1() // NPCPhrase M, Ch 3
	{}

	public void Conv_J02_Gines_Lv7_Ch3_2() // State F, Ch 3
	{}

	public void Conv_J02_Gines_Lv7_Ch3_4() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv7_Ch3_6() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv7_Ch3_8() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv7_Ch3_10() // State T, Ch 3
	{}

	public void Conv_J02_Gines_Lv7_Ch4_1() // NPCPhrase T, Ch 4
	{}

	public void Conv_J02_Gines_Lv7_Ch4_2() // State F, Ch 4
	{}

	public void Conv_J02_Gines_Lv7_Ch4_4() // State T, Ch 4
	{}

	public void Conv_J02_Gines_Lv7_Ch4_6() // State T, Ch 4
	{}

	public void Conv_J02_Gines_Lv7_Ch4_8() // State T, Ch 4
	{}
}
