/*
 * Handlers for the Conv_I02_Hans conversation, one per level, choice and row. Level 1 and level 3
 * skip their opening phrases on revisits, and level 3 enables going back. Levels 4 to 7 are loaded
 * by I02's item handlers through LoadConv, which locks input. Their row 2 unlocks input, and row
 * 90 exits the conversation and restores the UI.
 */
using UnityEngine;

public class I02_Hans : MonoBehaviour
{
	public void Conv_I02_Hans(){}
	
	public void Conv_I02_Hans_OnOpen(){}
	
	public void Conv_I02_Hans_Lv1(){}
	
	public void Conv_I02_Hans_Lv1_Enable_2()
	{
		// Releases the input that I02_OnOpen locked; I02's Show_Conv unlocks only the cursor and
		// the buttons.
		MAUSL.UnlockInputAndShowCursor();
		// Once level 1 has been chosen before, its opening phrases 2 to 8 are skipped.
		if(MAUSL.Conv_Level_GetChosenTimes("I02_Hans", 1) > 0)
			MAUSL.SkipDialogPhrase(2,4,6,8);
	}
	
	public void Conv_I02_Hans_Lv1_Enable_4()
	{
	}
	
	public void Conv_I02_Hans_Lv1_Enable_6()
	{
	}

	public void Conv_I02_Hans_Lv1_Enable_8()
	{
	}
	
	public void Conv_I02_Hans_Lv1_Ch1_1(){}
	
	public void Conv_I02_Hans_Lv1_Ch1_2(){}
	
	public void Conv_I02_Hans_Lv1_Ch2_1(){}
	
	public void Conv_I02_Hans_Lv1_Ch2_2(){}
	
	public void Conv_I02_Hans_Lv1_Ch2_4(){}
	
	public void Conv_I02_Hans_Lv1_Ch2_6(){}
	
	public void Conv_I02_Hans_Lv1_Ch3_1(){}
	
	public void Conv_I02_Hans_Lv1_Ch3_2(){}
	
	public void Conv_I02_Hans_Lv1_Ch3_4(){}
	
	public void Conv_I02_Hans_Lv1_Ch3_6(){}
	
	public void Conv_I02_Hans_Lv1_Ch3_8(){}
	
	public void Conv_I02_Hans_Lv1_Ch3_10(){}
	
	public void Conv_I02_Hans_Lv1_Ch4_1(){}
	
	public void Conv_I02_Hans_Lv1_Ch4_2(){}
	
	public void Conv_I02_Hans_Lv1_Ch4_4(){}
	
	public void Conv_I02_Hans_Lv1_Ch4_6(){}
	
	public void Conv_I02_Hans_Lv1_Ch4_8(){}
	
	public void Conv_I02_Hans_Lv2(){}
	
	public void Conv_I02_Hans_Lv2_Ch1_1(){}
	
	public void Conv_I02_Hans_Lv2_Ch1_2(){}
	
	public void Conv_I02_Hans_Lv2_Ch1_4(){}
	
	public void Conv_I02_Hans_Lv2_Ch1_6(){}
	
	public void Conv_I02_Hans_Lv2_Ch1_8(){}
	
	public void Conv_I02_Hans_Lv2_Ch2_1(){}
	
	public void Conv_I02_Hans_Lv2_Ch2_2(){}
	
	public void Conv_I02_Hans_Lv2_Ch2_4(){}
	
	public void Conv_I02_Hans_Lv2_Ch2_6(){}
	
	public void Conv_I02_Hans_Lv2_Ch2_8(){}
	
	public void Conv_I02_Hans_Lv2_Ch2_10(){}
	
	public void Conv_I02_Hans_Lv2_Ch3_1(){}
	
	public void Conv_I02_Hans_Lv2_Ch3_2(){}
	
	public void Conv_I02_Hans_Lv2_Ch3_4(){}
	
	public void Conv_I02_Hans_Lv2_Ch3_6(){}
	
	public void Conv_I02_Hans_Lv2_Ch3_8(){}
	
	public void Conv_I02_Hans_Lv2_Ch4_1(){}
	
	public void Conv_I02_Hans_Lv2_Ch4_2(){}
	
	public void Conv_I02_Hans_Lv2_Ch4_4(){}
	
	public void Conv_I02_Hans_Lv2_Ch4_6(){}
	
	public void Conv_I02_Hans_Lv2_Ch4_8(){}
	
	public void Conv_I02_Hans_Lv3()
	{
		// Entering level 3 calls Conv_SetEnableGoBack with true and 1.
		MAUSL.Conv_SetEnableGoBack(true,1);
	}

	public void Conv_I02_Hans_Lv3_Enable_2()
	{
		// On a repeat visit to level 3, phrase 2 is skipped.
		if(MAUSL.Conv_Level_GetChosenTimes("I02_Hans", 3) > 0)
			MAUSL.SkipDialogPhrase(2);
	}

	public void Conv_I02_Hans_Lv3_Ch1_1(){}
	
	public void Conv_I02_Hans_Lv3_Ch1_2(){}
	
	public void Conv_I02_Hans_Lv3_Ch1_4(){}
	
	public void Conv_I02_Hans_Lv3_Ch1_6(){}
	
	public void Conv_I02_Hans_Lv3_Ch1_8(){}
	
	public void Conv_I02_Hans_Lv3_Ch2_1(){}
	
	public void Conv_I02_Hans_Lv3_Ch2_2(){}
	
	public void Conv_I02_Hans_Lv3_Ch2_4(){}
	
	public void Conv_I02_Hans_Lv3_Ch2_6(){}
	
	public void Conv_I02_Hans_Lv3_Ch2_8(){}
	
	public void Conv_I02_Hans_Lv3_Ch3_1(){}
	
	public void Conv_I02_Hans_Lv3_Ch3_2(){}
	
	public void Conv_I02_Hans_Lv3_Ch3_4(){}
	
	public void Conv_I02_Hans_Lv3_Ch3_6(){}
	
	public void Conv_I02_Hans_Lv3_Ch3_8(){}

	public void Conv_I02_Hans_Lv4(){}

	public void Conv_I02_Hans_Lv4_Enable_2()
	{
		// Unlocks the input that LoadConv locked before loading this level; levels 5 to 7 do the
		// same.
		MAUSL.UnlockInputAndShowCursor();
	}

	public void Conv_I02_Hans_Lv4_Enable_4()
	{
	}
	
	public void Conv_I02_Hans_Lv4_Enable_6()
	{
	}
	
	public void Conv_I02_Hans_Lv4_Enable_8()
	{
	}
	
	public void Conv_I02_Hans_Lv4_Enable_10()
	{
	}
	
	public void Conv_I02_Hans_Lv4_Enable_90()
	{
		// Row 90 ends the conversation first and then shows the UI again; levels 5 to 7 repeat
		// this order.
		MAUSL.Conv_Exit();
		MAUSL.ShowUI();
	}

	public void Conv_I02_Hans_Lv5(){}
	
	public void Conv_I02_Hans_Lv5_Enable_2()
	{
		MAUSL.UnlockInputAndShowCursor();
	}
	
	public void Conv_I02_Hans_Lv5_Enable_4()
	{
	}

	public void Conv_I02_Hans_Lv5_Enable_90()
	{
		MAUSL.Conv_Exit();
		MAUSL.ShowUI();
	}

	public void Conv_I02_Hans_Lv6(){}
	
	public void Conv_I02_Hans_Lv6_Enable_2()
	{
		MAUSL.UnlockInputAndShowCursor();
	}
	
	public void Conv_I02_Hans_Lv6_Enable_4()
	{
	}
	
	public void Conv_I02_Hans_Lv6_Enable_90()
	{
		MAUSL.Conv_Exit();
		MAUSL.ShowUI();
	}
	
	public void Conv_I02_Hans_Lv7(){}
	
	public void Conv_I02_Hans_Lv7_Enable_2()
	{
		MAUSL.UnlockInputAndShowCursor();
	}
	
	public void Conv_I02_Hans_Lv7_Enable_4()
	{
	}
	
	public void Conv_I02_Hans_Lv7_Enable_90()
	{
		MAUSL.Conv_Exit();
		MAUSL.ShowUI();
	}
}
