/*
 * Scene logic for E01 that reacts to the room opening, character dialogs and the Windows and
 * Conducts objects. Opening the room fades the veil in, unlocks input and locks the inventory, and
 * the first opening records a progress incident. Toribio and John choose dialog phrases from
 * counters and activation counts. Windows and Conducts, while their info incident is NotAvailable,
 * wait for the current dialog row to end, then make the info available and let the player open the
 * inventory. Closing the inventory resumes the dialog and locks the inventory again.
 */
using UnityEngine;


public class E01 : MonoBehaviour {
	public void E01_OnOpen() {
		MAUWorld.Instance.Veil.FadeIn( 0.3f );
		MAUSL.UnlockInputAndShowCursor();
		// The inventory stays locked in this room; only the info-granting steps below unlock it,
		// and OnInventoryStatusChange locks it again.
		MAUInventoryManager.Instance.Lock = true;
	}

	public void E01_OnOpen_OnOpen() {
		// The progress incident is set only when the activation count equals 1, while the autosave
		// below runs on every opening.
		if( MAUSL.GetActivatedTimes( "OnOpen" ) == 1 ) {
			MAUSL.SetProgressIncident( "EP_VisitedE01" );
		}
		MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
	}

	public void E01_CharacterGines() {}

	public void E01_CharacterGines_OnOpen() {}

	public void E01_CharacterGines_OnOpen_Enable_2() {}

	public void E01_CharacterGines_OnOpen_Enable_4() {}

	public void E01_CharacterGines_OnOpen_Eyebags_2() {}

	public void E01_CharacterGines_OnOpen_Eyebags_4() {}

	public void E01_CharacterGines_OnOpen_Hands_2() {}

	public void E01_CharacterGiuseppe() {}

	public void E01_CharacterGiuseppe_OnOpen() {}

	public void E01_CharacterGiuseppe_OnOpen_Enable_2() {}

	public void E01_CharacterGiuseppe_OnOpen_Enable_4() {}

	public void E01_CharacterGiuseppe_OnOpen_Mole_2() {}

	public void E01_CharacterGiuseppe_OnOpen_Hood_2() {}

	public void E01_CharacterToribio() {}

	public void E01_CharacterToribio_OnOpen() {}

	public void E01_CharacterToribio_OnOpen_Enable_2() {
		// Persistent counter of Toribio openings; the value returned by IncrementValue picks the
		// case.
		MAUIncidentInteger incident_ = MAUWorld.Instance.GetIncident( "E_Toribio_OnOpen_Times" ) as MAUIncidentInteger;

		// First visit: the counter becomes 1 and phrase 4 is skipped. Second visit: phrase 2 is
		// skipped. From the third visit on, a random choice decides.
		switch( incident_.IncrementValue( 1 )) {
			case 1:
				MAUSL.SkipDialogPhrase( new int[] {4} );
			break;

			case 2:
				MAUSL.SkipDialogPhrase( new int[] {2} );
			break;

			default:
				// The integer Random.Range excludes its maximum, so this draws 1..99; 51..99 (49
				// of 99 values) skips phrase 4, and anything else skips phrase 2.
				if( Random.Range( 1, 100 ) > 50 )
					MAUSL.SkipDialogPhrase( new int[] {4} );
				else
					MAUSL.SkipDialogPhrase( new int[] {2} );
			break;
		}
	}

	public void E01_CharacterToribio_OnOpen_Enable_4() {}

	public void E01_CharacterJohn() {}

	public void E01_CharacterJohn_OnOpen() {}

	public void E01_CharacterJohn_OnOpen_Enable_2() {
		// Phrase 2 is kept until both Windows and Conducts have been activated at least once;
		// after that, phrase 4 is kept.
		if( MAUSL.GetActivatedTimes( "Windows" ) == 0 || MAUSL.GetActivatedTimes( "Conducts" ) == 0 )
			MAUSL.KeepPhrase( new int[] {2} );
		else
			MAUSL.KeepPhrase( new int[] {4} );
	}

	public void E01_CharacterJohn_OnOpen_Enable_4() {}

	public void E01_CharacterUrsus(){}

	public void E01_CharacterUrsus_OnOpen() {}

	public void E01_CharacterUrsus_OnOpen_Enable_2() {}

	public void E01_CharacterUrsus_OnOpen_Enable_4() {}

	public void E01_Lectern() {}

	public void E01_Lectern_OnOpen() {}

	public void E01_Lectern_OnOpen_Enable_2() {}

	public void E01_Lectern_OnOpen_Enable_4() {}

	public void E01_Windows() {}

	public void E01_Windows_OnOpen() {}

	public void E01_Windows_OnOpen_Enable_2() {
		// Once the incident is set to Available, this check fails and the deferred step is not
		// scheduled again.
		if( MAUSL.CheckIncidentState( "E00_InfoWindowsLibrary", "NotAvailable" ))
			MAUSL.ExecuteOnCurrentRowEnds( E01_Windows_OnOpen_Enable_2_Ends );
	}

	/// <summary>
	/// Unlocking the inventory and pausing the dialog lets the player inspect the new info; the
	/// listener undoes both when the inventory is hidden.
	/// </summary>
	public void E01_Windows_OnOpen_Enable_2_Ends() {
		MAUInventoryManager.Instance.Lock = false;
		MAUSL.SetIncident( "E00_InfoWindowsLibrary", "Available", false );
		MAUDialogManager.Instance.Paused = true;
		MAUMessaging.AddListener( GameEvent.InventoryStatusChange, OnInventoryStatusChange, false );
		MAUSL.SetProgressIncident( "EP_GetInfoWindow" );
	}

	/// <summary>
	/// Used by both Windows and Conducts. It reads param[0] as an int state and ignores every state
	/// but Hidden.
	/// </summary>
	private static bool OnInventoryStatusChange( GameEvent gameEvent, params object[] param ) {
		UIElementState state_ = (UIElementState) (int) param[ 0 ];

		if( state_ == UIElementState.Hidden) {
			MAUMessaging.RemoveListener( GameEvent.InventoryStatusChange, OnInventoryStatusChange );
			MAUDialogManager.Instance.Paused = false;
			MAUInventoryManager.Instance.Lock = true;
		}

		return false;
	}

	public void E01_Windows_OnOpen_Enable_4() {}

	public void E01_Windows_OnOpen_Enable_6() {}

	public void E01_Windows_OnOpen_Enable_8() {}
	private void PlayChoirSound() {
		MAUViewport3D viewport_ = MAUViewportManager.Instance.CurrentViewport as MAUViewport3D;
		MAUSL.FadeSound( MAUSoundType.Ambience, "Ambiente_Choirs", 0.5f, 1.0f );
		MAUMessaging.AddListener( GameEvent.ViewportCloseAnimationEnds, Choir, true );
	}
	/// <summary>
	/// Fades the choir ambience to 0.0 when the viewport close animation ends, so the choir stops
	/// once Conducts closes.
	/// </summary>
	private bool Choir( GameEvent gameEvent, params object[] param ) {
		MAUSL.FadeSound( MAUSoundType.Ambience, "Ambiente_Choirs", 0.0f, 1.0f );
		return false;
	}

	public void E01_Conducts() {}

	public void E01_Conducts_OnOpen() {
		PlayChoirSound();
	}

	public void E01_Conducts_OnOpen_Enable_2() {
		if( MAUSL.CheckIncidentState( "E00_InfoGregorian", "NotAvailable" ))
			MAUSL.ExecuteOnCurrentRowEnds( E01_Conducts_OnOpen_Enable_2_Ends );
	}

	/// <summary>
	/// Same sequence as the Windows version, but for the Gregorian info incident, sharing the same
	/// inventory listener.
	/// </summary>
	public void E01_Conducts_OnOpen_Enable_2_Ends() {
		MAUInventoryManager.Instance.Lock = false;
		MAUSL.SetIncident( "E00_InfoGregorian", "Available", false );
		MAUDialogManager.Instance.Paused = true;
		MAUMessaging.AddListener( GameEvent.InventoryStatusChange, OnInventoryStatusChange, false );
		MAUSL.SetProgressIncident( "EP_GetInfoGregorian" );
	}

	public void E01_Conducts_OnOpen_Enable_4() {}

	public void E01_Conducts_OnOpen_Enable_6() {}

	public void E01_Conducts_OnOpen_Enable_8() {}

	public void E01_Conducts_OnOpen_Enable_10() {}

	public void E01_ExitE02() {}
}
