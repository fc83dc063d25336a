/*
 * Runs the reception conversation through per-row handlers whose names follow a Lv/Ch/row pattern.
 * When it opens, input is unlocked and the I06_ConvReception incident is set to JustExit. Most
 * row-2 handlers then choose which later rows to skip. They decide from how often an option has
 * been chosen, or from whether the Pendrive was used with TVSet_USBSPort. The Lv1 Ch2, Ch3 and Ch4
 * handlers raise a viewport-manager flag, and Lv1 clears it again. In Lv2, Samantha's InGestos
 * parameter is switched on in one row and switched back off by SamanthaReturnsToIdle once a later
 * row ends.
 */
using UnityEngine;

public class I06_Reception : MonoBehaviour
{
		// ------------
		// Conversation
		// ------------

		public void Conv_I06_Reception() { }
		public void Conv_I06_Reception_OnOpen()
		{
				MAUSL.UnlockInputAndShowCursor ();
				MAUSL.SetIncident ("I06_ConvReception", "JustExit", false);
		}

		public void Conv_I06_Reception_Lv1() {
				// Little fix to avoid other viewport interruption
				if (MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation) {
						// Clears the flag raised by the Ch2, Ch3 and Ch4 row-2 handlers, so each
						// new pass through Lv1 starts with it off.
						MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = false;
				}
		}
		public void Conv_I06_Reception_Lv1_Ch1_1() { }
		public void Conv_I06_Reception_Lv1_Ch1_2()
		{
				// After the second row of choice 1, the conversation moves to level 2, where
				// Conv_I06_Reception_Lv2 prunes the options.
				MAUSL.Conv_SetNextLevel (2);
		}
		public void Conv_I06_Reception_Lv1_Ch2_1() { }
		public void Conv_I06_Reception_Lv1_Ch2_2()
		{
				// Little fix to avoid other viewport interruption
				MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = true;

				// Next phrase is fixed, no more RNG
				if (MAUSL.Conv_Option_GetChosenTimes ("I06_Reception", 1, 2) > 1) {
						// A count of 1 skips row 8, so rows 4 and 6 play. A count of 2 or more
						// skips rows 4 and 6, leaving row 8.
						MAUSL.SkipDialogPhrase (new int[] { 4, 6 });
				} else {
						MAUSL.SkipDialogPhrase (new int[] { 8 });
				}
		}
		public void Conv_I06_Reception_Lv1_Ch2_4() { }
		public void Conv_I06_Reception_Lv1_Ch2_6() { }
		public void Conv_I06_Reception_Lv1_Ch2_8() { }
		public void Conv_I06_Reception_Lv1_Ch3_1() { }
		public void Conv_I06_Reception_Lv1_Ch3_2()
		{
				// Little fix to avoid other viewport interruption
				MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = true;

				// There is no else branch. On a count of 1, rows 4 and 6 both play. From 2 on,
				// they are skipped and Ch2's row 8 plays in their place.
				if (MAUSL.Conv_Option_GetChosenTimes ("I06_Reception", 1, 3) > 1) {
						MAUSL.SkipDialogPhrase (new int[] { 4, 6 });
						// Force the [Ch2, 8] reaction if Ch3 is chosen twice
						MAUSL.PlayRows ("Conv", "I06_Reception", "Lv1", "Ch2", new int[] { 8 });
				}
		}
		public void Conv_I06_Reception_Lv1_Ch3_4() { }
		public void Conv_I06_Reception_Lv1_Ch3_6() { }
		public void Conv_I06_Reception_Lv1_Ch4_1() { }
		public void Conv_I06_Reception_Lv1_Ch4_2()
		{
				// Little fix to avoid other viewport interruption
				MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = true;

				// Pendrive with usb, Exit response
				if (MAUSL.Item_GetUsedTimesWith ("Pendrive", "TVSet_USBSPort", false) > 0) {
						// Once the Pendrive has been used with the port, rows 4 and 6 are skipped,
						// so row 10 is the reply.
						MAUSL.SkipDialogPhrase (new int[] { 4, 6 });
				} else {
						// Without that use, row 10 is always skipped. On a count of 2 or more,
						// Ch2's row 8 also plays and rows 4 and 6 are skipped.
						if (MAUSL.Conv_Option_GetChosenTimes ("I06_Reception", 1, 4) > 1) {
								// Force the [Ch2, 8] reaction if Ch4 is chosen twice
								MAUSL.PlayRows ("Conv", "I06_Reception", "Lv1", "Ch2", new int[] { 8 });
								// Then, remove the reaction for troll
								MAUSL.SkipDialogPhrase (new int[] { 4, 6 });
						}

						// Skip the usb extra line
						MAUSL.SkipDialogPhrase (new int[] { 10 });
				}
		}
		public void Conv_I06_Reception_Lv1_Ch4_4() { }
		public void Conv_I06_Reception_Lv1_Ch4_6() { }
		public void Conv_I06_Reception_Lv1_Ch4_10() { }

		/// <summary>
		/// Called only through ExecuteOnCurrentRowEnds, from Ch1_12, Ch2_12 and Ch3_14. It undoes
		/// the InGestos true set in an earlier row of the same choice.
		/// </summary>
		private void SamanthaReturnsToIdle ()
		{
				MAUSL.SetAnimParameter ("SamanthaP", "InGestos", "B", "false");
		}

		public void Conv_I06_Reception_Lv2() {
				// Disable pendrive if: is taken alone or already used
				if (MAUSL.GetActivatedTimes ("JapaneseCard_Item") == 0 || MAUSL.Conv_Option_GetChosenTimes ("I06_Reception", 2, 3) > 0) {
						MAUSL.Conv_RemoveOption ("3");
				}

				// Pendrive disabled in the original INSERT 1 response
				if (MAUSL.Item_GetUsedTimesWith ("Pendrive", "TVSet_USBSPort", false) > 0) {
						// After the Pendrive has been used with the port, option 1 is removed as
						// well.
						MAUSL.Conv_RemoveOption ("1");
				}
		}

		public void Conv_I06_Reception_Lv2_Enable_2() {
				// Plays rows 2 and 3 of I05_Reception's Lv2 Enable entry only while no level-2
				// choice has been recorded.
				if (MAUSL.Conv_Level_GetChosenTimes ("I06_Reception", 2) == 0) {
						MAUSL.PlayRows ("Conv", "I05_Reception", "Lv2", "Enable", new int[] { 2, 3 });
				}
		}
	
		// First time

		public void Conv_I06_Reception_Lv2_Ch1_1() { }
		public void Conv_I06_Reception_Lv2_Ch1_2()
		{
				// A count of exactly 1 skips rows 10 and 12, so rows 4, 6 and 8 play. Any other
				// count skips those three and plays rows 10 and 12.
				if (MAUSL.Conv_Option_GetChosenTimes ("I06_Reception", 2, 1) == 1) {
						MAUSL.SkipDialogPhrase (new int[] { 10, 12 });
				} else {
						MAUSL.SkipDialogPhrase (new int[] { 4, 6, 8 });
				}
		}
		public void Conv_I06_Reception_Lv2_Ch1_4() {
		}
		public void Conv_I06_Reception_Lv2_Ch1_6() { }
		public void Conv_I06_Reception_Lv2_Ch1_8()
		{
				MAUSL.SetAnimParameter ("SamanthaP", "InGestos", "B", "true");
		}
		public void Conv_I06_Reception_Lv2_Ch1_10() { }
		public void Conv_I06_Reception_Lv2_Ch1_12()
		{
				// The reset is deferred until this row finishes, so the gesture lasts through the
				// row.
				MAUSL.ExecuteOnCurrentRowEnds (this.SamanthaReturnsToIdle);
		}

		// Second time

		public void Conv_I06_Reception_Lv2_Ch2_1() { }
		public void Conv_I06_Reception_Lv2_Ch2_2()
		{
				if (MAUSL.Item_GetUsedTimesWith ("Pendrive", "TVSet_USBSPort", false) > 0) {
						// With the Pendrive used, rows 6 and 12 remain: the gesture turns on in 6
						// and off after 12. Otherwise rows 4 and 10 remain and no gesture plays.
						MAUSL.SkipDialogPhrase (new int[] { 4, 10 });
				} else {
						MAUSL.SkipDialogPhrase (new int[] { 6, 12 });
				}
		}
		public void Conv_I06_Reception_Lv2_Ch2_4() { }
		public void Conv_I06_Reception_Lv2_Ch2_6()
		{
				MAUSL.SetAnimParameter ("SamanthaP", "InGestos", "B", "true");
		}
		public void Conv_I06_Reception_Lv2_Ch2_8() { }
		public void Conv_I06_Reception_Lv2_Ch2_10() { }
		public void Conv_I06_Reception_Lv2_Ch2_12()
		{
				MAUSL.ExecuteOnCurrentRowEnds (this.SamanthaReturnsToIdle);
		}

		// Third time

		public void Conv_I06_Reception_Lv2_Ch3_1() { }
		public void Conv_I06_Reception_Lv2_Ch3_2() { }
		public void Conv_I06_Reception_Lv2_Ch3_4()
		{
				MAUSL.SetAnimParameter ("SamanthaP", "InGestos", "B", "true");
		}
		public void Conv_I06_Reception_Lv2_Ch3_6() { }
		public void Conv_I06_Reception_Lv2_Ch3_8() { }
		public void Conv_I06_Reception_Lv2_Ch3_10() { }
		public void Conv_I06_Reception_Lv2_Ch3_12() { }
		public void Conv_I06_Reception_Lv2_Ch3_14()
		{
				MAUSL.ExecuteOnCurrentRowEnds (this.SamanthaReturnsToIdle);
				// Besides resetting the gesture, this closing row sets the I06_Burrito incident to
				// AskedFor.
				MAUSL.SetIncident ("I06_Burrito", "AskedFor", false);
		}
}
