/*
 * Runs the laptop conversation scene: its public Conv_ methods hold the actions for each level,
 * choice and row of the "H02_Laptop" conversation, and nothing in this class calls them. Start
 * registers listeners so that the first pick of an option can play a typing animation and delay
 * its dialog by two seconds, as set in the mustType table. Rows open secondary viewports and close
 * them through ExecuteOnCurrentRowEnds callbacks. Flags set by earlier choices decide later skips,
 * the jump to level 8 and, once both ending flags are set, the outro video and the change of
 * scene.
 */
using UnityEngine;
using System.Collections;

public class H02_Laptop : MonoBehaviour
{
	
	/// <summary>
	/// Set in level 4 choice 3 row 2. Together with choosePilot and the
	/// "H02_AuctionChest_TruthCoin" incident state "Enable", it routes the conversation to level 8,
	/// whichever of the two is chosen first.
	/// </summary>
	private bool chooseInmortality = false;
	private bool choosePilot = false;
	private bool chooseGoWithMayhem = false;
	/// <summary>
	/// chooseSpyBaxter (level 8 choice 3) and chooseGoWithMayhem (level 10 choice 2) must both be
	/// true before CheckEnd starts the final scene.
	/// </summary>
	private bool chooseSpyBaxter = false;
	/// <summary>
	/// Set each time the code routes to level 8. Until then, Conv_H02_Laptop_Lv2 removes option
	/// "5".
	/// </summary>
	private bool hasBeenInLv8 = false;
	/// <summary>
	/// Set by level 3 choices 2 and 3. Each choice's rows 8 and 10 read the other flag to decide
	/// whether to skip a phrase and show the second character's viewport.
	/// </summary>
	private bool chooseTelf2 = false;
	private bool chooseTelf3 = false;
	
	/// <summary>
	/// Holds the conversation viewport that ShowChest saves before the chest opens, so it can be
	/// made current again after the chest closes and in FinalScene.
	/// </summary>
	public MAUIViewport vpPauline;

	/// <summary>
	/// Indexed [level-1][option-1]. True means choosing that option plays Pauline's typing
	/// animation and delays the dialog. Each option's row handler sets its entry to false, so
	/// typing only happens the first time. Levels 7–10 start as all false through new bool[6]. No
	/// handler here clears level 1's entry, so level 1 option 1 types every time it is chosen. A
	/// level above 10 or an option above 6 throws an index exception in OnChooseConversationOption.
	/// </summary>
	private bool[][] mustType = { new bool[]{true, false, false, false, false, false}
								, new bool[]{true, true, true, true, false, false}
								, new bool[]{true, true, true, true, true, true}
								, new bool[]{true, true, true, true, true, true}
								, new bool[]{true, true, true, true, true, true}
								, new bool[]{true, true, true, true, true, true}
								, new bool[6]
								, new bool[6]
								, new bool[6]
								, new bool[6]
								};
								
	public void Conv_H02_Laptop()
	{
		
	}
	
	public void Start()
	{
		// Tells the global viewport manager not to open secondary character viewports during
		// conversations. OnDestroy turns this back off, so the flag does not outlive this object.
		MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = true;
		// Both listeners stay active for the object's lifetime and are removed in OnDestroy. Start
		// and OnDestroy must stay paired.
		MAUMessaging.AddListener(GameEvent.ShowConversationOptions, OnShowConversationOptions);
		MAUMessaging.AddListener(GameEvent.ChooseConversationOptionBeforePlayDialog, OnChooseConversationOption);
	}
	
	public void OnDestroy()
	{
		MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = false;
		MAUMessaging.RemoveListener(GameEvent.ShowConversationOptions, OnShowConversationOptions);
		MAUMessaging.RemoveListener(GameEvent.ChooseConversationOptionBeforePlayDialog, OnChooseConversationOption);
	}
	
	/// <summary>
	/// Puts Pauline back to Idle each time the options list is shown, so a Type or Read trigger
	/// from the previous row does not carry over into the choice screen.
	/// </summary>
	private bool OnShowConversationOptions(GameEvent gameEvent, object[] param)
	{
		MAUSL.SetAnimTrigger("Pauline", "Idle");
		return false;
	}
	
	private bool OnChooseConversationOption(GameEvent gameEvent, object[] param)
	{
		// Expects param to hold the level and the chosen option as 1-based ints. Any other length
		// falls through and returns false. Example: level 4, option 2 reads mustType[3][1].
		if(param.Length == 2)
		{
			int level = (int)param[0];
			int chosen = (int)param[1];
			if(mustType[level-1][chosen - 1])
			{
				MAUSL.SetAnimTrigger("Pauline", "Type");
				// Invoke looks the method up by its name string, so renaming PlayDialog would
				// quietly stop the delayed dialog. Returning true only on this path marks the case
				// where this class starts the dialog itself after 2 seconds of typing.
				Invoke("PlayDialog", 2.0f);
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Runs 2 seconds after a typing choice: it switches Pauline to reading and then starts the
	/// dialog that OnChooseConversationOption held back.
	/// </summary>
	private void PlayDialog()
	{
		MAUSL.SetAnimTrigger("Pauline", "Read");
		MAUSL.PlayDialog();
	}
	
	public void Conv_H02_Laptop_OnOpen()
	{
		
		// Hands control back to the player when the conversation opens.
		MAUSL.UnlockInputAndShowCursor();
	}
	
	public void Conv_H02_Laptop_OnOpen_Enable_4()
	{
		MAUSL.OpenSecondaryViewportInConversation("Painting_VP", true);
	}
	
	/// <summary>
	/// Replaces the painting viewport with Baxter's and sends a keyframe that blends his ANGRY
	/// layer to 0.8 over 2 seconds along a linear 0→1 curve. Enable_8 sends the same keyframe with
	/// weight 0 to blend it back out.
	/// </summary>
	public void Conv_H02_Laptop_OnOpen_Enable_6()
	{
		MAUSL.SetAnimTrigger("Pauline", "Think");
		MAUSL.CloseViewport("Painting_VP", false);
		MAUSL.OpenSecondaryViewportInConversation("Baxter_VP", false);
		
		MAUKeyFrame kf = new MAUKeyFrame();
		kf.character = "BAXTER";
		kf.transitionTime = 2.0f;
		kf.curve = new AnimationCurve(new Keyframe(0.0f, 0.0f),new Keyframe(1.0f, 1.0f));
		kf.expressionList = new MAUKeyFrame.LayerWeight[1];
		kf.expressionList[0] = new MAUKeyFrame.LayerWeight();
		kf.expressionList[0].layerName = "ANGRY";
		kf.expressionList[0].weight = 0.8f;
		MAUMessaging.Send(GameEvent.NewExpression, kf);
	}
	
	public void Conv_H02_Laptop_OnOpen_Enable_8()
	{
		MAUSL.CloseViewport("Baxter_VP", false);
		MAUSL.OpenSecondaryViewportInConversation("Book_VP", false);
		
		MAUKeyFrame kf = new MAUKeyFrame();
		kf.character = "BAXTER";
		kf.transitionTime = 2.0f;
		kf.curve = new AnimationCurve(new Keyframe(0.0f, 0.0f),new Keyframe(1.0f, 1.0f));
		kf.expressionList = new MAUKeyFrame.LayerWeight[1];
		kf.expressionList[0] = new MAUKeyFrame.LayerWeight();
		kf.expressionList[0].layerName = "ANGRY";
		kf.expressionList[0].weight = 0.0f;
		MAUMessaging.Send(GameEvent.NewExpression, kf);
	}
	
	public void Conv_H02_Laptop_OnOpen_Enable_10()
	{
		// Hides all secondary conversation viewports and then closes the book viewport, so nothing
		// from rows 4–8 stays on screen.
		MAUViewportManager.Instance.HideSecondaryConversationViewports();
		MAUSL.CloseViewport("Book_VP", true);
	}
	
	public void Conv_H02_Laptop_OnOpen_Enable_12()
	{
		// The first activation ends the conversation after this row and runs EndH02FirstPart. Any
		// later activation just returns Pauline to Idle.
		if(MAUSL.Conv_GetActivatedTimes("H02_Laptop") == 1)
		{
			MAUSL.ExecuteOnCurrentRowEnds(EndH02FirstPart);
			MAUSL.Conv_SetNextLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
		}
		else
		{
			MAUSL.SetAnimTrigger("Pauline", "Idle");
		}
	}
	
	/// <summary>
	/// Scheduled by row 12 on the first activation. Input stays locked from here until the scene
	/// change.
	/// </summary>
	private void EndH02FirstPart()
	{
		MAUSL.SetAnimTrigger("Pauline", "Type");
		MAUSL.LockInputAndHideCursor();
		StartCoroutine(EndH02FirstPart_Coroutine());
	}
	
	private IEnumerator EndH02FirstPart_Coroutine()
	{
		// Covers the screen for the 4-second typing beat. OnConversationViewportsClosed removes
		// the cover.
		MAUWorld.Instance.UIController.fullFade.SetActive(true);
		yield return new WaitForSeconds(4.0f);
		MAUSL.SetAnimTrigger("Pauline", "Idle");
		
		// Fades out the one-shot sound pool over 0.5 seconds before the conversation exits.
		MAUWorld.Instance.SoundController.PlayOnce.FadeOutPool(0.5f);
		
		MAUSL.Conv_Exit();
		MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnConversationViewportsClosed, true);
	
		MAUWorld.Instance.Veil.FadeOut(0.3f, 0.0f);
	}
	
	/// <summary>
	/// Runs after the conversation viewports close following Conv_Exit. It clears the full-screen
	/// fade and loads "M02_Intro|2".
	/// </summary>
	private bool OnConversationViewportsClosed(GameEvent gameEvent, object[] param)
	{
		MAUWorld.Instance.UIController.fullFade.SetActive(false);
		MAUSL.OpenScene("M02_Intro|2", true);
		return false;
	}
	public void Conv_H02_Laptop_Lv1()
	{
		
	}
	
// CHOICE 1
	public void Conv_H02_Laptop_Lv1_Ch1_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv1_Ch1_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv1_Ch1_4()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv1_Ch1_6()
	{
		
	}
	
//----------------	
	
// CHOICE 2
	public void Conv_H02_Laptop_Lv1_Ch2_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv1_Ch2_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv1_Ch2_4()
	{
		// Plays a video over a dummy secondary viewport. Row 8 closes that viewport, and row 10
		// reopens it for a second video.
		MAUIViewport vp = MAUSL.OpenSecondaryViewportInConversation("VideoDummy_VP", true);
		MAUSL.OverlapVideoInViewport("VH_BaxterCardActivates", vp, false, null);
	}
	
	public void Conv_H02_Laptop_Lv1_Ch2_6()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv1_Ch2_8()
	{
		MAUSL.CloseViewport("VideoDummy_VP", true);
	}
	
	public void Conv_H02_Laptop_Lv1_Ch2_10()
	{
		MAUIViewport vp = MAUSL.OpenSecondaryViewportInConversation("VideoDummy_VP", true);
		MAUSL.OverlapVideoInViewport("VH_BaxterCardReader", vp, false, null);
		
		MAUSL.SetAnimTrigger("Pauline", "Type");
	}
	
	public void Conv_H02_Laptop_Lv1_Ch2_12()
	{
		MAUSL.SetAnimTrigger("Pauline", "Read");
	}
	
	public void Conv_H02_Laptop_Lv1_Ch2_14()
	{
		MAUSL.CloseViewport("VideoDummy_VP", true);
	}

//----------------
////////////////////////////////////////
	public void Conv_H02_Laptop_Lv2()
	{
		// Option "5" is only offered after level 8 has been reached by either route, such as Lv4
		// Ch3_2, Lv5 Ch2_6 or AfterCloseChest.
		if(!hasBeenInLv8)
		{
			MAUSL.Conv_RemoveOption("5");
		}
	}	
	
	public void Conv_H02_Laptop_Lv2_Ch1_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv2_Ch1_2()
	{
		
	}
	
	/// <summary>
	/// Clears this option's typing entry. The chosen-times count includes the current pick, so a
	/// value above 1 means a repeat visit, and on a repeat row 4 is skipped. Example: second pick,
	/// count 2, skips phrase 4.
	/// </summary>
	public void Conv_H02_Laptop_Lv2_Ch1_4()
	{
		mustType[1][0] = false;
		if(MAUSL.Conv_Option_GetChosenTimes("H02_Laptop", 2, 1) > 1)
		{
			MAUSL.SkipDialogPhrase(new int[]{4});	
		}
		
	}
//----------------	
	
// CHOICE 2
	public void Conv_H02_Laptop_Lv2_Ch2_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv2_Ch2_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv2_Ch2_4()
	{
		mustType[1][1] = false;
		if(MAUSL.Conv_Option_GetChosenTimes("H02_Laptop", 2, 2) > 1)
		{
			// A repeat pick of choice 2 skips rows 4 and 6 together.
			MAUSL.SkipDialogPhrase(new int[]{4, 6});	
		}
	}
	
	public void Conv_H02_Laptop_Lv2_Ch2_6()
	{
		
	}
//----------------	
	
	
// CHOICE 3
	public void Conv_H02_Laptop_Lv2_Ch3_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv2_Ch3_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv2_Ch3_4()
	{
		mustType[1][2] = false;
		if(MAUSL.Conv_Option_GetChosenTimes("H02_Laptop", 2, 3) > 1)
		{
			MAUSL.SkipDialogPhrase(new int[]{4});	
		}
	}
//----------------
	
// CHOICE 4
	public void Conv_H02_Laptop_Lv2_Ch4_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv2_Ch4_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv2_Ch4_4()
	{
		mustType[1][3] = false;
		if(MAUSL.Conv_Option_GetChosenTimes("H02_Laptop", 2, 4) > 1)
		{
			MAUSL.SkipDialogPhrase(new int[]{4});
		}
	}
//----------------	

// CHOICE 5
	public void Conv_H02_Laptop_Lv2_Ch5_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv2_Ch5_2()
	{
		
	}
	
//----------------	

////////////////////////////////////////

	public void Conv_H02_Laptop_Lv3()
	{
		// Enables going back from this level, with the 2 passed through as given. Levels 4 to 7
		// make the same call.
		MAUSL.Conv_SetEnableGoBack(true, 2);
	}
	
// CHOICE 1
	public void Conv_H02_Laptop_Lv3_Ch1_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv3_Ch1_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv3_Ch1_4()
	{
		mustType[2][0] = false;
		MAUSL.SetAnimTrigger("Pauline", "Type");
	}
	
	public void Conv_H02_Laptop_Lv3_Ch1_6()
	{
		MAUSL.SetAnimTrigger("Pauline", "Read");
	}	
	
//----------------	
	
// CHOICE 2
	public void Conv_H02_Laptop_Lv3_Ch2_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv3_Ch2_2()
	{
		// Records this choice so that choice 3's rows 8 and 10 show Baxter after Amanda.
		chooseTelf2 = true;
		MAUSL.OpenSecondaryViewportInConversation("Baxter_VP", true);
	}
	
	public void Conv_H02_Laptop_Lv3_Ch2_4()
	{
		mustType[2][1] = false;
	}
	
	public void Conv_H02_Laptop_Lv3_Ch2_6()
	{
	}
	
	public void Conv_H02_Laptop_Lv3_Ch2_8()
	{
		// When choice 3 was already taken, phrase 8 is skipped and Baxter stays open for row 10 to
		// swap to Amanda. Otherwise Baxter closes after row 8.
		if(chooseTelf3)
		{
			MAUSL.SkipDialogPhrase(new int[]{8});
		}
		else
		{
			MAUSL.ExecuteOnCurrentRowEnds(CloseViewportBaxter);
		}
	}
	
	public void Conv_H02_Laptop_Lv3_Ch2_10()
	{
		// Only when choice 3 was taken: Baxter's viewport is replaced by Amanda's, and hers closes
		// at the end of the row. Without choice 3, phrase 10 is skipped.
		if(chooseTelf3)
		{
			MAUSL.CloseViewport("Baxter_VP", false);
			MAUSL.OpenSecondaryViewportInConversation("Amanda_VP", false);
			MAUSL.ExecuteOnCurrentRowEnds(CloseViewportAmanda);
		}
		else
		{
			MAUSL.SkipDialogPhrase(new int[]{10});	
		}
	}
	
	private void CloseViewportAmanda()
	{
		MAUSL.CloseViewport("Amanda_VP", true);
	}
		
//----------------
////////////////////////////////////////
// CHOICE 3

	public void Conv_H02_Laptop_Lv3_Ch3_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv3_Ch3_2()
	{
		// Records this choice so that choice 2's rows 8 and 10 show Amanda after Baxter.
		chooseTelf3 = true;
		MAUSL.OpenSecondaryViewportInConversation("Amanda_VP", true);
	
	}
	
	public void Conv_H02_Laptop_Lv3_Ch3_4()
	{
		mustType[2][2] = false;
	}
	
	public void Conv_H02_Laptop_Lv3_Ch3_6()
	{
		MAUSL.SetAnimTrigger("Pauline", "Think");
	}

	
	public void Conv_H02_Laptop_Lv3_Ch3_8()
	{
		if(chooseTelf2)
		{
			MAUSL.SkipDialogPhrase(new int[]{8});
		}
		else
		{
			MAUSL.ExecuteOnCurrentRowEnds(CloseViewportAmanda);
		}
	}
	
	public void Conv_H02_Laptop_Lv3_Ch3_10()
	{
		// Mirror of choice 2 row 10. It swaps Amanda for Baxter with the same 0.8 ANGRY keyframe
		// as Enable_6, then closes Baxter after the row.
		if(chooseTelf2)
		{
			MAUSL.CloseViewport("Amanda_VP", false);
			MAUSL.OpenSecondaryViewportInConversation("Baxter_VP", false);
			
			MAUKeyFrame kf = new MAUKeyFrame();
			kf.character = "BAXTER";
			kf.transitionTime = 2.0f;
			kf.curve = new AnimationCurve(new Keyframe(0.0f, 0.0f),new Keyframe(1.0f, 1.0f));
			kf.expressionList = new MAUKeyFrame.LayerWeight[1];
			kf.expressionList[0] = new MAUKeyFrame.LayerWeight();
			kf.expressionList[0].layerName = "ANGRY";
			kf.expressionList[0].weight = 0.8f;
			MAUMessaging.Send(GameEvent.NewExpression, kf);
			
			MAUSL.ExecuteOnCurrentRowEnds(CloseViewportBaxter);
		}
		else
		{
			MAUSL.SkipDialogPhrase(new int[]{10});
		}
	}
	
	private void CloseViewportBaxter()
	{
		MAUSL.CloseViewport("Baxter_VP", true);
	}
//----------------
////////////////////////////////////////
// CHOICE 4

	public void Conv_H02_Laptop_Lv3_Ch4_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv3_Ch4_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv3_Ch4_4()
	{
		mustType[2][3] = false;
		// Opens Trabex for rows 4–6. Row 6 closes it through CloseTrabex, which level 6 choice 3
		// also uses.
		MAUSL.OpenSecondaryViewportInConversation("Trabex_VP", true);
	}
	
	public void Conv_H02_Laptop_Lv3_Ch4_6()
	{
		MAUSL.ExecuteOnCurrentRowEnds(CloseTrabex);
	}

//----------------
////////////////////////////////////////

	public void Conv_H02_Laptop_Lv4()
	{
		MAUSL.Conv_SetEnableGoBack(true, 2);
		
		// Option "1" is removed once it has been chosen at least once, so it can be picked only
		// one time.
		if(MAUSL.Conv_Option_GetChosenTimes("H02_Laptop", 4, 1) > 0)
		{
			MAUSL.Conv_RemoveOption("1");
		}
	}
	
// CHOICE 1
	public void Conv_H02_Laptop_Lv4_Ch1_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv4_Ch1_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv4_Ch1_4()
	{
	}
	
	public void Conv_H02_Laptop_Lv4_Ch1_6()
	{
		MAUSL.SetAnimTrigger("Pauline", "Think");
	}
	
	public void Conv_H02_Laptop_Lv4_Ch1_8()
	{
	}	
	
//----------------
	
	
//----------------
////////////////////////////////////////
// CHOICE 2
	public void Conv_H02_Laptop_Lv4_Ch2_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv4_Ch2_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv4_Ch2_4()
	{
		mustType[3][1] = false;
		MAUIViewport vp = MAUSL.OpenSecondaryViewportInConversation("Samurai_VP", true);
	}
	
	public void Conv_H02_Laptop_Lv4_Ch2_6()
	{
		MAUSL.ExecuteOnCurrentRowEnds(CloseSamurai);
	}
	
	private void CloseSamurai()
	{
		MAUSL.CloseViewport("Samurai_VP", true);
	}
//----------------
////////////////////////////////////////
// CHOICE 3
	public void Conv_H02_Laptop_Lv4_Ch3_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv4_Ch3_2()
	{
		// This flag is set before the check, so if choosePilot was set earlier in level 5, this
		// pick routes to level 8. If this comes first, Lv5 Ch2_6 does the routing instead.
		chooseInmortality = true;
		if(choosePilot && MAUSL.GetCurrentIncidentState("H02_AuctionChest_TruthCoin") == "Enable")
		{
			MAUSL.Conv_SetNextLevel(8);
			hasBeenInLv8 = true;
		}
	}
	
	public void Conv_H02_Laptop_Lv4_Ch3_4()
	{
		mustType[3][2] = false;
		if(MAUSL.Conv_Option_GetChosenTimes("H02_Laptop", 4, 3) > 1)
		{
			MAUSL.SkipDialogPhrase(new int[]{4});	
		}
	}
	
	public void Conv_H02_Laptop_Lv4_Ch3_6()
	{
		MAUIViewport vp = MAUSL.OpenSecondaryViewportInConversation("VideoDummy_VP", true);
		MAUSL.OverlapVideoInViewport("VH_TransmutationMix", vp, false, null);
		
		MAUSL.SetAnimTrigger("Pauline", "Find");
	}
	
	public void Conv_H02_Laptop_Lv4_Ch3_8()
	{
		MAUSL.ExecuteOnCurrentRowEnds(CloseVideoDummy);
	}
	
	private void CloseVideoDummy()
	{
		MAUSL.CloseViewport("VideoDummy_VP", true);
	}
	
//----------------
////////////////////////////////////////
// CHOICE 4

	public void Conv_H02_Laptop_Lv4_Ch4_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv4_Ch4_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv4_Ch4_4()
	{
		mustType[3][3] = false;
		// Shows the magazine viewport and hides the conversation. OnDialogEnds restores the
		// conversation and moves on when the dialog ends.
		MAUSL.OpenSecondaryViewportInConversation("SmokersMonthly_VP", true);
		MAUDialogManager.Instance.IsShowingConversation = false;
		MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEnds, true);
	}
	
	public void Conv_H02_Laptop_Lv4_Ch4_6()
	{
	}
	
	/// <summary>
	/// Reverses Ch4_4: it closes the magazine viewport, shows the conversation again and advances
	/// to the next level.
	/// </summary>
	private bool OnDialogEnds(GameEvent gameEvent, object[] param)
	{
		MAUSL.CloseViewport("SmokersMonthly_VP", true);
		MAUDialogManager.Instance.IsShowingConversation = true;
		MAUDialogManager.Instance.GoToNextConversationLevel();
		return false;
	}
	
//----------------
////////////////////////////////////////
// CHOICE 5

	public void Conv_H02_Laptop_Lv4_Ch5_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv4_Ch5_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv4_Ch5_4()
	{
		mustType[3][4] = false;
		MAUSL.OpenSecondaryViewportInConversation("Shop_VP", true);
	}
	
	public void Conv_H02_Laptop_Lv4_Ch5_6()
	{
		MAUSL.SetAnimTrigger("Pauline", "Think");
		MAUSL.ExecuteOnCurrentRowEnds(CloseShop);
	}
	
	private void CloseShop()
	{
		MAUSL.CloseViewport("Shop_VP", true);
	}
	
//----------------
////////////////////////////////////////
// CHOICE 6

	public void Conv_H02_Laptop_Lv4_Ch6_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv4_Ch6_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv4_Ch6_4()
	{
		mustType[3][5] = false;
		// On a repeat pick, rows 4 and 6 are skipped and no viewport opens, so there is nothing
		// for row 6's close to handle. The first pick opens Coleriadge.
		if(MAUSL.Conv_Option_GetChosenTimes("H02_Laptop", 4, 6) > 1)
		{
			MAUSL.SkipDialogPhrase(new int[]{4, 6});
		}
		else
		{
			MAUSL.OpenSecondaryViewportInConversation("Coleriadge_VP", true);
		}
	}
	
	public void Conv_H02_Laptop_Lv4_Ch6_6()
	{
		MAUSL.ExecuteOnCurrentRowEnds(CloseColeriadge);
	}	
	
	private void CloseColeriadge()
	{
		MAUSL.CloseViewport("Coleriadge_VP", true);
	}
//----------------
////////////////////////////////////////

	public void Conv_H02_Laptop_Lv5()
	{
		MAUSL.Conv_SetEnableGoBack(true, 2);
	}	
	
// CHOICE 1
	public void Conv_H02_Laptop_Lv5_Ch1_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv5_Ch1_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv5_Ch1_4()
	{
		mustType[4][0] = false;
	}

	
//----------------	
	
// CHOICE 2
	public void Conv_H02_Laptop_Lv5_Ch2_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv5_Ch2_2()
	{
		choosePilot = true;
	}
	
	public void Conv_H02_Laptop_Lv5_Ch2_4()
	{
		mustType[4][1] = false;
	}
	
	public void Conv_H02_Laptop_Lv5_Ch2_6()
	{
		// The London viewport is opened and scheduled to close at the end of this row.
		MAUSL.OpenSecondaryViewportInConversation("London_VP", true);
		MAUSL.ExecuteOnCurrentRowEnds(CloseLondon);
		
		// Second route to level 8: immortality chosen earlier in level 4 plus the incident state
		// "Enable". Pauline also plays Find here.
		if(chooseInmortality && MAUSL.GetCurrentIncidentState("H02_AuctionChest_TruthCoin") == "Enable")
		{
			MAUSL.SetAnimTrigger("Pauline", "Find");
			
			MAUSL.Conv_SetNextLevel(8);
			hasBeenInLv8 = true;
		}
	}
	
	private void CloseLondon()
	{
		MAUSL.CloseViewport("London_VP", true);
	}
//----------------
	
	
// CHOICE 3
	public void Conv_H02_Laptop_Lv5_Ch3_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv5_Ch3_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv5_Ch3_4()
	{
		mustType[4][2] = false;
	}
	
	public void Conv_H02_Laptop_Lv5_Ch3_6()
	{
	}	
//----------------
	
// CHOICE 4
	public void Conv_H02_Laptop_Lv5_Ch4_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv5_Ch4_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv5_Ch4_4()
	{
		mustType[4][3] = false;
	}
//----------------	
	
////////////////////////////////////////

	public void Conv_H02_Laptop_Lv6()
	{
		MAUSL.Conv_SetEnableGoBack(true, 2);
	}	
	
// CHOICE 1
	public void Conv_H02_Laptop_Lv6_Ch1_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv6_Ch1_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv6_Ch1_4()
	{
		mustType[5][0] = false;
		MAUSL.OpenSecondaryViewportInConversation("BaxterYoung_VP", true);
	}
	
	public void Conv_H02_Laptop_Lv6_Ch1_6()
	{
		MAUSL.SetAnimTrigger("Pauline", "Think");
	}	
	
	public void Conv_H02_Laptop_Lv6_Ch1_8()
	{
		MAUSL.ExecuteOnCurrentRowEnds(CloseBaxterYoung);
	}

	
	private void CloseBaxterYoung()
	{
		MAUSL.CloseViewport("BaxterYoung_VP", true);
	}
//----------------	
	
// CHOICE 2
	public void Conv_H02_Laptop_Lv6_Ch2_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv6_Ch2_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv6_Ch2_4()
	{
		mustType[5][1] = false;
	}
	
	public void Conv_H02_Laptop_Lv6_Ch2_6()
	{
	}	
//----------------
	
// CHOICE 3
	public void Conv_H02_Laptop_Lv6_Ch3_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv6_Ch3_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv6_Ch3_4()
	{
		mustType[5][2] = false;
		MAUSL.OpenSecondaryViewportInConversation("Trabex_VP", true);
	}	
	
	public void Conv_H02_Laptop_Lv6_Ch3_6()
	{
		MAUSL.ExecuteOnCurrentRowEnds(CloseTrabex);
	}
	private void CloseTrabex()
	{
		MAUSL.CloseViewport("Trabex_VP", true);
	}
	
//----------------
	
// CHOICE 4
	public void Conv_H02_Laptop_Lv6_Ch4_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv6_Ch4_2()
	{
		// Amanda opens at row 2 and stays up until row 8 schedules her close.
		MAUSL.OpenSecondaryViewportInConversation("Amanda_VP", true);
	}
	
	public void Conv_H02_Laptop_Lv6_Ch4_4()
	{
		mustType[5][3] = false;
	}	
	
	public void Conv_H02_Laptop_Lv6_Ch4_6()
	{
	}

	public void Conv_H02_Laptop_Lv6_Ch4_8()
	{
		MAUSL.ExecuteOnCurrentRowEnds(CloseViewportAmanda);
	}		
//----------------
	
// CHOICE 5
	public void Conv_H02_Laptop_Lv6_Ch5_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv6_Ch5_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv6_Ch5_4()
	{
		mustType[5][4] = false;
		MAUSL.OpenSecondaryViewportInConversation("Gines_VP", true);
	}
	
	public void Conv_H02_Laptop_Lv6_Ch5_6()
	{
		MAUSL.ExecuteOnCurrentRowEnds(CloseGines);
	}
	
	private void CloseGines()
	{
		MAUSL.CloseViewport("Gines_VP", true);
	}
//----------------	
////////////////////////////////////////

	public void Conv_H02_Laptop_Lv7()
	{
		MAUSL.Conv_SetEnableGoBack(true, 2);
	}	
	
// CHOICE 1
	public void Conv_H02_Laptop_Lv7_Ch1_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv7_Ch1_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv7_Ch1_4()
	{
		mustType[6][0] = false;
		MAUIViewport vp = MAUSL.OpenSecondaryViewportInConversation("VideoDummy_VP", true);
		MAUSL.OverlapVideoInViewport("VH_Rome", vp, false, null);
		
		// The Rome video viewport closes at the end of this same row.
		MAUSL.ExecuteOnCurrentRowEnds(CloseRome);
	}
	
	private void CloseRome()
	{
		MAUSL.CloseViewport("VideoDummy_VP", true);
	}
//----------------	
	
// CHOICE 2
	public void Conv_H02_Laptop_Lv7_Ch2_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv7_Ch2_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv7_Ch2_4()
	{
		mustType[6][1] = false;
		MAUSL.OpenSecondaryViewportInConversation("Abstract_VP", true);
	}
	
	public void Conv_H02_Laptop_Lv7_Ch2_6()
	{
		MAUSL.ExecuteOnCurrentRowEnds(CloseAbstract);
	}
	
	private void CloseAbstract()
	{
		MAUSL.CloseViewport("Abstract_VP", true);
	}
	
//----------------
	
// CHOICE 3
	public void Conv_H02_Laptop_Lv7_Ch3_1()
	{
		// Unlike the other options, the typing entry is cleared at row 1, and row 2 then hands off
		// to the chest sequence.
		mustType[6][2] = false;
	}
	
	public void Conv_H02_Laptop_Lv7_Ch3_2()
	{
		// After row 2 ends, the chest hotspot opens through LaunchShowChest and the conversation
		// waits until the chest viewport is closed.
		MAUSL.ExecuteOnCurrentRowEnds(LaunchShowChest);
	}

//----------------
	
// CHOICE 4
	public void Conv_H02_Laptop_Lv7_Ch4_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv7_Ch4_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv7_Ch4_4()
	{
		mustType[6][3] = false;
		MAUSL.OpenSecondaryViewportInConversation("Ring_VP", true);
		
		
		MAUSL.ExecuteOnCurrentRowEnds(CloseRing);
	}
	public void Conv_H02_Laptop_Lv7_Ch4_6()
	{
	}
	
	private void CloseRing()
	{
		MAUSL.CloseViewport("Ring_VP", true);
	}	
//----------------	

	public void Conv_H02_Laptop_Lv8()
	{
		// Option "4" goes away once level 10 option 2 has been chosen, and option "3" once level 8
		// option 3 has been chosen.
		if(MAUSL.Conv_Option_GetChosenTimes("H02_Laptop", 10, 2) > 0)
		{
			MAUSL.Conv_RemoveOption("4");
		}
		
		if(MAUSL.Conv_Option_GetChosenTimes("H02_Laptop", 8, 3) > 0)
		{
			MAUSL.Conv_RemoveOption("3");
		}
	}	
	
	public void Conv_H02_Laptop_Lv8_Enable_2()
	{
		// The first visit to level 8 (level count 0) plays Think. Later visits skip intro phrases
		// 2 and 4.
		if(MAUSL.Conv_Level_GetChosenTimes("H02_Laptop", 8) == 0)
		{
			MAUSL.SetAnimTrigger("Pauline", "Think");
		}
		else
		{
			MAUSL.SkipDialogPhrase(new int[]{2, 4});
		}
	}
	
	public void Conv_H02_Laptop_Lv8_Enable_4()
	{
	}
	
	public void Conv_H02_Laptop_Lv8_Ch1_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv8_Ch1_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv8_Ch2_1()
	{
	}
	
	public void Conv_H02_Laptop_Lv8_Ch2_2()
	{
	}	
	
	public void Conv_H02_Laptop_Lv8_Ch2_4()
	{
	}
	
	public void Conv_H02_Laptop_Lv8_Ch2_6()
	{
	}
	
	public void Conv_H02_Laptop_Lv8_Ch2_8()
	{
	}
	
	public void Conv_H02_Laptop_Lv8_Ch3_1()
	{
	}
	
	public void Conv_H02_Laptop_Lv8_Ch3_2()
	{
	}
	
	public void Conv_H02_Laptop_Lv8_Ch3_4()
	{
		MAUSL.SetAnimTrigger("Pauline", "Think");
	}	
	
	public void Conv_H02_Laptop_Lv8_Ch3_6()
	{
		MAUSL.OpenSecondaryViewportInConversation("NiouFace_VP", true);
	}	
	
	public void Conv_H02_Laptop_Lv8_Ch3_8()
	{
		// Sets one of the two ending flags. CheckEnd runs after NiouFace closes, at the end of
		// this row.
		chooseSpyBaxter = true;
		MAUSL.ExecuteOnCurrentRowEnds(CloseNiouFace);
	}
	
	private void CloseNiouFace()
	{
		MAUSL.CloseViewport("NiouFace_VP", true);
		CheckEnd();
	}

	public void Conv_H02_Laptop_Lv8_Ch4_1()
	{
	}
	
	public void Conv_H02_Laptop_Lv8_Ch4_2()
	{
	}
	
	public void Conv_H02_Laptop_Lv8_Ch4_4()
	{
	}
////////////////////////////////////////

//BLOCK I
	public void Conv_H02_Laptop_Lv9()
	{
	}	
	
// CHOICE 1
	public void Conv_H02_Laptop_Lv9_Ch1_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv9_Ch1_2()
	{
		MAUSL.SetAnimTrigger("Pauline", "Think");
	}
	
	public void Conv_H02_Laptop_Lv9_Ch1_4()
	{
		// Rows 4 and 6 depend on the "H01_Bargain" incident state: row 4 plays only for "400" and
		// row 6 only for "500", so at most one of them is heard.
		if(MAUSL.GetCurrentIncidentState("H01_Bargain") != "400")
		{
			MAUSL.SkipDialogPhrase(new int[]{4});
		}
	}
	
	public void Conv_H02_Laptop_Lv9_Ch1_6()
	{
		if(MAUSL.GetCurrentIncidentState("H01_Bargain") != "500")
		{
			MAUSL.SkipDialogPhrase(new int[]{6});
		}
	}
	
	public void Conv_H02_Laptop_Lv9_Ch1_8()
	{
	}

	public void Conv_H02_Laptop_Lv9_Ch1_10()
	{
	}
	
	public void Conv_H02_Laptop_Lv9_Ch1_12()
	{
	}
	
	
//----------------	
	
// CHOICE 2
	public void Conv_H02_Laptop_Lv9_Ch2_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv9_Ch2_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv9_Ch2_4()
	{
		MAUSL.SetAnimTrigger("Pauline", "Think");
	}
	
	public void Conv_H02_Laptop_Lv9_Ch2_6()
	{
	}
	
	public void Conv_H02_Laptop_Lv9_Ch2_8()
	{
	}
//----------------
////////////////////////////////////////

//BLOCK J
	public void Conv_H02_Laptop_Lv10()
	{
	}	
	
// CHOICE 1
	public void Conv_H02_Laptop_Lv10_Ch1_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv10_Ch1_2()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv10_Ch1_4()
	{
		MAUSL.SetAnimTrigger("Pauline", "Think");
	}
	
	public void Conv_H02_Laptop_Lv10_Ch1_6()
	{
	}	
	
	public void Conv_H02_Laptop_Lv10_Ch1_8()
	{
	}
//----------------
	
// CHOICE 2
	public void Conv_H02_Laptop_Lv10_Ch2_1()
	{
		
	}
	
	public void Conv_H02_Laptop_Lv10_Ch2_2()
	{
		// If level 10 option 1 was never chosen, its rows 4, 6 and 8 are inserted as text only, so
		// this path still carries that information.
		if(MAUSL.Conv_Option_GetChosenTimes("H02_Laptop", 10, 1) == 0)
		{
			MAUSL.InsertRowsTextOnly("Conv", "H02_Laptop", "Lv10", "Ch1", new int[]{4, 6, 8});
		}
	}
	
	public void Conv_H02_Laptop_Lv10_Ch2_4()
	{
		MAUSL.SetAnimTrigger("Pauline", "Think");
	}
	
	public void Conv_H02_Laptop_Lv10_Ch2_6()
	{
	}
	
	public void Conv_H02_Laptop_Lv10_Ch2_8()
	{
		// Sets the other ending flag and checks for the end after this row finishes, so the final
		// scene starts whichever ending flag is set last.
		chooseGoWithMayhem = true;
		MAUSL.ExecuteOnCurrentRowEnds(CheckEnd);
	}
//----------------
	

	
	
////////////////////////////////////////
/////////////////////// UTILS
////////////////////////////
	
	public void LaunchShowChest()
	{
		// Called from Lv7 Ch3_2 at the end of a row. The chest opening runs as a coroutine so it
		// can wait a frame.
		StartCoroutine(ShowChest());
	}
	
	/// <summary>
	/// Public. It reverses ShowChest's setup by hand, routes to level 8 when both immortality and
	/// pilot were chosen, without checking the incident state, and then advances the conversation.
	/// </summary>
	public void AfterCloseChest()
	{
		MAUViewportManager.Instance.CurrentViewport = vpPauline;
		MAUSL.CloseViewport("TruthCoinSet_VP", true);
		MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;
		MAUDialogManager.Instance.IsShowingConversation = true;
		MAUWorld.Instance.UIController.ConversationController.enabled = true;
		
		if(chooseInmortality && choosePilot)
		{
			MAUSL.Conv_SetNextLevel(8);
			hasBeenInLv8 = true;
		}
		
		MAUDialogManager.Instance.GoToNextConversationLevel();
	}
	
	private IEnumerator ShowChest()
	{
		// Saves the current conversation viewport and clears it so the chest hotspot can take
		// over. OnChestVPClosedByUser and FinalScene restore it.
		vpPauline = MAUViewportManager.Instance.CurrentViewport;
		MAUViewportManager.Instance.CurrentViewport = null;
		
		MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnChestVPClosedByUser);
		
		MAUDialogManager.Instance.IsShowingConversation = false;
		
		// Waits one frame before opening the hotspot, after the conversation has been hidden.
		yield return null;
		MAUSL.OpenHotspot("AuctionChest", true);
		MAUWorld.Instance.UIController.ConversationController.enabled = false;
	}
	
	/// <summary>
	/// Ignores close events from any viewport other than "AuctionChest_VP" and stays registered
	/// until that one closes. It then removes itself, restores the saved viewport and the
	/// conversation UI, and advances to the next level.
	/// </summary>
	public bool OnChestVPClosedByUser(GameEvent gameEvent, object[] param)
	{
		// The as-cast leaves vp null when param[0] is not a MAUViewport3D, and then nothing
		// happens.
		MAUViewport3D vp = param[0] as MAUViewport3D;
		if(vp != null && vp.Name == "AuctionChest_VP")
		{
			MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnChestVPClosedByUser);
			MAUViewportManager.Instance.CurrentViewport = vpPauline;
			MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;
			MAUDialogManager.Instance.IsShowingConversation = true;
			MAUWorld.Instance.UIController.ConversationController.enabled = true;
			MAUDialogManager.Instance.GoToNextConversationLevel();
		}
		
		return false;
	}
	
	
	
	private void CheckEnd()
	{
		// Both ending flags must be set. It is called from Lv10 Ch2_8 and CloseNiouFace, so the
		// order of the two choices does not matter.
		if(chooseGoWithMayhem && chooseSpyBaxter)
		{
			StartCoroutine(FinalScene());
		}
	}
	
	private IEnumerator FinalScene()
	{
		// Records that this block is finished, locks input, restores the conversation viewport and
		// marks the conversation to close down.
		MAUAchievementsManager.IncrementIncident("BLOCK_H_FINISHED", 1);
		MAUSL.LockInputAndHideCursor();
		MAUViewportManager.Instance.CurrentViewport = vpPauline;
		MAUSL.Conv_SetNextLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
		
		yield return new WaitForSeconds(1.0f);
		
		// Registered before the video starts so that OnVideoStateChange can exit the conversation
		// once the outro is actually playing.
		MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVideoStateChange);
		// Waits for the full-screen outro to finish, then closes its viewport, waits 1.5 seconds
		// and loads "K01_Houseboat|2".
		yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VH_OutroH02", true, string.Empty, string.Empty, string.Empty));
		MAUSL.CloseViewport("VH_OutroH02", true);
		
		yield return new WaitForSeconds(1.5f);
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
		MAUSL.OpenScene("K01_Houseboat|2", true);
	}
	
	private bool OnVideoStateChange(GameEvent gameEvent, object[] param)
	{
		// Reacts only when "VH_OutroH02" reports Playing, so the conversation exits and the veil
		// fades out behind the running video. It then removes itself so this happens once. The
		// direct cast throws if param[0] is not a MAUViewportVideo.
		if(param.Length > 0)
		{
			MAUViewportVideo vp = (MAUViewportVideo)param[0];
			if(vp.VideoName == "VH_OutroH02"
				&& vp.VideoState == VideoState.Playing)
			{
				MAUMessaging.RemoveListener(GameEvent.VideoStateChange, OnVideoStateChange);
				
				MAUSL.Conv_Exit();
				MAUWorld.Instance.Veil.FadeOut(0.1f, 0);
			}
		}
		
		return false;
	}
}
