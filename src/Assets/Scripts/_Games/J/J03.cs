/*
 * Drives one scene's interactions. On open it sets ambience, fade, input, which exit works and
 * whether Caytir is present, and it loads two integer incidents. Dialog callbacks named
 * scene_hotspot_action_row choose which phrases play, using activation counts, incidents and
 * item-use counts. Statue callbacks feed a sequence tracker for an achievement, and a
 * HotspotOnOpen listener resets that tracker. Giving the ring to Caytir leads, once the
 * conversation's viewports close, to a coroutine that walks him out and removes him.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class J03 : MonoBehaviour
{
	/// <summary>
	/// Scene references set in the Inspector; the dummy transforms below serve only as walk, turn
	/// and stop targets for the player and Caytir.
	/// </summary>
	public Animator J03DoorAnimator;
	public GameObject CaytirGO;
	public GameObject CaytirHotspot;
	public GameObject QuiverInVPGO;
	public Transform dummyCaytir;
	public Transform dummyCaytirDownstairs;
	public Transform dummyCaytirDownstairs2;
	public Transform dummyCaytirDownstairsEnd;
	public MAUNonPlayer caytirController;

	/// <summary>
	/// Both fields are assigned only in J03_OnOpen, so the handlers that increment them rely on
	/// that method having run first; the `as` casts leave them null if the incident is not an
	/// integer incident.
	/// </summary>
	MAUIncidentInteger incidentArchStatuesUseItemTimes;
	MAUIncidentInteger incidentCrossHoles;

	Statue currentAchievementStatue = Statue.None;	// To compute achievements

	bool DEBUG_J03 = false;

	/// <summary>
	/// Declaration order defines the winning sequence: Breton, then Donivald, Ethernan, Fergus,
	/// Fillian and Rognvald, each one more than the last.
	/// </summary>
	enum Statue
	{
		None,
		Breton,
		Donivald,
		Ethernan,
		Fergus,
		Fillian,
		Rognvald
	}

	/// <summary>
	/// Advances the sequence only when `selected` is exactly one past the current statue; reaching
	/// Rognvald adds one to the achievement variable. Any other choice resets to None, except
	/// Breton, which restarts the sequence at Breton. Example: current Donivald, select Ethernan,
	/// state becomes Ethernan; select Breton instead, state becomes Breton; select Fergus instead,
	/// state becomes None. Passing None always leaves the state at None.
	/// </summary>
	void UpdateStatueAchievement(Statue selected)
	{
		// Selected the same as before?
		if (selected == currentAchievementStatue)
		{
			// Only Breton keeps being selected
			if (selected != Statue.Breton)
			{
				currentAchievementStatue = Statue.None;
			}
		}
		// Greater than the last selected statue
		else if (currentAchievementStatue == Statue.Rognvald)
		{
			// After a finished run a fresh run can begin only with Breton.
			currentAchievementStatue = (selected != Statue.Breton) ? Statue.None : selected;
		}

		else
		{
			// From None this yields Breton, so the first valid pick is Breton.
			Statue next = currentAchievementStatue + 1;

			// Selected the next one after the last one
			if (selected == next)
			{
				currentAchievementStatue = selected;

				// Achievement
				if (currentAchievementStatue == Statue.Rognvald)
				{
					MAUAchievementsManager.GetVariable("J03_ABC_SAINTS").Value++;
				}
			}
			else
			{
				currentAchievementStatue = (selected != Statue.Breton) ? Statue.None : selected;
			}
		}
	}

	/// <summary>
	/// Opening any hotspot outside the two statue groups breaks a run in progress, so all six
	/// statues must be clicked without leaving those groups in between.
	/// </summary>
	bool OnHotspotOnOpen(GameEvent gameEvent, object[] param)
	{
		// Armor statues have different names
		if (param.Length == 0)
			return false;

		MAUHotspot hotspot = (MAUHotspot)param[0];
		if (hotspot != null && 
			!hotspot.FullName.Contains("LeftThreeStatues") && 
			!hotspot.FullName.Contains("RightThreeStatues"))
		{
			UpdateStatueAchievement(Statue.None);
		}

		return false;
	}

	/// <summary>
	/// Paired with OnDestroy so that the messaging system does not keep calling back into a
	/// destroyed component.
	/// </summary>
	void Start()
	{
		MAUMessaging.AddListener(GameEvent.HotspotOnOpen, OnHotspotOnOpen, false);
	}

	void OnDestroy()
	{
		MAUMessaging.RemoveListener(GameEvent.HotspotOnOpen, OnHotspotOnOpen);
	}


	/// <summary>
	/// Runs on scene entry: plays the ambience that FadeSounds later fades, fades the veil in and
	/// returns control to the player.
	/// </summary>
	public void J03_OnOpen()
	{
		MAUSL.PlaySound( MAUSoundType.Ambience, "Iglesia" );

		//fade in
		MAUWorld.Instance.Veil.FadeIn(0.3f);

		//show ui
		MAUSL.ShowUI();
		MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
		MAUWorld.Instance.LockInput = false;

        // only right door opened if J07 has been closed'
		if ( MAUSL.HasIncident( "J07_CloseUpRitualTemple" ) && !MAUSL.CheckIncidentState( "J07_CloseUpRitualTemple", "NotEntered" ) )
		{
			// Once the J07 incident exists and has left the NotEntered state, only the J01 exit
			// can be used; otherwise only J07 can.
			MAUSL.EnableHotspot( "ExitJ01" );
			MAUSL.DisableHotspot( "ExitJ07" );
		}
		else
		{
			MAUSL.EnableHotspot( "ExitJ07" );
			MAUSL.DisableHotspot( "ExitJ01" );
		}

		// Caytir
		if ( MAUSL.CheckIncidentState( "J03_CaytirPuzzleCompleted", "No" ) )
		{
			// Caytir is shown only while the puzzle is unfinished and J03_Caytir exists and is not
			// "No". After completion his hotspot is removed rather than disabled.
			if( !MAUSL.HasIncident( "J03_Caytir" ) || MAUSL.CheckIncidentState( "J03_Caytir", "No" ) )
			{
				MAUSL.DisableHotspot( "Caytir" );
				MAUSL.DisableGameObject( "Caitir", false );
				MAUSL.DisableGameObject( "CaytirBlocks", false );
			}
			else
			{
				MAUSL.EnableHotspot( "Caytir" );
				MAUSL.EnableGameObject( "Caitir" );
				MAUSL.EnableGameObject( "CaytirBlocks" );
				
				MAUSL.PlaySound( MAUSoundType.Music, "Caytir_J03" );
			}
		}
		else
		{
			MAUSL.RemoveHotspot( "Caytir" );
			MAUSL.DisableGameObject( "Caitir", false );
			MAUSL.DisableGameObject( "CaytirBlocks", false );
		}

		// Incidents.
		incidentArchStatuesUseItemTimes = MAUWorld.Instance.GetIncident("J03_ArchStatuesUseItemTimes") as MAUIncidentInteger;
		// Loaded here for later use by the arch-statue and cross-hole handlers.
		incidentCrossHoles = MAUWorld.Instance.GetIncident("J03_CrossHoles") as MAUIncidentInteger;
	}


	public void J03_OnOpen_OnOpen()
	{

	}

	/// <summary>
	/// Row 2 is skipped on every visit after the first. Row 4, which starts the walk to Caytir,
	/// plays only on the first interaction while he is present; otherwise it is skipped and an
	/// autosave runs.
	/// </summary>
	public void J03_OnOpen_OnOpen_Enable_2()
	{
		// On next time, just say the sentence of coming back 
		if (MAUSL.GetActivatedTimes("OnOpen") > 1)
		{
			MAUSL.SkipDialogPhrase(new int[] { 2 });
		}

		// Only appears if J03_Caytir incident is true and is not his first interaction
		if ( !MAUSL.HasIncident( "J03_Caytir" ) || MAUSL.CheckIncidentState( "J03_Caytir", "No" ) || 
		     MAUSL.GetActivatedTimes("Caytir") > 0 || MAUSL.Conv_GetActivatedTimes("J03_Caytir") > 0 )
		{
			MAUSL.SkipDialogPhrase( new int[] { 4 } );
			
			MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
		}
	}


	/// <summary>
	/// The inventory stays locked while row 4 is spoken and is unlocked only when the row ends,
	/// just before the walk starts.
	/// </summary>
	public void J03_OnOpen_OnOpen_Enable_4()
	{
		MAUInventoryManager.Instance.Lock = true;
		MAUSL.ExecuteOnCurrentRowEnds(J03_OnOpen_OnOpen_Enable_4_Ends);
	}

	void J03_OnOpen_OnOpen_Enable_4_Ends()
	{
		MAUSL.LockInputAndHideCursor();
		MAUInventoryManager.Instance.Lock = false;
		StartCoroutine(PlayerGoesToCaytir());
	}

	/// <summary>
	/// Walk to the dummy, face it and pause half a second before loading the conversation; each
	/// step finishes before the next begins.
	/// </summary>
	IEnumerator PlayerGoesToCaytir()
	{
		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, dummyCaytir));
		yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, dummyCaytir));
		yield return new WaitForSeconds(0.5f);

		MAUSL.Conv_Load("Conv_J03_Caytir");
	}


	//// LEFT THREE STATUES
	public void J03_LeftThreeStatues()
	{
	}

	public void J03_LeftThreeStatues_OnOpen()
	{

	}

	/// <summary>
	/// The first activation records the incident and keeps row 2; after that, row 2 is skipped.
	/// Because the right group's OnOpen replays this row, the line plays once across both groups.
	/// </summary>
	public void J03_LeftThreeStatues_OnOpen_Enable_2()
	{
		if (MAUSL.CheckIncidentState("J03_StatuesActivated", "No"))
		{
			MAUSL.SetIncident("J03_StatuesActivated", "Yes");
		}
		else
		{
			MAUSL.SkipDialogPhrase(new int[] { 2 });
		}
	}

	public void J03_LeftThreeStatues_Statue1()
	{
	}

	public void J03_LeftThreeStatues_Statue1_Enable_2()
	{
		// Each statue dialog reports its statue to the sequence tracker. Rognvald is the left
		// group's first statue.
		UpdateStatueAchievement(Statue.Rognvald);
	}

	public void J03_LeftThreeStatues_Statue1_Enable_4()
	{
	}

	public void J03_LeftThreeStatues_Statue1_FlaskRadish_2()
	{

	}

	public void J03_LeftThreeStatues_Statue2()
	{
	}

	public void J03_LeftThreeStatues_Statue2_Enable_2()
	{
		UpdateStatueAchievement( Statue.Ethernan );
		
		// Rotates over three visits: 1st gives 2,4,6; 2nd gives 8; 3rd gives 8,2; the 4th returns
		// to 2,4,6 (4 % 3 == 1).
		int times = MAUSL.GetActivatedTimes( "LeftThreeStatues_Statue2" );
		
		if( times % 3 == 1 )
		{
			MAUSL.KeepPhrase( new int[] { 2, 4, 6 } );
		}
		else if( times % 3 == 2 )
		{
			MAUSL.KeepPhrase( new int[] { 8 } );
		}
		else
		{
			MAUSL.KeepPhrase( new int[] { 8, 2 } );
		}
	}

	public void J03_LeftThreeStatues_Statue2_Enable_4()
	{

	}

	public void J03_LeftThreeStatues_Statue2_Enable_6()
	{

	}

	public void J03_LeftThreeStatues_Statue2_Enable_8()
	{

	}

	public void J03_LeftThreeStatues_Statue2_ArrowCrossbowHandsawQuiver_2()
	{

	}

	public void J03_LeftThreeStatues_Statue3()
	{
	}

	public void J03_LeftThreeStatues_Statue3_Enable_2()
	{
		UpdateStatueAchievement(Statue.Fillian);
	}

	public void J03_LeftThreeStatues_Statue3_Enable_4()
	{

	}

	public void J03_LeftThreeStatues_Statue3_KeyChurch_2()
	{

	}

	//// RIGHT THREE STATUES
	public void J03_RightThreeStatues()
	{
	}

	public void J03_RightThreeStatues_OnOpen()
	{

	}

	/// <summary>
	/// Delegates to the left group's row 2 so the shared activation incident is checked in one
	/// place.
	/// </summary>
	public void J03_RightThreeStatues_OnOpen_Enable_90()
	{
		MAUSL.PlayRows("J03", "LeftThreeStatues", "OnOpen", "Enable", new int[] { 2 });
	}

	public void J03_RightThreeStatues_Statue1()
	{
	}

	public void J03_RightThreeStatues_Statue1_Enable_2()
	{
		UpdateStatueAchievement(Statue.Breton);
	}

	public void J03_RightThreeStatues_Statue1_Enable_4()
	{

	}

	public void J03_RightThreeStatues_Statue2()
	{
	}

	public void J03_RightThreeStatues_Statue2_Enable_2()
	{
		UpdateStatueAchievement(Statue.Donivald);
		
		// Odd activations keep 2,4 and even ones keep 2,6; row 2 is common to both.
		if( MAUUtils.IsNumberOdd( MAUSL.GetActivatedTimes( "RightThreeStatues_Statue2" ) ) )
		{
			MAUSL.KeepPhrase( new int[] { 2, 4 } );
		}
		else
		{
			MAUSL.KeepPhrase( new int[] { 2, 6 } );
		}
	}

	public void J03_RightThreeStatues_Statue2_Enable_4()
	{

	}

	public void J03_RightThreeStatues_Statue2_Enable_6()
	{

	}

	public void J03_RightThreeStatues_Statue2_ArrowCrossbowHandsawQuiver_2()
	{

	}

	public void J03_RightThreeStatues_Statue2_ArrowCrossbowHandsawQuiver_4()
	{

	}

	public void J03_RightThreeStatues_Statue3()
	{
	}

	public void J03_RightThreeStatues_Statue3_Enable_2()
	{
		UpdateStatueAchievement(Statue.Fergus);
	}

	public void J03_RightThreeStatues_Statue3_InfoFreeFergusInfoEyesFergus_2()
	{

	}

	//// LEFT ARCH STATUE
	public void J03_LeftArchStatue()
	{
	}

	public void J03_LeftArchStatue_OnOpen()
	{

	}

	/// <summary>
	/// On the first activation, phrase 2 plays if RightArchStatue has never been activated;
	/// otherwise phrase 4 plays, followed by RightArchStatue's row 6. On later activations the
	/// queue is flushed and only the text of that row 6 is inserted.
	/// </summary>
	public void J03_LeftArchStatue_OnOpen_Enable_2()
	{
		if( MAUSL.GetActivatedTimes( "LeftArchStatue" ) == 1 )
		{
			// RIGHT ARCH STATUE is the first one being interacted
			if( MAUSL.GetActivatedTimes( "RightArchStatue" ) == 0 )
			{
				MAUSL.KeepPhrase( new int[] { 2 } );
			}
			else
			{
				MAUSL.KeepPhrase( new int[] { 4 } );
				MAUSL.PlayRows( "J03", "RightArchStatue", "OnOpen", "Enable", new int[] { 6 } );
			}
		}
		else
		{
			MAUDialogManager.Instance.FlushQueue();
			MAUSL.InsertRowsTextOnly( "J03", "RightArchStatue", "OnOpen", "Enable", new int[] { 6 } );
		}
	}

	public void J03_LeftArchStatue_OnOpen_Enable_4()
	{

	}

	/// <summary>
	/// Item uses on the left arch statue reuse the right statue's rows, so both statues answer
	/// alike.
	/// </summary>
	public void J03_LeftArchStatue_OnOpen_BootsKeyChurchReelChurchLeatherStripesTubeCapeGloveHandsawRingFlaskRadishMarbleNoteChurch_90()
	{
		MAUSL.PlayRows("J03", "RightArchStatue", "OnOpen", "Boots|KeyChurch|ReelChurch|LeatherStripes|Tube|Cape|Glove|Handsaw|Ring|Flask|Radish|Marble|NoteChurch", new int[] { 2, 4 });
	}

	public void J03_LeftArchStatue_OnOpen_ArrowQuiverCrossbow_90()
	{
		MAUSL.PlayRows("J03", "RightArchStatue", "OnOpen", "Arrow|Quiver|Crossbow", new int[] { 2 });
	}

	public void J03_LeftArchStatue_Crossbow()
	{
	}

	public void J03_LeftArchStatue_Crossbow_Enable_2()
	{
		// The pickup is deferred until the spoken row finishes.
		MAUSL.ExecuteOnCurrentRowEnds( TakeCrossbowOnRowEnds );
	}

	/// <summary>
	/// Input stays locked until InventoryItemsAnimationEnds fires. The listener is added before
	/// GetItem so the event raised by the pickup animation is not missed.
	/// </summary>
	public void TakeCrossbowOnRowEnds()
	{
		MAUSL.LockInputAndHideCursor();

		// Makes the inventory stay opened
		MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;

		MAUMessaging.AddListener (GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("LeftArchStatue_Crossbow");
		MAUSL.SetProgressIncident("JP_GetItemCrossbow");
	}

	public void J03_RightArchStatue()
	{
	}

	public void J03_RightArchStatue_OnOpen()
	{

	}

	public void J03_RightArchStatue_OnOpen_Enable_2()
	{
		if( MAUSL.GetActivatedTimes( "RightArchStatue" ) == 1 )
		{
			// LEFT ARCH STATUE is the first one being interacted
			if( MAUSL.GetActivatedTimes( "LeftArchStatue" ) == 0 )
			{
				MAUSL.KeepPhrase( new int[] { 2 } );
			}
			else
			{
				MAUSL.KeepPhrase( new int[] { 2, 4 } );
			}
		}
		else
		{
			MAUSL.KeepPhrase( new int[] { 6 } );
		}

		// The quiver object is hidden in every state other than NotTaken.
		if (!MAUSL.CheckIncidentState("J00_Quiver", "NotTaken"))
		{
			QuiverInVPGO.SetActive(false);
		}
	}

	public void J03_RightArchStatue_OnOpen_Enable_4()
	{

	}

	public void J03_RightArchStatue_OnOpen_Enable_6()
	{

	}

	public void J03_RightArchStatue_OnOpen_BootsKeyChurchReelChurchLeatherStripesTubeCapeGloveHandsawRingFlaskRadishMarbleNoteChurch_2()
	{
		// Counts uses in the persistent incident; once the returned count is above 1, row 2 is
		// skipped, so it plays only on the first use.
		if (incidentArchStatuesUseItemTimes.IncrementValue(1) > 1)
		{
			MAUSL.SkipDialogPhrase(new int[] {2});
		}
	}

	public void J03_RightArchStatue_OnOpen_BootsKeyChurchReelChurchLeatherStripesTubeCapeGloveHandsawRingFlaskRadishMarbleNoteChurch_4()
	{

	}

	public void J03_RightArchStatue_OnOpen_ArrowQuiverCrossbow_2()
	{

	}

	public void J03_RightArchStatue_Quiver()
	{
	}

	public void J03_RightArchStatue_Quiver_Enable_2()
	{

	}

	/// <summary>
	/// Same pickup sequence as TakeCrossbowOnRowEnds, but it runs as its own row instead of waiting
	/// for a row to end.
	/// </summary>
	public void J03_RightArchStatue_Quiver_Enable_90()
	{
		MAUSL.LockInputAndHideCursor();
		
		// Makes the inventory stay opened
		MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
		
		MAUMessaging.AddListener (GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("RightArchStatue_Quiver");
		MAUSL.SetProgressIncident("JP_GetItemQuiver");
	}

	//// CROSS
	public void J03_Cross()
	{
	}

	public void J03_Cross_OnOpen()
	{

	}

	public void J03_Cross_OnOpen_Enable_2()
	{
		// The first activation keeps row 2; after that, even counts keep 4 and odd counts keep 6
		// (2nd → 4, 3rd → 6, 4th → 4).
		if( MAUSL.GetActivatedTimes( "Cross" ) == 1 )
		{
			MAUSL.KeepPhrase( new int[] { 2 } );
		}
		else
		{
			if( MAUSL.GetActivatedTimes( "Cross" ) % 2 == 0 )
			{
				MAUSL.KeepPhrase( new int[] { 4 } );
			}
			else
			{
				MAUSL.KeepPhrase( new int[] { 6 } );
			}
		}
	}

	public void J03_Cross_OnOpen_Enable_4()
	{

	}

	public void J03_Cross_OnOpen_Enable_6()
	{

	}

	public void J03_Cross_SaltHole()
	{

	}

	public void J03_Cross_SaltHole_Enable_1()
	{

	}

	public void J03_Cross_SaltHole_Enable_2()
	{
		if (MAUSL.GetActivatedTimes("Cross_SaltHole")==1)
		{
			// On a hole's first examination, the shared counter picks the extra row as (count + 1)
			// * 2. If the increment returns 1 the row is 4, then 6, 8 and 10, in whatever order
			// the four holes are examined.
			MAUSL.KeepPhrase(new int[] {2, (incidentCrossHoles.IncrementValue(1) + 1) * 2});
		}
		else
		{
			MAUSL.KeepPhrase(new int[] {2});
		}
	}

	public void J03_Cross_SaltHole_Enable_4()
	{

	}

	public void J03_Cross_SaltHole_Enable_6()
	{

	}

	public void J03_Cross_SaltHole_Enable_8()
	{

	}

	public void J03_Cross_SaltHole_Enable_10()
	{

	}

	public void J03_Cross_SaltHole_Enable_90()
	{

	}

	public void J03_Cross_SaltHole_FlaskRadish_2()
	{

	}

	public void J03_Cross_SulphurHole()
	{

	}

	public void J03_Cross_SulphurHole_Enable_2()
	{
		if (MAUSL.GetActivatedTimes("Cross_SulphurHole")==1)
		{
			// The first examination of this hole waits for its row to end, then plays the next
			// SaltHole row from the shared counter.
			MAUSL.ExecuteOnCurrentRowEnds(PlaySaltRowsOnHoleRowEnds);
		}
	}

	/// <summary>
	/// Shared by the sulphur, mercury and fire holes, so all four holes advance the same counter.
	/// </summary>
	public void PlaySaltRowsOnHoleRowEnds()
	{
		MAUSL.PlayRows("J03", "Cross", "SaltHole", "Enable", new int[] {(incidentCrossHoles.IncrementValue(1) + 1) * 2});
	}

	public void J03_Cross_SulphurHole_FlaskRadish_90()
	{
		// Flask and Radish uses on the other holes reuse SaltHole's row 2.
		MAUSL.PlayRows("J03", "Cross", "SaltHole", "Flask|Radish", new int[] {2});
	}

	public void J03_Cross_MercuryHole()
	{

	}

	public void J03_Cross_MercuryHole_Enable_2()
	{
		if (MAUSL.GetActivatedTimes("Cross_MercuryHole")==1)
		{
			MAUSL.ExecuteOnCurrentRowEnds(PlaySaltRowsOnHoleRowEnds);
		}
	}

	public void J03_Cross_MercuryHole_FlaskRadish_90()
	{
		MAUSL.PlayRows("J03", "Cross", "SaltHole", "Flask|Radish", new int[] {2});
	}

	public void J03_Cross_FireHole()
	{

	}

	public void J03_Cross_FireHole_Enable_2()
	{
		if (MAUSL.GetActivatedTimes("Cross_FireHole")==1)
		{
			MAUSL.ExecuteOnCurrentRowEnds(PlaySaltRowsOnHoleRowEnds);
		}
	}

	public void J03_Cross_FireHole_FlaskRadish_90()
	{
		MAUSL.PlayRows("J03", "Cross", "SaltHole", "Flask|Radish", new int[] {2});
	}

	public void J03_Cross_CogWheel()
	{

	}

	public void J03_Cross_CogWheel_Enable_2()
	{

	}

	public void J03_Cross_CogWheel_BootsKeyChurchReelChurchLeatherStripesTubeMarbleCrossbowArrow_2()
	{
		Dictionary<string, int> dic;
		// Counts earlier uses of the listed items on the cog wheel. With 0 uses, 2,4,6 play, or
		// 2,4,8 while J00_InfoWell is NotAvailable; with 1 use, 2,4 play; with more, only 2.
		int usedTimes = MAUSL.Item_GetUsedTimesWithMultiple("Cross_CogWheel", out dic, new string[] {"Boots","KeyChurch","ReelChurch","LeatherStripes","Tube","Marble","Crossbow","Arrow"});
		if (usedTimes == 0)
		{
			if ( MAUSL.GetCurrentIncidentState( "J00_InfoWell" ).Equals( "NotAvailable" ) )
			{
				MAUSL.KeepPhrase (new int[] {2, 4, 8});
			}
			else
			{
				MAUSL.KeepPhrase (new int[] {2, 4, 6});
			}
		}
		else if (usedTimes == 1)
		{
			MAUSL.KeepPhrase (new int[] {2, 4});
		}
		else
		{
			MAUSL.KeepPhrase (new int[] {2});
		}
	}

	public void J03_Cross_CogWheel_BootsKeyChurchReelChurchLeatherStripesTubeMarbleCrossbowArrow_4()
	{

	}

	public void J03_Cross_CogWheel_BootsKeyChurchReelChurchLeatherStripesTubeMarbleCrossbowArrow_6()
	{

	}

	public void J03_Cross_CogWheel_BootsKeyChurchReelChurchLeatherStripesTubeMarbleCrossbowArrow_8()
	{

	}


	//// ROSE WINDOW
	public void J03_RoseWindow()
	{
	}

	public void J03_RoseWindow_OnOpen()
	{

	}

	public void J03_RoseWindow_OnOpen_Enable_2()
	{
		// Alternates: odd activations keep 2 and even ones keep 4.
		if( MAUSL.GetActivatedTimes( "RoseWindow_OnOpen" ) % 2 == 0 )
		{
			MAUSL.KeepPhrase( new int[] { 4 } );
		}
		else
		{
			MAUSL.KeepPhrase( new int[] { 2 } );
		}
	}

	public void J03_RoseWindow_OnOpen_Enable_4()
	{

	}

	public void J03_RoseWindow_OnOpen_CrossbowArrow_2()
	{

	}

	//// CAYTIR
	public void J03_Caytir()
	{
	}

	public void J03_Caytir_OnOpen()
	{
		MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
		MAUWorld.Instance.LockInput = false;
	}

	/// <summary>
	/// The flag is set on a J03_Caytir component on this same GameObject before the conversation
	/// loads. The dialog queue is flushed so no queued rows play over it.
	/// </summary>
	public void J03_Caytir_OnOpen_Ring_1()
	{
		MAUSL.LockInputAndHideCursor();
		
		MAUDialogManager.Instance.FlushQueue();
		
		GetComponent<J03_Caytir>().enterToGiveRing = true;
		
		StartCoroutine(EnterToConversationToGiveItem());
	}

	IEnumerator EnterToConversationToGiveItem()
	{
		// The 1.5 s wait comes before the use window closes and the conversation loads.
		yield return new WaitForSeconds(1.5f);	// Sincronize animation

		// Hide the item
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();

		yield return StartCoroutine(MAUWorld.Instance.LoadConversation("Conv_J03_Caytir"));
	}

	// Called from a conversation
	public void CaytirExitsRoomOnConversationEnds()
	{
		MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnCaytirExitsRoom, true);
	}

	bool OnCaytirExitsRoom(GameEvent gameEvent, object[] param)
	{
		StartCoroutine(CaytirExitsRoom());
		return false;
	}

	IEnumerator CaytirExitsRoom()
	{
		MAUSL.DisableGameObject("CaytirBlocks", false);

		yield return new WaitForSeconds(1.0f);	// Synchronize animation
		yield return StartCoroutine(caytirController.MoveTo_Coroutine(dummyCaytirDownstairs.position));

		// He is facing the wrong side, rotate
		MAURotateGO mrgo = caytirController.gameObject.AddComponent<MAURotateGO>();
		mrgo.m_sourceGO = caytirController.gameObject;
		mrgo.m_targetGO = dummyCaytirDownstairs.gameObject;
		
		while (mrgo.enabled)
		{
			yield return null;
		}

		// The controller and its NavMeshAgent are disabled so they do not override the direct
		// transform moves below.
		caytirController.enabled = false;
		caytirController.GetComponent<NavMeshAgent>().enabled = false;

		// Walk until downstairs2
		MAUSL.SetAnimParameter("Caitir", "isWalking", "B", "True");
		float startTime = Time.time;
		float totalDistance = Vector3.Distance(caytirController.transform.position, 
		                                       dummyCaytirDownstairs2.position);
		float speed = 0.02f;
		// Each frame lerps from the current position with t = elapsed * 0.02, so steps grow over
		// time. At 5 s t is 0.1, moving 10% of the remaining gap per frame, and by 50 s t reaches
		// 1 and snaps. Only horizontal distance ends the loop.
		while (caytirController.DistanceToWithoutHeight(dummyCaytirDownstairs2.position) > 0.1f)
		{
			float distCovered = (Time.time - startTime) * speed;
			caytirController.transform.position = Vector3.Lerp(caytirController.transform.position,
			                                                           dummyCaytirDownstairs2.position,
			                                                           distCovered);
			yield return null;
		}

		MAUSL.SetAnimParameter("Caitir", "isWalking", "B", "False");
		MAUSL.SetAnimParameter("Caitir", "Downstairs", "B", "True");
		yield return new WaitForSeconds(1.3f); // Synchronize animation

		float downSpeed = 7;
		// Descends by lowering y and z together at 7 units per second until y falls below the end
		// dummy's height.
		while (caytirController.transform.position.y >= dummyCaytirDownstairsEnd.position.y)
		{
			caytirController.transform.position -= new Vector3(0, downSpeed * Time.deltaTime, downSpeed * Time.deltaTime);
			yield return null;
		}

		MAUSL.FadeSound(MAUSoundType.Music, "Caytir_J03", 0.0f, 4.0f);

		// Caytir is removed only after the descent and the start of the music fade; the final wait
		// lets the sound finish before input returns.
		MAUSL.RemoveHotspot("Caytir");
		MAUSL.DisableGameObject("Caitir", false);
		yield return new WaitForSeconds(1.0f);	// Give time for the sound

		// get procotol item
		MAUSL.UnlockInputAndShowCursor();
		MAUSL.SetProgressIncident ("JP_GiveRingToCaytirAndGetItemCape");
	}


	public void J03_Caytir_OnOpen_Handsaw_2()
	{

	}

	public void J03_Caytir_OnOpen_Handsaw_4()
	{

	}

	public void J03_Caytir_OnOpen_Marble_2()
	{

	}

	public void J03_Caytir_OnOpen_Marble_4()
	{

	}

	public void J03_Caytir_OnOpen_LeatherStripes_2()
	{

	}

	public void J03_Caytir_OnOpen_Flask_2()
	{

	}

	public void J03_Caytir_OnOpen_Flask_4()
	{

	}
	
	public void J03_Caytir_Eyes()
	{

	}

	public void J03_Caytir_Eyes_Enable_2()
	{
		// Only say this once
		if (MAUSL.GetActivatedTimes("Caytir_Eyes") > 1)
		{
			MAUSL.KeepPhrase (new int[] {2});
		}
	}

	public void J03_Caytir_Eyes_Enable_4()
	{

	}

	public void J03_Caytir_Eyes_Enable_6()
	{

	}

	public void J03_Caytir_Freckles()
	{

	}

	public void J03_Caytir_Freckles_Enable_2()
	{

	}

	public void J03_Caytir_Freckles_Enable_4()
	{

	}

	public void J03_Caytir_Hands()
	{

	}

	public void J03_Caytir_Hands_Enable_2()
	{
		if (MAUSL.GetActivatedTimes("Caytir_Hands") > 1)
		{
			// Random.Range with int arguments returns 0 or 1, which keeps row 2 or row 4 on
			// activations after the first.
			MAUSL.KeepPhrase ( new int[] { Random.Range( 0, 2 ) * 2 + 2 } );
		}
	}

	public void J03_Caytir_Hands_Enable_4()
	{

	}

	//// Broidery
	public void J03_Caytir_Broidery()
	{

	}

	public void J03_Caytir_Broidery_Enable_2()
	{

	}


	//// EXITS
	public void J03_ExitJ04()
	{
		FadeSounds();
	}

	public void J03_ExitJ01()
	{
		// The J01 and J07 exits fade the veil out over 0.3 s; the J04 exit only fades the
		// ambience.
		MAUWorld.Instance.Veil.FadeOut(0.3f);		
		FadeSounds();
	}

	public void J03_ExitJ07()
	{
		MAUWorld.Instance.Veil.FadeOut(0.3f);		
		FadeSounds();
	}

	/// <summary>
	/// Fades out the ambience started in J03_OnOpen so it does not carry over past the exit.
	/// </summary>
	void FadeSounds()
	{
		MAUSL.FadeSound(MAUSoundType.Ambience, "Iglesia", 0.0f, 1.0f);
	}
}
