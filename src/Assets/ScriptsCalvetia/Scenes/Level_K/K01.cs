using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logic script for Level K - K01 Scene
/// </summary>

public class K01: MonoBehaviour
{
    /// <summary>
    /// Where the player is placed when arriving from K04_BoatDeck; both position and rotation are
    /// copied.
    /// </summary>
    public Transform entryPointRoof;
    
    public Animation paulineMotoAnimation;
    public GameObject paulineMotoModelPauline;
    public GameObject paulineMotoModelHelmet;
    public GameObject StartPoint;
    

    //Testing variables
    bool _SKIP_INTRO = false;

    public GameObject westerTorentContent;
    public Transform targetPosition;
    public GameObject tabletGO;
    public Transform tabletTargetPosition;

    /// <summary>
    /// Every opening sets the hotspots for one layout, so each branch must enable or disable the
    /// full set (StoneI, ExitK03, ExitK04A1, ExitK04A2, ExitK04B, Door). Autosave runs here only
    /// outside the boat; the roof arrival saves at the end of GoToTheBoatRoof.
    /// </summary>
    public void K01_OnOpen()
    {
        //Play sounds on open
        MAUSL.PlaySound(MAUSoundType.Ambience, "Night",false, 0);
        
        // If inside the boat, hide start level triggers and vice versa
        if (MAUSL.CheckIncidentState("K00_ChapterStatus", "A"))
        {
            MAUSL.DisableHotspot("StoneI");

            MAUSL.DisableHotspot("ExitK03");

            MAUSL.DisableHotspot("ExitK04B");

            //Exit to K04A2
            if (MAUWorld.Instance.PreviousLoadedScene == "K04_BoatDeck")
            {

                // Coming back from K04_BoatDeck puts the player on the roof, so only the roof exit
                // and Door are offered.
                MAUSL.DisableHotspot("ExitK04A1");

                MAUSL.EnableHotspot("ExitK04A2");

                MAUSL.EnableHotspot("Door");

                // Pauline go to end state
                PaulineMotoToEndState();

                // Load scene on the boat roof K04A2
                StartCoroutine(GoToTheBoatRoof());

            }
            //Exit to K04A1
            else
            {
                
                MAUSL.EnableHotspot("ExitK04A1");

                MAUSL.DisableHotspot("ExitK04A2");

                MAUSL.DisableHotspot("Door");

                //Intro only when enter first time
                if (MAUSL.GetActivatedTimes("OnOpen") <= 1 && !_SKIP_INTRO)
                {

                    // The intro keeps input locked until it ends; the other paths unlock it at
                    // once.
                    StartCoroutine(IntroCoroutine());

                }
                else
                {
                    
                    MAUWorld.Instance.Veil.FadeIn(0.3f);

                    MAUSL.UnlockInputAndShowCursor();

                    PaulineMotoToEndState();

                }

            }

        }
        else
        {
            MAUSL.DisableHotspot("Door");
            
            MAUSL.EnableHotspot("StoneI");

            MAUSL.EnableHotspot("ExitK03");

            MAUSL.DisableHotspot("ExitK04A1");

            MAUSL.DisableHotspot("ExitK04A2");

            MAUSL.EnableHotspot("ExitK04B");
            
            // Pauline go to end state
            PaulineMotoToEndState();

            MAUWorld.Instance.Veil.FadeIn(0.3f);
            MAUSL.UnlockInputAndShowCursor();
            // Autosave
            MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
        }

        //Skip some dialogs
        if (MAUSL.GetActivatedTimes("OnOpen") > 1 || (_SKIP_INTRO && Application.platform == RuntimePlatform.WindowsEditor))
        {

            // After the first opening, rows 2, 4, 6 and 90 are skipped; on the first opening the
            // music starts instead. _SKIP_INTRO forces the skip only in the Windows editor.
            MAUSL.SkipDialogPhrase(2, 4, 6, 90);

        }
        //Start the music
        else{
            
                MAUSL.PlaySound(MAUSoundType.Music, "Amsterdam", false, 0);
        }
        
        
    }
    
    /// <summary>
    /// Shows the moto cutscene as already finished: both moto models are hidden, and the clip is
    /// set to its end (normalizedTime 1) before Play.
    /// </summary>
    void PaulineMotoToEndState()
    {
        
        MAUSL.DisableGameObject(paulineMotoModelPauline, false);
        MAUSL.DisableGameObject(paulineMotoModelHelmet, false);
        paulineMotoAnimation["Pauline_Moto_K01"].normalizedTime = 1.0f;
        paulineMotoAnimation.Play();
        
    }

    public void K01_OnOpen_OnOpen()
    {

    }
    public void K01_OnOpen_OnOpen_Enable_2()
    {
        MAUSL.SetDialogPosition(50,50);
    }

    //----------------------------------------
    public void K01_OnOpen_OnOpen_Enable_4()
    {
        MAUSL.SetDialogPosition(50,50);
    }

    //-----------------------------------------
    public void K01_OnOpen_OnOpen_Enable_6()
    {
        MAUSL.SetDialogPosition(50,50);
    }

    //-----------------------------------------
    public void K01_OnOpen_OnOpen_Enable_90()
    {
        
        
    }
    
    //------------------
    //Cutscene with motorbike 

    IEnumerator IntroCoroutine()
    {

        // Lock input and hide cursor
        MAUSL.LockInputAndHideCursor();
        
        // Pauline_Amsterdan_Cerrada is hidden for the cutscene and swapped back in for the moto
        // models after the video.
        MAUSL.DisableGameObject("Pauline_Amsterdan_Cerrada", false);


        // From here the sound starts at 0.5 s, the moto clip at 1.5 s, and dialog rows advance at
        // 2.5 s, 4.5 s and 6.5 s, then the video plays. The 3 s veil fade overlaps the first of
        // these.
        MAUWorld.Instance.Veil.FadeIn(3f);
        yield return new WaitForSeconds(0.5f);

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "K_ANIMACION_MOTO_PUENTE", true, 0, 0.5f,false);

        yield return new WaitForSeconds(1f);

        paulineMotoAnimation.Play();

        // Wait for 1 second
        yield return new WaitForSeconds(1f);

        MAUSL.GoToNextDialogRow();

        yield return new WaitForSeconds(2f);

        MAUSL.GoToNextDialogRow();

        yield return new WaitForSeconds(2f);

        MAUSL.GoToNextDialogRow();

        
        // Show intro video
        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VK_Intro", true, string.Empty, string.Empty, string.Empty));
       
        MAUSL.DisableGameObject(paulineMotoModelPauline, false);
        MAUSL.DisableGameObject(paulineMotoModelHelmet, false);
        MAUSL.EnableGameObject("Pauline_Amsterdan_Cerrada");
        

        // After video intro has finished, dialog continues
        MAUSL.PlayRows("K01", "AfterVK_Intro", "OnOpen", "Enable", 4);

        // Force play dialog
        MAUSL.PlayDialog();

        // Walk Pauline to the conversation start point
        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("PLAYER", StartPoint.transform));

        // Rotate Pauline towards the start point
        yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, StartPoint.transform));

        // Set only after the walk and turn finish, while input is still locked.
        MAUSL.SetProgressIncident("KP_AfterIntro");

        // Unlock input and show cursor
        MAUSL.UnlockInputAndShowCursor();

    }

    /// <summary>
    /// Arrival on the boat roof. The NavMeshAgent is off while the transform is set directly, since
    /// an enabled agent drives the transform itself; it is re-enabled about 1.5 s later.
    /// </summary>
    IEnumerator GoToTheBoatRoof()
    {
        MAUSL.LockInputAndHideCursor();

        yield return null;

        MAUPlayer player = MAUWorld.Instance.CurrentPlayer;
        // lock player movement
        player.LockMovement(true);

        // disable NavMesh Agent's MAUPlayer component
        player.GetComponent<NavMeshAgent>().enabled = false;

        // position pauline on the roof entry point
        player.transform.position = entryPointRoof.transform.position;
        // rotate player to the roof entry point rotation
        player.transform.rotation = entryPointRoof.transform.rotation;
        // rescale pauline
        player.GetComponent<MAURescaler>().Start();

        // trigger scripted animation event (pauline moves with boat)
        player.GetComponent<Animator>().SetBool("OnRoof", true);

        yield return new WaitForSeconds(0.2f);

        // fade in and hold in fade scene
        MAUWorld.Instance.Veil.FadeIn(0.3f);

        // The veil fade takes 0.3 s; the remaining second holds the arrival before control
        // returns.
        yield return new WaitForSeconds(1.3f);

        // enable navmesh agent, player's movement component
        player.GetComponent<NavMeshAgent>().enabled = true;

        // rescale player
        player.GetComponent<MAURescaler>().Start();

        player.MovementSpeed = 0.75f;

        // unlock player movement
        player.LockMovement(false);

        MAUSL.UnlockInputAndShowCursor();

        // unlock player rotation control
        MAUWorld.Instance.CurrentPlayer.GetComponent<MAURotation>().enabled = true;

        //Save
        MAUSavedGamesManager.Instance.AutoSaveSceneChanged();

    }

    //Signal
    
    public void K01_Signal()
    {

    }

    public void K01_Signal_OnOpen()
    {

    }

    /// <summary>
    /// Inside the boat (chapter status A) phrase 2 is kept, otherwise phrase 4.
    /// </summary>
    public void K01_Signal_OnOpen_Enable_2()
    {
        if (MAUSL.CheckIncidentState("K00_ChapterStatus", "A"))
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.KeepPhrase(4);
        }
    }

    public void K01_Signal_OnOpen_Enable_4()
    {

    }

    public void K01_Signal_OnOpen_Lifesaver_2()
    {

    }

    public void K01_Signal_OnOpen_Tablet_2()
    {

    }

    //Westertoren HS
    
    public void K01_Westertoren()
    {

    }

    public void K01_Westertoren_OnOpen()
    {

    }

    public void K01_Westertoren_OnOpen_Enable_2()
    {
        //Play a random dialog
        int dialog;
        // The first three activations play the variants in order (1, 2, 3); later ones pick one at
        // random. Random.Range with ints excludes the upper bound, so the result is 1 to 3. A
        // count of 0 falls through to phrases 8 and 10.
        if (MAUSL.GetActivatedTimes("Westertoren_OnOpen") <= 3)
        {
            dialog = MAUSL.GetActivatedTimes("Westertoren_OnOpen");
        }else{
            dialog = Random.Range(1, 4);
        }
        
        if (dialog == 1)
        {
            MAUSL.KeepPhrase(2);
        }
        else if (dialog == 2)
        {
            MAUSL.KeepPhrase(4, 6);
        }
        else
        {
            MAUSL.KeepPhrase(8, 10);
        }
    }

    public void K01_Westertoren_OnOpen_Enable_4()
    {

    }

    public void K01_Westertoren_OnOpen_Enable_6()
    {

    }

    public void K01_Westertoren_OnOpen_Enable_8()
    {

    }

    public void K01_Westertoren_OnOpen_Enable_10()
    {

    }

    public void K01_Westertoren_OnOpen_Tablet_2()
    {
        // Once the tablet is TakenFull, only phrase 2 is skipped. Otherwise the photo sequence
        // runs after the current row, and the inventory is kept from showing when the dialog ends
        // because TakePhoto shows it itself.
        if (MAUSL.CheckIncidentState("K00_Tablet", "TakenFull"))
        {
            MAUSL.SkipDialogPhrase(2);
        }
        else
        {
            MAUSL.CursorHide();

            MAUSL.SkipDialogPhrase(4);

            MAUSL.ExecuteOnCurrentRowEnds(VKTabletWestertorenVideo);

            MAUInventoryManager.Instance.CurrentInventory.ShowInventoryOnDialogEnds = false;
        }

    }

    void VKTabletWestertorenVideo()
    {
        StartCoroutine(TakePhoto());
    }

    //Paint hotspot
    public void K01_Westertoren_OnOpen_Painting_2()
    {

    }

    //--- Door ---//
    public void K01_Door()
    {

    }

    public void K01_Door_OnOpen()
    {

    }

    /// <summary>
    /// HasIncident is tested first, so the activation count is read only for an incident that
    /// exists. With no porthole dialog yet, phrase 2 is kept; after it, phrase 4 while Julius is
    /// NotTrapped, otherwise phrase 6.
    /// </summary>
    public void K01_Door_OnOpen_Enable_2()
    {
        //If the dupont dialog has never played (not trap)
        if (!MAUSL.HasIncident("K04_Porthole_OnOpenHS") ||
            MAUSL.GetActivatedTimes("K04_Porthole_OnOpenHS") == 0)
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            //If julius has not been trapped
            if (MAUSL.CheckIncidentState("K00_JuliusTrapped", "NotTrapped"))
            {
                MAUSL.KeepPhrase(4);
            }
            else
            {
                MAUSL.KeepPhrase(6);
            }
        }
    }

    public void K01_Door_OnOpen_Enable_4()
    {
        // Granted at most once, and only after the current row ends.
        if (MAUSL.CheckIncidentState("K00_InfoSurprise", "NotAvailable"))
        {
            MAUSL.ExecuteOnCurrentRowEnds(GetInfoSurprise);
        }
    }

    /// <summary>
    /// Input stays locked until the inventory is next closed. The listener is registered before the
    /// incident is set.
    /// </summary>
    void GetInfoSurprise()
    {
        // Lock input and hide cursor
        MAUSL.LockInputAndHideCursor();

        // Add a custom listener to let player interact again when inventory is closed
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent), true);

        // Set incident so it will be added on the next inventory show
        MAUSL.SetIncident("K00_InfoSurprise", "Available", false);
    }

    public void K01_Door_OnOpen_Enable_6()
    {

    }

    public void K01_Door_OnOpen_Enable_90()
    {

    }

    public void K01_StoneI()
    {

    }

    public void K01_StoneI_OnOpen()
    {

    }
    //KP Mascarón de proa. Primera vez que se acerca.
    public void K01_StoneI_OnOpen_Enable_2()
    {
        
    }

    public void K01_StoneI_OnOpen_Tablet_2()
    {

    }

    //Pauline portrait dialogs
    public void K01_PaulineSprite()
    {

    }

    //--------------------------

    public void K01_PaulineSprite_OnOpen()
    {

    }

    public void K01_PaulineSprite_Jaw()
    {

    }

    //Pantalla Pauline hs lleva a la escota N04
    public void K01_PaulineSprite_Jaw_Enable_2()
    {
        MAUSL.PlayRows("N04", "PaulineSprite", "Jaw", "Enable");
    }

    //--------------------------

    public void K01_PaulineSprite_Jacket()
    {

    }

    public void K01_PaulineSprite_Jacket_Enable_2()
    {
        MAUSL.PlayRows("N04", "PaulineSprite", "Jacket", "Enable");
    }

    //--------------------------

    public void K01_PaulineSprite_Jeans()
    {

    }

    public void K01_PaulineSprite_Jeans_Enable_2()
    {
        MAUSL.PlayRows("N04", "PaulineSprite", "Jeans", "Enable");
    }

    //--------------------------

    public void K01_ExitK04A1()
    {
        StartCoroutine(ExitK04A1Coroutine());
    }

    /// <summary>
    /// The 8.1 s wait is fixed and not tied to the GoingToK04 animation or its sound, so change
    /// them together. GoingToK04 is cleared only after the screen has faded, just before the scene
    /// switch.
    /// </summary>
    IEnumerator ExitK04A1Coroutine()
    {
        // Lock input and hide cursor
        MAUSL.LockInputAndHideCursor();

        // trigger scripted animation event (pauline walk down)

        MAUPlayer player = MAUWorld.Instance.CurrentPlayer;
        // Rotation control stays off on leaving; GoToTheBoatRoof turns it back on.
        player.GetComponent<MAURotation>().enabled = false;
        // lock player movement
        player.LockMovement(true);

        // disable NavMesh Agent's MAUPlayer component
        player.GetComponent<NavMeshAgent>().enabled = false;

        player.GetComponent<Animator>().SetBool("GoingToK04", true);

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "K_ANIMACION_PAULINE_BAJA_PUENTE", false, 0);

        yield return new WaitForSeconds(8.1f);

        // fade out
        MAUWorld.Instance.Veil.FadeOut(0.3f, 0);

        // wait for the fade
        yield return new WaitForSeconds(0.3f);

        // enable NavMesh Agent
        player.GetComponent<NavMeshAgent>().enabled = true;

        // unlock player movement
        player.LockMovement(false);

        // reset trigger for pauline state to previous to walking triggered
        player.GetComponent<Animator>().SetBool("GoingToK04", false);

        // stop y reset jacket animations
        MAUSL.SetAnimState("Pauline_Amsterdan_Cerrada", "Idle", 0, 0);

        // open target scene
        MAUSL.OpenScene("K04_BoatDeck|0", false);
    }
    //--------------------------
    public void K01_ExitK04A2()
    {
        StartCoroutine(ExitK04A2Coroutine());
    }

    /// <summary>
    /// Same teardown as ExitK04A1Coroutine, but triggered by clearing OnRoof and with a 1.8 s wait.
    /// </summary>
    IEnumerator ExitK04A2Coroutine()
    {
        // Lock input and hide cursor
        MAUSL.LockInputAndHideCursor();

        MAUPlayer player = MAUWorld.Instance.CurrentPlayer;
        // lock player movement
        player.LockMovement(true);

        // disable NavMesh Agent's MAUPlayer component
        player.GetComponent<NavMeshAgent>().enabled = false;

        // trigger scripted animation event (pauline leaves with boat)
        player.GetComponent<Animator>().SetBool("OnRoof", false);

        // wait for 1.8 seconds
        yield return new WaitForSeconds(1.8f);

        // fade out
        MAUWorld.Instance.Veil.FadeOut(0.3f, 0);

        // wait for the fade
        yield return new WaitForSeconds(0.3f);

        // enable NavMesh Agent
        player.GetComponent<NavMeshAgent>().enabled = true;

        // unlock player movement
        player.LockMovement(false);

        // stop y reset jacket animations
        MAUSL.SetAnimState("Pauline_Amsterdan_Cerrada", "Idle", 0, 0);

        // open target scene
        MAUSL.OpenScene("K04_BoatDeck|0", false);
    }
    //--------------------------
    public void K01_ExitK04B()
    {

    }

    //--------------------------

    public void K01_ExitK03()
    {

    }
    /// <summary>
    /// Precondition: the current viewport must be a MAUViewport3D, or the cast throws. Its
    /// MoveContent delegate is detached for the whole sequence and restored only at the end, so the
    /// viewport's own content movement is off while these tweens run.
    /// </summary>
    IEnumerator TakePhoto()
    {
        // Lock input and hide cursor
        MAUSL.LockInputAndHideCursor();

        MAUViewport3D vp = (MAUViewport3D)MAUViewportManager.Instance.CurrentViewport;
        MAUViewport3D.MoveContentDelegate temp = vp.MoveContent;  
        vp.MoveContent = null;

        // TWEEN -------------------------------------

        Vector3 backup = westerTorentContent.transform.localPosition;

        // The content moves for 1.5 s. The tablet appears at 1 s and slides in over 0.7 s, the
        // picture shows at 1.9 s, the tablet returns at 2.9 s, and the content returns at 3.4 s.
        // Clean-up at 3.6 s runs while the content return still has 0.6 s left.
        TweenPosition.Begin(westerTorentContent, 1.5f, targetPosition.localPosition);

        yield return new WaitForSeconds(1);
        
        tabletGO.SetActive(true);
        Vector3 tabletBackup = tabletGO.transform.localPosition;
        TweenPosition.Begin(tabletGO, 0.7f, tabletTargetPosition.localPosition);

        yield return new WaitForSeconds(0.9f);
        
        GameObject m_TabletScreenPic = tabletGO.transform.FindChild("ScreenPic").gameObject;

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "K_SACAR_FOTO_TABLET", false, 0);

        TweenAlpha.Begin(m_TabletScreenPic, 0.1f, 1);

        yield return new WaitForSeconds(1f);

        TweenPosition.Begin(tabletGO, 0.7f, tabletBackup);

        yield return new WaitForSeconds(0.5f);

        TweenPosition.Begin(westerTorentContent, 0.8f, backup);

        yield return new WaitForSeconds(0.2f);

        //End of tween --------------------------------

        Material mMat = m_TabletScreenPic.GetComponent<Renderer>().material;
        // The picture's alpha is reset on the material directly, so the next run starts from
        // transparent.
        Color c = mMat.color;
        c.a = 0;
        mMat.color = c;

        tabletGO.SetActive(false);
        
        MAUSL.SetIncident("K00_Tablet", "TakenFull", false);

        // Add tablet to inventory animated
        MAUInventoryManager.Instance.Show(true);
        
        MAUSL.UnlockInputAndShowCursor();

        vp.MoveContent = temp;

        MAUSL.SetProgressIncident("KP_MultipleWestertorenTablet");
    }

}
