using UnityEngine;
using UnityEngine.Playables;
using System.Collections;
using System.Collections.Generic;
using System;

public class A00 : MonoBehaviour
{

    public GameObject dummyInfoClothes; //Dummy for the swap clothes image

    private MAUChannel noteShowSound;
    #region Toad Diaries Inventory Item
    public void A00_Toad()
    {

    }

    public void A00_Toad_OnOpen()
    {
        // The same condition is written in A00_Cloth_OnOpen for the opposite direction, and both
        // must match. The action stays enabled only while the cloth is not Bloody and no
        // A01_JarSwap incident exists.
        MAUSL.HotspotActionEnabled("Cloth", "Toad_OnOpen", !(MAUSL.CheckIncidentState("A01_Cloth", "Bloody") || MAUSL.HasIncident("A01_JarSwap")));
    }

    public void A00_Toad_OnOpen_Enable_1()
    {
        if (MAUSL.CheckIncidentState("A01_InfoGuardPoisoned", "NotAvailable"))
        {
            //Guard has NOT been poisoned yet
            if (MAUSL.GetActivatedTimes("Toad_Item") % 2 == 1)
            {
                // Odd activation counts (1, 3, 5…) give phrase 1 and even counts give phrase 3, so
                // the two hints alternate.
                MAUSL.KeepPhrase(1); //Just say to check the clothes
            }
            else
            {
                MAUSL.KeepPhrase(3); //Suggest that the cloth was used to unlock
            }
        }
        else
        {
            //Guard HAS been poisoned already
            MAUSL.KeepPhrase(2);
        }
    }

	public void A00_Toad_OnOpen_Enable_3()
	{
		MAUSL.InsertRowsTextOnly("A01","CorpseGround","Pouch","Enable",3);
	}

    #region Toad OnOpen
    public void A00_Toad_OnOpen_Cloth_1()
    {
        //Loading this tree includes Cloth->Toad Choice 9
    }

    public void A00_Toad_OnOpen_Cloth_2()
    {
        //Loading this tree includes Cloth->Toad Choice 10
    }

    public void A00_Toad_OnOpen_Cloth_3()
    {
        //Loading this tree includes Cloth->Toad Choice 11
    }

    public void A00_Toad_OnOpen_Cloth_4()
    {
        //Loading this tree includes Cloth->Toad Choice 12
    }

    public void A00_Toad_OnOpen_Cloth_5()
    {
        //Loading this tree includes Cloth->Toad Choice 13
    }

    public void A00_Toad_OnOpen_Cloth_6()
    {
        //Loading this tree includes Cloth->Toad Choice 14
    }

    public void A00_Toad_OnOpen_IronBar_1()
    {
        //Loading this tree includes Iron Bar->Toad Choice 1       
    }

    public void A00_Toad_OnOpen_IronBar_2()
    {
        //Loading this tree includes Iron Bar->Toad Choice 2      
    }

    public void A00_Toad_OnOpen_IronBar_3()
    {
        //Loading this tree includes Iron Bar->Toad Choice 3       
    }

    public void A00_Toad_OnOpen_IronBar_4()
    {
        //Loading this tree includes Iron Bar->Toad Choice 4       
    }

    public void A00_Toad_OnOpen_IronBar_5()
    {
        //Loading this tree includes Iron Bar->Toad Choice 5       
    }

    public void A00_Toad_OnOpen_JarCell_1()
    {
        Debug.Log(MAUHotspotManager.Instance.currentHotspot.IncidentKey);

        if (MAUSL.CheckIncidentState("A01_JarCell_Poisoned", "True"))
        {
            MAUSL.SkipDialogPhrase(1); //Remove Skeptic's reply if Toad's poisoned
            // The skeptic's reply is skipped first so that the forbidden reaction takes its place.
            MAUSL.ShowForbidden("JarCell");
        }
    }

    public void A00_Toad_OnOpen_InfoGuardSkeptic_1()
    {
        //When asking the skeptic "What if this is not a cat?"
        //If the jar cell is listed as "Poisoned", the skeptic reply will show before toad reacts
        if (MAUSL.CheckIncidentState("A01_JarCell_Poisoned", "True"))
        {
            //Need to remove the skeptic reply
            MAUSL.SkipDialogPhrase(1); //Remove the reply
            MAUSL.ShowForbidden("InfoGuardSkeptic"); //Show its forbidden reply
        }
    }

    public void A00_Toad_OnOpen_JarCellInfoGuardSkeptic_1()
    {
        //When choosing Toad->JarCellInfoGuardSkeptic_1 and it is false that "Toad rubs the Jar"
        if (!MAUSL.CheckIncidentState("A01_JarCell", "Poisoned"))
        {
            //Our intention is that Toad rubs all of his body in the outside of the glass in order to poison the Corpse.
            StartCoroutine(ToadRubsJarCoroutine());
        }
        else
        {
            //If the video has been played already, just show forbidden, no reactions
            MAUSL.ShowForbidden("JarCell");
            MAUSL.ShowForbidden("InfoGuardSkeptic");
            // Flushed after both forbidden reactions are queued, so that nothing from the
            // combination follows them.
            MAUDialogManager.Instance.FlushQueue();
        }
    }

    /// <summary>
    /// Runs the toad-on-jar video and then commits the poisoned state. The cursor stays hidden and
    /// input stays locked from the first step until the last few lines. The waits add up to 5
    /// seconds, which the video gets before the viewport closes.
    /// </summary>
    IEnumerator ToadRubsJarCoroutine()
    {
        MAUSL.CursorHide();
        MAUWorld.Instance.LockInput = true;
        MAUSL.OverlapVideoInViewport("VA_ToadRubsJar", MAUViewportManager.Instance.CurrentViewport, true, null);
        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
		
        yield return new WaitForSeconds(3.0f);

        //Close inventory
        MAUSL.CloseAllItemToUseWithWindows();

        yield return new WaitForSeconds(2.0f);

        //Close the dialog if there is any 
        MAUInventoryManager.Instance.CurrentInventory.ShowInventoryOnDialogEnds = false;
        MAUDialogManager.Instance.StopDialog();

        //Close the viewport
        MAUViewportManager.Instance.CloseCurrentViewport();

        //Set the zombie as poisoned
        MAUSL.SetIncident("A01_JarCell", "Poisoned", false);
        // Both incidents are set together. Some handlers read "A01_JarCell"/"Poisoned" and others
        // "A01_JarCell_Poisoned"/"True", so both must change in step.
        MAUSL.SetIncident("A01_JarCell_Poisoned", "True", false);

        //Disable the "on open" sequence for Toad, JarCell and InfoGuardSkeptic
        MAUSL.HotspotActionEnabled("Toad", "JarCell_OnOpen", false);
        MAUSL.HotspotActionEnabled("InfoGuardSkeptic", "JarCell_OnOpen", false);

        //Make these items forbidden
        MAUSL.HotspotActionEnabled("JarCell", "Toad_OnOpen", false);
        MAUSL.HotspotActionEnabled("InfoGuardSkeptic", "Toad_OnOpen", false);

        MAUSL.CursorShow();
        MAUWorld.Instance.LockInput = false;

		// Progress is recorded only after input is unlocked and every state change above has been
		// made.
		MAUSL.SetProgressIncident("AP_MultipleJarCellToadSkeptic");
    }


    public void A00_Toad_OnOpen_JarCellInfoGuardSkeptic_2()
    {
        //Loading this tree includes Toad->JarCellInfoGuardSkeptic Choice 1
    }

    public void A00_Toad_OnOpen_JarCellInfoGuardSkeptic_3()
    {
        //Loading this tree includes Toad->JarCellInfoGuardSkeptic Choice 2
    }

    public void A00_Toad_OnOpen_JarGuard_1()
    {
        //Loading this tree includes Toad->JarGuard Choice
    }

    public void A00_Toad_OnOpen_Boot_1()
    {
        //Loading this tree includes Boot->Toad Choice
    }
    #endregion
    #endregion

    #region Diaries Note
    public void A00_Note()
    {

    }

    public void A00_Note_OnOpen()
    {

    }

    public void A00_Note_OnOpen_Enable_1()
    {

        if (!MAUSL.CheckIncidentState("A01_Note", "NoteLace"))
        {
            //Move the notes a little bit to avoid hotspot clicks
            GameObject.Find("Note").gameObject.transform.rotation = new Quaternion(14, 155, 27, 1);
        }

        if (MAUSL.CheckIncidentState("A01_Note", "NoteLace"))
        {
            MAUSL.KeepPhrase(1);
            MAUSL.DisableHotspot("[Minigame]Note_Key_Item");
        }

        else
        {
            // The incident must be a MAUIncidentInteger, because the as-cast gives null otherwise.
            // A00_Note_Lace_Enable_1 increments this same counter.
            MAUIncidentInteger noteReadIncident = MAUWorld.Instance.GetIncident("A01_NoteReadTimes") as MAUIncidentInteger;
            // Phrases 2 and 4 play together only when the incremented count equals 2. Every other
            // count plays phrase 2 alone.
            if (noteReadIncident.IncrementValue(1) == 2)
            {
                // Play bugged phrase and note conversation.
                MAUSL.KeepPhrase(2, 4);
            }
            else
            {
                // Play bulkier phrase only.
                MAUSL.KeepPhrase(2);
            }
        }
    }

    public void A00_Note_OnOpen_Enable_2()
    {
        // The stored channel stops a reopen from starting the music again while it is still
        // playing. The ambience is suspended for 15 seconds.
        if (noteShowSound == null || !noteShowSound.IsPlaying)
        {
            MAUSL.SuspendAmbienceMusicDuring(15.0f);
            noteShowSound = MAUSL.PlaySoundOnce(MAUSoundType.Music, "A01_Rise", true, 4.0f);
        }
    }

    public void A00_Note_OnOpen_Enable_3()
    {
        //Loading this tree includes Note->OnOpen->Enable Choice 2
    }

    public void A00_Note_OnOpen_Enable_4()
    {
        //Loading this tree includes Note->OnOpen->Enable Choice 5
    }

    public void A00_Note_Lace()
    {
        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
        GameObject.Find("Note").gameObject.transform.rotation = new Quaternion(14, 155, 27, 1);
        MAUSL.DisableHotspot("Note_Lace_Item");
        MAUSL.EnableHotspot("[Minigame]Note_Key_Item");
    }

    public void A00_Note_Lace_Enable_1()
    {

        MAUIncidentInteger noteReadIncident = MAUWorld.Instance.GetIncident("A01_NoteReadTimes") as MAUIncidentInteger;
        noteReadIncident.IncrementValue(1);
        // Rows 2 and 3 are played directly. The hotspots hidden in A00_Note_Lace return only when
        // the current row ends.
        MAUSL.PlayRows("Item", "Note", "OnOpen", "Enable", new int[] { 2, 3 });
        MAUSL.ExecuteOnCurrentRowEnds(ReenableSubhotspotsAfterNoteMinigame);

    }

    private void ReenableSubhotspotsAfterNoteMinigame()
    {
        // The as-cast is null when the current viewport is not a MAUViewport3D.
        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Show(
                    MAUViewportManager.Instance.CurrentViewport as MAUViewport3D);
    }
    #endregion

    #region Mini Game Note Of The First Boot
    public void A00_MinigameNote()
    {

    }

    public void A00_MinigameNote_OnOpen()
    {

    }

    public void A00_MinigameNote_Key()
    {

    }

    public void A00_MinigameNote_Key_Enable_1()
    {

    }

    public void A00_MinigameNote_Key_Enable_2()
    {

        // Input stays locked and the cursor hidden until the InventoryClosed event fires.
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);

        MAUSL.GetItem("[Minigame]Note_Key_Item");

        // Switches the note out of the NoteLace state that A00_Note_OnOpen_Enable_1 branches on.
        MAUSL.SetIncident("A01_Note", "NoteNotLace", false);

        MAUSL.SetProgressIncident("AP_GetItemKey");
    }

    #endregion

    #region Diaries Second Note
    public void A00_MinigameNote_Note()
    {

    }

    public void A00_MinigameNote_Note_Enable_1()
    {

    }
    #endregion

    #region Key Item
	public void A00_Key()
    {

    }

    public void A00_Key_OnOpen()
    {
        //Loading this tree includes Key->OnOpen
    }
    public void A00_Key_OnOpen_Enable_1()
    {

        // While shackled, the gameplay-video phrase and the generic phrase are both skipped, and
        // the open counter is not touched.
        if (MAUSL.CheckIncidentState("A01_JohnShackles", "Shackled"))
        {
            //Make the 2 first phrases hidden
            MAUSL.SkipDialogPhrase(1, 2); //One for the Gameplay Vid
        }
        else
        {
          
            MAUIncidentInteger KeyIncident = MAUWorld.Instance.GetIncident("A01_Key_OnOpen_Times") as MAUIncidentInteger;
            // Only the first unshackled open (count 1) shows the gameplay video phrase. Every
            // later open shows phrase 2.
            if ( KeyIncident.IncrementValue(1)== 1) 
            {
                //Show Gameplay Vid Script
                MAUSL.KeepPhrase(1);
            }
            else
            {
                //Show generic script
                MAUSL.KeepPhrase(2);
            }
        }

    }

    public void A00_Key_OnOpen_Enable_2()
    {
        //Loading this tree includes Key->OnOpen->Enable Choice 2
    }

    public void A00_Key_OnOpen_Toad_1()
    {
        if (MAUSL.CheckIncidentState("A01_JohnShackles", "Shackled"))
        {
            MAUSL.KeepPhrase(1);
        }
        else
        {
            MAUSL.KeepPhrase(2);
        }       
    }

    public void A00_Key_OnOpen_Toad_2()
    {
        //Loading this tree includes Key->Toad Choice 2
    }

    public void A00_Key_OnOpen_Note_1()
    {
        //Loading this tree includes Key->Note Choice
        if (!MAUSL.CheckIncidentState("A01_JohnShackles", "Shackled"))
        {
            MAUSL.SkipDialogPhrase(1);
            MAUSL.ShowForbidden("Note");

        }
    }

    public void A00_Key_OnOpen_IronBar_1()
    {
        //Loading this tree includes Key->IronBar Choice        
    }

    public void A00_Key_OnOpen_Boot_1()
    {
        //Loading this tree includes Key->Boot Choice       
    }
    #endregion

    #region Jar Cell Diaries Object Item
    public void A00_JarCell()
    {

    }

    public void A00_JarCell_OnOpen()
    {
        //Loading this tree includes JarCell->OnOpen
        MAUSL.HotspotActionEnabled("Key", "JarCell_Marks", MAUSL.CheckIncidentState("A01_JohnShackles", "Removed"));
    }

    #region jar cell On Open tree
    public void A00_JarCell_OnOpen_Enable_1()
    {
        //Loading this tree includes JarCell->OnOpen->Enable Choice 1
    }

    public void A00_JarCell_OnOpen_Toad_1()
    {
        //Choose yes the nail brush over the display glass
        if (MAUSL.CheckIncidentState("A01_JarCell_Poisoned", "True"))
        {
            MAUSL.ShowForbidden("JarCell");
        }
        else
        {
            MAUSL.InsertRowsTextOnly("Item", "Toad", "OnOpen", "JarCell", 1);
        }
    }

    public void A00_JarCell_OnOpen_InfoGuardSkeptic_1()
    {
        //Choose the question to the skeptic "What abouut this is not a cat"
        //Loading this tree includes JarCell->InfoGuardSkeptic Choice 1
    }

    public void A00_JarCell_OnOpen_ToadInfoGuardSkeptic_1()
    {
        //When the cell is opend and not being poisoned
        //If it is not poisoned yet.
        if (MAUSL.CheckIncidentState("A01_JarCell_Poisoned", "False"))
        {
            // Queued phrases are flushed first so that they do not play ahead of the toad rows.
            MAUDialogManager.Instance.FlushQueue();
            MAUSL.PlayRows("Item", "Toad", "OnOpen", "JarCell&InfoGuardSkeptic");
        }
        else
        {
            //Then we should wait for the video to appear, so that the phrases are simultaneous
            //Play the forbidden action
            MAUSL.ShowForbidden("Toad");
            MAUSL.ShowForbidden("InfoGuardSkeptic");
            MAUDialogManager.Instance.FlushQueue();
        }
    }
    #endregion

    public void A00_JarCell_Marks()
    {

    }

    public void A00_JarCell_Marks_Enable_1()
    {

    }


    public void A00_JarCell_Marks_Enable_2()
    {

    }

    public void A00_JarCell_Marks_Key_1()
    {
        //If you are trying to put the key in the Corpse Hole, say that it is useless
        //Loading this tree includes JarCell->Marks->Key Choice 1
    }


    public void A00_JarCell_Inside()
    {

    }

    public void A00_JarCell_Inside_Enable_1()
    {
        if (MAUSL.CheckIncidentState("A01_JarCell_Poisoned", "False"))
        {
            //It is not locked yet
            MAUSL.KeepPhrase(1);
        }
        else
        {
            //It is locked already
            MAUSL.KeepPhrase(2);
        }
    }

    public void A00_JarCell_Inside_Enable_2()
    {
        //Loading this tree includes JarCell->Inside Enable Choice2
    }

    public void A00_JarCell_Inside_Cloth_1()
    {
        //Loading this tree includes JarCell->Cloth Choice

        if (MAUSL.CheckIncidentState("A01_Cloth", "NotBloody"))
        {
            //The corpse can get poisoned if the guard is unconscius
            if (MAUSL.Item_GetUsedTimesWith("Toad", "JarCell_Inside", false) == 0)
            {
                MAUSL.KeepPhrase(1);
            }
            else
            {
                //The poison incident has shown at least once
                //So, to avoid repeateing, the GoblinFart is not shown
                MAUSL.KeepPhrase(2);
            }
        }
        else
        {
            if (MAUSL.Item_GetUsedTimesWith("Toad", "JarCell_Inside", false) == 0)
            {
                MAUSL.KeepPhrase(3);
            }
            else
            {
                MAUSL.KeepPhrase(4);
            }
        }
    }

    public void A00_JarCell_Inside_Cloth_2()
    {
        //Loading this tree includes JarCell->Inside Cloth Choice 2
    }

    public void A00_JarCell_Inside_Cloth_3()
    {
        //Loading this tree includes JarCell->Inside Cloth Choice 3
    }

    public void A00_JarCell_Inside_Cloth_4()
    {
        //Loading this tree includes JarCell->Inside Cloth Choice 4
    }
    #endregion

    #region Bedroom Lag Object Item
    // --- BEGIN JarGuard ---
    public void A00_JarGuard()
    {

    }

    public void A00_JarGuard_OnOpen()
    {

    }
    public void A00_JarGuard_OnOpen_Enable_1()
    {
        //Loading this tree includes JarGuard->OnOpen->Enable Choice 1
    }
    public void A00_JarGuard_OnOpen_Toad_1()
    {
        //Loading this tree includes JarGuard->Toad Choice 1
        MAUSL.PlayRows("Item", "Toad", "OnOpen", "JarGuard");
    }
    #endregion

    #region Bar
    public void SetHot1StateToBar()
    {
        MAUSL.SetIncident("A01_IronBar", "Hot1", false);
    }


    public void A00_IronBar()
    {

    }

    public void A00_IronBar_OnOpen()
    {

        // Mirrored by A00_Cloth_OnOpen for the IronBar direction.
        MAUSL.HotspotActionEnabled("Cloth", "IronBar_OnOpen", !MAUSL.CheckIncidentState("A01_Cloth", "Bloody"));
    }
    public void A00_IronBar_OnOpen_Enable_1()
    {
        //Loading this tree includes Iron Bar->OnOpen-Enable Choice 1
        if (MAUSL.CheckIncidentState("A01_IronBar", "Cold"))
        {
            //He has been freed already
            MAUSL.KeepPhrase(1);

        }
        else if (MAUSL.Item_GetUsedTimesWith("IronBar", "PigSleeping_Body", false) == 0)
        {
            //He has been touched
            MAUSL.KeepPhrase(2);            
        }
        else
        {
            //He is hot
            MAUSL.KeepPhrase(3);
        }
    }

    public void A00_IronBar_OnOpen_Enable_2()
    {
        //Loading this tree includes Iron Bar->OnOpen-Enable Choice 2
    }

    public void A00_IronBar_OnOpen_Enable_3()
    {
        //Loading this tree includes Iron Bar->OnOpen-Enable Choice 3
    }

    public void A00_IronBar_OnOpen_Toad_1()
    {
        //Loading this tree includes Iron Bar->Toad Choice        
        MAUSL.PlayRows("Item", "Toad", "OnOpen", "IronBar");
    }

    public void A00_IronBar_OnOpen_Key_1()
    {
        //Loading this tree includes IronBar->Key Choice
        MAUSL.PlayRows("Item", "Key", "OnOpen", "IronBar");
    }

    public void A00_IronBar_OnOpen_Cloth_1()
    {
        //Loading this tree includes Iron Bar->Cloth Choice 1
        if (MAUSL.CheckIncidentState("A01_Cloth", "Bloody"))
        {
            // With a bloody cloth, the first two phrases are hidden.
            MAUSL.SkipDialogPhrase(1,2);
        }
    }

    public void A00_IronBar_OnOpen_Cloth_2()
    {
        //Loading this tree includes IronBar->Cloth Choice 2
    }
    #endregion

    #region Cloth
    public void A00_Cloth()
    {

    }

    public void A00_Cloth_OnOpen()
    {
        MAUSL.HotspotActionEnabled("IronBar", "Cloth_OnOpen", !MAUSL.CheckIncidentState("A01_Cloth", "Bloody"));
        // Mirrors A00_Toad_OnOpen. Keep the two conditions identical.
        MAUSL.HotspotActionEnabled("Toad", "Cloth_OnOpen", !(MAUSL.CheckIncidentState("A01_Cloth", "Bloody") || MAUSL.HasIncident("A01_JarSwap")));
    }
    public void A00_Cloth_OnOpen_Enable_1()
    {
        //Loading this tree includes Cloth->OnOpen-Enable Choice 1        
    }

    public void A00_Cloth_OnOpen_Enable_2()
    {
        //Loading this tree includes Cloth->OnOpen-Enable Choice 2        
    }

    public void A00_Cloth_OnOpen_Enable_3()
    {
        //Loading this tree includes Cloth-OnOpen-Enable Choice 3
    }

    public void A00_Cloth_OnOpen_IronBar_1()
    {
        //Loading this tree includes Cloth-IronBar Choice
        MAUSL.PlayRows("Item", "IronBar", "OnOpen", "Cloth");
    }

    public void A00_Cloth_OnOpen_Toad_1()
    {
        //Loading this tree includes Cloth->Toad Choice 
        MAUSL.PlayRows("Item", "Toad", "OnOpen", "Cloth");
    }

    public void A00_Cloth_OnOpen_JarCell_1()
    {
        //Loading this tree includes Cloth-JarCell Choice
        MAUSL.PlayRows("Item", "JarCell", "Inside", "Cloth");
    }
    #endregion

    #region Boot
    public void A00_Boot()
    {

    }

    public void A00_Boot_OnOpen()
    {
        //Loading this tree includes Boot-OnOpen        
    }

    public void A00_Boot_OnOpen_Enable_1()
    {
        //Loading PisloBootInterrupt tree only includes the enable script and nothing else
        if (MAUSL.CheckIncidentState("A01_Cloth", "Bloody"))
        {
            MAUSL.KeepPhrase(1);
        }
        else
        {
            // Level 5, choice 1 of the A02_Guard conversation, which are the same Lv5/Ch1 rows
            // inserted below.
            if (MAUSL.Conv_Option_GetChosenTimes("A02_Guard", 5, 1) == 0)
            {
                //Never talked to him about it before
                MAUDialogManager.Instance.FlushQueue();
                MAUSL.PlayRows("A01", "Boot", "OnOpen", "Enable", 1);
            }
            else
            {
                //Talked about it before
                MAUSL.OpenViewport("BootOnOpenGuardConv");
                MAUSL.KeepPhrase(2);
                MAUSL.InsertRowsTextOnly("Conv", "A02_Guard", "Lv5", "Ch1", 3,4,5);
            }
        }
    }

    public void A00_Boot_OnOpen_Enable_2()
    {
        //Loading this tree includes Boot->OnOpen-Enable Choice 2        
        MAUSL.CloseAllViewports();
    }
    #endregion

    #region A02 Guard Info
    public void A00_InfoPigBlood()
    {

    }

    public void A00_InfoPigBlood_OnOpen() 
    {
    
    }

    public void A00_InfoPigBlood_OnOpen_Enable_1()
    {
        MAUSL.InsertRowsTextOnly("Conv", "A02_Guard", "Lv6", "Ch1", 3,4);
    }
   
    public void A00_InfoPigBlood_OnOpen_Enable_3()
    {
        //Loading this tree includes InfoPigBlood->OnOpen->Enable Choice 3        
    }
    
	public void A00_InfoGuardSkeptic()
	{
	
	}
	
	public void A00_InfoGuardSkeptic_OnOpen() 
	{
	
	}
	
	public void A00_InfoGuardSkeptic_OnOpen_Enable_1() 
	{
		MAUSL.InsertRows("Conv", "A02_Guard", "Lv2", "Ch1", 4,5);
	}
	
	public void A00_InfoGuardSkeptic_OnOpen_Enable_3() 
	{
		//Loading this tree includes InfoGuardSkeptic->Conv->Enable Choice 3
	}

	public void A00_InfoGuardPoisoned()
	{
	
	}
	
	public void A00_InfoGuardPoisoned_OnOpen() 
	{
	
	}
	
	public void A00_InfoGuardPoisoned_OnOpen_Enable_1()
	{
        // Stops and hides the dialog if the viewport starts closing before Enable_2 runs.
        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationBegin, OnGuardPoisonedVPClosed, true);
        MAUSL.PlaySoundOnce(MAUSoundType.FX, "VA_DemonJar", false, 8.0f);
        MAUSL.InsertRowsTextOnly("Video", "VA_DemonJar", "OnOpen", "Enable", 1);
    }

    		
	public void A00_InfoGuardPoisoned_OnOpen_Enable_2() 
	{
        // The listener is removed before CloseAllViewports. Otherwise this close would also run
        // the dialog teardown.
        MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationBegin, OnGuardPoisonedVPClosed);
        MAUSL.CloseAllViewports();
    }

    private bool OnGuardPoisonedVPClosed(GameEvent gameEvent, object[] param)
    {
        MAUSL.StopDialog();
        MAUSL.BallonDialogHide();
        MAUSL.GodDialogHide();
        MAUDialogManager.Instance.FlushQueue();
        return false;
    }
    #endregion

    #region Swap Clothes Info
    public void A00_InfoSwapClothes()
	{
	
	}
	
	public void A00_InfoSwapClothes_OnOpen() 
	{
	
	}
	
	public void A00_InfoSwapClothes_OnOpen_Enable_1() 
	{
		//Loading this tree includes InfoClothSwap->OnOpen->Enable Choice 1
	}
	
	public void A00_InfoSwapClothes_OnOpen_Enable_2() 
	{
		//Loading this tree includes InfoClothSwap->OnOpen->Enable Choice 3
	}
	#endregion

}
