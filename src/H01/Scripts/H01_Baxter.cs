/*
 * Holds the callbacks for the H01_Baxter conversation as public methods named by level, chapter
 * and row, most of them empty. On open, the conversation's activation count picks level 1, 2 or 3.
 * Other rows replay rows from other chapters, record incidents, or skip phrases depending on the
 * "H01_YesterdaysWife" incident. Two paths queue a cutscene to start after the current row ends: a
 * mid video that reloads this conversation when it finishes, and an outro video whose end opens
 * scene H02_HackingBaxter. OnVideoStateChange is subscribed while a video starts and exits the
 * conversation once that video is playing.
 */
using UnityEngine;
using System.Collections; 
using System.Collections.Generic;

public class H01_Baxter : MonoBehaviour {
	public void Conv_H01_Baxter()
	 {
  
	}

	void OnDestroy()
	{
		// Unsubscribing here also covers the case where the object is destroyed before a video
		// reaches a state that removes the listener.
		MAUMessaging.RemoveListener(GameEvent.VideoStateChange, OnVideoStateChange);
	}
	
	public void Conv_H01_Baxter_OnOpen()
	{
		// A count of 1 picks level 1 and 2 picks level 2. Any other count, including 0 or 3 and
		// above, falls through to level 3.
		if (MAUSL.Conv_GetActivatedTimes("H01_Baxter") == 1) { MAUSL.Conv_SetNextLevel(1); }
		else if (MAUSL.Conv_GetActivatedTimes("H01_Baxter") == 2) { MAUSL.Conv_SetNextLevel(2); }
		else { MAUSL.Conv_SetNextLevel(3); }

	}
	
	public void Conv_H01_Baxter_Lv1()
	{
		
	}
	
	public void Conv_H01_Baxter_Lv1_Enable_2()
	{
	}
	
	public void Conv_H01_Baxter_Lv1_Enable_4()
	{
	}
	
	public void Conv_H01_Baxter_Lv1_Ch1_1()
	{
	}
	
	public void Conv_H01_Baxter_Lv1_Ch1_2()
	{
	}
	
	public void Conv_H01_Baxter_Lv1_Ch1_4()
	{
	}
	
	public void Conv_H01_Baxter_Lv1_Ch1_6()
	{
	}
	
	public void Conv_H01_Baxter_Lv1_Ch1_8()
	{
		// The mid scene is queued to start after the current row ends rather than at once.
		MAUSL.ExecuteOnCurrentRowEnds(LaunchMidScene);
	}
	
	public void Conv_H01_Baxter_Lv1_Ch2_1()
	{
	}
	
	public void Conv_H01_Baxter_Lv1_Ch2_2()
	{
	}
	
	public void Conv_H01_Baxter_Lv1_Ch2_4()
	{
		// Replays rows 6 and 8 of level 1 chapter 1. Row 8's method is the one that queues the mid
		// scene.
		MAUSL.PlayRows("Conv","H01_Baxter","Lv1","Ch1",new int[2]{6,8});
	}
	
	public void Conv_H01_Baxter_Lv1_Ch3_1()
	{
	}
	
	public void Conv_H01_Baxter_Lv1_Ch3_2()
	{
	}
	
	public void Conv_H01_Baxter_Lv1_Ch3_4()
	{
		MAUSL.PlayRows("Conv","H01_Baxter","Lv1","Ch1",new int[2]{6,8});
	}
	
	void LaunchMidScene()
	 {
		// This wrapper exists because ExecuteOnCurrentRowEnds is handed a plain method, while
		// MidScene is a coroutine that has to be started through StartCoroutine.
		StartCoroutine (MidScene());
	}
	
	public void Conv_H01_Baxter_Lv2()
	{
	}
	
	public void Conv_H01_Baxter_Lv2_Ch1_1()
	{
	}
	
	public void Conv_H01_Baxter_Lv2_Ch1_2()
	{
	}
	
	public void Conv_H01_Baxter_Lv2_Ch1_4()
	{
	}
	
	public void Conv_H01_Baxter_Lv2_Ch1_6()
	{
	}
	
	public void Conv_H01_Baxter_Lv2_Ch1_8()
	{
	}
	
	public void Conv_H01_Baxter_Lv2_Ch1_10()
	{
	}
	
	public void Conv_H01_Baxter_Lv2_Ch1_12()
	{
	}
	
	public void Conv_H01_Baxter_Lv2_Ch2_1()
	{
	}
	
	public void Conv_H01_Baxter_Lv2_Ch2_2()
	{
		// Level 3 reads this "Yes" value to choose which phrases it keeps and skips.
		MAUSL.SetIncident("H01_YesterdaysWife", "Yes", false);
	}
	
	public void Conv_H01_Baxter_Lv2_Ch2_4()
	{
		MAUSL.PlayRows("Conv","H01_Baxter","Lv2","Ch1", new int[]{8,10,12});
	}
	
	public void Conv_H01_Baxter_Lv3()
	{
		
	}
	
	public void Conv_H01_Baxter_Lv3_Enable_2()
	{
		int[] phrases = null;

		// Row 26 is used when the wife incident is "Yes", and row 24 for any other state.
		int variationCh1 = ((MAUSL.GetCurrentIncidentState("H01_YesterdaysWife") == "Yes") ? 26 : 24);

		// Builds the list of phrases level 3 keeps. For example, D03_Bargain "600" with wife "No"
		// gives {2, 4, 10, 14, 20, 22, 24}. No bargain with wife "Yes" gives {2, 18, 20, 22, 26}.
		if (MAUSL.GetCurrentIncidentState("D03_Bargain") != "None")
		{
			int variationPreCh1 = ((MAUSL.GetCurrentIncidentState("H01_YesterdaysWife") == "Yes") ? 6 : 4);

			// If D03_Bargain holds anything other than "400", "600" or "900", this stays 0, and 0
			// goes into the kept list.
			int variationPreCh1Opts = 0;
			switch (MAUSL.GetCurrentIncidentState("D03_Bargain"))
			{
				case "400" : variationPreCh1Opts = 8; break;
				case "600" : variationPreCh1Opts = 10; break;
				case "900" : variationPreCh1Opts = 12; break;
			}

			phrases = new int[7]{2, variationPreCh1, variationPreCh1Opts, 14, 20, 22, variationCh1};
		}
		else
		{
			int variationCh1Opts = ((MAUSL.GetCurrentIncidentState("H01_YesterdaysWife") == "Yes") ? 18 : 16);
			phrases = new int[5]{2, variationCh1Opts, 20, 22, variationCh1};
		}
		MAUSL.KeepPhrase (phrases);

	}

	public void Conv_H01_Baxter_Lv3_Enable_4()
	{
			
	}
	
	public void Conv_H01_Baxter_Lv3_Enable_6()
	{
	}

	public void Conv_H01_Baxter_Lv3_Enable_8()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Enable_10()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Enable_12()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Enable_14()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Enable_16()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Enable_18()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Enable_20()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Enable_22()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Enable_24()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Enable_26()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_1()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_2()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_4()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_6()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_8()
	{
		
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_10()
	{
		// The option count for level 3, option 1 decides which of rows 12 and 14 is skipped. Both
		// rows queue the same envelope handover.
		if (MAUSL.Conv_Option_GetChosenTimes("H01_Baxter", 3, 1) > 0) { 
			MAUSL.SkipDialogPhrase(14);
		}
		else {
			MAUSL.SkipDialogPhrase(12);
		}
	}

	public void Conv_H01_Baxter_Lv3_Ch1_12()
	{
		MAUSL.ExecuteOnCurrentRowEnds(LaunchGivePastaGansa);
	}

	public void Conv_H01_Baxter_Lv3_Ch1_14()
	{
		MAUSL.ExecuteOnCurrentRowEnds(LaunchGivePastaGansa);
	}

	void LaunchGivePastaGansa ()
	{
		StartCoroutine (PastaGansa());
	}

	IEnumerator PastaGansa ()
	{
		// Waits for the library coroutine that plays the envelope exchange between the two named
		// animations.
		yield return StartCoroutine(MAUSL.Conv_ShowItemToCharacter("VH_PaulineTakesEnvelope", "VH_BaxterGivesEnvelope", false, true, false, 2.5f));
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_16()
	{
	
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_18()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_20()
	{
		// Rows 20 and 22 form a pair, as do rows 26 and 28. The first row of each pair is skipped
		// on "Yes" and the second on "No". If the state is neither value, both rows of each pair
		// play.
		if (MAUSL.GetCurrentIncidentState("H01_YesterdaysWife") == "Yes")
		{
			MAUSL.SkipDialogPhrase(20);
		}
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_22()
	{
		if (MAUSL.GetCurrentIncidentState("H01_YesterdaysWife") == "No")
		{
			MAUSL.SkipDialogPhrase(22);
		}
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_24()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_26()
	{
		if (MAUSL.GetCurrentIncidentState("H01_YesterdaysWife") == "Yes")
		{
			MAUSL.SkipDialogPhrase(26);
		}
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_28()
	{
		if (MAUSL.GetCurrentIncidentState("H01_YesterdaysWife") == "No")
		{
			MAUSL.SkipDialogPhrase(28);
		}
	}
	
	public void Conv_H01_Baxter_Lv3_Ch1_30()
	{
		// The next level is set to close down before the outro is queued, so the conversation ends
		// after this row.
		MAUSL.Conv_SetNextLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
		MAUSL.ExecuteOnCurrentRowEnds(LaunchFinalScene);

	}

	
	public void Conv_H01_Baxter_Lv3_Ch2_1()
	{
		
	}
	
	public void Conv_H01_Baxter_Lv3_Ch2_2()
	{
		
	}
	
	public void Conv_H01_Baxter_Lv3_Ch2_4()
	{
		MAUSL.PlayRows("Conv","H01_Baxter","Lv1","Ch1",new int[2]{4,8});		
	}
	
	public void Conv_H01_Baxter_Lv3_Ch2_6()
	{
	}
	
	
	public void Conv_H01_Baxter_Lv3_Ch2_8()
	{
		// Records the bargain as "500" for later checks.
		MAUSL.SetIncident("H01_Bargain", "500", true);
	}
	
	public void Conv_H01_Baxter_Lv3_Ch2_10()
	{
		MAUDialogManager.Instance.FlushQueue();
		// The queue is flushed before the replay. The replayed rows end at row 30, which closes
		// the conversation and queues the final scene.
		MAUSL.PlayRows("Conv", "H01_Baxter", "Lv3", "Ch1", new int[11] { 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30 });
	}
	
	public void Conv_H01_Baxter_Lv3_Ch3_1()
	{
		
	}
	
	public void Conv_H01_Baxter_Lv3_Ch3_2()
	{
		
	}
	
	public void Conv_H01_Baxter_Lv3_Ch3_4()
	{
		// From level 3, this replays rows 4, 6 and 8 of level 1 chapter 2.
		MAUSL.PlayRows("Conv","H01_Baxter","Lv1","Ch2",new int[3]{4,6,8});		
	}
	
	public void Conv_H01_Baxter_Lv3_Ch3_6()
	{
	}
	
	
	public void Conv_H01_Baxter_Lv3_Ch3_8()
	{
   	}
	
	public void Conv_H01_Baxter_Lv3_Ch3_10()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Ch3_12()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Ch3_14()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Ch3_16()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Ch3_18()
	{
	}
	
	public void Conv_H01_Baxter_Lv3_Ch3_20()
	{
		MAUDialogManager.Instance.FlushQueue();
		// Row 10 of chapter 2 in turn flushes the queue and replays chapter 1 from row 10, so this
		// path also reaches the final scene.
		MAUSL.PlayRows("Conv", "H01_Baxter", "Lv3", "Ch2", new int[2] { 8, 10 });
	}

	void LaunchFinalScene (){
		StartCoroutine (FinalScene ());
	}

	IEnumerator MidScene (){
		MAUSL.LockInputAndHideCursor();
		// This keeps the current viewport open while the intro viewport is closed and the video
		// takes over.
		MAUViewportManager.Instance.CurrentViewport.AvoidAutoclose = true;


		MAUViewportManager.Instance.CloseViewport("VH_IntroH01", true);

		MAUViewportVideo VH_MidtroH01 = MAUWorld.Instance.ShowVideoFullScreenFromMAUSL("VH_MidtroH01", string.Empty, string.Empty, string.Empty);
		// The callback, the skip setting and the listener are set only when a video object comes
		// back.
		if (VH_MidtroH01 != null)
		{
			VH_MidtroH01.CameraDepth = -1;
			VH_MidtroH01.AllowSkip = true;
			VH_MidtroH01.onVideoEnds = onVH_MidtroH01;
			MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVideoStateChange);
		}
		// The coroutine waits 0.2 seconds and then ends, and no further work follows the wait.
		yield return new WaitForSeconds(0.2f);
	}

	void onVH_MidtroH01 (){
		// The end-frame texture is handed to the veil so the video's last frame stays on screen.
		// The conversation then reloads, and OnOpen uses the new activation count to pick its
		// level.
		Texture lastFrame = Resources.Load<Texture>("Movies/VH_MidtroH01EndFrame");
		MAUWorld.Instance.Veil.SetLastFrameOfVideo(lastFrame);
		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.Conv_Load ("Conv_H01_Baxter");
	}

	IEnumerator FinalScene ()
	{
		MAUSL.LockInputAndHideCursor();
		MAUViewportManager.Instance.CurrentViewport.AvoidAutoclose = true;
		
		MAUViewportManager.Instance.CloseViewport("VH_MidtroH01", true);
		MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVideoStateChange);

		var VH_OutroH01 = MAUWorld.Instance.ShowVideoFullScreenFromMAUSL("VH_OutroH01", string.Empty, string.Empty, string.Empty);
		if (VH_OutroH01 != null)
		{
			VH_OutroH01.CameraDepth = -1;
			VH_OutroH01.AllowSkip = true;
			VH_OutroH01.onVideoEnds = onVH_OutroH01;
			MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVideoStateChange);
		}
		yield return new WaitForSeconds(0.2f);

	}

	void onVH_OutroH01 (){
		// The outro's end leads into the next scene.
		MAUSL.OpenScene("H02_HackingBaxter|0", true);
	}

	bool OnVideoStateChange(GameEvent gameEvent, params object[] param)
	{
		if (param.Length > 0)
		{
			// The event's first argument is cast to the video that changed state. Only the midtro
			// and outro names are acted on.
			var _me = (MAUViewportVideo)param[0];
			if (_me.VideoName == "VH_MidtroH01" && _me.VideoState == VideoState.Playing)
			{
				// The midtro case unsubscribes as soon as the video is playing. The outro case
				// exits the conversation on Playing but stays subscribed until End, where it
				// unsubscribes and closes the viewport.
				MAUMessaging.RemoveListener(GameEvent.VideoStateChange, OnVideoStateChange);
				MAUSL.Conv_Exit();
			}

			if (_me.VideoName == "VH_OutroH01" && _me.VideoState == VideoState.Playing)
			{
				MAUSL.Conv_Exit();
			}
			else if (_me.VideoName == "VH_OutroH01" && _me.VideoState == VideoState.End)
			{
				MAUMessaging.RemoveListener(GameEvent.VideoStateChange, OnVideoStateChange);
				MAUSL.CloseViewport(_me.VideoName, true);
			}
		}

		// Always returns false, whatever the event held.
		return false;
	}
}
