/*
 * Starts the Kovak phone call. On open it starts the music, records a progress incident, fades the
 * veil in and locks input, then plays the VI_Kovak0 video conversation before opening the
 * PhoneCall hotspot. Numbered Enable handlers pin the dialog balloon at fixed steps of the phone
 * call. At step 90 the VI_Kovak1 video replaces VI_Kovak0, and a VideoStateChange listener swaps
 * the veil camera once that video plays. When VI_Kovak1 ends, the listener loads Conv_I01_Kovac.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class I01 : MonoBehaviour
{
    MAUViewportVideo VideoI01;
    bool bIsPhoneConvOver;

    public void I01_OnOpen()
    {
        MAUSL.PlaySound(MAUSoundType.Music, "Amanda");
        MAUSL.SetProgressIncident("IP_EntersInKovakConversation");
        MAUWorld.Instance.Veil.FadeIn(3);
        MAUSL.LockInputAndHideCursor();
        StartCoroutine(ShowPhoneCall());
    }

    IEnumerator ShowPhoneCall()
    {
        // Yielding on the nested coroutine keeps input locked and the hotspot closed until the
        // VI_Kovak0 conversation coroutine finishes.
        yield return StartCoroutine(MAUSL.ShowVideoFullScreenConv_Coroutine("VI_Kovak0", true, string.Empty, string.Empty, string.Empty));
        MAUSL.UnlockInputAndShowCursor();
        // Sets a fixed point, (560, 528), as the last click before OpenHotspot runs, rather than
        // keeping the position of the last real click.
        MAUUtils.LastClickPosition = new Vector2(560, 528);
        MAUSL.OpenHotspot("PhoneCall", true);
    }

    public void I01_OnOpen_OnOpen()
    {       
    }

    public void I01_OnOpen_OnOpen_Enable_90()
    {
    }

    // PHONE CALL

    public void I01_PhoneCall()
    {
    }

    public void I01_PhoneCall_OnOpen()
    {
    }

    public void I01_PhoneCall_OnOpen_Enable_2()
    {
        // Pins the balloon peak to the top-left at step 2; step 8 repeats this.
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.TopLeft;
    }

    public void I01_PhoneCall_OnOpen_Enable_4()
    {
        // Fixes the balloon at (500, 60); steps 6 and 10 set the same position again.
        MAUDialogManager.Instance.FixedPosition = new Vector2(500, 60);
    }

    public void I01_PhoneCall_OnOpen_Enable_6()
    {
        MAUDialogManager.Instance.FixedPosition = new Vector2(500, 60);
    }

    public void I01_PhoneCall_OnOpen_Enable_8()
    {
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.TopLeft;
    }

    public void I01_PhoneCall_OnOpen_Enable_10()
    {
        MAUDialogManager.Instance.FixedPosition = new Vector2(500, 60);
    }

    MAUViewportVideo VI_Kovak1;
    public void I01_PhoneCall_OnOpen_Enable_90()
    {
        MAUWorld.Instance.SoundController.GetVoice("KOVAC").gameObject.GetComponent<AudioHighPassFilter>().enabled = false;
        MAUSL.LockInputAndHideCursor();
        // Clicking cannot leave the conversation while the videos run; I01_Kovac turns this back
        // on after VI_Kovak2 ends.
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
        MAUSL.CloseViewport("VI_Kovak0", false);
        // If the call returns null, no listener is added, so the veil swap and the conversation
        // load never happen.
        VI_Kovak1 = MAUWorld.Instance.ShowVideoFullScreenFromMAUSL("VI_Kovak1", string.Empty, string.Empty, string.Empty);
        if(VI_Kovak1 != null)
        {
            // With auto-close off, the viewport stays open after its last frame, and I01_Kovac
            // closes it before VI_Kovak2.
            VI_Kovak1.m_AutoClose = false;
            VI_Kovak1.AvoidAutoclose = true;
            VI_Kovak1.AllowSkip = true;
            VI_Kovak1.CameraDepth = -1;
            MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVideoStateChange, false);
        }
    }

    /// <summary>
    /// Acts only on VI_Kovak1 events; param[0] must be a MAUViewportVideo or the cast throws. It
    /// returns false in every path.
    /// </summary>
    bool OnVideoStateChange(GameEvent gameEvent, params object[] param)
    {
        if(param.Length > 0)
        {
            MAUViewportVideo vp = (MAUViewportVideo)param[0];
            if (vp.VideoName == "VI_Kovak1")
            {
                if(vp.VideoState == VideoState.Playing)
                {
                    // The phone viewport is closed and the veil hidden (0.3) only once VI_Kovak1
                    // is playing, so the swap happens behind the running video.
                    MAUWorld.Instance.Veil.mainCamera = VI_Kovak1.videoPlayer.GetCamera();
                    MAUSL.CloseViewport("PhoneCall_VP", true);
                    MAUWorld.Instance.HideVeil(0.3f);
                }
                else if (vp.VideoState == VideoState.End)
                {
                    MAUWorld.Instance.Veil.SetLastFrameOfVideo("VI_Kovak1");
                    // The listener is removed before the conversation loads, so a later End event
                    // cannot load it a second time.
                    MAUMessaging.RemoveListener(GameEvent.VideoStateChange, OnVideoStateChange);
                    MAUSL.Conv_Load("Conv_I01_Kovac");
                }
            }
        }

        return false;
    }
}
