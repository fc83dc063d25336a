/*
 * Scripts one conversation's choices and the outro scene it leads to. Level entry methods read how
 * often earlier choices were picked and remove answer options so that one pair or set of options
 * stays. Row methods skip dialog phrases or record incidents such as the first question and the
 * mood, which G01_Plane later reads. At level 6 the card handover and the last phrase run side by
 * side: a coroutine and a phrase row each set one flag, and a repeating check waits for both flags
 * and an idle inventory before starting the outro video. When that video ends, the next scene
 * opens and a block-finished incident is incremented.
 */
using System.Collections;
using UnityEngine;

public class F01_Goodbye : MonoBehaviour
{
    /// <summary>
    /// Set to true by Conv_F01_Goodbye_Lv6_Enable_8. It is one of the two conditions CheckEnding
    /// waits for before the outro.
    /// </summary>
    private bool phraseEnds = false;
    /// <summary>
    /// Set to true only after the card handover in InterchageCard completes. It is the second
    /// condition CheckEnding needs.
    /// </summary>
    private bool interchangeEnds = false;

    public void Conv_F01_Goodbye() { }

    #region Lv0

    public void Conv_F01_Goodbye_OnOpen() { }

    #endregion

    #region Lv1

    public void Conv_F01_Goodbye_Lv1() { }
    public void Conv_F01_Goodbye_Lv1_Enable_4() { }

    public void Conv_F01_Goodbye_Lv1_Ch1_1() { }
    public void Conv_F01_Goodbye_Lv1_Ch1_2() { }
    /// <summary>
    /// Records Baxter as the answer to the first question. The Conv_G01_Plane_Lv3 row methods later
    /// branch on this incident state.
    /// </summary>
    public void Conv_F01_Goodbye_Lv1_Ch1_4()
    {
        MAUSL.SetIncident(
            "F01_LovestoryFirstQuestion",
            "Baxter",
            false);
    }

    public void Conv_F01_Goodbye_Lv1_Ch2_1() { }
    public void Conv_F01_Goodbye_Lv1_Ch2_2() { }
    /// <summary>
    /// Sets the same incident to Book instead. Any state other than Baxter sends the G01_Plane
    /// checks to their else branches.
    /// </summary>
    public void Conv_F01_Goodbye_Lv1_Ch2_4()
    {
        MAUSL.SetIncident(
            "F01_LovestoryFirstQuestion",
            "Book",
            false);
    }

    #endregion

    #region Lv2

    /// <summary>
    /// Keeps one of two option pairs, depending on whether choice 1 of level 1 was ever picked. A
    /// count above zero removes options 3 and 4; otherwise options 1 and 2 are removed, so exactly
    /// one pair is dropped.
    /// </summary>
    public void Conv_F01_Goodbye_Lv2()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 1, 1) > 0)
        {
            MAUSL.Conv_RemoveOption("3");
            MAUSL.Conv_RemoveOption("4");
        }
        else
        {
            MAUSL.Conv_RemoveOption("1");
            MAUSL.Conv_RemoveOption("2");
        }
    }

    public void Conv_F01_Goodbye_Lv2_Ch1_1() { }
    public void Conv_F01_Goodbye_Lv2_Ch1_2() { }
    public void Conv_F01_Goodbye_Lv2_Ch1_4() { }

    public void Conv_F01_Goodbye_Lv2_Ch2_1() { }
    public void Conv_F01_Goodbye_Lv2_Ch2_2() { }
    public void Conv_F01_Goodbye_Lv2_Ch2_4() { }

    public void Conv_F01_Goodbye_Lv2_Ch3_1() { }
    public void Conv_F01_Goodbye_Lv2_Ch3_2() { }
    public void Conv_F01_Goodbye_Lv2_Ch3_4() { }

    public void Conv_F01_Goodbye_Lv2_Ch4_1() { }
    public void Conv_F01_Goodbye_Lv2_Ch4_2() { }
    public void Conv_F01_Goodbye_Lv2_Ch4_4() { }

    #endregion

    #region Lv3

    /// <summary>
    /// Three-way version of the Lv2 filter over six options. The checks run in order, so if choice
    /// 1 of level 2 was picked, options 1 and 2 stay even when choice 2 was also picked. Choice 2
    /// alone leaves options 3 and 4, and neither choice leaves 5 and 6.
    /// </summary>
    public void Conv_F01_Goodbye_Lv3()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 2, 1) > 0)
        {
            MAUSL.Conv_RemoveOption("3");
            MAUSL.Conv_RemoveOption("4");
            MAUSL.Conv_RemoveOption("5");
            MAUSL.Conv_RemoveOption("6");
        }
        else if (MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 2, 2) > 0)
        {
            MAUSL.Conv_RemoveOption("1");
            MAUSL.Conv_RemoveOption("2");
            MAUSL.Conv_RemoveOption("5");
            MAUSL.Conv_RemoveOption("6");
        }
        else
        {
            MAUSL.Conv_RemoveOption("1");
            MAUSL.Conv_RemoveOption("2");
            MAUSL.Conv_RemoveOption("3");
            MAUSL.Conv_RemoveOption("4");
        }
    }

    public void Conv_F01_Goodbye_Lv3_Ch1_1() { }
    public void Conv_F01_Goodbye_Lv3_Ch1_2() { }
    public void Conv_F01_Goodbye_Lv3_Ch1_4() { }
    public void Conv_F01_Goodbye_Lv3_Ch1_6() { }

    public void Conv_F01_Goodbye_Lv3_Ch2_1() { }
    public void Conv_F01_Goodbye_Lv3_Ch2_2() { }
    public void Conv_F01_Goodbye_Lv3_Ch2_4() { }
    public void Conv_F01_Goodbye_Lv3_Ch2_6() { }

    public void Conv_F01_Goodbye_Lv3_Ch3_1() { }
    public void Conv_F01_Goodbye_Lv3_Ch3_2() { }
    public void Conv_F01_Goodbye_Lv3_Ch3_4() { }

    public void Conv_F01_Goodbye_Lv3_Ch4_1() { }
    public void Conv_F01_Goodbye_Lv3_Ch4_2() { }
    public void Conv_F01_Goodbye_Lv3_Ch4_4() { }

    public void Conv_F01_Goodbye_Lv3_Ch5_1() { }
    public void Conv_F01_Goodbye_Lv3_Ch5_2() { }
    public void Conv_F01_Goodbye_Lv3_Ch5_4() { }
    public void Conv_F01_Goodbye_Lv3_Ch5_6() { }
    public void Conv_F01_Goodbye_Lv3_Ch5_8() { }

    public void Conv_F01_Goodbye_Lv3_Ch6_1() { }
    public void Conv_F01_Goodbye_Lv3_Ch6_2() { }
    public void Conv_F01_Goodbye_Lv3_Ch6_4() { }
    public void Conv_F01_Goodbye_Lv3_Ch6_6() { }
    public void Conv_F01_Goodbye_Lv3_Ch6_8() { }
    public void Conv_F01_Goodbye_Lv3_Ch6_10() { }

    #endregion

    #region Lv4

    /// <summary>
    /// Same keep-one-pair pattern as Lv3, but each branch accepts either of two earlier choices
    /// from level 3. Choice 1 or 2 keeps options 1 and 2, choice 3 or 4 keeps options 3 and 4, and
    /// anything else keeps 5 and 6.
    /// </summary>
    public void Conv_F01_Goodbye_Lv4()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 3, 1) > 0 ||
            MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 3, 2) > 0)
        {
            MAUSL.Conv_RemoveOption("3");
            MAUSL.Conv_RemoveOption("4");
            MAUSL.Conv_RemoveOption("5");
            MAUSL.Conv_RemoveOption("6");
        }
        else if (MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 3, 3) > 0 ||
                 MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 3, 4) > 0)
        {
            MAUSL.Conv_RemoveOption("1");
            MAUSL.Conv_RemoveOption("2");
            MAUSL.Conv_RemoveOption("5");
            MAUSL.Conv_RemoveOption("6");
        }
        else
        {
            MAUSL.Conv_RemoveOption("1");
            MAUSL.Conv_RemoveOption("2");
            MAUSL.Conv_RemoveOption("3");
            MAUSL.Conv_RemoveOption("4");
        }
    }

    public void Conv_F01_Goodbye_Lv4_Ch1_1() { }
    public void Conv_F01_Goodbye_Lv4_Ch1_2() { }
    public void Conv_F01_Goodbye_Lv4_Ch1_4() { }

    public void Conv_F01_Goodbye_Lv4_Ch2_1() { }
    public void Conv_F01_Goodbye_Lv4_Ch2_2() { }
    public void Conv_F01_Goodbye_Lv4_Ch2_4() { }

    public void Conv_F01_Goodbye_Lv4_Ch3_1() { }
    public void Conv_F01_Goodbye_Lv4_Ch3_2() { }
    public void Conv_F01_Goodbye_Lv4_Ch3_4() { }

    public void Conv_F01_Goodbye_Lv4_Ch4_1() { }
    public void Conv_F01_Goodbye_Lv4_Ch4_2() { }
    public void Conv_F01_Goodbye_Lv4_Ch4_4() { }

    public void Conv_F01_Goodbye_Lv4_Ch5_1() { }
    public void Conv_F01_Goodbye_Lv4_Ch5_2() { }
    public void Conv_F01_Goodbye_Lv4_Ch5_4() { }

    public void Conv_F01_Goodbye_Lv4_Ch6_1() { }
    public void Conv_F01_Goodbye_Lv4_Ch6_2() { }
    public void Conv_F01_Goodbye_Lv4_Ch6_4() { }
    public void Conv_F01_Goodbye_Lv4_Ch6_6() { }

    #endregion

    #region Lv5

    /// <summary>
    /// Removes option 3 when choice 5 of level 4 was picked, and option 1 otherwise, so the two are
    /// never offered together.
    /// </summary>
    public void Conv_F01_Goodbye_Lv5()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 4, 5) > 0)
        {
            MAUSL.Conv_RemoveOption("3");
        }
        else
        {
            MAUSL.Conv_RemoveOption("1");
        }
    }

    /// <summary>
    /// Of phrases 6, 8 and 10, this row keeps exactly one. Choice 4 of level 4 keeps phrase 8,
    /// choice 5 keeps phrase 10, and otherwise phrase 6 stays. Choice 4 is tested first, so it wins
    /// if both were picked.
    /// </summary>
    public void Conv_F01_Goodbye_Lv5_Ch1_1()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 4, 4) > 0)
        {
            MAUSL.SkipDialogPhrase(new int[] { 6 });
            MAUSL.SkipDialogPhrase(new int[] { 10 });
        }
        else if (MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 4, 5) > 0)
        {
            MAUSL.SkipDialogPhrase(new int[] { 6 });
            MAUSL.SkipDialogPhrase(new int[] { 8 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 8 });
            MAUSL.SkipDialogPhrase(new int[] { 10 });
        }
    }

    /// <summary>
    /// Branches exactly like Ch1_1. The two must stay in step with each other and with the
    /// exclusion lists in Ch3_2.
    /// </summary>
    public void Conv_F01_Goodbye_Lv5_Ch1_4()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 4, 4) > 0)
        {
            MAUSL.SkipDialogPhrase(new int[] { 6 });
            MAUSL.SkipDialogPhrase(new int[] { 10 });
        }
        else if (MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 4, 5) > 0)
        {
            MAUSL.SkipDialogPhrase(new int[] { 6 });
            MAUSL.SkipDialogPhrase(new int[] { 8 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 8 });
            MAUSL.SkipDialogPhrase(new int[] { 10 });
        }
    }

    public void Conv_F01_Goodbye_Lv5_Ch1_6() { }
    public void Conv_F01_Goodbye_Lv5_Ch1_8() { }
    public void Conv_F01_Goodbye_Lv5_Ch1_10() { }
    /// <summary>
    /// Stores the Angry mood. Lv6_Enable_2 and the G01_Plane Lv3 rows treat every state other than
    /// Understanding the same way.
    /// </summary>
    public void Conv_F01_Goodbye_Lv5_Ch1_12()
    {
        MAUSL.SetIncident(
            "F01_LovestoryPaulineMood",
            "Angry",
            false);
    }

    public void Conv_F01_Goodbye_Lv5_Ch1_14() { }
    public void Conv_F01_Goodbye_Lv5_Ch1_16() { }

    public void Conv_F01_Goodbye_Lv5_Ch2_1() { }
    public void Conv_F01_Goodbye_Lv5_Ch2_2() { }

    /// <summary>
    /// Stores the Understanding mood that the level 6 and G01_Plane checks look for.
    /// </summary>
    public void Conv_F01_Goodbye_Lv5_Ch2_4()
    {
        MAUSL.SetIncident(
            "F01_LovestoryPaulineMood",
            "Understanding",
            false);
    }

    public void Conv_F01_Goodbye_Lv5_Ch2_6() { }
    public void Conv_F01_Goodbye_Lv5_Ch2_8() { }

    /// <summary>
    /// Plays the Ch1 rows except rows 1 and 4 and the two phrases Ch1_1 skipped under the same
    /// condition. For example, with choice 4 of level 4 picked it leaves out 6 and 10, so phrase 8
    /// plays, as it did in Ch1.
    /// </summary>
    public void Conv_F01_Goodbye_Lv5_Ch3_2()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 4, 4) > 0)
        {
            MAUSL.PlayRowsBut("Conv", "F01_Goodbye", "Lv5", "Ch1", new int[4] { 1, 4, 6, 10 });
        }
        else if (MAUSL.Conv_Option_GetChosenTimes("F01_Goodbye", 4, 5) > 0)
        {
            MAUSL.PlayRowsBut("Conv", "F01_Goodbye", "Lv5", "Ch1", new int[4] { 1, 4, 6, 8 });
        }
        else
        {
            MAUSL.PlayRowsBut("Conv", "F01_Goodbye", "Lv5", "Ch1", new int[4] { 1, 4, 8, 10 });
        }
    }

    #endregion

    #region Lv6

    public void Conv_F01_Goodbye_Lv6() { }

    /// <summary>
    /// Skips phrase 4 when the mood is Understanding and phrase 6 otherwise, then defers the card
    /// handover until the current row ends.
    /// </summary>
    public void Conv_F01_Goodbye_Lv6_Enable_2()
    {
        if (MAUSL.CheckIncidentState("F01_LovestoryPaulineMood", "Understanding"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 4 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 6 });
        }

        MAUSL.ExecuteOnCurrentRowEnds(GiveBaxterCardToPauline);
    }

    /// <summary>
    /// Starts polling CheckEnding immediately and every 0.1 seconds, then starts the handover
    /// coroutine. Polling begins here so the ending is caught whichever of the handover and phrase
    /// 8 finishes last.
    /// </summary>
    public void GiveBaxterCardToPauline()
    {
        InvokeRepeating("CheckEnding", 0f, 0.1f);
        StartCoroutine(InterchageCard());
    }
    
    /// <summary>
    /// Runs the give-item sequence for the card with its two videos and a 0.5 second value. Only
    /// after it finishes is the handover marked done.
    /// </summary>
    private IEnumerator InterchageCard()
    {
        yield return StartCoroutine(MAUSL.Conv_GiveItemToCharacter(
            "F00_BaxterCardPauline", 
            "Taken", 
            "VF_PaulineTakesCard", 
            "VF_JohnGivesCard",
            false,
            false,
            0.5f));

        interchangeEnds = true;
    }

    public void Conv_F01_Goodbye_Lv6_Enable_4() { }
    public void Conv_F01_Goodbye_Lv6_Enable_6() { }

    /// <summary>
    /// Marks the last phrase as reached; the outro cannot start before this row, even if the
    /// handover is already over.
    /// </summary>
    public void Conv_F01_Goodbye_Lv6_Enable_8()
    {
        phraseEnds = true;
    }

    /// <summary>
    /// Polled by InvokeRepeating until both flags are set and the inventory manager reports no item
    /// being taken.
    /// </summary>
    void CheckEnding()
    {
        if (phraseEnds && interchangeEnds && !MAUInventoryManager.Instance.TakingItem)
        {
            // Cancelling before starting the coroutine stops the next 0.1 second tick from
            // launching FinalScene a second time.
            CancelInvoke("CheckEnding");
            StartCoroutine(FinalScene());
        }
    }

    /// <summary>
    /// Locks input and waits 0.2 seconds, then registers the video listener before showing the
    /// outro so its state changes reach OnVideoStateChange.
    /// </summary>
    private IEnumerator FinalScene()
    {
        MAUSL.LockInputAndHideCursor();
        yield return new WaitForSeconds(0.2f);

        MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVideoStateChange, false);

        MAUViewportVideo VF_Outro = MAUWorld.Instance.ShowVideoFullScreenFromMAUSL("VF_Outro", "", "", "");

        // The video may come back null; in that case none of these settings are applied.
        if (VF_Outro != null)
        {
            VF_Outro.m_AutoClose = true;
            VF_Outro.AllowSkip = true;
            VF_Outro.CameraDepth = -1f;
        }
    }

    /// <summary>
    /// Ignores events with no parameters or for other videos. When the outro starts playing, the
    /// conversation is exited. When it ends, the next scene opens, the block-finished incident goes
    /// up by one and the listener removes itself so later videos are not handled here.
    /// </summary>
    bool OnVideoStateChange(GameEvent gameEvent, object[] param)
    {
        if (param.Length > 0)
        {
            MAUViewportVideo videoPlayer = (MAUViewportVideo)param[0];

            if (videoPlayer.VideoName == "VF_Outro")
            {
                if (videoPlayer.VideoState == VideoState.Playing)
                {
                    MAUSL.Conv_Exit();
                }
                else if (videoPlayer.VideoState == VideoState.End)
                {
                    MAUSL.OpenScene("G01_Plane|0", true);
                    MAUAchievementsManager.IncrementIncident("BLOCK_F_FINISHED", 1);
                    MAUMessaging.RemoveListener(GameEvent.VideoStateChange, OnVideoStateChange);
                }
            }
        }

        return false;
    }

    #endregion
}
