/*
 * Holds the callbacks for the Conv_C01_BorisJohn conversation. They choose which phrases play and
 * which options stay available, based on how often the conversation and its options have been used
 * and on incident states. C01 sets enterForCartridge before loading the conversation. The open
 * handler then flushes the queue and plays a fixed run of Lv1 Ch6 rows as a monologue. Row 15
 * starts a coroutine that plays Boris entering the van and records the cartridge as taken, and row
 * 17 exits and clears the flag. Input is locked by C01 and again by the coroutine, and unlocked by
 * the open handler and by rows 16 and 17.
 */
using UnityEngine;
using System.Collections;

public class C01_BorisJohn : MonoBehaviour
{
    /// <summary>
    /// Stays true from C01's cartridge handler until Conv_C01_BorisJohn_Lv1_Ch6_17 runs. While it
    /// is true, every open of this conversation takes the forced monologue path.
    /// </summary>
    public bool enterForCartridge;

    /// <summary>
    /// BorisEntersVanForCartridge waits this clip's length minus 0.1 s, so it must be assigned to
    /// the clip that the BorisEntersVan parameter plays on Boris.
    /// </summary>
    public AnimationClip m_AnimationClipBoris;

	public void Conv_C01_BorisJohn()
	{
		
	}

	public void Conv_C01_BorisJohn_OnOpen_Enable_2()
	{
        // Show cursor and unlock inputs
        MAUSL.UnlockInputAndShowCursor();

        // The forced path plays Ch6 rows 4, 6, 8, 10, 12, 14, 15, 16 and 17. That run includes row
        // 15, which starts the van sequence, and row 17, which exits, so the whole cartridge
        // handover happens without the player choosing an option.
        if(enterForCartridge)
        {
            MAUDialogManager.Instance.FlushQueue();            

            MAUDialogManager.Instance.SetNextConversationLevel( -2 ); // Bypass the display option choice. Force to run monologue
            MAUSL.PlayRows( "Conv", "C01_BorisJohn", "Lv1", "Ch6", new int[]{ 4, 6, 8, 10, 12, 14, 15, 16, 17} );
        }
        else if( MAUSL.Conv_GetActivatedTimes("C01_BorisJohn") > 1 )
        {
            // Skip the phrase where Boris asks what the player wants to know about him
            MAUSL.SkipDialogPhrase( new int[] {2, 4} );
        }
	}

	public void Conv_C01_BorisJohn_Lv1()
	{
		// Control to not go back if it's opening from Van
	    MAUSL.Conv_SetEnableGoBack( false, -1 );

        // Control to remove the questions about tote bag if it has obtained it
	    if( MAUSL.Conv_Option_GetChosenTimes("C01_BorisJohn", 1, 2) > 0 && MAUSL.CheckIncidentState("C00_HammerNylon", "Taken"))
	    {
            // Removed only when both conditions hold: the count for arguments 1 and 2 is above 0,
            // and C00_HammerNylon is Taken. Either one alone keeps option 2.
            MAUSL.Conv_RemoveOption("2");
	    }
        
        // Control to remove the questions about cartridge
        if(MAUSL.CheckIncidentState("C00_InfoCartridge", "NotAvailable") 
            || MAUSL.CheckIncidentState("C00_Cartridge", "Taken"))
        {
            // Either incident is enough. BorisEntersVanForCartridge sets both, so option 6 is gone
            // on every visit after the van sequence.
            MAUSL.Conv_RemoveOption("6");
        }
	}

	public void Conv_C01_BorisJohn_Lv1_Enable_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Enable_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_1()
	{

	}

	/// <summary>
	/// Chooses which Ch1 phrases to keep from the chosen count for arguments 1 and 1, so repeat
	/// choices hear new lines. Count 1 keeps 2, 4, 6, 8, 10; count 2 keeps 2, 12, 14; count 3 keeps
	/// 2, 16, 18; count 4 keeps 2, 20, 22; count 5 keeps 2, 24. Any other count, such as 0 or 6,
	/// keeps 2, 26, 28, 30, 32. Phrase 2 is kept in every case.
	/// </summary>
	public void Conv_C01_BorisJohn_Lv1_Ch1_2()
	{
        // Set the next conversation level
        MAUSL.Conv_SetNextLevel(1);
        
        // Control to skip phrases that have been already listened
        if(MAUSL.Conv_Option_GetChosenTimes("C01_BorisJohn", 1, 1) == 1)
        {
            MAUSL.KeepPhrase( new int[] {2, 4, 6, 8, 10} );
        }
        else if(MAUSL.Conv_Option_GetChosenTimes("C01_BorisJohn", 1, 1) == 2)
        {
            MAUSL.KeepPhrase( new int[] {2, 12, 14} );
        }
        else if(MAUSL.Conv_Option_GetChosenTimes("C01_BorisJohn", 1, 1) == 3)
        {
            MAUSL.KeepPhrase( new int[] {2, 16, 18} );
        }
        else if(MAUSL.Conv_Option_GetChosenTimes("C01_BorisJohn", 1, 1) == 4)
        {
            MAUSL.KeepPhrase( new int[] {2, 20, 22} );
        }
        else if(MAUSL.Conv_Option_GetChosenTimes("C01_BorisJohn", 1, 1) == 5)
        {
            MAUSL.KeepPhrase( new int[] {2, 24} );
        }
        else
        {
            MAUSL.KeepPhrase( new int[] {2, 26, 28, 30, 32} );
        }
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_8()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_10()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_12()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_14()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_16()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_18()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_20()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_22()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_24()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_26()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_28()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_30()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch1_32()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch2_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch2_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch2_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch2_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch2_8()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch2_10()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch3_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch3_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch3_4()
	{
        // Control to skip phrases that have been already listened
        if(MAUSL.Conv_Option_GetChosenTimes("C01_BorisJohn", 1, 3) > 1)
        {
            // Phrase 4 is kept while the count is 0 or 1 and skipped from the second choice on.
            // For example, a count of 2 skips it.
            MAUSL.SkipDialogPhrase(new int[] {4});
        }
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_10()
	{
        // Control to skip phrases that have been already listened
        if(MAUSL.Conv_Option_GetChosenTimes("C01_BorisJohn", 1, 4) == 1)
        {
            // A count of exactly 1 keeps the long run 10 to 28. Any other count, including 0,
            // keeps only 40 and 42.
            MAUSL.KeepPhrase( new int[] {10, 12, 14, 16, 18, 20, 22, 24, 26, 28} );
        }
        else
        {
            MAUSL.KeepPhrase( new int[] {40, 42} );
        }
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_12()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_14()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_16()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_18()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_20()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_22()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_24()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_26()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_28()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_40()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch4_42()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch5_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch5_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch5_4()
	{
		
	    // Control to skip phrases that have been already listened
        if(MAUSL.Conv_Option_GetChosenTimes("C01_BorisJohn", 1, 5) > 1)
        {
            // Phrases 2 and 4 play while the count is at most 1 and are skipped once it reaches 2.
            MAUSL.SkipDialogPhrase(new int[] {2, 4});
        }
	}

	public void Conv_C01_BorisJohn_Lv1_Ch5_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch6_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch6_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch6_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch6_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch6_8()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch6_10()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch6_12()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv1_Ch6_14()
	{
		
	}

	/// <summary>
	/// Reached as row 15 of the forced run. It starts the coroutine and returns at once; the
	/// coroutine itself pauses the dialog, and the take-object step later resumes it.
	/// </summary>
	public void Conv_C01_BorisJohn_Lv1_Ch6_15()
	{
        // Give the object
        StartCoroutine(BorisEntersVanForCartridge());
	}

	public void Conv_C01_BorisJohn_Lv1_Ch6_16()
	{
        // Row 16 of the forced run, which gives input back after the van coroutine locked it.
        MAUSL.UnlockInputAndShowCursor();
	}

	public void Conv_C01_BorisJohn_Lv1_Ch6_17()
	{		
		MAUSL.UnlockInputAndShowCursor();

        // Exits only on the forced cartridge path, so a normal pass through Ch6 stays in the
        // conversation. The flag is cleared after the exit so the next open shows the usual menu.
        if(enterForCartridge)
        {
            MAUSL.Conv_Exit();

            enterForCartridge = false;
        }
	}

	public void Conv_C01_BorisJohn_Lv2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch1_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch1_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch1_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch1_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch1_8()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch2_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch2_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch2_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch2_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch2_8()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch3_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch3_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch3_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch3_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch3_8()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch4_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch4_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch4_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch4_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch4_8()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch5_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch5_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch5_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv2_Ch5_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Enable_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Enable_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Enable_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch1_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch1_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch1_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch1_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch1_8()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch1_10()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch2_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch2_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch2_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch2_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch2_8()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch3_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch3_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch3_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch3_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch3_8()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch4_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch4_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch4_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch4_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch5_1()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch5_2()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch5_4()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch5_6()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch5_8()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch5_10()
	{
		
	}

	public void Conv_C01_BorisJohn_Lv3_Ch5_12()
	{
		
	}

    // Co routines
    IEnumerator BorisEntersVanForCartridge()
    {
        // Locks input again, because OnOpen_Enable_2 unlocked it before the forced rows began.
        MAUSL.LockInputAndHideCursor();

        // Every visible part of the conversation is hidden and the dialog is paused before
        // cinematic mode starts, so only the animation shows.
        MAUWorld.Instance.HideVeil( 0.2f, true );
        MAUDialogManager.Instance.Paused = true;
        MAUWorld.Instance.UIController.defaultDialogCanvas.Hide();
        MAUWorld.Instance.UIController.godDialogCanvas.Hide();	
        MAUViewportManager.Instance.HideConversationViewports(); 

        MAUSL.SetFullScreenCinematicMode("True");

        // Both animators get the same parameter value, so Boris and the van start together. The
        // value is set back to false once the wait is over.
        MAUSL.SetAnimParameter( "Boris", "BorisEntersVan", "B", "true" );
        MAUSL.SetAnimParameter( "Van", "BorisEntersVan", "B", "true" );

        // Waits the clip length minus 0.1 s; for example, a 3.0 s clip gives 2.9 s. The UI is then
        // restored just before the clip ends.
        yield return new WaitForSeconds( MAUUtils.GetAnimationClipLengthInSeconds(m_AnimationClipBoris) - 0.1f );

        // Only the UI buttons are unlocked here; input stays locked until rows 16 and 17 call
        // UnlockInputAndShowCursor.
        MAUWorld.Instance.UIController.UIButtonsLocked = false;
        MAUSL.SetFullScreenCinematicMode("False");

        MAUWorld.Instance.ShowVeil( 0.2f );

        // Flags
        MAUSL.SetIncident("C00_InfoCartridge", "NotAvailable", false);
        // Setting both incidents is what makes Conv_C01_BorisJohn_Lv1 drop option 6 afterwards.
        MAUSL.SetIncident("C00_Cartridge", "Taken", false);

        // The incidents are already set by the time the dialog resumes at the end of the
        // take-object animation.
        MAUSL.PauseDialogAndResumeWhenTakingObjectAnimationEnds();

        // Resets the parameters so a later true value can trigger the animation again.
        MAUSL.SetAnimParameter( "Boris", "BorisEntersVan", "B", "false" );
        MAUSL.SetAnimParameter( "Van", "BorisEntersVan", "B", "false" );

        // Execute progressed incident      
        MAUSL.SetProgressIncident("CP_GetItemCartridge");
    }
}
