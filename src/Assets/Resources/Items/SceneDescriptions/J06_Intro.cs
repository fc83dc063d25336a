/*
 * Runs the intro conversation. Each of the four level 1 choices schedules CheckSaidRowsForLv2
 * after its last row, and that check opens level 2 once the needed choices have been heard. Level
 * 2 row 16 swaps VJ_Intro0 for VJ_Intro1. OnVideoStateChange then exits the conversation while
 * that video plays. When the video ends, it removes itself, starts music, re-enables exit by click
 * and opens the next scene.
 */
using UnityEngine;

public class J06_Intro : MonoBehaviour {
    #region Conv_Intro
    public void Conv_J06_Intro() {
    }

    public void Conv_J06_Intro_OnOpen() {
        // Input was locked in J06 before the video, so it is unlocked here when the conversation
        // opens.
        MAUSL.UnlockInputAndShowCursor();
    }
    #endregion
    #region Conv_Intro_Lv1
    public void Conv_J06_Intro_Lv1() {
    }

    public void Conv_J06_Intro_Lv1_Ch1_1() {
    }

    public void Conv_J06_Intro_Lv1_Ch1_2() {
    }

    public void Conv_J06_Intro_Lv1_Ch1_4() {
    }

    public void Conv_J06_Intro_Lv1_Ch1_6() {
    }

    public void Conv_J06_Intro_Lv1_Ch1_8() {
    }
	
	public void Conv_J06_Intro_Lv1_Ch1_10() {
		MAUSL.ExecuteOnCurrentRowEnds(CheckSaidRowsForLv2);
	}
	
	
    public void Conv_J06_Intro_Lv1_Ch2_1() {
    }

    public void Conv_J06_Intro_Lv1_Ch2_2() {
    }

    public void Conv_J06_Intro_Lv1_Ch2_4() {
    }

    public void Conv_J06_Intro_Lv1_Ch2_6() {
    }

    public void Conv_J06_Intro_Lv1_Ch2_8() {
		MAUSL.ExecuteOnCurrentRowEnds(CheckSaidRowsForLv2);
	}
	
    public void Conv_J06_Intro_Lv1_Ch3_1() {
    }

    public void Conv_J06_Intro_Lv1_Ch3_2() {
    }

    public void Conv_J06_Intro_Lv1_Ch3_4() {
    }

    public void Conv_J06_Intro_Lv1_Ch3_6() {
    }

    public void Conv_J06_Intro_Lv1_Ch3_8() {
    }

    public void Conv_J06_Intro_Lv1_Ch3_10() {
    }
	
	public void Conv_J06_Intro_Lv1_Ch3_12() {
		MAUSL.ExecuteOnCurrentRowEnds(CheckSaidRowsForLv2);
	}
	
	
    public void Conv_J06_Intro_Lv1_Ch4_1() {
    }

    public void Conv_J06_Intro_Lv1_Ch4_2() {
    }

    public void Conv_J06_Intro_Lv1_Ch4_4() {
    }

    public void Conv_J06_Intro_Lv1_Ch4_6() {
    }

    public void Conv_J06_Intro_Lv1_Ch4_8() {
    }

    public void Conv_J06_Intro_Lv1_Ch4_10() {
		MAUSL.ExecuteOnCurrentRowEnds(CheckSaidRowsForLv2);
	}
	
	/// <summary>
	/// Level 2 needs choices 1 and 3 plus at least one of 2 or 4. Example: having chosen 1, 3 and 2
	/// sets level 2, but 1, 2 and 4 without 3 does not.
	/// </summary>
	private void CheckSaidRowsForLv2() {
		if (MAUSL.Conv_Option_GetChosenTimes("J06_Intro", 1, 1) > 0 && MAUSL.Conv_Option_GetChosenTimes("J06_Intro", 1, 3) > 0) {
			if (MAUSL.Conv_Option_GetChosenTimes("J06_Intro", 1, 2) > 0 || MAUSL.Conv_Option_GetChosenTimes("J06_Intro", 1, 4) > 0) {
				MAUSL.Conv_SetNextLevel(2);
			}
		}
	}
    #endregion
    #region Conv_Intro_Lv2
    public void Conv_J06_Intro_Lv2() {
    }

    public void Conv_J06_Intro_Lv2_Enable_2() {
    }

    public void Conv_J06_Intro_Lv2_Enable_4() {
    }

    public void Conv_J06_Intro_Lv2_Enable_6() {
    }

    public void Conv_J06_Intro_Lv2_Enable_8() {
    }

    public void Conv_J06_Intro_Lv2_Enable_10() {
    }

    public void Conv_J06_Intro_Lv2_Enable_12() {
    }

    public void Conv_J06_Intro_Lv2_Enable_14() {
    }

    public void Conv_J06_Intro_Lv2_Enable_16() {
        MAUSL.ExecuteOnCurrentRowEnds(CloseConvAndContinueVideoOnRowEnds);
    }

    public void CloseConvAndContinueVideoOnRowEnds() {
        MAUSL.LockInputAndHideCursor();
        // Closing the first video before requesting the second keeps one intro video up at a time;
        // input stays locked until the conversation ends.
        MAUSL.CloseViewport("VJ_Intro0", false);
        MAUViewportVideo mAUViewportVideo = MAUWorld.Instance.ShowVideoFullScreenFromMAUSL("VJ_Intro1", string.Empty, string.Empty, string.Empty);
        // The listener is registered only when a viewport came back, so a missing video leaves the
        // conversation open.
        if (mAUViewportVideo != null) {
            mAUViewportVideo.AvoidAutoclose = true;
            mAUViewportVideo.AllowSkip = true;
            mAUViewportVideo.CameraDepth = -1f;
            MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVideoStateChange, false);
        }
    }

    /// <summary>
    /// Notifications for other videos, or with no parameters, are ignored, and the handler returns
    /// false in every branch. Conv_Exit runs on each Playing notification, and the listener is
    /// removed only at End.
    /// </summary>
    private bool OnVideoStateChange(GameEvent gameEvent, object[] param) {
		
        if (param.Length > 0) {
            MAUViewportVideo mAUViewportVideo = (MAUViewportVideo)param[0];
            if (mAUViewportVideo.VideoName == "VJ_Intro1") {
                if (mAUViewportVideo.VideoState == VideoState.Playing) {
                    MAUSL.Conv_Exit();
                }
                else if (mAUViewportVideo.VideoState == VideoState.End) {
                    MAUMessaging.RemoveListener(GameEvent.VideoStateChange, OnVideoStateChange);
                    MAUSL.PlaySound(MAUSoundType.Music, "Scotland", false, 0f);
                    MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
					MAUSL.OpenScene("J04_ChurchOutside|3", false);
                }
            }
        }
        return false;
    }
    #endregion
}
