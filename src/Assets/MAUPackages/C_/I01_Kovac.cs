/*
 * Handles the Kovak conversation. On open it gives input back, and level 1 handlers skip phrases
 * when the level or another option was already chosen. Each level 2 option ends by calling
 * ShouldGoToLv3, which moves to level 3 once all four options have been chosen. At level 3 step
 * 90, VI_Kovak1 is closed and VI_Kovak2 is shown, with a VideoStateChange listener attached. That
 * listener exits the conversation once VI_Kovak2 plays. When it ends, the listener closes the
 * video, turns exit-by-click back on and opens the next scene.
 */
using UnityEngine;

public class I01_Kovac : MonoBehaviour
{
    public MAUViewportVideo VideoI01; 

    public void Conv_I01_Kovac()
    {
    }

    public void Conv_I01_Kovac_OnOpen()
    {
        // Input was locked in I01 while VI_Kovak1 played; it is unlocked only when this
        // conversation opens.
        MAUSL.UnlockInputAndShowCursor();
    }

    public void Conv_I01_Kovac_Lv1()
    {
    }

    public void Conv_I01_Kovac_Lv1_Enable_2()
    {

    }

    public void Conv_I01_Kovac_Lv1_Enable_4()
    {

    }

    public void Conv_I01_Kovac_Lv1_Enable_6()
    {
        // SkipDialogPhrase is applied to the 6–8 span only if level 1 was chosen before; on the
        // first pass those phrases play.
        if(MAUSL.Conv_Level_GetChosenTimes("I01_Kovac", 1) > 0)
        {
            MAUSL.SkipDialogPhrase(6, 8);
        }
    }

    public void Conv_I01_Kovac_Lv1_Enable_8()
    {

    }

    public void Conv_I01_Kovac_Lv1_Ch1_1()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch1_2()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch1_4()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch1_6()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch1_8()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch1_10()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch1_12()
    {
        // Phrase 12 is skipped if option 2 or 3 of level 1 was already picked, for example when
        // option 3 is chosen first and option 1 afterwards.
        if (MAUSL.Conv_Option_GetChosenTimes("I01_Kovac", 1, 2) > 0 || MAUSL.Conv_Option_GetChosenTimes("I01_Kovac", 1, 3) > 0)
        {
            MAUSL.SkipDialogPhrase(12);
        }
    }

    public void Conv_I01_Kovac_Lv1_Ch1_14()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch2_1()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch2_2()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch2_4()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch2_6()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch2_8()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch2_10()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch2_12()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch2_14()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch2_16()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch2_18()
    {
        // Same rule for option 2: phrase 20 is skipped once option 1 or 3 has been taken.
        if (MAUSL.Conv_Option_GetChosenTimes("I01_Kovac", 1, 1) > 0 || MAUSL.Conv_Option_GetChosenTimes("I01_Kovac", 1, 3) > 0)
        {
            MAUSL.SkipDialogPhrase(20);
        }
    }

    public void Conv_I01_Kovac_Lv1_Ch2_20()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch3_1()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch3_2()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch3_4()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch3_6()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch3_8()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch3_10()
    {
    }

    public void Conv_I01_Kovac_Lv1_Ch3_12()
    {
    }

    public void Conv_I01_Kovac_Lv2()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch1_1()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch1_2()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch1_4()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch1_6()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch1_8()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch1_10()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch1_12()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch1_14()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch1_16()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch1_18()
    {
        // The last phrase of each of the four level 2 options runs this check.
        ShouldGoToLv3();
    }

    public void Conv_I01_Kovac_Lv2_Ch2_1()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch2_2()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch2_4()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch2_6()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch2_8()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch2_10()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch2_12()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch2_14()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch2_16()
    {
        ShouldGoToLv3();
    }

    public void Conv_I01_Kovac_Lv2_Ch3_1()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch3_2()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch3_4()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch3_6()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch3_8()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch3_10()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch3_12()
    {
        ShouldGoToLv3();
    }

    public void Conv_I01_Kovac_Lv2_Ch4_1()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch4_2()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch4_4()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch4_6()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch4_8()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch4_10()
    {
    }

    public void Conv_I01_Kovac_Lv2_Ch4_12()
    {
        ShouldGoToLv3();
    }

    /// <summary>
    /// Counts the level 2 options 1 to 4 that have been chosen at least once, and stops at the
    /// first one that has not been chosen, so the count reaches 4 only when all four have been
    /// picked. For example, with options 1, 2 and 4 chosen, the loop breaks at i = 3 with a count
    /// of 2 and the level stays the same. Once option 3 is also chosen, the count becomes 4 and the
    /// next level is set to 3.
    /// </summary>
    private void ShouldGoToLv3()
    {
        int chosencount = 0;
        for(int i = 1; i < 5; i++)
        {
            if(MAUSL.Conv_Option_GetChosenTimes("I01_Kovac", 2, i) > 0)
            {
                chosencount++;
            }
            else
            {
                break;
            }
        }
        if(chosencount == 4)
        {
            MAUSL.Conv_SetNextLevel(3);
        }
    }

    public void Conv_I01_Kovac_Lv3()
    {
    }

    public void Conv_I01_Kovac_Lv3_Enable_2()
    {
    }
    public void Conv_I01_Kovac_Lv3_Enable_4()
    {

    }
    public void Conv_I01_Kovac_Lv3_Enable_6()
    {
    }
    public void Conv_I01_Kovac_Lv3_Enable_8()
    {
    }

    public void Conv_I01_Kovac_Lv3_Enable_90()
    { 
        // Input is locked again, and VI_Kovak1 (left open by I01 because auto-close was off) is
        // closed before VI_Kovak2 is shown with the same viewport settings.
        MAUSL.LockInputAndHideCursor();
        MAUSL.CloseViewport("VI_Kovak1", false);
        MAUViewportVideo VI_Kovak2 = MAUWorld.Instance.ShowVideoFullScreenFromMAUSL("VI_Kovak2", string.Empty, string.Empty, string.Empty);
        if (VI_Kovak2 != null)
        {
            VI_Kovak2.m_AutoClose = false;
            VI_Kovak2.AvoidAutoclose = true;
            VI_Kovak2.AllowSkip = true;
            VI_Kovak2.CameraDepth = -1;
            // Registers this class's own handler; I01's handler was already removed when VI_Kovak1
            // ended.
            MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVideoStateChange, false);
        }
    }

    /// <summary>
    /// Acts only on VI_Kovak2 events; param[0] must be a MAUViewportVideo or the cast throws. It
    /// returns false in every path.
    /// </summary>
    private bool OnVideoStateChange(GameEvent gameEvent, params object[] param)
    {
        if (param.Length > 0)
        {
            MAUViewportVideo vp = (MAUViewportVideo)param[0];
            if (vp.VideoName == "VI_Kovak2")
            {
                if (vp.VideoState == VideoState.Playing)
                {
                    // The conversation ends as soon as VI_Kovak2 starts playing, so no dialog
                    // stays behind the video.
                    MAUSL.Conv_Exit();
                }
                else if (vp.VideoState == VideoState.End)
                {
                    // The listener is removed first so a repeated End event cannot open the scene
                    // twice. The click exit turned off in I01 is then restored before the scene
                    // string is passed on unchanged.
                    MAUMessaging.RemoveListener(GameEvent.VideoStateChange, OnVideoStateChange);
                    MAUViewportManager.Instance.CloseViewport("VI_Kovak2", true);
                    MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
                    MAUSL.OpenScene("I06_NYhotel_Sunset|0", false);
                }
            }
        }        
        return false;
    }
}
