/*
 * Holds the callbacks for the Conv_C01_BorisPauline conversation, built the same way as the
 * BorisJohn ones but for the HammerNylon item. When C01 has set enterForHammer, the open handler
 * flushes the queue and plays a fixed run of Lv1 Ch4 rows as a monologue. Row 15 starts a van
 * coroutine that sets C00_HammerNylon to Taken and C00_InfoHammer to NotAvailable, and row 17
 * exits and clears the flag. Level 1 drops option 4 once C00_InfoHammer is NotAvailable.
 */
using UnityEngine;
using System.Collections;

public class C01_BorisPauline : MonoBehaviour 
{
    /// <summary>
    /// BorisEntersVanForHammerNylon waits this clip's length minus 0.1 s, so it must be assigned.
    /// </summary>
    public AnimationClip m_AnimationClipBoris;
    /// <summary>
    /// Stays true from C01's hammer handler until Conv_C01_BorisPauline_Lv1_Ch4_17 runs.
    /// </summary>
    public bool enterForHammer = false;

	public void Conv_C01_BorisPauline()
	{
		
	}

	public void Conv_C01_BorisPauline_OnOpen()
	{
        // Set the next conversation level
        MAUSL.Conv_SetNextLevel(1);
	}

	public void Conv_C01_BorisPauline_OnOpen_Enable_2()
	{
        // Show cursor and unlock inputs
        MAUSL.UnlockInputAndShowCursor();

        // Plays Ch4 rows 4 to 17, including row 15 (van sequence), row 16 (unlock) and row 17
        // (exit), as one monologue with no option menu.
        if(enterForHammer)
        {
            MAUDialogManager.Instance.FlushQueue();            

            MAUDialogManager.Instance.SetNextConversationLevel( -2 ); // Bypass the display option choice. Force to run monologue
            MAUSL.PlayRows( "Conv", "C01_BorisPauline", "Lv1", "Ch4", new int[]{ 4, 6, 8, 10, 12, 14, 15, 16, 17} );
        }
        else
        {
            // Skip the phrase if Boris has already given the object
            if(MAUSL.Conv_Option_GetChosenTimes("C01_BorisPauline", 1, 5) == 0)
            {
                // Phrase 2 is skipped only while the count for arguments 1 and 5 is still 0.
                MAUSL.SkipDialogPhrase( new int[] {2} );
            }
        }
	}

	public void Conv_C01_BorisPauline_OnOpen_Enable_4()
	{
        // Skip the first phrase if it's not the first time the conversation is opened
        if(MAUSL.Conv_GetActivatedTimes("C01_BorisPauline") == 1)
        {
            // Phrases 4 and 6 play only when the activation count is exactly 1; any other count
            // skips them.
            MAUSL.KeepPhrase( new int[] { 4, 6 } );
        }
        else
        {
            MAUSL.SkipDialogPhrase( new int[] { 4, 6 } );
        }
	}

	public void Conv_C01_BorisPauline_Lv1()
	{
		// Control to not go back if it's opening from Van
	    MAUSL.Conv_SetEnableGoBack( false, -1 );

        // Control to remove the questions about InfoHammer if it has obtained it
        if(MAUSL.CheckIncidentState("C00_InfoHammer", "NotAvailable"))
        {
            // C01 already sets this incident when the hammer entry starts, so option 4 disappears
            // even before the van sequence has run.
            MAUSL.Conv_RemoveOption("4");
        }
	}

	public void Conv_C01_BorisPauline_Lv1_Enable_2()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Enable_4()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch1_1()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch1_2()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch1_4()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch1_6()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch1_8()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch1_10()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch1_12()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch1_14()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch2_1()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch2_2()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch2_4()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch2_6()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch2_8()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch2_10()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch3_1()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch3_2()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch3_4()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch3_6()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch3_8()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch3_10()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch4_1()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch4_2()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch4_4()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch4_6()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch4_8()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch4_10()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch4_12()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch4_14()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch4_15()
	{
		// Starts the van sequence and returns immediately; the coroutine pauses the dialog itself.
		StartCoroutine(BorisEntersVanForHammerNylon());



	}

	public void Conv_C01_BorisPauline_Lv1_Ch4_16()
	{
        MAUSL.UnlockInputAndShowCursor();
	}

	public void Conv_C01_BorisPauline_Lv1_Ch4_17()
	{		
        MAUSL.UnlockInputAndShowCursor();

        // Exits only on the forced hammer path, then clears the flag so later opens show the menu.
        if(enterForHammer)
        {
            MAUSL.Conv_Exit();

            enterForHammer = false;
        }
	}

	public void Conv_C01_BorisPauline_Lv1_Ch5_1()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch5_2()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch5_4()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch5_6()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch5_8()
	{
		
	}

	public void Conv_C01_BorisPauline_Lv1_Ch5_10()
	{
		
	}
	
    // Co routines
    IEnumerator BorisEntersVanForHammerNylon()
    {
        // Locks input again, since the open handler unlocked it before the forced rows began.
        MAUSL.LockInputAndHideCursor();

        MAUWorld.Instance.HideVeil( 0.2f, true );
        MAUDialogManager.Instance.Paused = true;
        MAUWorld.Instance.UIController.defaultDialogCanvas.Hide();
        MAUWorld.Instance.UIController.godDialogCanvas.Hide();	
        MAUViewportManager.Instance.HideConversationViewports();
        
        MAUSL.SetFullScreenCinematicMode("True");

        MAUSL.SetAnimParameter( "Boris", "BorisEntersVan", "B", "true" );
        MAUSL.SetAnimParameter( "Van", "BorisEntersVan", "B", "true" );

        // Waits the clip length minus 0.1 s before restoring the UI buttons, the cinematic mode
        // and the veil.
        yield return new WaitForSeconds( MAUUtils.GetAnimationClipLengthInSeconds(m_AnimationClipBoris) - 0.1f );

        MAUWorld.Instance.UIController.UIButtonsLocked = false;
        MAUSL.SetFullScreenCinematicMode("False");

        MAUWorld.Instance.ShowVeil( 0.2f );
        
        // Flags
        MAUSL.SetIncident("C00_HammerNylon", "Taken", false);
        // Sets C00_InfoHammer to NotAvailable a second time, covering a normal option pick where
        // C01's hammer handler never ran.
        MAUSL.SetIncident("C00_InfoHammer", "NotAvailable", false);

        // Both incidents are set before the dialog resumes at the end of the take-object
        // animation.
        MAUSL.PauseDialogAndResumeWhenTakingObjectAnimationEnds();
        
        MAUSL.SetAnimParameter( "Boris", "BorisEntersVan", "B", "false" );
        MAUSL.SetAnimParameter( "Van", "BorisEntersVan", "B", "false" );
        
        // Execute progressed incident      
        MAUSL.SetProgressIncident("CP_GetItemHammerNylon");
    }
}
