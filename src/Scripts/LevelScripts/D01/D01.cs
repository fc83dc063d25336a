	/*
	 * Level script for scene D01: public methods named after scene objects and dialog rows act as
	 * hooks, and most of them are empty. D01_OnOpen plays a timed intro coroutine on the first
	 * open; on later opens it places the player, fades in and skips the intro rows. The camera and
	 * intercom-lens hooks record each viewing on a shared incident object that D01_OnOpen fetches,
	 * so it must run before them. Pressing the intercom button pauses dialog and waits in a
	 * coroutine. The intercom conversation then loads only if 60 seconds have passed since
	 * D01_Intercom last called ActivateIntercomWaitingTime.
	 */
	using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class D01 : MonoBehaviour
{

	// Components from the enclosing GameObject. Please, do not remove this line
	// Place this script on the top level game object of the viewport
	// Transforms
	public Transform m_DummyIntroJohn;
	public Animator m_IntercomAnimator;
	public Animation vanBorisAnimation;
	// Audio Channels from the AudioMixer
	public MAUChannelFX m_cameraSound;
	
	/// <summary>
	/// When true, D01_OnOpen takes the non-intro branch even on the first open.
	/// </summary>
	bool SKIP_INTRO = false;

	#region	STEADY CONDITIONS

	/// <summary>
	/// -1 means "never set"; Time.time is never negative, so a real timestamp cannot equal it.
	/// </summary>
	private float intercomTimeStamp = -1f;
	private bool IntercomConvAvailable 
	{
		get
		{
			// Example: stamp set at 100s; at 130s only 30s have passed, so this is false; from
			// 160s on it is true.
			return intercomTimeStamp == -1f || ( Time.time - intercomTimeStamp >= 60f );
		}
	}

	/// <summary>
	/// Assigned at the end of D01_OnOpen; CheckCameras uses it, so D01_OnOpen must have run first.
	/// The "as" cast leaves it null if the incident is not an MAUIncidentObject.
	/// </summary>
	private MAUIncidentObject incidentCameras;
	private void CheckCameras( string cameraKey )
	{
		incidentCameras.AddStatus( cameraKey );
		// The three callers pass "Intercom", "Camera1" and "Camera2". Once the count reaches 3,
		// phrase 4 is kept; before that, phrase 2 is kept.
		if( incidentCameras.Count == 3 )
			MAUSL.KeepPhrase( 4 );
		else
			MAUSL.KeepPhrase( 2 );
	}
	
	#endregion

	#region CALLED METHODS

	/// <summary>
	/// Called by D01_Intercom when a level-1 branch ends, which starts the 60-second cooldown read
	/// by IntercomConvAvailable.
	/// </summary>
	public void ActivateIntercomWaitingTime() { intercomTimeStamp = Time.time; }

	void IntroJohnAppears()
	{
		MAUWorld.Instance.CurrentPlayer.MoveTo( 
			m_DummyIntroJohn.transform.position, 
			false, false, false, null );
	}

	void SkipIntroDialog()
	{
		MAUSL.GoToNextDialogRow();
	}

	#endregion
	
	#region BASIC METHODS

	// Initialize the scene here. Plays the Intro animation
	public void D01_OnOpen()
	{
		MAUInventoryManager.Instance.SetButtonsMode( PlayerButtonsMode.Single );
		// Set on every open, not only the first.
		MAUSL.SetIncident( "D01_BlockReached", "True", false );
		
		// An activation count of 1 marks the first open, which is the only time the intro plays.
		if( MAUSL.GetActivatedTimes( "OnOpen" ) == 1 && !SKIP_INTRO )
		{
			MAUSL.PlaySound( MAUSoundType.Music, "D01_Boris", false, 0f );
			StartCoroutine( LevelIntroRoutine() );
		}
		else
		{
			// Later opens do the intro's end state at once. They place the player, fade in, give
			// back input, and skip rows 2, 4, 6, 8 and 90, the same numbers as the
			// D01_OnOpen_OnOpen_Enable_ hooks.
			MAUWorld.Instance.CurrentPlayer.MoveTo( m_DummyIntroJohn.position, false, false, false, null );
			MAUWorld.Instance.Veil.FadeIn( 1.0f );

			MAUSL.UnlockInputAndShowCursor();
			MAUSL.SkipDialogPhrase( 2, 4, 6, 8, 90 );
		}

		// Runs after either branch, so the camera hooks have their incident object in both cases.
		incidentCameras = MAUWorld.Instance.GetIncident( "D01_Cameras_Viewed" ) as MAUIncidentObject;
	}

	// Manage the Introduction mechanics
	IEnumerator LevelIntroRoutine()
	{
		// Input stays locked for the whole routine. The waits add up to 16 seconds
		// (3+0.2+1.3+2.3+3.7+1.7+1.3+2.5) before input is unlocked.
		MAUSL.LockInputAndHideCursor();
		MAUWorld.Instance.Veil.FadeIn( 4 );
		MAUSL.FadeSound( MAUSoundType.Ambience, "Ambiente_barrio", 1f, 3f );

		yield return new WaitForSeconds( 3f );

		MAUSL.SetAnimTrigger( "Van_Boris", "Enter" );

		yield return new WaitForSeconds( 0.2f );
		// Timed 0.2s after the van's Enter trigger.
		MAUGamePad.Instance.Vibrate( MAUGamePad.VibrationMotor.Small, 0.5f, 0.8f );

		yield return new WaitForSeconds( 1.3f );
		MAUGamePad.Instance.Vibrate( MAUGamePad.VibrationMotor.Small, 0.3f, 1.2f );

		// Each GoToNextDialogRow is timed to the van animation. Four rows are advanced in all.
		MAUSL.GoToNextDialogRow();

		// Door of the van opens
		MAUSL.PlaySoundOnce( MAUSoundType.FX, "C_ABRIR_FURGONETA", false, 0f, -1f, false );

		yield return new WaitForSeconds( 2.3f );
		MAUGamePad.Instance.Vibrate( MAUGamePad.VibrationMotor.Small, 0.3f, 0.2f );

		yield return new WaitForSeconds( 3.7f );
		MAUSL.GoToNextDialogRow();

		yield return new WaitForSeconds( 1.7f );
		MAUGamePad.Instance.Vibrate( MAUGamePad.VibrationMotor.Larger, 0.5f, 0.2f );

		yield return new WaitForSeconds( 1.3f );
		
		// Same position the skip branch uses, so both paths leave the player in the same place.
		MAUWorld.Instance.CurrentPlayer.MoveTo( m_DummyIntroJohn.position, false, false, false, null );
		
		MAUSL.GoToNextDialogRow();

		yield return new WaitForSeconds( 2.5f );
		MAUSL.GoToNextDialogRow();

		MAUSL.UnlockInputAndShowCursor();
		// Set only at the end of the full intro; the skip branch does not set it.
		MAUSL.SetProgressIncident( "DP_AfterIntro" );
	}

	#endregion

	#region EVENT HOOKS

	public void D01_OnOpen_OnOpen()
	{
	}

	public void D01_OnOpen_OnOpen_Enable_2()
	{
	}

	public void D01_OnOpen_OnOpen_Enable_4()
	{
	}

	public void D01_OnOpen_OnOpen_Enable_6()
	{
		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth( new Vector2( 100f, 100f ), 0, BallonPeakPosition.BottomLeft );
	}

	public void D01_OnOpen_OnOpen_Enable_8()
	{
	}

	public void D01_OnOpen_OnOpen_Enable_90()
	{
	}

	public void D01_JohnAntique()
	{
	}

	public void D01_JohnAntique_OnOpen()
	{
	}

	public void D01_JohnAntique_Hair()
	{
	}

	public void D01_JohnAntique_Hair_Enable_2()
	{
	}

	public void D01_JohnAntique_Hair_Enable_4()
	{
	}

	public void D01_JohnAntique_Eyes()
	{
	}

	public void D01_JohnAntique_Eyes_Enable_2()
	{
	}

	public void D01_JohnAntique_Eyes_Enable_4()
	{
	}

	public void D01_JohnAntique_Hand()
	{
	}

	public void D01_JohnAntique_Hand_Enable_2()
	{
	}

	public void D01_JohnAntique_Shoes()
	{
	}

	public void D01_JohnAntique_Shoes_Enable_2()
	{
	}

	public void D01_JohnAntique_Shoes_Enable_4()
	{
	}

	public void D01_Intercom()
	{
	}

	public void D01_Intercom_OnOpen()
	{
	}

	public void D01_Intercom_Lens()
	{
	}

	public void D01_Intercom_Lens_Enable_2()
	{
		CheckCameras( "Intercom" );
	}

	public void D01_Intercom_Lens_Enable_4()
	{
	}

	public void D01_Intercom_Lens_SDCardJohnDBoxDCertificateJohnD_2()
	{
	}

	public void D01_Intercom_Baxter()
	{
	}

	public void D01_Intercom_Baxter_Enable_2()
	{
	}

	public void D01_Intercom_Button()
	{
	}

	public void D01_Intercom_Button_Enable_90()
	{
		// Dialog stays paused for the 2.7 seconds CallIntercom waits.
		MAUSL.SetAnimTrigger( "IntercomObject", "PressButton" );
		MAUDialogManager.Instance.Paused = true;
		StartCoroutine( CallIntercom() );
	}

	IEnumerator CallIntercom()
	{
		yield return new WaitForSeconds( 0.2f );

		MAUSL.PlaySoundOnce( MAUSoundType.FX, "C_INTERCOM", false, 0f, -1f, false );
		MAUGamePad.Instance.Vibrate( MAUGamePad.VibrationMotor.Small, 0.3f, 0.5f );

		yield return new WaitForSeconds( 2.5f );

		// Unpaused before the cooldown check, so dialog resumes even when no conversation is
		// loaded.
		MAUDialogManager.Instance.Paused = false;
		
		if( IntercomConvAvailable )
		{
			MAUSL.SkipDialogPhrase( 2 );
			MAUSL.Conv_Load( "Conv_D01_Intercom" );
	
			// On a repeat visit where level 1 was already chosen, the conversation jumps to level
			// 2.
			if( MAUSL.HasIncident( "D01_Intercom_Conversation" ) && MAUSL.Conv_Level_GetChosenTimes( "D01_Intercom", 1 ) > 0 )
				MAUSL.Conv_SetNextLevel( 2 );
		}
	}

	public void D01_Intercom_Numbers()
	{
	}

	public void D01_Intercom_Numbers_Enable_2()
	{
		// The first activation keeps phrase 2; every later one keeps phrase 4.
		if( MAUSL.GetActivatedTimes( "Intercom_Numbers" ) == 1 )
			MAUSL.KeepPhrase( 2 );
		else
			MAUSL.KeepPhrase( 4 );
	}

	public void D01_Intercom_Numbers_Enable_4()
	{
	}

	public void D01_Van()
	{
	}

	public void D01_Van_OnOpen()
	{
	}

	public void D01_Van_OnOpen_Enable_2()
	{
	}

	public void D01_Van_OnOpen_Enable_4()
	{
	}

	public void D01_Van_OnOpen_Enable_6()
	{
	}

	public void D01_CardSlot()
	{
	}

	public void D01_CardSlot_OnOpen()
	{
	}

	public void D01_CardSlot_OnOpen_Enable_2()
	{
	}

	public void D01_CardSlot_OnOpen_TokenD_4()
	{
	}

	public void D01_CardSlot_OnOpen_TokenD_6()
	{
	}

	public void D01_Camera()
	{
	}

	public void D01_Camera_OnOpen()
	{
		PlayCameraSound();
	}

    void PlayCameraSound()
    {
        MAUViewport3D viewport3D = MAUViewportManager.Instance.CurrentViewport as MAUViewport3D;
        // Starts the clip at the same fraction the VCamera animation has reached. Example: an 8s
        // clip with normalizedTime 0.25 starts at 2s.
        m_cameraSound.AudioSource.time = ( m_cameraSound.AudioSource.clip.length * viewport3D.transform.FindChild( "VCamera" ).GetComponent<Animator>().GetCurrentAnimatorStateInfo( 0 ).normalizedTime );
        m_cameraSound.Play( 0, false );
        m_cameraSound.AudioSource.volume = 0.5f;
        
        // Stops the sound when the viewport close animation ends. Camera and Camera2 both use
        // this.
        MAUMessaging.AddListener( GameEvent.ViewportCloseAnimationEnds, OnCloseCameraVP, true );
    }

    bool OnCloseCameraVP( GameEvent gameEvent, object[] param )
    {
        m_cameraSound.Stop();
        return false;
    }

    public void D01_Camera_OnOpen_Enable_2()
	{
		CheckCameras( "Camera1" );
	}

	public void D01_Camera_OnOpen_Enable_4()
	{
	}

	public void D01_Camera2()
	{
	}

	public void D01_Camera2_OnOpen()
	{
		PlayCameraSound();
	}

	public void D01_Camera2_OnOpen_Enable_2()
	{
		CheckCameras( "Camera2" );
	}

	public void D01_Camera2_OnOpen_Enable_4()
	{
	}

	public void D01_B()
	{
	}

	public void D01_B_OnOpen()
	{
	}

	public void D01_B_OnOpen_Enable_2()
	{
	}

	public void D01_Headwork()
	{
	}

	public void D01_Headwork_OnOpen()
	{
	}

	public void D01_Headwork_OnOpen_Enable_2()
	{
	}

	public void D01_Headwork_OnOpen_Enable_4()
	{
	}

	public void D01_Street()
	{
	}

	public void D01_Street_OnOpen()
	{
	}

	public void D01_Street_OnOpen_Enable_2()
	{
		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth( new Vector2( 1020f, 760f ), 800, BallonPeakPosition.NoPeak );
	}
	#endregion
}
