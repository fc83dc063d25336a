/*
 * Handles the M02_Taupe conversation's hooks, most of them empty, keyed by level, choice and row.
 * Opening first swaps a character mesh's material by scene and may jump to level three, and a
 * public flag can force a one-shot close-down exchange ended through OnDialogEndsCloseConv. Level
 * menus are trimmed from incident states and earlier choices, and row hooks keep, skip, replay or
 * insert rows. Two paths end the dialogue from code: CheckConversation exits once both level-one
 * options 1 and 2 were chosen, and rows 18 and 20 of Lv3 Ch8 queue OnOpenM03Routine, which fades
 * out, exits and opens M03_Well. The three Lv6 question hooks share the M02_StupidQuestionNumber
 * integer incident as a counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class M02_Taupe : MonoBehaviour
{
	/// <summary>
	/// Read and cleared by Conv_M02_Taupe, so one set flag triggers one forced close-down exchange.
	/// </summary>
	public bool M02_UseInfoClimbingInfoBottomOnOpenActivated;

	/// <summary>
	/// SetJohnMaterial uses johnMaterialFence when the loaded scene is M02_Fence and
	/// johnMaterialIntro in any other scene.
	/// </summary>
	public Material			johnMaterialIntro, johnMaterialFence;
	
	/// <summary>
	/// Gate shared by the row-90 hooks of Lv1 Ch1 and Ch2. It returns false until level-one options
	/// 1 and 2 have each been chosen at least once, so whichever of the two finishes second closes
	/// the conversation.
	/// </summary>
	private bool CheckConversation() {
		if (MAUSL.Conv_Option_GetChosenTimes("M02_Taupe", 1, 1) == 0) return false;
		if (MAUSL.Conv_Option_GetChosenTimes("M02_Taupe", 1, 2) == 0) return false;
		
		MAUViewportManager.Instance.CurrentViewport.AvoidAutoclose = true;
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
		MAUSL.Conv_Exit();
		
		return true;
	}

    /// <summary>
    /// Entry hook for the conversation. The forced exchange uses the same order as in M02_Boris:
    /// register the listener, set close-down, play rows, clear the flag.
    /// </summary>
    public void Conv_M02_Taupe () {
		if ( M02_UseInfoClimbingInfoBottomOnOpenActivated )
		{
			MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEndsCloseConv, true);
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			MAUSL.PlayRowsBut("Conv", "M02_Taupe", "Lv3", "Ch8", new int[] {1,2});
			M02_UseInfoClimbingInfoBottomOnOpenActivated = false;
		}
	}
	
    private bool OnDialogEndsCloseConv(GameEvent gameEvent, object[] param) {
        MAUSL.Conv_Exit();
        return false;
    }
	
	
	/// <summary>
	/// Finds the SkinnedMeshRenderer through fixed child indices (child 1, then its child 1) under
	/// the first character setup's viewport, so this relies on that hierarchy order.
	/// </summary>
	void SetJohnMaterial()
	{
		SkinnedMeshRenderer sMeshRenderer = MAUDialogManager.Instance.ConversationSettings.m_CharactersSetup[0].m_Viewport.
			transform.GetChild(1).GetChild(1).GetComponent<SkinnedMeshRenderer>();
		sMeshRenderer.material = MAUWorld.Instance.CurrentLoadedScene == "M02_Fence" ? johnMaterialFence : johnMaterialIntro;			
	}
	//
	// Conv_M02_Taupe_OnOpen
	//	
	public void Conv_M02_Taupe_OnOpen () 
	{
		// The material is set before any level logic, so the swap happens on every opening
		// whichever level follows.
		SetJohnMaterial();

		// Level one is bypassed once M02_IntroTaupeConv is in the Disabled state.
		if ( MAUSL.CheckIncidentState("M02_IntroTaupeConv", "Disabled") )
			MAUSL.Conv_SetNextLevel(kDialogConversationLevel.kLV_THIRD);
		
        MAUSL.UnlockInputAndShowCursor();
	}
	

    ///////////////////////////////////
    //
    // TAUPE, LEVEL 1
    //
	public void Conv_M02_Taupe_Lv1 () 
	{}
	
	// Optional intro
	// 2
	public void Conv_M02_Taupe_Lv1_Enable_4 () 
	{
		// Phrase 4 is the optional intro row. It is skipped whenever level one has been chosen
		// before, so it plays only the first time.
		if ( MAUSL.Conv_Level_GetChosenTimes("M02_Taupe", 1) > 0 )
			MAUSL.SkipDialogPhrase( new int[] {4} );
	}		
	

	// 1
	public void Conv_M02_Taupe_Lv1_Ch1_1 () {}
	// 2
	public void Conv_M02_Taupe_Lv1_Ch1_2 () {}
	// 2
	public void Conv_M02_Taupe_Lv1_Ch1_4 () {}
	// 3
	public void Conv_M02_Taupe_Lv1_Ch1_6 () 
	{
		// Runs as a coroutine on this component, so the show-item sequence spans frames while the
		// row continues; it stops if this GameObject is deactivated.
		StartCoroutine(MAUSL.Conv_ShowItemToCharacter("VM_JohnShowsMedallion", "VM_TaupeSeesMedallion", true, true, false, 2.5f));	
	}	
	// 4
	public void Conv_M02_Taupe_Lv1_Ch1_8 () {}
	// 4
	public void Conv_M02_Taupe_Lv1_Ch1_10 () {}
	
	// 5
	public void Conv_M02_Taupe_Lv1_Ch1_12 () {}
	// 5
	public void Conv_M02_Taupe_Lv1_Ch1_14 () {}
	// 5

	public void Conv_M02_Taupe_Lv1_Ch1_90 () 
	{
		// End row of choice 1; CheckConversation decides whether this closes the dialogue.
		CheckConversation();
	}
	
	
	
	
	
	
    // 5
	public void Conv_M02_Taupe_Lv1_Ch2_1 () {}
	// 6
	public void Conv_M02_Taupe_Lv1_Ch2_2 () {}
	// 6
	public void Conv_M02_Taupe_Lv1_Ch2_4 () {}
	// 7
	public void Conv_M02_Taupe_Lv1_Ch2_6 () {}
	// 8
	public void Conv_M02_Taupe_Lv1_Ch2_8 () {}
	// 9
	public void Conv_M02_Taupe_Lv1_Ch2_10 () {}


	public void Conv_M02_Taupe_Lv1_Ch2_90 () 
	{
		CheckConversation();
	}
	
	
    // 6
	public void Conv_M02_Taupe_Lv1_Ch3_1 () {}
	// 6
	public void Conv_M02_Taupe_Lv1_Ch3_2 () {}
	// 6
	public void Conv_M02_Taupe_Lv1_Ch3_4 () {}
	// 7
	public void Conv_M02_Taupe_Lv1_Ch3_6 () {}
	// 7
	public void Conv_M02_Taupe_Lv1_Ch3_8 () {}
	// 7
	public void Conv_M02_Taupe_Lv1_Ch3_10 () {}
	// 8
	public void Conv_M02_Taupe_Lv1_Ch3_12 () {}
	
	
    // 9
	public void Conv_M02_Taupe_Lv1_Ch4_1 () {}
	// 9
	public void Conv_M02_Taupe_Lv1_Ch4_2 () {}
	// 10
	public void Conv_M02_Taupe_Lv1_Ch4_4 () {}
	// 10
	public void Conv_M02_Taupe_Lv1_Ch4_6 () {}
	// 10
	public void Conv_M02_Taupe_Lv1_Ch4_8 () {}
	
	
    ///////////////////////////////////
    //
    // TAUPE, LEVEL 2, CLIMBING BOTTOM INFO
	public void Conv_M02_Taupe_Lv2 () {}
	
	public void Conv_M02_Taupe_Lv2_Enable_2 () {}
	
	///////////////////////////////////
    //
    // TAUPE, LEVEL 3
	//
	public void Conv_M02_Taupe_Lv3 () 
	{
		// remove 1s
       if (MAUSL.IsHotspotEnabled("Fence"))
		{
			// The removal strings list option ids joined by '|'. With Fence enabled one of 1–3
			// stays: neither laser point Up keeps 1, both Up keeps 3, one Up keeps 2; with Fence
			// disabled all three go. The steps below keep 6 while Lv1 option 4 and Lv3 option 6
			// are both unchosen, and keep 5 otherwise. They drop 8 while M03_Entered is False,
			// drop 7 while only M04_Entered is False, and drop both otherwise. Option 10 is
			// dropped unless M02_LookedTaupeTatoos is True.
			if (!MAUSL.CheckIncidentState("M02_FloorLaserPoint1_Status","Up") &&
				!MAUSL.CheckIncidentState("M02_FloorLaserPoint2_Status","Up")
				)
				MAUSL.Conv_RemoveOption("2|3");
			else if ( MAUSL.CheckIncidentState("M02_FloorLaserPoint1_Status","Up") && MAUSL.CheckIncidentState("M02_FloorLaserPoint2_Status","Up"))
				MAUSL.Conv_RemoveOption("1|2");
			else
				MAUSL.Conv_RemoveOption("1|3");	
		}
		else
			MAUSL.Conv_RemoveOption("1|2|3");
		


		// remove 2s
		if ( MAUSL.Conv_Option_GetChosenTimes("M02_Taupe", 1, 4) == 0 && 
			MAUSL.Conv_Option_GetChosenTimes("M02_Taupe", 3, 6) == 0)
			MAUSL.Conv_RemoveOption( "5" );
		else
			MAUSL.Conv_RemoveOption( "6" );
		
		// remove 34
		if ( MAUSL.CheckIncidentState("M03_Entered", "False") ) 
			MAUSL.Conv_RemoveOption( "8" );
		else if ( MAUSL.CheckIncidentState("M04_Entered", "False") ) 
			MAUSL.Conv_RemoveOption( "7" );
		else
			MAUSL.Conv_RemoveOption( "7|8" );
		
		//10
		if ( !MAUSL.CheckIncidentState("M02_LookedTaupeTatoos", "True") ) 
			MAUSL.Conv_RemoveOption( "10" );
	}
	
	
	/// <summary>
	/// Skips rows 4 and 6 together when level three was chosen before or the scene is not
	/// M02_Fence; the Enable_6 hook adds nothing.
	/// </summary>
	public void Conv_M02_Taupe_Lv3_Enable_4()
	{
		if (MAUSL.Conv_Level_GetChosenTimes("M02_Taupe", 3) > 0 || MAUWorld.Instance.CurrentLoadedScene != "M02_Fence")
			MAUSL.SkipDialogPhrase( new int[] {4,6} );
	}
	public void Conv_M02_Taupe_Lv3_Enable_6()
	{
	}
	
    // 11
	public void Conv_M02_Taupe_Lv3_Ch1_1 () {}	
	// 11
	public void Conv_M02_Taupe_Lv3_Ch1_2 () {}
	// 11
	public void Conv_M02_Taupe_Lv3_Ch1_4 () {}
	// 11
	public void Conv_M02_Taupe_Lv3_Ch1_6 () {}
	
	
	

    // 12
	public void Conv_M02_Taupe_Lv3_Ch2_1 () {}
	// 12
	public void Conv_M02_Taupe_Lv3_Ch2_2 () {}
	// 12
	public void Conv_M02_Taupe_Lv3_Ch2_4 () {}
	// 14
	public void Conv_M02_Taupe_Lv3_Ch2_8 () {}
	// 14
	public void Conv_M02_Taupe_Lv3_Ch2_10 () {}
	// 15
	public void Conv_M02_Taupe_Lv3_Ch2_14 () {}
	
	
    // 14
	public void Conv_M02_Taupe_Lv3_Ch3_1 () {}
	// 14
	public void Conv_M02_Taupe_Lv3_Ch3_2 () {}
	// 16
	public void Conv_M02_Taupe_Lv3_Ch3_4 () 
	{
		// Replays rows 8, 10 and 12 from the Lv3 Ch2 section instead of holding its own lines.
		MAUSL.PlayRows("M02", "(Conv)Taupe", "Lv3", "Ch2", new int[] {8,10,12});
	}
		
	
	
    // 15
	public void Conv_M02_Taupe_Lv3_Ch4_1 () {}		
	// 15
	public void Conv_M02_Taupe_Lv3_Ch4_2 () {}

	public void Conv_M02_Taupe_Lv3_Ch4_4 () 
    {
    }
	
	public void Conv_M02_Taupe_Lv3_Ch4_6 () 
    {
   }
	// 18
	public void Conv_M02_Taupe_Lv3_Ch4_10 () {}
	
	
    // 21
	public void Conv_M02_Taupe_Lv3_Ch5_1 () {}		
	// 21
	public void Conv_M02_Taupe_Lv3_Ch5_2 () {}

	public void Conv_M02_Taupe_Lv3_Ch5_4 () 
    {
    }
	// 21
	public void Conv_M02_Taupe_Lv3_Ch5_6 () {}
	
	// 20
	public void Conv_M02_Taupe_Lv3_Ch5_10 () {}
	
	// 20
	public void Conv_M02_Taupe_Lv3_Ch5_12 () {}
	// 20
	public void Conv_M02_Taupe_Lv3_Ch5_14 () {}	
	
	
	
    // 24
	public void Conv_M02_Taupe_Lv3_Ch6_2 () 
	{
		MAUSL.PlayRows("M02", "(Conv)Taupe", "Lv1", "Ch4", new int[] {} );
	}
	
	
	
    // 22
	public void Conv_M02_Taupe_Lv3_Ch7_1 () {}		
	// 22
	public void Conv_M02_Taupe_Lv3_Ch7_2 () {}
	// 23
	public void Conv_M02_Taupe_Lv3_Ch7_4 () 
	{
		// Rows 4–8 stay while level-one option 3 was never chosen; otherwise rows 10–14 stay.
		if (MAUSL.Conv_Option_GetChosenTimes("M02_Taupe", 1, 3) == 0)
			MAUSL.KeepPhrase(new int[] { 4, 6, 8});
		else
		    MAUSL.KeepPhrase(new int[] { 10, 12, 14});
	}
	public void Conv_M02_Taupe_Lv3_Ch7_6 () {}
	public void Conv_M02_Taupe_Lv3_Ch7_8 () {}
	public void Conv_M02_Taupe_Lv3_Ch7_10 () {}
	public void Conv_M02_Taupe_Lv3_Ch7_12 () {}
	public void Conv_M02_Taupe_Lv3_Ch7_14 () {}
	
	
	
	
	// 37
	public void Conv_M02_Taupe_Lv3_Ch8_1 () {}
	// 37
	public void Conv_M02_Taupe_Lv3_Ch8_2 () {}	
	// 41
	public void Conv_M02_Taupe_Lv3_Ch8_4 () 
	{
		// The kept rows decide whether the scene changes, because only rows 18 and 20 queue
		// OnOpenM03. M00_InfoClimbing NotAvailable keeps 4–12, so no scene change is queued. While
		// M02_TaupeHasBeenInM03 is False, an unchosen Lv3 option 8 keeps 4, 14 and 18, and a
		// chosen one keeps 16 and 20. Any other state keeps 18 and 20.
		if ( MAUSL.GetCurrentIncidentState("M00_InfoClimbing") == "NotAvailable" )
			MAUSL.KeepPhrase(new int[] { 4, 6, 8, 10, 12 });
		else if ( MAUSL.GetCurrentIncidentState("M02_TaupeHasBeenInM03") == "False" )
		{
			if ( MAUSL.Conv_Option_GetChosenTimes("M02_Taupe", 3, 8) == 0 )
				MAUSL.KeepPhrase(new int[] { 4, 14, 18 });
			else
				MAUSL.KeepPhrase(new int[] { 16, 20});
		}
		else
			MAUSL.KeepPhrase(new int[] { 18, 20 });
	}
	
	/// <summary>
	/// Row-end callback from Ch8 rows 18 and 20. It hands off to a coroutine because the sequence
	/// has to wait between its steps.
	/// </summary>
	void OnOpenM03()
	{
		StartCoroutine( OnOpenM03Routine() );
	}
	
	/// <summary>
	/// Order matters here. The cursor is hidden and input locked before anything else, and the 0.5
	/// s wait outlasts the 0.3 s fade before Conv_Exit runs. The incident is set only after a
	/// further 1 s, just before OpenScene.
	/// </summary>
	IEnumerator OnOpenM03Routine()
	{
		MAUSL.CursorHide();
		MAUWorld.Instance.LockInput = true;
		MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);
		yield return new WaitForSeconds(0.5f);
		MAUSL.Conv_Exit();
		yield return new WaitForSeconds(1f);
		// Sets the M02_TaupeHasBeenInM03 incident that Conv_M02_Taupe_Lv3_Ch8_4 compares with
		// "False".
		MAUSL.SetIncident("M02_TaupeHasBeenInM03", "Special", false);
        MAUSL.OpenScene("M03_Well|0", false);
	}
	// 39
	public void Conv_M02_Taupe_Lv3_Ch8_6 () {}
	// 35
	public void Conv_M02_Taupe_Lv3_Ch8_8 () {}
	// 35
	public void Conv_M02_Taupe_Lv3_Ch8_10 () {}	
	// 38
	public void Conv_M02_Taupe_Lv3_Ch8_12 () {}
	// 40
	public void Conv_M02_Taupe_Lv3_Ch8_14 () {}
	// 39
	public void Conv_M02_Taupe_Lv3_Ch8_16 () {}
	// 41
	public void Conv_M02_Taupe_Lv3_Ch8_18 () 
	{
        // Deferred to the end of this row, so its line plays fully before the fade starts; row 20
        // does the same.
        MAUSL.ExecuteOnCurrentRowEnds( OnOpenM03 );	
	}
	// 41
	public void Conv_M02_Taupe_Lv3_Ch8_20 () 
	{
        MAUSL.ExecuteOnCurrentRowEnds( OnOpenM03 );	
	}
	
	
	
	
	
	
	
	
	
    // M02 Last
	public void Conv_M02_Taupe_Lv3_Ch9_1 () {}
	// 40
	public void Conv_M02_Taupe_Lv3_Ch9_2 () {}
	
	
	
	
	
	
	
	
	
	
	
    // M02 Last
	public void Conv_M02_Taupe_Lv3_Ch10_1 () {}
	// 40
	public void Conv_M02_Taupe_Lv3_Ch10_2 () {}
	// 40
	public void Conv_M02_Taupe_Lv3_Ch10_4 () {}
	
	
	
	
	
	
	
	
	
	
    ///////////////////////////////////
    //
    // TAUPE, LEVEL 4
    //
	// 43
	public void Conv_M02_Taupe_Lv4 () {}
	
	// 44
	public void Conv_M02_Taupe_Lv4_Ch1_1 () {}
	// 43
	public void Conv_M02_Taupe_Lv4_Ch1_2 () {}
	// 44
	public void Conv_M02_Taupe_Lv4_Ch1_4 () 
	{
		// Before M03_OnOpen exists, the laser points choose the middle row, always alongside 4 and
		// 18: both Hidden keeps 6, some Down without both Up keeps 8, and some Up keeps 10. For
		// example, Point1 "Down" with Point2 "Up" passes the second test and keeps 4, 8, 18, while
		// both "Up" fails it and keeps 4, 10, 18. With M03_OnOpen but not M04_OnOpen, the
		// InfoClimbing state picks 12 or 14. With M04_OnOpen, only 4 and 16 stay.
		if ( !MAUSL.HasIncident("M03_OnOpen") )
		{
			if ( MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint1_Status") == "Hidden" && 
					MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint2_Status") == "Hidden" )
				MAUSL.KeepPhrase(new int[] { 4, 6, 18 });
			else if ( (MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint1_Status") == "Down" ||
					MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint2_Status") == "Down") &&
					(MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint1_Status") != "Up" ||
					MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint2_Status") != "Up") )
				MAUSL.KeepPhrase(new int[] { 4, 8, 18 });
			else if ( MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint1_Status") == "Up" ||
					MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint2_Status") == "Up" )
				MAUSL.KeepPhrase(new int[] { 4, 10, 18 });
		}
		else if ( MAUSL.HasIncident("M03_OnOpen") && !MAUSL.HasIncident("M04_OnOpen") )
		{
			if ( MAUSL.GetCurrentIncidentState("InfoClimbing") == "NotAvailable" )
				MAUSL.KeepPhrase(new int[] { 4, 12, 18 });
			else
				MAUSL.KeepPhrase(new int[] { 4, 14, 18 });
		}
		else if ( MAUSL.HasIncident("M04_OnOpen") )
			MAUSL.KeepPhrase(new int[] { 4, 16 });
	}
	// 44
	public void Conv_M02_Taupe_Lv4_Ch1_6 () {}
	// 44
	public void Conv_M02_Taupe_Lv4_Ch1_8 () {}
	// 44
	public void Conv_M02_Taupe_Lv4_Ch1_10 () {}
	// 46
	public void Conv_M02_Taupe_Lv4_Ch1_12 () {}
	// 44
	public void Conv_M02_Taupe_Lv4_Ch1_14 () {}
	// 47
	public void Conv_M02_Taupe_Lv4_Ch1_16 () {}
	// 47
	public void Conv_M02_Taupe_Lv4_Ch1_18 () {}
	
	
    // 48
	public void Conv_M02_Taupe_Lv4_Ch2_1 () {}
	// 48
	public void Conv_M02_Taupe_Lv4_Ch2_2 () {}	
	// 48
	public void Conv_M02_Taupe_Lv4_Ch2_4 () {}
	// 50
	public void Conv_M02_Taupe_Lv4_Ch2_6 () {}
	// 50
	public void Conv_M02_Taupe_Lv4_Ch2_10 () {}
	
	
    // 51
	public void Conv_M02_Taupe_Lv4_Ch3_1 () {}
	// 51
	public void Conv_M02_Taupe_Lv4_Ch3_2 () {}	
	// 51
	public void Conv_M02_Taupe_Lv4_Ch3_4 () 
	{
	    // Keeps rows 4 and 10 only once level-four option 3 has been chosen; otherwise this hook
	    // makes no KeepPhrase call.
	    if ( MAUSL.Conv_Option_GetChosenTimes( "M02_Taupe", 4, 3 ) > 0 )
			MAUSL.KeepPhrase(new int[] { 4, 10 });
	}
	// 47
	public void Conv_M02_Taupe_Lv4_Ch3_6 () {}  
	// 51
	public void Conv_M02_Taupe_Lv4_Ch3_10 () {} 
	// 51
	public void Conv_M02_Taupe_Lv4_Ch3_14 () {}    
	
	
	
    ///////////////////////////////////
    //
    // TAUPE, LEVEL 5, PRESS TO UNLOCK
    //
	// 52
	public void Conv_M02_Taupe_Lv5 () {}
	
	// 53
	public void Conv_M02_Taupe_Lv5_Ch1_1 () {}
	// 52
	public void Conv_M02_Taupe_Lv5_Ch1_2 () {}
	// 53
	public void Conv_M02_Taupe_Lv5_Ch1_4 () {}
	// 53
	public void Conv_M02_Taupe_Lv5_Ch1_6 () {}
	// 53
	public void Conv_M02_Taupe_Lv5_Ch1_10 () {}
	// 53
	public void Conv_M02_Taupe_Lv5_Ch1_14 () {}
	
	
    // 71
	public void Conv_M02_Taupe_Lv5_Ch2_1 () {}
	// 73
	public void Conv_M02_Taupe_Lv5_Ch2_2 () {}	
	// 71
	public void Conv_M02_Taupe_Lv5_Ch2_4 () {}
	// 72
	public void Conv_M02_Taupe_Lv5_Ch2_6 () {}   
	// 72
	public void Conv_M02_Taupe_Lv5_Ch2_8 () {}        
	
	
	
    ///////////////////////////////////
    //
    // TAUPE, LEVEL 6, PRESS TO UNLOCK
    //
	// 55
	public void Conv_M02_Taupe_Lv6 () {}
	
	// 55
	public void Conv_M02_Taupe_Lv6_Ch1_1 () {}
	// 55
	public void Conv_M02_Taupe_Lv6_Ch1_2 () {}
	// 56
	public void Conv_M02_Taupe_Lv6_Ch1_4 () 
	{
		// All three Lv6 question hooks (Ch1_4, Ch2_4, Ch3_4) share this integer incident as a
		// counter, so the order in which the questions are first asked decides which reply each
		// one gets.
		MAUIncidentInteger stupidQuestionNumberIncidentNode = MAUWorld.Instance.GetIncident("M02_StupidQuestionNumber") as MAUIncidentInteger;
	
	    // Only a chosen count of exactly 1 advances the counter; asking again skips the increment
	    // and uses row 12. The value IncrementValue returns selects row 6, 8 or 10. For example,
	    // if Ch2 is asked first and its increment returns 1, Ch2_4 inserts row 6; a later
	    // first-time Ch1 whose increment returns 2 keeps 4, 8, 14, 16.
	    if ( MAUSL.Conv_Option_GetChosenTimes("M02_Taupe", 6, 1) == 1)  
		{
		    switch ( stupidQuestionNumberIncidentNode.IncrementValue( 1 ) )
            {
    	    case 1:
				MAUSL.KeepPhrase( new int[] { 4, 6, 14, 16 } );
  	    		break;
  		    case 2:
  			    MAUSL.KeepPhrase( new int[] { 4, 8, 14, 16 } );
  		    	break;
            case 3:
				MAUSL.KeepPhrase( new int[] { 4, 10, 14, 16 } );
  	    		break;
          };
		}
		else
  			MAUSL.KeepPhrase( new int[] { 4, 12, 14, 16 } );
	}
	
    // 56
	public void Conv_M02_Taupe_Lv6_Ch1_6 () {}
	// 56
	public void Conv_M02_Taupe_Lv6_Ch1_8 () {}
	// 56
	public void Conv_M02_Taupe_Lv6_Ch1_10 () {}
    // 56
	public void Conv_M02_Taupe_Lv6_Ch1_12 () {}
	// 59
	public void Conv_M02_Taupe_Lv6_Ch1_14 () {}
	// 59
	public void Conv_M02_Taupe_Lv6_Ch1_16 () {}
	
	
    // 57
	public void Conv_M02_Taupe_Lv6_Ch2_1 () {}
	// 58
	public void Conv_M02_Taupe_Lv6_Ch2_2 () {}	
	// 57
	public void Conv_M02_Taupe_Lv6_Ch2_4 () 
	{
		MAUIncidentInteger stupidQuestionNumberIncidentNode = MAUWorld.Instance.GetIncident("M02_StupidQuestionNumber") as MAUIncidentInteger;
		
		// Same counter scheme as Ch1_4, but the reply is inserted as text from the Lv6 Ch1 rows,
		// because those rows belong to another choice and cannot simply be kept.
		if ( MAUSL.Conv_Option_GetChosenTimes("M02_Taupe", 6, 2) == 1)  
		{
		    switch ( stupidQuestionNumberIncidentNode.IncrementValue( 1 ) ) 
            {
    	    case 1:
				MAUSL.InsertRowsTextOnly( "Conv", "M02_Taupe", "Lv6", "Ch1", new int[] { 6 } );
 	    		break;
  		    case 2:
  			    MAUSL.InsertRowsTextOnly( "Conv", "M02_Taupe", "Lv6", "Ch1", new int[] { 8 } );
  		    	break;
            case 3:
				MAUSL.InsertRowsTextOnly( "Conv", "M02_Taupe", "Lv6", "Ch1", new int[] { 10 } );
  	    		break;
          };
		}
		else
  			MAUSL.InsertRowsTextOnly( "Conv", "M02_Taupe", "Lv6", "Ch1", new int[] { 12 } );
	}
	
    // 59
	public void Conv_M02_Taupe_Lv6_Ch2_6 () {}
	// 59
	public void Conv_M02_Taupe_Lv6_Ch2_10 () {}	
	// 59
	public void Conv_M02_Taupe_Lv6_Ch2_14 () {}    
	
	
	
	// 63
	public void Conv_M02_Taupe_Lv6_Ch3_1 () {}
	// 63
	public void Conv_M02_Taupe_Lv6_Ch3_2 () {}	
	// 63
	public void Conv_M02_Taupe_Lv6_Ch3_4 ()
	{
		// Identical to Ch2_4 apart from reading the chosen count of option 3.
		MAUIncidentInteger stupidQuestionNumberIncidentNode = MAUWorld.Instance.GetIncident("M02_StupidQuestionNumber") as MAUIncidentInteger;
	
		if ( MAUSL.Conv_Option_GetChosenTimes("M02_Taupe", 6, 3) == 1)  
		{
		    switch ( stupidQuestionNumberIncidentNode.IncrementValue( 1 ) ) 
            {
    	    case 1:
				MAUSL.InsertRowsTextOnly( "Conv", "M02_Taupe", "Lv6", "Ch1", new int[] { 6 } );
  	    		break;
  		    case 2:
  			    MAUSL.InsertRowsTextOnly( "Conv", "M02_Taupe", "Lv6", "Ch1", new int[] { 8 } );
  		    	break;
            case 3:
				MAUSL.InsertRowsTextOnly( "Conv", "M02_Taupe", "Lv6", "Ch1", new int[] { 10 } );
  	    		break;
          };
		}
		else
  			MAUSL.InsertRowsTextOnly( "Conv", "M02_Taupe", "Lv6", "Ch1", new int[] { 12 } );
	}	
	
    // 65
	public void Conv_M02_Taupe_Lv6_Ch3_6 () {}
    // 65
	public void Conv_M02_Taupe_Lv6_Ch3_8 () {}
    // 65
	public void Conv_M02_Taupe_Lv6_Ch3_10 () {}

    // 66
	public void Conv_M02_Taupe_Lv6_Ch4_1 () {}
	// 66
	public void Conv_M02_Taupe_Lv6_Ch4_2 () {}	
    // 66
	public void Conv_M02_Taupe_Lv6_Ch4_4 () {}
	// 66
	public void Conv_M02_Taupe_Lv6_Ch4_6 () {}	
    // 66
	public void Conv_M02_Taupe_Lv6_Ch4_8 () {}
	// 66
	public void Conv_M02_Taupe_Lv6_Ch4_10 () {}	
	
	
	
}	
