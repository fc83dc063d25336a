/*
 * Runs one hotel-room scene. Its public methods respond to hotspot and dialog-row activations by
 * keeping or skipping phrases, based on activation counts and incident states. Coroutines stage
 * the longer sequences while input is locked. A phone call seats the player on the bed with the
 * phone in the hand and loads a conversation. When conversation viewports close, a listener added
 * on open reads the incidents those conversations set, then stands the player up, runs the in-room
 * dinner sequence, or plays the closing rows. The second class ends its conversation by setting
 * the incident that this listener reads.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inspector references. The clip lengths time the bed sequences, the marker objects give the poses
/// the player is snapped to, and the phone and book transforms are moved during the scene.
/// </summary>
public class I05 : MonoBehaviour
{
    public AnimationClip m_JohnSitsClip;
    public AnimationClip m_JohnGoingUpClip;
    /// <summary>
    /// Only position and rotation, or forward direction, are read from these markers, and only to
    /// place the player just before an animation state or flag is set.
    /// </summary>
    public GameObject m_DummyJohnSitOnBedPos;
    public GameObject m_DummyJohnRaiseFromBedPos;
    public GameObject m_DummyJohnInFrontOfDinner;
    public GameObject m_DummyJohnSitWithPhonePos;
    
    /// <summary>
    /// The phone moves between two parents: onto the hand while seated on the bed, and back to the
    /// base with position, rotation and scale reset on standing up.
    /// </summary>
    public Transform m_johnHand;
    public Transform m_phone;
    public Transform m_phoneBase;
    
    /// <summary>
    /// These are delays into the sit and stand-up clips before the phone moves. The remaining wait
    /// is the clip length minus this value, so the total equals the clip length when the value is
    /// smaller than the clip.
    /// </summary>
    public float m_TimeForHidingPhone = 1.0f;
    public float m_TimeForShowingPhone = 0.15f;
    
    /// <summary>
    /// bookBackupTransform is overwritten with the book's pose on every zoom and is the target the
    /// book tweens back to.
    /// </summary>
    public GameObject book;
    public GameObject bookBackupTransform;

    public Transform pitchZoom;
    public Transform quotesZoom;
    public Transform bioZoom;
    
    /// <summary>
    /// Set by ZoomTo and read by OnDialogEnds, so the return tween starts from the transform the
    /// book zoomed to.
    /// </summary>
    Transform currentZoom;
    
    /// <summary>
    /// Runs only on the first OnOpen activation. It starts music and ambience and hides the dinner
    /// object and hotspot until OnClickForDinner enables them. Input stays locked for the first two
    /// seconds of the four-second fade-in.
    /// </summary>
    IEnumerator I05_Intro()
    {
        MAUSL.PlaySound(MAUSoundType.Music, "Hotel");
        MAUSL.PlaySound(MAUSoundType.Ambience, "LuzEncendida");
        
        MAUSL.DisableGameObject("JapaneseDinner_Principal");
        MAUSL.DisableHotspot("JapaneseDinner");
        
        MAUWorld.Instance.LockInput = true;
        
        // The cursor stays hidden after input unlocks at the end of this coroutine;
        // I05_OnOpen_OnOpen_Enable_90 calls UnlockAndShow.
        MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
        
        MAUSL.SetAnimState("John_I_Shirt", "John_Antiquarian_Shirt_Idle_Window", 0, 0.01f);
        MAUWorld.Instance.Veil.FadeIn(4.0f);
        yield return new WaitForSeconds(2.0f);
        MAUWorld.Instance.LockInput = false;        
    }

    public void I05_OnOpen() 
    {
        // The listener is added only when this scene name matches, so the bed and conversation
        // follow-ups in OnConversationViewportsClosed run only here. OnDestroy removes it.
        if(MAUWorld.Instance.CurrentLoadedScene == "I05_NYhotel")
        {
            MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnConversationViewportsClosed);
        }
    }
    
    public void I05_OnOpen_OnOpen () {}
    public void I05_OnOpen_OnOpen_Enable_1()
    {
        // The first activation plays the intro with every row; later activations skip phrases 2, 4
        // and 6.
        if(MAUSL.GetActivatedTimes("OnOpen") == 1)
        {
            StartCoroutine(I05_Intro());
        }
        else
        {
            MAUSL.SkipDialogPhrase(2,4,6);
        }
    }
    public void I05_OnOpen_OnOpen_Enable_2() { MAUSL.SetDialogPosition(20.0f, 20.0f); }
    public void I05_OnOpen_OnOpen_Enable_4() { MAUSL.SetDialogPosition(20.0f, 20.0f); }
    public void I05_OnOpen_OnOpen_Enable_6()
    {
        MAUSL.SetDialogPosition(20.0f, 20.0f);
        // Deferred with ExecuteOnCurrentRowEnds so the idle flag and progress incident are set
        // after row 6 finishes, not when it starts.
        MAUSL.ExecuteOnCurrentRowEnds(I05_OnOpen_OnOpen_Enable_6_Ends);
    }
    public void I05_OnOpen_OnOpen_Enable_6_Ends()
    {
        MAUSL.SetAnimParameter("John_I_Shirt", "GoingToIdle", "B", "true");
        MAUSL.SetProgressIncident("IP_AfterIntro");
    }

    public void I05_OnOpen_OnOpen_Enable_90()
    {
        MAUSL.SetAnimParameter("John_I_Shirt", "GoingToIdle", "B", "true");
        
        // Unlock the input so they can leave...
        MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
    }

    public void I05_JohnNewYork() {}    
    public void I05_JohnNewYork_OnOpen() {}
    
    public void I05_JohnNewYork_Hair() {}
    public void I05_JohnNewYork_Hair_Enable_2() { }
    
    public void I05_JohnNewYork_TShirt() {}
    public void I05_JohnNewYork_TShirt_Enable_2()
    {
        // Phrases are kept according to the loaded scene. Any scene name without a case keeps and
        // skips nothing here.
        switch(MAUWorld.Instance.CurrentLoadedScene)
        {
            case "I06_NYhotel_Sunset": MAUSL.KeepPhrase(2,4); break;
            
            // John has no shirt on which he can attach the AMANDA card
            case "I02_Hans_Statue":
            case "I03_ConservatoryWate": MAUSL.KeepPhrase(6); break;
        }        
    }
    
    public void I05_JohnNewYork_TShirt_Enable_4()
    {
        MAUSL.LockInputAndHideCursor();
        // The lock above is released in OnVI_CooperEnds, which also advances to the next dialog
        // row once the video ends.
        MAUSL.OverlapVideoInViewport("VI_Cooper", true, OnVI_CooperEnds); 
        
        MAUSL.SuspendAmbienceMusicDuring(10.0f);
    }
    
    void OnVI_CooperEnds()
    {
        MAUSL.UnlockInputAndShowCursor();
        MAUSL.GoToNextDialogRow();
    }
    
    public void I05_JohnNewYork_TShirt_Enable_6() {}
    
    public void I05_JohnNewYork_Hand () {}
    public void I05_JohnNewYork_Hand_Enable_2() {}

    
    public void I05_JohnNewYork_Ass () {}
    public void I05_JohnNewYork_Ass_Enable_2() {}

    
    public void I05_JohnNewYork_Shoes () {}
    public void I05_JohnNewYork_Shoes_Enable_2() {}

    
    public void I05_Phone () {}
    public void I05_Phone_OnOpen() { MAUSL.SkipDialogPhrase(2); }
    public void I05_Phone_OnOpen_Enable_2()
    {
    }
    
    public void I05_Phone_Phone() {}    
    public void I05_Phone_Phone_Enable_90()
    {
        StartCoroutine(CallingReception());
    }
    
    /// <summary>
    /// The order matters. The viewport closes and the player is placed before the sit flag is set,
    /// the phone moves to the hand partway through the sit clip, and the conversation loads only
    /// after the clip's full length. Example: a 3.2 s clip with m_TimeForHidingPhone 1.0 waits 1.0
    /// s, reparents the phone, then waits 2.2 s.
    /// </summary>
    IEnumerator CallingReception()
    {
        MAUSL.LockInputAndHideCursor();

        MAUSL.CloseLastViewport();
        
        yield return new WaitForSeconds(0.3f);

        // The player is snapped to the bed marker before SitsOnBed is set, so the sit animation
        // starts from that pose.
        MAUWorld.Instance.CurrentPlayer.transform.position = m_DummyJohnSitOnBedPos.transform.position;
        MAUWorld.Instance.CurrentPlayer.transform.rotation = m_DummyJohnSitOnBedPos.transform.rotation;
        
        MAUSL.SetAnimParameter("John_I_Shirt", "SitsOnBed", "B", "true");

        yield return new WaitForSeconds(m_TimeForHidingPhone);
        
        m_phone.SetParent(m_johnHand);
        // SetParent keeps the world pose by default, so only position is snapped to the hand,
        // while rotation and scale keep their world values.
        m_phone.localPosition = Vector3.zero;

        yield return new WaitForSeconds(MAUUtils.GetAnimationClipLengthInSeconds(m_JohnSitsClip) - m_TimeForHidingPhone);
        
        MAUSL.Conv_Load("Conv_I05_Reception");
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
    }
    
    public void I05_Phone_Phone_Token_2() {}

    
    public void I05_CentralParkMap () {}
    public void I05_CentralParkMap_OnOpen () {}
    public void I05_CentralParkMap_OnOpen_Enable_2()
    {
        // The first opening keeps phrase 2 and the second keeps 4. From the third opening on, one
        // of the two is picked at random: Random.Range with int arguments excludes the upper
        // bound, so it returns 0 or 1.
        if (MAUSL.GetActivatedTimes("CentralParkMap_OnOpen") == 1)        MAUSL.KeepPhrase(2);
        else if (MAUSL.GetActivatedTimes("CentralParkMap_OnOpen") == 2)   MAUSL.KeepPhrase(4);
        else
        {
            if (UnityEngine.Random.Range(0, 2) == 0) MAUSL.KeepPhrase(2);
            else MAUSL.KeepPhrase(4);
        }
    }
    public void I05_CentralParkMap_OnOpen_Enable_4() {}
    
    public void I05_TVSet () {}
    public void I05_TVSet_OnOpen () {}
    public void I05_TVSet_OnOpen_Enable_2()
    {
        // Phrase 2 plays only on the first opening; every later opening keeps phrase 4 alone.
        if (MAUSL.GetActivatedTimes("TVSet_OnOpen") == 1) MAUSL.KeepPhrase(2, 4);
        else MAUSL.KeepPhrase(4);
    }
    public void I05_TVSet_OnOpen_Enable_4() {}
    public void I05_TVSet_USBPort () {}
    public void I05_TVSet_USBPort_Enable_2() {}
    public void I05_TVSet_USBPort_Smartphone_2() {}
    
    public void I05_Jacket () {}
    public void I05_Jacket_OnOpen () {}
    public void I05_Jacket_OnOpen_Enable_2()
    {
        // Branches on whether the VentGrid_AmandaCardI activation count is still zero. The
        // faithfulness incident then picks the second phrase: 2 with 4 or 6 before that count
        // rises, and 8 with 10 or 12 after.
        if(MAUSL.GetActivatedTimes("VentGrid_AmandaCardI") == 0)
        {
            if (MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Unfaithful")) MAUSL.KeepPhrase(2, 6);
            else MAUSL.KeepPhrase(2, 4);
        }
        else
        {
            if (MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Unfaithful")) MAUSL.KeepPhrase(8, 12);
            else MAUSL.KeepPhrase(8, 10);
        }
    }
    public void I05_Jacket_OnOpen_Enable_4() {}
    public void I05_Jacket_OnOpen_Enable_6() {}
    public void I05_Jacket_OnOpen_Enable_8() {}
    public void I05_Jacket_OnOpen_Enable_10() {}
    public void I05_Jacket_OnOpen_Enable_12() {}
    
    public void I05_Jacket_OnOpen_SmartphoneTokenChopsticks_2() {}
    
    public void I05_VentGrid () {}
    public void I05_VentGrid_OnOpen () {}
    public void I05_VentGrid_OnOpen_Enable_2()
    {
        // Phrase 2 is skipped only on repeat openings while the card incident is NotTaken. The
        // first opening, and any opening in another card state, keeps it.
        if(MAUSL.GetActivatedTimes("VentGrid_OnOpen") > 1 && MAUSL.CheckIncidentState("I00_AmandaCard", "NotTaken"))
        {
            MAUSL.SkipDialogPhrase(2);
        }
    }
    public void I05_VentGrid_AmandaCardI () {}
    public void I05_VentGrid_AmandaCardI_Enable_2()
    {
        // Phrase 2 plays on the first use of the card here; every later use keeps phrase 4.
        if(MAUSL.GetActivatedTimes("VentGrid_AmandaCardI") == 1)
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.KeepPhrase(4);
        }
    }
    public void I05_VentGrid_AmandaCardI_Enable_4() {}
    public void I05_VentGrid_AmandaCardI_Chopsticks_90()
    {
        StartCoroutine(ShowVI_ChopsticksCard());
    }
    
    /// <summary>
    /// Hides the inventory and waits one second before overlaying the video on the current
    /// viewport. Two seconds later it closes the use-with windows, then grants the item. The unlock
    /// listener is added before GetItem so it is already registered when the item animation that
    /// GetItem starts comes to an end.
    /// </summary>
    IEnumerator ShowVI_ChopsticksCard()
    {
        MAUSL.LockInputAndHideCursor();
        
        MAUInventoryManager.Instance.CurrentInventory.Show(false, 0.0f);
        yield return new WaitForSeconds(1.0f);
        
        MAUSL.OverlapVideoInViewport("VI_ChopsticksCard", MAUViewportManager.Instance.CurrentViewport, true);
        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
        
        yield return new WaitForSeconds(2.0f);        
        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
        
        MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent, true);
        MAUSL.GetItem("VentGrid_AmandaCardI");
        MAUSL.SetProgressIncident("IP_GetItemAmandaCard");
    }
    
    
    public void I05_ChryslerBuilding () {}
    public void I05_ChryslerBuilding_OnOpen () {}
    public void I05_ChryslerBuilding_OnOpen_Enable_2() {
        // Same count-then-random scheme as the map: phrases 2 and 4 on the first opening, 6 on the
        // second, then a coin flip between those two choices.
        if (MAUSL.GetActivatedTimes("ChryslerBuilding_OnOpen") == 1)        MAUSL.KeepPhrase(2, 4);
        else if (MAUSL.GetActivatedTimes("ChryslerBuilding_OnOpen") == 2)   MAUSL.KeepPhrase(6);
        else
        {
            if (UnityEngine.Random.Range(0, 2) == 0) MAUSL.KeepPhrase(2, 4);
            else MAUSL.KeepPhrase(6);
        }
    }
    public void I05_ChryslerBuilding_OnOpen_Enable_4() {}
    public void I05_ChryslerBuilding_OnOpen_Enable_6() {}
    public void I05_ChryslerBuilding_OnOpen_Enable_90() {}
    
    public void I05_ChryslerBuilding_OnOpen_Smartphone_2() {}
    
    public void I05_Brochures () {}
    public void I05_Brochures_OnOpen () {}
    public void I05_Brochures_OnOpen_Enable_2() {
        // Anything but Unfaithful keeps 2 and 4. Otherwise, because && binds tighter than ||, it
        // keeps 2 and 6 when neither the jacket nor the vent grid has been opened, or when the
        // card is Taken. All remaining cases keep 2 and 8.
        if (!MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Unfaithful")) MAUSL.KeepPhrase(2, 4);
        else if (MAUSL.GetActivatedTimes("Jacket_OnOpen") == 0 && MAUSL.GetActivatedTimes("VentGrid_OnOpen") == 0 || MAUSL.CheckIncidentState("I00_AmandaCard", "Taken")) MAUSL.KeepPhrase(2, 6);
        else MAUSL.KeepPhrase(2, 8);
    }
    public void I05_Brochures_OnOpen_Enable_4() {}
    public void I05_Brochures_OnOpen_Enable_6() {}
    public void I05_Brochures_OnOpen_Enable_8() {}
    
    public void I05_JapaneseDinner () {}
    public void I05_JapaneseDinner_OnOpen () {}
    public void I05_JapaneseDinner_OnOpen_Enable_2()
    {
        // Phrase 2 plays only on the first opening.
        if(MAUSL.GetActivatedTimes("JapaneseDinner_OnOpen") > 1)
        {
            MAUSL.SkipDialogPhrase(2);
        }
    }
    
    public void I05_JapaneseDinner_Chopsticks () {}
    public void I05_JapaneseDinner_Chopsticks_Enable_90()
    {
        // Input stays locked from here until the InventoryClosed listener added next calls
        // UnlockInputAndShowCursorOnEvent.
        MAUSL.LockInputAndHideCursor();

        // Unlock inputs on chopsticks reception
        MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
        MAUSL.GetItem("JapaneseDinner_Chopsticks");
        MAUSL.SetProgressIncident("IP_GetItemChopsticks");
    }
    
    public void I05_JapaneseDinner_Sushi () {}
    public void I05_JapaneseDinner_Sushi_Enable_2() {}
    public void I05_JapaneseDinner_Sushi_Chopsticks_2() {}
    
    public void I05_JapaneseDinner_Sauce () {}
    public void I05_JapaneseDinner_Sauce_Enable_2() {}
    
    public void I05_JapaneseDinner_Soup () {}
    public void I05_JapaneseDinner_Soup_Enable_2() {}
    public void I05_JapaneseDinner_Soup_Enable_4() {}
        
    public void I05_AfterConvAmanda () {}
    public void I05_AfterConvAmanda_OnOpen () {}
    public void I05_AfterConvAmanda_OnOpen_Enable_2() {}
    public void I05_AfterConvAmanda_OnOpen_Enable_4() {}
    public void I05_AfterConvAmanda_OnOpen_Enable_6() {}
    public void I05_AfterConvAmanda_OnOpen_Enable_90()
    {
        // Input stays locked through the whole fade; OnEndOfI05 opens the next scene without
        // unlocking it.
        MAUSL.LockInputAndHideCursor();
        
        StartCoroutine(OnEndOfI05());
    }

    void OnDestroy()
    {
        // Pairs with the AddListener in I05_OnOpen, so the handler is not left registered after
        // this component is destroyed.
        MAUMessaging.RemoveListener(GameEvent.ConversationViewportsClosed, OnConversationViewportsClosed);
    }

    /// <summary>
    /// The two checks are independent ifs, not else-if. The reception branch resets its incident to
    /// NotIn at the end of OnGoingUpFromBedI05, and the conversation branch sets Out right away. A
    /// later viewport close therefore matches neither branch until the incident is set to JustExit
    /// again. Every path returns false.
    /// </summary>
    bool OnConversationViewportsClosed(GameEvent gameEvent, params object[] param)
    {
        if(MAUSL.CheckIncidentState("I05_ConvReception", "JustExit"))
        {
            StartCoroutine(OnGoingUpFromBedI05());
        }
        
        if(MAUSL.CheckIncidentState("I05_ConvAmanda", "JustExit"))
        {   
            MAUWorld.Instance.CurrentPlayerGameObject.transform.position = m_DummyJohnSitWithPhonePos.transform.position;
            // LookRotation of the marker's forward keeps world up, so only the facing is copied.
            // CallingReception instead copies the whole rotation.
            MAUWorld.Instance.CurrentPlayerGameObject.transform.rotation = Quaternion.LookRotation(m_DummyJohnSitWithPhonePos.transform.forward);
            
            MAUSL.SetAnimState("John_I_Shirt", "IdleSitPhoneInHand");
            MAUSL.HideUI();
            MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
            
            MAUSL.PlayRows("I05", "AfterConvAmanda", "OnOpen", "Enable");
            MAUSL.PlayDialog();
            
            MAUSL.SetIncident("I05_ConvAmanda", "Out");
        }
        
        return false;
    }

    /// <summary>
    /// Reverses CallingReception. The phone returns to its base m_TimeForShowingPhone into the
    /// stand-up clip, then the rest of the clip is waited out. Example: a 2.0 s clip waits 0.15 s,
    /// then 1.85 s.
    /// </summary>
    IEnumerator OnGoingUpFromBedI05()
    {
        MAUWorld.Instance.CurrentPlayerGameObject.transform.position = m_DummyJohnRaiseFromBedPos.transform.position;
        MAUWorld.Instance.CurrentPlayerGameObject.transform.rotation = Quaternion.LookRotation(m_DummyJohnRaiseFromBedPos.transform.forward);                
        
        MAUSL.SetAnimState("John_I_Shirt", "John_Antiquarian_Shirt_Bed_Up", 0, 0.01f);
        MAUSL.SetAnimParameter("John_I_Shirt", "SitsOnBed", "B", "false");                
        
        MAUSL.LockInputAndHideCursor();        
        yield return new WaitForSeconds(m_TimeForShowingPhone);
        
        // Position, rotation and scale are all reset here, unlike the hand attach in
        // CallingReception, which resets only position.
        m_phone.SetParent(m_phoneBase);
        m_phone.localPosition = Vector3.zero;
        m_phone.localRotation = Quaternion.Euler(Vector3.zero);
        m_phone.localScale = Vector3.one;
        
        yield return new WaitForSeconds(MAUUtils.GetAnimationClipLengthInSeconds(m_JohnGoingUpClip) - m_TimeForShowingPhone);

        
        // If dinner was asked for, input stays locked because OnDinnerOnBedI05 unlocks it later;
        // otherwise it unlocks here.
        if(MAUSL.CheckIncidentState("I05_Dinner", "AskedFor"))
        {
            yield return StartCoroutine(OnDinnerOnBedI05());
        }
        else
        {
            MAUSL.UnlockInputAndShowCursor();
        }
        
        // Reached only after the dinner coroutine has finished, because yield return on
        // StartCoroutine waits for it.
        MAUSL.SetIncident("I05_ConvReception", "NotIn");
    }
    
    /// <summary>
    /// Marks dinner OnBed, hides the UI and fades out, then plays Phone row 2. Input unlocks once
    /// that row is on screen, and the first dialog skip after that runs OnClickForDinner.
    /// </summary>
    IEnumerator OnDinnerOnBedI05()
    {
        MAUSL.SetIncident("I05_Dinner", "OnBed");
        MAUSL.HideUI();
        MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
        
        yield return new WaitForSeconds(1.0f);
        MAUWorld.Instance.Veil.FadeOut(1.0f);
        
        yield return new WaitForSeconds(1.5f);
        
        MAUSL.PlayRows("I05", "Phone", "OnOpen", "Enable", 2);
        MAUSL.PlayDialog();

        // Polls every frame and exits only once a dialog is showing and no balloon is still being
        // built.
        while(!MAUDialogManager.Instance.IsShowingDialog || MAUDialogManager.Instance.BuildingBalloon)
            yield return null;
        
        MAUSL.UnlockInputAndShowCursor();        
        MAUMessaging.AddListener(GameEvent.DialogSkipped, OnClickForDinner, false);
    }
    
    /// <summary>
    /// Fades ambience to zero and the veil out, both over two seconds, and opens the next scene
    /// half a second after they end.
    /// </summary>
    IEnumerator OnEndOfI05()
    {
        MAUSL.FadeSound(MAUSoundType.Ambience, "LuzEncendida", 0.0f, 2.0f);
        
        MAUWorld.Instance.Veil.FadeOut(2.0f);
        yield return new WaitForSeconds(2.5f);
        MAUSL.OpenScene("I01_Kovac|0");
    }
    
    void ShowUI()
    {
        MAUSL.ShowUI();
        MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
    }

    /// <summary>
    /// Places the player in front of the dinner and enables the object and hotspot hidden in
    /// I05_Intro. It then fades in and shows the UI after one second, matching the fade length.
    /// </summary>
    bool OnClickForDinner(GameEvent gameEvent, params object[] param)
    {
        MAUWorld.Instance.CurrentPlayerGameObject.transform.position = m_DummyJohnInFrontOfDinner.transform.position;
        MAUWorld.Instance.CurrentPlayerGameObject.transform.rotation = Quaternion.LookRotation(m_DummyJohnInFrontOfDinner.transform.forward);                
        
        MAUSL.EnableGameObject("JapaneseDinner_Principal");
        MAUSL.EnableHotspot("JapaneseDinner");

        MAUWorld.Instance.Veil.FadeIn(1.0f);        
        // Invoke finds ShowUI by its name string, so renaming that method breaks this call without
        // a compile error.
        Invoke("ShowUI", 1.0f);  
        
        // Removed so later dialog skips do not repeat the placement, the fade-in and the progress
        // incident.
        MAUMessaging.RemoveListener(GameEvent.DialogSkipped, OnClickForDinner);
        
        MAUSL.SetProgressIncident("IP_SushiInRoom");
        
        return false;
    }
    
    public void I05_InfoBookI() {}

    public void I05_InfoBookI_OnOpen() {}
    public void I05_InfoBookI_OnOpen_Enable_2()
    {
        // Steps the incident from First to Second to Next. Phrase 2 plays when the state was First
        // or Second and is skipped in any other state.
        if( MAUSL.CheckIncidentState("I05_InfoBook_Opened", "First"))
        {
            MAUSL.SetIncident("I05_InfoBook_Opened", "Second");
        }
        else if( MAUSL.CheckIncidentState("I05_InfoBook_Opened", "Second"))
        {
            MAUSL.SetIncident("I05_InfoBook_Opened", "Next");
        }
        else
        {
            MAUSL.SkipDialogPhrase(2);
        }
    }

    public void I05_InfoBookI_Title() {}
    public void I05_InfoBookI_Title_Enable_2() {}

    public void I05_InfoBookI_Pitch() {}
    public void I05_InfoBookI_Pitch_Enable_2()
    {
        // The activation count minus one picks the phrase. The first activation (offset 0) keeps
        // nothing, then phrases cycle 2, 4, 6, 8, 10. Example: activation 6 gives offset 5, and 5
        // % 5 == 0 gives 10; activation 7 gives offset 6, which gives 2.
        int offset = MAUSL.GetActivatedTimes("InfoBookI_Pitch") - 1;
        if (offset > 0) MAUSL.KeepPhrase(offset % 5 == 0 ? 10 : (offset % 5) * 2);
        ZoomTo(pitchZoom);
    }
    
    /// <summary>
    /// Copies the book's world position, rotation and local scale into the backup before tweening,
    /// so OnDialogEnds can tween the book back to its pose at zoom time.
    /// </summary>
    void ZoomTo(Transform zoom)
    {
        currentZoom = zoom;

        bookBackupTransform.transform.position = book.transform.position;
        bookBackupTransform.transform.rotation = book.transform.rotation;
        bookBackupTransform.transform.localScale = book.transform.localScale;

        TweenTransform.Begin(book, 0.3f, bookBackupTransform.transform, currentZoom);

        // Added on every zoom. OnDialogEnds reads currentZoom when the event fires, not when the
        // listener was added.
        MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEnds, true);
    }

    bool OnDialogEnds(GameEvent gameEvent, params object[] param)
    {
        TweenTransform.Begin(book, 0.3f, currentZoom, bookBackupTransform.transform);
        return false;
    }
    
    public void I05_InfoBookI_Pitch_Enable_4() {}
    public void I05_InfoBookI_Pitch_Enable_6() {}
    public void I05_InfoBookI_Pitch_Enable_8() {}
    public void I05_InfoBookI_Pitch_Enable_10() {}

    public void I05_InfoBookI_Quotes() {}
    public void I05_InfoBookI_Quotes_Enable_2()
    {
        // Same scheme as Pitch, but with a cycle of four. Activation 2 gives 2, activation 5 gives
        // offset 4 and so 8, and activation 6 gives offset 5 and so 2.
        int offset = MAUSL.GetActivatedTimes("InfoBookI_Quotes") - 1;
        if (offset > 0) MAUSL.KeepPhrase(offset % 4 == 0 ? 8 : (offset % 4) * 2);
        ZoomTo(quotesZoom);
    }
    public void I05_InfoBookI_Quotes_Enable_4() {}
    public void I05_InfoBookI_Quotes_Enable_6() {}
    public void I05_InfoBookI_Quotes_Enable_8() {}

    public void I05_InfoBookI_Bio() {}
    public void I05_InfoBookI_Bio_Enable_2()
    {
        int offset = MAUSL.GetActivatedTimes("InfoBookI_Bio") - 1;
        // Same four-phrase cycle as Quotes, then zooms to the bio target.
        if (offset > 0) MAUSL.KeepPhrase(offset % 4 == 0 ? 8 : (offset % 4) * 2);
        ZoomTo(bioZoom);
    }
    public void I05_InfoBookI_Bio_Enable_4() {}
    public void I05_InfoBookI_Bio_Enable_6() {}
    public void I05_InfoBookI_Bio_Enable_8() {}
    public void I05_InfoBookI_Bio_SmartphoneI_90()
    {
        MAUDialogManager.Instance.FlushQueue();    // We flush dialogue from the I05_InfoBook_Book because we are going to read the smartphone passwords
        MAUSL.PlayRows("Item", "SmartphoneI", "OnOpen", "InfoBookI");
    }
}

/// <summary>
/// Conversation handlers for a second component. Its two end handlers set the JustExit incident
/// that I05.OnConversationViewportsClosed checks.
/// </summary>
public class I05_Amanda : MonoBehaviour
{
    public void Conv_I05_Amanda() {}
    public void Conv_I05_Amanda_OnOpen() 
    {
        MAUSL.UnlockInputAndShowCursor(); // Conversations can be accessed from Mazo
    }

    public void Conv_I05_Amanda_Lv1() {}
    public void Conv_I05_Amanda_Lv1_Enable_2() {}
    public void Conv_I05_Amanda_Lv1_Enable_4() {}
    public void Conv_I05_Amanda_Lv1_Enable_6() {}
    public void Conv_I05_Amanda_Lv1_Enable_8() {}
    public void Conv_I05_Amanda_Lv1_Enable_10() {}
    public void Conv_I05_Amanda_Lv1_Enable_12() {}
    public void Conv_I05_Amanda_Lv1_Enable_14() {}
    public void Conv_I05_Amanda_Lv1_Enable_16() {}
    
    public void Conv_I05_Amanda_Lv1_Ch1_1() {}
    public void Conv_I05_Amanda_Lv1_Ch1_2() {}
    /// <summary>
    /// Skips two of phrases 4, 6 and 8 by faithfulness state: Faithful keeps 4, Hesitant keeps 8,
    /// and Unfaithful keeps 6. Any other state skips none.
    /// </summary>
    public void Conv_I05_Amanda_Lv1_Ch1_4() 
    { 
        //  John has been faithful or hesitant, so he feels sorry about Marta
        
        if(MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Faithful")) MAUSL.SkipDialogPhrase(6,8);
        else if(MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Hesitant")) MAUSL.SkipDialogPhrase(4,6);
        else if(MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Unfaithful")) MAUSL.SkipDialogPhrase(4,8);
    }
    public void Conv_I05_Amanda_Lv1_Ch1_6() {}
    public void Conv_I05_Amanda_Lv1_Ch1_8() {}
    public void Conv_I05_Amanda_Lv1_Ch1_10() {}
    public void Conv_I05_Amanda_Lv1_Ch1_12() {}
    public void Conv_I05_Amanda_Lv1_Ch1_14() {}
    public void Conv_I05_Amanda_Lv1_Ch1_16() {}
    public void Conv_I05_Amanda_Lv1_Ch1_18() {}
    public void Conv_I05_Amanda_Lv1_Ch1_20() {}
    public void Conv_I05_Amanda_Lv1_Ch1_22() {}
    public void Conv_I05_Amanda_Lv1_Ch1_90() 
    {
        I05_EndAmandaConversation();
    }

    public void Conv_I05_Amanda_Lv1_Ch2_1() {}
    /// <summary>
    /// Same pattern on phrases 12, 14 and 16: Faithful keeps 12, Hesitant keeps 14, and Unfaithful
    /// keeps 16. Any other state skips none.
    /// </summary>
    public void Conv_I05_Amanda_Lv1_Ch2_2() 
    { 
        // John has been faithful or hesitant, so he feels sorry about Marta
        if(MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Faithful")) MAUSL.SkipDialogPhrase(14,16);
        else if(MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Hesitant")) MAUSL.SkipDialogPhrase(12,16);
        else if(MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Unfaithful")) MAUSL.SkipDialogPhrase(12,14);
    }
    public void Conv_I05_Amanda_Lv1_Ch2_4() {}
    public void Conv_I05_Amanda_Lv1_Ch2_6() {}
    public void Conv_I05_Amanda_Lv1_Ch2_8() {}
    public void Conv_I05_Amanda_Lv1_Ch2_10() {}
    public void Conv_I05_Amanda_Lv1_Ch2_12() {}
    public void Conv_I05_Amanda_Lv1_Ch2_14() {}
    public void Conv_I05_Amanda_Lv1_Ch2_16() {}
    public void Conv_I05_Amanda_Lv1_Ch2_20() {}
    public void Conv_I05_Amanda_Lv1_Ch2_90() 
    { 
        I05_EndAmandaConversation();
    }
    
    /// <summary>
    /// Exits the conversation, then sets JustExit. The I05 listener reads that state on
    /// ConversationViewportsClosed, places the player, plays the closing rows and sets the incident
    /// to Out.
    /// </summary>
    void I05_EndAmandaConversation()
    {
        MAUSL.Conv_Exit();
        MAUSL.SetIncident("I05_ConvAmanda", "JustExit");
    }
}
