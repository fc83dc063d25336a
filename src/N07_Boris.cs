/*
 * Holds the conversation handlers for "Conv_N07_Boris". It works with the N07 component on the
 * same GameObject, reached through GetComponent in both directions. N07 sets enterToGiveInfoTaupe
 * before loading the conversation; on open, that flag makes the conversation play choice 2 of
 * level 1 and close down, and choice 2 row 90 clears it. The first time the conversation opens, it
 * gets an exit callback that plays the level 2 rows. Level 2 row 90 marks N00_RaddishN as Lost,
 * which is the condition N07 uses to enable the "Boris_Raddish" hotspot.
 */
using UnityEngine;

public class N07_Boris : MonoBehaviour
{
    /// <summary>
    /// Set to true by N07.N07_Boris_OnOpen_InfoTaupe_2 before the conversation loads, read in
    /// Conv_N07_Boris_OnOpen, and reset to false in Conv_N07_Boris_Lv1_Ch2_90.
    /// </summary>
    public bool enterToGiveInfoTaupe;

    public void Conv_N07_Boris()
    {
    }

    /// <summary>
    /// Clears the exit callback so the controller keeps no delegate to this destroyed component. It
    /// is cleared even when this component did not assign it.
    /// </summary>
    private void OnDestroy()
    {
        MAUWorld.Instance.UIController.ConversationController.OnConversationExit = null;
    }

    public void Conv_N07_Boris_OnOpen()
    {
        MAUSL.UnlockInputAndShowCursor();
        // Conv_GetActivatedTimes equal to 1 means only the first opening assigns the exit
        // callback. That assignment replaces any callback already set.
        if (MAUSL.Conv_GetActivatedTimes("N07_Boris") == 1)
        {
            MAUWorld.Instance.UIController.ConversationController.OnConversationExit = OnConversationExitFirstTime;
        }
        // Give-item path: the queue is flushed, the next level is set to close down, and the Lv1
        // Ch2 rows are played through PlayRowsBut with rows 1 and 2 passed.
        if(enterToGiveInfoTaupe)
        {
            MAUDialogManager.Instance.FlushQueue();
            MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
            MAUSL.PlayRowsBut("Conv", "N07_Boris", "Lv1", "Ch2", new int[] { 1, 2 });
        }
    }

    /// <summary>
    /// The Lv2 "Enable" rows are queued with an empty row array, the option list is removed, and
    /// the dialog is started.
    /// </summary>
    private void OnConversationExitFirstTime()
    {        
        MAUSL.PlayRows("Conv", "N07_Boris", "Lv2", "Enable", new int[0]);
        MAUWorld.Instance.UIController.ConversationController.RemoveOptions();
        MAUSL.PlayDialog();
    }

    public void Conv_N07_Boris_Lv1()
    {
        // Option "2" is removed while N00_InfoTaupe is still NotAvailable.
        if (MAUSL.CheckIncidentState("N00_InfoTaupe", "NotAvailable"))
        {
            MAUSL.Conv_RemoveOption("2");
        }
    }

    /// <summary>
    /// Applies on the first conversation while level 1 has never been chosen. AwakeTied keeps the
    /// even rows 2 to 16, AwakeUntied keeps the same rows minus 6, and the Asleep states keep
    /// nothing. Every later visit keeps rows 18 and 20.
    /// </summary>
    public void Conv_N07_Boris_Lv1_Enable_2()
    {
        //Si primera vez en conversación
        if (MAUSL.Conv_GetActivatedTimes("N07_Boris") == 1 && MAUSL.Conv_Level_GetChosenTimes("N07_Boris", 1) == 0)
        {
            switch (MAUSL.GetCurrentIncidentState("N07_BorisStatus"))
            {
                case "AwakeTied":
                    MAUSL.KeepPhrase(new int[] { 2, 4, 6, 8, 10, 12, 14, 16 });
                    break;
                case "AwakeUntied":
                    MAUSL.KeepPhrase(new int[] { 2, 4, 8, 10, 12, 14, 16 });
                    break;
            }
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 18, 20 });
        }
    }

    public void Conv_N07_Boris_Lv1_Enable_4()
    {
    }

    public void Conv_N07_Boris_Lv1_Enable_6()
    {
    }

    public void Conv_N07_Boris_Lv1_Enable_8()
    {
    }

    public void Conv_N07_Boris_Lv1_Enable_10()
    {
    }

    public void Conv_N07_Boris_Lv1_Enable_12()
    {
    }

    public void Conv_N07_Boris_Lv1_Enable_14()
    {
    }

    public void Conv_N07_Boris_Lv1_Enable_16()
    {
    }

    public void Conv_N07_Boris_Lv1_Enable_18()
    {
    }

    public void Conv_N07_Boris_Lv1_Enable_20()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch1_1()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch1_2()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch1_4()
    {
        // From the second time option 1 is chosen, only rows 8 and 10 are kept.
        if (MAUSL.Conv_Option_GetChosenTimes("N07_Boris", 1, 1) > 1)
        {
            MAUSL.KeepPhrase(new int[] { 8, 10 });
        }
    }

    public void Conv_N07_Boris_Lv1_Ch1_6()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch1_8()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch1_10()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch1_12()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch1_14()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch1_16()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch1_18()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch1_20()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch1_22()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch1_24()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch2_1()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch2_2()
    {
    }

    /// <summary>
    /// Row 14 is kept only once option 1 of level 1 has been chosen. AwakeTied includes row 18,
    /// while AwakeUntied keeps 22 in its place. For example, AwakeUntied with option 1 never chosen
    /// gives 4, 6, 8, 10, 12, 16, 20, 22, 90.
    /// </summary>
    public void Conv_N07_Boris_Lv1_Ch2_4()
    {
        switch (MAUSL.GetCurrentIncidentState("N07_BorisStatus"))
        {
            case "AwakeTied":
                if (MAUSL.Conv_Option_GetChosenTimes("N07_Boris", 1, 1) == 0)
                {
                    MAUSL.KeepPhrase(new int[] { 4, 6, 8, 10, 12, 16, 18, 20, 90 });
                }
                else
                {
                    MAUSL.KeepPhrase(new int[] { 4, 6, 8, 10, 12, 14, 16, 18, 20, 90 });
                }
                break;
            case "AwakeUntied":
                if (MAUSL.CheckIncidentState("N05_Door", "Closed"))
                {
                    if (MAUSL.Conv_Option_GetChosenTimes("N07_Boris", 1, 1) == 0)
                    {
                        MAUSL.KeepPhrase(new int[] { 4, 6, 8, 10, 12, 16, 20, 22, 90 });
                    }
                    else
                    {
                        MAUSL.KeepPhrase(new int[] { 4, 6, 8, 10, 12, 14, 16, 20, 22, 90 });
                    }
                }
                else
                {
                    if (MAUSL.Conv_Option_GetChosenTimes("N07_Boris", 1, 1) == 0)
                    {
                        MAUSL.KeepPhrase(new int[] { 4, 6, 8, 10, 12, 16, 20, 22, 90 });
                    }
                    else
                    {
                        MAUSL.KeepPhrase(new int[] { 4, 6, 8, 10, 12, 14, 16, 20, 22, 90 });
                    }
                }
                break;
        }
    }

    public void Conv_N07_Boris_Lv1_Ch2_6()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch2_8()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch2_10()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch2_12()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch2_14()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch2_16()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch2_18()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch2_20()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch2_22()
    {
    }

    /// <summary>
    /// When untied, the flag is cleared, input is locked, the conversation exits, and N07's scene
    /// exit runs on this component with ending true if N05_Door is Opened. When tied, the
    /// conversation exits only on the give-item path; otherwise it continues.
    /// </summary>
    public void Conv_N07_Boris_Lv1_Ch2_90()
    {
        if (MAUSL.CheckIncidentState("N07_BorisStatus", "AwakeUntied"))
        {
            enterToGiveInfoTaupe = false;
            MAUSL.LockInputAndHideCursor();
            MAUSL.Conv_Exit();
            StartCoroutine(GetComponent<N07>().GoToN05WithPauline(MAUSL.CheckIncidentState("N05_Door", "Opened")));
        }
        else if (enterToGiveInfoTaupe)
        {
            enterToGiveInfoTaupe = false;
            MAUSL.Conv_Exit();
        }
    }

    public void Conv_N07_Boris_Lv1_Ch3_1()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch3_2()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch3_4()
    {
        // Row 10 is kept only when option 1 has been chosen and option 2 never has.
        if (MAUSL.Conv_Option_GetChosenTimes("N07_Boris", 1, 1) > 0 && MAUSL.Conv_Option_GetChosenTimes("N07_Boris", 1, 2) == 0)
        {
            MAUSL.KeepPhrase(new int[] { 4, 6, 8, 10, 12, 14, 16 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 4, 6, 8, 12, 14, 16 });
        }
    }

    public void Conv_N07_Boris_Lv1_Ch3_6()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch3_8()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch3_10()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch3_12()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch3_14()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch3_16()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch4_1()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch4_2()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch4_4()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch4_6()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch4_8()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch5_1()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch5_2()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch5_4()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch5_6()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch5_8()
    {
    }

    public void Conv_N07_Boris_Lv1_Ch5_10()
    {
    }

    public void Conv_N07_Boris_Lv2()
    {
    }

    public void Conv_N07_Boris_Lv2_Enable_4()
    {
    }

    /// <summary>
    /// Marking N00_RaddishN as Lost before the animator refresh and exit lets the next
    /// EnableHotspotsAccordingBorisStatus enable "Boris_Raddish" for an untied status.
    /// </summary>
    public void Conv_N07_Boris_Lv2_Enable_90()
    {
        MAUSL.SetIncident("N00_RaddishN", "Lost", false);
        GetComponent<N07>().UpdateBorisAnimator();
        MAUSL.Conv_Exit();
    }

    public void Conv_N07_Boris_Lv2_Ch1_2()
    {
    }
}
