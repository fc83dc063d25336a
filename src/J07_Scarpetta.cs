/*
 * Scripted handlers for the J07_Scarpetta conversation: each public method is named for a level, a
 * choice and a row, and most have empty bodies. The level methods (Lv1 to Lv6) hide options until
 * level 7 of this conversation has been chosen. Some row handlers pick the next level from how
 * often options and levels have been chosen, several of them through CheckGoToLevel6. OnOpen
 * unlocks input and shows the cursor, and CloseConversationAndLoadK locks it again before exiting.
 * That keeps input locking paired across the conversation's open and close.
 */
using UnityEngine;
using UnityEngine.UI;

public class J07_Scarpetta : MonoBehaviour {

	public void Conv_J07_Scarpetta() {
     
    }
    
    
    /// <summary>
    /// Reverses what Conv_J07_Scarpetta_OnOpen does, then exits the conversation. It is passed as a
    /// callback from the Lv1 Ch5 row 12 handler rather than called directly.
    /// </summary>
    private void CloseConversationAndLoadK() {
        MAUSL.LockInputAndHideCursor();
        MAUSL.Conv_Exit();
    }

    /// <summary>
    /// Sends the conversation to level 6 only when five things hold: the option pairs (2,3), (4,1),
    /// (4,2) and (5,1) have each been chosen at least once, and level 7 has never been chosen.
    /// Otherwise it uses defaultLevelToGo. For example, if (4,2) has never been picked, the Lv4 Ch1
    /// row 2 call with 4 leaves the next level at 4.
    /// </summary>
    private void CheckGoToLevel6(int defaultLevelToGo) {
        if (MAUSL.Conv_Option_GetChosenTimes("J07_Scarpetta", 2, 3)>0 && MAUSL.Conv_Option_GetChosenTimes("J07_Scarpetta", 4, 1)>0 && 
            MAUSL.Conv_Option_GetChosenTimes("J07_Scarpetta", 4, 2)>0 && MAUSL.Conv_Option_GetChosenTimes("J07_Scarpetta", 5, 1)>0 && 
            MAUSL.Conv_Level_GetChosenTimes("J07_Scarpetta", 7) == 0) {
            MAUSL.Conv_SetNextLevel(6);
        } else {
            MAUSL.Conv_SetNextLevel(defaultLevelToGo);
        }
    }

	public void Conv_J07_Scarpetta_OnOpen() {
        // Unlocking here is undone by the lock in CloseConversationAndLoadK, so the two must stay
        // paired.
        MAUSL.UnlockInputAndShowCursor();
    }

    public void Conv_J07_Scarpetta_Lv1() {
        // Until level 7 has been chosen at least once, level 1 drops options 4 and 5 together in
        // one removal string.
        if (MAUSL.Conv_Level_GetChosenTimes("J07_Scarpetta",7) == 0) {
            MAUSL.Conv_RemoveOption("4|5");
        }
    }

    public void Conv_J07_Scarpetta_Lv1_Enable_2() {
        // When the chosen count for level 1 is above zero, phrases 2 and 4 are skipped. Levels 3
        // and 6 repeat this pattern, each keyed on its own level number.
        if (MAUSL.Conv_Level_GetChosenTimes("J07_Scarpetta", 1) > 0) {
            MAUSL.SkipDialogPhrase(new int[] { 2,4 });
        }
    }

    public void Conv_J07_Scarpetta_Lv1_Enable_4() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch1_1() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch1_2() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch1_4() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch1_6() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch1_8() {
        
    }

    

    public void Conv_J07_Scarpetta_Lv1_Ch2_1() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch2_2() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch2_4() {
        
    }

    public void Conv_J07_Scarpetta_Lv1_Ch3_1() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch3_2() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch3_4() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch3_6() {
        
    }

    public void Conv_J07_Scarpetta_Lv1_Ch4_1() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch4_2() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch4_4() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch4_6() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch4_8() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch4_10() {
        
    }

    public void Conv_J07_Scarpetta_Lv1_Ch5_1() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch5_2() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch5_4() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch5_6() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch5_8() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch5_10() {

    }

    public void Conv_J07_Scarpetta_Lv1_Ch5_12() {
        // The exit is deferred until the current row ends instead of happening at once, so this
        // row can finish before input is locked.
        MAUSL.ExecuteOnCurrentRowEnds(CloseConversationAndLoadK);
    }

    //J07_Scarpetta

    public void Conv_J07_Scarpetta_Lv2() {
        // Level 2 hides option 5 until level 7 has been chosen.
        if (MAUSL.Conv_Level_GetChosenTimes("J07_Scarpetta", 7) == 0) {
            MAUSL.Conv_RemoveOption("5");
        }
    }

    public void Conv_J07_Scarpetta_Lv2_Ch1_1() {

    }

    public void Conv_J07_Scarpetta_Lv2_Ch1_2() {

    }

    public void Conv_J07_Scarpetta_Lv2_Ch1_4() {
        
    }

    public void Conv_J07_Scarpetta_Lv2_Ch2_1() {

    }

    public void Conv_J07_Scarpetta_Lv2_Ch2_2() {

    }

    public void Conv_J07_Scarpetta_Lv2_Ch2_4() {

    }

    public void Conv_J07_Scarpetta_Lv2_Ch2_6() {

    }

    public void Conv_J07_Scarpetta_Lv2_Ch2_8() {
        
    }

    public void Conv_J07_Scarpetta_Lv2_Ch3_1() {
        
    }

    public void Conv_J07_Scarpetta_Lv2_Ch3_2() {
        // The fallback level is 3 only when level 7 was never chosen and option pair (2,4) was
        // chosen; otherwise it is 2. CheckGoToLevel6 can still override either fallback with 6.
        // Example: level 7 count 0, (2,4) chosen once, (5,1) never chosen, so the next level is 3.
        if (MAUSL.Conv_Level_GetChosenTimes("J07_Scarpetta", 7) == 0 && MAUSL.Conv_Option_GetChosenTimes("J07_Scarpetta", 2, 4)>0) {
            CheckGoToLevel6(3);
        } else {
            CheckGoToLevel6(2);
        }
    }

    public void Conv_J07_Scarpetta_Lv2_Ch3_4() {

    }

    public void Conv_J07_Scarpetta_Lv2_Ch3_6() {

    }

    public void Conv_J07_Scarpetta_Lv2_Ch3_8() {
        
    }

    public void Conv_J07_Scarpetta_Lv2_Ch4_1() {
        
    }

    public void Conv_J07_Scarpetta_Lv2_Ch4_2() {
        // This mirrors the Ch3 rule but tests pair (2,3) and sets the level directly, so this row
        // never routes to level 6.
        if (MAUSL.Conv_Level_GetChosenTimes("J07_Scarpetta", 7) == 0 && MAUSL.Conv_Option_GetChosenTimes("J07_Scarpetta", 2, 3) > 0) {
            MAUSL.Conv_SetNextLevel(3);
        } else {
            MAUSL.Conv_SetNextLevel(2);
        }
    }

    public void Conv_J07_Scarpetta_Lv2_Ch4_4() {

    }

    public void Conv_J07_Scarpetta_Lv2_Ch4_6() {
        
    }

    public void Conv_J07_Scarpetta_Lv2_Ch4_8() {
        
    }

    public void Conv_J07_Scarpetta_Lv2_Ch5_2() {
        // The same PlayRowsBut call on Lv1 Ch5 with {1,2} appears in the Lv3, Lv4, Lv5 and Lv7
        // handlers. All of them therefore lead into level 1's fifth choice instead of carrying
        // their own rows.
        MAUSL.PlayRowsBut("Conv","J07_Scarpetta", "Lv1", "Ch5",new int[] {1,2 });
    }
    
    //J07_Scarpetta

    public void Conv_J07_Scarpetta_Lv3() {
        // Level 3 hides option 4 until level 7 has been chosen.
        if (MAUSL.Conv_Level_GetChosenTimes("J07_Scarpetta", 7) == 0) {
            MAUSL.Conv_RemoveOption("4");
        }
    }

    public void Conv_J07_Scarpetta_Lv3_Enable_2() {
        if (MAUSL.Conv_Level_GetChosenTimes("J07_Scarpetta", 3) > 0) {
            MAUSL.SkipDialogPhrase(new int[] { 2,4 });
        }
    }

    public void Conv_J07_Scarpetta_Lv3_Enable_4() {

    }

    public void Conv_J07_Scarpetta_Lv3_Ch1_1() {

    }

    public void Conv_J07_Scarpetta_Lv3_Ch1_2() {

    }

    public void Conv_J07_Scarpetta_Lv3_Ch1_4() {

    }

    public void Conv_J07_Scarpetta_Lv3_Ch1_6() {

    }

    public void Conv_J07_Scarpetta_Lv3_Ch1_8() {
        
    }

    public void Conv_J07_Scarpetta_Lv3_Ch2_1() {

    }

    public void Conv_J07_Scarpetta_Lv3_Ch2_2() {

    }

    public void Conv_J07_Scarpetta_Lv3_Ch2_4() {

    }

    public void Conv_J07_Scarpetta_Lv3_Ch2_6() {

    }

    public void Conv_J07_Scarpetta_Lv3_Ch2_8() {
        
    }

    public void Conv_J07_Scarpetta_Lv3_Ch3_1() {
        
    }

    public void Conv_J07_Scarpetta_Lv3_Ch3_2() {
        
    }

    public void Conv_J07_Scarpetta_Lv3_Ch3_4() {
        
    }

    public void Conv_J07_Scarpetta_Lv3_Ch3_6() {
        
    }

    public void Conv_J07_Scarpetta_Lv3_Ch3_8() {
        
    }

    public void Conv_J07_Scarpetta_Lv3_Ch4_2() {
        MAUSL.PlayRowsBut("Conv", "J07_Scarpetta", "Lv1", "Ch5", new int[] { 1, 2 });
    }
    
    //J07_Scarpetta

    public void Conv_J07_Scarpetta_Lv4() {
        // Level 4 hides option 3 until level 7 has been chosen.
        if (MAUSL.Conv_Level_GetChosenTimes("J07_Scarpetta", 7) == 0) {
            MAUSL.Conv_RemoveOption("3");
        }
    }

    public void Conv_J07_Scarpetta_Lv4_Ch1_1() {

    }

    public void Conv_J07_Scarpetta_Lv4_Ch1_2() {
        // Choice 1 and choice 2 both route through CheckGoToLevel6 with 4 as the fallback, so
        // level 4 repeats until the level 6 conditions are met.
        CheckGoToLevel6(4);
    }

    public void Conv_J07_Scarpetta_Lv4_Ch1_4() {

    }

    public void Conv_J07_Scarpetta_Lv4_Ch1_6() {

    }

    public void Conv_J07_Scarpetta_Lv4_Ch1_8() {
        
    }

    public void Conv_J07_Scarpetta_Lv4_Ch2_1() {
        
    }

    public void Conv_J07_Scarpetta_Lv4_Ch2_2() {
        CheckGoToLevel6(4);
    }

    public void Conv_J07_Scarpetta_Lv4_Ch2_4() {

    }

    public void Conv_J07_Scarpetta_Lv4_Ch2_6() {

    }

    public void Conv_J07_Scarpetta_Lv4_Ch2_8() {
        
    }
    
    public void Conv_J07_Scarpetta_Lv4_Ch3_2() {
        MAUSL.PlayRowsBut("Conv", "J07_Scarpetta", "Lv1", "Ch5", new int[] { 1, 2 });
    }

    //J07_Scarpetta

    public void Conv_J07_Scarpetta_Lv5() {
        // Three independent checks run here, and each can remove one option. Option 1 goes once
        // pair (5,1) has been chosen, which is also one of CheckGoToLevel6's requirements.
        if (MAUSL.Conv_Option_GetChosenTimes("J07_Scarpetta", 5, 1)>0) {
            MAUSL.Conv_RemoveOption("1");
        }
        // Option 3 stays only if incident I00_PortraitJohn exists and is in state "Taken". The ||
        // short-circuits, so CheckIncidentState is not called when HasIncident is false.
        if (!MAUSL.HasIncident("I00_PortraitJohn") || !MAUSL.CheckIncidentState("I00_PortraitJohn","Taken")) {
            MAUSL.Conv_RemoveOption("3");
        }
        // Option 4 is hidden until level 7 has been chosen.
        if (MAUSL.Conv_Level_GetChosenTimes("J07_Scarpetta", 7) == 0) {
            MAUSL.Conv_RemoveOption("4");
        }
    }

    public void Conv_J07_Scarpetta_Lv5_Ch1_1() {

    }

    public void Conv_J07_Scarpetta_Lv5_Ch1_2() {
        // Level 5's fallback is 5, so the conversation returns here unless the level 6 conditions
        // hold.
        CheckGoToLevel6(5);
    }

    public void Conv_J07_Scarpetta_Lv5_Ch1_4() {

    }

    public void Conv_J07_Scarpetta_Lv5_Ch1_6() {
        
    }

    public void Conv_J07_Scarpetta_Lv5_Ch1_8() {

    }

    public void Conv_J07_Scarpetta_Lv5_Ch1_10() {
        // Input is unlocked at row 10, ahead of the item hand-over that row 12 starts.
        MAUSL.UnlockInputAndShowCursor();
    }

    public void Conv_J07_Scarpetta_Lv5_Ch1_12() {
        // Conv_GiveItemToCharacter is run as a Unity coroutine on this component, so it proceeds
        // across frames and stops if this MonoBehaviour is disabled or destroyed. The named
        // arguments supply the left and right video names.
        StartCoroutine(MAUSL.Conv_GiveItemToCharacter(_strVideoLeft: "VJ_JohnTakesPhone", _strVideoRight: "VJ_ScarpettaGivesPhone"));
    }

    public void Conv_J07_Scarpetta_Lv5_Ch1_14() {
        
    }

    public void Conv_J07_Scarpetta_Lv5_Ch2_1() {

    }

    public void Conv_J07_Scarpetta_Lv5_Ch2_2() {
    }

    public void Conv_J07_Scarpetta_Lv5_Ch2_4() {

    }

    public void Conv_J07_Scarpetta_Lv5_Ch2_6() {
    }

    public void Conv_J07_Scarpetta_Lv5_Ch2_8() {
    }

    public void Conv_J07_Scarpetta_Lv5_Ch2_10() {
        
    }

    public void Conv_J07_Scarpetta_Lv5_Ch3_1() {
        
    }

    public void Conv_J07_Scarpetta_Lv5_Ch3_2() {
        
    }

    public void Conv_J07_Scarpetta_Lv5_Ch3_4() {
        // Which phrases are kept depends on the I02_Hans conversation. If its level 4 was never
        // chosen, phrases 4, 6, 12 and 14 are kept; otherwise 8, 10, 12 and 14. Phrases 12 and 14
        // are kept either way.
        if (MAUSL.Conv_Level_GetChosenTimes("I02_Hans", 4) == 0) {
            MAUSL.KeepPhrase(new int[] { 4, 6, 12, 14 });
        }
        else {
            MAUSL.KeepPhrase(new int[] { 8, 10, 12, 14 });
        }
    }

    public void Conv_J07_Scarpetta_Lv5_Ch3_6() {
        
    }

    public void Conv_J07_Scarpetta_Lv5_Ch3_8() {
        
    }

    public void Conv_J07_Scarpetta_Lv5_Ch3_10() {
        
    }

    public void Conv_J07_Scarpetta_Lv5_Ch3_12() {
        
    }

    public void Conv_J07_Scarpetta_Lv5_Ch3_14() {
        
    }

    public void Conv_J07_Scarpetta_Lv5_Ch4_2() {
        MAUSL.PlayRowsBut("Conv", "J07_Scarpetta", "Lv1", "Ch5", new int[] { 1, 2 });
    }

    //J07_Scarpetta

    public void Conv_J07_Scarpetta_Lv6() {
        // Until level 7 has been chosen, option 4 is removed and going back is disabled with -1.
        // Afterwards going back is enabled with 1.
        if (MAUSL.Conv_Level_GetChosenTimes("J07_Scarpetta", 7) == 0) {
            MAUSL.Conv_RemoveOption("4");
            MAUSL.Conv_SetEnableGoBack(false,-1);
        } else {
            MAUSL.Conv_SetEnableGoBack(true,1);
        }
    }

    public void Conv_J07_Scarpetta_Lv6_Enable_2() {
        if (MAUSL.Conv_Level_GetChosenTimes("J07_Scarpetta", 6) > 0) {
            MAUSL.SkipDialogPhrase(new int[] { 2, 4 });
        }
    }

    public void Conv_J07_Scarpetta_Lv6_Enable_4() {

    }

    public void Conv_J07_Scarpetta_Lv6_Ch1_1() {

    }

    public void Conv_J07_Scarpetta_Lv6_Ch1_2() {

    }

    public void Conv_J07_Scarpetta_Lv6_Ch1_4() {

    }

    public void Conv_J07_Scarpetta_Lv6_Ch1_6() {

    }

    public void Conv_J07_Scarpetta_Lv6_Ch1_8() {
        
    }

    public void Conv_J07_Scarpetta_Lv6_Ch1_10() {
        
    }

    public void Conv_J07_Scarpetta_Lv6_Ch2_1() {

    }

    public void Conv_J07_Scarpetta_Lv6_Ch2_2() {

    }

    public void Conv_J07_Scarpetta_Lv6_Ch2_4() {

    }

    public void Conv_J07_Scarpetta_Lv6_Ch2_6() {

    }

    public void Conv_J07_Scarpetta_Lv6_Ch2_8() {
        
    }

    public void Conv_J07_Scarpetta_Lv6_Ch3_1() {
        
    }

    public void Conv_J07_Scarpetta_Lv6_Ch3_2() {
        // This is an exact test, not a greater-than-zero test. Level 7 follows only when pair
        // (6,3) has been chosen exactly once; a count of 0 or 2 sends the conversation back to
        // level 6.
        if (MAUSL.Conv_Option_GetChosenTimes("J07_Scarpetta", 6, 3) == 1) {
            MAUSL.Conv_SetNextLevel(7);
        } else {
            MAUSL.Conv_SetNextLevel(6);
        }
    }

    public void Conv_J07_Scarpetta_Lv6_Ch3_4() {

    }

    public void Conv_J07_Scarpetta_Lv6_Ch3_6() {

    }

    public void Conv_J07_Scarpetta_Lv6_Ch3_8() {
        
    }

    public void Conv_J07_Scarpetta_Lv6_Ch3_10() {
        
    }
    
    public void Conv_J07_Scarpetta_Lv6_Ch3_12() {
        
    }

    public void Conv_J07_Scarpetta_Lv6_Ch4_2() {
        
    }

    //J07_Scarpetta

    public void Conv_J07_Scarpetta_Lv7() {
        
    }

    public void Conv_J07_Scarpetta_Lv7_Enable_2() {

    }

    public void Conv_J07_Scarpetta_Lv7_Enable_4() {

    }

    public void Conv_J07_Scarpetta_Lv7_Enable_6() {

    }

    public void Conv_J07_Scarpetta_Lv7_Enable_8() {

    }

    public void Conv_J07_Scarpetta_Lv7_Ch1_2() {
        MAUSL.PlayRowsBut("Conv", "J07_Scarpetta", "Lv1", "Ch5", new int[] { 1, 2 });
    }

    public void Conv_J07_Scarpetta_Lv7_Ch2_1() {

    }

    public void Conv_J07_Scarpetta_Lv7_Ch2_2() {
        // The conversation returns to level 6 unless both (6,2) and (6,3) have been chosen at
        // least once, in which case it goes to level 1. Example: (6,2)=1 and (6,3)=0 gives level
        // 6.
        if (MAUSL.Conv_Option_GetChosenTimes("J07_Scarpetta", 6, 2) == 0 || MAUSL.Conv_Option_GetChosenTimes("J07_Scarpetta", 6, 3) == 0) {
            MAUSL.Conv_SetNextLevel(6);
        } else {
            MAUSL.Conv_SetNextLevel(1);
        }
    }

    public void Conv_J07_Scarpetta_Lv7_Ch2_4() {

    }

}
