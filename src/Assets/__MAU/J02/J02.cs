/*
 * Drives the J02 scene. On opening, it restores sound, UI, input and the loose-brick/ring hotspots
 * from saved incident state. Most other public methods are named by hotspot, action and phrase
 * number, and they pick dialog phrases with MAUSL.KeepPhrase or SkipDialogPhrase based on
 * activation counts, incident states or Random.Range. Item pickups are deferred through
 * ExecuteOnCurrentRowEnds to callbacks that check a NotTaken incident, lock input, give the item,
 * and register an inventory or dialog event listener that unlocks input again. Longer sequences
 * (brick removal, marble throw, note writing, glove capture) run as coroutines that pause the
 * dialog, move the player between dummy transforms and toggle cubeObstacle, with incidents as the
 * state shared between handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class J02 : MonoBehaviour
{
	/// <summary>
	/// Element 0 is the hotspot enabled while the brick is in place or the ring is gone; element 1
	/// is enabled while the ring is exposed and not taken. The array must hold at least two
	/// elements, and only their names are passed to MAUSL.
	/// </summary>
	public GameObject[] LooseBrickRingHP;
	/// <summary>
	/// Moved between dummyBrick0, dummyBrick1 and dummyBrick2 by MoveWithLerp, and enabled or
	/// disabled through MAUSL by name.
	/// </summary>
	public GameObject BrickGO;
	/// <summary>
	/// Deactivated before the player walks to dummyShotPosition and reactivated in
	/// JohnReturnsToScene once the player is back.
	/// </summary>
	public GameObject cubeObstacle;
	public GameObject tubeGO;
	/// <summary>
	/// dummyBrick0 is the brick's resting place, dummyBrick1 the intermediate point, and
	/// dummyBrick2 the end point after removal. Removal goes 1 then 2, and putting back goes 1 then
	/// 0.
	/// </summary>
	public Transform dummyBrick0;
	public Transform dummyBrick1;
	public Transform dummyBrick2;
	/// <summary>
	/// Walk target before a marble throw, used by both MoveJohnToShotPosition and GetGloves.
	/// </summary>
	public Transform dummyShotPosition;
	/// <summary>
	/// JohnReturnsToScene walks the player to this transform and then rotates toward it.
	/// </summary>
	public Transform dummyJohnReturns;
	/// <summary>
	/// Its speed is set to 0 while the arrow-glove viewport plays and restored to 1 afterwards.
	/// </summary>
	public Animator animatorGines;
    /// <summary>
    /// Fetched in J02_OnOpen, so the scene must open before the quill-pen handlers read or
    /// increment it.
    /// </summary>
    private MAUIncidentInteger incidentInfoEyesUrususUsedWithQuillPen;	//This incident is used when a "extra" dialog is needed

	public void J02_OnOpen ()
	{
		// The same three ambience tracks are faded again with the last two arguments swapped in
		// J02_ExitJ01; Fuelle is also faded by the bellows handlers.
		MAUSL.FadeSound (MAUSoundType.Ambience, "Subterraneo", 1, 0);
		MAUSL.FadeSound (MAUSoundType.Ambience, "Fragua", 1, 0);
		MAUSL.FadeSound (MAUSoundType.Ambience, "Fuelle", 1, 0);
		
		// Restores the veil, UI, cursor and input so the player has control on entering.
		MAUWorld.Instance.Veil.FadeIn (0.3f);
		MAUSL.ShowUI ();
		MAUWorld.Instance.UIController.Cursor.UnlockAndShow ();
		MAUWorld.Instance.LockInput = false;

		// The Gines music starts only on the first OnOpen activation, not on later returns.
		if (MAUSL.GetActivatedTimes ("OnOpen") == 1)
			MAUSL.PlaySound (MAUSoundType.Music, "Gines");

		// Rebuilds the brick/ring state from the incident. With ShowingBrick, the brick hotspot
		// and object are on. With ShowingRing, the brick object is hidden and the ring hotspot is
		// on until J00_Ring leaves NotTaken.
		if (MAUSL.CheckIncidentState ("J02_BrickRingStatus", "ShowingBrick")) {
			MAUSL.EnableHotspot (LooseBrickRingHP [0].name);
			MAUSL.DisableHotspot (LooseBrickRingHP [1].name);
			MAUSL.EnableGameObject (BrickGO.name);
		} else if (MAUSL.CheckIncidentState ("J02_BrickRingStatus", "ShowingRing")) {
			if (MAUSL.CheckIncidentState ("J00_Ring", "NotTaken")) {
				MAUSL.DisableHotspot (LooseBrickRingHP [0].name);
				MAUSL.EnableHotspot (LooseBrickRingHP [1].name);
			} else {
				MAUSL.EnableHotspot (LooseBrickRingHP [0].name);
				MAUSL.DisableHotspot (LooseBrickRingHP [1].name);
			}
			MAUSL.DisableGameObject (BrickGO.name);
		}
		
		// Cached here for the quill-pen handlers; the as cast gives null if the incident is not an
		// integer incident.
		incidentInfoEyesUrususUsedWithQuillPen = MAUWorld.Instance.GetIncident ("J02_InfoEyesUrususUsedWithQuillPen") as MAUIncidentInteger;
	}
	
	public void J02_OnOpen_OnOpen ()
	{
		MAUSavedGamesManager.Instance.AutoSaveSceneChanged ();
	}

	public void J02_AlchemyTable ()
	{
		
	}
	
	public void J02_AlchemyTable_OnOpen ()
	{
		
	}

	public void J02_AlchemyTable_OnOpen_Enable_2 ()
	{
		// Phrase 2 plays on the first activation of AlchemyTable only.
		if (MAUSL.GetActivatedTimes ("AlchemyTable") > 1)
			MAUSL.SkipDialogPhrase (2);
	}
	
	public void J02_AlchemyTable_Jail ()
	{
		
	}

	
	public void J02_AlchemyTable_Jail_Enable_2 ()
	{	
	}

	#region J02_AlchemyTable_Jail_KeyChurch
	public void J02_AlchemyTable_Jail_KeyChurch_2 ()
	{
		
	}
	#endregion
	
	public void J02_AlchemyTable_FlorenceFlask ()
	{
		
	}
	
	public void J02_AlchemyTable_FlorenceFlask_Enable_2 ()
	{
        
	}

	public void J02_AlchemyTable_FlorenceFlask_Flask_2()
	{
		
	}

	public void J02_AlchemyTable_FlorenceFlask_Radish_2 ()
	{
		
	}

	public void J02_AlchemyTable_Still ()
	{
		
	}

	public void J02_AlchemyTable_Still_Enable_2 ()
	{
		
	}


	public void J02_Shelves ()
	{
		
	}


	public void J02_Shelves_OnOpen ()
	{
		// The InfoEyesFergus action on the quill pen is enabled while the church note is Blank or
		// NotTaken. NoteWritting re-evaluates it after setting the note to Written, which turns it
		// off.
		MAUSL.HotspotActionEnabled ("InfoEyesFergus", "Shelves_QuillPen", MAUSL.CheckIncidentState ("J00_NoteChurch", "Blank") || MAUSL.CheckIncidentState ("J00_NoteChurch", "NotTaken"));
	}
	
	
	public void J02_Shelves_Flask ()
	{
		
	}

	public void J02_Shelves_Flask_Enable_2 ()
	{
		// Both branches end with the flask given at row end. With no AlchemyTable_Jail activation,
		// only phrase 2 plays and schedules the take here; otherwise phrases 2 and 4 play and
		// J02_Shelves_Flask_Enable_4 schedules it.
		if (MAUSL.GetActivatedTimes ("AlchemyTable_Jail") == 0) {
			MAUSL.KeepPhrase (2);
			MAUSL.ExecuteOnCurrentRowEnds (TakeFlaskOnRowEnds);
		} else
			MAUSL.KeepPhrase (2, 4);
	}

	public void J02_Shelves_Flask_Enable_4 ()
	{
		MAUSL.ExecuteOnCurrentRowEnds (TakeFlaskOnRowEnds);
	}

	void TakeFlaskOnRowEnds ()
	{
		// The NotTaken guard keeps repeated visits from giving the flask twice. Input stays locked
		// until the next InventoryClosed event.
		if (MAUSL.CheckIncidentState ("J00_Flask", "NotTaken")) {
			MAUSL.LockInputAndHideCursor ();
			MAUMessaging.AddListener (GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent,  true);
			MAUSL.GetItem ("Shelves_Flask");
            MAUSL.SetProgressIncident("JP_GetItemFlask");
		}
	}
	
	public void J02_Shelves_Notes ()
	{
		
	}

	public void J02_Shelves_Notes_Enable_2 ()
	{
		// The first activation keeps phrase 2 and gives the note at row end. Later visits play
		// phrase 4 while J03_Caytir is No, and phrase 6 otherwise.
		if (MAUSL.GetActivatedTimes ("Shelves_Notes") == 1) {
			MAUSL.KeepPhrase (2);
			MAUSL.ExecuteOnCurrentRowEnds (TakeNoteOnRowEnds);
		} else if (MAUSL.CheckIncidentState ("J03_Caytir", "No")) {
			MAUSL.KeepPhrase (4);
		} else
			MAUSL.KeepPhrase (6);
	}

	void TakeNoteOnRowEnds ()
	{
		if (MAUSL.CheckIncidentState ("J00_NoteChurch", "NotTaken")) {
			MAUSL.LockInputAndHideCursor ();
			MAUSL.HideHotspotsUI ();
			// Unlike the flask pickup, this sets DontCloseInventoryNextTime and unlocks input on
			// InventoryItemsAnimationEnds instead of InventoryClosed.
			MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
			MAUMessaging.AddListener (GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent,  true);
			MAUSL.GetItem ("Shelves_Notes");
            MAUSL.SetProgressIncident("JP_GetItemNote");
		}
	}

	public void J02_Shelves_Notes_Enable_4 ()
	{
		
	}

	public void J02_Shelves_Notes_Enable_6 ()
	{
		
	}

	public void J02_Shelves_Notes_Flask_2 ()
	{
		
	}

	public void J02_Shelves_Notes_Tube_2 ()
	{
		// Phrase 2 answers when J00_Tube is Empty and phrase 4 in every other tube state.
		if (MAUSL.CheckIncidentState ("J00_Tube", "Empty"))
			MAUSL.KeepPhrase (2);
		else
			MAUSL.KeepPhrase (4);
	}

	public void J02_Shelves_Notes_Tube_4 ()
	{
		
	}

	public void J02_Shelves_Notes_Boots_2 ()
	{
		
	}

	public void J02_Shelves_Notes_Boots_4 ()
	{
		
	}

	public void J02_Shelves_QuillPen ()
	{
		
	}

	public void J02_Shelves_QuillPen_Enable_2 ()
	{
		
	}

	public void J02_Shelves_QuillPen_Enable_4 ()
	{
	}

	public void J02_Shelves_QuillPen_NoteChurch_2 ()
	{
		// A Blank note gets phrase 2. Otherwise phrase 4 plays and the use window's question mark
		// is hidden.
		if (MAUSL.CheckIncidentState ("J00_NoteChurch", "Blank"))
			MAUSL.KeepPhrase (2);
		else {
			MAUInventoryManager.Instance.UseWindowController.ShowQuestionMark = false;
			MAUSL.KeepPhrase (4);
		}
	}

	public void J02_Shelves_QuillPen_NoteChurch_4 ()
	{
		
	}

	public void J02_Shelves_QuillPen_InfoEyesFergus_2 ()
	{
		// Counts how often InfoEyesFergus has been used with the quill pen;
		// J02_Shelves_QuillPen_NoteChurchInfoEyesFergus_1 reads the count.
		incidentInfoEyesUrususUsedWithQuillPen.IncrementValue (1);
	}

	public void J02_Shelves_QuillPen_InfoEyesFergus_4 ()
	{
		
	}

    public void J02_Shelves_QuillPen_NoteChurchInfoEyesFergus_1()
    {
        // If InfoEyesFergus was never used with the quill pen on its own, row 2 of that
        // conversation is inserted as text only before the combined action continues.
        if (incidentInfoEyesUrususUsedWithQuillPen.Value == 0)
            MAUSL.InsertRowsTextOnly("J02", "Shelves", "QuillPen", "InfoEyesFergus", 2);
    }

	public void J02_Shelves_QuillPen_NoteChurchInfoEyesFergus_2 ()
	{
		// Input stays locked until NoteWritting finishes the writing video.
		MAUSL.LockInputAndHideCursor ();
		StartCoroutine (NoteWritting ());
	}

	IEnumerator NoteWritting ()
	{
		// Waits for the VJ_NoteWriting overlay before marking the note Written and advancing the
		// dialog, so the state changes after the video, not during it.
		yield return StartCoroutine (MAUSL.OverlapVideoInViewport_Coroutine ("VJ_NoteWriting", true));
		MAUSL.SetIncident ("J00_NoteChurch", "Written");
		MAUSL.GoToNextDialogRow ();
		MAUSL.UnlockInputAndShowCursor ();		
		// Because the note is now Written, this call disables the InfoEyesFergus action on the
		// quill pen.
		MAUSL.HotspotActionEnabled ("InfoEyesFergus", "Shelves_QuillPen", MAUSL.CheckIncidentState ("J00_NoteChurch", "Blank") || MAUSL.CheckIncidentState ("J00_NoteChurch", "NotTaken"));

		MAUSL.SetProgressIncident ("JP_MultipleNoteInfoFergusQuillPen");
		MAUSL.CloseAllItemToUseWithWindows ();
	}


	#region J02_Shelves_QuillPen_Cape
	public void J02_Shelves_QuillPen_Cape_2 ()
	{
		
	}
	#endregion
	
	#region J02_Shelves_Skull
	public void J02_Shelves_Skull ()
	{
		
	}
	
	public void J02_Shelves_Skull_Enable_2 ()
	{
		
	}

	public void J02_Shelves_Skull_Handsaw_2 ()
	{
		
	}

	public void J02_Shelves_Skull_Radish_2 ()
	{
		
	}
	#endregion
	
	#region J02_Shelves_Liquorice
	public void J02_Shelves_Liquorice ()
	{
		
	}

	public void J02_Shelves_Liquorice_Enable_2 ()
	{
		// Activation 1 keeps phrases 2 and 4, and activation 2 keeps phrase 6. From the third on,
		// Random.Range(1, 100) yields 1 to 99, so values 51 to 99 (49 of 99) pick 2 and 4, and the
		// rest pick 6.
		switch (MAUSL.GetActivatedTimes ("Shelves_Liquorice")) {
		case 1:
			MAUSL.KeepPhrase (2, 4);
			break;
		
		case 2:
			MAUSL.KeepPhrase (6);
			break;

		default:
			if (Random.Range (1, 100) > 50)
				MAUSL.KeepPhrase (2, 4);
			else
				MAUSL.KeepPhrase (6);
			break;
		}
	}

	public void J02_Shelves_Liquorice_Enable_4 ()
	{
		
	}

	public void J02_Shelves_Liquorice_Enable_6 ()
	{
		
	}

	public void J02_Shelves_Liquorice_Flask_90()
	{
		// Inserts the rows of the AlchemyTable FlorenceFlask Flask conversation into this one.
		MAUSL.InsertRows ("J02", "AlchemyTable", "FlorenceFlask", "Flask");
	}

	public void J02_Shelves_Liquorice_Radish_2 ()
	{
		
	}
	#endregion

	#region J02_JailSkeleton
	public void J02_JailSkeleton ()
	{
		
	}

	public void J02_JailSkeleton_OnOpen ()
	{
		
	}

	public void J02_JailSkeleton_OnOpen_Enable_2 ()
	{
		// From the second activation on, only phrase 2 is kept; the first activation makes no
		// selection here.
		if (MAUSL.GetActivatedTimes ("JailSkeleton") > 1)
			MAUSL.KeepPhrase (2);
	}

	public void J02_JailSkeleton_OnOpen_Enable_4 ()
	{
		
	}
	
	public void J02_JailSkeleton_OnOpen_CrossbowHandsawArrowBootsQuiver_2 ()
	{
		
	}	
	#endregion
	
	#region J02_MarblesBucket
	public void J02_MarblesBucket ()
	{
		
	}
	
	public void J02_MarblesBucket_OnOpen ()
	{
		
	}

	public void J02_MarblesBucket_OnOpen_Enable_2 ()
	{
		// Activation 1 gives phrases 2 and 4, and activation 2 gives 4 and 6. Later,
		// Random.Range(0, 2) returns 0 or 1, so index 0 gives (2, 4) and index 1 gives (4, 6).
		if (MAUSL.GetActivatedTimes ("MarblesBucket") == 1)
			MAUSL.KeepPhrase (2, 4);
		else if (MAUSL.GetActivatedTimes ("MarblesBucket") == 2)
			MAUSL.KeepPhrase (4, 6);
		else {
			int index = Random.Range (0, 2);
			MAUSL.KeepPhrase (index * 2 + 2, index * 2 + 4);
		}			
	}

	public void J02_MarblesBucket_OnOpen_Enable_4 ()
	{
		
	}

	public void J02_MarblesBucket_OnOpen_Enable_6 ()
	{
		
	}

	#region J02_MarblesBucket_Marbles
	public void J02_MarblesBucket_Marbles ()
	{
		
	}

	public void J02_MarblesBucket_Marbles_Enable_2 ()
	{
		// The activation count selects the phrase. Counts 1 to 7 map to phrases 2 to 14 (count 3
		// keeps phrase 6), and from 8 on Random.Range(4, 8) gives 4 to 7, that is phrase 8, 10, 12
		// or 14. If the marble is already held, all of phrases 2 to 14 are skipped.
		int numPhrase = MAUSL.GetActivatedTimes ("MarblesBucket_Marbles");
		if (MAUSL.CheckIncidentState ("J00_Marble", "NotTaken")) {
			if (numPhrase == 1)
				MAUSL.ExecuteOnCurrentRowEnds (TakeMarbleOnRowEnds);
            if (numPhrase < 8)
                MAUSL.KeepPhrase(numPhrase * 2);
            else
                MAUSL.KeepPhrase(Random.Range(4, 8) * 2);
		} else
			MAUSL.SkipDialogPhrase (2, 4, 6, 8, 10, 12, 14);
	}

	/// <summary>
	/// Phrases 4 to 14 each schedule the marble pickup at row end, matching the count-driven choice
	/// in J02_MarblesBucket_Marbles_Enable_2.
	/// </summary>
	public void J02_MarblesBucket_Marbles_Enable_4 ()
	{
		MAUSL.ExecuteOnCurrentRowEnds (TakeMarbleOnRowEnds);
	}

	public void J02_MarblesBucket_Marbles_Enable_6 ()
	{
		MAUSL.ExecuteOnCurrentRowEnds (TakeMarbleOnRowEnds);
	}

	public void J02_MarblesBucket_Marbles_Enable_8 ()
	{
		MAUSL.ExecuteOnCurrentRowEnds (TakeMarbleOnRowEnds);
	}


	public void J02_MarblesBucket_Marbles_Enable_10 ()
	{
		MAUSL.ExecuteOnCurrentRowEnds (TakeMarbleOnRowEnds);
	}

	public void J02_MarblesBucket_Marbles_Enable_12 ()
	{
		MAUSL.ExecuteOnCurrentRowEnds (TakeMarbleOnRowEnds);
	}

	public void J02_MarblesBucket_Marbles_Enable_14 ()
	{
		MAUSL.ExecuteOnCurrentRowEnds (TakeMarbleOnRowEnds);
	}

	void TakeMarbleOnRowEnds ()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUMessaging.AddListener (GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent,  true);
		// ThrowMarble and GetGloves set J00_Marble back to NotTaken, so the marble can be picked
		// up again after each throw.
		MAUSL.SetIncident ("J00_Marble", "Taken");
	}

	public void J02_MarblesBucket_Marbles_RingLeatherStripesGloveFlaskRadishReelChurchNoteChurch_2 ()
	{
		
	}
	#endregion
	#endregion
	
	#region J02_MetalBucket
	public void J02_MetalBucket ()
	{
		
	}
	
	public void J02_MetalBucket_OnOpen ()
	{
		// The pipe-separated items can be used on the metal bucket only until Marble has been used
		// on it once; after that, their use action is disabled.
		MAUSL.HotspotActionEnabled ("Ring|LeatherStripes|Flask|Radish|ReelChurch|Handsaw|Crossbow|KeyChurch|Quiver|Arrow|Cape|Tube", "MetalBucket_OnOpen", MAUSL.Item_GetUsedTimesWith ("Marble", "MetalBucket_OnOpen", false) == 0);
	}

	public void J02_MetalBucket_OnOpen_Enable_2 ()
	{
		
	}

	public void J02_MetalBucket_OnOpen_Marble_1()
	{
		// Pauses the dialog with input locked, and ResumeDialogAfter resumes both after 2 seconds.
		MAUSL.LockInputAndHideCursor ();
		MAUDialogManager.Instance.Paused = true;
		StartCoroutine (ResumeDialogAfter (2));
	}
	
	IEnumerator ResumeDialogAfter (float delay)
	{
		yield return new WaitForSeconds (delay);
		
		MAUDialogManager.Instance.Paused = false;
		MAUSL.UnlockInputAndShowCursor ();
	}
	
	public void J02_MetalBucket_OnOpen_Marble_2 ()
	{
		// The first marble use keeps phrases 2 to 4, opens the Giuseppe_VP viewport and pauses the
		// dialog until the row ends. Later uses keep 3 and 5 while the glove is still NotTaken,
		// and phrase 6 otherwise.
		if (MAUSL.Item_GetUsedTimesWith ("Marble", "MetalBucket_OnOpen", false) == 1) {
			MAUSL.KeepPhrase (2, 3, 4);
			MAUSL.OpenViewport ("Giuseppe_VP", true, false, true);
			MAUDialogManager.Instance.Paused = true;
			MAUSL.ExecuteOnCurrentRowEnds (ResumeDialogOnRowEnds);
		} else if (MAUSL.CheckIncidentState ("J00_Glove", "NotTaken"))
			MAUSL.KeepPhrase (3, 5);
		else
			MAUSL.KeepPhrase (6);
	}

	void ResumeDialogOnRowEnds ()
	{
		MAUDialogManager.Instance.Paused = false;
		MAUSL.GodDialogHide ();
	}

	public void J02_MetalBucket_OnOpen_Marble_3 ()
	{
		// Phrase 3 closes viewports and removes cubeObstacle so the player can walk to
		// dummyShotPosition. The dialog resumes on arrival, but input stays locked until
		// JohnReturnsToScene.
		MAUSL.LockInputAndHideCursor ();
		MAUDialogManager.Instance.Paused = true;
		MAUSL.CloseAllViewports ();
		cubeObstacle.SetActive (false);
		StartCoroutine (MoveJohnToShotPosition ());
	}

	IEnumerator MoveJohnToShotPosition ()
	{
		yield return StartCoroutine (MAUSL.Character_Goto_Coroutine (MAUWorld.Instance.CurrentPlayer, dummyShotPosition));

		MAUDialogManager.Instance.Paused = false;
	}

	public void J02_MetalBucket_OnOpen_Marble_4 ()
	{
		MAUSL.LockInputAndHideCursor ();
		StartCoroutine (ThrowMarble ());		
	}

	public void J02_MetalBucket_OnOpen_Marble_5 ()
	{
		MAUSL.LockInputAndHideCursor ();
		StartCoroutine (ThrowMarble ());
	}

	IEnumerator ThrowMarble ()
	{		
		// The thrown marble is no longer held, so the bucket can give it again.
		MAUSL.SetIncident ("J00_Marble", "NotTaken");
		
		MAUSL.OpenViewport ("MetalBucket_VP", true, false, true);		
		// Waits one frame after opening the viewport before overlaying the video in it.
		yield return null;
		
		yield return StartCoroutine (MAUSL.OverlapVideoInViewport_Coroutine ("VJ_MarbleBucket"));
		MAUSL.GoToNextDialogRow ();
		
		yield return StartCoroutine (MAUSL.CloseAllViewports_Coroutine ());
		
		// HearSomething is set to True for a single frame only, then back to False.
		MAUSL.SetAnimParameter ("Gines_Iglesia_Principal", "HearSomething", "B", "True");
		yield return null;
		MAUSL.SetAnimParameter ("Gines_Iglesia_Principal", "HearSomething", "B", "False");
		
		// Fixed wait of 8.5 seconds before the player walks back.
		yield return new WaitForSeconds (8.5f);

		// On the first throw, InfoDiversion becomes Available and the return walk waits for the
		// next InventoryClosed. Later throws return straight away, and input stays locked until
		// then in both cases.
		if (MAUSL.CheckIncidentState ("J00_InfoDiversion", "NotAvailable")) {
			MAUMessaging.AddListener (GameEvent.InventoryClosed, OnInfoDiversionTaken,  true);
			MAUSL.SetIncident ("J00_InfoDiversion", "Available");
		} else {
			StartCoroutine (JohnReturnsToScene ());			
		}		
	}

	bool OnInfoDiversionTaken (GameEvent gameEvent, params object[] param)
	{
		StartCoroutine (JohnReturnsToScene ());			

		return false;
	}

	IEnumerator JohnReturnsToScene ()
	{
		// Walks to dummyJohnReturns and rotates toward it before restoring cubeObstacle, so the
		// obstacle cannot block the walk back.
		yield return StartCoroutine (MAUSL.Character_Goto_Coroutine (MAUWorld.Instance.CurrentPlayer, dummyJohnReturns));
		yield return StartCoroutine (MAUSL.Character_RotateTowards_Coroutine (MAUWorld.Instance.CurrentPlayer, dummyJohnReturns));
		cubeObstacle.SetActive (true);

		MAUSL.UnlockInputAndShowCursor ();
	}

	public void J02_MetalBucket_OnOpen_Marble_6 ()
	{
		
	}

	public void J02_MetalBucket_OnOpen_RingLeatherStripesFlaskRadishReelChurchHandsawCrossbowKeyChurchQuiverArrowCapeTube_2 ()
	{
		
	}
	#endregion
	
	#region J02_GrindingWheel
	public void J02_GrindingWheel ()
	{
		
	}
	
	public void J02_GrindingWheel_OnOpen ()
	{
		
	}

	public void J02_GrindingWheel_OnOpen_Enable_2 ()
	{
		// The first activation keeps phrases 2, 4 and 6, where 4 and 6 open the Ezequiel_VP and
		// GrindingWheel_VP viewports. Later activations keep phrase 8.
		if (MAUSL.GetActivatedTimes ("GrindingWheel") == 1)
			MAUSL.KeepPhrase (2, 4, 6);
		else
			MAUSL.KeepPhrase (8);
	}

	public void J02_GrindingWheel_OnOpen_Enable_4 ()
	{
		MAUSL.OpenViewport ("Ezequiel_VP", true, false, true);
	}

	public void J02_GrindingWheel_OnOpen_Enable_6 ()
	{
		MAUSL.OpenViewport ("GrindingWheel_VP", true, false, true);
	}

	public void J02_GrindingWheel_OnOpen_Enable_8 ()
	{
		
	}

	public void J02_GrindingWheel_OnOpen_Ring_2 ()
	{
		
	}

	public void J02_GrindingWheel_OnOpen_Arrow_2 ()
	{
		
	}

	public void J02_GrindingWheel_OnOpen_Quiver_2 ()
	{
		
	}
	
	public void J02_GrindingWheel_OnOpen_Handsaw_2 ()
	{
		
	}
	#endregion
	
	#region J02_Bellows
	public void J02_Bellows ()
	{
		
	}
	
	public void J02_Bellows_OnOpen ()
	{
		PlayBellowsSound ();
	}

	void PlayBellowsSound ()
	{
		MAUViewport3D vp3D = MAUViewportManager.Instance.CurrentViewport as MAUViewport3D;
		// Fuelle is faded with 0.8 when the bellows open and with 0.3 once the viewport close
		// animation ends, through the listener registered below.
		MAUSL.FadeSound (MAUSoundType.Ambience, "Fuelle", 0.8f, 1);

		MAUMessaging.AddListener (GameEvent.ViewportCloseAnimationEnds, OnCloseBellowsVP, true);
	}

	bool OnCloseBellowsVP (GameEvent gameEvent, params object[] param)
	{
		MAUSL.FadeSound (MAUSoundType.Ambience, "Fuelle", 0.3f, 1);

		return false;
	}
	
	public void J02_Bellows_OnOpen_Enable_2 ()
	{
		
	}

	public void J02_Bellows_OnOpen_Enable_4 ()
	{
		
	}

	public void J02_Bellows_OnOpen_QuiverArrowHandsaw_2 ()
	{
		
	}

	#region J02_Bellows_Cogwheels
	public void J02_Bellows_Cogwheels ()
	{
		
	}

	public void J02_Bellows_Cogwheels_Enable_2 ()
	{
		// From the second activation on, only phrase 2 is kept.
		if (MAUSL.GetActivatedTimes ("Bellows_Cogwheels") > 1)
			MAUSL.KeepPhrase (2);
	}

	public void J02_Bellows_Cogwheels_Enable_4 ()
	{
		
	}

	public void J02_Bellows_Cogwheels_MarbleRingLeatherStripesFlaskRadishReelChurchHandsawCrossbowKeyChurchQuiverArrowCapeTube_2 ()
	{
		
	}
	#endregion
	
	#region J02_Bellows_LooseBrick
	public void J02_Bellows_LooseBrick ()
	{
		
	}
	
	public void J02_Bellows_LooseBrick_Enable_2 ()
	{
		// The first activation keeps phrase 2, starts the removal animation and swaps the brick
		// and ring hotspots at row end. The second keeps phrase 4, which puts the brick back, and
		// later activations keep phrase 6.
		if (MAUSL.GetActivatedTimes ("Bellows_LooseBrick") == 1) {
			MAUSL.KeepPhrase (2);
			MAUSL.LockInputAndHideCursor ();
			StartCoroutine (RemoveBrickCoroutine ());
			MAUSL.ExecuteOnCurrentRowEnds (RemoveBrickAndShowRingHotspot);
		} else if (MAUSL.GetActivatedTimes ("Bellows_LooseBrick") == 2)
			MAUSL.KeepPhrase (4);
		else
			MAUSL.KeepPhrase (6);
	}

	IEnumerator RemoveBrickCoroutine ()
	{
		// The incident is set before the animation, so reopening the scene mid-animation already
		// restores ShowingRing.
		MAUSL.SetIncident ("J02_BrickRingStatus", "ShowingRing");
		MAUSL.PlaySoundOnce (MAUSoundType.FX, "J_QUITAR_LADRILLO", false);
		// Moves the brick to dummyBrick1 at speed 2, then to dummyBrick2 at speed 4, and hides it
		// there.
		yield return StartCoroutine (MoveWithLerp (BrickGO, dummyBrick1, 2));
		yield return StartCoroutine (MoveWithLerp (BrickGO, dummyBrick2, 4));
		MAUSL.DisableGameObject (BrickGO.name);
		MAUSL.UnlockInputAndShowCursor ();
	}

	IEnumerator PutBrickCoroutine ()
	{
		MAUSL.PlaySoundOnce (MAUSoundType.FX, "J_COLOCAR_LADRILLO", false);		
		// Reverses the removal: speed 4 to dummyBrick1, then speed 2 to dummyBrick0 with a 0.01
		// threshold so the brick stops closer to its resting place. ShowingBrick is set only after
		// it arrives.
		yield return StartCoroutine (MoveWithLerp (BrickGO, dummyBrick1, 4));
		yield return StartCoroutine (MoveWithLerp (BrickGO, dummyBrick0, 2, 0.01f));
		MAUSL.SetIncident ("J02_BrickRingStatus", "ShowingBrick");
		MAUSL.UnlockInputAndShowCursor ();
	}
	
	IEnumerator MoveWithLerp (GameObject go, Transform endPoint, float speed, float endThreshold = 0.1f)
	{
		// The Lerp fraction is elapsed time × speed / pathLength, so speed is in units per second.
		// For example, a 1-unit path at speed 2 reaches fraction 1 after 0.5 s. Lerp clamps the
		// fraction at 1, which lands on endPoint and ends the loop. A zero-length path fails the
		// loop test at once, so there is no division by zero.
		Vector3 startPosition = go.transform.position;
		float startTime = Time.time;
		float pathLength = Vector3.Distance (go.transform.position, endPoint.position);

		while (Vector3.Distance(go.transform.position, endPoint.position) > endThreshold) {
			go.transform.position = Vector3.Lerp (startPosition, endPoint.position, (Time.time - startTime) * speed / pathLength);
			yield return null;
		}
	}
	
	void RemoveBrickAndShowRingHotspot ()
	{
		// Hides the brick hotspot and exposes the ring hotspot now that the hole is open.
		MAUSL.DisableHotspot (LooseBrickRingHP [0].name);
		MAUSL.EnableHotspot (LooseBrickRingHP [1].name);
	}

	public void J02_Bellows_LooseBrick_Enable_4 ()
	{
		MAUSL.LockInputAndHideCursor ();
		// The brick is re-enabled at dummyBrick2, where removal left it, so PutBrickCoroutine
		// moves it back along the reverse path.
		MAUSL.EnableGameObject (BrickGO.name);
		BrickGO.transform.position = dummyBrick2.position;
		StartCoroutine (PutBrickCoroutine ());
	}	

	public void J02_Bellows_LooseBrick_Enable_6 ()
	{
		
	}

	public void J02_Bellows_LooseBrick_MarbleLeatherStripesFlaskRadishReelChurchKeyChurchTubeNote_2 ()
	{
		
	}

	public void J02_Bellows_LooseBrick_CapeCrossbowHandsawArrowBootsQuiver_2 ()
	{
		
	}

	public void J02_Bellows_LooseBrick_Ring_2 ()
	{
		
	}
	#endregion
	
	#region J02_Bellows_Ring
	public void J02_Bellows_Ring ()
	{
		
	}
	
	public void J02_Bellows_Ring_Enable_2 ()
	{
	}
	
	public void J02_Bellows_Ring_Enable_3 ()
	{
		// While the ring is NotTaken, the dialog pauses and input locks while the ring is given.
		// The brick hotspot comes back now, and OnRingTaken turns off the ring hotspot and resumes
		// on the next InventoryClosed.
		if (MAUSL.CheckIncidentState ("J00_Ring", "NotTaken")) {
			MAUSL.LockInputAndHideCursor ();
			MAUDialogManager.Instance.Paused = true;
			MAUSL.GodDialogHide ();
			MAUMessaging.AddListener (GameEvent.InventoryClosed, OnRingTaken,  true);
			MAUSL.GetItem ("Bellows_Ring");
			MAUSL.EnableHotspot (LooseBrickRingHP [0].name);
		}		
	}

	bool OnRingTaken (GameEvent gameEvent, params object[] param)
	{
		MAUSL.DisableHotspot (LooseBrickRingHP [1].name);
		MAUSL.UnlockInputAndShowCursor ();
		MAUDialogManager.Instance.Paused = false;
						
		return false;
	}
	
	public void J02_Bellows_Ring_Enable_4 ()
	{
		// At row end, opens the current inventory and records the ring progress incident.
		MAUSL.ExecuteOnCurrentRowEnds (J02_Bellows_Ring_Enable_4_Ends);
	}
	
	void J02_Bellows_Ring_Enable_4_Ends ()
	{
		MAUInventoryManager.Instance.CurrentInventory.Show ();
        MAUSL.SetProgressIncident("JP_GetItemRing");
	}
	#endregion
	#endregion
	
	#region J02_Ovens
	public void J02_Ovens ()
	{
		
	}
	
	public void J02_Ovens_OnOpen ()
	{
		
	}
	
	public void J02_Ovens_OnOpen_Enable_2 ()
	{
		// From the second activation on, only phrase 2 is kept.
		if (MAUSL.GetActivatedTimes ("Ovens") > 1)
			MAUSL.KeepPhrase (2);
	}

	public void J02_Ovens_OnOpen_Enable_4 ()
	{
		
	}

	public void J02_Ovens_OnOpen_MarbleLeatherStripesFlaskRadishReelChurchKeyChurchTubeNoteCapeCrossbowHandsawArrowBootsQuiver_2 ()
	{
		
	}

	public void J02_Ovens_OnOpen_Ring_2 ()
	{
		
	}
	#endregion
	
	#region J02_FullBucket
	public void J02_FullBucket ()
	{
		
	}
	
	public void J02_FullBucket_OnOpen ()
	{
		
	}
	
	public void J02_FullBucket_OnOpen_Enable_2 ()
	{
		
	}
	
	public void J02_FullBucket_OnOpen_MarbleLeatherStripesFlaskRadishReelChurchKeyChurchTubeNoteCapeCrossbowHandsawArrowBootsQuiver_2 ()
	{
		
	}

	#region J02_FullBucket_Handsaw
	public void J02_FullBucket_Handsaw ()
	{
		
	}

	public void J02_FullBucket_Handsaw_Enable_2 ()
	{
		// The handsaw is given at row end only if still NotTaken, with input unlocked when the
		// inventory item animation ends.
		MAUSL.ExecuteOnCurrentRowEnds (GetHandsawOnRowEnds);		
	}
	
	void GetHandsawOnRowEnds ()
	{
		if (MAUSL.CheckIncidentState ("J00_Handsaw", "NotTaken")) {							
			MAUSL.LockInputAndHideCursor ();
			MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
			MAUMessaging.AddListener (GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent,  true);
			MAUSL.GetItem ("FullBucket_Handsaw");
            MAUSL.SetProgressIncident("JP_GetItemHandsaw");
		}
	}	
	#endregion
	#endregion
	
	#region J02_MirrorShelf
	public void J02_MirrorShelf ()
	{
		
	}
	
	public void J02_MirrorShelf_OnOpen ()
	{
		
	}

	public void J02_MirrorShelf_Mirror ()
	{
		
	}

	public void J02_MirrorShelf_Mirror_Enable_2 ()
	{
		// From the second activation on, Random.Range(0, 3) gives 0 to 2, so phrase 4, 6 or 8 is
		// kept.
		if (MAUSL.GetActivatedTimes ("MirrorShelf_Mirror") > 1)
			MAUSL.KeepPhrase (4 + Random.Range (0, 3) * 2);
	}

	public void J02_MirrorShelf_Mirror_Enable_4 ()
	{
	}

	public void J02_MirrorShelf_Mirror_Enable_6 ()
	{
		
	}


	public void J02_MirrorShelf_Mirror_Enable_8 ()
	{
		
	}

	public void J02_MirrorShelf_Mirror_BootsArrowCrossbowHandsaw_2()
	{
		
	}
	
	#region J02_MirrorShelf_ReelChurch
	public void J02_MirrorShelf_ReelChurch ()
	{
		
	}

	public void J02_MirrorShelf_ReelChurch_Enable_2 ()
	{
		MAUSL.ExecuteOnCurrentRowEnds (TakeReelChurchOnRowEnds);
	}

	void TakeReelChurchOnRowEnds ()
	{			
		// The NotTaken guard keeps the reel from being given twice, and input stays locked until
		// the next InventoryClosed.
		if (MAUSL.CheckIncidentState ("J00_ReelChurch", "NotTaken")) {
			MAUSL.LockInputAndHideCursor ();
			MAUMessaging.AddListener (GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent,  true);
			MAUSL.GetItem ("MirrorShelf_ReelChurch");
            MAUSL.SetProgressIncident("JP_GetItemReel");
		}
	}
	#endregion
	#region J02_MirrorShelf_Tubes
	public void J02_MirrorShelf_Tubes ()
	{
		
	}

	public void J02_MirrorShelf_Tubes_Enable_2 ()
	{
		// The tube pickup is scheduled on the first activation only, and TakeTubeOnRowEnds still
		// checks NotTaken.
		if (MAUSL.GetActivatedTimes ("MirrorShelf_Tubes") == 1)
			MAUSL.ExecuteOnCurrentRowEnds (TakeTubeOnRowEnds);
	}

	void TakeTubeOnRowEnds ()
	{
		if (MAUSL.CheckIncidentState ("J00_Tube", "NotTaken")) {
			MAUSL.LockInputAndHideCursor ();
			MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
			MAUMessaging.AddListener (GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent,  true);
			MAUSL.GetItem ("MirrorShelf_Tubes");
		}
	}

	#region J02_MirrorShelf_Tubes_NoteChurch
	public void J02_MirrorShelf_Tubes_NoteChurch_2 ()
	{
		// A Blank note keeps 2 and 4. A Written note keeps 6 if the tube is Empty, or 2 and 8 if
		// the tube is still NotTaken. Other combinations, such as a Lost note, make no selection.
		if (MAUSL.CheckIncidentState ("J00_NoteChurch", "Blank"))
			MAUSL.KeepPhrase (2, 4);
		else if (MAUSL.CheckIncidentState ("J00_NoteChurch", "Written")) {
			if (MAUSL.CheckIncidentState ("J00_Tube", "Empty"))
				MAUSL.KeepPhrase (6);
			else if (MAUSL.CheckIncidentState ("J00_Tube", "NotTaken"))
				MAUSL.KeepPhrase (2, 8);
		}
		
	}

	public void J02_MirrorShelf_Tubes_NoteChurch_4 ()
	{
		
	}

	/// <summary>
	/// Phrases 6 and 8 both run the same note-in-tube sequence.
	/// </summary>
	public void J02_MirrorShelf_Tubes_NoteChurch_6 ()
	{
		StartCoroutine (PutNoteInTubeFromMirrorShelf ());
	}
	
	public void J02_MirrorShelf_Tubes_NoteChurch_8 ()
	{
		StartCoroutine (PutNoteInTubeFromMirrorShelf ());
	}
	
	IEnumerator PutNoteInTubeFromMirrorShelf ()
	{
		MAUSL.LockInputAndHideCursor ();
		
		yield return StartCoroutine (MAUSL.OverlapVideoInViewport_Coroutine ("VJ_TubeNote"));
		// The note is used up once the VJ_TubeNote video ends.
		MAUSL.SetIncident ("J00_NoteChurch", "Lost");
		MAUSL.GoToNextDialogRow ();
				
		// If the tube was still on the shelf, its object is hidden and closing viewports waits for
		// the next InventoryClosed via PutNoteInTubeFromMirrorShelfEnds. Otherwise, viewports
		// close here. Both paths set WithNote, unlock input and record JP_MultipleTubeNote.
		if (MAUSL.CheckIncidentState ("J00_Tube", "NotTaken")) {
			MAUSL.DisableGameObject (tubeGO);
			MAUMessaging.AddListener (GameEvent.InventoryClosed, PutNoteInTubeFromMirrorShelfEnds,  true);
			MAUSL.SetIncident ("J00_Tube", "WithNote");
		} else {
			MAUSL.SetIncident ("J00_Tube", "WithNote");			
			yield return StartCoroutine (MAUSL.CloseAllViewports_Coroutine ());
			MAUSL.UnlockInputAndShowCursor ();
			MAUSL.SetProgressIncident ("JP_MultipleTubeNote");
		}		
	}
	
	bool PutNoteInTubeFromMirrorShelfEnds (GameEvent gameEvent, params object[] param)
	{
		MAUSL.CloseAllViewports ();
		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.SetProgressIncident ("JP_MultipleTubeNote");
		
		return false;
	}
	#endregion
	
	public void J02_MirrorShelf_Tubes_Ring_2 ()
	{
		
	}
	#endregion
	
	#region J02_MirrorShelf_Radish
	public void J02_MirrorShelf_Radish ()
	{
		
	}

	public void J02_MirrorShelf_Radish_Enable_2 ()
	{
		
	}
	
	void TakeRadishOnRowEnds ()
	{			
		// The NotTaken guard keeps the radish from being given twice, and input unlocks on the
		// next InventoryClosed.
		if (MAUSL.CheckIncidentState ("J00_Radish", "NotTaken")) {
			MAUSL.LockInputAndHideCursor ();
			MAUMessaging.AddListener (GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent,  true);
			MAUSL.GetItem ("MirrorShelf_Radish");
            MAUSL.SetProgressIncident("JP_GetItemRadish");
		}
	}
	
	public void J02_MirrorShelf_Radish_Enable_4 ()
	{
		MAUSL.ExecuteOnCurrentRowEnds (TakeRadishOnRowEnds);
	}
	#endregion
	#endregion
	
	#region J02_MirrorShelf_Chalice
	public void J02_MirrorShelf_Chalice_Enable_2 ()
	{
		// From the second activation on, Random.Range(0, 2) picks phrase 2 for 0, or phrases 4 and
		// 6 for 1.
		if (MAUSL.GetActivatedTimes ("MirrorShelf_Chalice") > 1) {
			int randomChalice = Random.Range (0, 2);
			
			if (randomChalice == 0)
				MAUSL.KeepPhrase (2);
			else
				MAUSL.KeepPhrase (4, 6);			
		}
	}
	#endregion

	#region J02_Glove
	public void J02_Glove ()
	{
		
	}

	public void J02_Glove_OnOpen ()
	{
		
	}

	public void J02_Glove_OnOpen_Enable_2 ()
	{
		// From the second activation on, phrases 2 and 6 are kept.
		if (MAUSL.GetActivatedTimes ("Glove") > 1) {
			MAUSL.KeepPhrase (2, 6);
		}
	}

	public void J02_Glove_OnOpen_Enable_4 ()
	{
		
	}

	public void J02_Glove_OnOpen_Enable_6 ()
	{
		
	}
	
	public void J02_Glove_OnOpen_Crossbow_2 ()
	{
		
	}

	public void J02_Glove_OnOpen_Arrow_2 ()
	{
		
	}

	public void J02_Glove_OnOpen_InfoDiversion_2 ()
	{
		// With the marble taken, phrases 2 and 4 play. Without it, phrase 6 plays, and at row end
		// it closes the use windows and hides the question mark.
		if (MAUSL.CheckIncidentState ("J00_Marble", "Taken")) {
			MAUSL.KeepPhrase (2, 4);
		} else
			MAUSL.KeepPhrase (6);
	}

	public void J02_Glove_OnOpen_InfoDiversion_4 ()
	{
		
	}

	public void J02_Glove_OnOpen_InfoDiversion_6 ()
	{
		MAUSL.ExecuteOnCurrentRowEnds (StopMultipleActionOnRowEnds);
	}

	void StopMultipleActionOnRowEnds ()
	{
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows ();
		MAUInventoryManager.Instance.UseWindowController.ShowQuestionMark = false;
	}

	public void J02_Glove_OnOpen_CrossbowArrow_2 ()
	{
		
	}
	

    public void J02_Glove_OnOpen_CrossbowInfoDiversion_2()
    {
        // Without the marble, this combination skips its own phrase 2 and plays InfoDiversion row
        // 6, the same reply as InfoDiversion alone.
        if (!MAUSL.CheckIncidentState("J00_Marble", "Taken"))
        {
            MAUSL.SkipDialogPhrase(2);
            MAUSL.PlayRows("J02", "Glove", "OnOpen", "InfoDiversion", 6);
        }
    }

    public void J02_Glove_OnOpen_ArrowInfoDiversion_2()
    {
        if (!MAUSL.CheckIncidentState("J00_Marble", "Taken"))
        {
            MAUSL.SkipDialogPhrase(2);
            MAUSL.PlayRows("J02", "Glove", "OnOpen", "InfoDiversion", 6);
        }        
    }

    public void J02_Glove_OnOpen_CrossbowArrowInfoDiversion_2()
    {        
        // Without the marble, row 6 of InfoDiversion is inserted as text and the use windows close
        // on DialogEnds. With the marble, input locks and GetGloves runs the capture sequence.
        if (!MAUSL.CheckIncidentState("J00_Marble", "Taken"))
        {
            MAUSL.SkipDialogPhrase(2);

            MAUSL.InsertRowsTextOnly("J02", "Glove", "OnOpen", "InfoDiversion", 6);
            MAUMessaging.AddListener(GameEvent.DialogEnds, onThisSentenceSaid, true);
        }
        else
        {
	        MAUSL.LockInputAndHideCursor();
	        
            StartCoroutine(GetGloves());
        }
    }

    bool onThisSentenceSaid(GameEvent gameEvent, params object[] param)
    {
        MAUSL.CloseAllItemToUseWithWindows();

        return false;
    }

	IEnumerator GetGloves ()
	{
		// Hides the inventory and closes the use windows, then advances the dialog and walks to
		// the shot position with cubeObstacle removed, reusing the marble-throw setup.
		yield return new WaitForSeconds (1.5f);
		
		MAUInventoryManager.Instance.CurrentInventory.Show (false);
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows ();					
		
		yield return new WaitForSeconds (0.5f);
		
		MAUSL.GoToNextDialogRow ();
		
		yield return StartCoroutine (MAUSL.CloseAllViewports_Coroutine ());
		
		cubeObstacle.SetActive (false);
		
		yield return StartCoroutine (MAUSL.Character_Goto_Coroutine (MAUWorld.Instance.CurrentPlayer, dummyShotPosition));		
			
		MAUSL.OpenViewport ("MetalBucket_VP", true, true, true);		
		yield return null;
		
		yield return StartCoroutine (MAUSL.OverlapVideoInViewport_Coroutine ("VJ_MarbleBucket"));
		// The marble is thrown, so J00_Marble returns to NotTaken, as in ThrowMarble.
		MAUSL.SetIncident ("J00_Marble", "NotTaken");
		
		yield return StartCoroutine (MAUSL.CloseAllViewports_Coroutine ());
		
		// Unlike ThrowMarble's one-frame pulse, HearSomething stays True for 4 seconds here.
		MAUSL.SetAnimParameter ("Gines_Iglesia_Principal", "HearSomething", "B", "True");
		yield return new WaitForSeconds (4);
		MAUSL.SetAnimParameter ("Gines_Iglesia_Principal", "HearSomething", "B", "False");
		
		// Gines' animator is frozen while the arrow-glove viewport plays and until the glove has
		// been taken, then released.
		animatorGines.speed = 0;
		
		yield return StartCoroutine (Show_VJ_ArrowGlove());
		
		yield return StartCoroutine (GetGloveCorroutine ());
				
		MAUSL.CloseAllViewports ();
		animatorGines.speed = 1;
		yield return new WaitForSeconds (4.5f);
		
		yield return StartCoroutine (JohnReturnsToScene ());
		
		// If the MarblesBucket_Marbles hotspot was activated at most twice, the
		// J02_GLOVE_PUZZLE_2MARBLES achievement variable is incremented.
		if (MAUSL.GetActivatedTimes ("MarblesBucket_Marbles") <= 2)
			MAUAchievementsManager.GetVariable ("J02_GLOVE_PUZZLE_2MARBLES").Value++;

		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.SetProgressIncident ("JP_GetItemGlove");
	}
	
	IEnumerator Show_VJ_ArrowGlove ()
	{
		bool arrowGloveEnds = false;
		
		// The viewport's callback sets the flag, and the loop polls it once per frame, so this
		// coroutine waits until the callback runs.
		MAUSL.OpenViewport ("VJ_ArrowGlove", false, delegate() {
			arrowGloveEnds = true;
		});
		
		while (!arrowGloveEnds)
			yield return null;
	}
	
	IEnumerator GetGloveCorroutine ()
	{
		bool glooveTaken = false;
		
		// Waits for the next InventoryClosed after J00_Glove is set to Taken.
		MAUMessaging.AddListener (GameEvent.InventoryClosed, delegate(GameEvent gameEvent, object[] param) {
			glooveTaken = true;		
			
			return false;
		},  true);
		
		MAUSL.SetIncident ("J00_Glove", "Taken");	
		
		while (!glooveTaken)
			yield return null;
	}
	
	public void J02_Glove_OnOpen_Quiver_2 ()
	{
		
	}
	
	public void J02_Glove_OnOpen_Reel_2 ()
	{
		
	}

	public void J02_Glove_OnOpen_LeatherStripes_2 ()
	{
		
	}
	#endregion
	
	#region J02_Jar
	public void J02_Jar ()
    {
		
	}
	
	public void J02_Jar_OnOpen ()
    {
        
	}
	
	public void J02_Jar_OnOpen_Enable_2 ()
    {
        
	}
	
	public void J02_Jar_OnOpen_Enable_4 ()
    {
        
	}
	
	public void J02_Jar_OnOpen_Enable_6 ()
    {
        
	}
	
	public void J02_Jar_OnOpen_ArrowReelChurchLeatherStripes_2 ()
    {
        
	}
	
	public void J02_Jar_OnOpen_ArrowReelChurchLeatherStripes_4 ()
    {
        
	}
	
	public void J02_Jar_Heads ()
    {
        
	}
	
	public void J02_Jar_Heads_Enable_2 ()
    {
        
	}
	
	public void J02_Jar_Heads_Enable_4 ()
    {
        
	}
	
	public void J02_Jar_Tails ()
    {
        
	}
	
	public void J02_Jar_Tails_Enable_2 ()
    {
        
	}
    #endregion
	
	#region J02_AnvilHammer
	public void J02_AnvilHammer_OnOpen ()
    {
		// The Boots action on the anvil is enabled while J00_Boots is OneWhole or TwoWhole.
		MAUSL.HotspotActionEnabled ("Boots", "AnvilHammer_OnOpen", MAUSL.CheckIncidentState ("J00_Boots", "OneWhole") || MAUSL.CheckIncidentState ("J00_Boots", "TwoWhole"));
	}

	public void J02_AnvilHammer_OnOpen_Enable_2 ()
    {
		// Alternates by activation parity: odd counts keep phrase 2 and even counts keep phrase 4
		// (1 gives 2, 2 gives 4, 3 gives 2).
		if (MAUSL.GetActivatedTimes ("AnvilHammer") % 2 == 0)
			MAUSL.KeepPhrase (4);
		else
			MAUSL.KeepPhrase (2);
	}
	
	public void J02_AnvilHammer_OnOpen_Boots_2 ()
    {
		// OneWhole boots get phrase 2 and TwoWhole boots get phrase 4; other states make no
		// selection.
		if (MAUSL.CheckIncidentState ("J00_Boots", "OneWhole"))
			MAUSL.KeepPhrase (2);
		else if (MAUSL.CheckIncidentState ("J00_Boots", "TwoWhole"))
			MAUSL.KeepPhrase (4);
	}
	#endregion
	
	#region J02_Gines
	public void J02_Gines ()
	{
		
	}
	
	public void J02_Gines_OnOpen ()
	{
		
	}

	public void J02_Gines_OnOpen_Enable_2 ()
	{
	}

	public void J02_Gines_OnOpen_Ring_2 ()
	{
		
	}
	
	public void J02_Gines_OnOpen_CrossbowHandsawArrowBootsQuiver_2 () 
	{
		
	}

	public void J02_Gines_OnOpen_Flask_2 ()
	{
		
	}
	
	public void J02_Gines_OnOpen_Glove_2 ()
	{
		
	}
	
	#region J02_Gines_Face
	public void J02_Gines_Face ()
	{
		
	}

	public void J02_Gines_Face_Enable_2 ()
	{
		
	}

	public void J02_Gines_Face_Enable_4 ()
	{
		
	}
	#endregion
	
	#region J02_Gines_Medallion
	public void J02_Gines_Medallion ()
	{
		
	}

	public void J02_Gines_Medallion_Enable_2 ()
	{
		
	}

	public void J02_Gines_Medallion_Enable_4 ()
	{
		
	}
	#endregion
	
	#region J02_Gines_Belt
	public void J02_Gines_Belt ()
	{
		
	}

	public void J02_Gines_Belt_Enable_2 ()
	{
		
	}

	public void J02_Gines_Belt_Enable_4 ()
	{
		
	}
	#endregion
	#endregion

	public void J02_ExitJ01 ()
	{
		// Fades the three ambience tracks started in J02_OnOpen, with the argument pair reversed.
		MAUSL.FadeSound (MAUSoundType.Ambience, "Fragua", 0, 1);
		MAUSL.FadeSound (MAUSoundType.Ambience, "Subterraneo", 0, 1);
		MAUSL.FadeSound (MAUSoundType.Ambience, "Fuelle", 0, 1);
	}
}
