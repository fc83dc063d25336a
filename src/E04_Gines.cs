/*
 * Handles the callbacks of the Conv_E04_Gines conversation that E04 loads; most handlers here are
 * empty. Level 1 hides option 5 until its unlocking conditions hold. Several level 2 to 4 choices
 * shorten their dialog by skipping phrases once the same option has been picked more than once.
 * Levels 5 and 6 skip their intro phrases on a return visit and pick the next level from which
 * options have been chosen. Level 5 also tracks two finished branches in per-instance flags, and
 * level 6 hands the conversation back to level 1 once all three of its options have been chosen.
 */
using UnityEngine;

public class E04_Gines : MonoBehaviour 
{
    /// <summary>
    /// Set by the level 5 branch 2 and branch 3 handlers at phrases 14 and 10. Both start false and
    /// nothing here resets them, so they only reflect what happened while this component instance
    /// lives.
    /// </summary>
    bool bIsCh2Done;
    bool bIsCh3Done;

	public void Conv_E04_Gines()
    {
    }

	/// <summary>
	/// Undoes the LockInputAndHideCursor that E04 applies when the room opens, so the player can
	/// pick options; E04 locks input again when the conversation ends.
	/// </summary>
	public void Conv_E04_Gines_OnOpen()
    {		
        MAUSL.UnlockInputAndShowCursor();
	}

	public void Conv_E04_Gines_Lv1()
    {
        // Option 5 stays only when all three checks fail: E05_Screen is no longer NotEntered,
        // level 2 option 2 has been chosen at least once, and level 1 option 5 has never been
        // chosen. For example, a player who has entered E05 and asked level 2 option 2 sees option
        // 5; after picking it, the third check removes it on every later visit to level 1.
        if (MAUSL.CheckIncidentState("E05_Screen", "NotEntered") || 
            MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 2, 2) == 0 || 
            MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 1, 5) > 0)
        {
            MAUSL.Conv_RemoveOption("5");
        }
    }

   

	public void Conv_E04_Gines_Lv1_Ch1_1()
    {
    }
	public void Conv_E04_Gines_Lv1_Ch1_2()
    {
    }
	public void Conv_E04_Gines_Lv1_Ch2_1()
    {
    }
	public void Conv_E04_Gines_Lv1_Ch2_2()
    {
    }
	public void Conv_E04_Gines_Lv1_Ch3_1()
    {
    }
	public void Conv_E04_Gines_Lv1_Ch3_2()
    {
    }
	public void Conv_E04_Gines_Lv1_Ch4_1()
    {
    }
	public void Conv_E04_Gines_Lv1_Ch4_2()
    {
    }
	public void Conv_E04_Gines_Lv1_Ch5_1()
    {
    }
	public void Conv_E04_Gines_Lv1_Ch5_2()
    {
    }	
    public void Conv_E04_Gines_Lv1_Ch5_4()
    {
    }
    public void Conv_E04_Gines_Lv1_Ch5_6()
    {
    }
    public void Conv_E04_Gines_Lv1_Ch5_8()
    {
    }
    public void Conv_E04_Gines_Lv1_Ch5_10()
    {
    }
    public void Conv_E04_Gines_Lv1_Ch5_12()
    {
    }
    public void Conv_E04_Gines_Lv1_Ch5_14()
    {
    }
    public void Conv_E04_Gines_Lv1_Ch5_16()
    {
    }


	public void Conv_E04_Gines_Lv1_Ch6_1()
    {
    }
	public void Conv_E04_Gines_Lv1_Ch6_2()
    {
    }
	public void Conv_E04_Gines_Lv1_Ch6_4()
    {
    }
	public void Conv_E04_Gines_Lv1_Ch6_6()
    {
    }


	public void Conv_E04_Gines_Lv2()
    {
    }

	public void Conv_E04_Gines_Lv2_Ch1_1()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch1_2()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch1_4()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch1_6()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch1_8()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch2_1()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch2_2()
    {        
        // Phrases 10 and 12 are skipped only when this option's chosen count is 2 or more; a count
        // of 0 or 1 plays the full branch. The level 2 to 4 handlers below use the same check with
        // their own phrase lists.
        if (MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 2, 2) > 1)
        { MAUSL.SkipDialogPhrase(10, 12); }
    }	
    public void Conv_E04_Gines_Lv2_Ch2_4()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch2_6()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch2_8()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch2_10()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch2_12()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch3_1()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch3_2()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch3_4()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch3_6()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch3_10()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch3_14()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch4_1()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch4_2()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 2, 4) > 1)
        { MAUSL.SkipDialogPhrase(8, 10, 14); }
    }	
    public void Conv_E04_Gines_Lv2_Ch4_4()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch4_6()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch4_8()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch4_10()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch4_12()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch4_14()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch4_16()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch5_1()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch5_2()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 2, 5) > 1)
        { MAUSL.SkipDialogPhrase(4, 6, 10, 12); }
    }	
    public void Conv_E04_Gines_Lv2_Ch5_4()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch5_6()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch5_8()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch5_10()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch5_12()
    {
    }
	public void Conv_E04_Gines_Lv2_Ch5_14()
    {
    }



	public void Conv_E04_Gines_Lv3()
    {
    }

	public void Conv_E04_Gines_Lv3_Ch1_1()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch1_2()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 3, 1) > 1)
        { MAUSL.SkipDialogPhrase(8, 10, 12); }
    }	
    public void Conv_E04_Gines_Lv3_Ch1_4()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch1_6()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch1_8()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch1_10()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch1_12()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch2_1()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch2_2()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch2_4()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch2_6()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch2_8()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch2_10()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch3_1()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch3_2()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch3_4()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch3_6()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch4_1()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch4_2()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 3, 4) > 1)
        { MAUSL.SkipDialogPhrase(10); }
    }	
    public void Conv_E04_Gines_Lv3_Ch4_4()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch4_6()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch4_10()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch5_1()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch5_2()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch5_4()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch5_6()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch5_8()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch5_10()
    {
    }
	public void Conv_E04_Gines_Lv3_Ch5_12()
    {
    }



	public void Conv_E04_Gines_Lv4()
    {
    }

	public void Conv_E04_Gines_Lv4_Ch1_1()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_2()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_4()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_6()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_8()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_10()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_12()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_14()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_16()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_18()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_20()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_22()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_24()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch1_26()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch2_1()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch2_2()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 4, 2) > 1)
        { MAUSL.SkipDialogPhrase(6, 8, 10); }
    }	
    public void Conv_E04_Gines_Lv4_Ch2_4()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch2_6()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch2_8()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch2_10()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch2_12()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch2_14()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch3_1()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch3_2()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 4, 3) > 1)
        { MAUSL.SkipDialogPhrase(6, 8); }
    }	
    public void Conv_E04_Gines_Lv4_Ch3_4()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch3_6()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch3_8()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch3_10()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch4_1()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch4_2()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 4, 4) > 1)
        { MAUSL.SkipDialogPhrase(4, 8, 10); }
    }	
    public void Conv_E04_Gines_Lv4_Ch4_4()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch4_6()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch4_8()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch4_10()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch4_12()
    {
    }
	public void Conv_E04_Gines_Lv4_Ch4_14()
    {
    }



    /// <summary>
    /// Moves on to level 6 only when level 5 options 2 and 3 have both been chosen and level 6 has
    /// never been chosen; any other case keeps the conversation at level 5. For example, counts
    /// (5,2)=1 and (5,3)=0 give level 5, while (5,2)=1 and (5,3)=2 with a level 6 count of 0 give
    /// level 6. Once level 6 has been chosen, this sets level 5 every time.
    /// </summary>
    void SetLv5NextLevel()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 5, 2) > 0 && 
            MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 5, 3) > 0 && 
            MAUSL.Conv_Level_GetChosenTimes("E04_Gines", 6) == 0)
            MAUSL.Conv_SetNextLevel(6);               
        else
            MAUSL.Conv_SetNextLevel(5);   
    }

	public void Conv_E04_Gines_Lv5()
    {
    }
	public void Conv_E04_Gines_Lv5_Enable_2()
    {
        // A chosen count above 0 means level 5 was visited before, so its intro rows 2 to 8 are
        // skipped on the return.
        if (MAUSL.Conv_Level_GetChosenTimes("E04_Gines", 5) > 0)
            MAUSL.SkipDialogPhrase(2, 4, 6, 8);


    }
	public void Conv_E04_Gines_Lv5_Enable_4()
    {
    }
	public void Conv_E04_Gines_Lv5_Enable_6()
    {
    }
	public void Conv_E04_Gines_Lv5_Enable_8()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch1_1()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch1_2()
    {
        // Each of the four level 5 options recalculates the next level at its phrase 2, so the
        // result uses the counts at that moment.
        SetLv5NextLevel();        
    }
	public void Conv_E04_Gines_Lv5_Ch1_4()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch1_6()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch1_8()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch1_10()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch2_1()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch2_2()
    {
        SetLv5NextLevel();
    }
	public void Conv_E04_Gines_Lv5_Ch2_4()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch2_8()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch2_10()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch2_12()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch2_14()
    {
        // Branch 2's last phrase marks it done. If branch 3 finished earlier in this instance, it
        // sets level 6 directly, without the never-chosen-level-6 check that SetLv5NextLevel
        // applies. Doing branch 3 first, Ch3_10 sets bIsCh3Done with no level change, then Ch2_14
        // sees it and sets level 6.
        bIsCh2Done = true;
        if (bIsCh3Done)
        {
            MAUSL.Conv_SetNextLevel(6);
        }        
    }
	public void Conv_E04_Gines_Lv5_Ch3_1()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch3_2()
    {
        SetLv5NextLevel();        
    }
	public void Conv_E04_Gines_Lv5_Ch3_4()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch3_6()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch3_8()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch3_10()
    {
        // This mirrors Ch2_14, so the order in which the two branches finish does not matter.
        bIsCh3Done = true;
        if (bIsCh2Done)
        {
            MAUSL.Conv_SetNextLevel(6);
        }        
    }
	public void Conv_E04_Gines_Lv5_Ch4_1()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch4_2()
    {
        SetLv5NextLevel();
    }
	public void Conv_E04_Gines_Lv5_Ch4_4()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch4_6()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch4_8()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch4_10()
    {
    }
	public void Conv_E04_Gines_Lv5_Ch4_12()
    {
    }





    /// <summary>
    /// Returns the conversation to level 1 only after level 6 options 1, 2 and 3 have each been
    /// chosen at least once; until then it stays at level 6. Counts of 1, 0, 3 keep level 6, while
    /// 1, 1, 1 switch to level 1.
    /// </summary>
    void SetLv6NextLevel()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 6, 1) > 0 && 
            MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 6, 2) > 0 && 
            MAUSL.Conv_Option_GetChosenTimes("E04_Gines", 6, 3) > 0)
        {
            MAUSL.Conv_SetNextLevel(1);
        }
        else
        {
            MAUSL.Conv_SetNextLevel(6);
        }
    }

	public void Conv_E04_Gines_Lv6()
    {
    }
	public void Conv_E04_Gines_Lv6_Enable_2()
    {
        // On a return to level 6, all eight intro phrases from 2 to 16 are skipped; these match
        // the even-numbered Enable handlers of this level.
        if (MAUSL.Conv_Level_GetChosenTimes("E04_Gines", 6) > 0)
            MAUSL.SkipDialogPhrase(2, 4, 6, 8, 10, 12, 14, 16);
    }
	public void Conv_E04_Gines_Lv6_Enable_4()
    {
    }
	public void Conv_E04_Gines_Lv6_Enable_6()
    {
    }
	public void Conv_E04_Gines_Lv6_Enable_8()
    {
    }
	public void Conv_E04_Gines_Lv6_Enable_10()
    {
    }
	public void Conv_E04_Gines_Lv6_Enable_12()
    {
    }
	public void Conv_E04_Gines_Lv6_Enable_14()
    {
    }
	public void Conv_E04_Gines_Lv6_Enable_16()
    {
    }
	public void Conv_E04_Gines_Lv6_Ch1_1()
    {
    }
	public void Conv_E04_Gines_Lv6_Ch1_2()
    {
        // Each of the three level 6 options rechecks the next level at its phrase 2.
        SetLv6NextLevel();        
    }
	public void Conv_E04_Gines_Lv6_Ch1_4()
    {
    }
	public void Conv_E04_Gines_Lv6_Ch1_6()
    {
    }
	public void Conv_E04_Gines_Lv6_Ch1_10()
    {
    }
	public void Conv_E04_Gines_Lv6_Ch2_1()
    {
    }
	public void Conv_E04_Gines_Lv6_Ch2_2()
    {
        SetLv6NextLevel();
    }
	public void Conv_E04_Gines_Lv6_Ch2_4()
    {
    }
	public void Conv_E04_Gines_Lv6_Ch2_6()
    {
    }
	public void Conv_E04_Gines_Lv6_Ch2_8()
    {
    }
	public void Conv_E04_Gines_Lv6_Ch3_1()
    {
    }
	public void Conv_E04_Gines_Lv6_Ch3_2()
    {
        SetLv6NextLevel();
    }
	public void Conv_E04_Gines_Lv6_Ch3_4()
    {
    }
	public void Conv_E04_Gines_Lv6_Ch3_6()
    {
    }
}
