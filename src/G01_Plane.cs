/*
 * Scripts the plane conversation, reading incidents recorded during the F01 conversation and
 * recording new ones. Level 3 rows skip phrases based on the first-question and mood incidents and
 * store whom John blames, which level 4 uses to remove an option. Level 5 rows store a
 * faithfulness state and hand over a card when their row ends. Either closing row of level 6 plays
 * a sleep video and exits the conversation. Once the viewports close it shows the outro, and the
 * end of the outro opens the next scene.
 */
using System.Collections;
using UnityEngine;

public class G01_Plane : MonoBehaviour
{
    public void Conv_G01_Plane() { }

    #region Lv0

    public void Conv_G01_Plane_OnOpen() { }

    #endregion

    #region Lv1

    public void Conv_G01_Plane_Lv1() { }
    public void Conv_G01_Plane_Lv1_Enable_2() { }
    public void Conv_G01_Plane_Lv1_Enable_4() { }

    public void Conv_G01_Plane_Lv1_Ch1_1() { }
    public void Conv_G01_Plane_Lv1_Ch1_2() { }
    public void Conv_G01_Plane_Lv1_Ch1_4() { }
    public void Conv_G01_Plane_Lv1_Ch1_6() { }
    public void Conv_G01_Plane_Lv1_Ch1_8() { }

    public void Conv_G01_Plane_Lv1_Ch2_1() { }
    public void Conv_G01_Plane_Lv1_Ch2_2() { }
    public void Conv_G01_Plane_Lv1_Ch2_4() { }
    public void Conv_G01_Plane_Lv1_Ch2_6() { }
    public void Conv_G01_Plane_Lv1_Ch2_8() { }

    public void Conv_G01_Plane_Lv1_Ch3_1() { }
    public void Conv_G01_Plane_Lv1_Ch3_2() { }
    public void Conv_G01_Plane_Lv1_Ch3_4() { }
    public void Conv_G01_Plane_Lv1_Ch3_6() { }
    public void Conv_G01_Plane_Lv1_Ch3_8() { }

    #endregion

    #region Lv2

    public void Conv_G01_Plane_Lv2() { }

    /// <summary>
    /// Defers the drinking sequence until the current row finishes rather than starting it
    /// mid-phrase.
    /// </summary>
    public void Conv_G01_Plane_Lv2_Enable_2()
    {
        MAUSL.ExecuteOnCurrentRowEnds(LaunchDrinking);
    }

    void LaunchDrinking()
    {
        StartCoroutine(Drinking());
    }

    /// <summary>
    /// Waits on the item-show sequence with the two drinking videos and a 5 second value; the
    /// wrapper does nothing after it.
    /// </summary>
    IEnumerator Drinking()
    {
        yield return StartCoroutine(MAUSL.Conv_ShowItemToCharacter("VG_JohnDrinks", "VG_AmandaDrinks", false, true, false, 5f));
    }

    public void Conv_G01_Plane_Lv2_Enable_4() { }

    public void Conv_G01_Plane_Lv2_Ch1_1() { }
    public void Conv_G01_Plane_Lv2_Ch1_2() { }
    public void Conv_G01_Plane_Lv2_Ch1_4() { }

    public void Conv_G01_Plane_Lv2_Ch2_1() { }
    public void Conv_G01_Plane_Lv2_Ch2_2() { }
    public void Conv_G01_Plane_Lv2_Ch2_4() { }

    #endregion

    #region Lv3

    public void Conv_G01_Plane_Lv3() { }

    public void Conv_G01_Plane_Lv3_Enable_2() { }
    public void Conv_G01_Plane_Lv3_Enable_4() { }
    public void Conv_G01_Plane_Lv3_Enable_6() { }
    public void Conv_G01_Plane_Lv3_Enable_8() { }
    public void Conv_G01_Plane_Lv3_Enable_10() { }
    public void Conv_G01_Plane_Lv3_Enable_12() { }
    public void Conv_G01_Plane_Lv3_Enable_14() { }
    public void Conv_G01_Plane_Lv3_Enable_16() { }
    public void Conv_G01_Plane_Lv3_Enable_18() { }

    public void Conv_G01_Plane_Lv3_Ch1_1() { }

    /// <summary>
    /// A Baxter first answer skips phrase 8, and any other answer skips 4 and 6. An Understanding
    /// mood skips phrase 12, and any other mood skips 14. The row then records that John blames
    /// himself, which level 4 reads.
    /// </summary>
    public void Conv_G01_Plane_Lv3_Ch1_2()
    {
        if (MAUSL.CheckIncidentState("F01_LovestoryFirstQuestion", "Baxter"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 8 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 4, 6 });
        }

        if (MAUSL.CheckIncidentState("F01_LovestoryPaulineMood", "Understanding"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 12 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 14 });
        }

        MAUSL.SetIncident("G01_LovestoryJohnBlames",
                          "Himself",
                          false);
    }

    public void Conv_G01_Plane_Lv3_Ch1_4() { }
    public void Conv_G01_Plane_Lv3_Ch1_6() { }
    public void Conv_G01_Plane_Lv3_Ch1_8() { }
    public void Conv_G01_Plane_Lv3_Ch1_10() { }
    public void Conv_G01_Plane_Lv3_Ch1_12() { }
    public void Conv_G01_Plane_Lv3_Ch1_14() { }

    public void Conv_G01_Plane_Lv3_Ch2_1() { }
    /// <summary>
    /// Same pattern as Ch1_2 with this choice's phrase numbers: Baxter skips 6, else 4;
    /// Understanding skips 8 and 10, else 12. The row records Her.
    /// </summary>
    public void Conv_G01_Plane_Lv3_Ch2_2()
    {
        if (MAUSL.CheckIncidentState("F01_LovestoryFirstQuestion", "Baxter"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 6 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 4 });
        }

        if (MAUSL.CheckIncidentState("F01_LovestoryPaulineMood", "Understanding"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 8, 10 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 12 });
        }

        MAUSL.SetIncident("G01_LovestoryJohnBlames",
                          "Her",
                          false);
    }

    public void Conv_G01_Plane_Lv3_Ch2_4() { }
    public void Conv_G01_Plane_Lv3_Ch2_6() { }
    public void Conv_G01_Plane_Lv3_Ch2_8() { }
    public void Conv_G01_Plane_Lv3_Ch2_10() { }
    public void Conv_G01_Plane_Lv3_Ch2_12() { }

    public void Conv_G01_Plane_Lv3_Ch3_1() { }
    /// <summary>
    /// Baxter skips 8, else 6; Understanding skips 12 and 14, else 16. The row records Both, which
    /// leaves every level 4 option in place.
    /// </summary>
    public void Conv_G01_Plane_Lv3_Ch3_2()
    {
        if (MAUSL.CheckIncidentState("F01_LovestoryFirstQuestion", "Baxter"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 8 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 6 });
        }

        if (MAUSL.CheckIncidentState("F01_LovestoryPaulineMood", "Understanding"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 12, 14 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 16 });
        }

        MAUSL.SetIncident("G01_LovestoryJohnBlames",
                          "Both",
                          false);
    }

    public void Conv_G01_Plane_Lv3_Ch3_4() { }
    public void Conv_G01_Plane_Lv3_Ch3_6() { }
    public void Conv_G01_Plane_Lv3_Ch3_8() { }
    public void Conv_G01_Plane_Lv3_Ch3_10() { }
    public void Conv_G01_Plane_Lv3_Ch3_12() { }
    public void Conv_G01_Plane_Lv3_Ch3_14() { }
    public void Conv_G01_Plane_Lv3_Ch3_16() { }

    #endregion

    #region Lv4

    /// <summary>
    /// Her removes option 2 and Himself removes option 1. The two checks are independent, so Both
    /// or an unset incident removes nothing. For example, after Ch2_2 sets Her, option 2 is gone
    /// and option 1 stays.
    /// </summary>
    public void Conv_G01_Plane_Lv4()
    {
        if (MAUSL.CheckIncidentState("G01_LovestoryJohnBlames", "Her"))
        {
            MAUSL.Conv_RemoveOption("2");
        }

        if (MAUSL.CheckIncidentState("G01_LovestoryJohnBlames", "Himself"))
        {
            MAUSL.Conv_RemoveOption("1");
        }
    }

    public void Conv_G01_Plane_Lv4_Enable_2() { }
    public void Conv_G01_Plane_Lv4_Enable_4() { }
    public void Conv_G01_Plane_Lv4_Enable_6() { }

    public void Conv_G01_Plane_Lv4_Ch1_1() { }
    public void Conv_G01_Plane_Lv4_Ch1_2() { }
    public void Conv_G01_Plane_Lv4_Ch1_4() { }
    public void Conv_G01_Plane_Lv4_Ch1_6() { }

    public void Conv_G01_Plane_Lv4_Ch2_1() { }
    public void Conv_G01_Plane_Lv4_Ch2_2() { }
    public void Conv_G01_Plane_Lv4_Ch2_4() { }
    public void Conv_G01_Plane_Lv4_Ch2_6() { }

    public void Conv_G01_Plane_Lv4_Ch3_1() { }
    public void Conv_G01_Plane_Lv4_Ch3_2() { }
    public void Conv_G01_Plane_Lv4_Ch3_4() { }

    #endregion

    #region Lv5

    public void Conv_G01_Plane_Lv5() { }

    public void Conv_G01_Plane_Lv5_Enable_2() { }
    public void Conv_G01_Plane_Lv5_Enable_4() { }
    public void Conv_G01_Plane_Lv5_Enable_8() { }

    public void Conv_G01_Plane_Lv5_Ch1_1() { }

    /// <summary>
    /// Each Lv5 choice stores one of three faithfulness states in its second row and starts the
    /// card handover when its sixth row ends.
    /// </summary>
    public void Conv_G01_Plane_Lv5_Ch1_2()
    {
        MAUSL.SetIncident("G01_LovestoryJohnFaithful",
                              "Faithful",
                              false);
    }

    public void Conv_G01_Plane_Lv5_Ch1_4() { }

    public void Conv_G01_Plane_Lv5_Ch1_6()
    {
        MAUSL.ExecuteOnCurrentRowEnds(IntercambiarTarjetas);
    }

    public void Conv_G01_Plane_Lv5_Ch2_1() { }

    public void Conv_G01_Plane_Lv5_Ch2_2()
    {
        MAUSL.SetIncident("G01_LovestoryJohnFaithful",
                              "Hesitant",
                              false);
    }

    public void Conv_G01_Plane_Lv5_Ch2_4() { }

    public void Conv_G01_Plane_Lv5_Ch2_6()
    {
        MAUSL.ExecuteOnCurrentRowEnds(IntercambiarTarjetas);
    }

    public void Conv_G01_Plane_Lv5_Ch3_1() { }

    public void Conv_G01_Plane_Lv5_Ch3_2()
    {
        MAUSL.SetIncident("G01_LovestoryJohnFaithful",
                              "Unfaithful",
                              false);
    }

    public void Conv_G01_Plane_Lv5_Ch3_4() { }

    public void Conv_G01_Plane_Lv5_Ch3_6()
    {
        MAUSL.ExecuteOnCurrentRowEnds(IntercambiarTarjetas);
    }

    /// <summary>
    /// Shared end-of-row callback for the three Lv5 choices.
    /// </summary>
    void IntercambiarTarjetas()
    {
        StartCoroutine(InterchageCard());
    }

    #endregion

    #region Lv6

    public void Conv_G01_Plane_Lv6() { }

    public void Conv_G01_Plane_Lv6_Enable_1() { }
    public void Conv_G01_Plane_Lv6_Enable_2() { }

    /// <summary>
    /// Waits on the give-item sequence for the card with its two videos and a 2 second value.
    /// Unlike the F01_Goodbye version, it sets no flag afterwards.
    /// </summary>
    IEnumerator InterchageCard()
    {
        yield return StartCoroutine(MAUSL.Conv_GiveItemToCharacter(
            "G00_AmandaCard",
            "Taken",
            "VG_JohnTakesCard",
            "VG_AmandaGivesCard",
            false,
            false,
            2f));
    }

    public void Conv_G01_Plane_Lv6_Enable_4() { }

    public void Conv_G01_Plane_Lv6_Ch1_1() { }
    public void Conv_G01_Plane_Lv6_Ch1_2() { }
    public void Conv_G01_Plane_Lv6_Ch1_4() { }

    /// <summary>
    /// Both Lv6 choices end the conversation here, in their sixth row.
    /// </summary>
    public void Conv_G01_Plane_Lv6_Ch1_6()
    {
        StartCoroutine(FinalScene());
    }

    public void Conv_G01_Plane_Lv6_Ch2_1() { }
    public void Conv_G01_Plane_Lv6_Ch2_2() { }
    public void Conv_G01_Plane_Lv6_Ch2_4() { }

    public void Conv_G01_Plane_Lv6_Ch2_6()
    {
        StartCoroutine(FinalScene());
    }

    /// <summary>
    /// Input stays locked from here through the outro. The sleep video overlays the viewport and is
    /// awaited before the ambience fades. The close listener is registered before Conv_Exit so that
    /// a close event raised during the exit reaches it.
    /// </summary>
    IEnumerator FinalScene()
    {
        MAUSL.LockInputAndHideCursor();
        yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VG_JohnSleep", false));
        MAUSL.FadeSound(MAUSoundType.Ambience, "Plane", 0, 5);

        MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnConversationViewportsClosed, true);
        MAUSL.Conv_Exit();
    }

    /// <summary>
    /// Hides the veil at once and registers the video listener before showing the outro, so its
    /// first state change is seen. If the outro exists, it is set to close on its own, allow
    /// skipping and use camera depth -1. The veil then fades in over 2 seconds.
    /// </summary>
    bool OnConversationViewportsClosed(GameEvent gameEvent, object[] param)
    {
        MAUWorld.Instance.Veil.FadeOut(0, 0);
        MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVideoStateChange, false);
        MAUViewportVideo VG_Outro = MAUWorld.Instance.ShowVideoFullScreenFromMAUSL("VG_Outro", "", "", "");

        if (VG_Outro != null)
        {
            VG_Outro.m_AutoClose = true;
            VG_Outro.AllowSkip = true;
            VG_Outro.CameraDepth = -1f;
        }

        MAUWorld.Instance.Veil.FadeIn(2f);
        return false;
    }

    /// <summary>
    /// Same as the F01_Goodbye handler, but for VG_Outro: exit when it is playing; when it ends,
    /// open the hotel scene, add one to the block incident and remove this listener.
    /// </summary>
    bool OnVideoStateChange(GameEvent gameEvent, object[] param)
    {
        if (param.Length > 0)
        {
            MAUViewportVideo videoPlayer = (MAUViewportVideo)param[0];

            if (videoPlayer.VideoName == "VG_Outro")
            {
                if (videoPlayer.VideoState == VideoState.Playing)
                {
                    MAUSL.Conv_Exit();
                }
                else if (videoPlayer.VideoState == VideoState.End)
                {
                    MAUSL.OpenScene("I05_NYhotel|0", true);
                    MAUAchievementsManager.IncrementIncident("BLOCK_G_FINISHED", 1);
                    MAUMessaging.RemoveListener(GameEvent.VideoStateChange, OnVideoStateChange);
                }
            }
        }

        return false;
    }

    #endregion
}
