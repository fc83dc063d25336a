/*
 * Dialog hooks for the D03_Baxter conversation, named by level, choice and row; most are empty and
 * the rest steer the dialog. The non-empty hooks pick the starting level from the active scene,
 * skip or keep phrases based on chosen-option counts and incidents, record D03_Bargain prices, and
 * run scripted sequences. The sequences share one pattern: lock input and hide the cursor, pause
 * MAUDialogManager, wait in a coroutine for an overlay video in a conversation viewport, set
 * incidents, then unpause, possibly advance a row and unlock input. In the card sequence, that
 * last step waits for the next InventoryClosed event. The level 4 exit instead leaves the
 * conversation and resumes play through a timed Invoke.
 */
using UnityEngine;
using System.Collections;

public class D03_Baxter : MonoBehaviour
{
    public MAUViewportVideo videoVDEnd;

    /// <summary>
    /// Picks the starting level with an exact, case-sensitive match on the scene name. In
    /// D03_Inside the conversation starts at level 1 (main dialog); from any other scene it starts
    /// at level 5 (selling).
    /// </summary>
    public void Conv_D03_Baxter()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "D03_Inside")
        {
            MAUSL.Conv_SetNextLevel(1);
        }
        else
        {
            MAUSL.Conv_SetNextLevel(5);
        }
    }

    /// <summary>
    /// Unlocks input whenever the conversation opens. Conv_D03_Baxter_Lv6_Enable_14 exits with
    /// input still locked, and this call is what releases it on the next opening.
    /// </summary>
    public void Conv_D03_Baxter_OnOpen()
    {
        MAUSL.UnlockInputAndShowCursor();
    }

    #region Main dialog
    public void Conv_D03_Baxter_Lv1()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_1()
    {
        // Stays set through the following levels until Lv4_Enable_8 or Lv6_Enable_14 clears it.
        MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;

        // A count of 1 (first visit) takes the else branch and skips only phrases 1 and 2. A count
        // of 2 or more skips all 16 listed phrases: 1, 2, 5 and every even row from 4 to 28.
        if (MAUSL.Conv_Level_GetChosenTimes("D03_Baxter", 1) > 1)
        {
            MAUSL.SkipDialogPhrase(new int[] { 1, 2, 4, 5, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 1, 2 });
        }
    }

    public void Conv_D03_Baxter_Lv1_Enable_2()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_4()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_5()
    {
    }

    /// <summary>
    /// Starts the card hand-over by freezing the player and the dialog before the video plays. Both
    /// stay frozen until ResumeDialogAndUnlockOnTakingObjectEnds runs.
    /// </summary>
    public void TakeCardFromBaxter()
    {
        MAUSL.LockInputAndHideCursor();

        MAUDialogManager.Instance.Paused = true;
        MAUSL.GodDialogHide();

        StartCoroutine(TakeCardFromBaxterCoroutine());
    }

    IEnumerator TakeCardFromBaxterCoroutine()
    {
        // Waits for VD_JohnBaxterCard to finish over the JOHN viewport. The dictionary entry is
        // cast to MAUIViewport, so the cast throws InvalidCastException if that entry is a
        // non-null object that does not implement MAUIViewport.
        yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine(
            "VD_JohnBaxterCard",
            (MAUIViewport)MAUViewportManager.Instance.ConversationViewports["JOHN"],
            true
            ));

        // The card is taken.
        MAUSL.SetIncident("D00_BaxterCard", "Taken", false);
        // Resuming is deferred to the next InventoryClosed event instead of following the video
        // directly. The dialog therefore stays paused and input locked until the inventory is
        // closed.
        MAUMessaging.AddListener(GameEvent.InventoryClosed,
            new MAUMessaging.Callback(ResumeDialogAndUnlockOnTakingObjectEnds),
            true);
    }

    /// <summary>
    /// Reverses TakeCardFromBaxter's locks in order: it unpauses the dialog, moves past the paused
    /// row, then gives input back.
    /// </summary>
    bool ResumeDialogAndUnlockOnTakingObjectEnds(GameEvent gameEvent, object[] param)
    {
        MAUDialogManager.Instance.Paused = false;
        MAUSL.GoToNextDialogRow();
        MAUSL.UnlockInputAndShowCursor();

        return false; // False to remove this message.
    }

    public void Conv_D03_Baxter_Lv1_Enable_6()
    {
        // Row 6 of level 1 starts the card sequence.
        TakeCardFromBaxter();
    }

    public void Conv_D03_Baxter_Lv1_Enable_8()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_10()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_12()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_14()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_16()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_18()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_20()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_22()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_24()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_26()
    {
    }

    public void Conv_D03_Baxter_Lv1_Enable_28()
    {
    }

    #region Chocolates
    public void Conv_D03_Baxter_Lv1_Ch1_1()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch1_2()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch1_4()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch1_6()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch1_8()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch1_10()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch2_1()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch2_2()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch2_4()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch2_6()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch2_8()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch3_1()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch3_2()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch3_4()
    {
    }

    public void Conv_D03_Baxter_Lv1_Ch3_6()
    {
    }
    #endregion Chocolates
    #endregion Main dialog

    #region Chewing paws
    public void Conv_D03_Baxter_Lv2()
    {
    }

    public void Conv_D03_Baxter_Lv2_Enable_2()
    {
    }

    public void Conv_D03_Baxter_Lv2_Enable_4()
    {
    }

    public void Conv_D03_Baxter_Lv2_Enable_6()
    {
    }

    public void Conv_D03_Baxter_Lv2_Enable_8()
    {
    }

    public void Conv_D03_Baxter_Lv2_Enable_10()
    {
    }

    #region Chocolates
    public void Conv_D03_Baxter_Lv2_Ch1_1()
    {
    }

    public void Conv_D03_Baxter_Lv2_Ch1_2()
    {
    }

    public void Conv_D03_Baxter_Lv2_Ch1_4()
    {
    }

    public void Conv_D03_Baxter_Lv2_Ch1_6()
    {
    }

    public void Conv_D03_Baxter_Lv2_Ch1_8()
    {
    }

    public void Conv_D03_Baxter_Lv2_Ch1_10()
    {
        // Row 10 of this choice starts the item-loss sequence; Lv3_Ch1_2 can replay it through
        // PlayRowsBut.
        GiveNiouItems();
    }

    /// <summary>
    /// Same lock, pause and video pattern as TakeCardFromBaxter, but the god dialog is left visible
    /// and nothing waits for the inventory. The coroutine itself undoes the locks.
    /// </summary>
    public void GiveNiouItems()
    {
        MAUSL.LockInputAndHideCursor();

        MAUDialogManager.Instance.Paused = true;

        StartCoroutine(GiveNiouItemsCoroutine());
    }

    IEnumerator GiveNiouItemsCoroutine()
    {
        // Plays over the BAXTER viewport rather than JOHN.
        yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine(
            "VD_BaxterNiou",
            (MAUIViewport)MAUViewportManager.Instance.ConversationViewports["BAXTER"],
            true
            ));

        // Both items are marked Lost only once the video has ended.
        MAUSL.SetIncident("D00_CertificateJohn", "Lost", false);
        MAUSL.SetIncident("D00_SDCardJohn", "Lost", false);

        // Unlike GivePipeItemCoroutine, no row is advanced here, so the dialog continues from the
        // row it paused on.
        MAUDialogManager.Instance.Paused = false;
        MAUSL.UnlockInputAndShowCursor();
    }

    public void Conv_D03_Baxter_Lv2_Ch1_12()
    {
    }

    #endregion Chocolates

    #region Pipe
    public void Conv_D03_Baxter_Lv2_Ch2_1()
    {
    }

    public void Conv_D03_Baxter_Lv2_Ch2_2()
    {
    }

    public void Conv_D03_Baxter_Lv2_Ch2_4()
    {
        GivePipeItem();
    }

    /// <summary>
    /// Shared by Lv2_Ch2_4 and Lv6_Enable_6, so the pipe sequence and the loss of D00_Box can come
    /// from either level.
    /// </summary>
    public void GivePipeItem()
    {
        MAUSL.LockInputAndHideCursor();

        MAUDialogManager.Instance.Paused = true;

        StartCoroutine(GivePipeItemCoroutine());
    }

    IEnumerator GivePipeItemCoroutine()
    {
        yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine(
            "VD_BaxterPipe",
            (MAUIViewport)MAUViewportManager.Instance.ConversationViewports["BAXTER"],
            true
            ));

        // Lv6_Enable_2 checks this Lost state to decide whether to skip phrases 4 and 6.
        MAUSL.SetIncident("D00_Box", "Lost", false);

        MAUDialogManager.Instance.Paused = false;
        // Advances one row after unpausing, unlike GiveNiouItemsCoroutine.
        MAUSL.GoToNextDialogRow();
        MAUSL.UnlockInputAndShowCursor();
    }

    public void Conv_D03_Baxter_Lv2_Ch2_6()
    {
    }

    public void Conv_D03_Baxter_Lv2_Ch2_8()
    {
    }

    #endregion Pipe

    public void Conv_D03_Baxter_Lv2_Ch2_10()
    {
    }
    #endregion Chewing paws

    #region Other keywords
    public void Conv_D03_Baxter_Lv3()
    {
    }

    public void Conv_D03_Baxter_Lv3_Ch1_2()
    {
        // Reuses the Lv2 Ch1 rows instead of duplicating them under Lv3, leaving out rows 1 and 2.
        MAUSL.PlayRowsBut("Conv", "D03_Baxter", "Lv2", "Ch1", new int[] { 1, 2 });
    }

    public void Conv_D03_Baxter_Lv3_Ch2_1()
    {
    }

    public void Conv_D03_Baxter_Lv3_Ch2_2()
    {
    }

    public void Conv_D03_Baxter_Lv3_Ch2_4()
    {
    }

    public void Conv_D03_Baxter_Lv3_Ch2_6()
    {
    }
    #endregion Other keywords

    #region Ch1 to Ch2
    public void Conv_D03_Baxter_Lv4()
    {
    }

    public void Conv_D03_Baxter_Lv4_Enable_2()
    {
    }

    public void Conv_D03_Baxter_Lv4_Enable_4()
    {
    }

    public void Conv_D03_Baxter_Lv4_Enable_6()
    {
    }

    public void Conv_D03_Baxter_Lv4_Enable_8()
    {
        // The intro John object is swapped for the jacket one before the GetUp trigger is set, so
        // the trigger is sent to the object that is now enabled.
        MAUSL.EnableGameObject("John_Antiquarian__Jacket");
        MAUSL.DisableGameObject("John_Antiquarian__Jacket_Intro", false);
        // Clears the flag set in Lv1_Enable_1 before leaving the conversation.
        MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;

        MAUSL.SetAnimTrigger("Baxter", "Exit");
        MAUSL.SetAnimTrigger("John_Antiquarian__Jacket", "GetUp");
        MAUSL.SetAnimTrigger("Door_Closed", "Baxter_Exit");
        MAUSL.Conv_Exit();

        // Input stays locked until OnBaxterExit runs 11 seconds later, a delay that follows
        // Time.timeScale. Invoke finds the method by its name string, so renaming OnBaxterExit
        // means updating this string.
        MAUSL.LockInputAndHideCursor();
        Invoke("OnBaxterExit", 11.0f);
    }

    /// <summary>
    /// Removes Baxter and clears both the queued and the playing dialog before starting new rows.
    /// Only then does it queue D03 OnOpen rows 40, 42, 44, 46 and 48, start them and give input
    /// back.
    /// </summary>
    public void OnBaxterExit()
    {
        MAUSL.DisableGameObject("Baxter", false);

        MAUDialogManager.Instance.FlushQueue();
        MAUDialogManager.Instance.StopDialog();

        MAUSL.PlayRows("D03", "OnOpen", "OnOpen", "Enable", new int[] { 40, 42, 44, 46, 48 });
        MAUSL.PlayDialog();
        MAUSL.UnlockInputAndShowCursor();
    }
    #endregion Ch1 to Ch2

    #region Sell
    public void Conv_D03_Baxter_Lv5()
    {
        // Offers one of two option sets. If that C01_BorisJohn option has been chosen at least
        // once, options 4 and 5 are removed and 1 to 3 remain; otherwise 1 to 3 are removed and 4
        // and 5 remain.
        if (MAUSL.Conv_Option_GetChosenTimes("C01_BorisJohn", 1, 4) > 0)
        {
            MAUSL.Conv_RemoveOption("4");
            MAUSL.Conv_RemoveOption("5");
        }
        else
        {
            MAUSL.Conv_RemoveOption("1");
            MAUSL.Conv_RemoveOption("2");
            MAUSL.Conv_RemoveOption("3");
        }
    }

    public void Conv_D03_Baxter_Lv5_Enable_2()
    {
    }

    public void Conv_D03_Baxter_Lv5_Enable_4()
    {
    }

    public void Conv_D03_Baxter_Lv5_Enable_6()
    {
    }

    public void Conv_D03_Baxter_Lv5_Enable_8()
    {
    }

    public void Conv_D03_Baxter_Lv5_Enable_10()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch1_1()
    {
        // Choices 1 to 3 record the price as D03_Bargain (400, 600, 900) with true as the third
        // argument. Choices 4 and 5 set None with false.
        MAUSL.SetIncident("D03_Bargain", "400", true);
    }

    public void Conv_D03_Baxter_Lv5_Ch1_2()
    {
        // Phrase 4 is always kept, and the first matching check picks the second phrase: option 1
        // gives 6, else option 2 gives 10, else 12. For example, if options 1 and 2 were both
        // chosen, option 1 wins and phrases 4 and 6 are kept.
        if (MAUSL.Conv_Option_GetChosenTimes("D03_Baxter", 1, 1) > 0)
        {
            MAUSL.KeepPhrase(new int[] { 4, 6 });
        }
        else if (MAUSL.Conv_Option_GetChosenTimes("D03_Baxter", 1, 2) > 0)
        {
            MAUSL.KeepPhrase(new int[] { 4, 10 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 4, 12 });
        }
    }

    public void Conv_D03_Baxter_Lv5_Ch1_4()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch1_6()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch1_10()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch1_12()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch2_1()
    {
        MAUSL.SetIncident("D03_Bargain", "600", true);
    }

    public void Conv_D03_Baxter_Lv5_Ch2_2()
    {
        // Same check order as Ch1_2, but the later branches keep 8 and 10 instead of 10 and 12.
        if (MAUSL.Conv_Option_GetChosenTimes("D03_Baxter", 1, 1) > 0)
        {
            MAUSL.KeepPhrase(new int[] { 4, 6 });
        }
        else if (MAUSL.Conv_Option_GetChosenTimes("D03_Baxter", 1, 2) > 0)
        {
            MAUSL.KeepPhrase(new int[] { 4, 8 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 4, 10 });
        }
    }

    public void Conv_D03_Baxter_Lv5_Ch2_4()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch2_6()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch2_8()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch2_10()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch3_1()
    {
        MAUSL.SetIncident("D03_Bargain", "900", true);
    }

    public void Conv_D03_Baxter_Lv5_Ch3_2()
    {
        // Identical phrase choice to Ch2_2.
        if (MAUSL.Conv_Option_GetChosenTimes("D03_Baxter", 1, 1) > 0)
        {
            MAUSL.KeepPhrase(new int[] { 4, 6 });
        }
        else if (MAUSL.Conv_Option_GetChosenTimes("D03_Baxter", 1, 2) > 0)
        {
            MAUSL.KeepPhrase(new int[] { 4, 8 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 4, 10 });
        }
    }

    public void Conv_D03_Baxter_Lv5_Ch3_4()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch3_6()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch3_8()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch3_10()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch4_1()
    {
        // Choices 4 and 5 both set D03_Bargain to None, replacing any price recorded by an earlier
        // choice.
        MAUSL.SetIncident("D03_Bargain", "None", false);
    }

    public void Conv_D03_Baxter_Lv5_Ch4_2()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch4_4()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch4_6()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch5_1()
    {
        MAUSL.SetIncident("D03_Bargain", "None", false);
    }

    public void Conv_D03_Baxter_Lv5_Ch5_2()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch5_4()
    {
    }

    public void Conv_D03_Baxter_Lv5_Ch5_6()
    {
    }
    #endregion Sell

    #region Menhir again
    public void Conv_D03_Baxter_Lv6()
    {
    }

    public void Conv_D03_Baxter_Lv6_Enable_2()
    {
        // D00_Box is Lost once GivePipeItemCoroutine has run. In that case phrases 4 and 6 are
        // skipped, and row 6 is the one whose hook calls GivePipeItem.
        if (MAUSL.CheckIncidentState("D00_Box", "Lost"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 4, 6 });
        }
    }

    public void Conv_D03_Baxter_Lv6_Enable_4()
    {
    }

    public void Conv_D03_Baxter_Lv6_Enable_6()
    {
        GivePipeItem();
    }

    public void Conv_D03_Baxter_Lv6_Enable_8()
    {
    }

    public void Conv_D03_Baxter_Lv6_Enable_10()
    {
    }

    public void Conv_D03_Baxter_Lv6_Enable_12()
    {
    }

    public void Conv_D03_Baxter_Lv6_Enable_14()
    {
        // Ends the conversation with input locked. Unlike Lv4_Enable_8, nothing here schedules an
        // unlock, so input stays locked until other code, such as Conv_D03_Baxter_OnOpen, releases
        // it.
        MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;
        MAUSL.LockInputAndHideCursor();
        MAUSL.Conv_Exit();
    }
    #endregion Menhir again
}
