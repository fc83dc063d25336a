/*
 * Runs the scripted hooks for the conversation keyed "C02_PaulineJohn". The open hook checks which
 * public enterToGive flag is set and jumps straight to that Ch's rows. The Lv1 hook removes menu
 * options according to incident states. Row hooks choose which phrases to keep with KeepPhrase,
 * and some defer item-transfer coroutines until the current row ends. Each transfer finishes with
 * SetProgressIncident. The enterToGive flags are shared state: they must be set before the open
 * hook runs, and the closing row of each Ch clears its flag and calls Conv_Exit.
 */
using System.Collections;
using UnityEngine;

public class C02_PaulineJohn : MonoBehaviour
{
    /// <summary>
    /// These public flags can be set from the Inspector or from other code, and only Ch3_22 and
    /// Ch3_24 here set one. Conv_C02_PaulineJohn_OnOpen_Enable_2 tests them in a fixed order, so
    /// when several are true, only the first true one decides the Ch.
    /// </summary>
    public bool enterToGivePipe;
    public bool enterToGiveSDCard;
    public bool enterToGiveB;
    public bool enterToGivePipeAndB;
    public bool enterToGiveInfoCrossJohn;
    public bool enterToGiveInfoWeb;

    public void Conv_C02_PaulineJohn()
    {
    }

    public void Conv_C02_PaulineJohn_OnOpen()
    {
    }

    public void Conv_C02_PaulineJohn_OnOpen_Enable_2()
    {
        // Input is unlocked and the cursor shown on every path, before any flag is tested.
        MAUSL.UnlockInputAndShowCursor();
        // The order of this chain sets priority: SDCard, then Pipe, PipeAndB, B, InfoCrossJohn and
        // InfoWeb. Pipe and PipeAndB both play Ch3, and which transfer follows is chosen later
        // inside Ch3_20.
        if (enterToGiveSDCard)
        {
            // The queue is flushed and the next level set to kCLOSEDOWN_CONVERSATION before the
            // rows are played, so the flagged entry runs only the named Ch of Lv1 with arguments 1
            // and 2.
            MAUDialogManager.Instance.FlushQueue();
            MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
            MAUSL.PlayRowsBut("Conv", "C02_PaulineJohn", "Lv1", "Ch2", 1, 2);
        }
        else if (enterToGivePipe)
        {
            MAUDialogManager.Instance.FlushQueue();
            MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
            MAUSL.PlayRowsBut("Conv", "C02_PaulineJohn", "Lv1", "Ch3", 1, 2);
        }
        else if (enterToGivePipeAndB)
        {
            MAUDialogManager.Instance.FlushQueue();
            MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
            MAUSL.PlayRowsBut("Conv", "C02_PaulineJohn", "Lv1", "Ch3", 1, 2);
        }
        else if (enterToGiveB)
        {
            MAUDialogManager.Instance.FlushQueue();
            MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
            MAUSL.PlayRowsBut("Conv", "C02_PaulineJohn", "Lv1", "Ch4", 1, 2);
        }
        else if (enterToGiveInfoCrossJohn)
        {
            MAUDialogManager.Instance.FlushQueue();
            MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
            MAUSL.PlayRowsBut("Conv", "C02_PaulineJohn", "Lv1", "Ch6", 1, 2);
        }
        else if (enterToGiveInfoWeb)
        {
            MAUDialogManager.Instance.FlushQueue();
            MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
            MAUSL.PlayRowsBut("Conv", "C02_PaulineJohn", "Lv1", "Ch11", 1, 2);
        }
        else if (MAUSL.Conv_GetActivatedTimes("C02_PaulineJohn") > 1)
        {
            MAUSL.SkipDialogPhrase(2, 4);
        }
    }

    public void Conv_C02_PaulineJohn_OnOpen_Enable_4()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1()
    {
        // The Lv1 menu is entered with going back disabled, passing -1 as the second argument.
        MAUSL.Conv_SetEnableGoBack(false, -1);
        // 1
        if (!MAUSL.CheckIncidentState("C00_SDCardJohn", "NotTaken") && !MAUSL.CheckIncidentState("C00_SDCardPauline", "TakenNoPics") && !MAUSL.CheckIncidentState("C00_SDCardPauline", "TakenPics"))
        {
            MAUSL.Conv_RemoveOption("1");
        }
        // 2
        if (!MAUSL.CheckIncidentState("C00_SDCardJohn", "TakenNoPics"))
        {
            MAUSL.Conv_RemoveOption("2");
        }
        // 3
        if (!MAUSL.CheckIncidentState("C00_PipeJohn", "TakenNoB"))
        {
            MAUSL.Conv_RemoveOption("3");
        }
        // 4
        if (!MAUSL.CheckIncidentState("C00_PipeJohn", "Given") || !MAUSL.CheckIncidentState("C00_BarringtonBJohn", "Taken"))
        {
            MAUSL.Conv_RemoveOption("4");
        }
        // 5
        if (!MAUSL.CheckIncidentState("C00_CertificateJohn", "NotTaken"))
        {
            MAUSL.Conv_RemoveOption("5");
        }
        // 6
        if (!MAUSL.CheckIncidentState("C00_InfoCrossJohn", "Available"))
        {
            MAUSL.Conv_RemoveOption("6");
        }
        // 7 - if times chosen is > 0
        if (MAUSL.Conv_Option_GetChosenTimes("C02_PaulineJohn", 1, 7) > 0)
        {
            MAUSL.Conv_RemoveOption("7");
        }
        // 8
        else
        {
            MAUSL.Conv_RemoveOption("8");
        }
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch1_1()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch1_2()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch1_4()
    {
        // The else-if condition is the negation of the first test, so it acts as a plain else.
        // With the camera taken, SDCardPauline chooses the rows: NotTaken keeps 10 and 12,
        // TakenNoPics keeps 14, and any other state keeps 16.
        if (MAUSL.CheckIncidentState("C00_Camera", "NotTaken"))
        {
            MAUSL.KeepPhrase(4, 6, 8);
        }
        else if (!MAUSL.CheckIncidentState("C00_Camera", "NotTaken"))
        {
            if (MAUSL.CheckIncidentState("C00_SDCardPauline", "NotTaken"))
            {
                MAUSL.KeepPhrase(4, 10, 12);
            }
            else if (MAUSL.CheckIncidentState("C00_SDCardPauline", "TakenNoPics"))
            {
                MAUSL.KeepPhrase(4, 14);
            }
            else
            {
                MAUSL.KeepPhrase(4, 16);
            }
        }
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch1_6()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch1_8()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch1_10()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch1_12()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch1_14()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch1_16()
    {
        // The SD card transfer is not started here. It runs only when row 16 ends, through the
        // callback.
        MAUSL.ExecuteOnCurrentRowEnds(GiveSDCardToJohnOnRowEnds);
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch1_90()
    {
        // Row 90 is the closing row of Ch1 and only restores input.
        MAUSL.UnlockInputAndShowCursor();
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch2_1()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch2_2()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch2_4()
    {
        // The work is deferred to Conv_C02_PaulineJohn_Lv1_Ch2_4_Ends, which starts the coroutine
        // when the row ends.
        MAUSL.ExecuteOnCurrentRowEnds(Conv_C02_PaulineJohn_Lv1_Ch2_4_Ends);
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch2_4_Ends()
    {
        StartCoroutine(GiveSDCardToPauline());
    }

    private IEnumerator GiveSDCardToPauline()
    {
        // InfoSD is set to Lost before the transfer starts, so it changes even while the transfer
        // coroutine is still running.
        MAUSL.SetIncident("C00_InfoSD", "Lost", false);
        // The progress incident below is set only after this transfer coroutine has finished, and
        // 4f is passed as its last argument.
        yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_SDCardJohn", "Given",
            "C00_SDCardPauline", "TakenNoPics", "VC_JohnGivesPaulineSD_C02", "VC_PaulineTakenSD_C02", true, false, 4f));
        MAUSL.SetProgressIncident("CP_GiveSDCardToPauline");
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch2_6()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch2_8()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch2_10()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch2_90()
    {
        // When Ch2 is reached from the normal menu, the flag is false and this row does nothing.
        // When it was entered through the flag, the flag is cleared and the conversation is
        // exited.
        if (enterToGiveSDCard)
        {
            enterToGiveSDCard = false;
            MAUSL.Conv_Exit();
        }
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_1()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_2()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_4()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_6()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_8()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_10()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_12()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_14()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_16()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_18()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_20()
    {
        // Exactly one of rows 22 and 24 is kept, and row 25 is kept in both cases. With
        // BarringtonBJohn Taken, the rows are 20, 24 and 25, leading to the pipe-and-B transfer;
        // otherwise they are 20, 22 and 25, leading to the pipe-only transfer.
        if (MAUSL.CheckIncidentState("C00_BarringtonBJohn", "Taken"))
        {
            MAUSL.KeepPhrase(20, 24, 25);
        }
        else
        {
            MAUSL.KeepPhrase(20, 22, 25);
        }
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_22()
    {
        // The flag does two jobs. GivePipeNoBToPaulineOnRowEnds only starts its transfer while the
        // flag is true, and Ch3_25 uses it to decide whether to exit.
        enterToGivePipe = true;
        MAUSL.ExecuteOnCurrentRowEnds(GivePipeNoBToPaulineOnRowEnds);
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_24()
    {
        enterToGivePipe = true;
        // This path sets enterToGivePipe, not enterToGivePipeAndB. GivePipeAndBToPaulineOnRowEnds
        // does not test the flag, so here it only affects Ch3_25.
        MAUSL.ExecuteOnCurrentRowEnds(GivePipeAndBToPaulineOnRowEnds);
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch3_25()
    {
        MAUSL.UnlockInputAndShowCursor();
        // Either pipe flag leads to an exit, and both flags are cleared so that a later open does
        // not jump back into Ch3.
        if (enterToGivePipeAndB || enterToGivePipe)
        {
            enterToGivePipe = false;
            enterToGivePipeAndB = false;
            MAUSL.Conv_Exit();
        }
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch4_1()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch4_2()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch4_4()
    {
        // The B transfer waits until the current row of Ch4_4 ends.
        MAUSL.ExecuteOnCurrentRowEnds(GiveBToPaulineOnRowEnds);
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch4_6()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch4_8()
    {
        // Exits only when Ch4 was entered through enterToGiveB, and clears that flag first.
        if (enterToGiveB)
        {
            enterToGiveB = false;
            MAUSL.Conv_Exit();
        }
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch5_1()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch5_2()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch5_4()
    {
        // The first time option 5 is chosen, the count is 0: row 4 is kept with 6 and 8 while
        // CertificatePauline is NotTaken, otherwise with 14. On later choices, row 10 replaces 4
        // and is followed by 12 or 14 in the same way.
        if (MAUSL.Conv_Option_GetChosenTimes("C02_PaulineJohn", 1, 5) == 0)
        {
            if (MAUSL.CheckIncidentState("C00_CertificatePauline", "NotTaken"))
            {
                MAUSL.KeepPhrase(4, 6, 8);
            }
            else
            {
                MAUSL.KeepPhrase(4, 14);
            }
        }
        else
        {
            if (MAUSL.CheckIncidentState("C00_CertificatePauline", "NotTaken"))
            {
                MAUSL.KeepPhrase(10, 12);
            }
            else
            {
                MAUSL.KeepPhrase(10, 14);
            }
        }
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch5_6()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch5_8()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch5_10()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch5_12()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch5_14()
    {
        // Row 14 is the only row that schedules the certificate transfer.
        MAUSL.ExecuteOnCurrentRowEnds(GiveCertificateToJohnOnRowEnds);
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch6_1()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch6_2()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch6_4()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch6_6()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch6_8()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch6_10()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch6_12()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch6_90()
    {
        // The balloon is hidden and the dialog manager paused. The conversation then waits for an
        // InventoryClosed event, and OnInfoCrossExchanged resumes it. Setting C00_InfoCrossJohn to
        // NotAvailable also makes the Lv1 hook remove option 6 from then on.
        MAUSL.BallonDialogHide();
        MAUDialogManager.Instance.Paused = true;
        MAUMessaging.AddListener(GameEvent.InventoryClosed, OnInfoCrossExchanged, true);
        MAUSL.SetIncident("C00_InfoCrossJohn", "NotAvailable", false);
        MAUSL.SetIncident("C00_InfoCrossPauline", "Available", false);
    }

    /// <summary>
    /// This is the InventoryClosed listener added in Ch6_90. It resumes dialog and input, exits
    /// only when Ch6 was entered through the flag, and sets the progress incident on every call,
    /// whichever flag was set.
    /// </summary>
    private bool OnInfoCrossExchanged(GameEvent gameEvent, params object[] param)
    {
        MAUDialogManager.Instance.Paused = false;
        MAUSL.UnlockInputAndShowCursor();
        if (enterToGiveInfoCrossJohn)
        {
            enterToGiveInfoCrossJohn = false;
            MAUSL.Conv_Exit();
        }

        MAUSL.SetProgressIncident("CP_GiveInfoCrossToPauline");
        return false;
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch7_1()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch7_2()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch7_4()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch7_6()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch7_8()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch7_10()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch7_12()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch7_14()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch7_16()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch8_1()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch8_2()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch8_4()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch8_6()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch8_8()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch8_10()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch8_12()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch8_14()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch9_1()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch9_2()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch9_4()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch9_6()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch9_8()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch9_10()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch9_12()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch9_14()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch9_16()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch10_1()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch10_2()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch10_4()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch10_6()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch10_8()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch10_10()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch11_1()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch11_2()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch11_4()
    {
        // Row 90 is kept on both branches, so Ch11_90 always runs. While C03_InfoWebLaptop is
        // NotDone, rows 4 and 6 are kept; otherwise rows 8, 10 and 12 are kept.
        if (MAUSL.CheckIncidentState("C03_InfoWebLaptop", "NotDone"))
        {
            MAUSL.KeepPhrase(4, 6, 90);
        }
        else
        {
            MAUSL.KeepPhrase(8, 10, 12, 90);
        }
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch11_6()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch11_8()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch11_10()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch11_12()
    {
    }

    public void Conv_C02_PaulineJohn_Lv1_Ch11_90()
    {
        // Exits only for the flagged entry, and clears the flag first.
        if (enterToGiveInfoWeb)
        {
            enterToGiveInfoWeb = false;
            MAUSL.Conv_Exit();
        }
    }

    public void GiveBToPaulineOnRowEnds()
    {
        // This wrapper is the callback passed to ExecuteOnCurrentRowEnds, and it starts the
        // coroutine on this MonoBehaviour.
        StartCoroutine(GiveBToPauline());
    }

    private IEnumerator GiveBToPauline()
    {
        // Sets C00_BarringtonBJohn to Lost and C00_BarringtonBPauline to Taken. The progress
        // incident follows only after the coroutine completes.
        yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_BarringtonBJohn", "Lost",
            "C00_BarringtonBPauline", "Taken", "VC_JohnGivesPaulineLetterB_C02", "VC_PaulineTakenLetterB_C02", true, false, 4f));
        MAUSL.SetProgressIncident("CP_GiveBarringtonBToPauline");
    }

    public void GiveCertificateToJohnOnRowEnds()
    {
        StartCoroutine(GiveCertificateToJohn());
    }

    private IEnumerator GiveCertificateToJohn()
    {
        yield return
            StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_CertificatePauline", "Given", "C00_CertificateJohn", "Taken",
                "VC_JohnTakenCertificate_C02", "VC_PaulineGivesJohnCertificate_C02", false, true, 4f));
        // This needs a C00 component on the same GameObject. The end-of-chapter check runs after
        // the certificate states are set and before the progress incident.
        GetComponent<C00>().CheckEndOfChapter();
        MAUSL.SetProgressIncident("CP_GiveCertificateJohn");
    }

    public void GivePipeNoBToPaulineOnRowEnds()
    {
        // The transfer starts only while enterToGivePipe is true. The flag is cleared right after
        // StartCoroutine, so a second call starts no second transfer.
        if (enterToGivePipe)
        {
            StartCoroutine(GivePipeNoBToPauline());
            enterToGivePipe = false;
        }
    }

    private IEnumerator GivePipeNoBToPauline()
    {
        yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_PipeJohn", "Given", "C00_PipePauline",
            "TakenNoB", "VC_JohnGivesPaulinePipeNotB_C02", "VC_PaulineTakenPipeNotB_C02", true, true, 4f));
        MAUSL.SetProgressIncident("CP_GivePipeToPauline");
    }

    public void GivePipeFixedBToJohnOnRowEnds()
    {
        StartCoroutine(GivePipeToJohn());
    }

    private IEnumerator GivePipeToJohn()
    {
        // This uses the same transfer arguments as GivePipeNoBToPauline and differs only in the
        // progress incident it sets.
        yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_PipeJohn", "Given", "C00_PipePauline",
            "TakenNoB", "VC_JohnGivesPaulinePipeNotB_C02", "VC_PaulineTakenPipeNotB_C02", true, true, 4f));
        MAUSL.SetProgressIncident("CP_GivePipeToJohn");
    }

    public void GiveSDCardToJohnOnRowEnds()
    {
        StartCoroutine(GiveSDCardToJohn());
    }

    private IEnumerator GiveSDCardToJohn()
    {
        yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_SDCardPauline", "Given",
            "C00_SDCardJohn", "TakenPics", "VC_JohnTakenSD_C02", "VC_PaulineGivesJohnSD_C02", false, true, 4f));
        // As with the certificate, the end-of-chapter check follows the SD card transfer and comes
        // before the progress incident.
        GetComponent<C00>().CheckEndOfChapter();
        MAUSL.SetProgressIncident("CP_GiveSDCardToJohn");
    }

    public void GivePipeAndBToPaulineOnRowEnds()
    {
        StartCoroutine(GivePipeAndBToPauline());
    }

    private IEnumerator GivePipeAndBToPauline()
    {
        // The two transfers run one after the other, each waited on in turn. The first passes
        // false as its second boolean and the second passes true, and each sets its own progress
        // incident once it completes.
        yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_PipeJohn", "Given", "C00_PipePauline",
            "TakenNoB", "VC_JohnGivesPaulinePipeNotB_C02", "VC_PaulineTakenPipeNotB_C02", true, false, 4f));
        MAUSL.SetProgressIncident("CP_GivePipeToPauline");
        yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_BarringtonBJohn", "Lost",
            "C00_BarringtonBPauline", "Taken", "VC_JohnGivesPaulineLetterB_C02", "VC_PaulineTakenLetterB_C02", true,
            true, 4f));
        MAUSL.SetProgressIncident("CP_GiveBarringtonBToPauline");
    }
}
