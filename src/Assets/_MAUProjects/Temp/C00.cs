/*
 * Game-script handlers for the C00 chapter: public methods named after hotspots, dialog rows and
 * item-combination actions read and write named incident states through MAUSL, and use them to
 * choose which dialog phrases to keep, to enable hotspots or actions, and to start overlay videos.
 * The class has no fields, so all shared state lives in those incidents. Any handler that locks
 * input before a video relies on the video's completion callback to unlock it again. Filling the
 * box runs CheckEndOfChapter, and when the chapter's three conditions hold, Show_EndOfChapter
 * closes the UI, fades out, plays the outro video, hands control to player 1 and opens the next
 * scene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Most handlers below have empty bodies; only those with code change state, choose phrases or
/// start videos.
/// </summary>
public class C00 : MonoBehaviour
{
	#region Initialization

	// Use this for initialization
	public C00 ()
	{
	}

	/// <summary>
	/// Returns whether the chapter is complete, and starts the ending sequence as a side effect
	/// when it is. onVC_FillingBoxEnds uses the return value to skip its own close-up coroutine, so
	/// the two sequences never run together.
	/// </summary>
	public bool CheckEndOfChapter ()
	{
		// All three incidents must hold at once. For example, if the box is TakenFull and the
		// certificate is Taken but the SD card is still TakenNoPics, the method returns false and
		// nothing starts.
		if (MAUSL.CheckIncidentState ("C00_Box", "TakenFull") && MAUSL.CheckIncidentState ("C00_SDCardJohn", "TakenPics") && MAUSL.CheckIncidentState ("C00_CertificateJohn", "Taken")) {
			// Recorded before the coroutine starts so that RunEndOfChapter can replay the ending
			// later from this incident alone.
			MAUSL.SetIncident ("C00_EndOfChapter", "True", false);
			StartCoroutine (Show_EndOfChapter ());
			return true;
		}
		return false;

	}

	/// <summary>
	/// Ending sequence that runs as a Unity coroutine, so it must be started with StartCoroutine.
	/// Input stays locked from the first step, and nothing in this method unlocks it.
	/// </summary>
	IEnumerator Show_EndOfChapter ()
	{
		MAUSL.LockInputAndHideCursor ();
		// An open conversation is closed with Conv_Exit alone. Otherwise the balloon and narrator
		// dialogs and the item windows are closed, and after half a second the viewports are
		// closed through a nested coroutine that is awaited to completion.
		if (MAUDialogManager.Instance.IsShowingConversation) {
			MAUSL.Conv_Exit ();
		} else {
			MAUSL.BallonDialogHide ();
			MAUSL.GodDialogHide ();
			MAUSL.CloseAllItemToUseWithWindows ();
			yield return new WaitForSeconds (0.5f);
			yield return StartCoroutine (MAUSL.CloseAllViewports_Coroutine ());
		}
		// In the non-conversation branch, at least 1.25 s pass before the fade starts: 0.5 s, then
		// the viewport coroutine, then 0.75 s.
		yield return new WaitForSeconds (0.75f);
		MAUWorld.Instance.Veil.FadeOut (1f, 0f);
		// The one-second wait matches the first argument of the FadeOut call above, so the video
		// starts only after that delay.
		yield return new WaitForSeconds (1f);
		// Cleared before the outro video so that the end of any dialog does not bring the
		// inventory back during the transition.
		MAUInventoryManager.Instance.CurrentInventory.ShowInventoryOnDialogEnds = false;
		// Waits for the full-screen video coroutine to finish before any of the level hand-off
		// below runs.
		yield return StartCoroutine (MAUSL.ShowVideoFullScreen_Coroutine ("VC_Outro", true));
		MAUInventoryManager.Instance.SetButtonsMode (PlayerButtonsMode.Single);
		// Control is handed to player 1 both through the world's next-level call and by setting
		// CurrentPlayerControl directly, before the scene change.
		MAUWorld.Instance.GiveNextLevelControlToPlayerNumber (1);
		MAUWorld.Instance.CurrentPlayerControl = 1;
		MAUSL.OpenScene ("D01_MainEntrance|0", true);
		// The achievement counter is incremented only after the scene open has been requested, as
		// the very last step.
		MAUAchievementsManager.IncrementIncident ("BLOCK_C_FINISHED", 1);
	}

	/// <summary>
	/// Replays the ending sequence only if CheckEndOfChapter has already recorded C00_EndOfChapter
	/// as True; otherwise the call does nothing.
	/// </summary>
	public void RunEndOfChapter ()
	{
		if (MAUSL.CheckIncidentState ("C00_EndOfChapter", "True")) {
			StartCoroutine (Show_EndOfChapter ());
		}
	}

	
	#endregion

	#region Unity_C00

	// Hotspot

	public void C00_OnOpen ()
	{
		
	}

	// Hotspot

	public void C00_OnOpen_OnOpen ()
	{
		
	}

	// Hotspot

	public void C00_CertificatePauline ()
	{
		
	}

	// Hotspot

	public void C00_CertificatePauline_OnOpen ()
	{
		
	}

	// Row

	public void C00_CertificatePauline_OnOpen_Enable_2 ()
	{
		
	}

	// Action

	public void C00_CertificatePauline_OnOpen_SDCardPauline_2 ()
	{
		// When the incident is not TakenPics, phrase 2 is kept; otherwise phrase 4. Note that this
		// check uses the key SDCardPauline rather than the C00_-prefixed key used elsewhere in the
		// file.
		if (!MAUSL.CheckIncidentState ("SDCardPauline", "TakenPics")) {
			MAUSL.KeepPhrase (2);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_CertificatePauline_OnOpen_SDCardPauline_4 ()
	{
		
	}

	// Action

	public void C00_CertificatePauline_OnOpen_PipePauline_2 ()
	{
		if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenNoB")) {
			MAUSL.KeepPhrase (2);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_CertificatePauline_OnOpen_PipePauline_4 ()
	{
		
	}

	// Action

	public void C00_CertificatePauline_OnOpen_Magnifier_2 ()
	{
		
	}

	// Hotspot

	public void C00_CertificateJohnC ()
	{
		
	}

	// Hotspot

	public void C00_CertificateJohnC_OnOpen ()
	{
		
	}

	// Row

	public void C00_CertificateJohnC_OnOpen_Enable_2 ()
	{
		// The SDCardJohnC action on this hotspot is enabled only while C00_PipeJohn is TakenNoB,
		// and disabled in every other pipe state.
		MAUSL.HotspotActionEnabled ("SDCardJohnC", "CertificateJohnC_OnOpen", MAUSL.CheckIncidentState ("C00_PipeJohn", "TakenNoB"));
	}

	// Action

	public void C00_CertificateJohnC_OnOpen_AntiqueCard_2 ()
	{
		
	}

	// Action

	public void C00_CertificateJohnC_OnOpen_AntiqueCard_4 ()
	{
		
	}

	// Action

	public void C00_CertificateJohnC_OnOpen_SDCardJohnC_2 ()
	{
		// Only the NotTaken pipe state marks the SD card as forbidden here; other states leave the
		// action as it is.
		if (MAUSL.CheckIncidentState ("C00_PipeJohn", "NotTaken")) {
			MAUSL.ShowForbidden ("SDCardJohnC");
		}
	}

	// Hotspot

	public void C00_PipePauline ()
	{
		
	}

	// Hotspot

	public void C00_PipePauline_OnOpen ()
	{
		// Ink and Brush are usable on the pipe only while it is TakenNoB. Once it moves to TakenB
		// or TakenFixed, both actions are disabled each time this hotspot opens.
		MAUSL.HotspotActionEnabled ("Ink", "PipePauline_OnOpen", MAUSL.CheckIncidentState ("C00_PipePauline", "TakenNoB"));
		MAUSL.HotspotActionEnabled ("Brush", "PipePauline_OnOpen", MAUSL.CheckIncidentState ("C00_PipePauline", "TakenNoB"));
	}

	// Row

	public void C00_PipePauline_OnOpen_Enable_2 ()
	{
		// The B item hotspot exists only in the TakenB and TakenFixed states. The phrase choice
		// then maps TakenNoB to 2 and TakenB to 4, and falls through to 6 for anything else, which
		// includes TakenFixed.
		if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenB") || MAUSL.CheckIncidentState ("C00_PipePauline", "TakenFixed")) {
			MAUSL.EnableHotspot ("PipePauline_B_Item");
		} else {
			MAUSL.DisableHotspot ("PipePauline_B_Item");
		}
		if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenNoB")) {
			MAUSL.KeepPhrase (2);
		} else if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenB")) {
			MAUSL.KeepPhrase (4);
		} else {
			MAUSL.KeepPhrase (6);
		}
	}

	// Action

	public void C00_PipePauline_OnOpen_Enable_4 ()
	{
		
	}

	// Action

	public void C00_PipePauline_OnOpen_Enable_6 ()
	{
		
	}

	// Action

	public void C00_PipePauline_OnOpen_Ink_2 ()
	{
		
	}

	// Action

	public void C00_PipePauline_OnOpen_Brush_2 ()
	{
		
	}

	// Action

	public void C00_PipePauline_OnOpen_BarringtonBPauline_2 ()
	{
		
	}

	// Action

	public void C00_PipePauline_OnOpen_HammerNormalHammerNylon_2 ()
	{
		
	}

	// Action

	public void C00_PipePauline_OnOpen_Fixative_2 ()
	{
		// In the TakenB state both phrases 3 and 4 are kept; 3 matches the suffix of
		// C00_PipePauline_OnOpen_Fixative_3, which starts the fixative video. TakenNoB keeps only
		// 2, and any other state keeps 6.
		if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenNoB")) {
			MAUSL.KeepPhrase (2);
		} else if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenB")) {
			MAUSL.KeepPhrase (3, 4);
		} else {
			MAUSL.KeepPhrase (6);
		}
	}

	// Action

	public void C00_PipePauline_OnOpen_Fixative_3 ()
	{
		// Cursor and input are locked separately here rather than through LockInputAndHideCursor.
		// OnVC_PipeFixativeEnds undoes exactly these two settings, so the pairing must be kept if
		// either side changes.
		MAUSL.CursorHide ();
		MAUWorld.Instance.LockInput = true;
		MAUSL.OverlapVideoInViewport ("VC_PipeFixative", true, OnVC_PipeFixativeEnds);
	}

	void OnVC_PipeFixativeEnds ()
	{
		// Setting TakenFixed moves later pipe checks to their else branches. For example,
		// C00_PipePauline_OnOpen_Enable_2 will then keep phrase 6 and still enable the B item
		// hotspot.
		MAUSL.SetIncident ("C00_PipePauline", "TakenFixed", false);
		MAUSL.CursorShow ();
		MAUWorld.Instance.LockInput = false;
		MAUSL.SetProgressIncident ("CP_MultiplePipeFixative");
	}

	// Action

	public void C00_PipePauline_OnOpen_Fixative_4 ()
	{
		
	}

	// Action

	public void C00_PipePauline_OnOpen_Fixative_6 ()
	{
		
	}

	// Action

	public void C00_PipePauline_OnOpen_CertificatePauline_90 ()
	{
		// Delegates to the rows defined under CertificatePauline's OnOpen for PipePauline, so
		// using the two items either way round plays the same dialog.
		MAUSL.PlayRows ("Item", "CertificatePauline", "OnOpen", "PipePauline");
	}

	// Hotspot

	public void C00_PipePauline_B ()
	{
		
	}

	// Row

	public void C00_PipePauline_B_Enable_2 ()
	{
		// TakenB keeps phrase 2; every other pipe state, including TakenFixed, keeps 4.
		if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenB")) {
			MAUSL.KeepPhrase (2);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_PipePauline_B_Enable_4 ()
	{
		
	}

	// Hotspot

	public void C00_PipeJohn ()
	{
		
	}

	// Hotspot

	public void C00_PipeJohn_OnOpen ()
	{
		
	}

	// Row

	public void C00_PipeJohn_OnOpen_Enable_2 ()
	{
		// Three cases. If the pipe is TakenNoB, phrase 6 is always kept, together with 2 or 4
		// depending on whether C02_PipeLaptop is NotDone. On the first open in any other state,
		// phrases 8 and 10 are kept and the counter incident is flipped to NextTimes, so every
		// later open keeps only 10.
		if (MAUSL.CheckIncidentState ("C00_PipeJohn", "TakenNoB")) {
			if (MAUSL.CheckIncidentState ("C02_PipeLaptop", "NotDone")) {
				MAUSL.KeepPhrase (2, 6);
			} else {
				MAUSL.KeepPhrase (4, 6);
			}
		} else if (MAUSL.CheckIncidentState ("C00_PipeJohnOnOpenTimes", "FirstTime")) {
			MAUSL.KeepPhrase (8, 10);
			MAUSL.SetIncident ("C00_PipeJohnOnOpenTimes", "NextTimes", false);
		} else {
			MAUSL.KeepPhrase (10);
		}
	}

	// Action

	public void C00_PipeJohn_OnOpen_Enable_4 ()
	{
		
	}

	// Action

	public void C00_PipeJohn_OnOpen_Enable_6 ()
	{
		
	}

	// Action

	public void C00_PipeJohn_OnOpen_Enable_8 ()
	{
	
	}

	// Action

	public void C00_PipeJohn_OnOpen_Enable_10 ()
	{
		
	}

	// Action

	public void C00_PipeJohn_OnOpen_TissuePaper_2 ()
	{
		// TakenNoB keeps phrase 2; any other pipe state keeps 4.
		if (MAUSL.CheckIncidentState ("C00_PipeJohn", "TakenNoB")) {
			MAUSL.KeepPhrase (2);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_PipeJohn_OnOpen_TissuePaper_4 ()
	{
		
	}

	// Action

	public void C00_PipeJohn_OnOpen_AntiqueCard_2 ()
	{
		// Phrase 2 is kept in both branches; only the follow-up differs, 4 for a TakenNoB pipe and
		// 6 otherwise.
		if (MAUSL.CheckIncidentState ("C00_PipeJohn", "TakenNoB")) {
			MAUSL.KeepPhrase (2, 4);
		} else {
			MAUSL.KeepPhrase (2, 6);
		}
	}

	// Action

	public void C00_PipeJohn_OnOpen_AntiqueCard_4 ()
	{
		
	}

	// Action

	public void C00_PipeJohn_OnOpen_AntiqueCard_6 ()
	{
		
	}

	// Action

	public void C00_PipeJohn_OnOpen_BarringtonBJohn_2 ()
	{
		
	}

	// Action

	public void C00_PipeJohn_OnOpen_BarringtonBJohn_4 ()
	{
		
	}
	
	// Hotspot

	public void C00_BarringtonBPauline ()
	{
		
	}

	// Hotspot

	public void C00_BarringtonBPauline_OnOpen ()
	{
		// These three actions depend on the state of C00_PipePauline, not on BarringtonBPauline
		// itself, so they switch off together once the pipe leaves TakenNoB.
		MAUSL.HotspotActionEnabled ("Ink", "BarringtonBPauline_OnOpen", MAUSL.CheckIncidentState ("C00_PipePauline", "TakenNoB"));
		MAUSL.HotspotActionEnabled ("Brush", "BarringtonBPauline_OnOpen", MAUSL.CheckIncidentState ("C00_PipePauline", "TakenNoB"));
		MAUSL.HotspotActionEnabled ("Fixative", "BarringtonBPauline_OnOpen", MAUSL.CheckIncidentState ("C00_PipePauline", "TakenNoB"));
	}

	// Row

	public void C00_BarringtonBPauline_OnOpen_Enable_2 ()
	{
		
	}

	// Action

	public void C00_BarringtonBPauline_OnOpen_BrushInk_2 ()
	{
		
	}

	// Action

	public void C00_BarringtonBPauline_OnOpen_Fixative_2 ()
	{
		
	}

	// Action

	public void C00_BarringtonBPauline_OnOpen_Magnifier_2 ()
	{
		
	}

	// Action

	public void C00_BarringtonBPauline_OnOpen_PipePauline_90 ()
	{
		// Reuses PipePauline's OnOpen rows for BarringtonBPauline, so the combination plays one
		// dialog whichever item is opened.
		MAUSL.PlayRows ("Item", "PipePauline", "OnOpen", "BarringtonBPauline");
	}

	// Hotspot

	public void C00_BarringtonBJohn ()
	{
		
	}

	// Hotspot

	public void C00_BarringtonBJohn_OnOpen ()
	{
		
	}

	// Row

	public void C00_BarringtonBJohn_OnOpen_Enable_2 ()
	{
		
	}

	// Action

	public void C00_BarringtonBJohn_OnOpen_PipeJohn_2 ()
	{
		// Same split as the other PipeJohn checks: TakenNoB keeps 2, anything else keeps 4.
		if (MAUSL.CheckIncidentState ("C00_PipeJohn", "TakenNoB")) {
			MAUSL.KeepPhrase (2);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_BarringtonBJohn_OnOpen_PipeJohn_4 ()
	{
	
	}

	// Hotspot

	public void C00_SDCardPauline ()
	{
		
	}

	// Hotspot

	public void C00_SDCardPauline_OnOpen ()
	{
		
	}

	// Row

	public void C00_SDCardPauline_OnOpen_Enable_2 ()
	{
		
	}

	// Action

	public void C00_SDCardPauline_OnOpen_Camera_1 ()
	{
		// Handles the SD card and camera combination when the card has no pictures yet. Phrases 2
		// to 4 are skipped, and the incidents are set at once rather than after the video, as the
		// camera-side path does in C00_Camera_OnOpen_SDCardPauline_3. The video is started with
		// false instead of true, unlike the camera-side path, and shares the OnVC_CameraSDEnds
		// callback with it.
		if (MAUSL.CheckIncidentState ("C00_SDCardPauline", "TakenNoPics")) {
			MAUSL.SkipDialogPhrase (2, 4);
			MAUSL.LockInputAndHideCursor ();
			MAUSL.OverlapVideoInViewport ("VC_CameraSD", false, OnVC_CameraSDEnds);
			MAUSL.SetIncident ("C00_SDCardPauline", "NotTaken", false);
			MAUSL.SetIncident ("C00_Camera", "TakenSD", false);
			MAUSL.SetProgressIncident ("CP_MultipleCameraSDCard");
		}
	}

	// Action

	public void C00_SDCardPauline_OnOpen_Camera_2 ()
	{
		
	}

	// Action

	public void C00_SDCardPauline_OnOpen_Camera_4 ()
	{
		
	}

	// Action

	public void C00_SDCardPauline_OnOpen_CertificatePauline_2 ()
	{
		// Both branches keep phrase 2; only a state other than TakenPics adds phrase 4. This check
		// uses the same unprefixed key as C00_CertificatePauline_OnOpen_SDCardPauline_2.
		if (!MAUSL.CheckIncidentState ("SDCardPauline", "TakenPics")) {
			MAUSL.KeepPhrase (2, 4);
		} else {
			MAUSL.KeepPhrase (2);
		}
	}

	// Action

	public void C00_SDCardPauline_OnOpen_CertificatePauline_4 ()
	{
		
	}

	// Action

	public void C00_SDCardPauline_OnOpen_HammerNormalHammerNylon_2 ()
	{
		
	}

	// Action

	public void C00_SDCardPauline_OnOpen_Magnifier_90 ()
	{
		// Inserts only the text of the Magnifier rows for the six pipe-separated items, passing 2
		// as the final argument.
		MAUSL.InsertRowsTextOnly ("Item", "Magnifier", "OnOpen", "SDCardPauline|CertificatePauline|Fixative|HammerNormal|HammerNylon|Camera", 2);
	}

	// Hotspot

	public void C00_SDCardJohnC ()
	{
		
	}

	// Hotspot

	public void C00_SDCardJohnC_OnOpen ()
	{
	
	}

	// Row

	public void C00_SDCardJohnC_OnOpen_Enable_2 ()
	{
		// Chosen in order: an SD card with no pictures keeps 2. Otherwise, if the pipe is TakenB,
		// the phrase is 4 when the certificate is Taken and 6 when it is not. Every remaining case
		// keeps 8.
		if (MAUSL.CheckIncidentState ("C00_SDCardJohn", "TakenNoPics")) {
			MAUSL.KeepPhrase (2);
		} else if (MAUSL.CheckIncidentState ("C00_PipeJohn", "TakenB")) {
			if (MAUSL.CheckIncidentState ("C00_CertificateJohn", "Taken")) {
				MAUSL.KeepPhrase (4);
			} else {
				MAUSL.KeepPhrase (6);
			}
		} else {
			MAUSL.KeepPhrase (8);
		}
	}

	// Action

	public void C00_SDCardJohnC_OnOpen_Enable_4 ()
	{
		
	}

	// Action

	public void C00_SDCardJohnC_OnOpen_Enable_6 ()
	{
		
	}

	// Action

	public void C00_SDCardJohnC_OnOpen_Enable_8 ()
	{
		
	}

	// Action

	public void C00_SDCardJohnC_OnOpen_Enable_90 ()
	{
		
	}

	// Action

	public void C00_SDCardJohnC_OnOpen_BoxC_2 ()
	{
		// An empty box keeps phrase 2; any other box state keeps 4.
		if (MAUSL.CheckIncidentState ("C00_Box", "TakenEmpty")) {
			MAUSL.KeepPhrase (2);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_SDCardJohnC_OnOpen_BoxC_4 ()
	{
		
	}

	// Action

	public void C00_SDCardJohnC_OnOpen_CertificateJohnC_90 ()
	{
		// Plays CertificateJohnC's OnOpen rows for SDCardJohnC, so the combination runs one dialog
		// from either side.
		MAUSL.PlayRows ("Item", "CertificateJohnC", "OnOpen", "SDCardJohnC");
	}

	// Hotspot

	public void C00_Brush ()
	{
		
	}

	// Hotspot

	public void C00_Brush_OnOpen ()
	{
		
	}

	// Row

	public void C00_Brush_OnOpen_Enable_2 ()
	{
		
	}

	// Action

	public void C00_Brush_OnOpen_Ink_2 ()
	{
		
	}

	// Action

	public void C00_Brush_OnOpen_BarringtonBPauline_90 ()
	{
		// Uses the combined key Brush|Ink; the ink handler C00_Ink_OnOpen_BarringtonBPauline_90
		// passes the same key, so both items lead to one set of rows.
		MAUSL.PlayRows ("Item", "BarringtonBPauline", "OnOpen", "Brush|Ink");
	}

	// Hotspot

	public void C00_Ink ()
	{
		
	}

	// Hotspot

	public void C00_Ink_OnOpen ()
	{
		
	}

	// Row

	public void C00_Ink_OnOpen_Enable_2 ()
	{
		// TakenNoB keeps phrase 2; every other pipe state keeps 4.
		if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenNoB")) {
			MAUSL.KeepPhrase (2);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_Ink_OnOpen_Fixative_2 ()
	{
		
	}

	// Action

	public void C00_Ink_OnOpen_PipePauline_90 ()
	{
		// Plays PipePauline's OnOpen rows for Ink, the mirror of the Ink action on the pipe.
		MAUSL.PlayRows ("Item", "PipePauline", "OnOpen", "Ink");
	}

	// Action

	public void C00_Ink_OnOpen_BarringtonBPauline_90 ()
	{
		MAUSL.PlayRows ("Item", "BarringtonBPauline", "OnOpen", "Brush|Ink");
	}

	// Action

	public void C00_Ink_OnOpen_Brush_90 ()
	{
		MAUSL.PlayRows ("Item", "Brush", "OnOpen", "Ink");
	}

	// Hotspot

	public void C00_Fixative ()
	{
		
	}

	// Hotspot

	public void C00_Fixative_OnOpen ()
	{
		
	}

	// Row

	public void C00_Fixative_OnOpen_Enable_2 ()
	{
		
	}

	// Action

	public void C00_Fixative_OnOpen_PipePauline_90 ()
	{
		// Plays PipePauline's OnOpen rows for Fixative, the mirror of
		// C00_PipePauline_OnOpen_Fixative_2.
		MAUSL.PlayRows ("Item", "PipePauline", "OnOpen", "Fixative");
	}

	// Action

	public void C00_Fixative_OnOpen_Ink_90 ()
	{
		MAUSL.PlayRows ("Item", "Ink", "OnOpen", "Fixative");
	}

	// Action

	public void C00_Fixative_OnOpen_Magnifier_90 ()
	{
		// Plays the Magnifier rows for the same six-item key that
		// C00_SDCardPauline_OnOpen_Magnifier_90 uses, but through PlayRows rather than
		// InsertRowsTextOnly.
		MAUSL.PlayRows ("Item", "Magnifier", "OnOpen", "SDCardPauline|CertificatePauline|Fixative|HammerNormal|HammerNylon|Camera");
	}

	// Hotspot

	public void C00_Magnifier ()
	{
		
	}

	// Hotspot

	public void C00_Magnifier_OnOpen ()
	{
		
	}

	// Row

	public void C00_Magnifier_OnOpen_Enable_2 ()
	{
		// Once the pipe is TakenB or TakenFixed, any MAUNeedsItems component under the inventory
		// viewer is removed. GetComponentInChildren returns null when none exists, hence the
		// check, and Unity's Destroy removes the component at the end of the frame rather than
		// immediately.
		if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenB") || MAUSL.CheckIncidentState ("C00_PipePauline", "TakenFixed")) {
			MAUNeedsItems needsSelection = MAUWorld.Instance.InventoryViewer.GetComponentInChildren<MAUNeedsItems> ();
			if (needsSelection != null)
				Destroy (needsSelection);
		}
	}

	// Action

	public void C00_Magnifier_OnOpen_CertificatePauline_90 ()
	{
		MAUSL.PlayRows ("Item", "CertificatePauline", "OnOpen", "Magnifier");
	}

	// Action

	public void C00_Magnifier_OnOpen_Ink_2 ()
	{
		// TakenNoB keeps phrase 2; every other pipe state keeps 4.
		if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenNoB")) {
			MAUSL.KeepPhrase (2);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_Magnifier_OnOpen_Ink_4 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_PipePauline_2 ()
	{
		// Three-way split on the pipe state: TakenNoB keeps 2, TakenB keeps 4, and anything else
		// (TakenFixed included) keeps 6.
		if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenNoB")) {
			MAUSL.KeepPhrase (2);
		} else if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenB")) {
			MAUSL.KeepPhrase (4);
		} else {
			MAUSL.KeepPhrase (6);
		}
	}

	// Action

	public void C00_Magnifier_OnOpen_PipePauline_4 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_PipePauline_6 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_Brush_2 ()
	{
		// TakenNoB keeps phrase 2; every other pipe state keeps 4.
		if (MAUSL.CheckIncidentState ("C00_PipePauline", "TakenNoB")) {
			MAUSL.KeepPhrase (2);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_Magnifier_OnOpen_Brush_4 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_BarringtonBPauline_2 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_InkPipePauline_2 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_InkBrush_2 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_InkBarringtonBPauline_2 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_PipePaulineBrush_2 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_PipePaulineBarringtonBPauline_2 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_BrushBarringtonBPauline_2 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_InkPipePaulineBrush_2 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_InkPipePaulineBarringtonBPauline_2 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_PipePaulineBrushBarringtonBPauline_2 ()
	{
		
	}

	// Action

	public void C00_Magnifier_OnOpen_InkPipePaulineBrushBarringtonBPauline_2 ()
	{
		// Only the full five-item combination has a body. It locks input and plays VC_PipeB, and
		// onVC_PipeBEnds is what unlocks input afterwards.
		MAUSL.LockInputAndHideCursor ();
		MAUSL.OverlapVideoInViewport ("VC_PipeB", true, onVC_PipeBEnds);
	}

	/// <summary>
	/// The video callback is a plain void method and cannot yield, so it starts a coroutine to get
	/// the half-second delay below.
	/// </summary>
	void onVC_PipeBEnds ()
	{
		StartCoroutine (onVC_PipeBEnds_Coroutine ());
	}

	IEnumerator onVC_PipeBEnds_Coroutine ()
	{
		// The dialog advances and the pipe becomes TakenB before the wait, while input is still
		// locked. Because of that order, any handler that runs during the delay already sees the
		// new state.
		MAUSL.GoToNextDialogRow ();
		MAUSL.SetIncident ("C00_PipePauline", "TakenB", false);
		MAUSL.CloseAllItemToUseWithWindows ();
		yield return new WaitForSeconds (0.5f);
		MAUSL.CloseAllViewports ();
		MAUSL.SetProgressIncident ("CP_MultipleMagnifierInkPipeBrushBarringtonB");
		MAUSL.UnlockInputAndShowCursor ();

	}

	// Action

	public void C00_Magnifier_OnOpen_SDCardPaulineCertificatePaulineFixativeHammerNormalHammerNylonCamera_2 ()
	{
		
	}

	// Hotspot

	public void C00_HammerNormal ()
	{
		
	}

	// Hotspot

	public void C00_HammerNormal_OnOpen ()
	{
		
	}

	// Row

	public void C00_HammerNormal_OnOpen_Enable_2 ()
	{
		
	}

	// Action

	public void C00_HammerNormal_OnOpen_PipePauline_90 ()
	{
		// Both hammers share the key HammerNormal|HammerNylon; the nylon handler
		// C00_HammerNylon_OnOpen_PipePauline_90 passes the same key.
		MAUSL.PlayRows ("Item", "PipePauline", "OnOpen", "HammerNormal|HammerNylon");
	}

	// Action

	public void C00_HammerNormal_OnOpen_SDCardPauline_90 ()
	{
		// Plays SDCardPauline's OnOpen rows for the shared hammer key.
		MAUSL.PlayRows ("Item", "SDCardPauline", "OnOpen", "HammerNormal|HammerNylon");
	}

	// Action

	public void C00_HammerNormal_OnOpen_Magnifier_90 ()
	{
		// Identical to C00_HammerNylon_OnOpen_Magnifier_90; both hammers resolve to the same
		// Magnifier rows.
		MAUSL.PlayRows ("Item", "Magnifier", "OnOpen", "SDCardPauline|CertificatePauline|Fixative|HammerNormal|HammerNylon|Camera");
	}

	// Hotspot

	public void C00_HammerNylon ()
	{
		
	}

	
	// Hotspot

	public void C00_HammerNylon_OnOpen ()
	{
		
	}
	
	// Row

	public void C00_HammerNylon_OnOpen_Enable_2 ()
	{
		
	}
	
	// Action

	public void C00_HammerNylon_OnOpen_PipePauline_90 ()
	{
		// Same call as C00_HammerNormal_OnOpen_PipePauline_90, so either hammer behaves the same
		// on the pipe.
		MAUSL.PlayRows ("Item", "PipePauline", "OnOpen", "HammerNormal|HammerNylon");
	}
	
	// Action

	public void C00_HammerNylon_OnOpen_SDCardPauline_90 ()
	{
		// Same call as C00_HammerNormal_OnOpen_SDCardPauline_90.
		MAUSL.PlayRows ("Item", "SDCardPauline", "OnOpen", "HammerNormal|HammerNylon");
	}
	
	// Action

	public void C00_HammerNylon_OnOpen_Magnifier_90 ()
	{
		// Same call as C00_HammerNormal_OnOpen_Magnifier_90.
		MAUSL.PlayRows ("Item", "Magnifier", "OnOpen", "SDCardPauline|CertificatePauline|Fixative|HammerNormal|HammerNylon|Camera");
	}

	// Hotspot

	public void C00_Camera ()
	{
		
	}

	// Hotspot

	public void C00_Camera_OnOpen ()
	{
		
	}

	// Row

	public void C00_Camera_OnOpen_Enable_2 ()
	{
		
	}

	// Action

	public void C00_Camera_OnOpen_SDCardPauline_1 ()
	{
	
		// Only a card that is TakenNoPics starts the video, keeping phrases 2 and 3; phrase 3
		// matches the suffix of C00_Camera_OnOpen_SDCardPauline_3, which records the state change.
		// Any other state keeps only 4 and plays no video.
		if (MAUSL.CheckIncidentState ("C00_SDCardPauline", "TakenNoPics")) {
			MAUSL.KeepPhrase (2, 3);
			MAUSL.LockInputAndHideCursor ();
			MAUSL.OverlapVideoInViewport ("VC_CameraSD", true, OnVC_CameraSDEnds);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	/// <summary>
	/// Shared by both SD card and camera paths. It advances the dialog row, closes the viewports
	/// and restores the input that each caller locked.
	/// </summary>
	void OnVC_CameraSDEnds ()
	{
		MAUSL.GoToNextDialogRow ();
		MAUSL.CloseAllViewports ();
		MAUSL.UnlockInputAndShowCursor ();
	}

	// Action

	public void C00_Camera_OnOpen_SDCardPauline_2 ()
	{
		
	}

	// Action

	public void C00_Camera_OnOpen_SDCardPauline_3 ()
	{
		// The card is reset to NotTaken and the camera becomes TakenSD. C00_Camera_SDPort_Enable_2
		// reads that new camera state.
		MAUSL.SetIncident ("C00_SDCardPauline", "NotTaken", false);
		MAUSL.SetIncident ("C00_Camera", "TakenSD", false);
		MAUSL.SetProgressIncident ("CP_MultipleCameraSDCard");
	}

	// Action

	public void C00_Camera_OnOpen_SDCardPauline_4 ()
	{
		
	}

	// Action

	public void C00_Camera_OnOpen_PipePaulineBarringtonBJohnCertificatePaulineBrushInkFixativeMagnifier_2 ()
	{
		
	}

	// Hotspot

	public void C00_Camera_SDPort ()
	{
		
	}

	// Row

	public void C00_Camera_SDPort_Enable_2 ()
	{
		// Negated check: any camera state other than TakenSD keeps phrase 2, and TakenSD keeps 4.
		if (!MAUSL.CheckIncidentState ("C00_Camera", "TakenSD")) {
			MAUSL.KeepPhrase (2);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_Camera_SDPort_Enable_4 ()
	{
		
	}

	// Hotspot
	
	public void C00_InfoHammer ()
	{
		
	}

	// Hotspot

	public void C00_InfoHammer_OnOpen ()
	{
		
	}

	// Row

	public void C00_InfoHammer_OnOpen_Enable_2 ()
	{
		
	}

	// Hotspot

	public void C00_InfoSD ()
	{
		
	}

	// Hotspot

	public void C00_InfoSD_OnOpen ()
	{
		
	}

	// Row

	public void C00_InfoSD_OnOpen_Enable_2 ()
	{
		
	}

	// Hotspot

	public void C00_InfoYears ()
	{
		Debug.Log("// TODO: Mostrar VP de Petit:  LA CLAVE ESTÁ EN NO OLVIDAR JAMÁS LOS AÑOS MÁS FELICES QUE HAS VIVIDO");
	}

	// Hotspot

	public void C00_InfoYears_OnOpen ()
	{
		
	}

	// Row

	public void C00_InfoYears_OnOpen_Enable_4 ()
	{
		
	}

	// Action

	public void C00_InfoYears_OnOpen_Enable_6 ()
	{
		
	}

	// Hotspot

	public void C00_InfoCrossPauline ()
	{
		
	}

	// Hotspot

	public void C00_InfoCrossPauline_OnOpen ()
	{
		
	}

	// Row

	public void C00_InfoCrossPauline_OnOpen_Enable_2 ()
	{
		// The viewport is opened, and closing is registered for the end of the current row, so it
		// stays open only while this row plays. MAUSL.CloseAllViewports is passed as a method
		// group, not called here.
		MAUSL.OpenViewport ("John_VP", true, false, true);
		MAUSL.ExecuteOnCurrentRowEnds (MAUSL.CloseAllViewports);
	}

	// Hotspot

	public void C00_BoxC ()
	{
		
	}

	// Hotspot

	public void C00_BoxC_OnOpen ()
	{
		
	}

	// Row

	public void C00_BoxC_OnOpen_Enable_2 ()
	{
		// An empty box keeps phrase 2; any other box state keeps 4.
		if (MAUSL.CheckIncidentState ("C00_Box", "TakenEmpty")) {
			MAUSL.KeepPhrase (2);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_BoxC_OnOpen_Enable_4 ()
	{
		
	}

	// Action

	public void C00_BoxC_OnOpen_PipeJohn_2 ()
	{
		// Only for a TakenNoB pipe, CloseItemsToUseOnRowEnds is queued to run when the current row
		// ends, after phrase 2.
		if (MAUSL.CheckIncidentState ("C00_PipeJohn", "TakenNoB")) {
			MAUSL.KeepPhrase (2);
			MAUSL.ExecuteOnCurrentRowEnds (CloseItemsToUseOnRowEnds);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_BoxC_OnOpen_PipeJohn_4 ()
	{
		
	}

	// Action

	public void C00_BoxC_OnOpen_TissuePaper_2 ()
	{
		
	}

	// Action

	public void C00_BoxC_OnOpen_AntiqueCard_2 ()
	{

	}

	// Action

	public void C00_BoxC_OnOpen_PipeJohnTissuePaper_1 ()
	{
		// Each of the three PipeJohn combinations has the same _1 body. When the pipe is still
		// TakenNoB, the box's PipeJohn rows are inserted with 2 as the last argument.
		if (MAUSL.CheckIncidentState ("C00_PipeJohn", "TakenNoB")) {
			MAUSL.InsertRows ("Item", "BoxC", "OnOpen", "PipeJohn", 2);
		}
	}

	// Action

	public void C00_BoxC_OnOpen_PipeJohnTissuePaper_2 ()
	{
		
	}

	// Action

	public void C00_BoxC_OnOpen_PipeJohnAntiqueCard_1 ()
	{
		if (MAUSL.CheckIncidentState ("C00_PipeJohn", "TakenNoB")) {
			MAUSL.InsertRows ("Item", "BoxC", "OnOpen", "PipeJohn", 2);
		}
	}

	// Action

	public void C00_BoxC_OnOpen_PipeJohnAntiqueCard_2 ()
	{
		
	}

	// Action

	public void C00_BoxC_OnOpen_TissuePaperAntiqueCard_2 ()
	{
		
	}

	// Action

	public void C00_BoxC_OnOpen_PipeJohnTissuePaperAntiqueCard_1 ()
	{
		if (MAUSL.CheckIncidentState ("C00_PipeJohn", "TakenNoB")) {
			MAUSL.InsertRows ("Item", "BoxC", "OnOpen", "PipeJohn", 2);
		}
	}

	// Action

	public void C00_BoxC_OnOpen_PipeJohnTissuePaperAntiqueCard_2 ()
	{
		// The full three-item combination locks input before VC_FillingBox plays. The unlock
		// happens later through CloseBoxMultipleActionCoroutine, or not at all if the ending
		// sequence starts.
		MAUSL.LockInputAndHideCursor ();
		MAUSL.OverlapVideoInViewport ("VC_FillingBox", true, onVC_FillingBoxEnds);
	}

	void onVC_FillingBoxEnds ()
	{
		// All four incidents must be written before CheckEndOfChapter runs, because it requires
		// C00_Box to be TakenFull. The three items are marked Lost.
		MAUSL.SetIncident ("C00_PipeJohn", "Lost", false);
		MAUSL.SetIncident ("C00_AntiqueCard", "Lost", false);
		MAUSL.SetIncident ("C00_TissuePaper", "Lost", false);
		MAUSL.SetIncident ("C00_Box", "TakenFull", false);
		// If the chapter ends, the ending coroutine owns the UI and input, so the normal close-up
		// is skipped. The progress incident below is set in both cases.
		if (!CheckEndOfChapter ()) {
			StartCoroutine (CloseBoxMultipleActionCoroutine ());
		}
		MAUSL.SetProgressIncident ("CP_MultipleBoxPipeCardTissuePaper");
	}

	/// <summary>
	/// Advances the dialog and closes the item windows, then waits half a second before restoring
	/// input and closing the viewports.
	/// </summary>
	IEnumerator CloseBoxMultipleActionCoroutine ()
	{
		MAUSL.GoToNextDialogRow ();
		MAUSL.CloseAllItemToUseWithWindows ();
		yield return new WaitForSeconds (0.5f);
		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.CloseAllViewports ();
	}

	/// <summary>
	/// Goes through UseWindowController directly, also hides its question mark, and flushes the
	/// dialog queue, which drops any rows still waiting to play.
	/// </summary>
	void CloseItemsToUseOnRowEnds ()
	{
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows ();
		MAUInventoryManager.Instance.UseWindowController.ShowQuestionMark = false;
		MAUDialogManager.Instance.FlushQueue ();
	}

	// Action

	public void C00_BoxC_OnOpen_SDCardJohnC_90 ()
	{
		// Plays SDCardJohnC's OnOpen rows for BoxC, the mirror of C00_SDCardJohnC_OnOpen_BoxC_2.
		MAUSL.PlayRows ("Item", "SDCardJohnC", "OnOpen", "BoxC");
	}

	// Hotspot

	public void C00_BoxC_Lid ()
	{
	
	}

	// Row

	public void C00_BoxC_Lid_Enable_90 ()
	{
		// Plays the empty-box or full-box video with no completion callback, so no state changes
		// and no input is locked here.
		if (MAUSL.CheckIncidentState ("C00_Box", "TakenEmpty")) {
			MAUSL.OverlapVideoInViewport ("VC_BoxEmpty", true);
		} else {
			MAUSL.OverlapVideoInViewport ("VC_BoxFull", true);
		}
	}

	// Hotspot

	public void C00_AntiqueCard ()
	{
		
	}

	// Hotspot

	public void C00_AntiqueCard_OnOpen ()
	{
		
	}

	// Row

	public void C00_AntiqueCard_OnOpen_Enable_2 ()
	{
		
	}

	// Action

	public void C00_AntiqueCard_OnOpen_Enable_4 ()
	{
		
	}

	// Action

	public void C00_AntiqueCard_OnOpen_TissuePaper_2 ()
	{
		
	}

	// Action

	public void C00_AntiqueCard_OnOpen_CertificateJohnC_90 ()
	{
		// Plays CertificateJohnC's OnOpen rows for AntiqueCard, making the pair symmetric.
		MAUSL.PlayRows ("Item", "CertificateJohnC", "OnOpen", "AntiqueCard");
	}

	// Hotspot

	public void C00_TissuePaper ()
	{
		
	}

	// Hotspot

	public void C00_TissuePaper_OnOpen ()
	{
		
	}

	// Row

	public void C00_TissuePaper_OnOpen_Enable_1 ()
	{
		
	}

	// Action

	public void C00_TissuePaper_OnOpen_BarringtonB_1 ()
	{
		
	}
	
	// Hotspot

	public void C00_Cartridge ()
	{
		
	}

	// Hotspot

	public void C00_Cartridge_OnOpen ()
	{
		
	}

	// Row

	public void C00_Cartridge_OnOpen_Enable_2 ()
	{
		
	}
	
	// Hotspot

	public void C00_SmartphoneC ()
	{
		
	}

	// Hotspot

	public void C00_SmartphoneC_OnOpen ()
	{
		
	}

	// Row

	public void C00_SmartphoneC_OnOpen_Enable_2 ()
	{
		
	}

	// Action

	public void C00_SmartphoneC_OnOpen_InfoWebC_2 ()
	{
		// Only a use count of exactly 1 keeps phrase 2; any other count, such as 0 or 2, keeps 4.
		if (MAUSL.Item_GetUsedTimesWith ("InfoWebC", "SmartphoneC") == 1) {
			MAUSL.KeepPhrase (2);
		} else {
			MAUSL.KeepPhrase (4);
		}
	}

	// Action

	public void C00_SmartphoneC_OnOpen_InfoWebC_4 ()
	{
		
	}

	// Hotspot

	public void C00_TokenC ()
	{
		
	}

	// Hotspot

	public void C00_TokenC_OnOpen ()
	{
		
	}

	public void C00_TokenC_Y ()
	{
		
	}

	public void C00_TokenC_Y_Enable_2 ()
	{
		
	}

	public void C00_TokenC_NYC ()
	{
		
	}

	public void C00_TokenC_NYC_Enable_2 ()
	{
		
	}

	// Hotspot

	public void C00_InfoBarrington ()
	{
		
	}

	// Hotspot

	public void C00_InfoBarrington_OnOpen ()
	{
		
	}

	// Row

	public void C00_InfoBarrington_OnOpen_Enable_2 ()
	{
		
	}

	// Action

	public void C00_InfoBarrington_OnOpen_PipeJohn_2 ()
	{
		
	}

	// Action

	public void C00_InfoBarrington_OnOpen_PipeJohn_4 ()
	{
		
	}

	// Hotspot

	public void C00_InfoWebC ()
	{
		
	}

	// Hotspot

	public void C00_InfoWebC_OnOpen ()
	{
		
	}

	// Row

	public void C00_InfoWebC_OnOpen_Enable_2 ()
	{
		
	}

	// Hotspot

	public void C00_InfoCartridge ()
	{
		
	}

	// Hotspot

	public void C00_InfoCartridge_OnOpen ()
	{
		
	}

	// Row

	public void C00_InfoCartridge_OnOpen_Enable_2 ()
	{
		
	}

	// Hotspot

	public void C00_InfoCrossJohn ()
	{
		
	}

	// Hotspot

	public void C00_InfoCrossJohn_OnOpen ()
	{
		
	}

	// Row

	public void C00_InfoCrossJohn_OnOpen_Enable_2 ()
	{
		// Unlike C00_InfoCrossPauline_OnOpen_Enable_2, nothing is opened here; closing all
		// viewports is only scheduled for when the current row ends.
		MAUSL.ExecuteOnCurrentRowEnds (MAUSL.CloseAllViewports);
	}

	void CloseViewportAndDestroy ()
	{
	}

	#endregion
}
