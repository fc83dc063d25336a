/*
 * Runs one dungeon scene's scripted interactions: what happens when the scene opens, one method
 * per dialog-flow step, and coroutine cutscenes. Game state is kept as named incidents read and
 * written through MAUSL, so effects carry over when the scene is reopened. Many flow methods only
 * pick which dialog phrases stay (KeepPhrase), drop some (SkipDialogPhrase), or defer work until
 * the current row ends (ExecuteOnCurrentRowEnds). A breathing loop in Update plays alternating
 * sounds while m_pigBreathing is true, and cutscene coroutines turn that flag off and back on.
 * A01_OnOpen must run before the Face, Boot and Key handlers, because it fetches the integer
 * incidents they dereference.
 */
using UnityEngine;
using System.Collections;

public class A01 : MonoBehaviour
{
    /// <summary>
    /// Camera transform that noteFalls tweens toward m_cameraPoint over 6 seconds during the untie
    /// cutscene.
    /// </summary>
    public Transform m_cameraCorpse;
    public Transform m_cameraPoint;
    public Transform m_note;
    /// <summary>
    /// Channel for the breathing sounds. ResetPigBreathingCounter sets its volume before every
    /// sound, and the out-of-dungeon sequence fades it out.
    /// </summary>
    public MAUChannel m_cerdeteChannel;
    public MAUChannel m_chain1Channel;
    public MAUChannel m_chain2Channel;
    /// <summary>
    /// Animator switched to its "Idle_Sleep" state whenever breathing is started, either after the
    /// intro or on a later scene open.
    /// </summary>
    public Animator m_cerdete;
    /// <summary>
    /// Seconds between two breathing sounds. Inhale and exhale alternate, so at the default 1.2 a
    /// full inhale-exhale cycle takes about 2.4 seconds.
    /// </summary>
    private float m_targetCounter = 1.2f;
    /// <summary>
    /// Gates the Update breathing loop. Cutscene coroutines clear it so no breaths play during
    /// them, and set it again when they finish.
    /// </summary>
    private bool m_pigBreathing;
    /// <summary>
    /// Adds 0.5 to the breathing volume while set. A01_PigSleeping sets it, and OnViewportClose
    /// clears it when any viewport close animation ends.
    /// </summary>
    private bool m_pigOnViewport;
    /// <summary>
    /// Selects the inhale or the exhale sound set for the next breath. It flips after every sound
    /// played.
    /// </summary>
    private bool m_pigExhale;
    /// <summary>
    /// Scaled time accumulated since the last breath. It is zeroed only when a sound actually
    /// plays.
    /// </summary>
    private float m_counter;

    public Animator PigAnimatorController;
    /// <summary>
    /// Its "IsRage" bool is set true in A01_PigRage_OnOpen and false in
    /// A01_PigSleeping_Face_Cloth_7.
    /// </summary>
    public Animator PigRageAnimatorController;

    /// <summary>
    /// Viewport whose children are looked up by name: "RagePos", "BarHitPos", "Camera Path",
    /// "IronBar_HotHit", "IronBar_ColdHit" and "Particles". FindChild returns null for a missing
    /// child, so renaming any of these in the scene makes the related cutscene throw.
    /// </summary>
    public MAUViewport3D viewportPig;

    /// <summary>
    /// Object activated when the corpse drops, either by DropCorpse or near the end of
    /// OpenViewportCorpseFalling.
    /// </summary>
    public GameObject CorpseConduct;

    /// <summary>
    /// _PigHitByHotIronBar resets this to false before the jar video and sets it to true after that
    /// video coroutine returns.
    /// </summary>
    bool bIsGuardThrowsJarVideoClosed = false;

    /// <summary>
    /// Integer incidents fetched in A01_OnOpen and null until then. corpseFaceIncident is one
    /// counter shared by the hanging and the ground corpse Face flows, so looks at either body add
    /// to the same value.
    /// </summary>
    MAUIncidentInteger corpseFaceIncident = null;
    MAUIncidentInteger corpseGroundFaceBootIncident = null;
    MAUIncidentInteger pigSleepingBodyKeyIncident = null;
    MAUIncidentInteger kitchenIntCauldromIncident = null;
    MAUIncidentInteger pigSleepingBodyBootIncident = null;

    /// <summary>
    /// Animator for the bar in the fire. KitchenFireIronBar starts its "Inside Fire" state at
    /// normalized time 0.7 when the bar is not cold.
    /// </summary>
    public Animator ironBarInFireAnimator;

    /// <summary>
    /// Spawn point for the player when the previous scene was "A02_Guard"; A01_OnOpen moves the
    /// player here.
    /// </summary>
    public Transform dummyComeBackFromA02;

    /// <summary>
    /// Prefab instantiated once and renamed "IronbarStatus", so that GameObject.Find can tell on
    /// later opens that it already exists. OnVA_OutOfDungeonEnds destroys it before leaving the
    /// scene.
    /// </summary>
    public Transform ironBarStatusPrefab;

    /// <summary>
    /// Clip whose length plus 0.5 seconds sets how long OpenViewportCorpseFalling waits before it
    /// opens its viewport.
    /// </summary>
    public AnimationClip m_RejaAnimClip;

    /// <summary>
    /// Controller assigned to the player's animator once the shackles are removed, both on scene
    /// open and after the unchain video.
    /// </summary>
    public RuntimeAnimatorController JohnNormalAnimatorController = null;

    /// <summary>
    /// Time-scale curve that noteFalls samples over 0 to 3 seconds of unscaled time. Its values
    /// become Time.timeScale directly, so 1 means normal speed.
    /// </summary>
    public AnimationCurve timeScaleCurve;

    /// <summary>
    /// Initialized to false and assigned nowhere in this class, so A01_OnOpen normally takes one of
    /// its other two branches.
    /// </summary>
    bool SKIP_INTRO = false;

    public AudioReverbZone reverbZone;

    /// <summary>
    /// Reference to the full-screen exit video, kept so OnVA_OutOfDungeonEnds can disable its
    /// camera. It stays null until A01_CorpseGround_Face_ClothInfoGuardPoisoned_3 runs.
    /// </summary>
    MAUViewportVideo videoOutOfDungeon = null;

    /// <summary>
    /// Adds frame time until the threshold is reached. At 60 fps (about 0.0167 s per frame), the
    /// first breath sounds after roughly 72 frames.
    /// </summary>
    void Update()
    {
        if (m_pigBreathing)
        {
            if (m_counter < m_targetCounter)
            {
                m_counter += Time.deltaTime;
            }
            else
            {
                // If the channel is paused, the reset returns early and leaves m_counter at or
                // above the target, so this branch is retried every frame until the channel
                // resumes.
                ResetPigBreathingCounter();
            }
        }
    }

    /// <summary>
    /// Plays one breath and restarts the timer. Nothing changes while the channel is paused, so no
    /// breath is skipped or counted during a pause.
    /// </summary>
    void ResetPigBreathingCounter()
    {
        if (m_cerdeteChannel.IsPaused)
            return;

        // Picks a base volume between 0 and 0.25, then adds 0.5 while the pig viewport is open.
        // For example, a roll of 0.1 gives 0.6 with the viewport open and 0.1 with it closed.
        float minVolumePig = Random.Range(0f, 0.25f) + (m_pigOnViewport ? 0.5f : 0f);

        m_cerdeteChannel.volume = minVolumePig;

        if (m_pigExhale)
        {
            // Unity's integer Random.Range excludes its maximum, so the suffix is 0 or 1 and the
            // key picks one of two sound variants.
            MAUSL.PlaySoundOnce(m_cerdeteChannel, MAUSoundType.FX, "A_CERDO_EXALAR_" + Random.Range(0, 2), false, 0f, -1f);
        }
        else
        {
            MAUSL.PlaySoundOnce(m_cerdeteChannel, MAUSoundType.FX, "A_CERDO_INHALAR_" + Random.Range(0, 2), false, 0f, -1f);
        }
        
        // Zeroing the counter and flipping the exhale flag only after a sound has played keeps the
        // inhale and exhale sounds strictly alternating.
        m_counter = 0f;
        m_pigExhale = !m_pigExhale;
    }

    /// <summary>
    /// Fires for every viewport close animation, not only the pig's. The louder breathing therefore
    /// stops on the next breath after any viewport closes.
    /// </summary>
    public bool OnViewportClose(GameEvent gameEvent, params object[] param)
    {
        m_pigOnViewport = false;
        return false;
    }

    /// <summary>
    /// Removes the two listeners that A01_OnOpen and A01_OnOpen_OnOpen add without removing them
    /// themselves. The one-shot handlers elsewhere remove their own registrations.
    /// </summary>
    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, this.OnViewportClose);
        MAUMessaging.RemoveListener(GameEvent.VideoStateChange, this.DisableOnOpen);
    }

    /// <summary>
    /// Sets up the scene on each open. It takes a skip-intro branch, a first-open branch or a
    /// returning branch, then applies the same incident-driven object toggles, hotspot tuning and
    /// counter lookups on every path.
    /// </summary>
    public void A01_OnOpen()
    {
        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClose, false);

        // Puts the scene straight into a late state: intro marked finished, items taken, shackles
        // removed, bar at "Hot1", and the chain objects toggled as after unchaining.
        if (SKIP_INTRO)
        {
            MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
            MAUWorld.Instance.LockInput = false;
            MAUSL.DisableGameObject("CorpseFalling_Mesh", false);
            MAUSL.DisableHotspot("CorpseHanging");
            MAUSL.DisableHotspot("CorpseGround");
            MAUSL.DisableGameObject("A01_Corpse", false);
            MAUSL.DisableHotspot("JarGuard");
            MAUSL.DisableGameObject("A01_JarGuard", false);
            MAUSL.DisableHotspot("PigRage");
            MAUWorld.Instance.Veil.FadeIn(0.3f);

            MAUSL.SetAnimState("JOHN_KID_DUNGEON", "Idle Shackled", 0, 0);
            MAUSL.SetIncident("A01_IntroVideoFinished", "True", false);
            MAUSL.SetIncident("A01_JarCell", "Taken", false);
            MAUSL.SetIncident("A01_Toad", "Normal", false);
            MAUSL.SetIncident("A01_InfoGuardSkeptic", "Available", false);
            MAUSL.SetIncident("A01_Key", "Taken", false);
            MAUSL.SetIncident("A01_Boot", "Taken", false);
            MAUSL.SetIncident("A01_Cloth", "Taken", false);
            MAUSL.SetIncident("A01_IronBar", "Hot1", false);
            MAUSL.SetIncident("A01_JohnShackles", "Removed", false);

            MAUSL.DisableGameObject("A01_John_Wall_Rope", false);
            MAUSL.DisableGameObject("ObstaclesJohn", false);
            MAUSL.EnableGameObject("A01_ChainWall");

            MAUSL.PlaySound(MAUSoundType.FX, "AmbienceFX", false, 0);
            MAUSL.PlaySound(MAUSoundType.Music, "A01_John", false, 0);

            MAUWorld.Instance.Veil.FadeIn(0.3f);
        }
        else if (MAUSL.GetActivatedTimes("OnOpen") == 1)
        {
            // Reverb is turned off before the intro video.
            MAUSL.DisableReverb();

            MAUSL.SetProgressIncident("AP_InitBlock");
            MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
            MAUWorld.Instance.LockInput = true;
            MAUSL.ShowVideoFullScreen("VA_GeneralIntro", OnIntroFinished, string.Empty, string.Empty, string.Empty);
            MAUSL.DisableGameObject("CorpseFalling_Mesh", false);
            MAUSL.DisableHotspot("CorpseHanging");
            MAUSL.DisableHotspot("CorpseGround");
            MAUSL.DisableGameObject("A01_Corpse", false);

            MAUSL.DisableHotspot("JarGuard");
            MAUSL.DisableGameObject("A01_JarGuard", false);

            MAUSL.DisableHotspot("PigRage");
            MAUSL.DisableHotspot("ConductGrill");
        }
        else
        {
            // Later opens skip the video: the player returns to the spawn dummy if coming from
            // A02_Guard, the intro incident is made true, input is unlocked, and breathing starts
            // at once.
            if (MAUWorld.Instance.PreviousLoadedScene.Equals("A02_Guard"))
            {
                MAUWorld.Instance.CurrentPlayer.MoveTo(dummyComeBackFromA02.position, false, false, false, null);
            }

            MAUSL.SetIncident("A01_IntroVideoFinished", "True", false);

            MAUWorld.Instance.UIController.Cursor.Show(false);
            MAUWorld.Instance.LockInput = false;
            MAUWorld.Instance.Veil.FadeIn(0.3f);

            m_pigBreathing = true;
            m_cerdete.Play("Idle_Sleep");
            // The two chain channels get the same 0.2 volume that OnIntroFinished sets on the
            // first-open path.
            m_chain1Channel.volume = 0.2f;
            m_chain2Channel.volume = 0.2f;
        }

        // Keeps the boot obstacle active until the boot is taken; A01_Boot_Boot_Enable_3 disables
        // it at pickup.
        if(MAUSL.CheckIncidentState("A01_Boot", "NotTaken"))
        {
            MAUSL.EnableGameObject("ObstacleBoot");
            
        }

        // Repeats the object and animator changes made by OnVideoUnchainedEnds, so that reopening
        // the scene after unchaining shows the same layout. Otherwise the chain obstacle is
        // hidden.
        if(MAUSL.CheckIncidentState("A01_JohnShackles", "Removed"))
        {
            MAUSL.DisableGameObject("A01_John_Wall_Rope", false);
            MAUSL.DisableGameObject("ObstaclesJohn", false);
            MAUSL.EnableGameObject("A01_ChainWall");
            MAUSL.EnableGameObject("ObstacleChain");

            MAUWorld.Instance.CurrentPlayer.animator.runtimeAnimatorController = JohnNormalAnimatorController;
        }
        else
        {
            MAUSL.DisableGameObject("ObstacleChain", false);
        }

        // Runs after the shackle check above; the tuning applies only when A01_JohnShackles reads
        // "Removed".
        AdjustsDistanceAndAnglesForGamepad();

        //INCIDENTS FOR CORPSE HANGING
        corpseFaceIncident = MAUWorld.Instance.GetIncident("A01_CorpseFace_ActivatedTimes") as MAUIncidentInteger;

        //INCIDENTS FOR CORPSE GROUND
        corpseGroundFaceBootIncident = MAUWorld.Instance.GetIncident("A01_CorpseGround_Face_Boot_Times") as MAUIncidentInteger;

        //INCIDENTS FOR PIG SLEEPING
        pigSleepingBodyKeyIncident = MAUWorld.Instance.GetIncident("A01_PigSleeping_Body_Key_Times") as MAUIncidentInteger;

        //INCIDENTS FOR KITCHEN
        kitchenIntCauldromIncident = MAUWorld.Instance.GetIncident("A01_Kitchen_IntCauldrom_Times") as MAUIncidentInteger;
        pigSleepingBodyBootIncident = MAUWorld.Instance.GetIncident("A01_PigSleeping_Body_Boot_Times") as MAUIncidentInteger;

        // GameObject.Find only sees active objects named "IronbarStatus". If none is found, one is
        // created, so repeated opens do not stack copies.
        if (!GameObject.Find("IronbarStatus"))
        {
            GameObject go = Instantiate(ironBarStatusPrefab).gameObject;
            go.name = "IronbarStatus";
                
        }
    }

    /// <summary>
    /// Callback for the intro video. It enables and stands up the player object, marks the intro
    /// finished, starts the ambience and the breathing, unlocks the inventory and starts the
    /// tutorial.
    /// </summary>
    private void OnIntroFinished()
    {
        MAUSL.EnableGameObject("JOHN_KID_DUNGEON");
        // Fades the veil in with 0 as the duration argument.
        MAUWorld.Instance.Veil.FadeIn(0f);

        MAUSL.SetAnimParameter("JOHN_KID_DUNGEON", "Standup", "T", "true");
        MAUSL.SetAnimState("JOHN_KID_DUNGEON", "Up", 0, 0f);
        MAUSL.SetIncident("A01_IntroVideoFinished", "True", false);

        MAUSL.PlaySound(MAUSoundType.FX, "AmbienceFX", false, 0);

        m_pigBreathing = true;
        m_cerdete.Play("Idle_Sleep");

        m_chain1Channel.volume = 0.2f;
        m_chain2Channel.volume = 0.2f;

        MAUInventoryManager.Instance.Lock = false;

        MAUTutorial.Instance.StartTutorial();
    }

    /// <summary>
    /// Registers DisableOnOpen for video state changes. Autosaves only from the second activation
    /// of "OnOpen" on, so the first visit, which starts with the intro video, is not autosaved
    /// here.
    /// </summary>
    public void A01_OnOpen_OnOpen()
    {
        MAUMessaging.AddListener(GameEvent.VideoStateChange, this.DisableOnOpen);

        if (MAUSL.GetActivatedTimes("OnOpen") > 1)
        {
            MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
        }
    }

    /// <summary>
    /// Ignores every video state except End. On End it removes itself and fades the veil in.
    /// param[0] must be the MAUViewportVideo, or the cast throws.
    /// </summary>
    private bool DisableOnOpen(GameEvent gameEvent, params object[] param)
    {
        MAUViewportVideo videoViewport = (MAUViewportVideo)param[0];
        if(videoViewport.VideoState == VideoState.End)
        {
            MAUMessaging.RemoveListener(GameEvent.VideoStateChange, this.DisableOnOpen);

            MAUWorld.Instance.Veil.FadeIn(0.3f);
        }

        return false;
    }


    //--------------------------------------------------------------------
    // Flow_1

    public void A01_JohnShackled()
    {

    }

    //--------------------------------------------------------------------
    // Flow_1_1

    public void A01_JohnShackled_OnOpen()
    {

    }


    public void A01_JohnShackled_OnOpen_Enable_1()
    {
        

    }


    //--------------------------------------------------------------------
    // Flow_1_2

    public void A01_JohnShackled_Face()
    {
        

    }


    public void A01_JohnShackled_Face_Enable_2()
    {

    }


    public void A01_JohnShackled_Face_Enable_3()
    {        

    }


    //--------------------------------------------------------------------
    // Flow_1_2_1

    public void A01_JohnShackled_Face_Toad_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_1_3

    public void A01_JohnShackled_TornClothes()
    {
        

    }


    public void A01_JohnShackled_TornClothes_Enable_1()
    {
        

    }


    //--------------------------------------------------------------------
    // Flow_1_4

    public void A01_JohnShackled_Arm()
    {

    }


    public void A01_JohnShackled_Arm_Enable_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_1_5

    public void A01_JohnShackled_Palm()
    {
        

    }


    public void A01_JohnShackled_Palm_Enable_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_1_6

    public void A01_JohnShackled_Knee()
    {

    }


    public void A01_JohnShackled_Knee_Enable_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_1_7

    public void A01_JohnShackled_Shackles()
    {

    }


    public void A01_JohnShackled_Shackles_Enable_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_1_7_1

    public void A01_JohnShackled_Shackles_Key_1()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_1_7_2

    public void A01_JohnShackled_Shackles_Key_2()
    {
        // Starts the unchain cutscene. Input is locked, hotspots and cursor are hidden,
        // item-to-use windows are closed, and the video is overlaid on the current viewport.
        // OnVideoUnchainedEnds undoes the locks and records the result.
        MAUWorld.Instance.LockInput = true;

        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
        MAUSL.CursorHide();
        MAUSL.CloseAllItemToUseWithWindows();
        MAUSL.OverlapVideoInViewport("VA_JohnUnchained", MAUViewportManager.Instance.CurrentViewport, true, OnVideoUnchainedEnds);
        // Sends ShowInventory with false so the inventory stays hidden during the video.
        MAUMessaging.Send(GameEvent.ShowInventory, false);

        // This runs before OnVideoUnchainedEnds sets the shackles incident, so the tuning changes
        // hotspots here only if that incident already reads "Removed".
        AdjustsDistanceAndAnglesForGamepad();

    }

    /// <summary>
    /// One-shot handler: it removes its own registration for whatever event fired it, then sends
    /// ShowInventory with false.
    /// </summary>
    bool DontShowInventory(GameEvent gameEvent, object[] param)
    {
        MAUMessaging.RemoveListener(gameEvent, DontShowInventory);
        MAUMessaging.Send(GameEvent.ShowInventory, false);
        return false;
    }

    /// <summary>
    /// Closes all viewports, restores input and cursor, and sets the shackles incident.
    /// </summary>
    void OnVideoUnchainedEnds()
    {
        MAUSL.CloseAllViewports();

        MAUWorld.Instance.LockInput = false;

        MAUSL.CursorShow();

        MAUSL.SetIncident("A01_JohnShackles", "Removed", false);

        // The object swap and animator change happen only when the loaded scene is "A01_Cell". The
        // incident is set regardless, so A01_OnOpen reapplies the swap the next time the scene
        // opens.
        if(MAUWorld.Instance.CurrentLoadedScene == "A01_Cell")
        {
            MAUSL.DisableGameObject("A01_John_Wall_Rope", false);     
            MAUSL.DisableGameObject("ObstaclesJohn", false);
            MAUSL.EnableGameObject("ObstacleChain");
            MAUSL.EnableGameObject("A01_ChainWall");
            

            MAUWorld.Instance.CurrentPlayer.animator.runtimeAnimatorController = JohnNormalAnimatorController;

            // Clears the animator's "IsShackled" bool on the new controller after it is assigned.
            MAUWorld.Instance.CurrentPlayer.animator.SetBool("IsShackled", false);
        }  
        
        MAUSL.SetProgressIncident("AP_UseKeyWithShackles");
    }

    /// <summary>
    /// Widens gamepad activation for five hotspots once the shackles are off: max distance 5, angle
    /// band 40 to 120, and a turn when the angle exceeds 30. Any name without a hotspot is skipped,
    /// so the loop tolerates a missing one.
    /// </summary>
    void AdjustsDistanceAndAnglesForGamepad()
    {
        if (MAUSL.GetCurrentIncidentState("A01_JohnShackles") == "Removed")
        {
            string[] names = new string[] { "IronBar", "Shelf", "Kitchen", "Stocks", "Boot" };

            foreach (var name in names)
            {
                MAUHotspot hotspot = MAUHotspotManager.Instance.GetHotspot(name);
                if (hotspot != null)
                {
                    hotspot.gamePadActivateMaxDistance = 5;
                    hotspot.gamePadActivateMinAngle = 40;
                    hotspot.gamePadActivateMaxAngle = 120;
                    hotspot.gamePadRotateIfAngleBiggerThan = 30;
                }
            }
        }
    }
    //--------------------------------------------------------------------
    // Flow_1_8

    public void A01_MinigameShackleKey()
    {
        
    }


    public void A01_MinigameShackleKey_OnOpen()
    {
        

    }


    //--------------------------------------------------------------------
    // Flow_2

    public void A01_JohnNormal()
    {

    }


    //--------------------------------------------------------------------
    // Flow_2_1

    public void A01_JohnNormal_OnOpen()
    {
        // All three item actions are enabled only while the cloth is not "Bloody", and they switch
        // off once the minigame marks it so.
        MAUSL.HotspotActionEnabled("InfoPigBlood", "JohnNormal_Arm", !MAUSL.CheckIncidentState("A01_Cloth", "Bloody"), false);
        MAUSL.HotspotActionEnabled("Cloth", "JohnNormal_Palm", !MAUSL.CheckIncidentState("A01_Cloth", "Bloody"), false);
        MAUSL.HotspotActionEnabled("Boot", "JohnNormal_Palm", !MAUSL.CheckIncidentState("A01_Cloth", "Bloody"), false);
    }


    //--------------------------------------------------------------------
    // Flow_2_2

    public void A01_JohnNormal_Face()
    {

    }


    public void A01_JohnNormal_Face_Enable_2()
    {

    }


    //--------------------------------------------------------------------
    // Flow_2_2_1

    public void A01_JohnNormal_Face_JarCell_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_2_2_2

    public void A01_JohnNormal_Face_Toad_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_2_2_3

    public void A01_JohnNormal_Face_Toad_2()
    {
        

    }


    //--------------------------------------------------------------------
    // Flow_2_2_4

    public void A01_JohnNormal_Face_Cloth_1()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_2_2_5

    public void A01_JohnNormal_Face_Cloth_2()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_2_2_6

    public void A01_JohnNormal_Face_Boot_1()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_2_2_7

    public void A01_JohnNormal_Face_Boot_2()
    {
        

    }


    //--------------------------------------------------------------------
    // Flow_2_3

    public void A01_JohnNormal_TornClothes()
    {
        

    }


    public void A01_JohnNormal_TornClothes_Enable_2()
    {

    }


    //--------------------------------------------------------------------
    // Flow_2_3_1

    public void A01_JohnNormal_TornClothes_Cloth_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_2_4

    public void A01_JohnNormal_Arm()
    {
        

    }


    public void A01_JohnNormal_Arm_Enable_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_2_4_1

    public void A01_JohnNormal_Arm_Boot_1()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_2_4_2

    public void A01_JohnNormal_Arm_Boot_4()
    {
        // Defers closing the item windows until the current dialog row ends, so the windows stay
        // visible while the line plays.
        MAUSL.ExecuteOnCurrentRowEnds(CloseItemsToUseOnRowEnds);
    }

    /// <summary>
    /// Closes every item-to-use window and hides the question mark on the use window.
    /// </summary>
    void CloseItemsToUseOnRowEnds()
    {
        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
        MAUInventoryManager.Instance.UseWindowController.ShowQuestionMark = false;
    }

    //--------------------------------------------------------------------
    // Flow_2_4_3

    public void A01_JohnNormal_Arm_BootCloth_1()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_2_4_4

    public void A01_JohnNormal_Arm_BootCloth_2()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_2_4_5

    public void A01_JohnNormal_Arm_BootInfoPigBlood_2()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_2_4_6

    public void A01_JohnNormal_Arm_BootInfoPigBloodCloth_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_2_4_7

    public void A01_JohnNormal_Arm_BootInfoPigBloodCloth_2()
    {
        // Hides the current inventory, passing false and 0.
        MAUInventoryManager.Instance.CurrentInventory.Show(false, 0);
    }


    //--------------------------------------------------------------------
    // Flow_2_4_8

    public void A01_JohnNormal_Arm_BootInfoPigBloodCloth_3()
    {
        // Hides the god dialog and pauses the dialog manager before inserting the minigame's rows
        // 1 and 2. The coroutine unpauses it 0.4 seconds later, after the minigame viewport has
        // opened.
        MAUSL.GodDialogHide();
        
        MAUDialogManager.Instance.Paused = true;

        MAUSL.InsertRowsTextOnly("A01", "[Minigame]ArmBoot", "OnOpen", "Enable", new int[] { 1, 2 });

        StartCoroutine(ArmBootMinigame());
    }

    /// <summary>
    /// Minigame timeline, about 9.9 seconds in scaled time: 0.4 s, then the sound, 2 s, next row,
    /// 3.5 s, cloth set to "Bloody", 3 s, next row and viewports closed, 1 s, input restored. The
    /// inventory stays locked from the start until the cloth becomes bloody.
    /// </summary>
    IEnumerator ArmBootMinigame()
    {
        MAUSL.LockInputAndHideCursor();

        MAUInventoryManager.Instance.Lock = true;

        MAUSL.CloseAllItemToUseWithWindows();

        MAUSL.OpenViewport("[Minigame]ArmBoot", true, false, false);

        yield return new WaitForSeconds(0.4f);

        MAUDialogManager.Instance.Paused = false;

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "A_LACERARSE_BRAZO", false, 0, -1, false);    

        yield return new WaitForSeconds(2f);

        MAUSL.GoToNextDialogRow();

        yield return new WaitForSeconds(3.5f);        

        MAUSL.GodDialogHide();

        MAUInventoryManager.Instance.Lock = false;

        // This state disables the cloth-related arm and palm actions the next time
        // A01_JohnNormal_OnOpen runs.
        MAUSL.SetIncident("A01_Cloth", "Bloody", false);

        // GetItem("Cloth") is dereferenced directly, so the cloth must be in the current inventory
        // here.
        MAUInventoryManager.Instance.CurrentInventory.GetItem("Cloth").LaunchTakeObjectAnimation();

        yield return new WaitForSeconds(3);
        

        // Sets MAUUtils.LastClickPosition to (960, 540) before advancing the row.
        MAUUtils.LastClickPosition = new Vector2(960, 540);

        MAUSL.GoToNextDialogRow();        

        MAUSL.CloseAllViewports();

        // Turns off the boot's Knee and Foot actions once the minigame is done.
        MAUSL.HotspotActionEnabled("Boot", "JohnNormal_Knee", false, false);
        MAUSL.HotspotActionEnabled("Boot", "JohnNormal_Foot", false, false);

        yield return new WaitForSeconds(1f);

        MAUSL.UnlockInputAndShowCursor();

        MAUSL.SetProgressIncident("AP_MultiplePigBloodBootArm");
    }

    //--------------------------------------------------------------------
    // Flow_2_4_9

    public void A01_JohnNormal_Arm_BootInfoPigBloodCloth_4()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_2_4_10

    public void A01_JohnNormal_Arm_Cloth_1()
    {
        

    }


    //--------------------------------------------------------------------
    // Flow_2_4_11

    public void A01_JohnNormal_Arm_Cloth_2()
    {
        MAUSL.ExecuteOnCurrentRowEnds(CloseItemsToUseOnRowEnds);
    }


    //--------------------------------------------------------------------
    // Flow_2_4_12

    public void A01_JohnNormal_Arm_ClothBoot_1()
    {
        

    }


    //--------------------------------------------------------------------
    // Flow_2_4_13

    public void A01_JohnNormal_Arm_ClothBoot_2()
    {
    }


    //--------------------------------------------------------------------
    // Flow_2_4_14

    public void A01_JohnNormal_Arm_ClothInfoPigBlood_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_2_4_15

    public void A01_JohnNormal_Arm_ClothInfoPigBlood_2()
    {
    }


    //--------------------------------------------------------------------
    // Flow_2_4_17

    public void A01_JohnNormal_Arm_InfoPigBlood_1()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_2_4_18

    public void A01_JohnNormal_Arm_InfoPigBloodBoot_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_2_4_23

    public void A01_JohnNormal_Arm_InfoPigBloodCloth_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_2_5

    public void A01_JohnNormal_Palm()
    {
        

    }


    public void A01_JohnNormal_Palm_Enable_1()
    {
        

    }


    public void A01_JohnNormal_Palm_Enable_2()
    {

    }


    public void A01_JohnNormal_Palm_Enable_3()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_2_5_1

    public void A01_JohnNormal_Palm_Cloth_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_2_5_2

    public void A01_JohnNormal_Palm_Boot_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_2_6

    public void A01_JohnNormal_Knee()
    {
        

    }


    public void A01_JohnNormal_Knee_Enable_1()
    {
        

    }


    //--------------------------------------------------------------------
    // Flow_2_6_1

    public void A01_JohnNormal_Knee_Boot_1()
    {
        

    }

    //--------------------------------------------------------------------
    // Flow_2_7

    public void A01_JohnNormal_Foot()
    {
        

    }


    public void A01_JohnNormal_Foot_Enable_1()
    {

    }


    public void A01_JohnNormal_Foot_Enable_2()
    {
        

    }


    public void A01_JohnNormal_Foot_Enable_3()
    {

    }


    //--------------------------------------------------------------------
    // Flow_2_7_2

    public void A01_JohnNormal_Foot_Boot_1()
    {
        // Reuses row 1 of the Knee/Boot flow for the Foot/Boot combination.
        MAUSL.PlayRows("A01", "JohnNormal", "Knee", "Boot", new int[] { 1 });

    }


    //--------------------------------------------------------------------
    // Flow_3

    public void A01_MinigameArmBoot()
    {

    }


    //--------------------------------------------------------------------
    // Flow_3_1

    public void A01_MinigameArmBoot_OnOpen()
    {

    }


    public void A01_MinigameArmBoot_OnOpen_Enable_1()
    {


    }


    public void A01_MinigameArmBoot_OnOpen_Enable_2()
    {


    }


    //--------------------------------------------------------------------
    // Flow_4

    public void A01_Conduct()
    {

    }


    //--------------------------------------------------------------------
    // Flow_4_1

    public void A01_Conduct_OnOpen()
    {

    }


    public void A01_Conduct_OnOpen_Enable_0()
    {
        // Pins the dialog balloon at (920, 50) with width 892 and no peak.
        MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(920, 50), 892, BallonPeakPosition.NoPeak);
    }

    /// <summary>
    /// Queues the input lock for the end of the current row, advances the row, then runs the two
    /// coroutines side by side. The second is started by its name string, so renaming
    /// OpenViewportCorpseFalling would stop it from starting without any compile error.
    /// </summary>
    public void A01_Conduct_OnOpen_Enable_1()
    {
        MAUSL.ExecuteOnCurrentRowEnds(MAUSL.LockInputAndHideCursor);

        MAUSL.GoToNextDialogRow();

        StartCoroutine(AlcantarillaSound());

        StartCoroutine("OpenViewportCorpseFalling");
    }

    /// <summary>
    /// Sets the "IsOpen" bool on "A01_Sewer" and plays its sound 0.15 seconds later.
    /// </summary>
    IEnumerator AlcantarillaSound()
    {
        MAUSL.SetAnimParameter("A01_Sewer", "IsOpen", "B", "True");

        yield return new WaitForSeconds(0.15f);

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "A_MOVER_ALCANTARILLA", false, 0, -1, false);
    }

    /// <summary>
    /// Waits for the clip length plus 0.5 s, then opens the falling viewport with click-close
    /// blocked. onCorpseVPClose undoes the block and the input lock when that viewport's close
    /// animation ends. After 2 s the corpse objects appear, followed by the rip sound and a
    /// vibration; 3 s later the corpse drops and the viewport closes.
    /// </summary>
    IEnumerator OpenViewportCorpseFalling()
    {
        yield return new WaitForSeconds(MAUUtils.GetAnimationClipLengthInSeconds(m_RejaAnimClip)+0.5f);

        MAUSL.OpenViewport("ConductCorpseFalling", false, false, true);

        MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;

        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, this.onCorpseVPClose, true);

        yield return new WaitForSeconds(2f);

        MAUSL.EnableGameObject("A01_Corpse");
        MAUSL.EnableGameObject("CorpseHanging");
        MAUSL.EnableGameObject("CorpseFalling_Mesh");

        // Removes the Conduct hotspot so the sequence cannot be triggered again.
        MAUSL.RemoveHotspot("Conduct");

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "A01_Rip", false, 0, -1, false);

        MAUGamePad.Instance.Vibrate(MAUGamePad.VibrationMotor.Small, 0.2f, 1f);

        yield return new WaitForSeconds(3f);

        CorpseConduct.SetActive(true);

        MAUSL.CloseLastViewport();

        // Records the progress step only after the viewport has been closed.
        MAUSL.SetProgressIncident("AP_LookAtConduct");
    }

    public void A01_Conduct_OnOpen_Enable_2()
    {
        MAUSL.SkipDialogPhrase(new int[] { 2 });
    }

    /// <summary>
    /// Skips phrase 2 and drops the corpse at once, with the same click-close block and close
    /// listener as the coroutine path.
    /// </summary>
    public void A01_Conduct_OnOpen_Enable_2_()
    {
        MAUSL.SkipDialogPhrase(new int[] { 2 });

        MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;

        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, this.onCorpseVPClose, false);
        
        DropCorpse();
    }

    public void A01_Conduct_OnOpen_Enable_3_()
    {
        // Shows the falling mesh and removes the Conduct hotspot.
        MAUSL.EnableGameObject("CorpseFalling_Mesh");

        MAUSL.RemoveHotspot("Conduct");

        Invoke("CloseViewportCorpseHanging", 3f);
    }

    /// <summary>
    /// Closes the topmost viewport. It has the messaging-callback signature and ignores both
    /// arguments.
    /// </summary>
    bool CloseViewportCorpseHanging(GameEvent gameEvent, object[] param)
    {
        MAUSL.CloseLastViewport();
        return false;
    }

    /// <summary>
    /// Activates CorpseConduct and plays the rip sound together.
    /// </summary>
    bool DropCorpse()
    {
        CorpseConduct.SetActive(true);
        MAUSL.PlaySoundOnce(MAUSoundType.FX, "A01_Rip", false, 0, -1, false);
        return false;
    }

    //--------------------------------------------------------------------
    // Flow_5

    public void A01_CorpseHanging()
    {

    }


    //--------------------------------------------------------------------
    // Flow_5_1

    public void A01_CorpseHanging_OnOpen()
    {

    }


    public void A01_CorpseHanging_OnOpen_Enable_1()
    {
        

    }


    public void A01_CorpseHanging_OnOpen_Enable_2()
    {

    }


    //--------------------------------------------------------------------
    // Flow_5_2

    public void A01_CorpseHanging_String()
    {
        

    }


    public void A01_CorpseHanging_String_Enable_1()
    {
        

    }


    /// <summary>
    /// Opens "OutsideView_VP" now and "ConductCorpseHangingViewport" when the current row ends, so
    /// the two views follow the dialog.
    /// </summary>
    public void A01_CorpseHanging_String_Enable_2()
    {
        MAUSL.OpenViewport("OutsideView_VP", true, false, false);

        MAUSL.ExecuteOnCurrentRowEnds(A01_CorpseHanging_String_Enable_2_Ends);

    }

    void A01_CorpseHanging_String_Enable_2_Ends()
    {

        MAUSL.OpenViewport("ConductCorpseHangingViewport", true, false, false);
    }


    //--------------------------------------------------------------------
    // Flow_5_3

    public void A01_CorpseHanging_Face()
    {
        // Adds to the counter shared with A01_CorpseGround_Face. It is null if A01_OnOpen has not
        // run first.
        corpseFaceIncident.IncrementValue(1);


    }


    /// <summary>
    /// Acts only while the swap-clothes info is still "NotAvailable", so the unlock happens once.
    /// The Boot and Note flows do the same.
    /// </summary>
    public void A01_CorpseHanging_Face_Enable_1()
    {
        if(MAUSL.CheckIncidentState("A01_InfoSwapClothes", "NotAvailable"))
        {
            MAUSL.ExecuteOnCurrentRowEnds(On_A01_CorpseHanging_Face_Enable_1);
        }
    }

    /// <summary>
    /// Makes the info available, then pauses the dialog until the take-object animation finishes.
    /// </summary>
    void On_A01_CorpseHanging_Face_Enable_1()
    {
        MAUSL.SetIncident("A01_InfoSwapClothes", "Available", false);
        MAUSL.PauseDialogAndResumeWhenTakingObjectAnimationEnds();
    }


    //--------------------------------------------------------------------
    // Flow_5_4

    public void A01_CorpseHanging_Neck()
    {

    }


    public void A01_CorpseHanging_Neck_Enable_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_5_5

    public void A01_CorpseHanging_Knot()
    {

    }


    /// <summary>
    /// Blocks click-to-close and registers onCorpseVPClose, so the viewport can close only through
    /// the untie cutscene. The input lock waits until the current row ends.
    /// </summary>
    public void A01_CorpseHanging_Knot_Enable_1()
    {
        MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;

        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, this.onCorpseVPClose, true);

        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();

        MAUSL.ExecuteOnCurrentRowEnds(MAUSL.LockInputAndHideCursor);
    }

    /// <summary>
    /// Shared close handler for the falling and knot viewports: it restores input and cursor and
    /// re-allows click-to-close.
    /// </summary>
    bool onCorpseVPClose(GameEvent gameEvent, object[] param)
    {
        MAUSL.UnlockInputAndShowCursor();

        MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;

        return false;
    }

    /// <summary>
    /// Locks input before starting noteFalls. noteFalls unlocks input itself at the end.
    /// </summary>
    public void A01_CorpseHanging_Knot_Enable_2()
    {
        MAUSL.LockInputAndHideCursor();

        StartCoroutine(noteFalls());

    }

    /// <summary>
    /// Untie cutscene, about 9.2 seconds of real time: knot sound, one frame, 1 s, fall sound and a
    /// 6 s camera tween, 4 s, a 3 s slow-motion window, 0.2 s, the ground objects appear and
    /// viewports close, then 1 s before input returns.
    /// </summary>
    public IEnumerator noteFalls()
    {
        ((MAUViewport3D)MAUViewportManager.Instance.CurrentViewport).MoveContent = null;

        // The current viewport must be a MAUViewport3D, or the cast throws InvalidCastException.
        MAUSL.DisableHotspot("CorpseHanging_Knot");

        MAUSL.SetIncident("A01_Corpse", "True", false);

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "A_DESHACER_NUDO", false, 0, -1, false);

        // Waits one frame before hiding the hotspot UI.
        yield return null;

        MAUSL.HideHotspotsUI();

        yield return new WaitForSeconds(1f);

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "A_CUERPO_CAER_DESATADO", false, 0, -1, false);

        TweenTransform.Begin(m_cameraCorpse.gameObject, 6f, m_cameraPoint);

        yield return new WaitForSeconds(4f);

        MAUSL.EnableGameObject("NoteLace_Falls");

        // Measures in unscaled time because the loop itself changes Time.timeScale. For example, a
        // curve value of 0.2 at 1.5 s makes the game run at one fifth speed at that moment.
        float startTime = Time.unscaledTime;

        while (Time.unscaledTime - startTime < 3f)
        {
            Time.timeScale = timeScaleCurve.Evaluate(Time.unscaledTime - startTime);

                yield return null;

        }

        // Restores normal speed after the loop ends. Without it the scene would keep the last
        // sampled value, and the 0.2 s wait that follows, which uses scaled time, would take
        // longer.
        Time.timeScale = 1f;

        yield return new WaitForSeconds(0.2f);

        MAUSL.EnableHotspot("ConductGrill");
        MAUSL.EnableGameObject("CorpseGround");
        MAUSL.EnableGameObject("NoteLace_Ground");

        // The hanging hotspot is removed, and the ground corpse and lace note objects take its
        // place.
        MAUSL.RemoveHotspot("CorpseHanging");

        MAUSL.CloseAllViewports();

        yield return new WaitForSeconds(1f);

        MAUSL.UnlockInputAndShowCursor();

        MAUSL.SetProgressIncident("AP_UntieCorpseHanging");
    }
    //--------------------------------------------------------------------
    // Flow_6

    public void A01_ConductGrill()
    {

    }


    //--------------------------------------------------------------------
    // Flow_6_1

    public void A01_ConductGrill_OnOpen()
    {

    }


    /// <summary>
    /// The first and second activations keep phrase 2 only. After that, a shackled player gets
    /// phrase 3 plus 4 or 5 depending on the note; otherwise phrases 3 and 6. For example, a third
    /// visit while shackled with the note taken keeps phrases 3 and 5.
    /// </summary>
    public void A01_ConductGrill_OnOpen_Enable_1()
    {

        if (MAUSL.GetActivatedTimes("ConductGrill") == 1 || MAUSL.GetActivatedTimes("ConductGrill") == 2)
        {
            MAUSL.KeepPhrase(new int[] { 2 });
        }
        else if (MAUSL.CheckIncidentState("A01_JohnShackles", "Shackled"))
        {
            if (MAUSL.CheckIncidentState("A01_Note", "NotTaken"))
            {
                MAUSL.KeepPhrase(new int[] { 3, 4 });
            }
            else
            {
                MAUSL.KeepPhrase(new int[] { 3, 5 });
            }
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 3, 6 });
        }
    }
        

    
    
    

    public void A01_ConductGrill_OnOpen_Enable_2()
    {
    }


    public void A01_ConductGrill_OnOpen_Enable_3()
    {
        
    }

    public void A01_ConductGrill_OnOpen_Enable_4()
    {
        
        
    }

    public void A01_ConductGrill_OnOpen_Enable_5()
    {
        
    }
    

    public void A01_ConductGrill_OnOpen_Enable_6()
    {
    }

    public void A01_ConductGrill_OnOpen_Enable_7()
    {
        
    }

    //--------------------------------------------------------------------
    // Flow_7

    public void A01_CorpseGround()
    {

    }


    //--------------------------------------------------------------------
    // Flow_7_1

    public void A01_CorpseGround_OnOpen()
    {

        // The Note action on the face is enabled only when A01_Note is neither "NoteLace" nor
        // "NotTaken".
        MAUSL.HotspotActionEnabled("Note", "CorpseGround_Face", !(MAUSL.CheckIncidentState("A01_Note", "NoteLace") || MAUSL.CheckIncidentState("A01_Note", "NotTaken")), false);

    }


    /// <summary>
    /// Before the cloth covers the face, the first activation keeps phrase 1 and later ones keep
    /// phrase 2. With the cloth in place both are skipped.
    /// </summary>
    public void A01_CorpseGround_OnOpen_Enable_1()
    {

        if(!MAUSL.CheckIncidentState("A01_Cloth", "PlacedInFace"))
        {
            if (MAUSL.GetActivatedTimes("CorpseGround_OnOpen")==1)
            {
                MAUSL.KeepPhrase(new int[] { 1 });
            }
            else
            {
                MAUSL.KeepPhrase(new int[] { 2 });
            }
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 1, 2 });
        }
    }


    public void A01_CorpseGround_OnOpen_Enable_2()
    {
    }


    //--------------------------------------------------------------------
    // Flow_7_2

    public void A01_CorpseGround_Face()
    {
        // Shares the counter with the hanging corpse's Face flow.
        corpseFaceIncident.IncrementValue(1);
    }


    /// <summary>
    /// Without the cloth on the face: a counter value of 1 flushes the queue and plays the hanging
    /// corpse's Face row 1. Otherwise, even activation counts of "CorpseGround_Face" replay that
    /// row and odd ones keep phrase 2. With the cloth on the face, phrase 3 is kept. For example, a
    /// counter of 3 on the fourth activation replays the row.
    /// </summary>
    public void A01_CorpseGround_Face_Enable_1()
    {
        if (!MAUSL.CheckIncidentState("A01_Cloth", "PlacedInFace"))
        {
            if (corpseFaceIncident.Value == 1)
            {
                MAUDialogManager.Instance.FlushQueue();
                MAUSL.PlayRows("A01", "CorpseHanging", "Face", "Enable", new int[] { 1 });
            }
            else
            {
                if(MAUSL.GetActivatedTimes("CorpseGround_Face")%2==0)
                {
                    MAUDialogManager.Instance.FlushQueue();
                    MAUSL.PlayRows("A01", "CorpseHanging", "Face", "Enable", new int[] { 1 });
                }
                else
                {
                    MAUSL.KeepPhrase(new int[] { 2 });
                }
            }
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 3 });
        }
    }

    /// <summary>
    /// Makes the swap-clothes info available and pauses the dialog until the take-object animation
    /// ends.
    /// </summary>
    void A01_CorpseGround_Face_Enable_1_Ends()
    {
        MAUSL.SetIncident("A01_InfoSwapClothes", "Available", false);
        MAUSL.PauseDialogAndResumeWhenTakingObjectAnimationEnds();

    }


    public void A01_CorpseGround_Face_Enable_2()
    {

    }


    public void A01_CorpseGround_Face_Enable_3()
    {
    }


    //--------------------------------------------------------------------
    // Flow_7_2_1

    public void A01_CorpseGround_Face_Cloth_2()
    {
        // Keeps phrase 2 for a clean cloth and phrase 3 for a bloody one.
        if(!MAUSL.CheckIncidentState("A01_Cloth", "Bloody"))
        {
            MAUSL.KeepPhrase(new int[] { 2 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 3 });
        }
    }

    public void A01_CorpseGround_Face_Cloth_3()
    {
    }


    //--------------------------------------------------------------------
    // Flow_7_2_2

    public void A01_CorpseGround_Face_InfoGuardPoisoned_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_7_2_2_1

    public void A01_CorpseGround_Face_ClothInfoGuardPoisoned_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_7_2_2_2

    public void A01_CorpseGround_Face_ClothInfoGuardPoisoned_2()
    {
    }


    //--------------------------------------------------------------------
    // Flow_7_2_2_3

    public void A01_CorpseGround_Face_ClothInfoGuardPoisoned_3()
    {
        // Exit sequence. Input and UI buttons are locked, the video is shown with auto-close
        // disabled so Ending can close it, the state listener hides the veil once playback starts,
        // and breathing and ambience are faded out.
        MAUSL.LockInputAndHideCursor();

        MAUWorld.Instance.UIController.UIButtonsLocked = true;

        videoOutOfDungeon = MAUSL.ShowVideoFullScreen("VA_OutOfDungeon", OnVA_OutOfDungeonEnds, string.Empty, string.Empty, string.Empty);
        // The listener is added after ShowVideoFullScreen returns. The handler checks the video
        // name, so state changes from other videos are ignored.
        MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVA_OutOfDungeonStateChange);

        videoOutOfDungeon.m_AutoClose = false;

        MAUInventoryManager.Instance.CurrentInventory.ShowInventoryOnDialogEnds = false;

        m_pigBreathing = false;
        m_cerdeteChannel.FadeOut(0.5f);

        // Each sound gets 0 as its third argument; the ambience uses 10 as the last argument and
        // the music and FX use 5.
        MAUSL.FadeSound(MAUSoundType.Ambience, "Fire", 0, 10);
        MAUSL.FadeSound(MAUSoundType.Ambience, "Wet", 0, 10);
        MAUSL.FadeSound(MAUSoundType.Music, "A01_John", 0, 5);
        MAUSL.FadeSound(MAUSoundType.FX, "AmbienceFX", 0, 5);
    }

    /// <summary>
    /// Acts only when the exit video reports Playing. It then removes itself, fades and hides the
    /// veil, and disables the main camera. The length check skips events sent with no parameters.
    /// </summary>
    bool OnVA_OutOfDungeonStateChange(GameEvent gameEvent, object[] param)
    {
        if (param.Length > 0)
        {
            var viewport = (MAUViewportVideo)param[0];
            if (viewport.VideoName == "VA_OutOfDungeon" && viewport.VideoState == VideoState.Playing)
            {
                MAUMessaging.RemoveListener(GameEvent.VideoStateChange, OnVA_OutOfDungeonStateChange);
                MAUWorld.Instance.Veil.FadeOut(0.3f, 0);
                MAUWorld.Instance.Veil.SetVisible(false, 0);
                Camera.main.enabled = false;
            }
        }

        return false;
    }

    /// <summary>
    /// Repeats the four FadeSound calls with 0 as the last argument, turns reverb off, and disables
    /// the night ambience low-pass filter. GetGameObject and GetComponent are dereferenced
    /// directly, so "NightAmbience" must exist and carry an AudioLowPassFilter.
    /// </summary>
    void OnVA_OutOfDungeonEnds()
    {
        MAUSL.FadeSound(MAUSoundType.Ambience, "Fire", 0, 0);
        MAUSL.FadeSound(MAUSoundType.Ambience, "Wet", 0, 0);
        MAUSL.FadeSound(MAUSoundType.Music, "A01_John", 0, 0);
        MAUSL.FadeSound(MAUSoundType.FX, "AmbienceFX", 0, 0);

        MAUSL.DisableReverb();        
       
        MAUWorld.Instance.GetGameObject("NightAmbience").GetComponent<AudioLowPassFilter>().enabled = false;

        // Destroys the status object that A01_OnOpen creates, so a later open of the scene
        // instantiates a fresh one.
        DestroyImmediate(GameObject.Find("IronbarStatus"));

        // The video camera is disabled before Ending waits 4 seconds, closes the video viewport
        // and loads the next scene.
        videoOutOfDungeon.ViewportCamera.enabled = false;

        StartCoroutine(Ending());
    }

    IEnumerator Ending()
    {
        yield return new WaitForSeconds(4f);
        MAUSL.CloseViewport("VA_OutOfDungeon", false);
        // Opens the scene named by the string "A03_Outside|0".
        MAUSL.OpenScene("A03_Outside|0", false);
    }

    //--------------------------------------------------------------------
    // Flow_7_2_3

    public void A01_CorpseGround_Face_Boot_1()
    {
        // The counter only advances while the cloth is not on the face. The value IncrementValue
        // returns is compared with 1: that case keeps phrases 1 and 2 and runs the swap-clothes
        // unlock at row end; any other value keeps phrase 3. With the cloth on the face, phrase 4
        // is kept.
        if (!MAUSL.CheckIncidentState("A01_Cloth", "PlacedInFace"))
        {
            if (corpseGroundFaceBootIncident.IncrementValue(1) == 1)
            {
                MAUSL.KeepPhrase(new int[] { 1, 2 });

                MAUSL.ExecuteOnCurrentRowEnds(A01_CorpseGround_Face_Boot_1_Ends);
            }
            else
            {
                MAUSL.KeepPhrase(new int[] { 3 });
            }
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 4 });
        }
    }

    /// <summary>
    /// Unlocks the swap-clothes info only if it is still "NotAvailable", so a repeat of this flow
    /// does not pause the dialog again.
    /// </summary>
    void A01_CorpseGround_Face_Boot_1_Ends()
    {
        if (MAUSL.CheckIncidentState("A01_InfoSwapClothes", "NotAvailable"))
        {
            MAUSL.SetIncident("A01_InfoSwapClothes", "Available", false);
            MAUSL.PauseDialogAndResumeWhenTakingObjectAnimationEnds();
        }
    }


    public void A01_CorpseGround_Face_Boot_2()
    {

    }


    public void A01_CorpseGround_Face_Boot_3()
    {

    }


    public void A01_CorpseGround_Face_Boot_4()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_7_2_4

    public void A01_CorpseGround_Face_Toad_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_7_2_5

    public void A01_CorpseGround_Face_IronBar_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_7_2_6

    public void A01_CorpseGround_Face_IronBar_2()
    {

    }


    public void A01_CorpseGround_Face_IronBar_3()
    {

    }


    //--------------------------------------------------------------------
    // Flow_7_2_7

    public void A01_CorpseGround_Face_Note_1()
    {  
        // Skips phrase 2 before the cloth covers the face and phrase 1 after it, so exactly one of
        // the two plays.
        if (!MAUSL.CheckIncidentState("A01_Cloth", "PlacedInFace"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 2 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 1 });
        }
    }


    public void A01_CorpseGround_Face_Note_2()
    {

    }


    //--------------------------------------------------------------------
    // Flow_7_3

    public void A01_CorpseGround_Neck()
    {
        

    }


    public void A01_CorpseGround_Neck_Enable_1()
    {
        

    }

    //--------------------------------------------------------------------
    // Flow_7_4

    public void A01_CorpseGround_Note()
    {


    }


    public void A01_CorpseGround_Note_Enable_1()
    {
        

        // A note not yet taken keeps phrase 1 and is handed over when the row ends; otherwise
        // phrase 3 is kept.
        if(MAUSL.CheckIncidentState("A01_Note", "NotTaken"))
        {
            MAUSL.KeepPhrase(new int[] { 1 });

            MAUSL.ExecuteOnCurrentRowEnds(A01_CorpseGround_Note_Enable_1_Ends);
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 3 });
        }

    }

    /// <summary>
    /// Gives the note item, pauses the dialog until its take animation ends, and records the
    /// progress step.
    /// </summary>
    public void A01_CorpseGround_Note_Enable_1_Ends()
    {
        MAUSL.GetItem("CorpseGround_Note");
        MAUSL.PauseDialogAndResumeWhenTakingObjectAnimationEnds();
        MAUSL.SetProgressIncident("AP_GetItemNote");
    }


    public void A01_CorpseGround_Note_Enable_2()
    {
    }


    public void A01_CorpseGround_Note_Enable_3()
    {
        // Defers the swap-clothes unlock to row end, and only while that info is still
        // "NotAvailable".
        if (MAUSL.CheckIncidentState("A01_InfoSwapClothes", "NotAvailable"))
        {
            MAUSL.ExecuteOnCurrentRowEnds(A01_CorpseGround_Note_Enable_3_Ends);
        }
    }

    public void A01_CorpseGround_Note_Enable_3_Ends()
    {
        MAUSL.SetIncident("A01_InfoSwapClothes", "Available", false);
        MAUSL.PauseDialogAndResumeWhenTakingObjectAnimationEnds();
    }

    //--------------------------------------------------------------------
    // Flow_7_5

    public void A01_CorpseGround_Pouch()
    {
        

    }


    public void A01_CorpseGround_Pouch_Enable_1()
    {
        // On the first activation phrase 4 is skipped and the toad hand-over chain runs at row
        // end. Later activations keep phrase 4.
        if (MAUSL.GetActivatedTimes("CorpseGround_Pouch") == 1)
        {
            MAUSL.SkipDialogPhrase(new int[] { 4 });
            MAUSL.ExecuteOnCurrentRowEnds(A01_CorpseGround_Pouch_Enable_1_Ends);
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 4 });
        }
    }

    /// <summary>
    /// Starts a three-step chain: pause the dialog here, wait for the inventory to hide, open the
    /// Toad viewport, and unpause once it has opened.
    /// </summary>
    public void A01_CorpseGround_Pouch_Enable_1_Ends()
    {
        MAUSL.SetIncident("A01_HasFrog", "False", false);
        MAUSL.SetIncident("A01_Toad", "Normal", false);

        MAUDialogManager.Instance.Paused = true;

        MAUMessaging.AddListener(GameEvent.InventoryStatusChange, OnInventoryStatusChange);
    }

    /// <summary>
    /// Ignores every inventory state except Hidden. On Hidden it removes itself, blocks
    /// click-to-close and opens the Toad item viewport, then waits for the open animation to end.
    /// </summary>
    private bool OnInventoryStatusChange(GameEvent gameEvent, object[] param)
    {
        UIElementState state = (UIElementState)(int)param[0];
        if (state == UIElementState.Hidden)
        {
            MAUMessaging.RemoveListener(GameEvent.InventoryStatusChange, OnInventoryStatusChange);

            
            MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;
            MAUWorld.Instance.OpenInventoryViewport(MAUInventoryManager.Instance.GetItem("Toad"), false);
            MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpenAnimationEnds);
            
        }

        return false;
    }

    /// <summary>
    /// Unpauses the dialog paused in A01_CorpseGround_Pouch_Enable_1_Ends, then removes itself so
    /// it runs once.
    /// </summary>
    private bool OnViewportOpenAnimationEnds(GameEvent gameEvent, object[] param)
    {
        MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpenAnimationEnds);
        MAUDialogManager.Instance.Paused = false;
        return false;    
    }


    public void A01_CorpseGround_Pouch_Enable_2()
    {
    }


    public void A01_CorpseGround_Pouch_Enable_3()
    {
        // Waits until the current row ends before closing, so the line is heard first.
        MAUSL.ExecuteOnCurrentRowEnds(A01_CorpseGround_Pouch_Enable_3_Ends);
    }

    /// <summary>
    /// Clears the click-close block set in OnInventoryStatusChange before closing all viewports and
    /// recording the toad progress step.
    /// </summary>
    void A01_CorpseGround_Pouch_Enable_3_Ends()
    {
        MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;
        MAUViewportManager.Instance.CloseAllViewports();
        MAUSL.SetProgressIncident("AP_GetItemToad");
    }


    public void A01_CorpseGround_Pouch_Enable_4()
    {


    }


    //--------------------------------------------------------------------
    // Flow_9

    public void A01_PigSleeping()
    {
        // Makes later breaths louder until any viewport close animation ends.
        m_pigOnViewport = true;
    }


    //--------------------------------------------------------------------
    // Flow_9_1

    public void A01_PigSleeping_OnOpen()
    {

        // The Key action is enabled only once the shackles are removed.
        MAUSL.HotspotActionEnabled("Key", "PigSleeping_Body", MAUSL.CheckIncidentState("A01_JohnShackles", "Removed"), false);

        // The Boot action is disabled only when the poisoned-guard info is "Available" and the
        // cloth is "Bloody" or "PlacedInFace". Every other combination enables it.
        if (MAUSL.CheckIncidentState("A01_InfoGuardPoisoned", "Available"))
        {
            if (MAUSL.CheckIncidentState("A01_Cloth", "Bloody") || MAUSL.CheckIncidentState("A01_Cloth", "PlacedInFace"))
            {
                MAUSL.HotspotActionEnabled("Boot", "PigSleeping_Body", false, false);
            }
            else
            {
                MAUSL.HotspotActionEnabled("Boot", "PigSleeping_Body", true, false);
            }
        }
        else
        {
            MAUSL.HotspotActionEnabled("Boot", "PigSleeping_Body", true, false);
        }

        
    }


    //--------------------------------------------------------------------
    // Flow_9_2

    public void A01_PigSleeping_Face()
    {
    }


    public void A01_PigSleeping_Face_Enable_1()
    {
        

    }


    public void A01_PigSleeping_Face_Enable_2()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_9_2_3

    public void A01_PigSleeping_Face_Cloth_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_9_2_4

    public void A01_PigSleeping_Face_Cloth_2()
    {
    }


    //--------------------------------------------------------------------
    // Flow_9_2_5

    public void A01_PigSleeping_Face_Cloth_3()
    {
    }


    //--------------------------------------------------------------------
    // Flow_9_2_6

    public void A01_PigSleeping_Face_Cloth_4()
    {
        // Marks the rage state, jumps the pig viewport camera to "RagePos" with a 0.01 s tween,
        // and hides the hotspots.
        MAUSL.SetIncident("A01_Pig", "Rage", false);
        
        TweenTransform.Begin(viewportPig.ViewportCamera.gameObject, 0.01f, viewportPig.transform.FindChild("RagePos"));

        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
    }


    //--------------------------------------------------------------------
    // Flow_9_2_7

    public void A01_PigSleeping_Face_Cloth_5()
    {
    }


    //--------------------------------------------------------------------
    // Flow_9_2_8

    public void A01_PigSleeping_Face_Cloth_6()
    {
    }


    //--------------------------------------------------------------------
    // Flow_9_2_9

    public void A01_PigSleeping_Face_Cloth_7()
    {
        // Auto-close is allowed again before closing, and the pig viewport is closed explicitly as
        // well. The three pig animators snap back to "Idle_Sleep", and the rage state is cleared
        // in both the incident and the animator.
        viewportPig.AvoidAutoclose = false;
        MAUSL.CloseAllViewports();
        MAUViewportManager.Instance.CloseViewport(viewportPig, false);
        MAUSL.SetAnimState("Pig_principal", "Idle_Sleep", 0, 0.01f);
        MAUSL.SetAnimState("Pig_1", "Idle_Sleep", 0, 0.01f);
        MAUSL.SetAnimState("Pig_Viewport_Mesh", "Idle_Sleep", 0, 0.01f);
        MAUSL.SetIncident("A01_Pig", "Normal", false);
        PigRageAnimatorController.SetBool("IsRage", false);
    }


    //--------------------------------------------------------------------
    // Flow_9_2_10

    public void A01_PigSleeping_Face_Toad_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_9_2_11

    public void A01_PigSleeping_Face_IronBar_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_9_3

    public void A01_PigSleeping_Body()
    {


    }


    public void A01_PigSleeping_Body_Enable_1()
    {
        

    }


    public void A01_PigSleeping_Body_Enable_2()
    {

    }


    //--------------------------------------------------------------------
    // Flow_9_3_3

    public void A01_PigSleeping_Body_IronBar_1()
    {
        // A poisoned guard state skips phrases 2 to 4. A bar that is not "Cold" either does the
        // same when the jar is already on the floor, or runs the hot-hit cutscene. A cold bar runs
        // the cold-hit cutscene.
        if (MAUSL.CheckIncidentState("A02_Ubaldino", "Poisoned"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 2, 3, 4 });
        }

        else if (!MAUSL.CheckIncidentState("A01_IronBar", "Cold"))
        {
            if (MAUSL.CheckIncidentState("A01_JarInFloor", "True"))
            {
                MAUSL.SkipDialogPhrase(new int[] { 2, 3, 4 });
            }
            else
            {
                StartCoroutine(_PigHitByHotIronBar());
            }
        }
        else
        {
            StartCoroutine(_PigHitByColdIronBar());
        }

    }

    /// <summary>
    /// Hot-hit cutscene: breathing stops, phrases 2 to 5 are skipped, input and UI buttons are
    /// locked, and the camera path is replaced by a 5 s tween to "BarHitPos". About 4.7 s of
    /// effects lead to the jar video. Afterwards, input returns, the guard jar objects appear and
    /// the jar is marked on the floor, so a later hot hit takes the skip branch above.
    /// </summary>
    IEnumerator _PigHitByHotIronBar()
    {
        m_pigBreathing = false;

        MAUSL.SkipDialogPhrase(new int[] { 2, 3, 4, 5 });

        MAUSL.LockInputAndHideCursor();

        MAUWorld.Instance.UIController.UIButtonsLocked = true;

        // The "Camera Path" child is deactivated during the tween and reactivated once the video
        // has finished.
        viewportPig.transform.FindChild("Camera Path").gameObject.SetActive(false);

        TweenTransform.Begin(viewportPig.ViewportCamera.gameObject, 5f, viewportPig.transform.FindChild("BarHitPos"));

        MAUInventoryManager.Instance.Show(false, 0);

        bIsGuardThrowsJarVideoClosed = false;
        yield return new WaitForSeconds(0.5f);

        viewportPig.transform.FindChild("IronBar_HotHit").gameObject.SetActive(true);
        viewportPig.transform.FindChild("Particles").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "A_QUEMAR_CERDO", false, 0, -1, false);

        yield return new WaitForSeconds(1f);

        MAUSL.CloseAllItemToUseWithWindows();

        yield return new WaitForSeconds(0.7f);

        MAUSL.SetAnimParameter("Pig_Viewport_Mesh", "IsHitWithBar", "B", "true");

        yield return new WaitForSeconds(2f);

        //hide john
        MAUSL.SetGOTransform("JOHN_KID_DUNGEON", "DummyJohnHidePosition", true);

        //show video
        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VA_GuardThrowsJar", true, string.Empty, string.Empty, string.Empty));

        if (!bIsGuardThrowsJarVideoClosed)
        {
            bIsGuardThrowsJarVideoClosed = true;
        }

        m_pigBreathing = true;
        MAUSL.UnlockInputAndShowCursor();

        MAUWorld.Instance.UIController.UIButtonsLocked = false;

        MAUSL.ShowUI();

        // Clears the hit parameter so the pig mesh is not left in the hit state.
        MAUSL.SetAnimParameter("Pig_Viewport_Mesh", "IsHitWithBar", "B", "false");

        MAUSL.EnableGameObject("A01_JarGuard");
        MAUSL.EnableGameObject("JarGuard");

        MAUSL.SetIncident("A01_JarInFloor", "True", false);

        viewportPig.transform.FindChild("IronBar_HotHit").gameObject.SetActive(false);
        viewportPig.transform.FindChild("Camera Path").gameObject.SetActive(true);
        viewportPig.transform.FindChild("Particles").gameObject.SetActive(false);

        // Closes the "Pig" viewport last, after the hit children have been hidden and the camera
        // path reactivated.
        MAUSL.CloseViewport("Pig", false);        
    }

    /// <summary>
    /// Cold-hit cutscene, about 5.5 seconds: camera tween from its current position, the cold bar
    /// shown for 3 s with its sound, a pulse on the hit parameter, the next row, then 2 s before
    /// viewports close and breathing and input resume.
    /// </summary>
    IEnumerator _PigHitByColdIronBar()
    {
        MAUWorld.Instance.LockInput = true;
        MAUSL.CursorHide();

        m_pigBreathing = false;

        MAUSL.SkipDialogPhrase(new int[] { 4, 5 });

        // The viewport camera must carry a TweenPosition component. Setting from to the current
        // position before the reset makes the tween start where the camera is.
        TweenPosition tween = viewportPig.ViewportCamera.gameObject.GetComponent<TweenPosition>();
        tween.from = viewportPig.ViewportCamera.transform.position;
        tween.ResetToBeginning();
        tween.enabled = true;

        yield return new WaitForSeconds(0.5f);
        
        viewportPig.transform.FindChild("IronBar_ColdHit").gameObject.SetActive(true);

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "A_BARRA_FRIA", false, 0, -1, false);

        yield return new WaitForSeconds(3f);

        MAUSL.SetAnimParameter("Pig_Viewport_Mesh", "IsHitWithBar", "B", "true");
        MAUSL.SetAnimParameter("Pig_Viewport_Mesh", "IsHitWithBar", "B", "false");

        MAUSL.GoToNextDialogRow();

        viewportPig.transform.FindChild("IronBar_ColdHit").gameObject.SetActive(false);

        yield return new WaitForSeconds(2f);

        MAUSL.CloseAllViewports();

        m_pigBreathing = true;

        MAUWorld.Instance.LockInput = false;
        MAUSL.CursorShow();
    }

    //--------------------------------------------------------------------
    // Flow_9_3_4

    public void A01_PigSleeping_Body_IronBar_2()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_9_3_5

    public void A01_PigSleeping_Body_IronBar_3()
    {

    }


    /// <summary>
    /// Acts only on End: it removes itself and closes the current viewport. param[0] must be the
    /// video viewport.
    /// </summary>
    bool OnVideoFinished(GameEvent gameEvent, params object[] param)
    {
        var videoViewport = (MAUViewportVideo)param[0];
        if (videoViewport.VideoState == VideoState.End)
        {
            MAUMessaging.RemoveListener(GameEvent.VideoStateChange, this.OnVideoFinished);
            MAUViewportManager.Instance.CloseCurrentViewport();
        }
        return false;
    }


    //--------------------------------------------------------------------
    // Flow_9_3_7

    public void A01_PigSleeping_Body_IronBar_4()
    {

    }


    //--------------------------------------------------------------------
    // Flow_9_3_8

    public void A01_PigSleeping_Body_IronBar_5()
    {
        

    }

    //--------------------------------------------------------------------
    // Flow_9_4

    public void A01_PigSleeping_Body_Boot_1()
    {

        // "NotAvailable" guard-poisoned info keeps phrase 1. Otherwise, with a cloth neither
        // "Bloody" nor "PlacedInFace", the queue is flushed and row 2 of the IronBar flow plays.
        // In any other case the dialog is left as queued.
        if (MAUSL.CheckIncidentState("A01_InfoGuardPoisoned", "NotAvailable"))
        {
            MAUSL.KeepPhrase(new int[] { 1 });
        }

        else if (!MAUSL.CheckIncidentState("A01_Cloth", "Bloody") && !MAUSL.CheckIncidentState("A01_Cloth", "PlacedInFace"))
        {
            MAUDialogManager.Instance.FlushQueue();
            MAUSL.PlayRows("A01", "PigSleeping", "Body", "IronBar", new int[] { 2 });
        }

    }

    /// <summary>
    /// Stops breathing and locks input, opens the rage viewport for 8 seconds, then opens the Pig
    /// viewport, advances the row and restores both.
    /// </summary>
    IEnumerator PigSleepingBodyBoot()
    {
        m_pigBreathing = false;

        MAUWorld.Instance.LockInput = true;

        MAUSL.OpenViewport("PigRageViewport", true, false, true);
        yield return new WaitForSeconds(8f);   
        MAUSL.OpenViewport("Pig", true, false, true);
        MAUSL.GoToNextDialogRow();

        MAUWorld.Instance.LockInput = false;

        m_pigBreathing = true;
    }

    public void A01_PigSleeping_Body_Boot_2()
    {

    }

    public void A01_PigSleeping_Body_Boot_3()
    {

    }

    public void A01_PigSleeping_Body_Key_1()
    {
        // The counter sits on the left of the ||, so it is incremented on every call. Phrase 1
        // plays when the value returned is 1 or the A01_JarCell check fails; otherwise phrase 2
        // plays.
        if (pigSleepingBodyKeyIncident.IncrementValue(1) == 1 || !MAUSL.CheckIncidentState("A01_JarCell", "UbaldinoHasIt"))
        {
            MAUSL.KeepPhrase(new int[] { 1 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 2 });
        }
    }

    /// <summary>
    /// Flushes the queued dialog and plays row 5 of the IronBar flow instead.
    /// </summary>
    public void A01_PigSleeping_Body_Key_2()
    {
        MAUDialogManager.Instance.FlushQueue();
        MAUSL.PlayRows("A01", "PigSleeping", "Body", "IronBar", new int[] { 5 });
    }


    //--------------------------------------------------------------------
    // Flow_9_7

    public void A01_PigSleeping_Shackles()
    {

    }


    public void A01_PigSleeping_Shackles_Enable_1()
    {


    }


    public void A01_PigSleeping_Shackles_Enable_2()
    {

    }


    //--------------------------------------------------------------------
    // Flow_9_7_1

    public void A01_PigSleeping_Shackles_Key_1()
    {
        // While the player is still shackled, phrases 1 and 2 are skipped and row 2 of the
        // GuardComing flow is inserted.
        if (!MAUSL.CheckIncidentState("A01_JohnShackles", "Removed"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 1, 2 });
            MAUSL.InsertRowsTextOnly("A01", "GuardComing", "OnOpen", "Enable", new int[] { 2 });
        }
    }


    //--------------------------------------------------------------------
    // Flow_10

    public void A01_PigRage()
    {

    }


    //--------------------------------------------------------------------
    // Flow_10_1

    public void A01_PigRage_OnOpen()
    {
        // Sets the rage animator bool that A01_PigSleeping_Face_Cloth_7 clears.
        PigRageAnimatorController.SetBool("IsRage", true);
    }


    //--------------------------------------------------------------------
    // Flow_10_2

    public void A01_PigRage_Face()
    {

    }


    public void A01_PigRage_Face_Enable_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_10_2_2

    public void A01_PigRage_Face_Toad_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_10_3

    public void A01_PigRage_Shackles()
    {

    }


    public void A01_PigRage_Shackles_Enable_1()
    {

    }


    //--------------------------------------------------------------------
    // Flow_10_3_1

    public void A01_PigRage_Shackles_Key_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_10_3_2

    public void A01_PigRage_Shackles_Key_2()
    {
        // Sends ShowInventory with false to hide the inventory.
        MAUMessaging.Send(GameEvent.ShowInventory, false);
    }


    //--------------------------------------------------------------------
    // Flow_12

    public void A01_Shelf()
    {

    }


    //--------------------------------------------------------------------
    // Flow_12_1

    public void A01_Shelf_OnOpen()
    {

    }


    //--------------------------------------------------------------------
    // Flow_12_2

    public void A01_Shelf_Cloth()
    {

    }


    public void A01_Shelf_Cloth_Enable_1()
    {
        

    }
    public void A01_Shelf_Cloth_Enable_2()
    {


    }


    public void A01_Shelf_Cloth_Enable_3()
    {
        // Locks input before giving the item. The InventoryClosed listener, registered with true,
        // unlocks input and cursor when the inventory closes.
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent), true);

        MAUSL.GetItem("Shelf_Cloth");

        MAUSL.SetProgressIncident("AP_GetItemCloth");
    }


    //--------------------------------------------------------------------
    // Flow_12_3

    public void A01_Shelf_JarCell()
    {

    }


    public void A01_Shelf_JarCell_Enable_1()
    {

    }


    public void A01_Shelf_JarCell_Enable_2()
    {


    }


    public void A01_Shelf_JarCell_Enable_3()
    {
        // Uses the same lock-then-give pattern as the shelf cloth, for the jar item.
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent), true);

        MAUSL.GetItem("Shelf_JarCell");

        MAUSL.SetProgressIncident("AP_GetItemJarCell");
    }

    //--------------------------------------------------------------------
    // Flow_12_4

    public void A01_Shelf_Blood()
    {

    }


    public void A01_Shelf_Blood_Enable_1()
    {
    }


    public void A01_Shelf_Blood_Enable_2()
    {
    }


    //--------------------------------------------------------------------
    // Flow_12_4_1

    public void A01_Shelf_Blood_Cloth_1()
    {
        // A bloody cloth skips phrase 1 and shows the forbidden marker on "Cloth"; a clean cloth
        // plays the flow unchanged.
        if (MAUSL.CheckIncidentState("A01_Cloth", "Bloody"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 1 });
            MAUSL.ShowForbidden("Cloth");
        }
    }
   


    //--------------------------------------------------------------------
    // Flow_12_5

    public void A01_Shelf_Pentagram()
    {


    }


    public void A01_Shelf_Pentagram_Enable_1()
    {


    }


    public void A01_Shelf_Pentagram_Enable_2()
    {

    }


    public void A01_Shelf_Pentagram_Enable_3()
    {
    }


    //--------------------------------------------------------------------
    // Flow_12_5_1

    public void A01_Shelf_Pentagram_IronBar_1()
    {


    }


    //--------------------------------------------------------------------
    // Flow_13

    public void A01_JarGuard()
    {

    }


    //--------------------------------------------------------------------
    // Flow_13_1

    public void A01_JarGuard_OnOpen()
    {

    }


    //--------------------------------------------------------------------
    // Flow_13_2

    public void A01_JarGuard_OnOpen_Enable_1()
    {
    }


    public void A01_JarGuard_OnOpen_Enable_2()
    {


    }


    public void A01_JarGuard_OnOpen_Enable_3()
    {
    }


    //--------------------------------------------------------------------
    // Flow_13_3

    public void A01_JarGuard_JarGuard()
    {


    }


    //--------------------------------------------------------------------
    // Flow_13_3_1

    public void A01_JarGuard_JarGuard_JarCell_1()
    {


    }


    //--------------------------------------------------------------------
    // Flow_13_3_2

    public void A01_JarGuard_JarGuard_JarCell_2()
    {
        // Runs the jar swap once the current row ends.
        MAUSL.ExecuteOnCurrentRowEnds(A01_JarGuard_JarGuard_JarCell_2_Ends);
    }

    /// <summary>
    /// Registers the swap incident, marks the guard jar "Taken" and the cell jar "Used", then
    /// pauses the dialog until the take animation ends.
    /// </summary>
    public void A01_JarGuard_JarGuard_JarCell_2_Ends()
    {
        MAUSL.RegisterIncident("A01_JarSwap", "True");
        MAUSL.SetIncident("A01_JarGuard", "Taken", false);
        MAUSL.SetIncident("A01_JarCell", "Used", false);
        MAUSL.PauseDialogAndResumeWhenTakingObjectAnimationEnds();
    }


    public void A01_JarGuard_JarGuard_JarCell_3()
    {
        
    }


    public void A01_JarGuard_JarGuard_JarCell_4()
    {
        // Closes all viewports.
        MAUSL.CloseAllViewports();
    }


    //--------------------------------------------------------------------
    // Flow_13_4

    public void A01_JarGuard_JarGuard_Toad_1()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_13_5

    public void A01_JarGuard_JarGuard_IronBar_1()
    {
        
    }


    //--------------------------------------------------------------------
    // Flow_13_6

    public void A01_JarGuard_JarGuard_Cloth_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_14

    public void A01_IronBar()
    {

    }


    //--------------------------------------------------------------------
    // Flow_14_1

    public void A01_IronBar_OnOpen()
    {

    }


    //--------------------------------------------------------------------
    // Flow_14_2

    public void A01_IronBar_OnOpen_Enable_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_14_3

    public void A01_IronBar_IronBar()
    {


    }


    public void A01_IronBar_IronBar_Enable_1()
    {
    }


    public void A01_IronBar_IronBar_Enable_2()
    {

    }


    public void A01_IronBar_IronBar_Enable_3()
    {
        // Locks input before giving the bar. CloseViewportAndUnlockInputAndCursor, rather than the
        // plain unlock used for the shelf items, also closes viewports when the inventory closes.
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, CloseViewportAndUnlockInputAndCursor, true);

        MAUSL.GetItem("IronBar_IronBar");

        MAUSL.SetProgressIncident("AP_GetItemIronBar");
    }

    //--------------------------------------------------------------------
    // Flow_15

    public void A01_Boot()
    {

    }


    //--------------------------------------------------------------------
    // Flow_15_1

    public void A01_Boot_OnOpen()
    {

    }


    //--------------------------------------------------------------------
    // Flow_15_2

    public void A01_Boot_OnOpen_Enable_1()
    {
    }


    //--------------------------------------------------------------------
    // Flow_15_3

    public void A01_Boot_Boot()
    {


    }


    public void A01_Boot_Boot_Enable_1()
    {
    }


    public void A01_Boot_Boot_Enable_2()
    {

    }


    public void A01_Boot_Boot_Enable_3()
    {
        // Gives the boot and disables "ObstacleBoot", the same obstacle A01_OnOpen keeps active
        // while the boot is "NotTaken".
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, CloseViewportAndUnlockInputAndCursor, true);
        MAUSL.GetItem("Boot_Boot");
        MAUSL.DisableGameObject("ObstacleBoot", false);

        MAUSL.SetProgressIncident("AP_GetItemBoot");
    }

    /// <summary>
    /// Closes all viewports and restores input and cursor; it ignores its arguments.
    /// </summary>
    bool CloseViewportAndUnlockInputAndCursor(GameEvent gameEvent, object[] param)
    {
        MAUSL.CloseAllViewports();
        MAUSL.UnlockInputAndShowCursor();
        return false;
    }

    //--------------------------------------------------------------------
    // Flow_17

    public void A01_Kitchen()
    {

    }


    //--------------------------------------------------------------------
    // Flow_17_1

    public void A01_Kitchen_OnOpen()
    {

    }


    //--------------------------------------------------------------------
    // Flow_17_2

    public void A01_Kitchen_Fire()
    {

    }


    public void A01_Kitchen_Fire_Enable_1()
    {
        // Alternates by activation count: odd counts keep phrase 1 and even counts keep phrase 2.
        // For example, the third activation gives 3 % 2 = 1, so phrase 1.
        if (MAUSL.GetActivatedTimes("Kitchen_Fire")%2==1)
        {
            MAUSL.KeepPhrase(new int[] { 1 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 2 });
        }
    }

    public void A01_Kitchen_Fire_Enable_2()
    {

    }

    //--------------------------------------------------------------------
    // Flow_17_2_2

    public void A01_Kitchen_Fire_IronBar_1()
    {
        // A usage count above 2 skips phrase 2. For example, a count of 3 skips it and a count of
        // 2 keeps it.
        if(MAUSL.Item_GetUsedTimesWith("IronBar", "Kitchen_Fire", false) > 2)
        {
            MAUSL.SkipDialogPhrase(new int[] { 2 });
        }

        StartCoroutine(KitchenFireIronBar(true));
    }

    public void A01_Kitchen_Fire_IronBar_2()
    {

    }

    /// <summary>
    /// Hides hotspots and cursor and shows the bar in the fire. A cold bar waits 1 + 3 seconds; a
    /// warm one jumps the animator to 0.7 and waits 1 + 1.5. Then the row advances and everything
    /// is restored.
    /// </summary>
    IEnumerator KitchenFireIronBar(bool ironBarCold)
    {
        MAUWorld.Instance.LockInput = true;
        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
        MAUWorld.Instance.UIController.Cursor.HideAndLock(false);

        MAUSL.EnableGameObject("IronBar_InFire");
		
		if(!ironBarCold)
		{
			ironBarInFireAnimator.Play("Inside Fire", 0, 0.7f);
		}

        yield return new WaitForSeconds(1f);
        MAUSL.PlaySoundOnce(MAUSoundType.FX, "A_BARRA_BRASAS", false, 0, -1, false);

        yield return new WaitForSeconds(ironBarCold ? 3 : 1.5f);
        // Turns off showing the inventory when the dialog ends, just before the row advances.
        MAUInventoryManager.Instance.CurrentInventory.ShowInventoryOnDialogEnds = false;
        MAUSL.GoToNextDialogRow();

        MAUSL.DisableGameObject("IronBar_InFire", false);

        MAUSL.CloseAllViewports();

        MAUWorld.Instance.UIController.Cursor.UnlockAndShow();

        MAUWorld.Instance.LockInput = false;
    }

	//--------------------------------------------------------------------
	// Flow_17_2_3

	public void A01_Kitchen_Fire_Toad_1()
	{

	}


//--------------------------------------------------------------------
// Flow_17_2_4

	public void A01_Kitchen_Fire_Boot_1()
	{
		// Keeps phrase 1 if the boot has not yet been used on the sleeping pig's body, or if the
		// A01_JarCell check fails.
		if( 
            MAUSL.Item_GetUsedTimesWith("Boot", "PigSleeping_Body", false) < 1 ||
            !MAUSL.CheckIncidentState("A01_JarCell", "UbaldinoHasIt")
            )
		{
			MAUSL.KeepPhrase(new int[] { 1 });
		}
	}


	public void A01_Kitchen_Fire_Boot_2()
	{

	}


	//--------------------------------------------------------------------
	// Flow_17_2_5

	public void A01_Kitchen_Fire_Note_1()
	{

	}


//--------------------------------------------------------------------
// Flow_17_2_6

	public void A01_Kitchen_Fire_JarCell_1()
	{


	}


	//--------------------------------------------------------------------
	// Flow_17_3

	public void A01_Kitchen_ExtCauldron()
	{

	}


	//--------------------------------------------------------------------
	// Flow_17_3_1

	public void A01_Kitchen_ExtCauldron_Enable_1()
	{
	}


	//--------------------------------------------------------------------
	// Flow_17_3_2

	public void A01_Kitchen_ExtCauldron_Enable_2()
	{
	}


	public void A01_Kitchen_ExtCauldron_Enable_3()
	{
	}


	//--------------------------------------------------------------------
	// Flow_17_3_3

	public void A01_Kitchen_ExtCauldron_IronBar_1()
	{


	}


	//--------------------------------------------------------------------
	// Flow_18

	public void A01_Kitchen_IntCauldron()
	{


	}


	//--------------------------------------------------------------------
	// Flow_18_1

	public void A01_Kitchen_IntCauldron_Enable_1()
	{
        // Shackled gives phrase 1. Unshackled, phrase 2 plays, and phrase 3 is added once the
        // guard conversation option (5, 3) has been chosen at least once.
        if(MAUSL.CheckIncidentState("A01_JohnShackles", "Shackled"))
        {
            MAUSL.KeepPhrase(new int[] { 1 });
        }
        else if(MAUSL.Conv_Option_GetChosenTimes("A02_Guard", 5, 3) == 0)
        {
            MAUSL.KeepPhrase(new int[] { 2 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 2, 3 });            
        }       
	}


	//--------------------------------------------------------------------
	// Flow_18_2

	public void A01_Kitchen_IntCauldron_Enable_2()
	{
	}


	//--------------------------------------------------------------------
	// Flow_18_3

	public void A01_Kitchen_IntCauldron_Enable_3()
	{
        // Inserts rows 3 and 4 from the guard conversation's Lv5 Ch3 branch as text-only rows.
        MAUSL.InsertRowsTextOnly("Conv", "A02_Guard", "Lv5", "Ch3", new int[] { 3, 4 });
    }


	//--------------------------------------------------------------------
	// Flow_18_3_2

	public void A01_Kitchen_IntCauldron_Toad_1()
	{
        // Adds 1 to the achievement variable each time this flow runs.
        MAUAchievementsManager.GetVariable("A01_KITCHEN_FIRE_WITH_TOAD").Value += 1;
    }


	public void A01_Kitchen_IntCauldron_Toad_2()
	{

	}


	//--------------------------------------------------------------------
	// Flow_18_3_3

	public void A01_Kitchen_IntCauldron_Boot_1()
	{


	}


	//--------------------------------------------------------------------
	// Flow_18_3_4

	public void A01_Kitchen_IntCauldron_JarGuardJarCell_1()
	{


	}


	//--------------------------------------------------------------------
	// Flow_18_3_5

	public void A01_Kitchen_IntCauldron_Note_1()
	{

	}


	//--------------------------------------------------------------------
	// Flow_19

	public void A01_Stocks()
	{


	}


	//--------------------------------------------------------------------
	// Flow_19_1

	public void A01_Stocks_OnOpen()
	{

	}


	//--------------------------------------------------------------------
	// Flow_19_2

	public void A01_Stocks_OnOpen_Enable_1()
	{
        // If guard option (5, 4) was never chosen but level 1 was chosen at least once, the guard
        // conversation opens when the row ends. Once the option has been chosen, phrase 1 is
        // skipped instead.
        if (MAUSL.Conv_Option_GetChosenTimes("A02_Guard", 5, 4) == 0)
        {
            if (MAUSL.Conv_Level_GetChosenTimes("A02_Guard", 1) > 0)
            {
                MAUSL.ExecuteOnCurrentRowEnds(OpenGuardStocksConversation);
            }
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 1 });
        }
    }

    /// <summary>
    /// GetComponent looks for A02_Guard on this same GameObject, so that component must be attached
    /// here. The flag is set before the conversation loads.
    /// </summary>
    void OpenGuardStocksConversation()
    {
        GetComponent<A02_Guard>().A01StocksOnOpenActivated = true;

        MAUSL.Conv_Load("Conv_A02_Guard");
    }
    

	//--------------------------------------------------------------------
	// Flow_19_2_3

	public void A01_Stocks_OnOpen_Toad_1()
	{
    }

	//--------------------------------------------------------------------
	// Flow_20

	public void A01_ExitA02()
	{

	}


	//--------------------------------------------------------------------
	// Flow_20_1

	public void A01_ExitA02_OnOpen()
	{
       
	}



    //--------------------------------------------------------------------
    // Flow_21

    public void A01_GuardComing()
    {

    }

    //--------------------------------------------------------------------
    // Flow_21_1


    public void A01_GuardComing_OnOpen()
    {
        
       
    }


    /// <summary>
    /// The first activation keeps phrase 4 and later ones keep phrase 6. The footsteps sound plays
    /// either way.
    /// </summary>
    public void A01_GuardComing_OnOpen_Enable_2()
    {
        if(MAUSL.GetActivatedTimes("GuardComing")==1)
        {
            MAUSL.KeepPhrase(new int[] { 4 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 6 });
        }

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "A_PASOS_UBALDINO", false, 0, -1, false);
    }


    public void A01_GuardComing_OnOpen_Enable_4()
    {
        

    }


    public void A01_GuardComing_OnOpen_Enable_6()
    {
        

    }

}
