/*
 * Runs one adventure scene: it reacts to the scene opening, chooses which numbered dialog phrases
 * play from incident states read through MAUSL, hands out items and info, plays videos, drives a
 * two-bolt chest and leads into a conversation. Incident states are shared across the game through
 * MAUSL.SetIncident and CheckIncidentState, and many branches here depend on values other handlers
 * write. A handler that changes a bolt incident must set it before calling C02_SetChestBolts,
 * because that method reads the incidents to decide what to animate. Longer sequences run as
 * coroutines that lock input first and unlock it at the end or on an InventoryClosed event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Public methods follow a C02_&lt;hotspot&gt;_&lt;action&gt;_&lt;number&gt; pattern; several of
/// them pick the dialog phrases that run through KeepPhrase or SkipDialogPhrase, and others start
/// coroutines or set incidents.
/// </summary>
public class C02 : MonoBehaviour {

    /// <summary>
    /// ShowVC_ChestOpens tweens m_chestCamera to m_chestPoint over 3 seconds.
    /// </summary>
    public Transform m_chestCamera, m_chestPoint;
    /// <summary>
    /// Both animators always get the same LeftOpen, RightOpen and ChestOpen bools so the two views
    /// stay in step, but only the viewport animator is polled in WaitForChestAnimState.
    /// </summary>
    public Animator m_ChestViewportAnimator, m_ChestSceneAnimator;
    /// <summary>
    /// Its local rotation is reset to zero whenever the right bolt incident reads "Open".
    /// </summary>
    public GameObject m_ChestRightBoltPrincipal;

    /// <summary>
    /// Active only when CurrentPlayerControl is 2, as set in C02_OnOpen.
    /// </summary>
    public GameObject johnAvatar;
    public Transform johnPosition;

	
    private bool DEBUG_C02 = false;
    
    #region Private methods
    /// <summary>
    /// Brings the chest animators and bolt hotspots in line with the bolt incidents. It runs at
    /// scene open, after each bolt handler and at the end of ShowVC_ChestOpens. Every call with a
    /// bolt open disables that bolt's hotspot and starts a new WaitForChestAnimState, so with both
    /// bolts open two waiters run at once.
    /// </summary>
    void C02_SetChestBolts()
    {
        if ( MAUSL.CheckIncidentState("C02_ChestBoltLeft", "Open") )
        {
            m_ChestViewportAnimator.SetBool("LeftOpen", true);
            m_ChestSceneAnimator.SetBool("LeftOpen", true);
            MAUSL.DisableHotspot("ChestClosed_LeftBolt");
            // The waiter checks, once the opening animation is mostly done, whether both bolts are
            // now open.
            StartCoroutine(WaitForChestAnimState("OpenLeft"));
        }

        if (MAUSL.CheckIncidentState("C02_ChestBoltRight", "Open"))
        {
            m_ChestViewportAnimator.SetBool("RightOpen", true);
            m_ChestSceneAnimator.SetBool("RightOpen", true);
            m_ChestRightBoltPrincipal.transform.localRotation = Quaternion.Euler(0, 0, 0);
            MAUSL.DisableHotspot("ChestClosed_RightBolt");
            StartCoroutine(WaitForChestAnimState("OpenRight"));
        }
    }
    /// <summary>
    /// The loop exits only when the current layer-0 state is the named one and normalizedTime has
    /// reached 0.7. For "OpenLeft" at 0.5 it keeps yielding; at 0.72 it exits. normalizedTime also
    /// counts loops, so a looping clip past 1.0 passes too.
    /// </summary>
    IEnumerator WaitForChestAnimState(string state)
    {
        //Waits until Chest animator plays the given state and its animation finishes
        while ( !m_ChestViewportAnimator.GetCurrentAnimatorStateInfo(0).IsName(state) ||
                ( m_ChestViewportAnimator.GetCurrentAnimatorStateInfo(0).IsName(state) &&
                  m_ChestViewportAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.7f ) )
        {
            yield return null;
        }
        // Reads the viewport animator's bools, not the incidents. C02_SetChestBolts sets these
        // before starting the waiter, so they reflect every bolt opened so far, and each running
        // waiter that gets here sets the incident and ChestOpen again.
        if (m_ChestViewportAnimator.GetBool("RightOpen") && m_ChestViewportAnimator.GetBool("LeftOpen"))
        {
            MAUSL.SetIncident("C02_ChestBothBoltsOpened", "True");
            m_ChestViewportAnimator.SetBool("ChestOpen", true);
            m_ChestSceneAnimator.SetBool("ChestOpen", true);
        }
    }

    /// <summary>
    /// Input is locked only when the MAUWorld singleton exists; it stays locked until a later call
    /// such as the unlocks in C02_OnOpen_OnOpen_Enable_1 or IntroCoroutine.
    /// </summary>
    void Awake()
    {
        if (MAUWorld.Instance != null)
        {
            MAUSL.LockInputAndHideCursor();
        }
    }

    #endregion

    #region Scene methods

    #region Definition of scene

    /// <summary>
    /// At end of chapter it hands control to the C00 component on the same GameObject and returns
    /// before any avatar, hotspot or bolt setup. Otherwise it shows John only for player control 2,
    /// schedules the Pauline hotspot one second later, swaps the closed or open chest hotspot, and
    /// syncs the bolts.
    /// </summary>
    public void C02_OnOpen()
    {
        if (MAUSL.CheckIncidentState("C00_EndOfChapter", "True")) {
            GetComponent<C00>().RunEndOfChapter();
            return;
        }

        johnAvatar.SetActive(MAUWorld.Instance.CurrentPlayerControl == 2);

        if (MAUWorld.Instance.CurrentPlayerControl == 2)
        {
            MAUSL.LockInputAndHideCursor();
            // Invoke finds the method by its string name, so OpenPaulineHotspot must keep exactly
            // this name.
            Invoke("OpenPaulineHotspot", 1);
        }

        // Any C02_Chest state other than "Closed" is treated as an open chest.
        if (MAUSL.CheckIncidentState("C02_Chest", "Closed")) {
            MAUSL.EnableHotspot("ChestClosed");
            MAUSL.DisableHotspot("ChestOpen");
        } else {
            MAUSL.EnableHotspot("ChestOpen");
            MAUSL.DisableHotspot("ChestClosed");
        }

        C02_SetChestBolts();
    }

    void OpenPaulineHotspot()
    {
        // Control is checked again after the one-second delay, because it may have changed since
        // C02_OnOpen ran.
        if (MAUWorld.Instance.CurrentPlayerControl == 2)
            MAUSL.OpenHotspot("PaulineJohn", true);
    }

    /// <summary>
    /// On end of chapter the queued dialog is flushed, matching the early return in C02_OnOpen.
    /// </summary>
    public void C02_OnOpen_OnOpen()
    {
        if (MAUSL.CheckIncidentState("C00_EndOfChapter", "True"))
        {
            MAUDialogManager.Instance.FlushQueue();
            return;
        }
    }

    /// <summary>
    /// On the first visit (C02_Screen "NotEntered") the full intro runs. Later visits fade in over
    /// 0.3 seconds and skip phrases 2, 4, 5, 6, 8, 10 and 90; skipping 90 matters because phrase
    /// 90's handler is what marks the screen as entered.
    /// </summary>
    public void C02_OnOpen_OnOpen_Enable_1()
    {
        if (MAUSL.CheckIncidentState("C02_Screen", "NotEntered"))
        {
            StartCoroutine(IntroCoroutine());
        }                    
        else
        {
            MAUWorld.Instance.Veil.FadeIn(0.3f);
            MAUSL.SkipDialogPhrase(2, 4, 5, 6, 8, 10, 90);

            // Only player 1 arriving at entry points 3, 4 or 5 gets input back here; every other
            // entry point, and player 2, keeps the lock taken in Awake or C02_OnOpen.
            if (MAUWorld.Instance.CurrentPlayerControl == 1) 
            {
                switch (MAUWorld.Instance.CurrentEntryPointPlayer1)
                {
                    case 3:                           
                    case 4:
                    case 5:
                        MAUSL.UnlockInputAndShowCursor();
                        break;
                }
            } 
        }
    }

    /// <summary>
    /// Pauses dialog, locks UI buttons and input, and hides the cursor before the intro video.
    /// Unlike the revisit path it leaves phrases 2 and 90 unskipped, so phrase 90 can record
    /// C02_Screen as "Entered".
    /// </summary>
    private IEnumerator IntroCoroutine() {
        MAUDialogManager.Instance.Paused = true;
        MAUWorld.Instance.UIController.UIButtonsLocked = true;
        MAUWorld.Instance.LockInput = true;
        MAUWorld.Instance.UIController.Cursor.HideAndLock(false);

        MAUSL.PlaySound(MAUSoundType.Music, "C01_Boris", true, 75f);

        // Waits for the full-screen video to finish before swapping the music.
        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VC_Intro"));

        MAUSL.SuspendMusic("C01_Boris");
        MAUSL.PlaySound(MAUSoundType.Music, "C02_Niou", true, 4f);

        MAUWorld.Instance.Veil.FadeIn(1f);
        MAUSL.SkipDialogPhrase(4,5,6,8,10);
        // Dialog and UI buttons resume before the avatar's entry animation, but input stays locked
        // until that animation coroutine completes.
        MAUDialogManager.Instance.Paused = false;
        MAUWorld.Instance.UIController.UIButtonsLocked = false;

        yield return StartCoroutine(MAUSL.SetAnimState_Coroutine(MAUWorld.Instance.CurrentPlayer.animator, "Pauline_EnterC01FromC02"));
        MAUSL.UnlockInputAndShowCursor();
    }

    /// <summary>
    /// CP_AfterIntro is not set right away: it is deferred until the current dialog row ends.
    /// </summary>
    public void C02_OnOpen_OnOpen_Enable_2()
    {
        MAUSL.SetDialogPosition(120, 50);
        MAUSL.ExecuteOnCurrentRowEnds(C02_OnOpen_OnOpen_Enable_2_Ends);
    }
    
    void C02_OnOpen_OnOpen_Enable_2_Ends()
    {
        MAUSL.SetProgressIncident("CP_AfterIntro");
    }
    
    public void C02_OnOpen_OnOpen_Enable_4()
    {
    }
    public void C02_OnOpen_OnOpen_Enable_5()
    {
    }
    /// <summary>
    /// Without Pauline's certificate phrases 8 and 10 are kept; once it is taken (set in
    /// NiouInfoYears) phrases 6 and 10 are kept instead.
    /// </summary>
    public void C02_OnOpen_OnOpen_Enable_6()
    {
        if (MAUSL.CheckIncidentState("C00_CertificatePauline", "NotTaken"))
        {
            MAUSL.KeepPhrase(8, 10);
        }
        else
        {
            MAUSL.KeepPhrase(6, 10);
        }
    }
    public void C02_OnOpen_OnOpen_Enable_8()
    {
    }
    public void C02_OnOpen_OnOpen_Enable_10()
    {
    }


    /// <summary>
    /// The guard makes the change happen only once, moving from "NotEntered" to "Entered".
    /// </summary>
    public void C02_OnOpen_OnOpen_Enable_90()
    {
        if (MAUSL.CheckIncidentState("C02_Screen", "NotEntered"))
        {
            MAUSL.SetIncident("C02_Screen", "Entered");
        }
    }


    #endregion

    public void C02_WorkPlace()
    {
    }
    public void C02_WorkPlace_OnOpen()
    {
    }

    public void C02_WorkPlace_Mug()
    {
    }
    public void C02_WorkPlace_Mug_Enable_2()
    {
    }
    /// <summary>
    /// Item pickup pattern, repeated for the ink, fixative, hammer, camera and magnifier: lock
    /// input, add a listener that unlocks on InventoryClosed, then grant the item and set the
    /// progress incident. The listener is added before GetItem, so it is in place by the time the
    /// inventory can close.
    /// </summary>
    public void C02_WorkPlace_Mug_Enable_3()
    {
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent));

        MAUSL.GetItem("WorkPlace_Mug");
        MAUSL.SetProgressIncident("CP_GetItemBrush");
    }
    public void C02_WorkPlace_Mug_Enable_4()
    {
    }

    public void C02_WorkPlace_Ink()
    {
    }
    public void C02_WorkPlace_Ink_Enable_2()
    {
    }
    public void C02_WorkPlace_Ink_Enable_3()
    {
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent));

        MAUSL.GetItem("WorkPlace_Ink");
        MAUSL.SetProgressIncident("CP_GetItemInk");
    }

    public void C02_WorkPlace_Fixative()
    {
    }
    public void C02_WorkPlace_Fixative_Enable_2()
    {
    }
    public void C02_WorkPlace_Fixative_Enable_3()
    {
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent));

        MAUSL.GetItem("WorkPlace_Fixative");
        MAUSL.SetProgressIncident("CP_GetItemFixative");
    }

    public void C02_WorkPlace_HammerNormal()
    {
    }
    public void C02_WorkPlace_HammerNormal_Enable_2()
    {
    }
    public void C02_WorkPlace_HammerNormal_Enable_4()
    {
    }
    public void C02_WorkPlace_HammerNormal_Enable_5()
    {        
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent));

        MAUSL.GetItem("WorkPlace_HammerNormal");
        MAUSL.SetProgressIncident("CP_GetItemHammerNormal");
    }

    public void C02_WorkPlace_CoinPics()
    {
    }
    public void C02_WorkPlace_CoinPics_Enable_2()
    {
    }
    public void C02_WorkPlace_CoinPics_BrushInk_2()
    {
    }
    public void C02_WorkPlace_CoinPics_Fixative_2()
    {
    }
    public void C02_WorkPlace_CoinPics_Magnifier_2()
    {
    }

    public void C02_WorkPlace_PetitPic()
    {
    }
    public void C02_WorkPlace_PetitPic_Enable_2()
    {
    }
    public void C02_WorkPlace_PetitPic_Enable_4()
    {
    }
    public void C02_WorkPlace_PetitPic_Enable_6()
    {
    }
    /// <summary>
    /// The video overlapped here is released in C02_WorkPlace_PetitPic_Enable_12.
    /// </summary>
    public void C02_WorkPlace_PetitPic_Enable_8()
    {
        MAUSL.OverlapVideoInViewport("VC_Petit", false);
    }
    public void C02_WorkPlace_PetitPic_Enable_10()
    {
    }

    /// <summary>
    /// Always releases the overlapped video if one is present. The year info is granted only while
    /// C00_InfoYears is "NotAvailable"; later visits just release the video and leave input alone.
    /// </summary>
    public void C02_WorkPlace_PetitPic_Enable_12()
    {
        if (MAUViewportManager.Instance.CurrentViewport.OverlapedVideo != null)
            MAUSL.ReleaseVideo(MAUViewportManager.Instance.CurrentViewport.OverlapedVideo);

        if (MAUSL.CheckIncidentState("C00_InfoYears", "NotAvailable")) {
            MAUSL.LockInputAndHideCursor();
            MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent));

            MAUSL.SetIncident("C00_InfoYears", "Available");
            MAUSL.SetProgressIncident("CP_GetInfoYears");
        }
    }
    public void C02_WorkPlace_PetitPic_Magnifier_2()
    {
    }

    public void C02_WorkPlace_EgyptianBust()
    {
    }
    public void C02_WorkPlace_EgyptianBust_Enable_2()
    {
    }
    public void C02_WorkPlace_EgyptianBust_Enable_4()
    {
    }
    public void C02_WorkPlace_EgyptianBust_Camera_2()
    {
    }
    /// <summary>
    /// Phrase 2 is kept once the normal hammer has been used on the bust at least once, or the
    /// nylon hammer more than once. Normal 0 and nylon 1 keeps nothing; nylon 2 keeps phrase 2.
    /// </summary>
    public void C02_WorkPlace_EgyptianBust_HammerNormalHammerNylon_2()
    {
        if ( MAUSL.Item_GetUsedTimesWith("HammerNormal", "WorkPlace_EgyptianBust") > 0 ||
             MAUSL.Item_GetUsedTimesWith("HammerNylon", "WorkPlace_EgyptianBust") > 1 ) {
            MAUSL.KeepPhrase(2);
        }
    }

    public void C02_WorkPlace_EgyptianBust_HammerNormalHammerNylon_4()
    {
    }

    public void C02_ChestClosed()
    {
    }
    public void C02_ChestClosed_OnOpen()
    {
    }
    public void C02_ChestClosed_OnOpen_Enable_2()
    {
    }
    public void C02_ChestClosed_OnOpen_Enable_4()
    {
    }

    public void C02_ChestClosed_LeftBolt()
    {
    }
    /// <summary>
    /// The incident is set before C02_SetChestBolts because that method reads it to animate the
    /// left bolt and disable its hotspot.
    /// </summary>
    public void C02_ChestClosed_LeftBolt_Enable_90()
    {
        MAUSL.SetIncident("C02_ChestBoltLeft", "Open");
        MAUSL.PlaySoundOnce(MAUSoundType.FX, "C_CIERRES_BAUL");

        C02_SetChestBolts();
    }

    public void C02_ChestClosed_RightBolt()
    {
    }
    /// <summary>
    /// Mirrors the left bolt handler; ShowVC_ChestOpens also calls both handlers directly to open
    /// bolts that are still closed.
    /// </summary>
    public void C02_ChestClosed_RightBolt_Enable_90()
    {
        MAUSL.SetIncident("C02_ChestBoltRight", "Open");
        MAUSL.PlaySoundOnce(MAUSoundType.FX, "C_CIERRES_BAUL");

        C02_SetChestBolts();
    }

    public void C02_ChestClosed_CenterBolt()
    {
    }
    public void C02_ChestClosed_CenterBolt_Enable_2()
    {
    }
    public void C02_ChestClosed_CenterBolt_Enable_4()
    {
    }
    public void C02_ChestClosed_CenterBolt_Enable_6()
    {
    }
    /// <summary>
    /// While hammer info is unavailable and the nylon hammer is not taken, only phrase 6 is
    /// skipped; otherwise phrases 2, 4 and 5 are skipped.
    /// </summary>
    public void C02_ChestClosed_CenterBolt_HammerNormal_2()
    {
        if (MAUSL.CheckIncidentState("C00_InfoHammer", "NotAvailable") &&
            MAUSL.CheckIncidentState("C00_HammerNylon", "NotTaken")) {
            MAUSL.SkipDialogPhrase(6);
        } else {
            MAUSL.SkipDialogPhrase(2, 4, 5);
        }
    }
    public void C02_ChestClosed_CenterBolt_HammerNormal_4()
    {
    }
    /// <summary>
    /// Grants the hammer info with the same lock-and-unlock-on-InventoryClosed pattern as the item
    /// pickups.
    /// </summary>
    public void C02_ChestClosed_CenterBolt_HammerNormal_5()
    {
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent));

        MAUSL.SetIncident("C00_InfoHammer", "Available");
        MAUSL.SetProgressIncident("CP_GetInfoHammer");
    }
    public void C02_ChestClosed_CenterBolt_HammerNormal_6()
    {
    }
    public void C02_ChestClosed_CenterBolt_HammerNylon_90()
    {
        StartCoroutine(ShowVC_ChestOpens());
    }
    /// <summary>
    /// Chest-opening sequence: the camera tween runs to completion, any closed bolts open, then the
    /// chest video overlays the viewport, the hotspots are hidden, the use windows close, and
    /// ChestOpen_VP opens. Only after all of that are the incidents set and input unlocked.
    /// </summary>
    IEnumerator ShowVC_ChestOpens()
    {        
        MAUSL.LockInputAndHideCursor();

        TweenTransform transf = TweenTransform.Begin(m_chestCamera.gameObject, 3f, m_chestPoint);
        // The tween turns itself off when done, so polling enabled waits for the 3-second move.
        while (transf.enabled) { yield return null; }

        // With only the left bolt open, this closes the use windows, waits 0.5 seconds, runs the
        // right bolt handler with its sound and animation, and waits another 0.5 seconds; the left
        // branch is skipped.
        if (MAUSL.GetCurrentIncidentState("C02_ChestBoltRight") != "Open" ||
            MAUSL.GetCurrentIncidentState("C02_ChestBoltLeft") != "Open")
        {
            MAUSL.CloseAllItemToUseWithWindows();
            yield return new WaitForSeconds(0.5f);
            if (MAUSL.GetCurrentIncidentState("C02_ChestBoltRight") != "Open") {
                C02_ChestClosed_RightBolt_Enable_90();
                yield return new WaitForSeconds(0.5f);
            }
            if (MAUSL.GetCurrentIncidentState("C02_ChestBoltLeft") != "Open") {
                C02_ChestClosed_LeftBolt_Enable_90();
                yield return new WaitForSeconds(0.5f);
            }
        }

        yield return new WaitForSeconds(1f);

        MAUSL.OverlapVideoInViewport("VC_ChestOpens", MAUViewportManager.Instance.CurrentViewport, true);
        
        // ... Don't want to see those hotspots...
        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
        yield return new WaitForSeconds(2f);

        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();

        yield return new WaitForSeconds(1f);

        yield return StartCoroutine(MAUSL.OpenViewport_Coroutine("ChestOpen_VP", true, true, false, false));

        // All three bolts and the chest are marked open after the viewport opens, so
        // C02_SetChestBolts then sets both bolt animations and starts the waiters again.
        MAUSL.SetIncident("C02_ChestBoltCenter", "Open");
        MAUSL.SetIncident("C02_ChestBoltRight", "Open");
        MAUSL.SetIncident("C02_ChestBoltLeft", "Open");
        MAUSL.SetIncident("C02_Chest", "Open");
        C02_SetChestBolts();
        MAUSL.EnableHotspot("ChestOpen");
        MAUSL.DisableHotspot("ChestClosed");
        MAUSL.UnlockInputAndShowCursor();
        MAUSL.SetProgressIncident("CP_MultipleChestHammerNylon");
    }



    public void C02_ChestClosed_CenterBolt_Fixative_2()
    {
    }
    public void C02_ChestClosed_CenterBolt_Fixative_4()
    {
    }

    public void C02_ChestOpen()
    {
    }
    public void C02_ChestOpen_OnOpen()
    {
    }
    public void C02_ChestOpen_Camera()
    {
    }
    public void C02_ChestOpen_Camera_Enable_2()
    {
    }
    public void C02_ChestOpen_Camera_Enable_4()
    {
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent));

        MAUSL.GetItem("ChestOpen_Camera");
        MAUSL.SetProgressIncident("CP_GetItemCamera");
    }

    public void C02_ChestOpen_Magnifier()
    {
    }
    public void C02_ChestOpen_Magnifier_Enable_2()
    {
    }
    public void C02_ChestOpen_Magnifier_Enable_4()
    {
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent));

        MAUSL.GetItem("ChestOpen_Magnifier");
        MAUSL.SetProgressIncident("CP_GetItemMagnifier");
    }

    public void C02_ChestOpen_CelticBook()
    {
    }
    public void C02_ChestOpen_CelticBook_Enable_2()
    {
    }

    public void C02_ChestOpen_CelticBook_Magnifier_2()
    {
    }
    public void C02_ChestOpen_CelticBook_InfoCrossPauline_2()
    {
    }
    
    public void C02_ChestOpen_CelticBook_InfoYears_2()
    {
    }

    // Niou

    public void C02_Demon()
    {
    }
    public void C02_Demon_OnOpen()
    {
    }
    public void C02_Demon_OnOpen_Enable_2()
    {
    }

    public void C02_Demon_OnOpen_PipePauline_2()
    {
    }

    public void C02_Demon_OnOpen_Brush_2()
    {
    }
    public void C02_Demon_OnOpen_Camera_2()
    {

    }

    public void C02_Niou()
    {
    }
    public void C02_Niou_OnOpen()
    {
    }
    public void C02_Niou_OnOpen_Enable_2()
    {
    }
    public void C02_Niou_OnOpen_Enable_4()
    {
    }
    public void C02_Niou_OnOpen_Enable_6()
    {
    }
    public void C02_Niou_OnOpen_Enable_8()
    {
    }
    public void C02_Niou_OnOpen_Enable_10()
    {
    }

    public void C02_Niou_OnOpen_Camera_2()
    {
    }
    public void C02_Niou_OnOpen_Camera_4()
    {
        // TakeInfoSD is deferred until the current dialog row ends.
        MAUSL.ExecuteOnCurrentRowEnds(TakeInfoSD);
    }
    public void TakeInfoSD()
    {
        // Runs only the first time; the dialog is paused until the taking-object animation ends.
        if (MAUSL.CheckIncidentState("C00_InfoSD", "NotAvailable"))
        {
            MAUSL.SetIncident("C00_InfoSD", "Available");                
            MAUSL.PauseDialogAndResumeWhenTakingObjectAnimationEnds();
        }
    }

    public void C02_Niou_OnOpen_Camera_5()
    {
        StartCoroutine(TakeNiouPhotos());
    }
    /// <summary>
    /// Hides the inventory, closes the viewports, and waits the full 0.3-second veil fade before
    /// the video. After the video it fades back in, registers OnTakePicturesEnds for
    /// InventoryClosed, and then sets the SD card and camera incidents.
    /// </summary>
    IEnumerator TakeNiouPhotos()
    {
        MAUSL.LockInputAndHideCursor();
        MAUInventoryManager.Instance.Show(false, 0f);
        yield return new WaitForSeconds(1f);
        MAUSL.CloseAllViewports();
        
        MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);
        yield return new WaitForSeconds(0.3f);


        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VC_PhotoNiou"));


        MAUWorld.Instance.Veil.FadeIn(0.3f);
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(OnTakePicturesEnds));

        MAUSL.SetIncident("C00_SDCardPauline", "TakenPics");
        MAUSL.SetIncident("C00_Camera", "TakenNoSD2");
        MAUSL.SetProgressIncident("CP_GetItemSDCardWithPhotos");
    }
    /// <summary>
    /// Unlocks input, hides the veil, queues rows 6, 8 and 10 of the scene's OnOpen Enable dialog
    /// and starts playback. It returns false, as the other InventoryClosed callback here does.
    /// </summary>
    bool OnTakePicturesEnds(GameEvent gameEvent, object [] param)
    {
        MAUSL.UnlockInputAndShowCursor();
        MAUWorld.Instance.HideVeil(0.2f, false);

        MAUSL.PlayRows("C02", "OnOpen", "OnOpen", "Enable", 6, 8, 10);
        MAUSL.PlayDialog();
        return false;
    }



    public void C02_Niou_OnOpen_Camera_6()
    {
    }
    public void C02_Niou_OnOpen_Camera_8()
    {
    }
    public void C02_Niou_OnOpen_Camera_10()
    {
    }
    public void C02_Niou_OnOpen_Camera_12()
    {
    }
    public void C02_Niou_OnOpen_Camera_14()
    {
    }
    public void C02_Niou_OnOpen_Camera_16()
    {
    }

    public void C02_Niou_Mouth()
    {
    }
    public void C02_Niou_Mouth_Enable_2()
    {
    }
    public void C02_Niou_Mouth_Enable_4()
    {
    }
    public void C02_Niou_Mouth_Enable_6()
    {
    }

    public void C02_Niou_Mouth_PipePauline_2()
    {
    }
    public void C02_Niou_Mouth_SDCard_2()
    {
    }
    public void C02_Niou_Mouth_SDCard_4()
    {
    }

    public void C02_Niou_Mouth_BrushInkFixative_2()
    {
    }

    public void C02_Niou_Nipple()
    {
    }
    public void C02_Niou_Nipple_Enable_2()
    {
    }
    public void C02_Niou_Nipple_Enable_4()
    {
    }

    public void C02_Niou_Nipple_Magnifier_2()
    {
    }
    public void C02_Niou_Nipple_Camera_2()
    {
    }

    public void C02_Niou_Collar()
    {
    }
    public void C02_Niou_Collar_Enable_2()
    {
    }

    public void C02_Niou_Hand()
    {
    }
    public void C02_Niou_Hand_Enable_2()
    {
    }

    public void C02_Niou_Hand_HammerNormalHammerNylon_2()
    {
        // Adds one to the achievement variable each time either hammer is used on the hand.
        MAUAchievementsManager.GetVariable("SOMEHAMMER_NIOUHAND").Value += 1;
    }

    public void C02_Niou_Staff()
    {
    }
    public void C02_Niou_Staff_Enable_2()
    {
    }
    public void C02_Niou_Staff_Enable_4()
    {
    }

    public void C02_Niou_Base()
    {
    }
    /// <summary>
    /// Checked in order: with the year info used, phrase 6 is kept; otherwise, with the cross info
    /// unavailable, phrase 2; in every other case, phrase 4.
    /// </summary>
    public void C02_Niou_Base_Enable_2()
    {
        if (MAUSL.CheckIncidentState("C00_InfoYears", "Used")) {
            MAUSL.KeepPhrase(6);
        } else if (MAUSL.CheckIncidentState("C00_InfoCrossPauline", "NotAvailable")) {
            MAUSL.KeepPhrase(2);
        } else {
            MAUSL.KeepPhrase(4);
        }
    }
    public void C02_Niou_Base_Enable_4()
    {
    }
    public void C02_Niou_Base_Enable_6()
    {
    }
    public void C02_Niou_Base_InfoCrossPauline_2()
    {
    }
    public void C02_Niou_Base_InfoCrossPauline_4()
    {
        StartCoroutine(NiouInfoCross());
    }
    /// <summary>
    /// Input stays locked while the mechanism video plays, then the dialog moves to its next row.
    /// </summary>
    IEnumerator NiouInfoCross()
    {
        MAUSL.LockInputAndHideCursor();
        yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VC_NiouMechanism"));
        MAUSL.UnlockInputAndShowCursor();
        MAUSL.GoToNextDialogRow();
    }
    /// <summary>
    /// Started from C02_Niou_Base_InfoYears_80. It sets the certificate to "Taken", which makes
    /// OnOpen_Enable_6 keep phrases 6 and 10, and sets InfoYears to "Used", which makes
    /// Base_Enable_2 keep phrase 6.
    /// </summary>
    IEnumerator NiouInfoYears()
    {
        MAUSL.LockInputAndHideCursor();
        MAUInventoryManager.Instance.Show(false, 0f);
        yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VC_NiouOpens"));

        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(OnCertificatePaulineAnimationEnds));

        MAUSL.SetIncident("C00_CertificatePauline", "Taken");
        MAUSL.SetIncident("C00_InfoYears", "Used");
        MAUSL.SetIncident("C00_InfoCrossPauline", "NotAvailable");
    }
    public void C02_Niou_Base_InfoCrossPauline_6()
    {
        // The viewports close only after the current row ends.
        MAUSL.ExecuteOnCurrentRowEnds(MAUSL.CloseAllViewports);
    }

    public void C02_Niou_Base_InfoYears_2()
    {
    }
    public void C02_Niou_Base_InfoYears_4()
    {
    }
    public void C02_Niou_Base_InfoYears_80()
    {
        StartCoroutine(NiouInfoYears());
    }
    /// <summary>
    /// Input stays locked from NiouInfoYears until the inventory closes; this callback then closes
    /// the viewports, unlocks input and sets the progress incident.
    /// </summary>
    bool OnCertificatePaulineAnimationEnds(GameEvent gameEvent, object [] param)
    {
        MAUSL.CloseAllViewports();
        MAUSL.UnlockInputAndShowCursor();
        MAUSL.SetProgressIncident("CP_GetItemCertificate");
        return false;
    }
    public void C02_Niou_Base_Magnifier_2()
    {
    }
    public void C02_Niou_Base_HammerNormalHammerNylon_2()
    {
    }
    public void C02_Niou_Base_CameraSDCardPauline_2()
    {
    }
    public void C02_Niou_Base_Brush_2()
    {
    }
    public void C02_Niou_Base_Brush_4()
    {
    }

    // Umbrella
    public void C02_Umbrella()
    {
    }
    public void C02_Umbrella_OnOpen()
    {
    }
    public void C02_Umbrella_OnOpen_Enable_2()
    {
    }

    public void C02_Umbrella_OnOpen_Magnifier_2()
    {
    }

    // Paintings
    public void C02_Paintings()
    {
    }
    public void C02_Paintings_OnOpen()
    {
    }

    public void C02_Paintings_PaintingK()
    {
    }
    public void C02_Paintings_PaintingK_Enable_2()
    {
        // With an activation count of 1, phrases 4, 6, 8 and 10 are kept, plus 2 if the
        // microcameras were already activated; for any other count only phrases 6 and 8 are kept.
        if (MAUSL.GetActivatedTimes("Paintings_PaintingK") == 1) {
            if (MAUSL.GetActivatedTimes("Paintings_Microcameras") == 0) {
                MAUSL.KeepPhrase(4, 6, 8, 10);
            } else {
                MAUSL.KeepPhrase(2, 4, 6, 8, 10);
            }
        } else {
            MAUSL.KeepPhrase(6, 8);
        }
    }
    public void C02_Paintings_PaintingK_Enable_4()
    {
    }
    public void C02_Paintings_PaintingK_Enable_6()
    {
    }
    public void C02_Paintings_PaintingK_Enable_8()
    {
    }
    public void C02_Paintings_PaintingK_Enable_10()
    {
    }

    public void C02_Paintings_Microcameras()
    {
    }
    public void C02_Paintings_Microcameras_Enable_2()
    {
        // A count of 1 keeps phrases 4 and 6, plus 2 if the painting was already activated. Any
        // other count alternates by parity: 2 keeps 8, 3 keeps 4 and 6, 4 keeps 8, and a count of
        // 0 also falls into the even branch.
        if (MAUSL.GetActivatedTimes("Paintings_Microcameras") == 1) {
            if (MAUSL.GetActivatedTimes("Paintings_PaintingK") == 0) {
                MAUSL.KeepPhrase(4, 6);
            } else {
                MAUSL.KeepPhrase(2, 4, 6);
            }
        } else if (MAUSL.GetActivatedTimes("Paintings_Microcameras") % 2 == 0) {
            MAUSL.KeepPhrase(8);
        } else {
            MAUSL.KeepPhrase(4, 6);
        }
    }
    public void C02_Paintings_Microcameras_Enable_4()
    {
    }
    public void C02_Paintings_Microcameras_Enable_6()
    {
    }
    public void C02_Paintings_Microcameras_Enable_8()
    {
    }

    public void C02_PaulineJohn()
    {
    }

    public void C02_PaulineJohn_OnOpen()
    {
        // Each give action stays enabled until its item reaches the given state, "TakenB" for the
        // pipe and "TakenPics" for the SD card.
        MAUSL.HotspotActionEnabled("PipeJohn", "PaulineJohn_PaulineJohn", !MAUSL.CheckIncidentState("C00_PipeJohn", "TakenB"));
        MAUSL.HotspotActionEnabled("SDCardJohnC", "PaulineJohn_PaulineJohn", !MAUSL.CheckIncidentState("C00_SDCardJohn", "TakenPics"));
    }
    /// <summary>
    /// Give pattern, repeated for each item: flush dialog, set one flag on the C02_PaulineJohn
    /// component of this GameObject, then start the coroutine that loads the conversation about two
    /// seconds later; the flag is set before that load.
    /// </summary>
    public void C02_PaulineJohn_PaulineJohn_SDCardJohnC_90()
    {
        MAUDialogManager.Instance.FlushQueue();

        GetComponent<C02_PaulineJohn>().enterToGiveSDCard = true;
        StartCoroutine(EnterToConversationToGiveItem());
    }
    public void C02_PaulineJohn_PaulineJohn_PipeJohn_90()
    {
        MAUDialogManager.Instance.FlushQueue();

        GetComponent<C02_PaulineJohn>().enterToGivePipe = true;
        StartCoroutine(EnterToConversationToGiveItem());
    }
    public void C02_PaulineJohn_PaulineJohn_SmartphoneC_2()
    {
    }
    public void C02_PaulineJohn_PaulineJohn_SmartphoneC_4()
    {
    }
    /// <summary>
    /// Pipe held without B ("TakenNoB") enters to give both; pipe already "Given" enters to give
    /// only B; any other pipe state does nothing here.
    /// </summary>
    public void C02_PaulineJohn_PaulineJohn_BarringtonBJohn_1()
    {
        if (MAUSL.CheckIncidentState("C00_PipeJohn", "TakenNoB"))
        {
            MAUDialogManager.Instance.FlushQueue();

            GetComponent<C02_PaulineJohn>().enterToGivePipeAndB = true;
            StartCoroutine(EnterToConversationToGiveItem());
        }
        else if (MAUSL.CheckIncidentState("C00_PipeJohn", "Given"))
        {
            MAUDialogManager.Instance.FlushQueue();

            GetComponent<C02_PaulineJohn>().enterToGiveB = true;
            StartCoroutine(EnterToConversationToGiveItem());
        }
    }
    public void C02_PaulineJohn_PaulineJohn_BarringtonBJohn_2()
    {
    }
    public void C02_PaulineJohn_PaulineJohn_BarringtonBJohn_90()
    {
    }
    public void C02_PaulineJohn_PaulineJohn_InfoCrossJohn_90()
    {
        MAUDialogManager.Instance.FlushQueue();

        GetComponent<C02_PaulineJohn>().enterToGiveInfoCrossJohn = true;
        StartCoroutine(EnterToConversationToGiveItem());
    }

    public void C02_PaulineJohn_PaulineJohn_InfoWebC_90()
    {
        MAUDialogManager.Instance.FlushQueue();

        GetComponent<C02_PaulineJohn>().enterToGiveInfoWeb = true;
        StartCoroutine(EnterToConversationToGiveItem());
    }

    /// <summary>
    /// Input is locked for the whole lead-in, and nothing in this coroutine unlocks it. The use
    /// windows close after 1.5 seconds and the viewports 0.5 seconds later, then the conversation
    /// loads.
    /// </summary>
    IEnumerator EnterToConversationToGiveItem()
    {
        MAUSL.LockInputAndHideCursor();

        yield return new WaitForSeconds(1.5f);

        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();

        yield return new WaitForSeconds(0.5f);

        MAUSL.CloseAllViewports();

        MAUSL.Conv_Load("Conv_C02_PaulineJohn");
    }

    public void C02_PaulineJohn_Eyes()
    {
    }
    public void C02_PaulineJohn_Eyes_Enable_2()
    {
    }
    public void C02_PaulineJohn_Eyes_Enable_4()
    {
    }

    public void C02_PaulineJohn_Mouth()
    {
    }
    public void C02_PaulineJohn_Mouth_Enable_2()
    {
    }

    public void C02_PaulineJohn_Shoes()
    {
    }

    public void C02_ExitC01()
    {
        // The veil fades out over 0.3 seconds as the scene is left.
        MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);
    }

    #endregion

}
