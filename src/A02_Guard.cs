/*
 * Drives the guard conversation. Conv_A02_Guard_OnOpen first checks three public flags in a fixed
 * priority order. For the first flag that is set, it registers a listener that exits the
 * conversation when the dialog ends, sets a closedown level, plays part of level 5, and clears
 * that flag. With no flag set, it opens level 1 until that level has been chosen once, then level
 * 2, then level 3. Lv2_Ch1_5 defers giving an info incident until its row ends. Lv3_Ch2_2 picks
 * which phrases to keep, cycling through a shuffled list that persists between calls on this
 * component.
 */
using UnityEngine;
using System.Collections.Generic;

public class A02_Guard : MonoBehaviour
{
	/// <summary>
	/// Checked first at open. Only one of the three flags is handled per open, and whichever is
	/// handled is reset to false.
	/// </summary>
	public bool A01StocksOnOpenActivated;

	/// <summary>
	/// Handled only when A01StocksOnOpenActivated is false.
	/// </summary>
	public bool A01KitchenIntCauldromOnOpenActivated;

	/// <summary>
	/// Lowest priority of the three flags, handled only when both others are false.
	/// </summary>
	public bool A01CorkscrewOpenActivated;

	/// <summary>
	/// Index into phrase for the next Lv3_Ch2_2 call. It is reset to 0 whenever the list is
	/// rebuilt.
	/// </summary>
	private int nextPhrase;

	/// <summary>
	/// Phrase numbers 4, 5 and/or 6, one for each first option already chosen in levels 1 to 3, in
	/// shuffled order.
	/// </summary>
	private List<int> phrase = new List<int>();

	public void Conv_A02_Guard()
	{
	}

	public void Conv_A02_Guard_OnOpen()
	{
		if (A01StocksOnOpenActivated)
		{
			// The listener is registered before the rows play, so the conversation exits when this
			// dialog ends.
			MAUMessaging.AddListener(GameEvent.DialogEnds, new MAUMessaging.Callback(OnDialogEndsCloseConv), true);
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			// Rows 1, 2 and 5 of Lv5 Ch4 are passed to PlayRowsBut.
			MAUSL.PlayRowsBut("Conv", "A02_Guard", "Lv5", "Ch4", new int[] { 1, 2, 5 });
			// Clearing the flag makes this branch run once; the next open falls through to the
			// later checks.
			A01StocksOnOpenActivated = false;
		}
		else if (A01KitchenIntCauldromOnOpenActivated)
		{
			MAUMessaging.AddListener(GameEvent.DialogEnds, new MAUMessaging.Callback(OnDialogEndsCloseConv), true);
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			MAUSL.PlayRowsBut("Conv", "A02_Guard", "Lv5", "Ch3", new int[] { 1, 2, 3 });
			A01KitchenIntCauldromOnOpenActivated = false;
		}
		else if (A01CorkscrewOpenActivated)
		{
			MAUMessaging.AddListener(GameEvent.DialogEnds, new MAUMessaging.Callback(OnDialogEndsCloseConv), true);
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			// Unlike the other two branches, this one passes only row 5 to PlayRows.
			MAUSL.PlayRows("Conv", "A02_Guard", "Lv5", "Ch7", new int[] { 5 });
			A01CorkscrewOpenActivated = false;
		}
		else if (MAUSL.Conv_Level_GetChosenTimes("A02_Guard", 1) == 0)
		{
			MAUSL.Conv_SetNextLevel(1);
		}
		else if (MAUSL.Conv_Level_GetChosenTimes("A02_Guard", 2) == 0)
		{
			MAUSL.Conv_SetNextLevel(2);
		}
		else
		{
			MAUSL.Conv_SetNextLevel(3);
		}
	}

	private bool OnDialogEndsCloseConv(GameEvent gameEvent, object[] param)
	{
		// Ends the conversation when the dialog-end event fires; false is the value returned to
		// the messaging callback.
		MAUSL.Conv_Exit();
		return false;
	}

	public void Conv_A02_Guard_Lv1()
	{
	}

	public void Conv_A02_Guard_Lv1_Enable_1()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch1_1()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch1_2()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch1_3()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch1_4()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch1_5()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch1_6()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch1_7()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch1_8()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch1_9()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch1_10()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch1_11()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch2_1()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch2_2()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch2_3()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch2_4()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch2_5()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch2_6()
	{
	}

	public void Conv_A02_Guard_Lv1_Ch2_7()
	{
	}

	public void Conv_A02_Guard_Lv2()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch1_1()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch1_2()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch1_3()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch1_4()
	{
		// Pins the balloon peak to the top left for this row.
		MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.TopLeft;
	}

	public void Conv_A02_Guard_Lv2_Ch1_5()
	{
		MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.TopLeft;
		// The grant is scheduled only while the incident is NotAvailable. Once it has been set to
		// Available, replaying this row schedules nothing.
		if (MAUSL.CheckIncidentState("A01_InfoGuardSkeptic", "NotAvailable"))
		{
			MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(GiveInfoGuardSkepticOnLvEnds));
		}
	}

	public void GiveInfoGuardSkepticOnLvEnds()
	{
		// The incident becomes Available before the pause, then the dialog waits for the
		// taking-object animation and the progress incident is recorded.
		MAUSL.SetIncident("A01_InfoGuardSkeptic", "Available", false);
		MAUSL.PauseDialogAndResumeWhenTakingObjectAnimationEnds();
		MAUSL.SetProgressIncident("AP_AskGuardAboutSonOfDevil");
	}

	public void Conv_A02_Guard_Lv2_Ch2_1()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch2_2()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch2_3()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch2_4()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch2_5()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch2_6()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch3_1()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch3_2()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch3_3()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch3_4()
	{
	}

	public void Conv_A02_Guard_Lv2_Ch3_5()
	{
	}

	public void Conv_A02_Guard_Lv3()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch1_1()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch1_2()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch1_3()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch1_4()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch1_5()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch2_1()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch2_2()
	{
		// When option 1 has never been chosen in levels 1, 2 or 3, the fixed phrases 3, 8 and 9
		// are kept.
		if (MAUSL.Conv_Option_GetChosenTimes("A02_Guard", 1, 1) == 0 && MAUSL.Conv_Option_GetChosenTimes("A02_Guard", 2, 1) == 0 && MAUSL.Conv_Option_GetChosenTimes("A02_Guard", 3, 1) == 0)
		{
			MAUSL.KeepPhrase(new int[] { 3, 8, 9 });
		}
		else
		{
			// The list is rebuilt when it is empty or fully used. Reaching this branch means at
			// least one chosen count is above 0, so the rebuilt list has one to three entries.
			if (phrase.Count == 0 || nextPhrase >= phrase.Count)
			{
				phrase.Clear();
				if (MAUSL.Conv_Option_GetChosenTimes("A02_Guard", 1, 1) > 0)
				{
					// Example: if option 1 was chosen in levels 1 and 3, the list becomes [4, 6]
					// before the shuffle.
					phrase.Add(4);
				}
				if (MAUSL.Conv_Option_GetChosenTimes("A02_Guard", 2, 1) > 0)
				{
					phrase.Add(5);
				}
				if (MAUSL.Conv_Option_GetChosenTimes("A02_Guard", 3, 1) > 0)
				{
					phrase.Add(6);
				}
				// Reseeds Unity's shared random state with a value from 0 to 99, which also
				// affects any other code that draws from UnityEngine.Random.
				UnityEngine.Random.seed = UnityEngine.Random.Range(0, 100);
				// The comparer returns 1 or -1 at random, so the order differs between rebuilds.
				phrase.Sort((int x, int y) => UnityEngine.Random.value >= 0.5f ? 1 : -1);
				nextPhrase = 0;
			}
			// Keeps phrase 3, the current list entry, then phrase 7. For example, with the list
			// [6, 4], the first call keeps 3, 6, 7 and the second keeps 3, 4, 7. On the third call
			// nextPhrase equals 2, so the list is rebuilt.
			MAUSL.KeepPhrase(new int[] { 3, phrase[nextPhrase], 7 });
			// Advancing after use means each entry is kept once before the list is reshuffled.
			nextPhrase++;
		}
	}

	public void Conv_A02_Guard_Lv3_Ch2_3()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch2_4()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch2_5()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch2_6()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch2_7()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch2_8()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch2_9()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch3_1()
	{
	}

	public void Conv_A02_Guard_Lv3_Ch3_2()
	{
	}

	public void Conv_A02_Guard_Lv4()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch1_1()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch1_2()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch1_3()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch1_4()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch1_5()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch1_6()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch1_7()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch2_1()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch2_2()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch2_3()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch2_4()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch2_5()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch2_6()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch3_1()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch3_2()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch3_3()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch3_4()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch4_1()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch4_2()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch4_3()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch4_4()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch5_1()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch5_2()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch5_3()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch5_4()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch5_5()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch6_1()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch6_2()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch6_3()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch6_4()
	{
	}

	public void Conv_A02_Guard_Lv4_Ch6_5()
	{
	}

	public void Conv_A02_Guard_Lv5()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch1_1()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch1_2()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch1_3()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch1_4()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch1_5()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch1_6()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch2_1()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch2_2()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch2_3()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch2_4()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch2_5()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch3_1()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch3_2()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch3_3()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch3_4()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch4_1()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch4_2()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch4_3()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch4_4()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch4_5()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch5_1()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch5_2()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch5_3()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch5_4()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch5_5()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch6_1()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch6_2()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch6_3()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch6_4()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch6_5()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch7_1()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch7_2()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch7_3()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch7_4()
	{
	}

	public void Conv_A02_Guard_Lv5_Ch7_5()
	{
	}

	public void Conv_A02_Guard_Lv6()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch1_1()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch1_2()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch1_3()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch1_4()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch1_5()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch1_6()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch1_7()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch1_8()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch1_9()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch1_10()
	{
		// Recorded as a progress incident when row 10 of Lv6 Ch1 is reached.
		MAUSL.SetProgressIncident("AP_AskGuardAboutPig");
	}

	public void Conv_A02_Guard_Lv6_Ch2_1()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch2_2()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch2_3()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch2_4()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch2_5()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch2_6()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch2_7()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch3_1()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch3_2()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch3_3()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch3_4()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch3_5()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch4_1()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch4_2()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch4_3()
	{
	}

	public void Conv_A02_Guard_Lv6_Ch4_4()
	{
	}
}
