/*
 * Row and option callbacks for one branching conversation, in a Unity component. Method names
 * follow the same conversation, level, choice and row addresses ("Conv", "K02_Mayhem", "Lv1",
 * "Ch2") that the calls pass to MAUSL. Level methods remove menu options based on how often other
 * options were chosen and on named incident states. Row methods choose which later rows play
 * (skip, keep, insert), start item-handover coroutines and set progress incidents. Three public
 * flags act as entry modes: OnOpen reads them to jump straight to a choice, that choice's row 2
 * sets the next level to closedown, and its row 90 clears the flag and exits.
 */
using UnityEngine;
using System.Collections;

public class K02_Mayhem: MonoBehaviour 
{
	/// <summary>
	/// Entry mode for choice Ch2. OnOpen checks it first, so it wins over the other two flags if
	/// several are set. Ch2_2 reads it to set closedown instead of level 3, and Ch2_90 sets it back
	/// to false when it exits.
	/// </summary>
	public bool enterToGivePainting = false;
	/// <summary>
	/// Entry mode for choice Ch6. OnOpen checks it only when enterToGivePainting is false. Ch6_2
	/// and Ch6_90 read it the same way Ch2 reads the painting flag.
	/// </summary>
	public bool enterToGiveInfoTeeth3Teeth = false;
	/// <summary>
	/// Entry mode for choice Ch7. OnOpen checks it last, so it is honoured only when both other
	/// flags are false. Ch7_2 and Ch7_90 read and reset it.
	/// </summary>
	public bool enterToGiveTablet = false;

	public void Conv_K02_Mayhem () {}

	/// <summary>
	/// Input is unlocked on every opening, flagged or not. Only the first true flag in the chain is
	/// used. Each branch flushes the dialog queue before calling PlayRowsBut, so whatever was
	/// queued is dropped and the chosen choice's rows start at once. The array {1} is the row list
	/// passed with that choice's address.
	/// </summary>
	public void Conv_K02_Mayhem_OnOpen ()
	{
		MAUSL.UnlockInputAndShowCursor (); // make sure input and cursor was on
		if (enterToGivePainting == true) {
			// clear queue
			MAUDialogManager.Instance.FlushQueue ();
			// automatically select the right option
			MAUSL.PlayRowsBut ("Conv", "K02_Mayhem", "Lv1", "Ch2", new int[1]{1});
		} else if (enterToGiveInfoTeeth3Teeth == true) {
			// clear queue
			MAUDialogManager.Instance.FlushQueue ();
			// automatically select the right option
			MAUSL.PlayRowsBut ("Conv", "K02_Mayhem", "Lv1", "Ch6", new int[1]{1});
		} else if (enterToGiveTablet == true) {
			// clear queue
			MAUDialogManager.Instance.FlushQueue ();
			// automatically select the right option
			MAUSL.PlayRowsBut ("Conv", "K02_Mayhem", "Lv1", "Ch7", new int[1]{1});
		}

	}

	/// <summary>
	/// Options 4 to 9 are each conditional, and each removal lowers nOptsActive from 9. Options 7
	/// and 8 exclude each other: 7 needs Tablet not Lost and 8 needs Tablet Lost. So at least one
	/// of them is always removed and the count never exceeds 8. The final block then removes
	/// options 3 and 10 together, or just one of them.
	/// </summary>
	public void Conv_K02_Mayhem_Lv1 ()
	{
		int nOptsActive = 9;
		
		// 4 if KP_GetInfoPlane == 1
		if (MAUSL.Conv_Option_GetChosenTimes ("K02_Mayhem", 4, 1) > 1) {
			//	NOT K00_3Teeth == LOST || K03_EnteredAfterGive3Teeth == FALSE
			if(!MAUSL.CheckIncidentState ("K00_3Teeth", "Lost") || MAUSL.CheckIncidentState ("K03_EnteredAfterGive3Teeth", "False"))
			{
				// Option 4 is removed only when the (4, 1) count is above 1 and one of the two
				// teeth conditions holds. A count of 0 or 1 always keeps it. Ch2_2 sets
				// K03_EnteredAfterGive3Teeth, which feeds this test.
				MAUSL.Conv_RemoveOption ("4");
				nOptsActive--;
			}
		}
		

		// 5 if KP_GetInfoGold || KP_GetInfoPlane
		if (MAUSL.Conv_Option_GetChosenTimes ("K02_Mayhem", 4, 1) == 0) // K02_Mayhem 4 1 == 0
		{
			// The same (4, 1) count as option 4. At 0, option 5 goes while option 4 stays; at 1 or
			// more, option 5 stays.
			MAUSL.Conv_RemoveOption("5");
			nOptsActive--;
		}

		// 6 if K00_InfoTeeth == AVAILABLE || K00_3Teeth == TAKEN
		if (!(MAUSL.CheckIncidentState ("K00_InfoTeeth", "Available") || MAUSL.CheckIncidentState ("K00_3Teeth", "Taken")))
		{
			// NOT (K00_InfoTeeth == AVAILABLE || K00_3Teeth == TAKEN)
			MAUSL.Conv_RemoveOption("6");
			// Option 6 stays only if K00_InfoTeeth is Available or K00_3Teeth is Taken. Otherwise
			// it is removed.
			nOptsActive--;
		}

		
		// 7 if K02_Mayhem <4 option 3> && NOT K00_Tablet == LOST
		if ( !(MAUSL.Conv_Option_GetChosenTimes ("K02_Mayhem", 3, 4) > 0 && !MAUSL.CheckIncidentState ("K00_Tablet", "Lost")))
		{
			// Option 7 stays only when the (3, 4) count is positive and the tablet is not Lost.
			// Lv3 removes its own option 4 under the same count.
			MAUSL.Conv_RemoveOption("7");
			nOptsActive--;
		}

		
		// 8 if K00_Tablet == LOST
		if (MAUSL.CheckIncidentState ("K00_Tablet", "Lost") == false)
		{
			// Option 8 stays only while K00_Tablet is Lost, the exact opposite of option 7's
			// tablet test.
			MAUSL.Conv_RemoveOption("8");
			nOptsActive--;
		}
		
		

		// 9: KP_GetInfoPlane == 2 || KP_WhoStolePainting != 1 || KP_AskAboutCollar > 0
		// option 1 of Ch4 will be displayed after option 1 of Ch1, else option 9
		if (MAUSL.Conv_Option_GetChosenTimes ("K02_Mayhem", 1, 9) > 0			//KP_AskAboutCollar > 0
		    || MAUSL.Conv_Option_GetChosenTimes ("K02_Mayhem", 1, 4) == 0		//!= 1
		    || MAUSL.GetActivatedTimes ("Mayhem_Collar") == 0 )					//!= 1
		{
			// Option 9 is kept only when all three hold: the (1, 4) count is positive,
			// Mayhem_Collar has been activated, and the (1, 9) count is still 0.
			MAUSL.Conv_RemoveOption("9");
			nOptsActive--;
		}

		// Worked example. If only option 8 is removed, the count is 8, so options 3 and 10 are
		// both removed. If options 8, 5 and 9 are removed, the count is 6, so the else branch
		// keeps exactly one of 3 and 10.
		if (nOptsActive > 6) // were other optins not available
		{
			MAUSL.Conv_RemoveOption("3");
			MAUSL.Conv_RemoveOption("10");
		}
		else
		{
			// 3 if Conv Choice 10 ain't chosen
			if (MAUSL.Conv_Option_GetChosenTimes ("K02_Mayhem", 1, 10) == 0)
			{
				// Until option 10 has been chosen at least once, option 10 is offered and option 3
				// is hidden.
				MAUSL.Conv_RemoveOption("3");
			}
			else
			{
				// Once option 10 has been chosen, option 3 replaces it.
				MAUSL.Conv_RemoveOption("10");
			}
		}
	}

	/// <summary>
	/// While level 1's chosen count is 0, rows 2 to 8 play. After that they are skipped, so later
	/// visits to the level go without them.
	/// </summary>
	public void Conv_K02_Mayhem_Lv1_Enable_2 ()
	{
		// SKIP 2,4,6,8 IF Conv_Level 1 >= 1
		if(MAUSL.Conv_Level_GetChosenTimes( "K02_Mayhem", 1 ) > 0)
		{
			MAUSL.SkipDialogPhrase (new int[4]{2,4,6,8});
		}
	}
	public void Conv_K02_Mayhem_Lv1_Enable_4 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Enable_6 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Enable_8 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Ch1_1 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch1_2 ()
	{
		// Four outcomes depend on the (1, 1) and (1, 2) counts. At (1, 1) == 1, one of rows 12 and
		// 14 is skipped and all other rows play. At any other (1, 1) count, only one of those two
		// rows is kept.
		if(MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 1,1 ) == 1)
		{
			if (MAUSL.Conv_Option_GetChosenTimes ("K02_Mayhem", 1, 2) == 0)
			{
				// Row 12 is skipped while the (1, 2) count is 0, leaving row 14 to play.
				MAUSL.SkipDialogPhrase (new int[1]{12});
			}
			else
			{
				MAUSL.SkipDialogPhrase (new int[1]{14});
			}
			
		}
		else
		{
			if (MAUSL.Conv_Option_GetChosenTimes ("K02_Mayhem", 1, 2) == 0)
			{
				// On other (1, 1) counts, a (1, 2) count of 0 keeps row 14 alone, matching the row
				// 12 skip above.
				MAUSL.KeepPhrase (new int[1]{14});
			}
			else
			{
				MAUSL.KeepPhrase (new int[1]{12});
			}
		}

	}

	public void Conv_K02_Mayhem_Lv1_Ch1_4 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch1_6 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch1_8 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch1_10 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch1_12 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch1_14 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch1_16 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch2_1 ()
	{
	}

	/// <summary>
	/// The next level is set before rows are filtered. In painting mode, the conversation closes
	/// after this choice; otherwise level 3 follows.
	/// </summary>
	public void Conv_K02_Mayhem_Lv1_Ch2_2 ()
	{
		if(enterToGivePainting == true)
		{
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
		}
		else
		{
			MAUDialogManager.Instance.SetNextConversationLevel(3);
		}

		if(MAUSL.CheckIncidentState("K00_3Teeth" , "Lost") == true)
		{
			// This incident is recorded whenever the teeth are already Lost when this row runs.
			// Lv1 then reads it when deciding whether to drop option 4.
			MAUSL.SetIncident("K03_EnteredAfterGive3Teeth" , "True" , false);
		}

		//	K00_Painting == TAKEN
		if (MAUSL.CheckIncidentState ("K00_Painting", "Taken")) {
			//	skip rows: 18-20
			MAUSL.SkipDialogPhrase (new int[2]{18,20});
		} else {
			//	NOT K00_Tablet == LOST
			if(MAUSL.CheckIncidentState("K00_Tablet" , "Lost") == false)
			{
				//	keep rows: 2, 90
				MAUSL.KeepPhrase (new int[2]{2,90});
			} else {
				//	keep rows: 2, 18-20, 90
				MAUSL.KeepPhrase (new int[4]{2,18,20,90});
			}

		}
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch2_4 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch2_5 ()
	{
		// The balloon is hidden before the handover starts. The coroutine is started without being
		// waited on, and it sets K00_Painting to Lost.
		MAUSL.BallonDialogHide ();

		StartCoroutine( MAUSL.Conv_GiveItemToCharacter( "K00_Painting" , "Lost", "VK_MayhemTakesPainting", "VK_PaulineGivesPainting", false, false, 2.5f ));
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch2_6 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch2_8 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch2_10 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch2_12 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch2_14 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch2_16 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch2_18 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch2_20 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch2_90 ()
	{
		if(enterToGivePainting == true)
		{
			// The flag is cleared before Conv_Exit. The next OnOpen then shows the normal menu
			// instead of jumping straight back to Ch2.
			enterToGivePainting = false;
			MAUSL.Conv_Exit();
		}
	}

	public void Conv_K02_Mayhem_Lv1_Ch3_1 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Ch3_2 ()
	{
		//	KEEP ROW 2 IF CHOSEN ITIMES OPTION 3 > 1
		if(MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 1,3 ) > 1)
		{
			MAUSL.KeepPhrase (new int[1]{2});
		}
	}
	public void Conv_K02_Mayhem_Lv1_Ch3_4 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Ch3_6 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Ch3_8 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Ch3_10 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch4_1 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch4_2 ()
	{
		//	SKIP 24,26 IF CHOSEN ITIMES OPTION 4 == 1
		if(MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 1,4 ) == 1)
		{
			MAUSL.SkipDialogPhrase (new int[2]{24,26});
		}
		else
		{
			MAUSL.KeepPhrase (new int[3]{2,24,26});
		}
	}

	public void Conv_K02_Mayhem_Lv1_Ch4_4 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch4_6 ()
	{
		//	SKIP 6,8 IF CHOSEN ITIMES OPTION 5 == 0
		if(MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 1,5 ) == 0)
		{
			MAUSL.SkipDialogPhrase (new int[2]{6,8});
		}
	}

	public void Conv_K02_Mayhem_Lv1_Ch4_8 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch4_10 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch4_12 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch4_14 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch4_16 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch4_18 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch4_20 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch4_22 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch4_23 ()
	{
		// The conversation stays paused with input locked until an InventoryClosed message reaches
		// OnInfoGoldTaken. The listener is registered before K00_InfoGold becomes Available.
		MAUDialogManager.Instance.Paused = true;			// pause conversation
		// hide dialog
		MAUSL.BallonDialogHide();
		// Lock input during interval & cursor
		MAUSL.LockInputAndHideCursor();
		
		MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(OnInfoGoldTaken), true);
		MAUSL.SetIncident("K00_InfoGold" , "Available" , false);
	}

	//Then event ends
	private bool OnInfoGoldTaken(GameEvent gameEvent, params object[] param)
	{
		MAUDialogManager.Instance.Paused = false;		// resume conversation
		MAUSL.UnlockInputAndShowCursor();
		
		MAUSL.SetProgressIncident( "KP_GetInfoGold" );
		
		return false;
	}
	public void Conv_K02_Mayhem_Lv1_Ch4_24 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Ch4_26 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch5_1 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch5_2 ()
	{
		//	TAKE 12 OR TAKE 20-22 OR BOTH DON'T SKIP
		//	F01_LovestoryFirstQuestion == BOOK || F01_LovestoryPaulineMood == ANGRY
		if( MAUSL.HasIncident("F01_LovestoryFirstQuestion") && MAUSL.CheckIncidentState( "F01_LovestoryFirstQuestion", "Book" ) )
		{
			if( MAUSL.HasIncident("F01_LovestoryPaulineMood") && MAUSL.CheckIncidentState( "F01_LovestoryPaulineMood", "Angry" ) )
			{
				MAUSL.KeepPhrase(new int[10]{2,4,6,8,10,12,14,20,22,26});
			}
			else
			{
				MAUSL.KeepPhrase(new int[10]{2,4,6,8,10,12,14,20,24,26});
			}
		}
		//	TAKE 16-18 OR TAKE 22-24 OR BOTH
		else
		{
			if( MAUSL.HasIncident("F01_LovestoryPaulineMood") && MAUSL.CheckIncidentState( "F01_LovestoryPaulineMood", "Angry" ) )
			{
				MAUSL.KeepPhrase(new int[9]{2,4,6,8,16,18,20,22,26});
			}
			else
			{
				MAUSL.KeepPhrase(new int[9]{2,4,6,8,16,18,20,24,26});
			}
		}
	}

	public void Conv_K02_Mayhem_Lv1_Ch5_4 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch5_6 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch5_8 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch5_10 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch5_12 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch5_14 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch5_16 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch5_18 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch5_20 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Ch5_22 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch5_24 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Ch5_26 ()
	{
	}

	
	public void Conv_K02_Mayhem_Lv1_Ch6_1 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch6_2 ()
	{
		// Next level is closedown in teeth mode, otherwise level 1.
		if(enterToGiveInfoTeeth3Teeth == true)
		{
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
		}
		else
		{
			MAUDialogManager.Instance.SetNextConversationLevel(1);
		}
		//	K00_InfoTeeth == AVAILABLE
		if(MAUSL.CheckIncidentState("K00_InfoTeeth" , "Available") == true)
		{
			if(MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 1,4 ) == 0)
			{
				//	keep rows: 2,4,6,90
				MAUSL.KeepPhrase (new int[4]{2,4,6,90});
			}
			else
			{
				//	keep rows: 2,4,8,90
				MAUSL.KeepPhrase (new int[4]{2,4,8,90});
			}
		} else {
			//	NOT K00_Tablet == LOST
			if(MAUSL.CheckIncidentState("K00_Tablet" , "Lost") == false)
			{
				//	K03_PlaneSolved == NO
				if(MAUSL.CheckIncidentState("K03_PlaneSolved" , "No") == true)
				{
					//	keep rows: 2,10,12,14,16,20,22,90
					MAUSL.KeepPhrase (new int[8]{2,10,12,14,16,20,22,90});
				}
				else
				{
					//	keep rows: 2,10,12,14,16,24,90
					MAUSL.KeepPhrase (new int[7]{2,10,12,14,16,24,90});
				}
			} else {
				//	K03_PlaneSolved == NO
				if(MAUSL.CheckIncidentState("K03_PlaneSolved" , "No") == true)
				{
					//	keep rows: 2,10,12,14,16,18,20,22,90
					MAUSL.KeepPhrase (new int[9]{2,10,12,14,16,18,20,22,90});
				}
				else
				{
					//	keep rows: 2,10,12,14,16,18,24,90
					MAUSL.KeepPhrase (new int[8]{2,10,12,14,16,18,24,90});
				}
			}
		}
	}

	public void Conv_K02_Mayhem_Lv1_Ch6_4 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch6_6 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch6_8 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch6_10 ()
	{
		// The handover is deferred until the current row finishes. The callback only starts the
		// coroutine, because ExecuteOnCurrentRowEnds takes a plain method.
		MAUSL.ExecuteOnCurrentRowEnds( Interchange3Teeth);
	}
	
	private void Interchange3Teeth()
	{
		//	interchange INV_3TEETH && KO_Mayhem
		StartCoroutine(Interchange3TeethCoroutine() );
	}
	
	/// <summary>
	/// Waits for the teeth handover (K00_3Teeth set to Lost) to complete. Only then does it mark
	/// K00_InfoGold NotAvailable.
	/// </summary>
	private IEnumerator Interchange3TeethCoroutine()
	{
		yield return StartCoroutine( MAUSL.Conv_GiveItemToCharacter( "K00_3Teeth" , "Lost", "VK_MayhemTakesTeeth", "VK_PaulineGivesTeeth", false, false, 2.5f) );
		
		MAUSL.SetIncident("K00_InfoGold" , "NotAvailable" , false);
	}
	public void Conv_K02_Mayhem_Lv1_Ch6_12 ()
	{
		//	activate talking progress
		MAUSL.SetProgressIncident( "KP_Give3TheetMayhem" );
	}
	public void Conv_K02_Mayhem_Lv1_Ch6_14 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Ch6_16 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Ch6_18 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch6_20 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch6_22 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch6_24 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch6_90 ()
	{
		// 	enterToGiveInfoTeeth3Teeth == true
		if(enterToGiveInfoTeeth3Teeth == true){
			enterToGiveInfoTeeth3Teeth = false;
			MAUSL.Conv_Exit();		// return to level
		}
		//	end of level K00 (level.isEndOfLevel() == true )
		else if(GetComponent<K00>().IsEndOfLevel() == true)
		{
			MAUSL.LockInputAndHideCursor();		// lock input
			MAUSL.Conv_Exit();
		}
	}

	public void Conv_K02_Mayhem_Lv1_Ch7_1 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch7_2 ()
	{
		//	SET NEXT LEVEL -2 IF enterGiveTablet == TRUE ELSE SET NEXT LEVEL 1
		if(enterToGiveTablet == true)
		{
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
		}
		else
		{
			MAUDialogManager.Instance.SetNextConversationLevel(1);
		}
		//	TABLET TAKEN EMPTY
		if(MAUSL.CheckIncidentState("K00_Tablet" , "TakenEmpty") == true){
			//	keep rows: 2,4,6,90
			MAUSL.KeepPhrase (new int[4]{2,4,6,90});
		}
		else if(MAUSL.CheckIncidentState("K00_Tablet" , "TakenFull") == true)
		{
			//	clear flush queue
			MAUDialogManager.Instance.FlushQueue();
			//	insert rows: Ch7 8,10 ; beforeParentRow 6
			MAUSL.InsertRows("Conv", "K02_Mayhem", "Lv1", "Ch7", new int[2]{8,10} );
			//	insert rows: Ch6 14,16 ; beforeParentRow 12
			MAUSL.InsertRows("Conv", "K02_Mayhem", "Lv1", "Ch6", new int[2]{14,16} );
			//	K00_3Teeth == LOST
			if(MAUSL.CheckIncidentState("K00_3Teeth" , "Lost" ) == true)
			{
				//	insert rows k2_Mayhem: Ch7 12 ; beforeParentRow 10
				MAUSL.InsertRows("Conv", "K02_Mayhem", "Lv1", "Ch7", new int[1]{12} );
			}
			//	insert rows k2_Mayhem: Ch7 90
			MAUSL.InsertRows("Conv", "K02_Mayhem", "Lv1", "Ch7", new int[1]{90} );
		}
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch7_4 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch7_6 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch7_8 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch7_10 ()
	{
		// Same deferral as Ch6_10: the tablet handover starts only after the current row ends.
		MAUSL.ExecuteOnCurrentRowEnds( InterchangeTablet);
	}
	
	private void InterchangeTablet()
	{
		//	interchange INV_TABLET && KO_Mayhem
		StartCoroutine( InterchangeTabletCoroutine() );
	}

	/// <summary>
	/// Waits for the handover that sets K00_Tablet to Lost. Nothing else runs afterwards.
	/// </summary>
	private IEnumerator InterchangeTabletCoroutine()
	{
		yield return StartCoroutine( MAUSL.Conv_GiveItemToCharacter( "K00_Tablet" , "Lost", "VK_MayhemTakesTablet", "VK_PaulineGivesTablet", false, false, 2.5f ));
	}

	public void Conv_K02_Mayhem_Lv1_Ch7_12 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch7_90 ()
	{
		// 	TAKE Tablet == LOST
		if(MAUSL.CheckIncidentState("K00_Tablet" , "Lost")){
			//	activate talking progress KP_GiveTabletMayhem
			MAUSL.SetProgressIncident( "KP_GiveTabletMayhem" );
		}
		
		// 	enterToGiveTablet == true
		if(enterToGiveTablet == true){
			enterToGiveTablet = false;
			MAUSL.Conv_Exit();		// return to level
		}
		//	end of level K00 (level.isEndOfLevel() == true )
		else if(GetComponent<K00>().IsEndOfLevel() == true)
		{
			
			MAUSL.LockInputAndHideCursor();		// lock input
			MAUSL.Conv_Exit();
		}
	}

	public void Conv_K02_Mayhem_Lv1_Ch8_1 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch8_2 ()
	{
	}
	public void Conv_K02_Mayhem_Lv1_Ch8_4 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch8_6 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch8_8 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch9_1 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch9_2 ()
	{

	}

	public void Conv_K02_Mayhem_Lv1_Ch9_4 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch9_6 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch9_8 ()
	{
	}

	public void Conv_K02_Mayhem_Lv1_Ch9_10 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv1_Ch10_1 ()
	{
	}

	/// <summary>
	/// Replays choice Ch3's rows with the same {1} row list that OnOpen uses. Lv1 offers option 10
	/// only until it is chosen, and option 3 after that.
	/// </summary>
	public void Conv_K02_Mayhem_Lv1_Ch10_2 ()
	{
		MAUSL.PlayRowsBut ("Conv", "K02_Mayhem", "Lv1", "Ch3", new int[1]{ 1 } );
	}

	/// <summary>
	/// Level 2 has no option filtering. All of its handlers are empty except Ch2_11.
	/// </summary>
	public void Conv_K02_Mayhem_Lv2 () {}
	public void Conv_K02_Mayhem_Lv2_Ch1_1 () {}
	public void Conv_K02_Mayhem_Lv2_Ch1_2 () {}
	public void Conv_K02_Mayhem_Lv2_Ch1_4 () {}
	public void Conv_K02_Mayhem_Lv2_Ch1_6 () {}
	public void Conv_K02_Mayhem_Lv2_Ch1_8 () {}
	public void Conv_K02_Mayhem_Lv2_Ch2_1 () {}
	public void Conv_K02_Mayhem_Lv2_Ch2_2 () {}
	public void Conv_K02_Mayhem_Lv2_Ch2_4 () {}
	public void Conv_K02_Mayhem_Lv2_Ch2_6 () {}
	
	public void Conv_K02_Mayhem_Lv2_Ch2_8 () {}

	public void Conv_K02_Mayhem_Lv2_Ch2_10 () {}

	public void Conv_K02_Mayhem_Lv2_Ch2_11 ()
	{		
		//IF ( K00_InfoPlane != AVAILABLE ) 
		if(MAUSL.CheckIncidentState("K00_InfoPlane" , "NotAvailable")){
			
			MAUSL.BallonDialogHide();		// hide dialog
			MAUSL.LockInputAndHideCursor();	// Lock input during interval & cursor
			MAUDialogManager.Instance.Paused = true;			// pause conversation
			
			MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(OnInfoPlaneTaken), true);
			// SET K00_InfoPlane AVAILABLE
			MAUSL.SetIncident("K00_InfoPlane", "Available", false);
		}
	}

	/// <summary>
	/// Resumes the conversation paused by Lv2_Ch2_11, unlocks input and sets KP_GetInfoPlane.
	/// </summary>
	private bool OnInfoPlaneTaken(GameEvent gameEvent, params object[] param)
	{
		MAUDialogManager.Instance.Paused = false;			// resume conversation
		MAUSL.UnlockInputAndShowCursor();
		
		MAUSL.SetProgressIncident( "KP_GetInfoPlane" );
		
		return false;
	}
	public void Conv_K02_Mayhem_Lv2_Ch2_12 () {}
	public void Conv_K02_Mayhem_Lv2_Ch3_1 () {}
	public void Conv_K02_Mayhem_Lv2_Ch3_2 () {}
	public void Conv_K02_Mayhem_Lv2_Ch3_4 () {}
	public void Conv_K02_Mayhem_Lv2_Ch3_6 () {}
	public void Conv_K02_Mayhem_Lv2_Ch3_8 () {}
	public void Conv_K02_Mayhem_Lv2_Ch3_10 () {}
	public void Conv_K02_Mayhem_Lv2_Ch4_1 () {}
	public void Conv_K02_Mayhem_Lv2_Ch4_2 () {}
	public void Conv_K02_Mayhem_Lv2_Ch4_4 () {}
	public void Conv_K02_Mayhem_Lv2_Ch4_6 () {}
	public void Conv_K02_Mayhem_Lv2_Ch4_8 () {}
	
	
	public void Conv_K02_Mayhem_Lv3 ()
	{
		// 4
		if(MAUSL.Conv_Option_GetChosenTimes ("K02_Mayhem", 3, 4) > 0 )
		{
			MAUSL.Conv_RemoveOption("4");
		}
	}
	public void Conv_K02_Mayhem_Lv3_Ch1_1 () {}

	public void Conv_K02_Mayhem_Lv3_Ch1_2 ()
	{
		//	SKIP 8 IF CHOSEN ITIMES OPTION 2 == 0
		if(MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 3,2 ) == 0)
		{
			MAUSL.SkipDialogPhrase (new int[1]{8});
		}
	}

	public void Conv_K02_Mayhem_Lv3_Ch1_4 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv3_Ch1_6 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv3_Ch1_8 ()
	{
	}
	
	public void Conv_K02_Mayhem_Lv3_Ch2_1 ()
	{
	}

	public void Conv_K02_Mayhem_Lv3_Ch2_2 ()
	{
		//	IF CHOSEN ITIMES OPTION 1 > 0	PLAY ROW 8
		if(MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 3,1 ) > 0)
		{
			MAUSL.PlayRows( "Conv", "K02_Mayhem", "Lv3", "Ch1", new int[1]{8});
		}
	}

	public void Conv_K02_Mayhem_Lv3_Ch2_4 () {}
	public void Conv_K02_Mayhem_Lv3_Ch2_6 () {}
	public void Conv_K02_Mayhem_Lv3_Ch3_1 () {}
	
	public void Conv_K02_Mayhem_Lv3_Ch3_2 ()
	{
		//	SKIP 4 IF CHOSEN ITIMES OPTION 3 == 1
		if(MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 3,3 ) == 1)
		{
			//	KP_AskAboutCollar < 1 || KP_ShowedCollar < 1
			if(MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 3,1 ) == 0
			   || MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 3,2 ) == 0)
			{
				MAUSL.SkipDialogPhrase (new int[2]{4,6});
			}
			else
			{
				MAUSL.SkipDialogPhrase (new int[1]{4});
			}
		}
		else
		{
			//	KP_AskAboutCollar < 1 || KP_ShowedCollar < 1
			if(MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 3,1 ) == 0
			   || MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 3,2 ) == 0)
			{
				MAUSL.KeepPhrase (new int[4]{2,8,10,12});
			}
			else
			{
				MAUSL.KeepPhrase (new int[5]{2,6,8,10,12});
			}
		}
	}

	public void Conv_K02_Mayhem_Lv3_Ch3_4 () {}
	public void Conv_K02_Mayhem_Lv3_Ch3_6 () {}
	public void Conv_K02_Mayhem_Lv3_Ch3_8 () {}
	public void Conv_K02_Mayhem_Lv3_Ch3_10 () {}
	public void Conv_K02_Mayhem_Lv3_Ch3_12 () {}
	public void Conv_K02_Mayhem_Lv3_Ch3_14 () {}
	public void Conv_K02_Mayhem_Lv3_Ch3_16 () {}
	public void Conv_K02_Mayhem_Lv3_Ch3_18 () {}
	public void Conv_K02_Mayhem_Lv3_Ch3_20 () {}

	public void Conv_K02_Mayhem_Lv3_Ch4_1 () {}
	public void Conv_K02_Mayhem_Lv3_Ch4_2 () {}
	public void Conv_K02_Mayhem_Lv3_Ch4_4 () {}
	public void Conv_K02_Mayhem_Lv3_Ch4_6 () {}
	public void Conv_K02_Mayhem_Lv3_Ch4_8 () {}
	public void Conv_K02_Mayhem_Lv3_Ch4_10 () {}
	public void Conv_K02_Mayhem_Lv3_Ch4_12 () {}
	public void Conv_K02_Mayhem_Lv3_Ch4_13 ()
	{
		MAUSL.BallonDialogHide();
		// The handover runs the other way here, setting K00_Tablet to TakenEmpty. That is the
		// state Ch7_2 checks to keep rows 2, 4, 6 and 90. The coroutine is not waited on.
		StartCoroutine( MAUSL.Conv_GiveItemToCharacter( "K00_Tablet", "TakenEmpty", "VK_MayhemGivesTablet", "VK_PaulineTakesTablet", true, false, 2.5f ));
	}

	public void Conv_K02_Mayhem_Lv3_Ch4_15 ()
	{
		//SET KP_GetItemTablet ACTIVATED
		MAUSL.SetProgressIncident("KP_GetItemTablet");
	}
	
	public void Conv_K02_Mayhem_Lv4 () {}
	public void Conv_K02_Mayhem_Lv4_Ch1_1 () {}
	
	public void Conv_K02_Mayhem_Lv4_Ch1_2 ()
	{
		//	KEEP 2,4,6,8 IF CHOSEN ITIMES OPTION 1 > 0
		if(MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 4,1 ) > 0)
		{
			MAUSL.KeepPhrase (new int[4]{2,4,6,8});
		}
	}

	public void Conv_K02_Mayhem_Lv4_Ch1_4 () {}
	public void Conv_K02_Mayhem_Lv4_Ch1_6 () {}
	public void Conv_K02_Mayhem_Lv4_Ch1_8 () {}
	public void Conv_K02_Mayhem_Lv4_Ch1_10 () {}
	public void Conv_K02_Mayhem_Lv4_Ch1_12 () {}
	public void Conv_K02_Mayhem_Lv4_Ch1_14 () {}
	public void Conv_K02_Mayhem_Lv4_Ch1_16 () {}
	public void Conv_K02_Mayhem_Lv4_Ch1_18 () {}
	public void Conv_K02_Mayhem_Lv4_Ch1_20 () {}
	public void Conv_K02_Mayhem_Lv4_Ch1_22 () {}
	public void Conv_K02_Mayhem_Lv4_Ch1_24 () {}
	public void Conv_K02_Mayhem_Lv4_Ch1_26 () {}
	
	public void Conv_K02_Mayhem_Lv4_Ch2_1 () {}
	public void Conv_K02_Mayhem_Lv4_Ch2_2 () {}
	public void Conv_K02_Mayhem_Lv4_Ch2_4 () {}
	public void Conv_K02_Mayhem_Lv4_Ch2_6 () {}
	public void Conv_K02_Mayhem_Lv4_Ch2_8 () {}
	public void Conv_K02_Mayhem_Lv4_Ch2_10 () {}
	public void Conv_K02_Mayhem_Lv4_Ch2_12 () {}
	public void Conv_K02_Mayhem_Lv4_Ch3_1 () {}
	public void Conv_K02_Mayhem_Lv4_Ch3_2 () {}
	public void Conv_K02_Mayhem_Lv4_Ch3_4 () {}
	public void Conv_K02_Mayhem_Lv4_Ch3_6 () {}
	public void Conv_K02_Mayhem_Lv4_Ch3_8 () {}
	public void Conv_K02_Mayhem_Lv4_Ch3_10 () {}
	public void Conv_K02_Mayhem_Lv4_Ch3_12 () {}
	public void Conv_K02_Mayhem_Lv4_Ch3_14 () {}
	public void Conv_K02_Mayhem_Lv4_Ch4_1 () {}
	public void Conv_K02_Mayhem_Lv4_Ch4_2 () {}
	public void Conv_K02_Mayhem_Lv4_Ch4_4 () {}
	public void Conv_K02_Mayhem_Lv4_Ch4_6 () {}
	public void Conv_K02_Mayhem_Lv4_Ch4_8 () {}
	public void Conv_K02_Mayhem_Lv4_Ch4_10 () {}
	public void Conv_K02_Mayhem_Lv4_Ch4_12 () {}
	public void Conv_K02_Mayhem_Lv4_Ch4_14 () {}
	public void Conv_K02_Mayhem_Lv4_Ch5_1 () {}
	public void Conv_K02_Mayhem_Lv4_Ch5_2 () {}
	public void Conv_K02_Mayhem_Lv4_Ch5_4 () {}
	public void Conv_K02_Mayhem_Lv4_Ch5_6 () {}
	public void Conv_K02_Mayhem_Lv4_Ch5_8 () {}
	public void Conv_K02_Mayhem_Lv4_Ch5_10 () {}
	public void Conv_K02_Mayhem_Lv4_Ch5_12 () {}


	public void Conv_K02_Mayhem_Lv5 () {}
	public void Conv_K02_Mayhem_Lv5_Ch1_1 () {}
	public void Conv_K02_Mayhem_Lv5_Ch1_2 () {}
	public void Conv_K02_Mayhem_Lv5_Ch1_4 () {}

	public void Conv_K02_Mayhem_Lv5_Ch1_6 ()
	{
		//	SKIP 6 IF F01_LovestoryFirstQuestion != BAXTER
		if(MAUSL.CheckIncidentState("F01_LovestoryFirstQuestion" , "Baxter") == true)
		{
			//	SKIP 8 ELSE
			MAUSL.SkipDialogPhrase (new int[1]{8});
		}
		else {
			//	SKIP 6 
			MAUSL.SkipDialogPhrase (new int[1]{6});
		}
	}

	public void Conv_K02_Mayhem_Lv5_Ch1_8 () {}

	public void Conv_K02_Mayhem_Lv5_Ch1_10 ()
	{
		//	SKIP 10 IF F01_LovestoryPaulineMood != ANGRY
		if(MAUSL.CheckIncidentState("F01_LovestoryPaulineMood" , "Angry") == true)
		{
			//	SKIP 12 ELSE
			MAUSL.SkipDialogPhrase (new int[1]{12});
		}
		else
		{
			//	SKIP 10
			MAUSL.SkipDialogPhrase (new int[1]{10});
		}
	}

	public void Conv_K02_Mayhem_Lv5_Ch1_12 () {}
	public void Conv_K02_Mayhem_Lv5_Ch1_14 () {}
	public void Conv_K02_Mayhem_Lv5_Ch1_16 () {}
	public void Conv_K02_Mayhem_Lv5_Ch1_18 () {}
	public void Conv_K02_Mayhem_Lv5_Ch1_20 () {}
	public void Conv_K02_Mayhem_Lv5_Ch1_22 () {}
	public void Conv_K02_Mayhem_Lv5_Ch1_24 () {}
	public void Conv_K02_Mayhem_Lv5_Ch1_26 () {}
	public void Conv_K02_Mayhem_Lv5_Ch1_28 () {}

	public void Conv_K02_Mayhem_Lv5_Ch1_30 ()
	{
		//	SKIP 30 IF CHOSEN ITIMES OPTION 4 == 0
		if(MAUSL.Conv_Option_GetChosenTimes( "K02_Mayhem", 1,4 ) == 0)
		{
			MAUSL.SkipDialogPhrase (new int[1]{30});
		}
	}

	public void Conv_K02_Mayhem_Lv5_Ch1_32 () {}
	public void Conv_K02_Mayhem_Lv5_Ch1_34 () {}
	
	public void Conv_K02_Mayhem_Lv5_Ch2_1 () {}

	public void Conv_K02_Mayhem_Lv5_Ch2_2 ()
	{
		// CLEAR AUDIO QUEUE
		MAUDialogManager.Instance.FlushQueue();
		// INSERT ROWS 4,6,8			beforeParentRow: 2
		MAUSL.InsertRows("Conv", "K02_Mayhem", "Lv5", "Ch1", new int[3]{4,6,8} );
		//	IF F01_LovestoryPaulineMood == ANGRY INSERT ROWS 4	 beforeParentRow: 2
		//	ELSE INSERT ROWS 6	 beforeParentRow: 2	
		if(MAUSL.CheckIncidentState("F01_LovestoryPaulineMood" , "Angry") == true)
		{
			MAUSL.InsertRows("Conv", "K02_Mayhem", "Lv5", "Ch2", new int[1]{4} );
		}
		else 
		{
			MAUSL.InsertRows("Conv", "K02_Mayhem", "Lv5", "Ch2", new int[1]{6} );
		}
		//	INSERT ROWS 14,16,18,20,22,24,26,28,30,32,34	 beforeParentRow: 2
		MAUSL.InsertRows("Conv", "K02_Mayhem", "Lv5", "Ch1", new int[11]{14,16,18,20,22,24,26,28,30,32,34} );
	}

	public void Conv_K02_Mayhem_Lv5_Ch2_4 () {}
	public void Conv_K02_Mayhem_Lv5_Ch2_6 () {}
}
