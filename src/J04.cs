/*
 * Scene script for J04. Start ties the falcon's accepted items to the J00_Tube incident and keeps
 * them updated through the IncidentChanged listener. J04_OnOpen rebuilds the scene from incidents:
 * kegs on the cart, the ExitJ05 hotspot, the cart, horse and Callum, and the ambience. The dialog
 * handlers cover the intro walk, item use on the falcon, which ends in sending the message, a
 * video and a scene change, the castle-exit guard animations, and John's sprite lines, where
 * random skips vary repeats. Several handlers only defer their work until the current dialog row
 * ends.
 */
using UnityEngine;
using System.Collections;		// Needed for IEnumerator and control coroutines
using System.Collections.Generic;	// Needed for List<>

public class J04 : MonoBehaviour
{
    
	///////////////////////////////////////
	/// PUBLIC VARIABLES /////////////////
	/////////////////////////////////////

    public Animator ExitGuardAnimatorA;		// Public variables are shown in the inspector and 
	public Animator ExitGuardAnimatorB;		// can be modified from there
	/// <summary>
	/// Only touched when Callum is enabled in J04_OnOpen, to set IsSleeping.
	/// </summary>
	public Animator CallumAnimController;
	/// <summary>
	/// Indexed from 5 downward in J04_OnOpen, so the array needs at least six entries.
	/// </summary>
	public GameObject[] KegsCart;

    ///////////////////////////////////////
    /// PRIVATE VARIABLES ////////////////
    /////////////////////////////////////

	private bool SKIP_INTRO;

    ////////////////////////
	/// F A L C O N ////////
	////////////////////
	
    private MAUNeedsItems m_NeedsItemsFalcon;
    /// <summary>
    /// Items the falcon accepts while the tube has no note. vNames2 adds the tube once the note is
    /// in it.
    /// </summary>
    private string[] vNames1;
    private string[] vNames2;
    public GameObject m_GOFalcon;

	////////////////////////
	/// J O H N ////////////
	////////////////////
    public GameObject m_JohnInitialEntryPoint;
    public GameObject m_JohnFinalEntryPoint;
    
    
    
	///////////////////////////////////////
	/// INTERNAL METHODS /////////////////
	/////////////////////////////////////

    ////////////////////////
	/// S T A R T //////////
	////////////////////


	private void Start() 
	{
		// Without a falcon object, nothing is wired and no listener is added.
		if (m_GOFalcon != null) {

	    	///////////////
            ///  F A L C O N
            
			m_NeedsItemsFalcon = m_GOFalcon.GetComponent<MAUNeedsItems> ();
			vNames1 = new string[] { "Glove" };
			vNames2 = new string[] { "Glove", "Tube" };			
			
			///////////////
			/// ENABLE
			OnChangeIncident (GameEvent.IncidentChanged, null);			
			// The handler runs once by hand before subscribing, so the falcon's items match the
			// current tube state without waiting for a change.
			MAUMessaging.AddListener (GameEvent.IncidentChanged, OnChangeIncident, false);
            
		}	
	}
				
				
	private void OnDestroy() 
	{
		// The listener is removed here so that events after this component is destroyed no longer
		// reach OnChangeIncident.
		MAUMessaging.RemoveListener (GameEvent.IncidentChanged, OnChangeIncident);
	}
	
	
	/// <summary>
	/// Ignores its arguments and rereads J00_Tube on every incident change. The comparison
	/// lowercases the status first, so WithNote matches in any letter case. A missing incident
	/// leaves the item list unchanged.
	/// </summary>
	private bool OnChangeIncident (GameEvent gameEvent, object[] param) {
		MAUIIncident incident = MAUWorld.Instance.GetIncident ("J00_Tube");

		if(incident != null) {
			if (incident.CurrentStatus.ToLower ().CompareTo ("withnote") == 0) {
				m_NeedsItemsFalcon.SetItemsName (vNames2);
			} else {
				m_NeedsItemsFalcon.SetItemsName (vNames1);
			}
		}
		return false;
	}
	
	///////////////////////////////////////
	/// CALLBACK METHODS /////////////////
	/////////////////////////////////////
	
	
    ///////////////////////
    /// J04 ///////////////
    /////////////////////
 
	public void J04_OnOpen()
	{
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		
        // KEG UPDATE
                
        int kegsLeft = int.Parse(MAUSL.GetCurrentIncidentState("J05_KegsLeft")) - 1;
        // kegsLeft is the stored count minus one. Arriving from J08_ChurchEntrance on a later
        // opening with kegs remaining stores that lower value and lowers the local copy once more.
        // Example: stored 3 gives 2; arriving from the church stores "2" and the loop uses 1.
        if (MAUWorld.Instance.PreviousLoadedScene != null) {
			if (MAUWorld.Instance.PreviousLoadedScene.Equals("J08_ChurchEntrance")) {
	            if (!MAUSL.CheckIncidentState("J05_KegsLeft", "0")) {
					if (MAUSL.GetActivatedTimes ("OnOpen") > 1) {
	                	MAUSL.SetIncident("J05_KegsLeft", "" + kegsLeft, true);
	                	kegsLeft = kegsLeft - 1;
					}
	            }
			}
        }

        // Activates indices 5 down to kegsLeft+1, so a lower value shows more kegs. A value of 2
        // shows indices 5, 4 and 3; a stored "0" gives -1 and shows all six; 6 or more shows none.
        for (int i = 5; i > kegsLeft; i--) {
        	if (!KegsCart [i].activeSelf) {
            	KegsCart[i].SetActive(true);
			}       
        }
        
        // Until the ritual temple close-up is entered, the exit and the cart, horse and Callum are
        // hidden. Afterwards they are enabled, and Callum sleeps unless J05_Callum is Awake.
        if (MAUSL.CheckIncidentState("J07_CloseUpRitualTemple", "NotEntered")) {
            MAUSL.DisableHotspot("ExitJ05");
            MAUSL.DisableGameObject("OldCart", false);
            MAUSL.DisableGameObject("Horse", false);
            MAUSL.DisableGameObject("Callum", false);
        } else {
            MAUSL.EnableHotspot("ExitJ05");
            MAUSL.EnableGameObject("OldCart");
            MAUSL.EnableGameObject("Horse");
            MAUSL.EnableGameObject("Callum");
        	CallumAnimController.SetBool("IsSleeping", !MAUSL.CheckIncidentState("J05_Callum", "Awake"));
        }
        
        MAUSL.PlaySound(MAUSoundType.Ambience, "Valle", false, 0f);

	}
	
	public void J04_OnOpen_OnOpen() {}	
	
	public void J04_OnOpen_OnOpen_Enable_2() {

		// On any reopening, rows 2 and 4 are skipped, input returns and the game autosaves. The
		// first opening plays the intro walk instead.
		if(MAUSL.GetActivatedTimes("OnOpen") > 1 || SKIP_INTRO) {
			MAUSL.SkipDialogPhrase(new int[]{2,4});
			MAUSL.UnlockInputAndShowCursor();
			MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
        } else {
			StartCoroutine(IntroJ04());
			MAUSL.SetDialogPosition(20f, 20f);
		}
	}
	
	/// <summary>
	/// MeshBlock is disabled only while the player walks to DummyJ04First. The next row and input
	/// are released only after the walk finishes.
	/// </summary>
	private IEnumerator IntroJ04() {
	
		MAUSL.DisableGameObject("MeshBlock", false);
		yield return StartCoroutine (MAUSL.Character_Goto_Coroutine("PLAYER", "DummyJ04First"));
		MAUSL.EnableGameObject("MeshBlock");
		
		MAUSL.GoToNextDialogRow();
		MAUSL.UnlockInputAndShowCursor();
		
	}	
	
	public void J04_OnOpen_OnOpen_Enable_4() {
		
		MAUSL.SetDialogPosition(20f, 20f);
		// JP_AfterIntro is set only once this row has finished.
		MAUSL.ExecuteOnCurrentRowEnds(J04_OnOpen_OnOpen_Enable_4_Ends);
		
	}
	
	public void J04_OnOpen_OnOpen_Enable_4_Ends() {
		
		MAUSL.SetProgressIncident("JP_AfterIntro");
		
	}
		
	
	public void J04_Falcon() {
	}

	public void J04_Falcon_OnOpen() {
	}	
	
	/// <summary>
	/// J03_Caytir turns Yes in SendFalconMessage, so row 2 plays before the falcon has been sent
	/// and row 4 after. Glove_2 branches the same way.
	/// </summary>
	public void J04_Falcon_OnOpen_Enable_2() {
		if(MAUSL.CheckIncidentState("J03_Caytir", "No")) {
			MAUSL.KeepPhrase(new int[]{2});
		}else{
			MAUSL.KeepPhrase(new int[]{4});
		}
	}

	public void J04_Falcon_OnOpen_Enable_4() {
	}
	
	public void J04_Falcon_OnOpen_Glove_2() {
		if(MAUSL.CheckIncidentState("J03_Caytir", "No")) {
			MAUSL.KeepPhrase(new int[]{2});
		}else{
			MAUSL.KeepPhrase(new int[]{4});
		}
	}

	public void J04_Falcon_OnOpen_Glove_4() {
		MAUSL.ExecuteOnCurrentRowEnds(CloseItemsToUseOnRowEnds);
	}
	
	/// <summary>
	/// An empty tube gives row 2 and closes the use windows when it ends. Otherwise rows 4 and 6
	/// are kept.
	/// </summary>
	public void J04_Falcon_OnOpen_Tube_2() {
		if(MAUSL.CheckIncidentState("J00_Tube", "Empty")) {
			MAUSL.KeepPhrase(new int[]{2});
			MAUSL.ExecuteOnCurrentRowEnds(CloseItemsToUseOnRowEnds);
		}else{		
			MAUSL.KeepPhrase(new int[]{4, 6});	
		}
	}

	public void J04_Falcon_OnOpen_Tube_4() {
	}
	
	public void J04_Falcon_OnOpen_Tube_6() {
	}
	
	/// <summary>
	/// With a non-empty tube, row 2 is skipped and the rest of the branch plays.
	/// </summary>
	public void J04_Falcon_OnOpen_GloveTube_2() {
		if(MAUSL.CheckIncidentState("J00_Tube", "Empty")) {
			MAUSL.KeepPhrase(new int[]{2});
			MAUSL.ExecuteOnCurrentRowEnds(CloseItemsToUseOnRowEnds);
		}else{
			MAUSL.SkipDialogPhrase(new int[]{2});
		}		
	}
	
	
	/// <summary>
	/// Shared row-end callback that also hides the question mark.
	/// </summary>
	private void CloseItemsToUseOnRowEnds() {
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
		MAUInventoryManager.Instance.UseWindowController.ShowQuestionMark = false;
	}
	

	/// <summary>
	/// Input stays locked through the fades and the video until the scene changes.
	/// </summary>
	public void J04_Falcon_OnOpen_GloveTube_90() {
		MAUSL.LockInputAndHideCursor();
		StartCoroutine(SendFalconMessage());
	}
		
	/// <summary>
	/// Incidents are set first, so the new states (J03_Caytir Yes, tube Lost) are in place before
	/// viewports close and the video plays. Then sound and veil fade, with a 0.5 s wait before the
	/// video, and J01_RitualTemple|2 opens after it.
	/// </summary>
	private IEnumerator SendFalconMessage() {

		MAUSL.SetIncident("J03_Caytir", "Yes", false);
		MAUSL.SetIncident("J00_Tube", "Lost", false);
		MAUSL.SetIncident("J01_EnterAfterVJFalcon", "Yes", false);
		
		yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());

        MAUSL.FadeSound(MAUSoundType.Ambience, "Valle", 0f, 0.8f);
		MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);	
		yield return new WaitForSeconds(0.5f);

        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VJ_Falcon", true, string.Empty, string.Empty, string.Empty));
        MAUSL.OpenScene("J01_RitualTemple|2", false);
    }

	public void J04_Falcon_OnOpen_Boots_2() {
	}

	public void J04_Falcon_OnOpen_ReelChurch_2() {
		// Row 4 is skipped until ReelChurch has been used with Quiver.
		if(MAUSL.Item_GetUsedTimesWith("ReelChurch", "Quiver", true) == 0) {
			MAUSL.SkipDialogPhrase(new int[]{4});
		}
	}

	public void J04_Falcon_OnOpen_ReelChurch_4() {
	}

	public void J04_Falcon_OnOpen_NoteChurch_2() {
	}

	public void J04_Falcon_OnOpen_Ring_2() {
	}

	public void J04_Falcon_OnOpen_Ring_4() {
	}

	public void J04_Falcon_OnOpen_Marble_2() {
	}
	
	
	
	
	public void J04_Falcon_Beak() {
	}

	public void J04_Falcon_Beak_Enable_2() {
	}

	public void J04_Falcon_Beak_Enable_4() {
	}	

	public void J04_Falcon_Claws() {
	}

	public void J04_Falcon_Claws_Enable_2() {
	}
    	   


	/////////////////////
	/// E X I T S ///////
	//////////////////
	
	public void J04_ExitOutside() {}
	
	public void J04_ExitOutside_OnOpen() {
		MAUSL.UnlockInputAndShowCursor();
	}
	
	public void J04_ExitOutside_OnOpen_Enable_2() {
		
		MAUSL.SetDialogPosition(120f, 50f);
		// Any status other than Entered, including NotEntered, keeps row 2.
		if(!MAUSL.CheckIncidentState("J07_CloseUpRitualTemple", "Entered")) {
			MAUSL.KeepPhrase(new int[]{2});
		} else {
			MAUSL.KeepPhrase(new int[]{4});
		}
	}

	public void J04_ExitOutside_OnOpen_Enable_4() {
	}
	
	
	public void J04_ExitCastle() {}
	
	public void J04_ExitCastle_OnOpen() {
		MAUSL.UnlockInputAndShowCursor();
	}
	
	public void J04_ExitCastle_OnOpen_Enable_2() {

		MAUSL.SetDialogPosition(730f, 50f);
		// The first activation keeps rows 2 and 4. Later, Fergus info being available while
		// J03_Caytir is still No keeps row 6, and anything else keeps row 8.
		if(MAUSL.GetActivatedTimes("ExitCastle_OnOpen") == 1) {
	      	MAUSL.KeepPhrase(new int[] {2,4});
	    } else if(MAUSL.CheckIncidentState("J00_InfoEyesFergus", "Available") && MAUSL.CheckIncidentState("J03_Caytir", "No")) {
	       	MAUSL.KeepPhrase(new int[] {6});
	    } else {
	       	MAUSL.KeepPhrase(new int[] {8});
	    }

		// Invoke calls these methods by string name, so renaming them breaks the call silently.
		// The separate random delays (0.1–0.4 s and 0–0.3 s) keep the two guards from moving in
		// sync.
		Invoke("PlayBlockExitAnimA", Random.Range(0.1f, 0.4f));
		Invoke("PlayBlockExitAnimB", Random.Range(0f, 0.3f));
	}
	
	private void PlayBlockExitAnimA()
	{
		MAUSL.PlaySoundOnce(MAUSoundType.FX, "J_GUARDIAS_CERRAR_PASO", false, 0f, 0.5f, false);
		ExitGuardAnimatorA.SetTrigger("BlockExit");
	}
	
	private void PlayBlockExitAnimB()
	{
		ExitGuardAnimatorB.SetTrigger("BlockExit");
	}
	
	public void J04_ExitCastle_OnOpen_Enable_4() {

		MAUSL.SetDialogPosition(730f, 50f);
		MAUSL.ExecuteOnCurrentRowEnds(ExitGuardsPlayIdle);
	}	
	
	public void J04_ExitCastle_OnOpen_Enable_6() {

		MAUSL.SetDialogPosition(730f, 50f);
		MAUSL.ExecuteOnCurrentRowEnds(ExitGuardsPlayIdle);
	}	
	
	public void J04_ExitCastle_OnOpen_Enable_8() {

		MAUSL.SetDialogPosition(730f, 50f);
		MAUSL.ExecuteOnCurrentRowEnds(ExitGuardsPlayIdle);

	}
	
	/// <summary>
	/// Rows 4, 6 and 8 all end here, returning both guards to idle.
	/// </summary>
	private void ExitGuardsPlayIdle() {
		ExitGuardAnimatorA.SetTrigger("GoBackToFree");
		ExitGuardAnimatorB.SetTrigger("GoBackToFree");
	}

	///////////////////////
    /// JOHN SPRITE ///////
    /////////////////////

	public void J04_JohnSprite() {
	}
	
	public void J04_JohnSprite_OnOpen() {
	}
	
	public void J04_JohnSprite_MedallionJohn() {
	}
	
	public void J04_JohnSprite_MedallionJohn_Enable_2() {
		if(MAUSL.GetActivatedTimes("JohnSprite_MedallionJohn") > 1) {
			MAUSL.KeepPhrase(new int[] {4});
		}
	}
	
	public void J04_JohnSprite_MedallionJohn_Enable_4() {
	}
	
	public void J04_JohnSprite_Hand() {
	}
	
	public void J04_JohnSprite_Hand_Enable_2() {
		// Random.Range(1,4) returns 1, 2 or 3, so !=1 is true two times in three. The first
		// activation always skips row 4, the second shows it, and from the third on it is skipped
		// about 67% of the time. Embroidery follows the same rule.
		if(MAUSL.GetActivatedTimes("JohnSprite_Hand")==1) {
			MAUSL.SkipDialogPhrase(new int[] {4});
		} else if(MAUSL.GetActivatedTimes("JohnSprite_Hand")>2 && Random.Range(1,4)!=1) {
			MAUSL.SkipDialogPhrase(new int[] {4});
		}				
	}
	
	public void J04_JohnSprite_Hand_Enable_4() {
	}
	
	public void J04_JohnSprite_Embroidery() {
	}
	
	public void J04_JohnSprite_Embroidery_Enable_2() {
		if(MAUSL.GetActivatedTimes("JohnSprite_Embroidery")==1) {
			MAUSL.SkipDialogPhrase(new int[] {4});
		} else if(MAUSL.GetActivatedTimes("JohnSprite_Embroidery")>2 && Random.Range(1,4)!=1) {
			MAUSL.SkipDialogPhrase(new int[] {4});
		}				
	}
	
	public void J04_JohnSprite_Embroidery_Enable_4() {
	}
	
	public void J04_JohnSprite_Boots() {
	}
	
	public void J04_JohnSprite_Boots_Enable_2() {
		// From the second activation on, row 4 is skipped two times in three.
		if(MAUSL.GetActivatedTimes("JohnSprite_Boots") > 1 && Random.Range(1,4)!=1) {
			MAUSL.SkipDialogPhrase(new int[] {4});
		}
	}
	
	public void J04_JohnSprite_Boots_Enable_4() {
	}
		
	public void J04_JohnSprite_Boots_Boots_2() {
	}
	
	public void J04_JohnSprite_Boots_Boots_4() {
	}
	
	public void J04_JohnSprite_Boots_Handsaw_2() {
	}
	
	public void J04_JohnSprite_Back_Enable_2() {
		// Row 2 is kept only from the second activation on.
		if(MAUSL.GetActivatedTimes("JohnSprite_Back") > 1) {
			MAUSL.KeepPhrase(new int[] {2});
		}
	}
	
	public void J04_JohnSprite_Back_Enable_4() {
	}	
	
	
	////////////////////
    /// HOTSPOTS ///////
    ////////////////////
    
    
	public void J04_ExitJ08() {
	}
	
	public void J04_ExitJ05() {
	}
	
}
