/*
 * Conversation handlers for the J03_Caytir dialog, one public method per level, choice and row as
 * the names show; most rows are empty and only a few steer the flow. On open, the script unpauses
 * the dialog and either jumps straight to the ring hand-over in Lv3 Ch4 or sends repeat visits to
 * level 3. Level 3 prunes its options from the J00_Ring and J00_Cape incident states. Choice 4
 * trades the ring for the cape through coroutines, then defers closing the conversation to the end
 * of its last row. The incident J03_CaytirCapePhrase links choice 5, which sets it, with choice 4,
 * which reads it.
 */
using UnityEngine;
using System.Collections;		// Needed for IEnumerator and control coroutines
using System.Collections.Generic;	// Needed for List<>

public class J03_Caytir : MonoBehaviour
{
	///////////////////////////////////////
	/// PUBLIC VARIABLES /////////////////
	/////////////////////////////////////

	public bool enterToGiveRing;
    
	///////////////////////////////////////
	/// PRIVATE VARIABLES ////////////////
	/////////////////////////////////////

	///////////////////////////////////////
	/// INTERNAL METHODS /////////////////
	/////////////////////////////////////
	public void Conv_J03_Caytir() {
	}
	
	/// <summary>
	/// The enterToGiveRing flag is read and cleared here, so a single request to give the ring
	/// sends only the next opening into Lv3 Ch4. Later openings fall through to the
	/// activation-count check.
	/// </summary>
	public void Conv_J03_Caytir_OnOpen() {
		MAUDialogManager.Instance.Paused = false;
		MAUSL.UnlockInputAndShowCursor();
		if (enterToGiveRing) {
			enterToGiveRing = false;
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			MAUSL.PlayRowsBut("Conv", "J03_Caytir", "Lv3", "Ch4", new int[]{1, 2});
		} else if(MAUSL.Conv_GetActivatedTimes("J03_Caytir")>1) {
			MAUSL.Conv_SetNextLevel(3);
		}
	}
	
	public void Conv_J03_Caytir_Lv1() {
	}
	
	public void Conv_J03_Caytir_Lv1_Enable_4() {
	}
	
	public void Conv_J03_Caytir_Lv1_Ch1_1() {
	}
	
	public void Conv_J03_Caytir_Lv1_Ch1_2() {
	}
	
	public void Conv_J03_Caytir_Lv1_Ch1_4() {
	}
	
	public void Conv_J03_Caytir_Lv1_Ch1_6() {
	}
	
	public void Conv_J03_Caytir_Lv1_Ch2_1() {
	}
	
	public void Conv_J03_Caytir_Lv1_Ch2_2() {
	}
	
	public void Conv_J03_Caytir_Lv1_Ch2_4() {
	}
	
	public void Conv_J03_Caytir_Lv1_Ch2_6() {
	}
	
	public void Conv_J03_Caytir_Lv1_Ch2_8() {
	}
	
	public void Conv_J03_Caytir_Lv1_Ch2_10() {
	}

	public void Conv_J03_Caytir_Lv2() {
		// The first time level 2 is reached, going back is disabled with -1. Once level 2 has been
		// chosen before, going back is enabled and leads to level 3.
		if(MAUSL.Conv_Level_GetChosenTimes("J03_Caytir", 2) == 0) {
			MAUSL.Conv_SetEnableGoBack(false, -1);
		}else{
			MAUSL.Conv_SetEnableGoBack(true, 3);
		}
			
    }
    
	
	public void Conv_J03_Caytir_Lv2_Ch1_1() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch1_2() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch1_4() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch1_6() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch1_8() {
		// Only when level 2 has been chosen exactly once does this row move on to level 3.
		if(MAUSL.Conv_Level_GetChosenTimes("J03_Caytir", 2) == 1) {
			MAUSL.Conv_SetNextLevel(3);
        }
	}
	
	public void Conv_J03_Caytir_Lv2_Ch2_1() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch2_2() {
    }
    
	
	public void Conv_J03_Caytir_Lv2_Ch2_4() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch2_6() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch2_8() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch2_10() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch2_12() {
        // Choice 2 ends by playing Lv2 Ch1 row 8, the same row that ends choice 1 (choice 3 does
        // the same).
        MAUSL.PlayRows("Conv", "J03_Caytir", "Lv2", "Ch1", new int[]{8});
	}
	
	public void Conv_J03_Caytir_Lv2_Ch3_1() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch3_2() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch3_4() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch3_6() {
	}
	
	public void Conv_J03_Caytir_Lv2_Ch3_8() {
        MAUSL.PlayRows("Conv", "J03_Caytir", "Lv2", "Ch1", new int[]{8});
	}

    public void Conv_J03_Caytir_Lv3() {
        // Ring taken: only option 5 is removed. Ring not taken: option 4 is always removed, and
        // option 5 is also removed if the cape is taken, so in that case both go.
        if (MAUSL.CheckIncidentState("J00_Ring", "Taken")) {
            MAUSL.Conv_RemoveOption("5");
        } else {
            if (MAUSL.CheckIncidentState("J00_Cape", "Taken")) {
                MAUSL.Conv_RemoveOption("5");
            }
            MAUSL.Conv_RemoveOption("4");
        }
    }
    
	
	public void Conv_J03_Caytir_Lv3_Ch1_1() {

	}

	public void Conv_J03_Caytir_Lv3_Ch1_2() {

	}

	public void Conv_J03_Caytir_Lv3_Ch1_4() {
		MAUSL.Conv_SetNextLevel(2);
	}
	
	public void Conv_J03_Caytir_Lv3_Ch2_1() {
	}
	
	public void Conv_J03_Caytir_Lv3_Ch2_2() {
	}
	
	public void Conv_J03_Caytir_Lv3_Ch2_4() {

	}

	public void Conv_J03_Caytir_Lv3_Ch2_6() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch2_8() {
		
	}
	
	public void Conv_J03_Caytir_Lv3_Ch2_10() {
	}

	public void Conv_J03_Caytir_Lv3_Ch3_1() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch3_2() {
		
	}
	
	public void Conv_J03_Caytir_Lv3_Ch3_4() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch3_6() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch3_8() {
		
	}
	
	public void Conv_J03_Caytir_Lv3_Ch3_10() {
		// Phrase 10 is skipped until J04_ExitCastle_OnOpenHS has been activated at least once.
		if(MAUSL.GetActivatedTimes("J04_ExitCastle_OnOpenHS") == 0) {
			MAUSL.SkipDialogPhrase(new int[]{10});
		}
	}

	public void Conv_J03_Caytir_Lv3_Ch4_1() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch4_2() {
		
	}
	
	public void Conv_J03_Caytir_Lv3_Ch4_4() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch4_5() {
		MAUSL.BallonDialogHide();
		// The balloon is hidden first so it does not overlap the hand-over, which runs as a
		// coroutine on this component.
		StartCoroutine(
			MAUSL.Conv_GiveItemToCharacter("J00_Ring", "NotTaken", "VJ_CaytirTakesRing", "VJ_JohnGivesRing", false, false, 2.5f));
	}

	public void Conv_J03_Caytir_Lv3_Ch4_6() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch4_8() {
		
	}
	
	public void Conv_J03_Caytir_Lv3_Ch4_10() {
		
	}
	
	public void Conv_J03_Caytir_Lv3_Ch4_12() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch4_14() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch4_16() {
		// Before choice 5 has set the phrase to Said, row 16 is skipped; afterwards row 18 is
		// skipped instead, so only one of the two variants plays.
		if (MAUSL.CheckIncidentState("J03_CaytirCapePhrase", "NotSaid")) {
			MAUSL.SkipDialogPhrase(new int[]{16});
        } else {
			MAUSL.SkipDialogPhrase(new int[]{18});
        }
	}

	public void Conv_J03_Caytir_Lv3_Ch4_18() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch4_20() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch4_21() {
		MAUSL.BallonDialogHide();
		StartCoroutine(
			MAUSL.Conv_GiveItemToCharacter("J00_Cape", "Taken", "VJ_CaytirGivesCape", "VJ_JohnTakesCape", true, false, 3.5f));
	}

	public void Conv_J03_Caytir_Lv3_Ch4_22() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch4_24() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch4_26() {
		
	}
	
	public void Conv_J03_Caytir_Lv3_Ch4_28() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch4_30() {
		// Closing is deferred so that this row finishes playing before the conversation exits.
		MAUSL.ExecuteOnCurrentRowEnds(CloseCaytirConvAndExitsRoom);
	}

	/// <summary>
	/// Input is locked before exiting. This expects a J03 component on the same GameObject, because
	/// GetComponent returns null otherwise and the call would throw before Conv_Exit runs.
	/// </summary>
	private void CloseCaytirConvAndExitsRoom()
	{
		MAUSL.LockInputAndHideCursor();
		MAUSL.SetIncident("J03_CaytirPuzzleCompleted", "Yes", false);
		GetComponent<J03>().CaytirExitsRoomOnConversationEnds();
		MAUSL.Conv_Exit();
	}

	public void Conv_J03_Caytir_Lv3_Ch5_1() {
		
	}

	public void Conv_J03_Caytir_Lv3_Ch5_2() {
		
	}
	
	public void Conv_J03_Caytir_Lv3_Ch5_4() {
		
	}
	
	public void Conv_J03_Caytir_Lv3_Ch5_6() {
		
	}
	
	public void Conv_J03_Caytir_Lv3_Ch5_8() {
		
	}
	
	public void Conv_J03_Caytir_Lv3_Ch5_10() {
		MAUSL.SetIncident("J03_CaytirCapePhrase", "Said", false);
	}
}
