/*
 * Runs the D03 library scenes: arrival, the hotspot puzzles, and the exits to the next scenes.
 * D03_OnOpen is the entry point. It refreshes the envelope hotspot's required items, then picks a
 * path from the active scene name and the D03_Screen incident. On a first entry, a full-screen
 * video's callback starts the D03_Intro coroutine, which plays scripted dialog rows and loads the
 * Baxter conversation. The public methods named after dialog nodes read incident states and
 * item-use counts to choose which phrases are kept or skipped. Some of them start video coroutines
 * whose callbacks restore input and advance the dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using ProMouseCursor;

public class D03 : MonoBehaviour
{

	public AnimationClip m_JohnIntro_Clip;
	/// <summary>
	/// Hotspot whose MAUNeedsItems list is set by D03_FillEnvelopeNeedItemsScript; when null, that
	/// method does nothing.
	/// </summary>
	public GameObject m_EnvelopeHotspotGO;
	public MAUViewport3D vpSamurai;
	/// <summary>
	/// Passed back to the hotspots controller when the resin video ends, so the flowerpot hotspots
	/// reappear in this viewport.
	/// </summary>
	public MAUViewport3D vpFlowerpot;
	public MAUViewport3D vpPiano;
	/// <summary>
	/// Target viewport for the atomizer overlay video.
	/// </summary>
	public MAUViewport3D vpEnvelope;
	public MAUViewportVideo videoKatana;
	/// <summary>
	/// Assigned when the piano video starts and destroyed in OnVD_JohnPianoEnds.
	/// </summary>
	public MAUViewportVideo videoJohnPiano;
	/// <summary>
	/// Overwritten with the video that ShowVideoFullScreen returns on first entry; onVD_D02Intro
	/// destroys its GameObject, so the assignment must happen before that callback runs.
	/// </summary>
	public MAUViewportVideo VD_D02Intro;
	public Animator doorAnimator;
	/// <summary>
	/// Handed to the sound controller just before the scriptorium video plays.
	/// </summary>
	public AudioReverbZone reverbZone;

	MAUViewportVideo videoVDEnd;
 	/// <summary>
 	/// When true, D03_OnOpen sets the incidents the intro would leave behind and snaps the door
 	/// shut instead of playing the intro.
 	/// </summary>
 	bool SKIP_INTRO = false;
	/// <summary>
	/// Music channel from PlaySoundOnce; it is null-checked before the fade in OnVD_JohnPianoEnds.
	/// </summary>
	MAUChannel vd_johnPiano_music;

	/// <summary>
	/// Removes both ConversationViewportsClosed handlers, so a conversation that closes after this
	/// object is gone does not call back into it.
	/// </summary>
	void OnDestroy ()
	{
		MAUMessaging.RemoveListener (GameEvent.ConversationViewportsClosed, OnBaxterFirstConversationEnds);
		MAUMessaging.RemoveListener (GameEvent.ConversationViewportsClosed, OnConversationAfterScriptoriumEnds);
	}

	/// <summary>
	/// Timed intro after the first-entry video. It fades the ambience and veil in, closes the door
	/// after 1.5 s, then waits 3.2 s. It shows two dialog rows with the balloon first bottom-left,
	/// then bottom-right. Finally it hides the balloon and loads the Baxter conversation.
	/// </summary>
	IEnumerator D03_Intro ()
	{
		MAUSL.FadeSound (MAUSoundType.Ambience, "Ambiente_library", 1, 2);

		MAUSL.DisableGameObject ("John_Antiquarian__Jacket", false);
		MAUSL.EnableGameObject ("John_Antiquarian__Jacket_Intro");

		MAUSL.EnableGameObject ("Baxter");

		// Clears any queued or running dialog before new rows are inserted, so only the rows below
		// play.
		MAUDialogManager.Instance.FlushQueue ();
		MAUDialogManager.Instance.StopDialog ();

		MAUSL.InsertRowsTextOnly ("Conv", "D03_Baxter", "Lv1", "Enable", new int[] { 1, 2 });
		MAUSL.InsertRowsTextOnly ("D03", "OnOpen", "OnOpen", "Enable", new int[] { 2 });/*D03_OnOpen_OnOpen_Enable_2;*/

		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth (new Vector2 (920, 150), 0.0f, BallonPeakPosition.BottomLeft);
		MAUWorld.Instance.Veil.FadeIn (1.5f);
		yield return new WaitForSeconds (1.5f);
		MAUSL.SetAnimParameter ("Door_Closed", "open", "B", "false");
		yield return new WaitForSeconds (3.2f);

		MAUSL.GoToNextDialogRow ();

		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth (new Vector2 (850, 150), 0.0f, BallonPeakPosition.BottomRight);
		yield return new WaitForSeconds (1.5f);

		MAUSL.GoToNextDialogRow ();
		yield return new WaitForSeconds (2.5f);
		MAUSL.BallonDialogHide ();
		// The listener is added before Conv_Load, so it is already in place whenever the
		// conversation closes.
		MAUMessaging.AddListener (GameEvent.ConversationViewportsClosed, OnBaxterFirstConversationEnds);
		MAUSL.Conv_Load ("Conv_D03_Baxter");
		// Click-to-exit stays off for this conversation until OnBaxterFirstConversationEnds turns
		// it back on.
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
	}

	/// <summary>
	/// Restores click-to-exit, which D03_Intro turned off when it loaded the conversation.
	/// </summary>
	bool OnBaxterFirstConversationEnds (GameEvent gameEvent, object[] param)
	{
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
		return false;
	}

	public void D03_OnOpen()
	{

		// Runs on every open, in any scene, so the envelope's item list always matches the current
		// incidents.
		D03_CheckIfEnvelopeHasNeedItemsScript ();
		// Other scene names get only the envelope refresh above.
		if (SceneManager.GetActiveScene ().name == "D03_Inside") {

			if (SKIP_INTRO) {
				MAUWorld.Instance.Veil.FadeIn (0.3f);
				MAUSL.UnlockInputAndShowCursor ();
				MAUSL.SetIncident ("D00_BaxterCard", "Taken");
				MAUSL.SetIncident ("D03_Screen", "Entered1st");
				MAUSL.SetIncident ("D00_CertificateJohn", "Lost");
				MAUSL.SetIncident ("D00_Box", "Lost");
				MAUSL.SetIncident ("D00_SDCardJohn", "Lost");
				StartCoroutine (CloseDoorInstantly ());
			} else {
				// First entry: the intro video is started and D03_Screen is set to Entered1st
				// straight away, so later opens take the else branch. Input stays locked from here
				// on through the video callback.
				if (MAUSL.CheckIncidentState ("D03_Screen", "NotEntered")) {
					MAUSL.SetProgressIncident ("DP_EntersInD03");
					MAUSL.LockInputAndHideCursor ();
					MAUSL.PlaySound (MAUSoundType.Music, "D03_GinesBaxter", true, 4);
					VD_D02Intro = MAUSL.ShowVideoFullScreen ("VD_D02Intro", onVD_D02Intro, "", "", "");
					MAUSL.SetIncident ("D03_Screen", "Entered1st");
				} else {
					// Later entries skip the intro: instant veil fade, door snapped shut, input
					// restored.
					MAUWorld.Instance.Veil.FadeIn (0.3f);
					StartCoroutine (CloseDoorInstantly ());
					MAUSL.UnlockInputAndShowCursor ();
				}
			}
		} else if (SceneManager.GetActiveScene ().name == "D03_InsideEnd") {
			MAUSL.FadeSound (MAUSoundType.Ambience, "Ambiente_library", 1, 2);
			MAUSL.SetProgressIncident ("DP_ReturnFromScriptorium");
			StartCoroutine (ShowConversationAfterScriptorium ());
		}
	}

	/// <summary>
	/// Waits for the full-screen video to finish, then seats John and Baxter. One frame passes
	/// after the triggers before the instant veil fade-in. After 2 s it loads the conversation with
	/// click-exit disabled.
	/// </summary>
	IEnumerator ShowConversationAfterScriptorium ()
	{
		MAUSL.LockInputAndHideCursor ();
		yield return StartCoroutine (MAUSL.ShowVideoFullScreen_Coroutine (
			"VD_AfterScriptorium", true, "", "", ""));
		MAUSL.EnableGameObject ("Baxter");
		MAUSL.SetAnimTrigger ("John_Antiquarian", "SitDown");
		MAUSL.SetAnimTrigger ("Baxter", "SitDown");
		yield return null;
		MAUWorld.Instance.Veil.FadeIn (0.0f);
		yield return new WaitForSeconds (2);
		MAUMessaging.AddListener (GameEvent.ConversationViewportsClosed, OnConversationAfterScriptoriumEnds);
		MAUSL.Conv_Load ("Conv_D03_Baxter");
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
	}

	/// <summary>
	/// Re-enables click-exit and starts the outro, which ends the scene.
	/// </summary>
	bool OnConversationAfterScriptoriumEnds (GameEvent gameEvent, object[] param)
	{
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
		StartCoroutine (OutroAfterScriptoriumAndConversation ());
		return false;
	}

	/// <summary>
	/// With the veil fading out over 3 s, John is moved to the chair dummy's pose and both
	/// characters get up. After another 3 s the ambience fades to 0, the outro video plays, and the
	/// veil fades over 1 s. The F01_Goodbye scene then opens, and the achievement incident is
	/// incremented after that call.
	/// </summary>
	IEnumerator OutroAfterScriptoriumAndConversation ()
	{
		MAUSL.LockInputAndHideCursor ();
		yield return new WaitForSeconds (1.0f);

		MAUWorld.Instance.Veil.FadeOut (3.0f);

		Transform dummyJohnChair = MAUWorld.Instance.GetGameObject ("DummyJohnChairPosition").transform;
		GameObject johnGO = MAUWorld.Instance.GetGameObject ("John_Antiquarian");

		// pos
		johnGO.transform.position = dummyJohnChair.position;
		johnGO.transform.rotation = dummyJohnChair.rotation;
		MAUSL.SetAnimTrigger ("John_Antiquarian", "GetUp");
		MAUSL.SetAnimTrigger ("Baxter", "GetUp");

		yield return new WaitForSeconds (3.0f);

		MAUSL.FadeSound (MAUSoundType.Ambience, "Ambiente_library", 0, 2);

		yield return StartCoroutine (MAUSL.ShowVideoFullScreen_Coroutine (
			"VD_D02Outro", true, "", "", ""));

		MAUWorld.Instance.Veil.FadeOut (1);
		yield return new WaitForSeconds (1);
		MAUSL.OpenScene ("F01_Goodbye|0", true);

		MAUAchievementsManager.IncrementIncident ("BLOCK_E_FINISHED", 1);
	}

	/// <summary>
	/// Sets the door to its closed state and the animator speed to 10000 for two frames, so any
	/// transition in progress finishes at once. The speed then goes back to 1; left at 10000, every
	/// later door animation would play in a blink.
	/// </summary>
	IEnumerator CloseDoorInstantly ()
	{
		MAUSL.SetAnimParameter ("Door_Closed", "open", "B", "false");
		MAUSL.SetAnimState ("Door_Closed", "Door_Closed", 0, 0);
		MAUSL.SetAnimParameter ("Door_Closed", "speed", "F", "10000");
		yield return null;
		yield return null;
		MAUSL.SetAnimParameter ("Door_Closed", "speed", "F", "1");
	}

	private void ShowConv ()
	{
		videoVDEnd.Pause ();
		MAUWorld.Instance.UIController.Cursor.Lock (false);
		MAUSL.Conv_Load ("Conv_D03_Baxter");
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
	}

	/// <summary>
	/// Callback of the first-entry video: its object is removed before the intro coroutine begins.
	/// </summary>
	private void onVD_D02Intro ()
	{
		Destroy (VD_D02Intro.gameObject);
		StartCoroutine (D03_Intro ());
	}


#region ---------- D03_OnOpen

	public void D03_OnOpen_OnOpen ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_OnOpen_OnOpen_Enable_2 ()
	{
		MAUDialogManager.Instance.FlushQueue ();
	}

	/// <summary>
	/// A lost box removes phrases 40, 42 and 44 together.
	/// </summary>
	public void D03_OnOpen_OnOpen_Enable_40 ()
	{
		if (MAUSL.CheckIncidentState ("D00_Box", "Lost")) {
			MAUSL.SkipDialogPhrase (new int[]{ 40, 42, 44 });
		}
	}

	public void D03_OnOpen_OnOpen_Enable_42 ()
	{
	}

	public void D03_OnOpen_OnOpen_Enable_44 ()
	{
	}

	public void D03_OnOpen_OnOpen_Enable_46 ()
	{/*Node identifier*/
	}

	public void D03_OnOpen_OnOpen_Enable_48 ()
	{/*Node identifier*/
	}

	public void D03_OnOpen_OnOpen_Enable_60 ()
	{
	}

#endregion

#region ---------- D03_Samurai

	public void D03_Samurai ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Samurai_OnOpen ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Samurai_OnOpen_Enable_2 ()
	{/*D03_Samurai_OnOpen_Enable_2;*/
	}

	/// <summary>
	/// With the info book not available, only phrase 2 is kept. Otherwise phrases 4 and 90 are
	/// kept, and 90 marks the katana lost and reloads the Baxter conversation.
	/// </summary>
	public void D03_Samurai_Samurai_Katana_2 ()
	{
		if (MAUSL.CheckIncidentState ("D00_InfoBook", "NotAvailable")) {
			MAUSL.KeepPhrase (new int[]{ 2 });
		} else {
			MAUSL.KeepPhrase (new int[]{ 4, 90 });
		}
	}

	public void D03_Samurai_Samurai_Katana_4 ()
	{/*D03_Samurai_Samurai_Katana_4;*/
	}

	public void D03_Samurai_Samurai_Katana_90 ()
	{
		MAUSL.SetIncident ("D00_Katana", "Lost");
		MAUSL.Conv_Load ("Conv_D03_Baxter");
	}

	public void D03_Samurai_Samurai_Atomizer_2 ()
	{/*D03_Samurai_Samurai_Atomizer_2;*/
	}

	public void D03_Samurai_Helmet ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Samurai_Helmet_Enable_2 ()
	{/*D03_Samurai_Helmet_Enable_2;*/
	}

	public void D03_Samurai_Chest ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Samurai_Chest_Enable_2 ()
	{/*D03_Samurai_Chest_Enable_2;*/
	}

	public void D03_Samurai_Katana ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Samurai_Katana_Enable_2 ()
	{
	}

	/// <summary>
	/// The dialog pauses at once; ShowVideoKatana unpauses it 1 s after the video viewport opens.
	/// </summary>
	public void D03_Samurai_Katana_Enable_3 ()
	{

		MAUSL.GetItem ("Samurai_Katana");
		StartCoroutine (ShowVideoKatana ());
		MAUDialogManager.Instance.Paused = true;
	}

	/// <summary>
	/// Locks input, hides the cursor and god dialog, and blocks closing viewports by click, so the
	/// katana video can't be dismissed. After 1.5 s the video viewport opens; OnVideoGetKatanaEnds
	/// later undoes each of these steps.
	/// </summary>
	IEnumerator ShowVideoKatana ()
	{
		MAUWorld.Instance.LockInput = true;
		MAUWorld.Instance.UIController.Cursor.HideAndLock (false);
		MAUWorld.Instance.UIController.godDialogCanvas.Hide ();

		MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;
		yield return new WaitForSeconds (1.5f);
		MAUSL.OpenViewport (
			"VD_GetKatana", true, OnVideoGetKatanaEnds);
		yield return new WaitForSeconds (1f);
		MAUDialogManager.Instance.Paused = false;
	}

	/// <summary>
	/// Advances the dialog first, then gives input and the cursor back and lifts the click-close
	/// block.
	/// </summary>
	void OnVideoGetKatanaEnds ()
	{
		MAUSL.GoToNextDialogRow ();
		MAUWorld.Instance.LockInput = false;
		MAUWorld.Instance.UIController.Cursor.UnlockAndShow ();
		MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;
		MAUSL.SetProgressIncident ("DP_GetItemKatana");
	}

	public void D03_Samurai_Katana_Enable_4 ()
	{/*D03_Samurai_Katana_Enable_4;*/
	}

	public void D03_Samurai_Legplates ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Samurai_Legplates_Enable_2 ()
	{/*D03_Samurai_Legplates_Enable_2;*/
	}

#endregion

#region ---------- D03_Flowerpot

	public void D03_Flowerpot ()
	{/*Dummy call. Node identifier*/
	}

	/// <summary>
	/// Once the info book is available, the BaxterCard action on the resin hotspot is turned off.
	/// </summary>
	public void D03_Flowerpot_OnOpen ()
	{
		if (MAUSL.CheckIncidentState ("D00_InfoBook", "Available")) {
			MAUSL.HotspotActionEnabled ("BaxterCard", "Flowerpot_Resin", false, false);
		}
	}

	public void D03_Flowerpot_Resin ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Flowerpot_Resin_Enable_2 ()
	{
		// Only repeat activations keep phrase 2. For example, a count of 1 (first visit) leaves
		// the phrases unchanged, while 2 keeps phrase 2.
		if (MAUSL.GetActivatedTimes ("Flowerpot_Resin") > 1) {
			MAUSL.KeepPhrase (new int[]{ 2 });
		}
	}

	public void D03_Flowerpot_Resin_Enable_4 ()
	{/*D03_Flowerpot_Resin_Enable_4;*/
	}

	/// <summary>
	/// Picks one of three cases. On the first card-on-resin use (count 0), it hides the hotspots,
	/// plays the resin video and skips phrase 2. On later uses, it keeps phrase 2 only while the
	/// info book is not available and skips it otherwise.
	/// </summary>
	public void D03_Flowerpot_Resin_BaxterCard_1 ()
	{
		if (MAUSL.Item_GetUsedTimesWith ("BaxterCard", "Flowerpot_Resin", false) == 0) {
			MAUSL.LockInputAndHideCursor ();
			MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide ();
			/*D03_Flowerpot_Resin_BaxterCard_2;*/
			MAUSL.OverlapVideoInViewport ("VD_GetResin", true, OnVD_GetResinEnds);
			MAUSL.SkipDialogPhrase (new int[]{ 2 });
		} else if (MAUSL.CheckIncidentState ("D00_InfoBook", "NotAvailable")) {
			MAUSL.KeepPhrase (new int[]{ 2 });
		} else {
			MAUSL.SkipDialogPhrase (new int[]{ 2 });
		}
	}


	/// <summary>
	/// Resin and atomizer can be done in either order. Whichever finishes second fills the
	/// envelope's item list, here or in D03_Envelope_Envelope_Atomizer_2.
	/// </summary>
	void OnVD_GetResinEnds ()
	{
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows ();
		MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Show (vpFlowerpot);

		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.SetIncident ("D00_BaxterCard", "WithResin");

		if (MAUSL.Item_GetUsedTimesWith ("Atomizer", "Envelope_Envelope", false) > 0) {
			D03_FillEnvelopeNeedItemsScript (true);
		}

		MAUSL.SetProgressIncident ("DP_MultipleBaxterCardResin");
	}


	public void D03_Flowerpot_Resin_BaxterCard_2 ()
	{/*D03_Flowerpot_Resin_BaxterCard_2;*/
	}

	public void D03_Flowerpot_Resin_KatanaAtomizer_2 ()
	{
	}

	public void D03_Flowerpot_Atomizer ()
	{/*Dummy call. Node identifier*/
	}

	/// <summary>
	/// Input is locked while the item is received and unlocked by the InventoryClosed listener when
	/// the inventory closes.
	/// </summary>
	public void D03_Flowerpot_Atomizer_Enable_2 ()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUMessaging.AddListener (GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent);
		MAUSL.GetItem ("Flowerpot_Atomizer");
		MAUSL.SetProgressIncident ("DP_GetItemAtomizer");
	}

#endregion

#region ---------- D03_Envelope
	/// <summary>
	/// true sets the required items to Katana and BaxterCard; false sets an empty list.
	/// </summary>
	private void D03_FillEnvelopeNeedItemsScript (bool bFill)
	{
		if (m_EnvelopeHotspotGO == null) {
			return;
		} 

		if (bFill) {
			m_EnvelopeHotspotGO.GetComponent<MAUNeedsItems> ().SetItemsName (new string[]{ "Katana", "BaxterCard" });/*BaxterCard*/
		} else {
			m_EnvelopeHotspotGO.GetComponent<MAUNeedsItems> ().SetItemsName (new string[]{ });
		}
	}

	/// <summary>
	/// An available info book always empties the list. Otherwise both InfoEnvelope Available and
	/// BaxterCard WithResin are needed; for example, Available with BaxterCard still Taken gives an
	/// empty list.
	/// </summary>
	private void D03_CheckIfEnvelopeHasNeedItemsScript ()
	{
		if (MAUSL.CheckIncidentState ("D00_InfoBook", "Available")) {
			D03_FillEnvelopeNeedItemsScript (false);

		} else if (MAUSL.CheckIncidentState ("D00_InfoEnvelope", "Available") &&
		           MAUSL.CheckIncidentState ("D00_BaxterCard", "WithResin")) {
			D03_FillEnvelopeNeedItemsScript (true);
		} else {
			D03_FillEnvelopeNeedItemsScript (false);
		}
	}

	public void D03_Envelope ()
	{/*Dummy call. Node identifier*/
	}

	/// <summary>
	/// The Katana action is turned off only when the atomizer was already used on the envelope and
	/// the info book is available. A use count of 1 with the book Available gives !(true &amp;&amp;
	/// true) = false, so the action is off.
	/// </summary>
	public void D03_Envelope_OnOpen ()
	{
		MAUSL.HotspotActionEnabled ("Katana", "Envelope_Envelope",
		                            !((MAUSL.Item_GetUsedTimesWith ("Atomizer", "Envelope_Envelope", false) > 0) &&
		MAUSL.CheckIncidentState ("D00_InfoBook", "Available")), false);
	}

	public void D03_Envelope_OnOpen_Enable_2 ()
	{
		// Cases are checked in order. The first activation keeps 2, 4 and 6 (4 and 6 open the
		// Baxter and envelope viewports). Before the atomizer has been used, phrase 20 is kept;
		// with the info book not available, 22 and 24; otherwise 26.
		if (MAUSL.GetActivatedTimes ("Envelope_OnOpen") == 1) {
			MAUSL.KeepPhrase (new int[]{ 2, 4, 6 });
		} else if (MAUSL.Item_GetUsedTimesWith ("Atomizer", "Envelope_Envelope", false) == 0) {
			MAUSL.KeepPhrase (new int[]{ 20 });
		} else if (MAUSL.CheckIncidentState ("D00_InfoBook", "NotAvailable")) {
			MAUSL.KeepPhrase (new int[]{ 22, 24 });
		} else {
			MAUSL.KeepPhrase (new int[]{ 26 });
		}
	}

	public void D03_Envelope_OnOpen_Enable_4 ()
	{
		MAUSL.OpenViewport ("Baxter_VP");
	}

	public void D03_Envelope_OnOpen_Enable_6 ()
	{
		MAUSL.OpenViewport ("Envelope_VP");
	}

	public void D03_Envelope_OnOpen_Enable_10 ()
	{
	}

	public void D03_Envelope_OnOpen_Enable_20 ()
	{
	}

	public void D03_Envelope_OnOpen_Enable_22 ()
	{
	}

	public void D03_Envelope_OnOpen_Enable_24 ()
	{
	}

	public void D03_Envelope_OnOpen_Enable_26 ()
	{
	}

	public void D03_Envelope_Envelope_Atomizer_2 ()
	{
		// On the first atomizer use, phrases 2, 3, 6 and 90 are kept: 3 plays the overlay video
		// and 90 shows the inventory. The item list is filled if the card already has resin. Later
		// uses keep 4 and 6, or only 4 once the info book is available.
		if (MAUSL.Item_GetUsedTimesWith ("Atomizer", "Envelope_Envelope", false) == 0) {
			MAUSL.KeepPhrase (new int[]{ 2, 3, 6, 90 });
			if (MAUSL.CheckIncidentState ("D00_BaxterCard", "WithResin")) {
				D03_FillEnvelopeNeedItemsScript (true);
			}
		} else if (MAUSL.CheckIncidentState ("D00_InfoBook", "NotAvailable")) {
			MAUSL.KeepPhrase (new int[]{ 4, 6 });
		} else {
			MAUSL.KeepPhrase (new int[]{ 4 });
		}
	}

	/// <summary>
	/// Pauses the dialog and locks input, opens the inventory, then overlays the atomizer video on
	/// the envelope viewport. The dialog stays paused until OnInfoEnvelopeTaken runs.
	/// </summary>
	public void D03_Envelope_Envelope_Atomizer_3 ()
	{
		MAUSL.GodDialogHide ();
		MAUDialogManager.Instance.Paused = true;
		MAUSL.LockInputAndHideCursor ();
		MAUInventoryManager.Instance.Show (false, 0, -1);

		MAUSL.OverlapVideoInViewport ("VD_AtomizerEnvelope", vpEnvelope, true,
		                              OnVD_AtomizerEnvelopeEnds);
	}

	/// <summary>
	/// Marks the envelope info available and waits for the inventory to close before resuming the
	/// dialog.
	/// </summary>
	void OnVD_AtomizerEnvelopeEnds ()
	{
		MAUSL.UnlockInputAndShowCursor ();
		MAUMessaging.AddListener (GameEvent.InventoryClosed, OnInfoEnvelopeTaken);
		MAUSL.SetIncident ("D00_InfoEnvelope", "Available");
	}

	/// <summary>
	/// Last step of the atomizer sequence: resumes the dialog, closes the use windows, and records
	/// the progress incident.
	/// </summary>
	bool OnInfoEnvelopeTaken (GameEvent gameEvent, object[] param)
	{
		MAUDialogManager.Instance.Paused = false;
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows ();
		MAUSL.UnlockInputAndShowCursor ();

		MAUSL.SetProgressIncident ("DP_MultipleAtomizerEnvelope");
		return false;
	}

	public void D03_Envelope_Envelope_Atomizer_4 ()
	{
	}


	public void D03_Envelope_Envelope_Atomizer_6 ()
	{
	}

	public void D03_Envelope_Envelope_Atomizer_90 ()
	{
		MAUInventoryManager.Instance.Show (true, 0, -1);
	}

	public void D03_Envelope_Envelope_Katana_2 ()
	{
		// Once the atomizer has been used and the info book is available, neither branch runs and
		// no KeepPhrase call is made.
		if (MAUSL.Item_GetUsedTimesWith ("Atomizer", "Envelope_Envelope", false) == 0) {
			MAUSL.KeepPhrase (new int[]{ 2, 4 });
		} else if (MAUSL.CheckIncidentState ("D00_InfoBook", "NotAvailable")) {
			MAUSL.KeepPhrase (new int[]{ 6, 8 });
		}
	}

	public void D03_Envelope_Envelope_Katana_4 ()
	{
	}

	public void D03_Envelope_Envelope_Katana_6 ()
	{
	}

	public void D03_Envelope_Envelope_Katana_8 ()
	{
	}

	public void D03_Envelope_Envelope_Katana_90 ()
	{
	}

	public void D03_Envelope_Envelope_BaxterCard_2 ()
	{
		// A card still in the Taken state (no resin yet) keeps only phrase 2. After that, the
		// atomizer use count picks phrase 6 (count 0) or 8, along with 4.
		if (MAUSL.CheckIncidentState ("D00_BaxterCard", "Taken")) {

			MAUSL.KeepPhrase (new int[]{ 2 });
		} else if (MAUSL.Item_GetUsedTimesWith ("Atomizer", "Envelope_OnOpen", false) == 0) {
			MAUSL.KeepPhrase (new int[]{ 4, 6});
		} else {
			MAUSL.KeepPhrase (new int[]{ 4, 8});
		}
	}

	public void D03_Envelope_Envelope_BaxterCard_4 ()
	{
	}

	public void D03_Envelope_Envelope_BaxterCard_6 ()
	{
	}

	public void D03_Envelope_Envelope_BaxterCard_8 ()
	{
	}

	public void D03_Envelope_Envelope_BaxterCard_90 ()
	{
	}

	public void D03_Envelope_Envelope_KatanaBaxterCard_2 ()
	{
		// With the card still Taken, phrase 2 is kept; otherwise it is skipped.
		if (MAUSL.CheckIncidentState ("D00_BaxterCard", "Taken")) {
			MAUSL.KeepPhrase (new int[]{ 2 });
		} else {
			MAUSL.SkipDialogPhrase (new int[]{ 2 });
		}
	}

	public void D03_Envelope_Envelope_KatanaBaxterCard_90 ()
	{
		StartCoroutine (GoToScriptorium ());
	}

	/// <summary>
	/// Closes all viewports and fades out over 2 s. It then fades the ambience, suspends the scene
	/// music, and sets the reverb zone before the full-screen video. Once the video finishes, the
	/// E02_Toribio scene opens and the achievement incident is incremented.
	/// </summary>
	IEnumerator GoToScriptorium ()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUSL.CloseAllViewports ();
		yield return new WaitForSeconds (0.5f);
		MAUWorld.Instance.Veil.FadeOut (2.0f);
		yield return new WaitForSeconds (2.0f);
		MAUSL.FadeSound (MAUSoundType.Ambience, "Ambiente_library", 0, 2);
		MAUSL.SuspendMusic ("D03_GinesBaxter");
		MAUWorld.Instance.SoundController.reverbZone = reverbZone;
		yield return StartCoroutine (MAUSL.ShowVideoFullScreen_Coroutine ("VE_Intro", true, "", "", ""));
		MAUSL.OpenScene ("E02_Toribio|4", true);

		MAUAchievementsManager.IncrementIncident ("BLOCK_D_FINISHED", 1);
	}

#endregion

#region ---------- D03_piano

	public void D03_Piano ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Piano_OnOpen ()
	{/*D03_Piano_OnOpen;*/
	}

	public void D03_Piano_Partiture ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Piano_Partiture_Enable_2 ()
	{
		// Same rule as the resin hotspot: phrase 2 is kept only from the second activation on.
		if (MAUSL.GetActivatedTimes ("Piano_Partiture") > 1) {
			MAUSL.KeepPhrase (new int[]{ 2 });
		}
	}

	public void D03_Piano_Partiture_Enable_4 ()
	{/*D03_Piano_Partiture_Enable_4;*/
	}

	public void D03_Piano_Partiture_Enable_6 ()
	{/*D03_Piano_Partiture_Enable_6;*/
	}

	public void D03_Piano_Partiture_Enable_8 ()
	{/*D03_Piano_Partiture_Enable_8;*/
	}

	public void D03_Piano_Keyboard ()
	{/*Dummy call. Node identifier*/
	}

	/// <summary>
	/// Phrase 2 is skipped because OnVD_JohnPianoEnds moves to the next row itself. Ambience is
	/// suspended for 30 s while the music channel and video play together.
	/// </summary>
	public void D03_Piano_Keyboard_Enable_1 ()
	{
		MAUSL.SkipDialogPhrase (new int[]{ 2 });
		MAUSL.LockInputAndHideCursor ();
		MAUSL.SuspendAmbienceMusicDuring (30.0f);
		vd_johnPiano_music = MAUSL.PlaySoundOnce (MAUSoundType.Music, "VD_JohnPiano");
		videoJohnPiano = MAUSL.ShowVideoFullScreen ("VD_JohnPiano", OnVD_JohnPianoEnds);
	}

	public void D03_Piano_Keyboard_Enable_2 ()
	{/*D03_Piano_Keyboard_Enable_2;*/

	}

	/// <summary>
	/// Fades the music channel over 4 s if one was returned, removes the video, advances the
	/// dialog, then restores input.
	/// </summary>
	void OnVD_JohnPianoEnds ()
	{


		if (vd_johnPiano_music != null) {
			vd_johnPiano_music.FadeOut (4f);
		}

		Destroy (videoJohnPiano.gameObject);
		
		MAUSL.GoToNextDialogRow ();
		MAUSL.UnlockInputAndShowCursor ();
	}

	public void D03_Piano_Logo ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Piano_Logo_Enable_2 ()
	{/*D03_Piano_Logo_Enable_2;*/
	}

	public void D03_Piano_Lid ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Piano_Lid_Enable_2 ()
	{/*D03_Piano_Lid_Enable_2;*/
	}

#endregion

#region ---------- D03_DivineComedy

	public void D03_DivineComedy ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_DivineComedy_OnOpen ()
	{/*D03_DivineComedy_OnOpen;*/
	}

	public void D03_DivineComedy_OnOpen_Enable_2 ()
	{
		// Phrases 2 and 4 play while the info book is not available; phrase 6 plays once it is.
		if (MAUSL.CheckIncidentState ("D00_InfoBook", "NotAvailable")) {
			MAUSL.KeepPhrase (new int[]{ 2, 4 });
		} else {
			MAUSL.KeepPhrase (new int[]{ 6 });
		}
	}

	public void D03_DivineComedy_OnOpen_Enable_4 ()
	{/*D03_DivineComedy_OnOpen_Enable_4;*/
	}

	public void D03_DivineComedy_OnOpen_Enable_6 ()
	{/*D03_DivineComedy_OnOpen_Enable_6;*/
	}

#endregion

#region ---------- D03_Painting

	public void D03_Painting ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Painting_OnOpen ()
	{
	}

	public void D03_Painting_OnOpen_Enable_2 ()
	{
	}

#endregion

#region ---------- D03_Chimney

	public void D03_Chimney ()
	{/*Dummy call. Node identifier*/
	}

	public void D03_Chimney_OnOpen ()
	{
	}

	public void D03_Chimney_OnOpen_Enable_2 ()
	{
	}

	public void D03_Chimney_Katana_Enable_2 ()
	{
	}

#endregion

#region ---------- D03_Exit

	public void D03_Exit ()
	{/*Dummy call. Node identifier*/
	}

	/// <summary>
	/// Restores input on opening the exit, whatever locked it before.
	/// </summary>
	public void D03_Exit_OnOpen ()
	{
		MAUSL.UnlockInputAndShowCursor();
	}

	public void D03_Exit_OnOpen_Enable_2 ()
	{
		MAUSL.SetDialogPosition (180, 50);
	}

#endregion
}
