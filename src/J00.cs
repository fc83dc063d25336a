/*
 * Provides the examine and combine handlers for a set of inventory items, one section per item,
 * with each handler named after its item, trigger and row. Most handlers read an incident state
 * and pick a single row with KeepPhrase. Others skip rows and insert text-only rows taken from
 * another scene's dialog entries. Handlers numbered 90 pull in rows from other entries. Three
 * coroutines lock input, play an overlay video, advance the dialog, update incidents, close
 * viewports and record a progress incident. TakeArrow leaves input locked until an InventoryClosed
 * event reaches OnTakeArrowEnds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class J00 : MonoBehaviour
{
		public void J00_OnOpen() { }
		public void J00_OnOpen_OnOpen() { }

		// --------------------------------------------------
		// Key (church)
		// --------------------------------------------------

		public void J00_KeyChurch() { }
		public void J00_KeyChurch_OnOpen() { }
		public void J00_KeyChurch_OnOpen_Enable_90()
		{
				// Brings in the J08 Shield/Key/Enable rows.
				MAUSL.InsertRowsTextOnly ("J08", "Shield", "Key", "Enable");
		}
		public void J00_KeyChurch_OnOpen_BootsCrossbow_2() { }
		public void J00_KeyChurch_OnOpen_LeatherStripes_2() { }

		// --------------------------------------------------
		// Crossbow
		// --------------------------------------------------

		public void J00_Crossbow() { }
		public void J00_Crossbow_OnOpen() { }
		public void J00_Crossbow_OnOpen_Enable_2() { }
		public void J00_Crossbow_OnOpen_Quiver_2() { }
		// If Arrow is rejected
		public void J00_Crossbow_OnOpen_Arrow_2() {
				// NotTaken keeps row 2, and any other J00_Glove state keeps row 4.
				if (MAUSL.CheckIncidentState ("J00_Glove", "NotTaken"))
						MAUSL.KeepPhrase (new int[] { 2 });
				else
						MAUSL.KeepPhrase (new int[] { 4 });
		}
		public void J00_Crossbow_OnOpen_Arrow_4() { }
		public void J00_Crossbow_OnOpen_Handsaw_2() { }
		public void J00_Crossbow_Trigger() { }
		public void J00_Crossbow_Trigger_Enable_2() { }

		// --------------------------------------------------
		// Quiver
		// --------------------------------------------------

		public void J00_Quiver() { }
		public void J00_Quiver_OnOpen() { }
		public void J00_Quiver_OnOpen_Enable_2() { }
		public void J00_Quiver_OnOpen_Arrow_2() { }
		public void J00_Quiver_OnOpen_KeyChurchRadishRingMarbleLeatherStripesTubeGloveFlaskNoteChurch_2() { }
		public void J00_Quiver_OnOpen_Handsaw_90()
		{
				// Using the handsaw on the quiver replays the Crossbow's Handsaw rows.
				MAUSL.PlayRows ("Item", "Crossbow", "OnOpen", "Handsaw");
		}
		public void J00_Quiver_OnOpen_ReelChurch_2()
		{
				// Only while J00_Arrow is NotTaken does the take sequence run. Input is locked
				// here, and OnTakeArrowEnds unlocks it later. Any other state just keeps row 4.
				if (MAUSL.GetCurrentIncidentState("J00_Arrow") == "NotTaken")
			  {
						MAUSL.LockInputAndHideCursor();
						MAUSL.KeepPhrase(new int[] {2});
						StartCoroutine(TakeArrow());
				}
				else
						MAUSL.KeepPhrase(new int[] {4});
		}

		private IEnumerator TakeArrow()
		{
				// Waits for the VJ_ArrowReel video to finish before advancing the dialog.
				yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VJ_ArrowReel", false, null));
				MAUSL.GoToNextDialogRow();
				// The listener is registered after the video, so input stays locked until the
				// inventory is next closed.
				MAUMessaging.AddListener(GameEvent.InventoryClosed, OnTakeArrowEnds, true);
				MAUSL.SetIncident("J00_Arrow", "Taken", false);
		}

		private bool OnTakeArrowEnds(GameEvent gameEvent, object[] param){
				// This is where the lock from J00_Quiver_OnOpen_ReelChurch_2 is released.
				MAUSL.UnlockInputAndShowCursor();
				MAUSL.CloseAllViewports();
				MAUSL.SetProgressIncident("JP_GetItemArrow");
				return false;
		}

		public void J00_Quiver_OnOpen_ReelChurch_4() { }
		public void J00_Quiver_G() { }
		public void J00_Quiver_G_Enable_2() { }

		// --------------------------------------------------
		// Boots
		// --------------------------------------------------

		public void J00_Boots() { }
		public void J00_Boots_OnOpen() { }
		public void J00_Boots_OnOpen_Enable_2() {
				// Maps the five boots states to rows 2, 4, 6, 8 and 10. A state outside these
				// keeps no row.
				if(MAUSL.CheckIncidentState("J00_Boots", "OneWhole"))
						MAUSL.KeepPhrase (new int[] { 2 });
				else if(MAUSL.CheckIncidentState("J00_Boots", "OneCut"))
						MAUSL.KeepPhrase (new int[] { 4 });
				else if(MAUSL.CheckIncidentState("J00_Boots", "TwoWhole"))
						MAUSL.KeepPhrase (new int[] { 6 });
				else if(MAUSL.CheckIncidentState("J00_Boots", "TwoMixed"))
						MAUSL.KeepPhrase (new int[] { 8 });
				else if(MAUSL.CheckIncidentState("J00_Boots", "TwoCut"))
						MAUSL.KeepPhrase (new int[] { 10 });
		}
		public void J00_Boots_OnOpen_Enable_4() { }
		public void J00_Boots_OnOpen_Enable_6() { }
		public void J00_Boots_OnOpen_Enable_8() { }
		public void J00_Boots_OnOpen_Enable_10() { }
		public void J00_Boots_OnOpen_Enable_90() { }
		public void J00_Boots_OnOpen_Handsaw_2() {
				// OneWhole moves to OneCut using VJ_Cut1Boot. TwoWhole moves to TwoCut using
				// VJ_Cut2Boot, and TwoMixed moves to TwoCut using VJ_Cut1Boot. OneCut and TwoCut
				// only keep their row.
				switch (MAUSL.GetCurrentIncidentState ("J00_Boots")) {
				case "OneWhole":
						MAUSL.KeepPhrase(new int[] {2});
						StartCoroutine(CutBootsAndAdjustIncident("OneCut", "VJ_Cut1Boot"));
						break;
				case "OneCut":
						MAUSL.KeepPhrase(new int[] {4});
						break;
				case "TwoWhole":
						MAUSL.KeepPhrase(new int[] {6});
						StartCoroutine(CutBootsAndAdjustIncident("TwoCut", "VJ_Cut2Boot"));
						break;
				case "TwoMixed":
						MAUSL.KeepPhrase(new int[] {8});
						StartCoroutine(CutBootsAndAdjustIncident("TwoCut", "VJ_Cut1Boot"));
						break;
				case "TwoCut":
						MAUSL.KeepPhrase(new int[] {10});
						break;
				}
		}

		private IEnumerator CutBootsAndAdjustIncident(string newBootsState, string videoName)
		{
				MAUSL.LockInputAndHideCursor();
				yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine(videoName, false, null));
				// Unlike TakeArrow, input is unlocked as soon as the video ends.
				MAUSL.UnlockInputAndShowCursor();
				MAUSL.GoToNextDialogRow();

				MAUSL.SetIncident ("J00_Boots", newBootsState, false);
				MAUSL.CloseAllViewports ();
				// JP_MultipleCutBothBoots is recorded only on reaching TwoCut, whether from
				// TwoWhole or from TwoMixed.
				if(newBootsState == "TwoCut") {
						MAUSL.SetProgressIncident ("JP_MultipleCutBothBoots");
				}
		}

		public void J00_Boots_OnOpen_Handsaw_4() { }
		public void J00_Boots_OnOpen_Handsaw_6() { }
		public void J00_Boots_OnOpen_Handsaw_8() { }
		public void J00_Boots_OnOpen_Handsaw_10() { }
		public void J00_Boots_OnOpen_Handsaw_90() { }
		public void J00_Boots_OnOpen_LeatherStripes_2()
		{
				// TwoWhole and TwoMixed share row 6. The leather stripes never change the boots
				// state.
				switch (MAUSL.GetCurrentIncidentState ("J00_Boots")) {
				case "OneWhole":
						MAUSL.KeepPhrase(new int[] {2});
						break;
				case "OneCut":
						MAUSL.KeepPhrase(new int[] {4});
						break;
				case "TwoWhole":
				case "TwoMixed":
						MAUSL.KeepPhrase(new int[] {6});
						break;
				case "TwoCut":
						MAUSL.KeepPhrase(new int[] {8});
						break;
				}
		}
		public void J00_Boots_OnOpen_LeatherStripes_4() { }
		public void J00_Boots_OnOpen_LeatherStripes_6() { }
		public void J00_Boots_OnOpen_LeatherStripes_8() { }
		public void J00_Boots_OnOpen_LeatherStripes_90() { }
		public void J00_Boots_OnOpen_Glove_2() { }
		public void J00_Boots_OnOpen_Cape_2() { }
		public void J00_Boots_OnOpen_Cape_90() { }

		// --------------------------------------------------
		// Handsaw
		// --------------------------------------------------

		public void J00_Handsaw() { }
		public void J00_Handsaw_OnOpen() { }
		public void J00_Handsaw_OnOpen_Enable_90()
		{
				// Enable_90 inserts only the text of J02's FullBucket/Handsaw/Enable rows, while
				// Cape_90 below plays those rows.
				MAUSL.InsertRowsTextOnly ("J02", "FullBucket", "Handsaw", "Enable");
		}
		public void J00_Handsaw_OnOpen_Crossbow_2() { }
		public void J00_Handsaw_OnOpen_Cape_90()
		{
				MAUSL.PlayRows ("J02", "FullBucket", "Handsaw", "Enable");
		}
		public void J00_Handsaw_OnOpen_QuiverArrow_2() { }

		// --------------------------------------------------
		// Reel (church)
		// --------------------------------------------------

		public void J00_ReelChurch() { }
		public void J00_ReelChurch_OnOpen() { }
		public void J00_ReelChurch_OnOpen_Enable_90()
		{
				// Brings in J02's MirrorShelf/ReelChurch/Enable rows as text.
				MAUSL.InsertRowsTextOnly ("J02", "MirrorShelf", "ReelChurch", "Enable");
		}
		public void J00_ReelChurch_OnOpen_Crossbow_2() { }
		public void J00_ReelChurch_OnOpen_Tube_2() { }
		public void J00_ReelChurch_OnOpen_Ring_2() { }

		// --------------------------------------------------
		// Arrow
		// --------------------------------------------------

		public void J00_Arrow() { }
		public void J00_Arrow_OnOpen() { }
		public void J00_Arrow_OnOpen_Enable_2() { }
		public void J00_Arrow_OnOpen_Flask_2() { }
		public void J00_Arrow_OnOpen_Note_2() { }
		public void J00_Arrow_OnOpen_InfoDiversion_2() { }

		// --------------------------------------------------
		// Glove
		// --------------------------------------------------

		public void J00_Glove() { }
		public void J00_Glove_OnOpen() { }
		public void J00_Glove_OnOpen_Enable_2()
		{ 
				// When J03_Caytir is No, rows 2 and 4 are replaced by J02's Glove/OnOpen/Enable
				// rows 2 and 4.
				if(MAUSL.GetCurrentIncidentState ("J03_Caytir").Equals ("No")) {
						MAUSL.SkipDialogPhrase(new int[] {2,4});
						MAUSL.InsertRowsTextOnly("J02", "Glove", "OnOpen", "Enable", new int[] {2,4});
				}
		}
		public void J00_Glove_OnOpen_Enable_4() { }
		public void J00_Glove_OnOpen_Tube_2() { }

		// --------------------------------------------------
		// Flask
		// --------------------------------------------------

		public void J00_Flask() { }
		public void J00_Flask_OnOpen() { }
		public void J00_Flask_OnOpen_Enable_2() { }
		public void J00_Flask_OnOpen_Radish_2() { }

		// --------------------------------------------------
		// Radish
		// --------------------------------------------------
		
		public void J00_Radish() { }
		public void J00_Radish_OnOpen() { }
		public void J00_Radish_OnOpen_Enable_2() {
				// Fergus being asleep takes precedence over Callum's state. If Callum is neither
				// Awake nor Asleep, no row is kept.
				if(MAUSL.CheckIncidentState ("J07_Fergus", "Asleep")) {
						MAUSL.SkipDialogPhrase(new int[] {2,4});
						MAUSL.InsertRowsTextOnly("J02", "MirrorShelf", "Radish", "Enable", new int[] {2,4});
				} else {
						switch (MAUSL.GetCurrentIncidentState ("J05_Callum")) {
						case "Awake":
								MAUSL.KeepPhrase (new int[] { 2 });
								break;
						case "Asleep":
								MAUSL.KeepPhrase (new int[] { 4 });
								break;
						}
				}
		}
		public void J00_Radish_OnOpen_Enable_4() { }

		// --------------------------------------------------
		// Tube
		// --------------------------------------------------

		public void J00_Tube() { }
		public void J00_Tube_OnOpen() { }
		public void J00_Tube_OnOpen_Enable_2() {
				// Empty keeps row 2 and any other state keeps row 4. After CombineTubeWithNote,
				// for example, WithNote gives row 4.
				if(MAUSL.CheckIncidentState ("J00_Tube", "Empty")) {
						MAUSL.KeepPhrase(new int[] {2});
				} else {
						MAUSL.KeepPhrase(new int[] {4});
				}
		}
		public void J00_Tube_OnOpen_Enable_4() { }
		public void J00_Tube_OnOpen_NoteChurch_2()
		{
				// A Blank note swaps row 2 for J02's MirrorShelf/Tubes/Note rows 2 and 4. Any
				// other note state keeps row 2 and runs the combination.
				if(MAUSL.CheckIncidentState ("J00_NoteChurch", "Blank")) {
						MAUSL.SkipDialogPhrase(new int[] {2});
						MAUSL.InsertRowsTextOnly("J02", "MirrorShelf", "Tubes", "Note", new int[] {2,4});
				} else {
						MAUSL.KeepPhrase(new int[] {2});
						MAUSL.LockInputAndHideCursor();
						StartCoroutine(CombineTubeWithNote());
				}
		}

		private IEnumerator CombineTubeWithNote()
		{
				yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VJ_TubeNote", false, null));
				// The note becomes Lost and the tube becomes WithNote, so the note's own examine
				// handler no longer sees Blank or Written.
				MAUSL.SetIncident("J00_NoteChurch", "Lost", false);
				MAUSL.SetIncident("J00_Tube", "WithNote", false);
				MAUSL.GoToNextDialogRow();
				// Here the dialog advances before input is unlocked, which is the reverse of
				// CutBootsAndAdjustIncident.
				MAUSL.UnlockInputAndShowCursor();
				MAUSL.CloseAllViewports();
				MAUSL.SetProgressIncident("JP_MultipleTubeNote");
		}

		public void J00_Tube_OnOpen_RingMarble_2() { }

		// --------------------------------------------------
		// Cape
		// --------------------------------------------------

		public void J00_Cape() { }
		public void J00_Cape_OnOpen() { }
		public void J00_Cape_OnOpen_Enable_2() { }
		public void J00_Cape_OnOpen_LeatherStripes_2() { }
		public void J00_Cape_OnOpen_InfoEyesFergus_2() { }
		public void J00_Cape_OnOpen_Boots_2() { }

		// --------------------------------------------------
		// Leather stripes
		// --------------------------------------------------

		public void J00_LeatherStripes() { }
		public void J00_LeatherStripes_OnOpen() { }
		public void J00_LeatherStripes_OnOpen_Enable_2() { }

		// --------------------------------------------------
		// Ring
		// --------------------------------------------------

		public void J00_Ring() { }
		public void J00_Ring_OnOpen() { }
		public void J00_Ring_OnOpen_Enable_90()
		{
				// Inserts rows 2 and 4 of J02's Bellows/Ring/Enable entry.
				MAUSL.InsertRowsTextOnly ("J02", "Bellows", "Ring", "Enable", new int[] {2,4});
		}
		public void J00_Ring_WLFY() { }
		public void J00_Ring_WLFY_Enable_2() { }

		// --------------------------------------------------
		// Marble
		// --------------------------------------------------

		public void J00_Marble() { }
		public void J00_Marble_OnOpen() { }
		public void J00_Marble_OnOpen_Enable_2() { }

		// --------------------------------------------------
		// Note (church)
		// --------------------------------------------------

		public void J00_NoteChurch() { }
		public void J00_NoteChurch_OnOpen() { }
		public void J00_NoteChurch_OnOpen_Enable_2() {
				// A Written note replaces row 2 with row 2 of J02's Shelves/QuillPen entry keyed
				// NoteChurch&InfoEyesFergus.
				if(MAUSL.CheckIncidentState("J00_NoteChurch", "Written")) {
						MAUSL.SkipDialogPhrase(new int[] {2});
						MAUSL.InsertRowsTextOnly("J02", "Shelves", "QuillPen", "NoteChurch&InfoEyesFergus", new int[] {2});				
				}
		}

		// --------------------------------------------------
		// Info ursus bleeds
		// --------------------------------------------------

		public void J00_InfoUrsusBleeds() { }
		public void J00_InfoUrsusBleeds_OnOpen() { }
		public void J00_InfoUrsusBleeds_OnOpen_Enable_90()
		{
				// Inserts row 2 of J08's Ursus/Blood/Enable entry.
				MAUSL.InsertRowsTextOnly ("J08", "Ursus", "Blood", "Enable", new int[] {2});
		}

		// --------------------------------------------------
		// Info well
		// --------------------------------------------------

		public void J00_InfoWell() { }
		public void J00_InfoWell_OnOpen() { }
		public void J00_InfoWell_OnOpen_Enable_2() { }

		// --------------------------------------------------
		// Info free Fergus
		// --------------------------------------------------

		public void J00_InfoFreeFergus() { }
		public void J00_InfoFreeFergus_OnOpen() { }
		public void J00_InfoFreeFergus_OnOpen_Enable_2() { }

		// --------------------------------------------------
		// Info eyes Fergus
		// --------------------------------------------------

		public void J00_InfoEyesFergus() { }
		public void J00_InfoEyesFergus_OnOpen() { }
		public void J00_InfoEyesFergus_OnOpen_Enable_90()
		{
				// Brings in J07's Fergus/Eyes/Enable rows.
				MAUSL.InsertRowsTextOnly ("J07", "Fergus", "Eyes", "Enable");
		}

		// --------------------------------------------------
		// Info diversion
		// --------------------------------------------------

		public void J00_InfoDiversion() { }
		public void J00_InfoDiversion_OnOpen() { }
		public void J00_InfoDiversion_OnOpen_Enable_2() { }
}
