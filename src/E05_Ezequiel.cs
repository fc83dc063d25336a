/*
 * Script hooks for the Ezequiel conversation, one public method per name in a fixed pattern of Lv,
 * Ch and number suffixes; no method in this class calls them. Conv_E05_Ezequiel_Lv1 prunes the
 * first menu by removing options according to incident states, item use and how often an option
 * was already chosen. A few phrase hooks pause the dialogue, hide the balloon, lock input and
 * register a one-off InventoryClosed listener. The matching private handler then resumes the
 * dialogue, unlocks input and records a progress incident. Most hooks are empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class E05_Ezequiel : MonoBehaviour
{
	public E05_Ezequiel()
	{
		
	}
	
	public void Conv_E05_Ezequiel()
	{
	}

	/// <summary>
	/// Input is unlocked when the conversation opens so the player can pick options; the phrase
	/// hooks below lock it again while the inventory is shown.
	/// </summary>
	public void Conv_E05_Ezequiel_OnOpen()
	{
		MAUSL.UnlockInputAndShowCursor();
	}

	/// <summary>
	/// Builds the first menu by removing option ids "1" to "8"; whatever is not removed stays
	/// offered. Trace with nothing chosen, Ezequiel_Eyes never activated, InfoWinInfoGreg not Done
	/// and SilverPlaqueSalt NotDone: 1 and 3 stay, 2 and 4 go, 5 goes, and 6 goes because the tear
	/// was never used.
	/// </summary>
	public void Conv_E05_Ezequiel_Lv1()
	{
		// Option 1 is offered only until it has been chosen once.
		if (MAUSL.Conv_Option_GetChosenTimes("E05_Ezequiel", 1, 1) > 0)
		{
			MAUSL.Conv_RemoveOption("1");
		}
		// Option 2 needs Ezequiel_Eyes activated at least once and is also dropped after its first
		// choice.
		if (MAUSL.GetActivatedTimes("Ezequiel_Eyes")==0 || MAUSL.Conv_Option_GetChosenTimes("E05_Ezequiel", 1, 2) > 0)
		{
			MAUSL.Conv_RemoveOption("2");
		}
		// Options 3 and 4 take turns: 3 is shown until InfoWinInfoGreg is Done, and only after
		// that can 4 appear.
		if (MAUSL.CheckIncidentState("E05_Ezequiel_InfoWinInfoGreg", "Done"))
		{
			MAUSL.Conv_RemoveOption("3");
		}
		// Option 4 needs InfoWinInfoGreg Done and SilverPlaqueSalt still NotDone; both must hold
		// or it is removed.
		if (!MAUSL.CheckIncidentState("E05_Ezequiel_InfoWinInfoGreg", "Done") || !MAUSL.CheckIncidentState("E07_Font_SilverPlaqueSalt", "NotDone"))
		{
			MAUSL.Conv_RemoveOption("4");
		}
		// Option 5 appears only once SilverPlaqueSalt has left NotDone, so 4 and 5 are never
		// offered together; it also goes after one choice.
		if (MAUSL.CheckIncidentState("E07_Font_SilverPlaqueSalt", "NotDone") || MAUSL.Conv_Option_GetChosenTimes("E05_Ezequiel", 1, 5) > 0)
		{
			MAUSL.Conv_RemoveOption("5");
		}
		// Option 6 needs InfoThiefTear to have been used on Toribio_Tear at least once, and
		// disappears after being chosen.
		if (MAUSL.Item_GetUsedTimesWith("InfoThiefTear", "Toribio_Tear",false) == 0 || MAUSL.Conv_Option_GetChosenTimes("E05_Ezequiel", 1, 6) > 0)
		{
			MAUSL.Conv_RemoveOption("6");
		}
		// Option 7 stays hidden while InfoThreadGiuseppe is NotAvailable or while choice (3, 1)
		// has never been picked.
		if (MAUSL.CheckIncidentState("E00_InfoThreadGiuseppe", "NotAvailable") || MAUSL.Conv_Option_GetChosenTimes("E05_Ezequiel", 3, 1) == 0 || MAUSL.Conv_Option_GetChosenTimes("E05_Ezequiel", 3, 1) == 0)
		{
			MAUSL.Conv_RemoveOption("7");
		}
		// Once InfoThiefTear is Lost, option 8 is never offered again.
		if (MAUSL.CheckIncidentState("E00_InfoThiefTear", "Lost"))
		{
			MAUSL.Conv_RemoveOption("8");
		}
	}
	
	/// <summary>
	/// Picks phrases by the same incident that Conv_E05_Ezequiel_Lv1_Enable_30 tests. Only the
	/// KeepPhrase path needs InfoThiefTear to be something other than NotAvailable, so the reveal
	/// in Enable_30 cannot fire on that path.
	/// </summary>
	public void Conv_E05_Ezequiel_Lv1_Enable_2()
	{
		if (!MAUSL.CheckIncidentState("E00_InfoThiefTear","NotAvailable"))
		{
			MAUSL.KeepPhrase(new int[]{30});
		}
		else if (MAUSL.CheckIncidentState("E04_Gines_SaysAboutPrintTest","NotSaid"))
		{
			// With the info still NotAvailable, the NotSaid state of E04_Gines_SaysAboutPrintTest
			// selects phrase 14 to skip instead of phrase 12.
			MAUSL.SkipDialogPhrase(new int[]{14});
		}
		else
		{
			MAUSL.SkipDialogPhrase(new int[]{12});
		}
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_10()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_12()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_14()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_16()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_18()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_20()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_22()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_24()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_26()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Enable_30()
	{
		// The reveal runs only while the info is NotAvailable, so it happens at most once per
		// state change.
		if (MAUSL.CheckIncidentState("E00_InfoThiefTear","NotAvailable"))
		{
			// The dialogue stays paused and input locked until OnInfoThiefTearEnds undoes both
			// when the inventory closes.
			MAUDialogManager.Instance.Paused = true;
			MAUSL.BallonDialogHide();
			MAUSL.LockInputAndHideCursor();
			// The listener is added before the incident becomes Available.
			MAUMessaging.AddListener(GameEvent.InventoryClosed, OnInfoThiefTearEnds,true);
			MAUSL.SetIncident("E00_InfoThiefTear","Available",false);
		}

	}
	
	/// <summary>
	/// Undoes the pause and input lock set in Conv_E05_Ezequiel_Lv1_Enable_30, then records
	/// EP_GetInfoThiefTear.
	/// </summary>
	private bool OnInfoThiefTearEnds(GameEvent gameEvent, object[] param)
	{
		MAUDialogManager.Instance.Paused = false;
		MAUSL.UnlockInputAndShowCursor();
		MAUSL.SetProgressIncident("EP_GetInfoThiefTear");
		return false;
	}
	
	
	
	public void Conv_E05_Ezequiel_Lv1_Ch1_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch1_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch1_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch1_6()
	{
	}
	
	public void Conv_E05_Ezequiel_Lv1_Ch1_8()
	{
		// InterchangeMould is handed over as a callback instead of being called here, so the item
		// exchange is tied to the current row ending.
		MAUSL.ExecuteOnCurrentRowEnds(InterchangeMould);
	}
	
	/// <summary>
	/// Wraps the coroutine start in a parameterless method so it fits the callback passed to
	/// ExecuteOnCurrentRowEnds.
	/// </summary>
	void InterchangeMould()
	{
		StartCoroutine(InterchangeMouldCoroutine());
	}
	
	IEnumerator InterchangeMouldCoroutine()	
	{
		
		// Waits for the library's give-item coroutine to finish, using the two VE_ video names and
		// a 2.5 second value as given.
		yield return StartCoroutine (MAUSL.Conv_GiveItemToCharacter("E00_Mould","TakenE","VE_JohnTakesMould","VE_EzequielGivesMould",false,false,2.5f));

	}
	
	/// <summary>
	/// Same pause, hide and lock sequence as the other inventory phrases, but it sets no incident
	/// itself; OnTakeMouldEnds resumes the dialogue when the inventory closes.
	/// </summary>
	public void Conv_E05_Ezequiel_Lv1_Ch1_90()
	{
		MAUDialogManager.Instance.Paused = true;
		MAUSL.BallonDialogHide();
		MAUSL.LockInputAndHideCursor();		
		MAUMessaging.AddListener(GameEvent.InventoryClosed, OnTakeMouldEnds,true);		
	}
	
	/// <summary>
	/// Restores dialogue and input after the mould phrase and records EP_GetItemMould.
	/// </summary>
	private bool OnTakeMouldEnds(GameEvent gameEvent, object[] param)
	{

		MAUDialogManager.Instance.Paused = false;
		MAUSL.UnlockInputAndShowCursor();
		MAUSL.SetProgressIncident("EP_GetItemMould");
		return false;
	}
	
	public void Conv_E05_Ezequiel_Lv1_Ch2_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch2_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch2_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch2_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch2_8()
	{
	}
	
	/// <summary>
	/// Pauses the dialogue and makes E00_InfoGlassesWindow Available, registering the listener
	/// first as in Enable_30.
	/// </summary>
	public void Conv_E05_Ezequiel_Lv1_Ch2_90()
	{
		MAUDialogManager.Instance.Paused = true;
		MAUSL.BallonDialogHide();
		MAUSL.LockInputAndHideCursor();		
		MAUMessaging.AddListener(GameEvent.InventoryClosed, OnGetInfoGlassesWindowsEnds,true);		
		MAUSL.SetIncident("E00_InfoGlassesWindow","Available",false);
	}
	
	/// <summary>
	/// Counterpart of Conv_E05_Ezequiel_Lv1_Ch2_90: resumes the dialogue, unlocks input and records
	/// EP_GetInfoGlasses.
	/// </summary>
	private bool OnGetInfoGlassesWindowsEnds(GameEvent gameEvent, object[] param)
	{

		MAUDialogManager.Instance.Paused = false;
		MAUSL.UnlockInputAndShowCursor();
		MAUSL.SetProgressIncident("EP_GetInfoGlasses");
		return false;
	}
	
	public void Conv_E05_Ezequiel_Lv1_Ch3_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch3_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch3_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch3_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch3_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch3_10()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch3_12()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch4_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch4_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch4_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch4_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch4_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch4_10()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch4_12()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch5_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch5_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch5_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch5_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch5_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch6_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch6_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch6_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch6_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch6_10()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch7_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch7_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch8_1()
	{
	}


	public void Conv_E05_Ezequiel_Lv1_Ch8_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch8_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch8_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch9_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch9_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch10_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv1_Ch10_2()
	{
	}

	/// <summary>
	/// Empty: unlike Conv_E05_Ezequiel_Lv1, this level removes no options, so every option it
	/// defines is shown.
	/// </summary>
	public void Conv_E05_Ezequiel_Lv2()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch1_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch1_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch1_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch1_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch1_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch2_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch2_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch2_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch2_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch2_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch2_10()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch3_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch3_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch3_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch3_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch3_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch4_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch4_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch4_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch4_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch4_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch5_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch5_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch5_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch5_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch5_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch6_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch6_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch6_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch6_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch6_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch6_10()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch6_12()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch7_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch7_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch7_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch7_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv2_Ch7_8()
	{
	}

	/// <summary>
	/// Empty as well; no option filtering for Lv3.
	/// </summary>
	public void Conv_E05_Ezequiel_Lv3()
	{
	}

	public void Conv_E05_Ezequiel_Lv3_Ch1_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv3_Ch1_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv3_Ch1_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv3_Ch1_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv3_Ch1_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv3_Ch2_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv3_Ch2_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv3_Ch2_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv3_Ch2_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv3_Ch2_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv4()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch1_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch1_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch1_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch1_6()
	{
	}


	public void Conv_E05_Ezequiel_Lv4_Ch2_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch2_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch2_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch2_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch2_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch3_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch3_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch3_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch3_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch3_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch3_10()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch4_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch4_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch4_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch4_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch4_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch4_10()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch5_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch5_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch5_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch5_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch5_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch5_10()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch6_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch6_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch6_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch6_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch6_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv4_Ch6_10()
	{
	}

	/// <summary>
	/// Empty, as are all Lv5 hooks that follow.
	/// </summary>
	public void Conv_E05_Ezequiel_Lv5()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch1_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch1_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch1_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch1_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch1_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch2_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch2_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch2_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch2_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch2_8()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch2_10()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch3_1()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch3_2()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch3_4()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch3_6()
	{
	}

	public void Conv_E05_Ezequiel_Lv5_Ch3_8()
	{
	}
}
