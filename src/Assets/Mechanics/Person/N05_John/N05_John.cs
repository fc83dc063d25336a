using UnityEngine;

/// <summary>
/// Conversation hooks for N05_John. Each method name spells out the conversation, the level, the
/// option node and the row, in the same terms as the level and option numbers passed to MAUSL
/// below. The string "N05_John" in those calls has to match this prefix.
/// </summary>
public class N05_John : MonoBehaviour
{
    /// <summary>
    /// Shortcut flags read when the conversation opens. Each one sends the player straight to one
    /// option of level 1 and is cleared when that option's last hook runs: the corkscrew flag in
    /// GiveCorkscrewToJohn, the coin flag in Ch2_8 and the tablet flag in Ch1_6.
    /// </summary>
    public bool enterToGiveCorkscrew;
    internal bool enterToShowCoin;
    internal bool enterToShowTablet;

    /// <summary>
    /// Holds the overlay video shown by a level 2 end row, so CloseCurrentVideoOverlapped can
    /// release it when that row ends.
    /// </summary>
    MAUVideoPlayer currentVideoOverlapped;

    #region PARTICULAR FUNCTIONS

    /// <summary>
    /// When the conversation starts at 0, after uninteractible or resetted by the custom script
    /// </summary>
    public void Conv_N05_John()
    {
    }

    /// <summary>
    /// When the browser opens the "CONVERSATION" section after interaction
    /// </summary>
    public void Conv_N05_John_OnOpen()
    {
        MAUSL.UnlockInputAndShowCursor();
        // Click-to-exit is off only on the first activation. Later activations turn it back on,
        // and so does Lv4_Enable_18.
        if (MAUSL.Conv_GetActivatedTimes("N05_John") == 1) MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
        else MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
        // The three flags are not exclusive. If more than one is set, every matching branch runs,
        // in the order Ch3, Ch2, Ch1.
        if (enterToGiveCorkscrew)
        {
            MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
            MAUSL.PlayRowsBut("Conv", "N05_John", "Lv1", "Ch3", new int[] { 1, 2 });
        }
        if (enterToShowCoin)
        {
            MAUSL.UnlockInputAndShowCursor();
            MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
            MAUSL.PlayRowsBut("Conv", "N05_John", "Lv1", "Ch2", new int[] { 1, 2 });
        }
        if (enterToShowTablet)
        {
            MAUSL.UnlockInputAndShowCursor();
            MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
            MAUSL.PlayRowsBut("Conv", "N05_John", "Lv1", "Ch1", new int[] { 1, 2 });
        }
        // This check runs after the shortcut branches, so level 5 is requested even when one of
        // the flags is set.
        if (MAUSL.CheckIncidentState("N05_State", "AllDone"))
        {
            MAUSL.Conv_SetNextLevel(5);
        }
    }

    /// <summary>
    /// When the conversation level 1 starts, after custom script
    /// </summary>
    public void Conv_N05_John_Lv1()
    {
        // On the first activation options 3, 4 and 5 are always removed. After that, option 3
        // stays hidden while the corkscrew is still "NotTaken".
        if (MAUSL.Conv_GetActivatedTimes("N05_John") == 1
            || MAUSL.CheckIncidentState("N00_CorkscrewPauline", "NotTaken")) MAUSL.Conv_RemoveOption("3");
        // After the first activation, option 4 also needs "Lock" to have been activated at least
        // once.
        if (MAUSL.Conv_GetActivatedTimes("N05_John") == 1
            || MAUSL.GetActivatedTimes("Lock") == 0) MAUSL.Conv_RemoveOption("4");
        if (MAUSL.Conv_GetActivatedTimes("N05_John") == 1) MAUSL.Conv_RemoveOption("5");
    }

    /// <summary>
    /// In case that no Lv_Enable is specified, who does it enable?
    /// </summary>
    public void Conv_N05_John_Lv1_Enable_2()
    {
        // The incident becomes "true" on the first pass, so the intro branch runs at most once.
        // Every later pass takes the SkipDialogPhrase branch.
        if (MAUSL.CheckIncidentState("N05_IntroConvSaid", "false"))
        {
            MAUSL.SetIncident("N05_IntroConvSaid", "true", false);
        }
        else
        {
            MAUSL.SkipDialogPhrase(2, 4);
        }
    }

    public void Conv_N05_John_Lv1_Enable_4()
    {
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv1_Ch1_1()
    {
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv1_Ch1_2()
    {
    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv1_Ch1_4()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv1_Ch1_6()
    {

        // Queued on both the Ch1 and Ch2 end rows. Whichever of the two options finishes second is
        // the one that moves the conversation to level 4.
        MAUSL.ExecuteOnCurrentRowEnds(GotoLv4FirstTime);

        if (enterToShowTablet)
        {
            // Cleared before the exit is queued, so the next opening does not take the tablet
            // shortcut again.
            enterToShowTablet = false;
            MAUSL.ExecuteOnCurrentRowEnds(MAUSL.Conv_Exit);
        }
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv1_Ch2_1()
    {
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv1_Ch2_2()
    {
        // The count includes the current choice. A value above 1 therefore means a repeat visit,
        // and only repeat visits skip phrase 6.
        if (MAUSL.Conv_Option_GetChosenTimes("N05_John", 1, 2) > 1) MAUSL.SkipDialogPhrase(6);
    }

    /// <summary>
    /// When the row ends with the SECOND choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv1_Ch2_4()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv1_Ch2_6()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv1_Ch2_8()
    {

        // Same level 4 check as Ch1_6, so the order in which the player takes options 1 and 2 does
        // not matter.
        MAUSL.ExecuteOnCurrentRowEnds(GotoLv4FirstTime);

        if (enterToShowCoin)
        {
            // Cleared before the exit is queued, so the next opening does not take the coin
            // shortcut again.
            enterToShowCoin = false;
            MAUSL.ExecuteOnCurrentRowEnds(MAUSL.Conv_Exit);
        }
    }

    /// <summary>
    /// Only the first activation can reach level 4 this way. Example: activation 1, option 1 chosen
    /// once and option 2 chosen once, so level 4 is set. On activation 2 the same counts do
    /// nothing.
    /// </summary>
    void GotoLv4FirstTime()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("N05_John", 1, 1) > 0
            && MAUSL.Conv_Option_GetChosenTimes("N05_John", 1, 2) > 0
            && MAUSL.Conv_GetActivatedTimes("N05_John") == 1) MAUSL.Conv_SetNextLevel(4);
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv1_Ch3_1()
    {
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv1_Ch3_2()
    {
    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv1_Ch3_4()
    {
        // The hand-over waits until the current row ends rather than running mid-row.
        MAUSL.ExecuteOnCurrentRowEnds(GiveCorkscrewToJohn);

    }
    void GiveCorkscrewToJohn()
    {
        // The flag's current value is passed in before the next lines clear it. The coroutine
        // receives it as a copy, so clearing it afterwards does not change what the hand-over
        // sees.
        StartCoroutine(MAUSL.Conv_GiveItemToPlayer("N00_CorkscrewPauline", "NotTaken", "N00_Corkscrew", "Closed", "VN_PaulineGivesCorkscrew", "VN_JohnTakesCorkscrew", true, enterToGiveCorkscrew, 4f));
        MAUSL.LockInputAndHideCursor();
        // Reset so that a later, normal entry into this option does not count as the corkscrew
        // shortcut.
        enterToGiveCorkscrew = false;
    }


    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv1_Ch4_1()
    {
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv1_Ch4_2()
    {
    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv1_Ch4_4()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv1_Ch4_6()
    {
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv1_Ch5_1()
    {
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv1_Ch5_2()
    {
    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv1_Ch5_4()
    {
    }

    /// <summary>
    /// When the conversation level 2 starts, after custom script
    /// </summary>
    public void Conv_N05_John_Lv2()
    {
        // Option 1 of level 2 is offered only until it has been chosen once.
        if (MAUSL.Conv_Option_GetChosenTimes("N05_John", 2, 1) > 0)
        {
            MAUSL.Conv_RemoveOption("1");
        }
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv2_Ch1_1()
    {
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv2_Ch1_2()
    {
    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv2_Ch1_4()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv2_Ch1_6()
    {
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv2_Ch2_1()
    {
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv2_Ch2_2()
    {
    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv2_Ch2_4()
    {
    }

    void CloseCurrentVideoOverlapped()
    {
        // The field is set to null after release, so a second call for the same row does nothing.
        if (currentVideoOverlapped != null)
        {
            MAUWorld.Instance.VideoManager.Release(currentVideoOverlapped);
            currentVideoOverlapped = null;
        }
    }
    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv2_Ch2_6()
    {
        // The overlay is shown while this row plays and released when the row ends. The same
        // pattern is used in Ch3_6, Ch4_6 and Ch5_6.
        currentVideoOverlapped = MAUSL.OverlapVideoInConversationViewport("VN_A03Gines", MAUAlignment.Left, false, null);
        MAUSL.ExecuteOnCurrentRowEnds(CloseCurrentVideoOverlapped);
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv2_Ch3_1()
    {
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv2_Ch3_2()
    {
    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv2_Ch3_4()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv2_Ch3_6()
    {
        currentVideoOverlapped = MAUSL.OverlapVideoInConversationViewport("VN_Scriptorium", MAUAlignment.Left, false, null);
        MAUSL.ExecuteOnCurrentRowEnds(CloseCurrentVideoOverlapped);
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv2_Ch4_1()
    {
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv2_Ch4_2()
    {
    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv2_Ch4_4()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv2_Ch4_6()
    {
        currentVideoOverlapped = MAUSL.OverlapVideoInConversationViewport("VN_J01Order", MAUAlignment.Left, false, null);
        MAUSL.ExecuteOnCurrentRowEnds(CloseCurrentVideoOverlapped);
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv2_Ch5_1()
    {
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv2_Ch5_2()
    {
    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv2_Ch5_4()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv2_Ch5_6()
    {
        currentVideoOverlapped = MAUSL.OverlapVideoInConversationViewport("VN_J07Gines", MAUAlignment.Left, false, null);
        MAUSL.ExecuteOnCurrentRowEnds(CloseCurrentVideoOverlapped);
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv2_Ch6_1()
    {

    }
    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv2_Ch6_2()
    {

    }
    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv2_Ch6_4()
    {

    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv2_Ch6_6()
    {

    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv2_Ch6_8()
    {

    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv2_Ch6_10()
    {

    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv2_Ch6_12()
    {

    }

    /// <summary>
    /// When the conversation level 3 starts, after custom scrips
    /// </summary>
    public void Conv_N05_John_Lv3()
    {
        // Level 3 allows going back, with 1 passed as the level argument.
        MAUSL.Conv_SetEnableGoBack(true, 1);
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv3_Ch1_1()
    {

    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv3_Ch1_2()
    {
    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv3_Ch1_4()
    {

    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch1_6()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch1_8()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch1_10()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch1_12()
    {
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv3_Ch2_1()
    {

    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv3_Ch2_2()
    {
    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv3_Ch2_4()
    {

    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch2_6()
    {

    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch2_8()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch2_10()
    {
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv3_Ch3_1()
    {
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv3_Ch3_2()
    {

    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv3_Ch3_4()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch3_6()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch3_8()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch3_10()
    {

    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch3_12()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch3_14()
    {

    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv3_Ch4_1()
    {
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv3_Ch4_2()
    {

    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv3_Ch4_4()
    {

    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch4_6()
    {
        // Runs every time this row is reached. The incident is set to "Available" and the progress
        // incident is recorded on each pass.
        MAUSL.SetIncident("N00_InfoTaupe", "Available", false);
        MAUSL.SetProgressIncident("NP_GetInfoTaupe");
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch4_8()
    {
    }

    /// <summary>
    /// When the row ends without any selection
    /// </summary>
    public void Conv_N05_John_Lv3_Ch5_1()
    {

    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv3_Ch5_2()
    {

    }

    /// <summary>
    /// When the row ends with the FIRST choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv3_Ch5_4()
    {

    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch5_6()
    {
    }

    /// <summary>
    /// When the end of the author's writing is reached
    /// </summary>
    public void Conv_N05_John_Lv3_Ch5_8()
    {

    }
    /// <summary>
    /// When the conversation level 4 starts, after custom scrips
    /// </summary>
    public void Conv_N05_John_Lv4()
    {

    }

    /// <summary>
    /// In case that no Ch_Enable is specified, who does it enable?
    /// </summary>
    public void Conv_N05_John_Lv4_Enable_2()
    {

    }

    public void Conv_N05_John_Lv4_Enable_4()
    {

    }

    public void Conv_N05_John_Lv4_Enable_6()
    {
    }

    public void Conv_N05_John_Lv4_Enable_8()
    {
    }

    public void Conv_N05_John_Lv4_Enable_10()
    {
    }

    public void Conv_N05_John_Lv4_Enable_12()
    {
    }

    public void Conv_N05_John_Lv4_Enable_14()
    {
    }

    public void Conv_N05_John_Lv4_Enable_16()
    {
    }
    /// <summary>
    /// Last enabled row of level 4. The conversation closes when this row ends, and click-to-exit
    /// is restored after being turned off on the first activation.
    /// </summary>
    public void Conv_N05_John_Lv4_Enable_18()
    {
        MAUSL.ExecuteOnCurrentRowEnds(MAUSL.Conv_Exit);
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv4_Ch1_2()
    {

    }
    /// <summary>
    /// When the conversation level 5 starts, after custom scripts
    /// </summary>
    public void Conv_N05_John_Lv5()
    {
    }

    public void Conv_N05_John_Lv5_Enable_2()
    {
    }

    public void Conv_N05_John_Lv5_Enable_4()
    {
        // Level 5 always ends the conversation after this row.
        MAUSL.ExecuteOnCurrentRowEnds(MAUSL.Conv_Exit);
    }

    /// <summary>
    /// When the row ends with any choice in this option node
    /// </summary>
    public void Conv_N05_John_Lv5_Ch1_2()
    {
    }

    #endregion
}
