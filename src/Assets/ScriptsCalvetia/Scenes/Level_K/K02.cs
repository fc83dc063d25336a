/*
 * Runs the K02 scene, where Pauline rides an elevator down, talks with Mayhem and later rides back
 * up. K02_OnOpen_OnOpen locks input and starts PaulineEnters, which fades in, tints Pauline dark
 * for the descent and lights her up again. She then walks to the conversation point and, on the
 * first visit, watches the intro video. After that it subscribes OnViewportOpened and
 * OnViewportClosed, then opens either the Mayhem conversation or hotspot, or goes straight to
 * K02Outro when K00 reports the end of the level. OnViewportClosed decides whether to reopen
 * Mayhem, start the exit ride up through CheckExitK02 and PaulineExit, or play the outro. The two
 * viewport listeners are removed in OnDestroy, in K02Outro and before the exit ride.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logic script for Level K - K02 Scene
/// </summary>
public class K02: MonoBehaviour 
{
    /// <summary>
    /// Serves both as the walk target and as the point Pauline rotates towards once she arrives.
    /// </summary>
    public Transform dummyConversationPoint;
   
    /// <summary>
    /// The descent teleports Pauline to dummyElevatorUp and tweens her to dummyElevatorDown; the
    /// exit walks her to dummyElevatorDown and tweens her back up.
    /// </summary>
    public Transform dummyElevatorDown;
    public Transform dummyElevatorUp;

    /// <summary>
    /// Assigned to the player's TweenPosition just before each elevator tween starts.
    /// </summary>
    public AnimationCurve elevatorDownCurve;
    public AnimationCurve elevatorUpCurve;
    public Animator mayhemAnimator;

    public GameObject paulineGraphics;

    /// <summary>
    /// Grey level used for the dimmed tint, so every RGB channel becomes 0.35 while Pauline rides
    /// the elevator or leaves.
    /// </summary>
    float darkness = 0.35f;

    //Testing
     bool _SKIP_INTRO = false;
    
    
    /// <summary>
    /// Unsubscribes both viewport listeners so the messaging system no longer calls back into this
    /// object once the scene is destroyed.
    /// </summary>
    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClosed);
        MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpened);
    }

    public void K02_OnOpen()
    {   
        MAUSL.PlaySound(MAUSoundType.Ambience, "Bodega", false, 0);
    }
    //-----------------------
    

    public void K02_OnOpen_OnOpen()
    {
        // Within this class, input is unlocked again only in OnViewportOpened.
        MAUSL.LockInputAndHideCursor();
        StartCoroutine(PaulineEnters());
    }
    //--------------------------

    public void K02_OnOpen_OnOpen_Enable_90()
    {
        
    }
//==============================================================
    IEnumerator PaulineEnters()
    {
        //If it is the first time K02 has opened
        if (MAUSL.GetActivatedTimes("OnOpen") == 1)
        {
            
            MAUWorld.Instance.Veil.FadeIn(1);

        }else
        {
            
            MAUWorld.Instance.Veil.FadeIn(0.3f);

        }

        // Pauline getting down
        yield return StartCoroutine(PaulineElevatorDown(4f));

        // Light up Pauline
        TweenColor.Begin(paulineGraphics, 1f, new Color(178/255f, 240/255f, 181/255f, 1.0f));
        
        // Walk Pauline to the conversation start point
        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, dummyConversationPoint));

        // Rotate Pauline towards Mayhem
        yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, dummyConversationPoint));

        // Short pause after she turns and before the video or the conversation starts.
        yield return new WaitForSeconds(0.5f);

        // If it's the first time
        if (MAUSL.GetActivatedTimes("OnOpen") == 1 && !_SKIP_INTRO)
        {
            
            yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VK_MayhemIntro", true, string.Empty, string.Empty, string.Empty));

        }
        
        // Enable exit conversation with a click
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;

        //Add listener to close and open viewport animation
        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClosed, false);
        // Both handlers return false.
        MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpened, false);

        // If it is not the end of the level
        if (!GetComponent<K00>().IsEndOfLevel())
        {
            // If it's the first time
            if (MAUSL.GetActivatedTimes("OnOpen") == 1 && !_SKIP_INTRO)
            {
                // The first visit loads the full conversation; later visits reopen only the Mayhem
                // hotspot.
                MAUSL.Conv_Load("Conv_K02_Mayhem");
            }else{

                MAUSL.OpenHotspot("Mayhem", true);
            }

        }else{


            // At the end of the level the outro runs, and it removes the listeners that were just
            // added.
            StartCoroutine(K02Outro());

        }
    }
    //---------------------------------------------------


    IEnumerator K02Outro()
    {
        // These listeners must go first, because OnViewportClosed itself starts K02Outro at the
        // end of the level, and viewport closes during the outro would otherwise start it again.
        MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClosed);
        MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpened);
        
        // Disable exit conversation with a click
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;

        MAUSL.Conv_Load("Conv_K02_Mayhem");

        // Plays the Outro1 rows: Enable_7 and Enable_11 hand over items, and Enable_90 exits the
        // conversation, which lets the wait loop below finish.
        MAUSL.PlayRows("K02", "Outro1", "OnOpen", "Enable");

        yield return new WaitForSeconds(2f);

        // Polls once per frame until the conversation is no longer showing.
        while (MAUDialogManager.Instance.IsShowingConversation)
        {

            yield return null;

        }
        
        MAUWorld.Instance.Veil.FadeOut(2f, 0);


        // Waits 0.1 seconds longer than the 2 second fade before loading the next scene.
        yield return new WaitForSeconds(2.1f);

        MAUSL.OpenScene("K03_Inside|2", false);

    }



    //Play the preview dialog option

    bool OnViewportOpened(GameEvent gameEvent, object[] param)
    {
        
        // This is where input is unlocked after the lock placed on opening or on each viewport
        // close.
        MAUSL.UnlockInputAndShowCursor();

        return false;
    }

    bool OnViewportClosed(GameEvent gameEvent, object[] param)
    {
        // Input is locked on every close; the branches below either reopen a hotspot, start the
        // exit or play the outro.
        MAUSL.LockInputAndHideCursor();

        //If its not the last level
        if (!GetComponent<K00>().IsEndOfLevel())
        {
            // Because of the as cast, a first parameter that is not a MAUViewport3D gives null,
            // which falls through to the item branch.
            MAUViewport3D viewport = (param[0] as MAUViewport3D);

            // When viewport is mayhem conversation
            if (viewport != null && viewport.name == "Character_MayhemViewport")
            {

                // Check if pauline must exit K02
                StartCoroutine(CheckExitK02(0.2f));

            }
            //When closing an item
            else if (!MAUDialogManager.Instance.IsShowingConversation)
            {

                // An item view was closed with no conversation running, so the Mayhem hotspot
                // opens again.
                MAUSL.OpenHotspot("Mayhem", true);
                
            }
            
        }else{

            StartCoroutine(K02Outro());

        }
        return false;
    }

    // Pauline will exit K02 if current viewport is null
    IEnumerator CheckExitK02(float delay)
    {
        // Pauline leaves only if, after the delay, no viewport has reopened and no conversation is
        // loading; otherwise nothing happens.
        yield return new WaitForSeconds(delay);

        if (MAUViewportManager.Instance.CurrentViewport == null && !MAUWorld.Instance.IsLoadingConversation)
        {
            //Mayhem return to right scene
            mayhemAnimator.SetTrigger("ReturnToWork");
            
            // Stop all listeners
            MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClosed);
            // The listeners are dropped so that viewport events cannot interrupt the ride up.
            MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpened);

            StartCoroutine(PaulineExit());

            // Pauline is already walking to the elevator while this waits 2 seconds before dimming
            // her again.
            yield return new WaitForSeconds(2);

            // Restore normal state
            TweenColor.Begin(paulineGraphics, 1f, new Color(darkness, darkness, darkness, 1.0f));
        }
    }

    IEnumerator PaulineExit()
    {
        MAUSL.LockInputAndHideCursor();

        yield return new WaitForSeconds(0.2f);

        // Walk Pauline to the elevator
        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, dummyElevatorDown));

        // Rotate Pauline towards the elevator top
        yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, dummyElevatorUp));

        yield return new WaitForSeconds(0.5f);

        // The tween lasts 2 seconds, but this coroutine returns after 1 second, so the fade starts
        // mid-ride and the scene opens about 1.3 seconds after the ride begins.
        yield return StartCoroutine(PaulineElevatorUp(2, 1));

        MAUWorld.Instance.Veil.FadeOut(0.3f, 0);

        yield return new WaitForSeconds(0.3f);

        MAUSL.OpenScene("K03_Inside|1", false);
        // The ambience is faded to 0 over 1 second after the scene change has been requested.
        MAUSL.FadeSound(MAUSoundType.Ambience, "Bodega", 0, 1);

    }

    /// <summary>
    /// Starts the upward tween and returns after waitTime without waiting for it; movement stays
    /// locked and the agent stays disabled.
    /// </summary>
    IEnumerator PaulineElevatorUp(float elevatorTime, float waitTime)
    {

        MAUPlayer player = MAUWorld.Instance.CurrentPlayer;
        player.LockMovement(true);

        player.GetComponent<NavMeshAgent>().enabled = false;

        // TweenPosition.Begin reuses the component already on the object, so the curve set here
        // applies to the tween started next.
        TweenPosition tween = player.GetComponent<TweenPosition>();
        tween.animationCurve = elevatorUpCurve;
        tween = TweenPosition.Begin(player.gameObject, elevatorTime, dummyElevatorUp.position);
        MAUSL.PlaySoundOnce(MAUSoundType.FX, "K_PLATAFORMA_MOVIMIENTO_INICIO", false,0);
        MAUSL.PlaySoundOnce(MAUSoundType.FX, "K_PLATAFORMA_MOVIMIENTO", false, 0);
        MAUGamePad.Instance.Vibrate(MAUGamePad.VibrationMotor.Small, 0.5f, 5f);

        yield return new WaitForSeconds(waitTime);
    }

    IEnumerator PaulineElevatorDown(float elevatorTime)
    {
        MAUGamePad.Instance.Vibrate(MAUGamePad.VibrationMotor.Small, 0.5f, 5f);

        // A duration of 0 applies the dark tint at once.
        TweenColor.Begin(paulineGraphics, 0f, new Color(darkness, darkness, darkness, 1.0f));

        MAUPlayer player = MAUWorld.Instance.CurrentPlayer;
        player.LockMovement(true);

        // Disable navmesh agent to teleport player
        player.GetComponent<NavMeshAgent>().enabled = false;
        // The NavMeshAgent is disabled first so it does not override this direct teleport.
        player.transform.position = dummyElevatorUp.transform.position;
        player.transform.rotation = dummyElevatorUp.transform.rotation;

        TweenPosition tween = player.GetComponent<TweenPosition>();
        tween.animationCurve = elevatorDownCurve;
        tween = TweenPosition.Begin(player.gameObject, elevatorTime, dummyElevatorDown.position);
        
        MAUSL.PlaySound(MAUSoundType.FX, "K_PLATAFORMA_MOVIMIENTO", false, 0);


        // The tweener disables itself when it finishes, so this waits out the full elevatorTime.
        while (tween.enabled)
        {
            yield return null;
        }

        // The movement loop fades out over 0.1 seconds and is replaced by the end sound and a
        // stronger vibration.
        MAUSL.FadeSound(MAUSoundType.FX, "K_PLATAFORMA_MOVIMIENTO", 0, 0.1f);

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "K_PLATAFORMA_MOVIMIENTO_FINAL", false, 0);

        MAUGamePad.Instance.Vibrate(MAUGamePad.VibrationMotor.Larger, 0.5f, 0.2f);

        // Movement is restored here, but input stays locked until a viewport opens.
        player.GetComponent<NavMeshAgent>().enabled = true;
        player.LockMovement(false);

        yield return new WaitForSeconds(0.2f);
    }
    //------------------------
    public void K02_Mayhem()
    {
    }

    public void K02_Mayhem_OnOpen()
    {

    }


   

    /// <summary>
    /// The caller has already set a flag on K02_Mayhem; this hides the inventory, waits 1.5
    /// seconds, closes all viewports and reloads the Mayhem conversation.
    /// </summary>
    IEnumerator EnterToConversationToGiveItem()
    {
        MAUInventoryManager.Instance.CurrentInventory.Show(false);

        yield return new WaitForSeconds(1.5f);

        MAUSL.CloseAllViewports();

        MAUSL.Conv_Load("Conv_K02_Mayhem");
    }
    //-------------------------
    public void K02_Mayhem_OnOpen_Painting_90()
    {
        // Lock input and hide cursor
        MAUSL.LockInputAndHideCursor();

        // Stop current dialog
        MAUDialogManager.Instance.FlushQueue();

        // Set bool for conversation to give painting
        GetComponent<K02_Mayhem>().enterToGivePainting = true;

        // Enter to conversation
        StartCoroutine(EnterToConversationToGiveItem());
    }

    /// <summary>
    /// Same flow as the painting handler, but it sets the teeth info flag.
    /// </summary>
    public void K02_Mayhem_OnOpen_InfoTeeth3Teeth_90()
    {
        // Lock input and hide cursor
        MAUSL.LockInputAndHideCursor();

        // Stop current dialog
        MAUDialogManager.Instance.FlushQueue();

        // Set bool for conversation to give teeth info
        GetComponent<K02_Mayhem>().enterToGiveInfoTeeth3Teeth = true;

        // Enter to conversation
        StartCoroutine(EnterToConversationToGiveItem());
    }

    //-------------------------
     public void K02_Mayhem_OnOpen_Tablet_90()
    {
        // Lock input and hide cursor
        MAUSL.LockInputAndHideCursor();

        // Stop current dialog
        MAUDialogManager.Instance.FlushQueue();

        // Set bool for conversation to give tablet
        GetComponent<K02_Mayhem>().enterToGiveTablet = true;

        // Enter to conversation
        StartCoroutine(EnterToConversationToGiveItem());
    }

    public void K02_Mayhem_OnOpen_GafferTape_2()
    {
        
    }

    public void K02_Mayhem_OnOpen_JuliusGunMarkusGun_2()
    {


    }
    //---------------------------------
    public void K02_Mayhem_Eyes()
    {

    }
    //Alternar entre dialogo 0 y 1 de cada 2 veces que lo activa. 
    public void K02_Mayhem_Eyes_Enable_2()
    {
        // Nothing is kept on the first activation; after that, even counts keep phrase 2 and odd
        // counts keep phrase 4, e.g. 2 gives 2, 3 gives 4 and 4 gives 2.
        if (MAUSL.GetActivatedTimes("Mayhem_Eyes") > 1)
        {
            if (MAUSL.GetActivatedTimes("Mayhem_Eyes") % 2 == 0)
            {
                MAUSL.KeepPhrase(2);
            }else{

                MAUSL.KeepPhrase(4);
            }
        }

    }

    public void K02_Mayhem_Eyes_Enable_4()
    {


    }
    //---------------------------------
    public void K02_Mayhem_Collar()
    {

    }

    public void K02_Mayhem_Collar_Enable_2()
    {
        // Phrase 2 is kept while the conversation option given by 1 and 8 has never been chosen;
        // otherwise phrase 4 is kept.
        if (MAUSL.Conv_Option_GetChosenTimes("K02_Mayhem", 1, 8) == 0)
        {

            MAUSL.KeepPhrase(2);
        }else{

            MAUSL.KeepPhrase(4);
        }
    }

    public void K02_Mayhem_Collar_Enable_4()
    {


    }
    //---------------------------------
    public void K02_Mayhem_Tatoo()
    {


    }

    public void K02_Mayhem_Tatoo_Enable_2()
    {


    }
    //---------------------------------
    public void K02_Mayhem_FeministSymbol()
    {

    }

    public void K02_Mayhem_FeministSymbol_Enable_2()
    {


    }

    //---------------OUTRO SCENE DIALOG-------------

    //---Pauline introduce Van Gogh

    public void K02_Outro1()
    {

    }
 
    public void K02_Outro1_OnOpen()
    {

    }
   
    public void K02_Outro1_OnOpen_Enable_2()
    {


    }
    
    public void K02_Outro1_OnOpen_Enable_4()
    {


    }
    
    public void K02_Outro1_OnOpen_Enable_6()
    {


    }
    
    public void K02_Outro1_OnOpen_Enable_7()
    {
        // Plays the give and take videos for the first outro item, passing 2.5 as the final
        // argument.
        StartCoroutine(MAUSL.Conv_GiveItemToCharacter(null, null, "VK_MayhemGivesVanGogh", "VK_PaulineTakesVanGogh", true, false, 2.5f));
        
    }
    
    public void K02_Outro1_OnOpen_Enable_8()
    {


    }
   
    public void K02_Outro1_OnOpen_Enable_10()
    {


    }
    
    public void K02_Outro1_OnOpen_Enable_11()
    {
        // Same give sequence with the coin videos.
        StartCoroutine(MAUSL.Conv_GiveItemToCharacter(null, null, "VK_MayhemGivesCoin", "VK_PaulineTakesCoin", true, false, 2.5f));
    }
    public void K02_Outro1_OnOpen_Enable_12()
    {


    }
    
    public void K02_Outro1_OnOpen_Enable_14()
    {


    }
    
    public void K02_Outro1_OnOpen_Enable_90()
    {
        // Clears any queued dialog and exits the conversation, which ends the wait loop in
        // K02Outro so the fade out can begin.
        MAUDialogManager.Instance.FlushQueue();
        // Lock input and hide cursor
        MAUSL.LockInputAndHideCursor();

        MAUSL.Conv_Exit();

    }
    

}
