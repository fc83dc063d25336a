/*
 * Drives the M02 catacomb scene and its intro. M02_OnOpen either plays the intro videos and
 * conversation when the active scene is M02_Intro, or runs LaunchIntro, which restores the scene
 * and walks the player in. Most public methods are hotspot handlers named after an
 * M02_<hotspot>_<part>_<action>_<number> pattern. They pick dialog phrases from activation counts
 * and incident states, and many right-side or second-point handlers just replay another hotspot's
 * rows through PlayRows. Puzzle state lives in MAUSL incidents such as M02_Laser_Status, the two
 * FloorLaserPoint statuses and the two fence hook statuses, and the Check* methods rebuild scene
 * and viewport objects from them after each change. Timed steps run as coroutines that lock input,
 * play an animation or video, write the incident and unlock; the chain ends in OpenFence and a
 * switch to M03_Well.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Catacombs.
/// </summary>
public class M02 : MonoBehaviour
{
    /// <summary>
    /// Character walked in and out by TaupeEnters with MoveTo_Coroutine, first to
    /// m_taupeTargetPosition and then to m_taupeExitPosition. Its GameObject is enabled on arrival
    /// and disabled once it has left.
    /// </summary>
    public MAUNonPlayer m_taupe;

    /// <summary>
    /// Enabled by LaunchIntro on each entry. On the first openings the intro waits for its Animator
    /// to leave the enter state; later openings jump straight to the watching idle state.
    /// </summary>
    public GameObject m_boris;

    /// <summary>
    /// Walk target JohnEnters uses at the end of the intro.
    /// </summary>
    public Transform m_johnEntersPoint;
    /// <summary>
    /// Point JohnEntersFromM03 walks to when the scene is loaded straight after M03_Well.
    /// </summary>
    public Transform m_johnM03EntersPoint;
    /// <summary>
    /// Point JohnEntersGoesToM03 walks to before the fade and the switch to M03_Well.
    /// </summary>
    public Transform m_johnM03ExitPoint;

    public Transform m_taupeTargetPosition;
    public Transform m_taupeExitPosition;

	public M02_Taupe taupeConv;

    /// <summary>
    /// Ice-axe rigs, shown only while Chapu_Lower_Hook (axeLeft) or Chapu_Upper_Hook (axeRight)
    /// runs. Each has an IceAxe child that is tweened to alpha 0 before the rig is deactivated.
    /// </summary>
    public GameObject axeLeft;
    public GameObject axeRight;
    /// <summary>
    /// Moved onto barSueltaDeArriba or barSueltaDeAbajo by the hook coroutines. Both position and
    /// rotation are copied from the target.
    /// </summary>
    public GameObject bar;

    public GameObject barSueltaDeAbajo;
    public GameObject barSueltaDeArriba;

    /// <summary>
    /// Deactivated while a character walks through the tunnel in JohnEnters or TaupeEnters, and
    /// reactivated once the walk is over.
    /// </summary>
    public GameObject tunnelObstacle;
	
	/// <summary>
	/// Assigned in LaunchIntro. The as cast leaves it null if the incident is not a
	/// MAUIncidentInteger. M02_LeftSkeleton_Leg_Enable_2 dereferences it, so that handler depends
	/// on LaunchIntro having run in this scene instance.
	/// </summary>
	MAUIncidentInteger incidentSkeletonsLegTimes;

    bool SKIP_INTRO = false;

    MAUViewportVideo introVideo;
    /// <summary>
    /// Kept between M02_Boris_Flashlight_Enable_4 and the row-end callback DisableY1Texture, so the
    /// callback hides the same object that was shown.
    /// </summary>
    private GameObject y1Texture;

    /// <summary>
    /// Non-null while a visit started by CallTaupe_Coroutine is running. TaupeEnters sets it back
    /// to null at its end, which releases any CallTaupe_Coroutine waiting on it.
    /// </summary>
    Coroutine taupeCoroutine;
    
    /// <summary>
    /// Scene entry outside the intro scene. It caches the skeleton leg counter, starts a short
    /// fade-in and picks GalleryStart or Taupe as the active hotspot. It then branches on the
    /// OnOpen activation count: a full entrance sequence or a quick restore.
    /// </summary>
    IEnumerator LaunchIntro()
    {
    	incidentSkeletonsLegTimes = MAUWorld.Instance.GetIncident ("M02_SkeletonsLegTimes") as MAUIncidentInteger;
    	
        MAUWorld.Instance.Veil.FadeIn(0.3f);

        MAUSL.SetIncident("M02_IntroTaupeConv", "Disabled", false);

        // A count above zero selects the same hotspot swap that M02_GalleryStart_OnOpen_Laser_2
        // makes, so the swap survives reloading the scene.
        if (MAUSL.Item_GetUsedTimesWith("Laser", "GalleryStart_OnOpen", false) > 0)
        {
            MAUSL.DisableHotspot("GalleryStart");
            MAUSL.EnableHotspot("Taupe");
        }
        else
        {
            MAUSL.EnableHotspot("GalleryStart");
            MAUSL.DisableHotspot("Taupe");
        }

        // A count of 1 or 2 plays the full entrance: ambience, locked input, both hooks reset to
        // Disabled, bar and pivot circle hidden, then the walk-in. A count of 3 takes the else
        // branch, which only restores the fence, Boris's idle pose and, when arriving from
        // M03_Well, the walk back in.
        if (MAUSL.GetActivatedTimes("OnOpen") <= 2)
        {
            MAUSL.PlaySound (MAUSoundType.FX, "AmbienceFX", false, 0);
            MAUSL.PlaySound(MAUSoundType.Ambience, "Ambience", false, 0);

            MAUWorld.Instance.LockInput = true;
            MAUSL.CursorHide();

            MAUSL.SetIncident("M02_Fence_UpperHook_Status", "Disabled", false);
            MAUSL.SetIncident("M02_Fence_LowerHook_Status", "Disabled", false);

            MAUSL.DisableHotspot("Boris");

            MAUSL.DisableGameObject("PivotsFloorCircle_OBJECT", true);
            MAUSL.DisableGameObject("Bar_OBJECT", true);

            // Scene pivots and lasers are rebuilt from their stored incident states before the
            // veil lifts, so they appear as they were left.
            CheckScenePivots();
            CheckSceneLasers();

            // The 2 s pause runs after the quick fade started above. FadeIn(5) then starts
            // together with JohnEnters, which itself waits 1 s before moving the player.
            yield return new WaitForSeconds(2f);

            MAUWorld.Instance.Veil.FadeIn(5);
            StartCoroutine(JohnEnters(1));

            MAUWorld.Instance.EnableGameObject(m_boris, null);
            Animator boris = m_boris.GetComponent<Animator>();
            // Polls once per frame until the Animator is no longer in Boris_Catacumbas_Enter_M02.
            // The Boris hotspot stays disabled until then.
            while (boris.GetCurrentAnimatorStateInfo(0).IsName("Boris_Catacumbas_Enter_M02"))
            {
                yield return null;
            }

            MAUSL.EnableHotspot("Boris");
        }
        else
        {
            // Once OpenFence has stored M02_FenceOpened as True, FenceObstacle is removed again on
            // each later entry.
            if (MAUSL.CheckIncidentState("M02_FenceOpened", "True"))
            {
                MAUSL.DisableGameObject("FenceObstacle", false);
            }

            MAUWorld.Instance.Veil.FadeIn(2);

            MAUSL.EnableHotspot("Boris");

            MAUWorld.Instance.EnableGameObject(m_boris, null);
            Animator boris = m_boris.GetComponent<Animator>();
            boris.Play("Boris_Catacumbas_Idle_Watching");

            // Only a load that comes directly from M03_Well runs the walk-in from the M03 side and
            // the autosave inside JohnEntersFromM03.
            if (MAUWorld.Instance.PreviousLoadedScene == "M03_Well")
            {
                yield return StartCoroutine(JohnEntersFromM03());
            }
        }
    }

    /// <summary>
    /// Mirrors M02_Laser_Status into the scene. Taken hides both skeleton laser models and disables
    /// each floor laser point hotspot whose status is still Hidden. OnRightSkeleton shows the right
    /// laser and enables FloorLaserPoint1, and OnLeftSkeleton shows the left laser and enables
    /// FloorLaserPoint2. In the two On cases the other skeleton's objects are not touched, and any
    /// other status matches no case and changes nothing.
    /// </summary>
    public void CheckSceneLasers()
    {
        switch (MAUSL.GetCurrentIncidentState("M02_Laser_Status"))
        {
            case "Taken":
                MAUSL.DisableGameObject("RightSkeleton_Laser_Scene", true);
                MAUSL.DisableGameObject("LeftSkeleton_Laser_Scene", true);
            
                if (MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint1_Status") == "Hidden")
                {
                    MAUSL.DisableHotspot("FloorLaserPoint1");
                }
            
                if (MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint2_Status") == "Hidden")
                {
                    MAUSL.DisableHotspot("FloorLaserPoint2");
                }
                break;
            case "OnRightSkeleton":
                MAUSL.EnableGameObject("RightSkeleton_Laser_Scene");
                MAUSL.EnableHotspot("FloorLaserPoint1");
                break;
            case "OnLeftSkeleton":
                MAUSL.EnableGameObject("LeftSkeleton_Laser_Scene");
                MAUSL.EnableHotspot("FloorLaserPoint2");
                break;
        }
    }

    /// <summary>
    /// Shows at most one of the DOWN and UP scene models per floor point: Hidden hides both, Down
    /// shows DOWN, Up shows UP. The two points are handled independently, and an unknown status
    /// leaves that point's models as they are.
    /// </summary>
    public void CheckScenePivots()
    {
        switch (MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint1_Status"))
        {
            case "Hidden":
                MAUSL.DisableGameObject("FloorLaserPoint1_DOWN_OBJECT", true);
                MAUSL.DisableGameObject("FloorLaserPoint1_UP_OBJECT", true);
                break;
            case "Down":
                MAUSL.EnableGameObject("FloorLaserPoint1_DOWN_OBJECT");
                MAUSL.DisableGameObject("FloorLaserPoint1_UP_OBJECT", true);
                break;
            case "Up":
                MAUSL.DisableGameObject("FloorLaserPoint1_DOWN_OBJECT", true);
                MAUSL.EnableGameObject("FloorLaserPoint1_UP_OBJECT");
                break;
        }

        switch (MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint2_Status"))
        {
            case "Hidden":
                MAUSL.DisableGameObject("FloorLaserPoint2_DOWN_OBJECT", true);
                MAUSL.DisableGameObject("FloorLaserPoint2_UP_OBJECT", true);
                break;
            case "Down":
                MAUSL.EnableGameObject("FloorLaserPoint2_DOWN_OBJECT");
                MAUSL.DisableGameObject("FloorLaserPoint2_UP_OBJECT", true);
                break;
            case "Up":
                MAUSL.DisableGameObject("FloorLaserPoint2_DOWN_OBJECT", true);
                MAUSL.EnableGameObject("FloorLaserPoint2_UP_OBJECT");
                break;
        }
    }

    /// <summary>
    /// id is a skeleton name such as LeftSkeleton or RightSkeleton, and it builds the object and
    /// hotspot names. When M02_Laser_Status equals "On" + id, for example OnLeftSkeleton for
    /// LeftSkeleton, the viewport laser shows and the Laser hotspot replaces the Head hotspot.
    /// Otherwise the Head hotspot is offered so a laser can be placed. The closing CheckSceneLasers
    /// call keeps the scene behind the viewport in step.
    /// </summary>
    public void CheckViewportSkeletonLasers(string id)
    {
        string incidentValue = MAUSL.GetCurrentIncidentState("M02_Laser_Status");
        if (incidentValue == "On" + id)
        {
            MAUSL.EnableGameObject(id + "_Laser_VP");
            MAUSL.DisableHotspot(id + "_Head");
            MAUSL.EnableHotspot(id + "_Laser");
        }
        else
        {
            MAUSL.DisableGameObject(id + "_Laser_VP", true);
            MAUSL.EnableHotspot(id + "_Head");
            MAUSL.DisableHotspot(id + "_Laser");
        }

        CheckSceneLasers();
    }

    /// <summary>
    /// id is "1" or "2". The beam shows on point 1 while the laser sits on the right skeleton and
    /// on point 2 while it sits on the left one. A visible beam exposes the LaserPoint hotspot only
    /// while the point is still Hidden. For example, status OnLeftSkeleton with id "1" takes the
    /// else branch and hides FloorLaserPoint1_Laser. The switch then enables the pivot hotspot and
    /// cylinder that match Down or Up, and CheckScenePivots updates the scene models.
    /// </summary>
    public void CheckViewportPivots(string id)
    {
        string incidentValue = MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint" + id + "_Status");
        
        if ((MAUSL.GetCurrentIncidentState("M02_Laser_Status") == "OnLeftSkeleton" && id == "2") || (MAUSL.GetCurrentIncidentState("M02_Laser_Status") == "OnRightSkeleton" && id == "1"))
        {
            MAUSL.EnableGameObject("FloorLaserPoint" + id + "_Laser");

            if (incidentValue == "Hidden")
            {
                MAUSL.EnableHotspot("FloorLaserPoint" + id + "_LaserPoint");
            }
            else
            {
                MAUSL.DisableHotspot("FloorLaserPoint" + id + "_LaserPoint");
            }
        }
        else
        {
            MAUSL.DisableGameObject("FloorLaserPoint" + id + "_Laser", true);
            MAUSL.DisableHotspot("FloorLaserPoint" + id + "_LaserPoint");
        }
            
        switch (incidentValue)
        {
            case "Hidden":
                MAUSL.DisableHotspot("FloorLaserPoint" + id + "_PivotDown");
                MAUSL.DisableHotspot("FloorLaserPoint" + id + "_PivotUp");
                MAUSL.DisableGameObject("FloorLaserPoint" + id + "_CylinderDown", true);
                MAUSL.DisableGameObject("FloorLaserPoint" + id + "_CylinderUp", true);
                break;
            case "Down":
                MAUSL.EnableHotspot("FloorLaserPoint" + id + "_PivotDown");
                MAUSL.DisableHotspot("FloorLaserPoint" + id + "_PivotUp");
                MAUSL.EnableGameObject("FloorLaserPoint" + id + "_CylinderDown");
                MAUSL.DisableGameObject("FloorLaserPoint" + id + "_CylinderUp", true);
                break;
            case "Up":
                MAUSL.DisableHotspot("FloorLaserPoint" + id + "_PivotDown");
                MAUSL.EnableHotspot("FloorLaserPoint" + id + "_PivotUp");
                MAUSL.DisableGameObject("FloorLaserPoint" + id + "_CylinderDown", true);
                MAUSL.EnableGameObject("FloorLaserPoint" + id + "_CylinderUp");
                break;
        }

        CheckScenePivots();
    }
    
	/// <summary>
	/// Walk-in after the intro. delay postpones the MoveTo call; LaunchIntro passes 1. The tunnel
	/// obstacle is lifted for the walk, and the 4 s wait covers the move before it is restored.
	/// Only then is input unlocked, click-to-exit enabled for conversations and MP_AfterIntro set.
	/// </summary>
	public IEnumerator JohnEnters(float delay = 0)
	{
        MAUSL.LockInputAndHideCursor();
        tunnelObstacle.SetActive(false);
        yield return new WaitForSeconds(delay);
        MAUWorld.Instance.CurrentPlayer.MoveTo(m_johnEntersPoint.position);

        yield return new WaitForSeconds(4);
        tunnelObstacle.SetActive(true);
        
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
        MAUWorld.Instance.LockInput = false;
        MAUSL.CursorShow();

        MAUSL.SetProgressIncident("MP_AfterIntro");
	}

    /// <summary>
    /// The 2 s wait matches FadeOut(2), so the scene switches once the screen is covered. Input is
    /// still locked when OpenScene is called.
    /// </summary>
    public IEnumerator JohnEntersGoesToM03()
    {
        MAUWorld.Instance.LockInput = true;
        MAUSL.CursorHide();

        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("John_Catacumbas", m_johnM03ExitPoint));
        
        MAUWorld.Instance.Veil.FadeOut(2);

        yield return new WaitForSeconds(2);

        MAUSL.OpenScene("M03_Well|0", false);
    }
    
    /// <summary>
    /// Input and cursor come back only after the walk finishes, and then the scene-change autosave
    /// is requested.
    /// </summary>
    public IEnumerator JohnEntersFromM03()
    {
        MAUWorld.Instance.LockInput = true;
        MAUSL.CursorHide();
        
        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("John_Catacumbas", m_johnM03EntersPoint));

        MAUWorld.Instance.LockInput = false;
        MAUSL.CursorShow();
        
        MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
    }


    private void M02_CloseItemWindow()
    {
        MAUSL.CloseAllItemToUseWithWindows();
    }
    
    
    
    /// <summary>
    /// One component serves two scenes. In M02_Intro it runs the intro videos and conversation; in
    /// any other scene it runs LaunchIntro.
    /// </summary>
    public void M02_OnOpen()
	{
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "M02_Intro")
        {
            StartCoroutine(ShowConv());
        }
        else
        {
            StartCoroutine(LaunchIntro());
        }
	}

    /// <summary>
    /// The listener is registered after the first video and before Conv_Load. As a result, closing
    /// the viewports of Conv_M02_Taupe triggers OnIntroConversationClosed and the second video.
    /// ExitWithClickEnabled is switched off for this conversation; JohnEnters switches it back on.
    /// </summary>
    IEnumerator ShowConv()
    {
        yield return new WaitForSeconds(1);
        MAUWorld.Instance.Veil.FadeIn(0.3f);
        MAUSL.LockInputAndHideCursor();
        MAUSL.PlaySound(MAUSoundType.Ambience, "Ambiente_amsterdam");
        yield return StartCoroutine(MAUSL.ShowVideoFullScreenConv_Coroutine("VM_Intro0", true));
        MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnIntroConversationClosed, true);
        MAUSL.Conv_Load("Conv_M02_Taupe");
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
    }

    /// <summary>
    /// Handler for the ConversationViewportsClosed event registered in ShowConv; it continues the
    /// intro with VM_Intro1.
    /// </summary>
    bool OnIntroConversationClosed(GameEvent gameEvent, object[] param)
    {
        StartCoroutine(VM_Intro1());
        return false;
    }

    /// <summary>
    /// Fades the street ambience to 0 over 0.1 s and starts the Boris music before VM_Intro1 plays.
    /// The veil is then blacked out at once, and 0.5 s later M02_Fence|2 opens, which leaves the
    /// intro scene.
    /// </summary>
    IEnumerator VM_Intro1()
    {
        MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_amsterdam", 0, 0.1f);
        MAUSL.PlaySound(MAUSoundType.Music, "Boris");

        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VM_Intro1", true));

        MAUWorld.Instance.Veil.FadeOut(0);

        yield return new WaitForSeconds(0.5f);
        
        MAUSL.OpenScene("M02_Fence|2", true);
    }
    
    public void M02_OnOpen_OnOpen()
	{
	    MAUSL.UnlockInputAndShowCursor();
	}

	public void M02_JohnSprite()
	{
		
	}

	public void M02_JohnSprite_OnOpen()
	{
		
	}

	public void M02_JohnSprite_Flashlight()
	{
		
	}

	/// <summary>
	/// An activation count of 1 keeps phrases 2 and 4, and a count of 2 keeps 2 and 6. Any other
	/// count, including 0 or 3 and above, keeps only 2.
	/// </summary>
	public void M02_JohnSprite_Flashlight_Enable_2()
	{
        if (MAUSL.GetActivatedTimes("JohnSprite_Flashlight") == 1)
		{
            MAUSL.KeepPhrase(new int[] { 2, 4 });
		}
        else if (MAUSL.GetActivatedTimes("JohnSprite_Flashlight") == 2)
        {
            MAUSL.KeepPhrase(new int[] { 2, 6 });
        }
        else
		{
		    MAUSL.KeepPhrase(2);
		}
	}

	public void M02_JohnSprite_Flashlight_Enable_4()
	{
		
	}
    
    public void M02_JohnSprite_Flashlight_Enable_6()
    {
		
    }

	public void M02_JohnSprite_Backpack()
	{
		
	}

	public void M02_JohnSprite_Backpack_Enable_2()
	{
		
	}
    
    public void M02_JohnSprite_Backpack_Enable_4()
    {
		
    }

	public void M02_JohnSprite_Shoes()
	{
		
	}

	public void M02_JohnSprite_Shoes_Enable_2()
	{
        
	}

	public void M02_JohnSprite_Shoes_Enable_4()
	{
		
	}
    
    public void M02_JohnSprite_Shoes_Enable_6()
    {
		
    }

	public void M02_Boris()
	{
        				
	}

    /// <summary>
    /// Returns false only when option 3,3 of M02_Boris has been chosen at least once and
    /// M00_Lighter is not NotTaken. Either an unchosen option or an untaken lighter keeps the Torch
    /// action enabled.
    /// </summary>
    private bool M02_CheckEnablingTorchWithBoris()
    {
        if (MAUSL.Conv_Option_GetChosenTimes("M02_Boris", 3, 3) == 0)
        {
            return true;
        }

        if (MAUSL.CheckIncidentState("M00_Lighter", "NotTaken"))
        {
            return true;
        }
        
        return false;
    }

	/// <summary>
	/// Recomputed each time Boris's viewport opens, so the Torch and RopeCatacombs actions follow
	/// the current incident states.
	/// </summary>
	public void M02_Boris_OnOpen()
	{
        MAUSL.HotspotActionEnabled("Torch", "Boris_OnOpen", M02_CheckEnablingTorchWithBoris());
        MAUSL.HotspotActionEnabled("RopeCatacombs", "Boris_OnOpen", MAUSL.CheckIncidentState("M00_InfoClimbing", "Available"));
	}

	/// <summary>
	/// Before option 3,3 has been chosen, phrase 2 plays. Afterwards the queued dialog is flushed
	/// and AskForLighterCoroutine reopens the Boris conversation instead.
	/// </summary>
	public void M02_Boris_OnOpen_Torch_2()
	{
        if (MAUSL.Conv_Option_GetChosenTimes("M02_Boris", 3, 3) == 0)
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUDialogManager.Instance.FlushQueue();
            StartCoroutine(AskForLighterCoroutine());
        }
	}

    /// <summary>
    /// Locks input and waits 1 s, then closes the item windows and the viewport. It raises
    /// M02_UseTorchWithBorisOnOpenActivated on the M02_Boris component before loading
    /// Conv_M02_Boris, so the flag is already set when the conversation starts. OnCloseConv unlocks
    /// input once the conversation viewports close.
    /// </summary>
    IEnumerator AskForLighterCoroutine()
    {
        MAUSL.LockInputAndHideCursor();

        yield return new WaitForSeconds(1);

        MAUSL.CloseAllItemToUseWithWindows();

        yield return StartCoroutine(MAUSL.CloseViewportWithButtons_Coroutine());

        this.GetComponent<M02_Boris>().M02_UseTorchWithBorisOnOpenActivated = true;

        MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnCloseConv, true);

        MAUSL.Conv_Load("Conv_M02_Boris");

        yield return new WaitForSeconds(2);
    }

    /// <summary>
    /// Close handler shared by the Boris and Taupe conversations that are started from item use. It
    /// restores the input and cursor that the calling coroutine locked.
    /// </summary>
    bool OnCloseConv(GameEvent gameEvent, object[] param)
    {
        MAUSL.UnlockInputAndShowCursor();
        return false;
    }

	public void M02_Boris_OnOpen_Torch_4()
	{
        
	}
    
    public void M02_Boris_OnOpen_Torch_6()
    {
        
    }

	public void M02_Boris_OnOpen_InfoClimbing_2()
	{
        
	}
    
    public void M02_Boris_OnOpen_InfoClimbing_4()
    {
        
    }
    
    /// <summary>
    /// Plays the InfoClimbing rows of Boris's OnOpen instead of rows of its own.
    /// </summary>
    public void M02_Boris_OnOpen_RopeCatacombs_90()
    {
        MAUSL.PlayRows("M02", "Boris", "OnOpen", "InfoClimbing");
    }

    /// <summary>
    /// Same flow as the torch branch: the dialog queue is flushed and AskForThirstCoroutine reopens
    /// the conversation.
    /// </summary>
    public void M02_Boris_OnOpen_Canteen_1()
    {
        MAUDialogManager.Instance.FlushQueue();
        StartCoroutine(AskForThirstCoroutine());
    }

    IEnumerator AskForThirstCoroutine()
    {
        MAUSL.LockInputAndHideCursor();

        yield return new WaitForSeconds(1);

        MAUSL.CloseAllItemToUseWithWindows();

        yield return StartCoroutine(MAUSL.CloseViewportWithButtons_Coroutine());

        // Raised before Conv_Load, as in AskForLighterCoroutine, but this is the thirst flag on
        // M02_Boris.
        this.GetComponent<M02_Boris>().M02_AskForThirstOnOpenActivated = true;

        MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnCloseConv, true);

        MAUSL.Conv_Load("Conv_M02_Boris");

        yield return new WaitForSeconds(2);
    }

    public void M02_Boris_OnOpen_Canteen_2()
    {
        
    }

    public void M02_Boris_OnOpen_Canteen_4()
    {
        
    }
    
	public void M02_Boris_Flashlight()
	{
		
	}

	/// <summary>
	/// (n - 1) % 2 == 0 holds for odd activation counts: n = 1, 3, 5 keep phrases 2 and 4, and n =
	/// 2, 4 keep only 2. With n = 0 the C# result is -1 % 2 = -1, so that count also keeps only 2.
	/// </summary>
	public void M02_Boris_Flashlight_Enable_2()
	{
        if ((MAUSL.GetActivatedTimes("Boris_Flashlight") - 1) % 2 == 0)
        {
            MAUSL.KeepPhrase(new int[] { 2, 4 });
        }
        else
        {
            MAUSL.KeepPhrase(2);
        }
	}

	/// <summary>
	/// Shows the Y1Texture child of the current viewport while this row plays. DisableY1Texture,
	/// registered for the end of the row, hides it again.
	/// </summary>
	public void M02_Boris_Flashlight_Enable_4()
	{
        y1Texture = MAUViewportManager.Instance.CurrentViewport.UnityGameObject.transform.FindChild("Y1Texture").gameObject;
        if (y1Texture != null)
        {
            y1Texture.SetActive(true);
            MAUSL.ExecuteOnCurrentRowEnds(DisableY1Texture);
        }
	}

    private void DisableY1Texture()
    {
        if (y1Texture != null)
        {
            y1Texture.SetActive(false);
        }
    }

	public void M02_Boris_FaceStain()
	{
		
	}

	/// <summary>
	/// The first activation keeps 2. Once Boris_CCCP has been activated, odd counts keep 2 and even
	/// counts keep 4 and 6: the second look gives 4 and 6, the third gives 2. Without CCCP, each
	/// later look keeps 2.
	/// </summary>
	public void M02_Boris_FaceStain_Enable_2()
	{
        if (MAUSL.GetActivatedTimes("Boris_FaceStain") == 1)
		{
            MAUSL.KeepPhrase(2);
		}
        else if (MAUSL.GetActivatedTimes("Boris_CCCP") > 0)
        {
            if ((MAUSL.GetActivatedTimes("Boris_FaceStain") % 2) == 1)
            {
                MAUSL.KeepPhrase(2);
            }
            else
            {
                MAUSL.KeepPhrase(new int[] { 4, 6 });
            }
        }
        else
		{
		    MAUSL.KeepPhrase(2);
		}
	}

	public void M02_Boris_FaceStain_Enable_4()
	{
        
	}
    
    public void M02_Boris_FaceStain_Enable_6()
    {
        
    }

	public void M02_Boris_CCCP()
	{
	    
	}

	public void M02_Boris_CCCP_Enable_2()
	{
        
	}
    
    public void M02_Boris_CCCP_Enable_4()
    {
        
    }

	public void M02_Fence()
	{
		
	}

	public void M02_Fence_OnOpen()
	{
		
	}

    /// <summary>
    /// A count of 0 or 1 keeps 2. After that the phrase depends on how many floor points are still
    /// Hidden: both Hidden keeps 4, exactly one keeps 6, none keeps 8.
    /// </summary>
    public void M02_Fence_OnOpen_Enable_2()
    {
        if (MAUSL.GetActivatedTimes("Fence") <= 1)
        {
            MAUSL.KeepPhrase(2);
        }
        else if (MAUSL.CheckIncidentState("M02_FloorLaserPoint1_Status", "Hidden") && 
                 MAUSL.CheckIncidentState("M02_FloorLaserPoint2_Status", "Hidden"))
        {
            MAUSL.KeepPhrase(4);
        }
        else if ((MAUSL.CheckIncidentState("M02_FloorLaserPoint1_Status", "Hidden") && !MAUSL.CheckIncidentState("M02_FloorLaserPoint2_Status", "Hidden")) || 
                 (!MAUSL.CheckIncidentState("M02_FloorLaserPoint1_Status", "Hidden") && MAUSL.CheckIncidentState("M02_FloorLaserPoint2_Status", "Hidden")))
        {
            MAUSL.KeepPhrase(6);
        }
        else
        {
            MAUSL.KeepPhrase(8);
        }
    }

    public void M02_Fence_OnOpen_Enable_4()
    {
		
    }
    
    public void M02_Fence_OnOpen_Enable_6()
    {
        
    }
    
    public void M02_Fence_OnOpen_Enable_8()
    {
        
    }
    
    public void M02_Fence_OnOpen_BarIceAxe_2()
    {
        
    }
    
    public void M02_Fence_OnOpen_MedallionJohn_2()
    {
        
    }
    
    public void M02_Fence_OnOpen_Laser_2()
    {
        
    }

    public void M02_Fence_OnOpen_Canteen_2()
    {
        
    }

	public void M02_Fence_Bar()
	{
		
	}

    /// <summary>
    /// Both hooks Disabled keeps 2, only the upper hook Enabled keeps 4, and only the lower hook
    /// Enabled keeps 6. Any other combination, such as both Enabled, skips those three phrases and
    /// hands over the Fence_Bar item with MP_GetItemBar.
    /// </summary>
    public void M02_Fence_Bar_Enable_2()
    {
        if (MAUSL.CheckIncidentState("M02_Fence_UpperHook_Status", "Disabled") && MAUSL.CheckIncidentState("M02_Fence_LowerHook_Status", "Disabled"))
        {
            MAUSL.KeepPhrase(2);
        }
        else if(MAUSL.CheckIncidentState("M02_Fence_UpperHook_Status", "Enabled") && MAUSL.CheckIncidentState("M02_Fence_LowerHook_Status", "Disabled"))
        {
            MAUSL.KeepPhrase(4);
        }
        else if (MAUSL.CheckIncidentState("M02_Fence_UpperHook_Status", "Disabled") &&MAUSL.CheckIncidentState("M02_Fence_LowerHook_Status", "Enabled"))
        {
            MAUSL.KeepPhrase(6);
        }
        else
        {
            MAUSL.PlaySoundOnce(MAUSoundType.FX, "M_COGER_BARRA_METAL");
            MAUSL.SkipDialogPhrase(new int[] { 2, 4, 6 });
            MAUSL.GetItem ("Fence_Bar");
            MAUSL.SetProgressIncident ("MP_GetItemBar");
        }
    }

    public void M02_Fence_Bar_Enable_4()
    {
        
    }
    
    public void M02_Fence_Bar_Enable_6()
    {
        
    }

	public void M02_Fence_UpperHook()
	{
		
	}

	/// <summary>
	/// While the upper hook is still Disabled, phrase 2 plays if the lower hook is also Disabled
	/// and phrase 4 if it is not. An upper hook in any other state keeps 6.
	/// </summary>
	public void M02_Fence_UpperHook_Enable_2()
	{
        if (MAUSL.GetCurrentIncidentState("M02_Fence_UpperHook_Status") == "Disabled")
        {
            if (MAUSL.GetCurrentIncidentState("M02_Fence_LowerHook_Status") == "Disabled")
            {
                MAUSL.KeepPhrase(2);
            }
            else
            {
                MAUSL.KeepPhrase(4);
            }
        }
        else
        {
            MAUSL.KeepPhrase(6);
        }
	}

	public void M02_Fence_UpperHook_Enable_4()
	{
        
	}
    
    public void M02_Fence_UpperHook_Enable_6()
    {
        
    }

	/// <summary>
	/// An ice axe on a Disabled upper hook starts the release coroutine. On a hook already
	/// released, it replays the hook's Enable phrase 6.
	/// </summary>
	public void M02_Fence_UpperHook_IceAxe_2()
	{
        if (MAUSL.GetCurrentIncidentState("M02_Fence_UpperHook_Status") == "Disabled")
        {
            StartCoroutine(Chapu_Upper_Hook());
        }
        else
        {
            MAUSL.PlayRows("M02", "Fence", "UpperHook", "Enable", 6);
        }
	}
	
	/// <summary>
	/// Pauses dialog and locks input while the axe rig plays. At 1 s the item windows close, the
	/// hotspot goes and the status becomes Enabled; the unhook sound plays at 1.8 s, the bar moves
	/// at 3.3 s and the axe has faded by 4.3 s. Because the status is written before the waits, the
	/// final check gives the bar as soon as the lower hook is also Enabled.
	/// </summary>
	private IEnumerator Chapu_Upper_Hook()
	{
	    MAUDialogManager.Instance.Paused = true;
        MAUSL.LockInputAndHideCursor();

        yield return new WaitForSeconds(1);

        MAUSL.CloseAllItemToUseWithWindows();

        axeRight.SetActive(true);

        MAUSL.DisableHotspot("Fence_UpperHook");
        MAUSL.SetIncident("M02_Fence_UpperHook_Status", "Enabled", false);

        yield return new WaitForSeconds(0.8f);
        
        MAUSL.PlaySoundOnce(MAUSoundType.FX, "M_ABRIR_ENGANCHE_BARRA");
        
        yield return new WaitForSeconds(1.5f);

        bar.transform.position = barSueltaDeArriba.transform.position;
        bar.transform.rotation = barSueltaDeArriba.transform.rotation;

        yield return new WaitForSeconds(0.5f);

        TweenAlpha.Begin(axeRight.transform.FindChild("IceAxe").gameObject, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);

        axeRight.SetActive(false);

        MAUSL.UnlockInputAndShowCursor();
        MAUDialogManager.Instance.Paused = false;

        if(MAUSL.CheckIncidentState("M02_Fence_UpperHook_Status", "Enabled") && MAUSL.CheckIncidentState("M02_Fence_LowerHook_Status", "Enabled"))
        {
			MAUSL.PlaySoundOnce (MAUSoundType.FX, "M_COGER_BARRA_METAL");
            MAUSL.GetItem ("Fence_Bar");
            MAUSL.SetProgressIncident ("MP_GetItemBar");
        }
	}

    /// <summary>
    /// Video path for the upper hook: the inventory is hidden and input locked while
    /// VM_AxeUpperHook plays over the current viewport. OnEndUpperHook makes the same hotspot and
    /// status change as Chapu_Upper_Hook and restores the UI, but neither moves the bar nor hands
    /// it over.
    /// </summary>
    void PlayVideoUpperHook()
    {
        MAUInventoryManager.Instance.CurrentInventory.Show(false);

        MAUSL. OverlapVideoInViewport("VM_AxeUpperHook", MAUViewportManager.Instance.CurrentViewport, true, OnEndUpperHook);
        MAUWorld.Instance.LockInput = true;
        MAUSL.CursorHide();
    }

    void OnEndUpperHook()
    {
        Debug.LogWarning("Animación  y sonido UpperHook");

        MAUSL.DisableHotspot("Fence_UpperHook");
        MAUSL.SetIncident("M02_Fence_UpperHook_Status", "Enabled", false);

        MAUSL.CloseAllItemToUseWithWindows();
        MAUInventoryManager.Instance.CurrentInventory.Show(true);
        MAUWorld.Instance.LockInput = false;
        MAUSL.CursorShow();
    }

	public void M02_Fence_LowerHook()
	{
		
    }

	/// <summary>
	/// Reuses the upper hook's Enable rows with the roles swapped. Lower and upper both Disabled
	/// plays 2, lower Disabled with the upper released plays 4, and a lower hook already Enabled
	/// plays 6.
	/// </summary>
	public void M02_Fence_LowerHook_Enable_90()
	{
        if (MAUSL.GetCurrentIncidentState("M02_Fence_LowerHook_Status") == "Disabled")
        {
            if (MAUSL.GetCurrentIncidentState("M02_Fence_UpperHook_Status") == "Disabled")
            {
                MAUSL.PlayRows("M02", "Fence", "UpperHook", "Enable", 2);
            }
            else
            {
                MAUSL.PlayRows("M02", "Fence", "UpperHook", "Enable", 4);
            }
        }
        else
        {
            MAUSL.PlayRows("M02", "Fence", "UpperHook", "Enable", 6);
        }
	}
    
	/// <summary>
	/// An ice axe on a Disabled lower hook starts the release coroutine; otherwise the lower hook's
	/// Enable phrase 6 plays.
	/// </summary>
	public void M02_Fence_LowerHook_IceAxe_90()
	{
        if (MAUSL.GetCurrentIncidentState("M02_Fence_LowerHook_Status") == "Disabled")
        {
            StartCoroutine(Chapu_Lower_Hook());
        }
        else
        {
            MAUSL.PlayRows("M02", "Fence", "LowerHook", "Enable", 6);
        }
	}

	/// <summary>
	/// Mirror of Chapu_Upper_Hook using axeLeft, the lower hook status and barSueltaDeAbajo.
	/// Whichever hook coroutine finishes second finds both statuses Enabled and hands over
	/// Fence_Bar.
	/// </summary>
	IEnumerator Chapu_Lower_Hook()
	{
	    MAUDialogManager.Instance.Paused = true;
        MAUSL.LockInputAndHideCursor();

        yield return new WaitForSeconds(1);

        MAUSL.CloseAllItemToUseWithWindows();

        axeLeft.SetActive(true);

        MAUSL.DisableHotspot("Fence_LowerHook");
        MAUSL.SetIncident("M02_Fence_LowerHook_Status", "Enabled", false);

        yield return new WaitForSeconds(0.8f);
        
        MAUSL.PlaySoundOnce(MAUSoundType.FX, "M_ABRIR_ENGANCHE_BARRA");

	    yield return new WaitForSeconds(1.5f);

        bar.transform.position = barSueltaDeAbajo.transform.position;
        bar.transform.rotation = barSueltaDeAbajo.transform.rotation;

        yield return new WaitForSeconds(0.5f);

        TweenAlpha.Begin(axeLeft.transform.FindChild("IceAxe").gameObject, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);

        axeLeft.SetActive(false);

        MAUSL.UnlockInputAndShowCursor();
        MAUDialogManager.Instance.Paused = false;
        
        if(MAUSL.CheckIncidentState("M02_Fence_UpperHook_Status", "Enabled") && MAUSL.CheckIncidentState("M02_Fence_LowerHook_Status", "Enabled"))
        {
			MAUSL.PlaySoundOnce(MAUSoundType.FX, "M_COGER_BARRA_METAL");
            MAUSL.GetItem ("Fence_Bar");
            MAUSL.SetProgressIncident ("MP_GetItemBar");
        }
	}

    /// <summary>
    /// Video variant for the lower hook, matching PlayVideoUpperHook but playing VM_AxeLowerHook
    /// and ending in OnEndLowerHook.
    /// </summary>
    void PlayVideoLowerHook()
    {
        MAUInventoryManager.Instance.CurrentInventory.Show(false);

        MAUSL.OverlapVideoInViewport("VM_AxeLowerHook", MAUViewportManager.Instance.CurrentViewport, true, OnEndLowerHook);
        MAUWorld.Instance.LockInput = true;
        MAUSL.CursorHide();
    }

    void OnEndLowerHook()
    {
        Debug.LogWarning("Animación  y sonido LowerHook");

        MAUSL.DisableHotspot("Fence_LowerHook");
        MAUSL.SetIncident("M02_Fence_LowerHook_Status", "Enabled", false);

        MAUSL.CloseAllItemToUseWithWindows();
        MAUInventoryManager.Instance.CurrentInventory.Show(true);
        MAUWorld.Instance.LockInput = false;
        MAUSL.CursorShow();
    }

	public void M02_Cross()
	{
		
	}

	public void M02_Cross_OnOpen()
	{
		
	}

	public void M02_Cross_Text()
	{
		
	}

	/// <summary>
	/// While M04_Entered is False: the first look keeps 2, 4 and 6, even counts keep 2, and odd
	/// counts from 3 keep 8. After that, the first look (flag M02_Cross_Text_TimesAfterEnteredInM04
	/// at First) keeps 10 and moves the flag to Next. Later looks draw Random.Range(0, 2), which
	/// gives 0 or 1 because the int upper bound is exclusive; 0 keeps 2 and 4, and 1 keeps 10.
	/// </summary>
	public void M02_Cross_Text_Enable_2()
	{
        if (MAUSL.CheckIncidentState("M04_Entered", "False"))
        {
            if (MAUSL.GetActivatedTimes("Cross_Text") == 1)
            {
                MAUSL.KeepPhrase(new int[] { 2, 4, 6 });
            }
            else if (MAUSL.GetActivatedTimes("Cross_Text") % 2 == 0)
            {
                MAUSL.KeepPhrase(2);
            }
            else
            {
                MAUSL.KeepPhrase(8);
            }
        }
        else
        {
			if (MAUSL.CheckIncidentState ("M02_Cross_Text_TimesAfterEnteredInM04", "First"))
			{
				MAUSL.KeepPhrase(10);

				MAUSL.SetIncident("M02_Cross_Text_TimesAfterEnteredInM04", "Next", false);
			}
			else if (Random.Range(0, 2) == 0)
            {
                MAUSL.KeepPhrase(new int[] { 2, 4 });
            }
            else
            {
                MAUSL.KeepPhrase(10);
            }
        }
	}

    public void M02_Cross_Text_Enable_4()
    {
        
    }

    public void M02_Cross_Text_Enable_6()
    {
        
    }
    
    public void M02_Cross_Text_Enable_8()
    {
    
    }

    public void M02_Cross_Text_Enable_10()
    {

    }

    public void M02_Cross_Text_BarIceAxe_2()
    {
        
    }

	public void M02_Cross_Skull()
	{
        
	}

	public void M02_Cross_Skull_Enable_2()
	{
        
	}

	public void M02_Cross_Skull_MedallionJohn_2()
    {
        
    }

    public void M02_Cross_Skull_Laser_2()
    {
        
    }

    public void M02_Cross_Skull_IceAxe_2()
    {
        
    }

	public void M02_Cross_MedallionSymbol()
	{
        
	}

	public void M02_Cross_MedallionSymbol_Enable_2()
	{
        
	}

	public void M02_Cross_MedallionSymbol_MedallionJohn_90()
	{
	    // The medallion on this symbol replays the Skull's MedallionJohn rows.
	    MAUSL.PlayRows("M02", "Cross", "Skull", "MedallionJohn");
	}

    public void M02_Cross_MedallionSymbol_Laser_2()
    {
        
    }

    public void M02_Cross_MedallionSymbol_BarIceAxe_90()
    {
        // Bar or ice axe on this symbol replays the Text hotspot's Bar|IceAxe rows.
        MAUSL.PlayRows("M02", "Cross", "Text", "Bar|IceAxe");
    }

	public void M02_LeftSkeleton()
	{
        
	}

	public void M02_LeftSkeleton_OnOpen()
	{
        // Each time the viewport opens, its laser and head hotspots are rebuilt from
        // M02_Laser_Status.
        CheckViewportSkeletonLasers("LeftSkeleton");
    }

	public void M02_LeftSkeleton_Head()
	{
        
	}

	/// <summary>
	/// If the leg has never been activated, phrase 2 plays. Once it has and M03_OnOpen exists, 4
	/// plays until FloorLaserPoint2_OnOpen has been activated, and 6 after that. Otherwise odd head
	/// counts keep 8 and even ones 10. The right skeleton reaches this method through PlayRows and
	/// reads the same LeftSkeleton_Leg and FloorLaserPoint2 counts.
	/// </summary>
	public void M02_LeftSkeleton_Head_Enable_2()
	{
        if (MAUSL.GetActivatedTimes("LeftSkeleton_Leg") == 0)
        {
            MAUSL.KeepPhrase(2);
        }
        else if (MAUSL.HasIncident("M03_OnOpen"))
        {
			if (MAUSL.GetActivatedTimes("FloorLaserPoint2_OnOpen") == 0)
			{
                MAUSL.KeepPhrase(4);
            }
			else
			{
                MAUSL.KeepPhrase(6);
            }
        }
        else if (MAUSL.GetActivatedTimes("LeftSkeleton_Head") % 2 != 0)
		{
            MAUSL.KeepPhrase(8);
		}
        else
		{
            MAUSL.KeepPhrase(10);
		}
	}

    public void M02_LeftSkeleton_Head_Enable_4()
    {
        
    }
    
    public void M02_LeftSkeleton_Head_Enable_6()
    {
        
    }
    
    public void M02_LeftSkeleton_Head_Enable_8()
    {
        
    }
    
    public void M02_LeftSkeleton_Head_Enable_10()
    {
        
    }

    /// <summary>
    /// Shared by both skeletons and told apart by currentHotspot.Name. The laser is placed only
    /// while M03_OnOpen does not exist and the floor point under that skeleton is still Hidden:
    /// point 2 for the left skeleton, point 1 for the right. Otherwise phrase 4 plays and nothing
    /// changes. Placing keeps 2 when the summed uses on both heads equal 1 and 6 otherwise, sets
    /// M00_Laser to NotTaken, writes the skeleton into M02_Laser_Status and refreshes the viewport
    /// and the scene.
    /// </summary>
    public void M02_LeftSkeleton_Head_Laser_2()
    {
        MAUSL.PlaySoundOnce(MAUSoundType.FX, "M_COLOCAR_LASER_CALABERA");

        if (MAUHotspotManager.Instance.currentHotspot.Name == "LeftSkeleton")
        {
            if (!MAUSL.HasIncident("M03_OnOpen") && MAUSL.CheckIncidentState("M02_FloorLaserPoint2_Status", "Hidden"))
            {
                if (MAUSL.Item_GetUsedTimesWith("Laser", "LeftSkeleton_Head", false) + MAUSL.Item_GetUsedTimesWith("Laser", "RightSkeleton_Head", false) == 1)
                {
                    MAUSL.KeepPhrase(2);
                }
                else
                {
                    MAUSL.KeepPhrase(6);
                }
                
                MAUSL.SetIncident("M00_Laser", "NotTaken", false);
                MAUSL.SetIncident("M02_Laser_Status", "OnLeftSkeleton", false);

                CheckViewportSkeletonLasers("LeftSkeleton");
            }
            else
            {
                MAUSL.KeepPhrase(4);
            }
        }
        else
        {
            if (!MAUSL.HasIncident("M03_OnOpen") && MAUSL.CheckIncidentState("M02_FloorLaserPoint1_Status", "Hidden"))
            {
                if (MAUSL.Item_GetUsedTimesWith("Laser", "LeftSkeleton_Head", false) + MAUSL.Item_GetUsedTimesWith("Laser", "RightSkeleton_Head", false) == 1)
                {
                    MAUSL.KeepPhrase(2);
                }
                else
                {
                    MAUSL.KeepPhrase(6);
                }
                
                MAUSL.SetIncident("M00_Laser", "NotTaken", false);
                MAUSL.SetIncident("M02_Laser_Status", "OnRightSkeleton", false);
                
                CheckViewportSkeletonLasers("RightSkeleton");
            }
            else
            {
                MAUSL.KeepPhrase(4);
            }
        }
    }
    
    public void M02_LeftSkeleton_Head_Laser_4()
    {
        
    }

    public void M02_LeftSkeleton_Head_RopeCatacombs_2()
    {
        
    }

	public void M02_LeftSkeleton_Laser()
	{
        
	}

	/// <summary>
	/// Taking the laser back from either skeleton sets both incidents to Taken. The refresh then
	/// offers the Head hotspot again, and CheckSceneLasers hides both scene lasers.
	/// </summary>
	public void M02_LeftSkeleton_Laser_Enable_90()
	{
        MAUSL.SetIncident("M00_Laser", "Taken", false);
        MAUSL.SetIncident("M02_Laser_Status", "Taken", false);

        if (MAUHotspotManager.Instance.currentHotspot.Name == "LeftSkeleton")
        {
            CheckViewportSkeletonLasers("LeftSkeleton");
        }
        else
        {
            CheckViewportSkeletonLasers("RightSkeleton");
        }
        
	}

	public void M02_LeftSkeleton_Laser_MedallionJohn_2()
	{
        
	}

	public void M02_LeftSkeleton_Leg()
	{
        
	}

    public void M02_LeftSkeleton_Leg_Enable_2()
	{
		// IncrementValue(1) advances the shared counter on each leg look, including right-leg
		// looks that replay these rows, and a result of 1 keeps 2. Later looks keep 2 until option
		// 8,2 of J07_Fergus has been chosen. After that, phrase 2 is skipped, Fergus_VP opens and
		// rows 20 and 22 of that conversation are inserted as text.
		if (incidentSkeletonsLegTimes.IncrementValue (1) == 1)
        {
            MAUSL.KeepPhrase(2);
        }
		else if (MAUSL.Conv_Option_GetChosenTimes("J07_Fergus", 8, 2) == 0)
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.SkipDialogPhrase(2);
            MAUSL.OpenViewport("Fergus_VP");
			MAUSL.InsertRowsTextOnly ("Conv", "J07_Fergus", "Lv8", "Ch2", new int[]{20, 22});
        }
	}

    public void M02_LeftSkeleton_Leg_BarIceAxe_2()
    {
        
    }

    public void M02_LeftSkeleton_Leg_Lighter_2()
    {
        
    }

	public void M02_RightSkeleton()
	{
        
	}

    public void M02_RightSkeleton_OnOpen()
    {
        // Rebuilds the right skeleton's viewport from M02_Laser_Status through the same helper as
        // the left one.
        CheckViewportSkeletonLasers("RightSkeleton");
    }

	public void M02_RightSkeleton_Head()
	{
        
	}

	/// <summary>
	/// RightSkeleton handlers replay the LeftSkeleton rows, and the shared code tells the two apart
	/// through currentHotspot.Name.
	/// </summary>
	public void M02_RightSkeleton_Head_Enable_90()
	{
        MAUSL.PlayRows("M02", "LeftSkeleton", "Head", "Enable");
	}

    public void M02_RightSkeleton_Head_Laser_90()
    {
        MAUSL.PlayRows("M02", "LeftSkeleton", "Head", "Laser");
    }
    
    public void M02_RightSkeleton_Head_RopeCatacombs_90()
    {
        MAUSL.PlayRows("M02", "LeftSkeleton", "Head", "RopeCatacombs");
    }

	public void M02_RightSkeleton_Laser()
	{
        
	}

	public void M02_RightSkeleton_Laser_Enable_90()
	{
        MAUSL.PlayRows("M02", "LeftSkeleton", "Laser", "Enable");
	}

	public void M02_RightSkeleton_Laser_MedallionJohn_90()
	{
        MAUSL.PlayRows("M02", "LeftSkeleton", "Laser", "MedallionJohn");
	}

	public void M02_RightSkeleton_Leg()
	{
        
	}

	public void M02_RightSkeleton_Leg_Enable_90()
	{
        MAUSL.PlayRows("M02", "LeftSkeleton", "Leg", "Enable");
	}

    public void M02_RightSkeleton_Leg_BarIceAxe_90()
    {
        MAUSL.PlayRows("M02", "LeftSkeleton", "Leg", "Bar|IceAxe");
    }

    public void M02_RightSkeleton_Leg_Lighter_90()
    {
        MAUSL.PlayRows("M02", "LeftSkeleton", "Leg", "Lighter");
    }

	public void M02_FloorLaserPoint1()
	{
        
    }
    
    /// <summary>
    /// Rebuilds point 1's viewport. The Bar action on PivotUp stays available only while the Puerta
    /// object is enabled, and OpenFence disables that object.
    /// </summary>
    public void M02_FloorLaserPoint1_OnOpen()
    {
        CheckViewportPivots("1");

        MAUSL.HotspotActionEnabled("Bar", "FloorLaserPoint1_PivotUp", MAUSL.IsEnabledGameObject("Puerta"));
    }

	public void M02_FloorLaserPoint1_LaserPoint()
	{
        
	}

	/// <summary>
	/// An activation count of 2 or less keeps 2, and higher counts keep 4.
	/// </summary>
	public void M02_FloorLaserPoint1_LaserPoint_Enable_2()
	{
        if (MAUSL.GetActivatedTimes("FloorLaserPoint1_LaserPoint") <= 2)
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.KeepPhrase(4);
        }
	}
    
    public void M02_FloorLaserPoint1_LaserPoint_Enable_4()
    {
        
    }
    
    /// <summary>
    /// Serves both points. Phrase 2 is skipped when the other floor point is no longer Hidden.
    /// </summary>
    public void M02_FloorLaserPoint1_LaserPoint_IceAxe_2()
    {
        if ((MAUHotspotManager.Instance.currentHotspot.Name == "FloorLaserPoint1" && !MAUSL.CheckIncidentState("M02_FloorLaserPoint2_Status", "Hidden")) ||
            (MAUHotspotManager.Instance.currentHotspot.Name == "FloorLaserPoint2" && !MAUSL.CheckIncidentState("M02_FloorLaserPoint1_Status", "Hidden")))
        {
            MAUSL.SkipDialogPhrase(2);
        }
    }

    public void M02_FloorLaserPoint1_LaserPoint_Canteen_2()
    {
        if ((MAUHotspotManager.Instance.currentHotspot.Name == "FloorLaserPoint1" && !MAUSL.CheckIncidentState("M02_FloorLaserPoint2_Status", "Hidden")) ||
            (MAUHotspotManager.Instance.currentHotspot.Name == "FloorLaserPoint2" && !MAUSL.CheckIncidentState("M02_FloorLaserPoint1_Status", "Hidden")))
        {
            MAUSL.SkipDialogPhrase(2);
        }
    }

    /// <summary>
    /// Phrase 2 is skipped once either point is Down or Up. The uncovering video for the hotspot
    /// being viewed is then queued to run after the current row ends.
    /// </summary>
    public void M02_FloorLaserPoint1_LaserPoint_IceAxeCanteen_2()
    {
        if (MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint1_Status") == "Down" || MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint2_Status") == "Down" || 
            MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint1_Status") == "Up" || MAUSL.GetCurrentIncidentState("M02_FloorLaserPoint2_Status") == "Up")
        {
            MAUSL.SkipDialogPhrase(2);
        }

        if (MAUHotspotManager.Instance.currentHotspot.Name == "FloorLaserPoint2")
        {
            MAUSL.ExecuteOnCurrentRowEnds(PlayVideoUnhideFloorLaserPoint2);
        }
        else
        {
            MAUSL.ExecuteOnCurrentRowEnds(PlayVideoUnhideFloorLaserPoint1);   
        }
    }

    /// <summary>
    /// The LaserPoint hotspot is removed before the video so it cannot be used again during
    /// playback. OnEndFloorLaserPoint1 then records the point as Down.
    /// </summary>
    void PlayVideoUnhideFloorLaserPoint1()
    {
        MAUInventoryManager.Instance.CurrentInventory.Show(false);

        MAUSL.DisableHotspot("FloorLaserPoint1_LaserPoint");

        MAUSL.OverlapVideoInViewport("VM_WaterAxeFloor01", MAUViewportManager.Instance.CurrentViewport, true, OnEndFloorLaserPoint1);
        MAUWorld.Instance.LockInput = true;
        MAUSL.CursorHide();
    }

    /// <summary>
    /// Writing Down makes CheckViewportPivots show PivotDown and CylinderDown. The progress
    /// incident is set after the UI has been restored.
    /// </summary>
    void OnEndFloorLaserPoint1()
    {
        MAUSL.CloseAllItemToUseWithWindows();
        MAUInventoryManager.Instance.CurrentInventory.Show(true);
        MAUSL.SetIncident("M02_FloorLaserPoint1_Status", "Down", false);
        CheckViewportPivots("1");
        MAUWorld.Instance.LockInput = false;
        MAUSL.CursorShow();
        
        MAUSL.SetProgressIncident("MP_MultipleCanteenIceAxeGroundPointRight");
    }

    void PlayVideoUnhideFloorLaserPoint2()
    {
        MAUInventoryManager.Instance.CurrentInventory.Show(false);

        MAUSL.DisableHotspot("FloorLaserPoint2_LaserPoint");

        MAUSL.OverlapVideoInViewport("VM_WaterAxeFloor02", MAUViewportManager.Instance.CurrentViewport, true, OnEndFloorLaserPoint2);
        MAUWorld.Instance.LockInput = true;
        MAUSL.CursorHide();
    }

    /// <summary>
    /// Same as OnEndFloorLaserPoint1, but for point 2 and its own progress incident.
    /// </summary>
    void OnEndFloorLaserPoint2()
    {
        MAUSL.CloseAllItemToUseWithWindows();
        MAUInventoryManager.Instance.CurrentInventory.Show(true);
        MAUSL.SetIncident("M02_FloorLaserPoint2_Status", "Down", false);
        CheckViewportPivots("2");
        MAUWorld.Instance.LockInput = false;
        MAUSL.CursorShow();
        
        MAUSL.SetProgressIncident("MP_MultipleCanteenIceAxeGroundPointLeft");
    }

    public void M02_FloorLaserPoint1_LaserPoint_Bar_2()
    {
        
    }

	public void M02_FloorLaserPoint1_PivotDown()
	{
		
	}
    
    public void M02_FloorLaserPoint1_PivotDown_Enable_2()
    {
        
    }

	/// <summary>
	/// A bar on a Down pivot raises it. The hotspot name decides which point's animation and status
	/// change run.
	/// </summary>
	public void M02_FloorLaserPoint1_PivotDown_Bar_90()
	{
        if (MAUHotspotManager.Instance.currentHotspot.Name == "FloorLaserPoint1")
        {
            StartCoroutine (Chapu_PivotUp1());
        }
        else
        {
            StartCoroutine (Chapu_PivotUp2());
        }
	}
    
    /// <summary>
    /// Timed raise. It triggers Bar1Moving and Cylinder1Moving, and after 3 s writes Up and
    /// refreshes so PivotUp and CylinderUp replace the Down objects. Dialog stays paused and input
    /// locked for 6 s in all, with the item windows closing at 4.5 s.
    /// </summary>
    private IEnumerator Chapu_PivotUp1()
	{
	    MAUDialogManager.Instance.Paused = true;
        MAUSL.LockInputAndHideCursor();

        MAUSL.SetAnimTrigger("FloorLaserPoint1_Bar", "Bar1Moving");
        MAUSL.SetAnimTrigger("FloorLaserPoint1_CylinderDown", "Cylinder1Moving");

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "M_BAR_PIVOT");

        yield return new WaitForSeconds(3f);

        MAUSL.SetIncident("M02_FloorLaserPoint1_Status", "Up", false);

        CheckViewportPivots("1");

        yield return new WaitForSeconds(1.5f);

        MAUSL.CloseAllItemToUseWithWindows();

        yield return new WaitForSeconds(1.5f);

        MAUSL.UnlockInputAndShowCursor();
        MAUDialogManager.Instance.Paused = false;
    }

    /// <summary>
    /// Same timing as Chapu_PivotUp1, but with point 2's objects, triggers and status.
    /// </summary>
    private IEnumerator Chapu_PivotUp2()
    {
        MAUDialogManager.Instance.Paused = true;
        MAUSL.LockInputAndHideCursor();


        MAUSL.SetAnimTrigger("FloorLaserPoint2_Bar", "Bar2Moving");
        MAUSL.SetAnimTrigger("FloorLaserPoint2_CylinderDown", "Cylinder2Moving");

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "M_BAR_PIVOT");

        yield return new WaitForSeconds(3f);

        MAUSL.SetIncident("M02_FloorLaserPoint2_Status", "Up", false);

        CheckViewportPivots("2");

        yield return new WaitForSeconds(1.5f);

        MAUSL.CloseAllItemToUseWithWindows();

        yield return new WaitForSeconds(1.5f);

        MAUSL.UnlockInputAndShowCursor();
        MAUDialogManager.Instance.Paused = false;
    }

    /// <summary>
    /// Video alternative to Chapu_PivotUp1. OnEndPivotUp1 writes Up after VM_PivotBar and restores
    /// the inventory and input there.
    /// </summary>
    void PlayVideoPivotUp1()
    {
        MAUInventoryManager.Instance.CurrentInventory.Show(false);
        
        MAUSL. OverlapVideoInViewport("VM_PivotBar", MAUViewportManager.Instance.CurrentViewport, true, OnEndPivotUp1);
        MAUWorld.Instance.LockInput = true;
        MAUSL.CursorHide();
    }

    void OnEndPivotUp1()
    {       
        MAUSL.SetIncident("M02_FloorLaserPoint1_Status", "Up", false);
        
        CheckViewportPivots("1");
        
        MAUSL.CloseAllItemToUseWithWindows();
        MAUInventoryManager.Instance.CurrentInventory.Show(true);
        MAUWorld.Instance.LockInput = false;
        MAUSL.CursorShow();
    }

    void PlayVideoPivotUp2()
    {
        MAUInventoryManager.Instance.CurrentInventory.Show(false);
        
        MAUSL. OverlapVideoInViewport("VM_PivotBar", MAUViewportManager.Instance.CurrentViewport, true, OnEndPivotUp2);
        MAUWorld.Instance.LockInput = true;
        MAUSL.CursorHide();
    }

    void OnEndPivotUp2()
    {       
        MAUSL.SetIncident("M02_FloorLaserPoint2_Status", "Up", false);
        
        CheckViewportPivots("2");
        
        MAUSL.CloseAllItemToUseWithWindows();
        MAUInventoryManager.Instance.CurrentInventory.Show(true);
        MAUWorld.Instance.LockInput = false;
        MAUSL.CursorShow();
    }
    
    public void M02_FloorLaserPoint1_PivotDown_IceAxe_2()
    {
        
    }

    public void M02_FloorLaserPoint1_PivotDown_RopeCatacombs_2()
    {
        
    }

	public void M02_FloorLaserPoint1_PivotUp()
	{
		
	}

	/// <summary>
	/// Phrase 2 plays until M03_OnOpen exists, and 4 from then on.
	/// </summary>
	public void M02_FloorLaserPoint1_PivotUp_Enable_2()
    {
        if (!MAUSL.HasIncident("M03_OnOpen"))
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.KeepPhrase(4);
        }
	}

    public void M02_FloorLaserPoint1_PivotUp_Enable_4()
    {
        
    }

	/// <summary>
	/// Does nothing unless Puerta is enabled. If the other pivot is not Up yet, phrase 2 plays.
	/// With both pivots raised, a bar-use count of 1 or less on this PivotUp keeps 4 and 6, and
	/// phrase 6 opens the fence; a higher count shows the bar as forbidden.
	/// </summary>
	public void M02_FloorLaserPoint1_PivotUp_Bar_2()
	{
	    if (MAUSL.IsEnabledGameObject("Puerta"))
	    {
	        if (MAUHotspotManager.Instance.currentHotspot.Name == "FloorLaserPoint1")
	        {
	            if (!MAUSL.CheckIncidentState("M02_FloorLaserPoint2_Status", "Up"))
	            {
	                MAUSL.KeepPhrase(2);
	            }
	            else if (MAUSL.Item_GetUsedTimesWith("Bar", "FloorLaserPoint1_PivotUp", false) <= 1)
	            {
	                MAUSL.KeepPhrase(new int[]{4, 6});
	            }
	            else
	            {
	                MAUSL.ShowForbidden("Bar");
	            }
	        }
	        else
	        {
	            if (!MAUSL.CheckIncidentState("M02_FloorLaserPoint1_Status", "Up"))
	            {
	                MAUSL.KeepPhrase(2);
	            }
	            else if (MAUSL.Item_GetUsedTimesWith("Bar", "FloorLaserPoint2_PivotUp", false) <= 1)
	            {
	                MAUSL.KeepPhrase(new int[]{4, 6});
	            }
	            else
	            {
	                MAUSL.ShowForbidden("Bar");
	            }
	        }
	    }
	}
    
    public void M02_FloorLaserPoint1_PivotUp_Bar_4()
    {
        
    }
    
    /// <summary>
    /// Keeps the inventory hidden after the dialog and queues OnFenceOpen for the end of this row,
    /// so the fence sequence follows the last phrase.
    /// </summary>
    public void M02_FloorLaserPoint1_PivotUp_Bar_6()
    {
        MAUInventoryManager.Instance.CurrentInventory.ShowInventoryOnDialogEnds = false;

        MAUSL.ExecuteOnCurrentRowEnds(OnFenceOpen);
    }
	
	/// <summary>
	/// Before M03_OnOpen exists, the ice axe replays the Bar phrase 2 rows; afterwards it is shown
	/// as forbidden.
	/// </summary>
	public void M02_FloorLaserPoint1_PivotUp_IceAxe_90()
	{
        if (!MAUSL.HasIncident("M03_OnOpen"))
        {
            MAUSL.PlayRows("M02", "FloorLaserPoint1", "PivotUp", "Bar", 2);
        }
        else
        {
            MAUSL.ShowForbidden("IceAxe");
        }
    }

    /// <summary>
    /// Canteen, Lighter, MedallionJohn and Laser on PivotUp share this rule: phrase 2 before
    /// M03_OnOpen exists, a ShowForbidden mark afterwards.
    /// </summary>
    public void M02_FloorLaserPoint1_PivotUp_Canteen_2()
    {
        if (!MAUSL.HasIncident("M03_OnOpen"))
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.ShowForbidden("Canteen");
        }
    }

    public void M02_FloorLaserPoint1_PivotUp_Lighter_2()
    {
        if (!MAUSL.HasIncident("M03_OnOpen"))
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.ShowForbidden("Lighter");
        }
    }

    public void M02_FloorLaserPoint1_PivotUp_MedallionJohn_2()
    {
        if (!MAUSL.HasIncident("M03_OnOpen"))
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.ShowForbidden("Medallion");
        }
    }

    public void M02_FloorLaserPoint1_PivotUp_Laser_2()
    {
        if (!MAUSL.HasIncident("M03_OnOpen"))
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.ShowForbidden("Medallion");
        }
    }

	public void M02_FloorLaserPoint2()
	{
        
    }

	public void M02_FloorLaserPoint2_OnOpen()
	{
        // Rebuilds point 2's viewport. The Bar action on PivotUp is tied to Puerta, as for point
        // 1.
        CheckViewportPivots("2");

        MAUSL.HotspotActionEnabled("Bar", "FloorLaserPoint2_PivotUp", MAUSL.IsEnabledGameObject("Puerta"));
    }

    public void M02_FloorLaserPoint2_LaserPoint()
    {
        
    }

    /// <summary>
    /// The FloorLaserPoint2 handlers replay FloorLaserPoint1's rows, and those handlers branch on
    /// currentHotspot.Name where the two points differ.
    /// </summary>
    public void M02_FloorLaserPoint2_LaserPoint_Enable_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "LaserPoint", "Enable");
    }

    public void M02_FloorLaserPoint2_LaserPoint_IceAxe_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "LaserPoint", "IceAxe");
    }

    public void M02_FloorLaserPoint2_LaserPoint_Canteen_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "LaserPoint", "Canteen");
    }

    public void M02_FloorLaserPoint2_LaserPoint_IceAxeCanteen_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "LaserPoint", "IceAxe&Canteen");
    }

    public void M02_FloorLaserPoint2_LaserPoint_Bar_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "LaserPoint", "Bar");
    }

    public void M02_FloorLaserPoint2_PivotDown()
    {

    }

    public void M02_FloorLaserPoint2_PivotDown_Enable_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "PivotDown", "Enable");
    }

	public void M02_FloorLaserPoint2_PivotDown_Bar_90()
	{
		MAUSL.PlayRows("M02", "FloorLaserPoint1", "PivotDown", "Bar");
	}
    
    public void M02_FloorLaserPoint2_PivotDown_IceAxe_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "PivotDown", "IceAxe");
    }

    public void M02_FloorLaserPoint2_PivotDown_RopeCatacombs_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "PivotDown", "RopeCatacombs");
    }

    public void M02_FloorLaserPoint2_PivotUp()
    {

    }

    public void M02_FloorLaserPoint2_PivotUp_Enable_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "PivotUp", "Enable");
    }

    public void M02_FloorLaserPoint2_PivotUp_Bar_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "PivotUp", "Bar");
    }

    public void M02_FloorLaserPoint2_PivotUp_IceAxe_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "PivotUp", "IceAxe");
    }

    public void M02_FloorLaserPoint2_PivotUp_Canteen_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "PivotUp", "Canteen");
    }
    
    public void M02_FloorLaserPoint2_PivotUp_Lighter_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "PivotUp", "Lighter");
    }
    
    public void M02_FloorLaserPoint2_PivotUp_MedallionJohn_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "PivotUp", "MedallionJohn");
    }
    
    public void M02_FloorLaserPoint2_PivotUp_Laser_90()
    {
        MAUSL.PlayRows("M02", "FloorLaserPoint1", "PivotUp", "Laser");
    }
    
    /// <summary>
    /// Row-end callback that starts the OpenFence coroutine.
    /// </summary>
    void OnFenceOpen()
    {
        StartCoroutine(OpenFence());
    }

    /// <summary>
    /// Closes all viewports, fades out over 0.3 s and waits 0.4 s so the screen is dark before
    /// VM_OpenDoor. The door state is recorded before OpenScene: the Fence hotspot goes and
    /// M02_FenceOpened becomes True, which LaunchIntro reads on return. Puerta is hidden, which
    /// turns off the pivots' Bar actions, and the pivot circle is shown. Input is still locked when
    /// the scene switches to M03_Well.
    /// </summary>
    IEnumerator OpenFence()
    {        
		MAUSL.LockInputAndHideCursor();

		yield return StartCoroutine (MAUSL.CloseAllViewports_Coroutine ());

        MAUWorld.Instance.Veil.FadeOut(0.3f);
        
        yield return new WaitForSeconds(0.4f);
		
        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VM_OpenDoor", true));

        MAUSL.DisableHotspot("Fence");
        
        MAUSL.SetIncident("M02_FenceOpened", "True", false);
        
        MAUSL.DisableGameObject("Puerta", true);
        MAUSL.EnableGameObject("PivotsFloorCircle_OBJECT");

        MAUSL.OpenScene("M03_Well|0", false);
    }

    public void M02_GalleryStart()
    {
        
    }

	/// <summary>
	/// The Laser action is offered only while M02_TaupeHasBeenInM02 is False; TaupeEnterFirstTime
	/// sets it to True.
	/// </summary>
	public void M02_GalleryStart_OnOpen()
	{
        MAUSL.HotspotActionEnabled("Laser", "GalleryStart_OnOpen", MAUSL.CheckIncidentState("M02_TaupeHasBeenInM02", "False"));
	}

	public void M02_GalleryStart_OnOpen_Enable_2()
	{
        // An activation count of 2 or less keeps 2, and higher counts keep 4.
        if (MAUSL.GetActivatedTimes("GalleryStart_OnOpen") <= 2)
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.KeepPhrase(4);
        }
	}

	public void M02_GalleryStart_OnOpen_Enable_4()
	{
        
	}

	/// <summary>
	/// Skips phrase 2 and swaps GalleryStart for the Taupe hotspot. CallTaupe is queued for the end
	/// of the row, and the Laser action is withdrawn so it cannot be used again.
	/// </summary>
	public void M02_GalleryStart_OnOpen_Laser_2()
	{
        MAUSL.SkipDialogPhrase(2);
		MAUSL.DisableHotspot("GalleryStart");
        MAUSL.EnableHotspot("Taupe");
        MAUSL.ExecuteOnCurrentRowEnds(CallTaupe);
        MAUSL.HotspotActionEnabled("Laser", "GalleryStart_OnOpen", false);
	}

	/// <summary>
	/// One visit. The tunnel obstacle is lifted, the character walks to the target point and
	/// Taupe_VP opens; inventory, cursor and input then go back to the player. Once the
	/// conversation and all viewports have closed, input is locked again while the character walks
	/// out. Afterwards it is disabled, the obstacle is restored and taupeCoroutine is cleared.
	/// </summary>
	IEnumerator TaupeEnters()
	{
		MAUSL.EnableGameObject(m_taupe.gameObject);
        tunnelObstacle.SetActive(false);

        yield return new WaitForSeconds(0.5f);

		yield return StartCoroutine(m_taupe.MoveTo_Coroutine(m_taupeTargetPosition.position));

        yield return new WaitForSeconds(0.2f);

        yield return StartCoroutine(MAUSL.OpenViewport_Coroutine("Taupe_VP", false, false, true, true));
        
        MAUInventoryManager.Instance.CurrentInventory.Show(true);
		MAUSL.CursorShow();
		MAUWorld.Instance.LockInput = false;
        
        // Polls each frame until no conversation is showing and no viewport is open, so the
        // character does not leave in the middle of the talk.
        while (MAUDialogManager.Instance.IsShowingConversation || MAUViewportManager.Instance.OpenedViewports.Count > 0)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.2f);

        MAUSL.LockInputAndHideCursor();

        yield return StartCoroutine(m_taupe.MoveTo_Coroutine(m_taupeExitPosition.position));
		
		MAUSL.DisableGameObject(m_taupe.gameObject, false);
        tunnelObstacle.SetActive(true);
        
        MAUSL.UnlockInputAndShowCursor();

        taupeCoroutine = null;
	}

	/// <summary>
	/// First call only. After closing the item windows and the viewports, it plays
	/// VM_John_Laser_Taupe and sets TaupeHasBeenInM02 to True, which later calls and
	/// GalleryStart_OnOpen read. It then runs the normal TaupeEnters visit.
	/// </summary>
	IEnumerator TaupeEnterFirstTime()
	{
        yield return new WaitForSeconds(1.2f);

        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();

        yield return new WaitForSeconds(0.5f);

        yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());

        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VM_John_Laser_Taupe", true));
        
		MAUSL.SetIncident("M02_TaupeHasBeenInM02", "True", false);

		yield return StartCoroutine(TaupeEnters());
	}
	
	void CallTaupe()
	{
	    StartCoroutine(CallTaupe_Coroutine());
	}

	/// <summary>
	/// Locks input and waits for any running visit to end, so two calls do not move the character
	/// at once. The chosen coroutine is stored in taupeCoroutine, and TaupeEnters clears it at its
	/// end.
	/// </summary>
	IEnumerator CallTaupe_Coroutine()
	{
        MAUSL.LockInputAndHideCursor();

	    while (taupeCoroutine != null)
	    {
	        yield return null;
	    }
        
        if (MAUSL.CheckIncidentState("M02_TaupeHasBeenInM02", "False"))
        {
            taupeCoroutine = StartCoroutine(TaupeEnterFirstTime());
        }
        else
        {
            taupeCoroutine = StartCoroutine(TaupeEnters());
        }
	}
    public void M02_Taupe()
    {
        
    }

    public void M02_Taupe_OnOpen()
    {
        // Opening the taupe hotspot calls the character again through the same guarded path the
        // laser uses.
        CallTaupe();
    }
    
    /// <summary>
    /// Same steps as AskForLighterCoroutine, but it raises
    /// M02_UseInfoClimbingInfoBottomOnOpenActivated on M02_Taupe and reloads Conv_M02_Taupe.
    /// OnCloseConv unlocks input afterwards.
    /// </summary>
    IEnumerator UseInfoClimbingInfoBottomCoroutine()
    {
        MAUSL.LockInputAndHideCursor();

		yield return new WaitForSeconds (1);
        
		MAUSL.CloseAllItemToUseWithWindows();

        yield return StartCoroutine(MAUSL.CloseViewportWithButtons_Coroutine());

        this.GetComponent<M02_Taupe>().M02_UseInfoClimbingInfoBottomOnOpenActivated = true;

        MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnCloseConv, true);

        MAUSL.Conv_Load("Conv_M02_Taupe");

        yield return new WaitForSeconds(2);
    }

    public void M02_Taupe_OnOpen_InfoClimbing_90()
    {        
        StartCoroutine(UseInfoClimbingInfoBottomCoroutine());
    }

    public void M02_Taupe_OnOpen_InfoBottom_90()
    {
        StartCoroutine(UseInfoClimbingInfoBottomCoroutine());
    }
    
    /// <summary>
    /// Keeps phrases 2 and 4 once option 3,8 of M02_Taupe has been chosen while
    /// M02_TaupeHasBeenInM03 is still False. Otherwise only 2 plays.
    /// </summary>
    public void M02_Taupe_OnOpen_RopeCatacombs_2()
    {
        if (MAUSL.Conv_Option_GetChosenTimes ("M02_Taupe", 3, 8) > 0 && MAUSL.CheckIncidentState("M02_TaupeHasBeenInM03", "False"))
        {
            MAUSL.KeepPhrase(2, 4);
        }
        else
        {
            MAUSL.KeepPhrase(2);
        }
    }
    
    public void M02_Taupe_OnOpen_RopeCatacombs_4()
    {
        
    }
    
    
    
    public void M02_Taupe_NeckTatoo()
    {
        
    }
    
    public void M02_Taupe_NeckTatoo_Enable_2()
    {
        
    }
    
    public void M02_Taupe_NeckTatoo_Enable_4()
    {
        
    }
    
    public void M02_Taupe_Pendant()
    {
        
    }
    
    public void M02_Taupe_Pendant_Enable_2()
    {
        
    }
    
    public void M02_Taupe_Pendant_Enable_4()
    {
        
    }
    
    public void M02_Taupe_CardTatoo()
    {
        
    }
    
    public void M02_Taupe_CardTatoo_Enable_2()
    {
        
    }
    
    public void M02_Taupe_CardTatoo_Enable_4()
    {
        
    }
    
    public void M02_Taupe_RightArmTatoo()
    {
        
    }
    
    public void M02_Taupe_RightArmTatoo_Enable_2()
    {
        
    }
    
    public void M02_Taupe_RightArmTatoo_Enable_4()
    {
        
    }
    
    public void M02_Taupe_LeftArmTatoo()
    {
        
    }
    
    public void M02_Taupe_LeftArmTatoo_Enable_2()
    {
        
    }
    
    public void M02_Taupe_LeftArmTatoo_Enable_4()
    {
        
    }
    
    public void M02_Taupe_LegTatoo()
    {
        
    }
    
    public void M02_Taupe_LegTatoo_Enable_2()
    {
        
    }
    
    public void M02_Taupe_LegTatoo_Enable_4()
    {
        
    }
    
    public void M02_Taupe_Shoes()
    {
        
    }
    
    public void M02_Taupe_Shoes_Enable_2()
    {
        
    }
    
    public void M02_Taupe_Shoes_Enable_4()
    {
        
    }
    
    public void M02_ExitM03()
    {
        // Starts the walk to m_johnM03ExitPoint, followed by the fade and the switch to M03_Well.
        StartCoroutine(JohnEntersGoesToM03());
    }
}
