/*
 * Runs the N04 alley scene: a repeating Gines and Lenny patrol, a danger-zone switch that changes
 * which hotspots can be clicked, and many dialog-row handlers whose names follow scene, hotspot,
 * action and row number. N04_OnOpen loads the counter incidents and sets up the voices.
 * N04_OnOpen_OnOpen_Enable_1 then picks one of four paths: the intro video, a return from
 * N02_Atrium, a fresh load, or the exit outro. IntroN04 starts NPCsCoroutine, which on each cycle
 * reads N04_PatrolSide and N04_SlopePuzzle and waits on one MoveNPCs walk. The hotspot coroutines
 * pause that walk through paulineInHotspot, and StopNPCsCoroutines ends it through
 * coroutinesStopped. Puzzle progress lives in MAUSL incidents, and the box and finish steps leave
 * through OpenScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class N04 : MonoBehaviour
{
    /// <summary>
    /// When true, N04_OnOpen skips the intro rows and Enable_1 treats the visit as a repeat even on
    /// the first activation.
    /// </summary>
    private bool SKIP_INTRO = false;
    

    public GameObject m_BigBoxWallGO;
    public GameObject m_MediumBoxWallGO;
    public GameObject m_SmallBoxWallGO;
    
    public GameObject m_BigBoxWallGO_Scene;
    public GameObject m_MediumBoxWallGO_Scene;
    public GameObject m_SmallBoxWallGO_Scene;

    /// <summary>
    /// Scene markers used to place the patrol actors before each walk; NPCsCoroutine picks one
    /// Gines start and one Lenny target from the patrol side and the slope state.
    /// </summary>
    [System.Serializable]
    public class PathDummies
    {
        /// <summary>
        /// Gines start poses. Side "Left" uses LeftInterior for Normal or Risen and LeftExterior
        /// for PathChanged; side "Right" uses RightInterior unless the slope is PathChanged, then
        /// RightExterior.
        /// </summary>
        public Transform ginesFromLeftInterior;
        public Transform ginesFromLeftExterior;
        public Transform ginesFromRightInterior;
        public Transform ginesFromRightExterior;
        /// <summary>
        /// Lenny's start pose and follow target. LeftSide is used for Left with Normal or Risen and
        /// for Right with PathChanged; RightSide covers the other two cases.
        /// </summary>
        public Transform lennyFollowingLeftSide;
        public Transform lennyFollowingRightSide;
    }

    /// <summary>
    /// Seconds NPCsCoroutine waits after each walk finishes, and also on cycles where no walk was
    /// started, before it reads the incidents again.
    /// </summary>
    public float timeBetweenPatrols = 30f;

    public MAUNonPlayer lenny;

    public GameObject gines;
    public GameObject ginesDoor;
    public GameObject lennyDoor;

    public PathDummies pathDummies;

    /// <summary>
    /// Moves Lenny after his follow point; MoveNPCs stops and restarts it around teleports and
    /// pauses.
    /// </summary>
    public MAUFollowerNonPlayer lennyFollower;

    public Animator animatorGines;
    public Animator animatorPauline;
    public Animator animatorSewer;

    /// <summary>
    /// Replaced in Start by the agent found on lenny whenever lenny is assigned, so a value set in
    /// the inspector is kept only when lenny is null.
    /// </summary>
    public NavMeshAgent lennyAgent;

    public Animator animatorDoor;


    public Transform m_boneSillaActual;
    public Transform m_boneSillaAnim;

    public Transform m_lenyActual;
    public Transform m_lenyAnim;

    public GameObject m_reverb;

    #region Incidents

    /// <summary>
    /// Filled by N04_OnOpen through an "as" cast, so each stays null unless the stored incident
    /// really is a MAUIncidentInteger; later .Value and IncrementValue calls need them set.
    /// </summary>
    private MAUIncidentInteger incidentGinesSlopeTimes;
    private MAUIncidentInteger incidentDangerZoneTimes;
    private MAUIncidentInteger incidentAtriumOpenedTimes;
    private MAUIncidentInteger incidentPassingByPhrase;

    #endregion

    private bool dangerZone = false;
    /// <summary>
    /// Set when the scene is entered from N02_Atrium; it selects the "Short" walk triggers and is
    /// cleared by the first PassingBy row 2.
    /// </summary>
    private bool phraseAfterAtrium = false;
    /// <summary>
    /// True while a hotspot approach animation runs; MoveNPCs treats it as a pause condition,
    /// freezing Gines and stopping Lenny.
    /// </summary>
    private bool paulineInHotspot = false;

    /// <summary>
    /// Handles of the patrol loop and of the current walk, kept so StopNPCsCoroutines can stop
    /// both; each coroutine nulls its own handle when it ends normally.
    /// </summary>
    private Coroutine npcsCoroutine = null;
    private Coroutine npcsMoveCoroutine = null;
    /// <summary>
    /// Checked by the loops in both NPCsCoroutine and MoveNPCs, so they also exit on their next
    /// check if StopCoroutine was never reached.
    /// </summary>
    private bool coroutinesStopped = false;

    private enum PatrolDirection
    {
        LEFT,
        RIGHT
    }
    /// <summary>
    /// Written by NPCsCoroutine and read by EnableDangerZoneInternal and SetBallonProperties.
    /// Incident side "Right" maps to LEFT and "Left" maps to RIGHT.
    /// </summary>
    private PatrolDirection patrolDirection;

    /// <summary>
    /// Puts both animators into their idle states so that no walk trigger or leftover state
    /// survives into the first patrol.
    /// </summary>
    void Start()
    {
        if (lenny != null)
        {
            lennyAgent = lenny.GetComponent<NavMeshAgent>();
        }

        ResetGinesAnimator();
        ResetPaulineAnimator();
    }

    /// <summary>
    /// Also re-enables Gines's animator and releases Lenny's follow, through the same path used
    /// when the wedge is placed.
    /// </summary>
    void OnDestroy()
    {
        StopNPCsCoroutines();
    }

    /// <summary>
    /// Patrol loop. Each pass reads the side incident, starts one MoveNPCs walk and waits for it,
    /// then sleeps timeBetweenPatrols. It ends when the scene changes or the stop flag is set.
    /// </summary>
    IEnumerator NPCsCoroutine()
    {
        // Cleared here because StopNPCsCoroutines leaves it true; a restart after the wedge scene
        // would otherwise end at once.
        coroutinesStopped = false;

        yield return null;

        // The scene check makes the loop die by itself once another scene such as N02_Atrium is
        // loaded.
        while (MAUWorld.Instance.CurrentLoadedScene == "N04_AtriumAlley" && !coroutinesStopped)
        {
            //Direccion
            string sSide = MAUSL.GetCurrentIncidentState("N04_PatrolSide");

            // A null side or a value other than "Right" and "Left" starts no walk; the loop then
            // only waits timeBetweenPatrols and tries again.
            if (sSide != null)
            {
                switch (sSide)
                {
                    //IZQUIERDA
                    case "Right":
                        patrolDirection = PatrolDirection.LEFT;

                        // On this side only PathChanged is told apart, so both Normal and Risen
                        // use the slope walk. Example: after the atrium with Risen, this picks
                        // RightInterior and WalkSlopeLeftShort.
                        if (!MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged"))
                        {
                            npcsMoveCoroutine = StartCoroutine(MoveNPCs(pathDummies.lennyFollowingRightSide, pathDummies.ginesFromRightInterior, phraseAfterAtrium ? "WalkSlopeLeftShort" : "WalkSlopeLeft"));
                            yield return npcsMoveCoroutine;
                        }
                        else
                        {
                            npcsMoveCoroutine = StartCoroutine(MoveNPCs(pathDummies.lennyFollowingLeftSide, pathDummies.ginesFromRightExterior, phraseAfterAtrium ? "WalkNormalShort" : "WalkNormal"));
                            yield return npcsMoveCoroutine;
                        }
                        break;

                    //DERECHA
                    case "Left":
                        patrolDirection = PatrolDirection.RIGHT;

                        // Here each slope state has its own walk. Risen always uses
                        // WalkBigSlopeRight, which has no Short variant, and any other state
                        // starts no walk.
                        string sSlope = MAUSL.GetCurrentIncidentState("N04_SlopePuzzle");

                        if (sSlope != null)
                        {
                            switch (sSlope)
                            {
                                case "Normal":
                                    npcsMoveCoroutine = StartCoroutine(MoveNPCs(pathDummies.lennyFollowingLeftSide, pathDummies.ginesFromLeftInterior, phraseAfterAtrium ? "WalkSlopeRightShort" : "WalkSlopeRight"));
                                    yield return npcsMoveCoroutine;
                                    break;

                                case "Risen":
                                    npcsMoveCoroutine = StartCoroutine(MoveNPCs(pathDummies.lennyFollowingLeftSide, pathDummies.ginesFromLeftInterior, "WalkBigSlopeRight"));
                                    yield return npcsMoveCoroutine;
                                    break;

                                case "PathChanged":
                                    npcsMoveCoroutine = StartCoroutine(MoveNPCs(pathDummies.lennyFollowingRightSide, pathDummies.ginesFromLeftExterior, phraseAfterAtrium ? "WalkNormalShort" : "WalkNormal"));
                                    yield return npcsMoveCoroutine;
                                    break;
                            }
                        }
                        break;
                }
            }

            // The wait comes after the walk has finished, so with the default of 30 a full cycle
            // lasts the walk's length plus 30 seconds.
            yield return new WaitForSeconds(timeBetweenPatrols);
        }

        // Reached only on a normal exit; after StopCoroutine this line does not run, and
        // StopNPCsCoroutines clears the handle itself.
        npcsCoroutine = null;

        yield break;
    }

    /// <summary>
    /// Stops the patrol and puts the NPCs back into a neutral state. It is called on destroy and
    /// before the wedge video, and NPCsCoroutine can be started again afterwards.
    /// </summary>
    void StopNPCsCoroutines()
    {
        // The flag is set before the stops so that a loop reaching its next check still exits even
        // without a stored handle.
        coroutinesStopped = true;

        if (npcsCoroutine != null)
        {
            StopCoroutine(npcsCoroutine);
            npcsCoroutine = null;
        }

        if (npcsMoveCoroutine != null)
        {
            StopCoroutine(npcsMoveCoroutine);
            npcsMoveCoroutine = null;
        }

        // A walk stopped while paused leaves Gines's animator disabled, so it is turned back on
        // before the reset CrossFade, which needs an enabled animator.
        if (animatorGines != null)
        {
            animatorGines.enabled = true;
        }
        ResetGinesAnimator();

        if (lennyFollower != null)
        {
            lennyFollower.StopFollow();
        }

        // Cleared here because stopping in the middle of OpenHotspot_Coroutine would otherwise
        // leave any later walk paused.
        paulineInHotspot = false;
    }

    /// <summary>
    /// Runs one patrol walk. Gines is snapped to idle, teleported to initGines and triggered; Lenny
    /// is teleported and told to follow. It then polls every frame until Gines's layer 0 is back in
    /// Gines_Actual_Idle.
    /// </summary>
    IEnumerator MoveNPCs(Transform lennyFollowingPoint, Transform initGines, string ginesAnimTrigger)
    {
        lennyFollower.StopFollow();

        //evitar que gines se quede a medias en la animacion
        animatorGines.CrossFade("Gines_Actual_Idle", 0f, 0);
        
        // The one-frame wait lets the zero-length CrossFade take effect before Gines is moved and
        // given the next trigger.
        yield return null;

        //reposicionar a gines
        gines.transform.position = initGines.position;
        gines.transform.rotation = initGines.rotation;

        // The trigger name is one of the seven cleared by ResetGinesAnimator.
        animatorGines.SetTrigger(ginesAnimTrigger);

        yield return null;

        // The agent is off while the transform is set directly and is turned back on at the new
        // spot before FollowTo is given the target.
        lennyAgent.enabled = false;

        lenny.transform.position = lennyFollowingPoint.position;
        lenny.transform.rotation = lennyFollowingPoint.rotation;

        lennyAgent.enabled = true;

        lennyFollower.FollowTo(lennyFollowingPoint);

        // Both start at RUNNING, so on a first frame that is not paused nothing is toggled;
        // FollowTo was already issued above.
        MovementState currState = MovementState.RUNNING;
        MovementState prevState = MovementState.RUNNING;

        yield return null;

        // The walk ends as soon as layer 0 reports the idle state, so the trigger must have taken
        // Gines out of idle by the time of this first check.
        while (!animatorGines.GetCurrentAnimatorStateInfo(0).IsName("Gines_Actual_Idle")
            && MAUWorld.Instance.CurrentLoadedScene == "N04_AtriumAlley"
            && !coroutinesStopped)
        {
            // The walk pauses while a viewport is open, the inventory, storyboard or menu window
            // is showing, or Pauline is walking to a hotspot.
            if (MAUViewportManager.Instance.CurrentViewport != null
                || MAUInventoryManager.Instance.IsShowing
                || MAUWorld.Instance.UIController.IsStoryBoardOpened
                || MAUWorld.Instance.UIController.MenuWindowManager.IsShowing
                || paulineInHotspot)
            {
                currState = MovementState.PAUSED;
            }
            else
            {
                currState = MovementState.RUNNING;
            }

            // The animator and follow calls are made only on a change of state, not every frame.
            // Example: the viewport opens, giving RUNNING to PAUSED once, and it closes, giving
            // PAUSED to RUNNING once.
            if (currState != prevState)
            {
                switch (currState)
                {
                    case MovementState.PAUSED:
                        // Disabling the animator freezes Gines in the middle of the walk, and the
                        // animation resumes from there when it is enabled again.
                        animatorGines.enabled = false;
                        lennyFollower.StopFollow();
                        break;

                    case MovementState.RUNNING:
                        animatorGines.enabled = true;
                        lennyFollower.FollowTo(lennyFollowingPoint);
                        break;

                    default: break;
                }
            }

            prevState = currState;

            yield return null;
        }

        // Clearing the handle tells StopNPCsCoroutines there is no walk left to stop.
        npcsMoveCoroutine = null;
    }

    enum MovementState
    {
        RUNNING,
        PAUSED
    }

    /// <summary>
    /// Starts the ambience, fades the scene in and starts the patrol. With animated true it first
    /// plays Pauline leaving the sewer and waits for the door objects and the dialog.
    /// </summary>
    IEnumerator IntroN04(bool animated)
    {
        m_reverb.SetActive(true);

        MAUSL.PlaySound(MAUSoundType.Ambience, "Barrio", true);

        if (animated)
        {
            MAUWorld.Instance.Veil.FadeIn(1f);

            animatorPauline.SetTrigger("ExitFromSewer");

            // Waits while either door object is still active or the dialog is showing or paused.
            // Enable_7 pauses the dialog, so the loop needs something such as ResumeDialog to
            // clear Paused before it can exit.
            while (ginesDoor.activeInHierarchy || lennyDoor.activeInHierarchy || MAUDialogManager.Instance.IsShowingDialog || MAUDialogManager.Instance.Paused)
            {
                yield return null;
            }

            MAUSL.SetProgressIncident("NP_BeginN04");
        }
        else
        {
            MAUWorld.Instance.Veil.FadeIn(1f);
        }

        // Gives the one-second fade time to finish before input comes back and the patrol starts.
        yield return new WaitForSeconds(1f);

        MAUSL.UnlockInputAndShowCursor();

        // The handle is stored so StopNPCsCoroutines can stop this loop later.
        npcsCoroutine = StartCoroutine(NPCsCoroutine());
    }

    /// <summary>
    /// Activates both door objects that IntroN04(true) waits on and plays the door opening.
    /// </summary>
    public void EnableLennyAndGines()
    {
        ginesDoor.SetActive(true);
        lennyDoor.SetActive(true);

        animatorDoor.SetTrigger("Open");
    }

    public void ResumeDialog()
    {
        MAUDialogManager.Instance.Paused = false;
    }

    public void CloseSewer()
    {
        animatorSewer.SetTrigger("Close");
    }

    public void OpenDoor()
    {
        animatorDoor.SetTrigger("Open");
    }

    public void CloseDoor()
    {
        animatorDoor.SetTrigger("Close");
    }

    /// <summary>
    /// Plays one Gines slab row when no dialog is showing. The incident counter modulo 6 chooses
    /// it: 0, 1, 3 and 4 give row 2, 2 gives row 4, and 5 gives row 6. For example, 8 gives 8 % 6 =
    /// 2, so row 4 plays.
    /// </summary>
    public void PlayGinesSlabRow()
    {
        if (!MAUDialogManager.Instance.IsShowingDialog)
        {
            // Any dialog still queued is skipped first, so the chosen row starts on its own.
            MAUDialogManager.Instance.ForceSkipAll();

            switch (incidentGinesSlopeTimes.Value % 6)
            {
                case 0:
                case 1:
                case 3:
                case 4:
                    MAUSL.PlayRows("N04", "GinesSlab", "OnOpen", "Enable", 2);
                    break;

                case 2:
                    MAUSL.PlayRows("N04", "GinesSlab", "OnOpen", "Enable", 4);
                    break;

                case 5:
                    MAUSL.PlayRows("N04", "GinesSlab", "OnOpen", "Enable", 6);
                    break;
            }

            MAUSL.PlayDialog();

            // The counter goes up only after the row is queued, so the first call uses 0 and plays
            // row 2.
            incidentGinesSlopeTimes.IncrementValue(1);
        }
    }

    /// <summary>
    /// Plays rows 4 and 6 of Slab/OnOpen/Wedge when no dialog is showing, after skipping anything
    /// queued.
    /// </summary>
    public void PlayGinesBigSlabRow()
    {
        if (!MAUDialogManager.Instance.IsShowingDialog)
        {
            MAUDialogManager.Instance.ForceSkipAll();

            MAUSL.PlayRows("N04", "Slab", "OnOpen", "Wedge", 4, 6);

            MAUSL.PlayDialog();
        }
    }

    public void EnableDangerZone()
    {
        EnableDangerZoneInternal(true);
    }

    /// <summary>
    /// Switches the scene into its hiding state: the exploration hotspots are disabled and Hidden,
    /// Lenny and Gines are enabled. When asked, it also stores the current patrol side back into
    /// N04_PatrolSide.
    /// </summary>
    private void EnableDangerZoneInternal(bool updatePatrolDirection)
    {
        dangerZone = true;

        // The flag is kept in an incident as well as in the field, so it is also recorded outside
        // this component.
        MAUSL.SetIncident("N04_DangerZone", "True");

        Debug.Log("[N04] ====> DANGER!!!");

        //Desactivo los que puedas
        MAUSL.DisableHotspot("Window");
        MAUSL.DisableHotspot("Slab");
        MAUSL.DisableHotspot("Boxes");
        MAUSL.DisableHotspot("Atrium");
        MAUSL.DisableHotspot("Door");
        MAUSL.DisableHotspot("Manhole");

        // The Wedge hotspot is touched only while the wedge is still NotTaken, the same condition
        // DisableDangerZone uses to turn it back on.
        if (MAUSL.CheckIncidentState("N00_Wedge", "NotTaken"))
        {
            MAUSL.DisableHotspot("Wedge");
        }

        //Activo los que no puedas desactivar
        MAUSL.EnableHotspot("Hidden");
        MAUSL.EnableHotspot("Lenny");
        MAUSL.EnableHotspot("Gines");


        if (updatePatrolDirection)
        {
            // This writes the side opposite to the one that was read. With incident "Right",
            // NPCsCoroutine set LEFT, and this writes "Left", so the next patrol takes the other
            // side.
            switch (patrolDirection)
            {
                case PatrolDirection.LEFT:
                    MAUSL.SetIncident("N04_PatrolSide", "Left");
                    break;

                case PatrolDirection.RIGHT:
                    MAUSL.SetIncident("N04_PatrolSide", "Right");
                    break;
            }
        }
    }

    /// <summary>
    /// Undoes EnableDangerZoneInternal hotspot by hotspot but leaves N04_PatrolSide as it is.
    /// </summary>
    public void DisableDangerZone()
    {
        dangerZone = false;

        MAUSL.SetIncident("N04_DangerZone", "False");

        MAUSL.EnableHotspot("Window");
        MAUSL.EnableHotspot("Slab");

        if (MAUSL.CheckIncidentState("N00_Wedge", "NotTaken")) //si no ha cogido la cuña...
        {
            MAUSL.EnableHotspot("Wedge"); //le activo el hotspot
        }

        MAUSL.EnableHotspot("Boxes");
        MAUSL.EnableHotspot("Atrium");
        MAUSL.EnableHotspot("Door");
        MAUSL.EnableHotspot("Manhole");

        // Hidden, Lenny and Gines can be clicked only while the danger zone is on.
        MAUSL.DisableHotspot("Hidden");
        MAUSL.DisableHotspot("Lenny");
        MAUSL.DisableHotspot("Gines");

        Debug.Log("[N04] ====> SAFE");
    }

    /// <summary>
    /// Walks Pauline to a hotspot and opens its viewport. While she walks, the NPC walk is paused,
    /// the inventory is locked, the dialog is paused and input is optionally locked. Afterwards it
    /// resumes everything and registers a one-time return to returnStateName when the viewport
    /// finishes closing.
    /// </summary>
    IEnumerator OpenHotspot_Coroutine(string sViewport, string sGoAnimParam, string returnStateName, bool lockInput = true, bool showInventory = false, System.Action onViewportOpened = null)
    {
        paulineInHotspot = true;

        // The inventory is locked only for the walk; it is unlocked again before the viewport
        // opens.
        MAUInventoryManager.Instance.Lock = true;
        MAUDialogManager.Instance.Paused = true;

        if (lockInput)
        {
            MAUSL.LockInputAndHideCursor();
        }

        // The bool named by sGoAnimParam starts Pauline's approach; it is set back to false at the
        // end so it does not fire again.
        MAUSL.SetAnimParameter("Pauline_Amsterdan_Abierta", sGoAnimParam, "B", "true");

        yield return null;

        // The frame wait above lets the approach clip become current before its length is read.
        // Layer 0 must then have at least one clip playing. Example: a 2.0 s clip gives a 1.9 s
        // wait.
        yield return new WaitForSeconds(animatorPauline.GetCurrentAnimatorClipInfo(0)[0].clip.length - 0.1f);

        MAUInventoryManager.Instance.Lock = false;

        // The viewport is opened and awaited before the callback runs, so onViewportOpened can
        // look up MAUViewportManager.Instance.CurrentViewport.
        yield return StartCoroutine(MAUSL.OpenViewport_Coroutine(sViewport, false, false, true, false));

        if (onViewportOpened != null)
        {
            onViewportOpened();
        }

        if (showInventory)
        {
            MAUInventoryManager.Instance.CurrentInventory.Show(true, 0);
        }

        // The NPCs resume only after the viewport exists; while it is open, the CurrentViewport
        // check in MoveNPCs keeps them paused anyway.
        paulineInHotspot = false;

        MAUDialogManager.Instance.Paused = false;
        MAUSL.PlayDialog();

        if (lockInput)
        {
            MAUSL.UnlockInputAndShowCursor();
        }

        // Saved for OnEndViewportClosing, which applies it when the close animation ends and then
        // clears it.
        this.returnStateName = returnStateName;
        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnEndViewportClosing); 
        MAUSL.SetAnimParameter("Pauline_Amsterdan_Abierta", sGoAnimParam, "B", "false");
    }

    /// <summary>
    /// Pauline state applied when the next viewport close animation ends. Empty means there is
    /// nothing to apply.
    /// </summary>
    private string returnStateName = string.Empty;
    bool OnEndViewportClosing(GameEvent gameEvent, object[] param)
    {
        // Clearing the name after use makes later close events do nothing until another hotspot
        // sets a new state.
        if (returnStateName != string.Empty)
        {
            MAUSL.SetAnimState("Pauline_Amsterdan_Abierta", returnStateName);
            returnStateName = string.Empty;
        }

        return false;
    }

    #region OnLoad

    /// <summary>
    /// Scene open handler. It sets single-player controls, looks up the four counter incidents and
    /// sets the NPC voices. On any visit after the first, or with SKIP_INTRO, it skips the intro
    /// rows.
    /// </summary>
    public void N04_OnOpen()
    {
        MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Single);
        MAUWorld.Instance.ChangePlayerControl(1);

        incidentGinesSlopeTimes = MAUWorld.Instance.GetIncident("N04_GinesSlopeTimes") as MAUIncidentInteger;
        incidentDangerZoneTimes = MAUWorld.Instance.GetIncident("N04_DangerZoneTimes") as MAUIncidentInteger;
        incidentAtriumOpenedTimes = MAUWorld.Instance.GetIncident("N04_AtriumOpenedTimes") as MAUIncidentInteger;
        incidentPassingByPhrase = MAUWorld.Instance.GetIncident("N04_PassingByPhrase") as MAUIncidentInteger;

        SetVoices(true);

        if ((MAUSL.GetActivatedTimes("OnOpen") > 1) || SKIP_INTRO)
        {
            // These rows are the intro handlers with a body of their own, including row 7. With 7
            // skipped, IntroN04 is started by Enable_1 instead.
            MAUSL.SkipDialogPhrase(new int[]{2,4,6,7,10,12,14,16,18,20});
        }
    }

    /// <summary>
    /// Makes the Gines and Lenny voices fully 3D with linear falloff. The audible range is 150
    /// units when the loaded scene is N02_Atrium and 15 otherwise.
    /// </summary>
    public void SetVoices(bool anim = true, bool reset = false)
    {
        if (MAUWorld.Instance.SoundController != null)
        {
            MAUVoice voiceGines = MAUWorld.Instance.SoundController.GetVoice("GINES");
            MAUVoice voiceLenny = MAUWorld.Instance.SoundController.GetVoice("LENNY");
            
            MAUWorld.Instance.SoundController.RegisterVoice(voiceGines);
            MAUWorld.Instance.SoundController.RegisterVoice(voiceLenny);

            voiceGines.channelVoice.AudioSource.spatialBlend = 1f;
            voiceGines.channelVoice.AudioSource.rolloffMode = AudioRolloffMode.Linear;
            voiceGines.channelVoice.AudioSource.maxDistance = MAUWorld.Instance.CurrentLoadedScene == "N02_Atrium" ? 150 : 15;
            
            voiceLenny.channelVoice.AudioSource.spatialBlend = 1f;
            voiceLenny.channelVoice.AudioSource.rolloffMode = AudioRolloffMode.Linear;
            voiceLenny.channelVoice.AudioSource.maxDistance = MAUWorld.Instance.CurrentLoadedScene == "N02_Atrium" ? 150 : 15;
        }
    }

    /// <summary>
    /// Clears every walk trigger that NPCsCoroutine can set, so one left armed cannot start a walk
    /// at once, then snaps Gines to idle.
    /// </summary>
    void ResetGinesAnimator()
    {
        if (animatorGines != null && gines != null)
        {
            animatorGines.ResetTrigger("WalkNormal");
            animatorGines.ResetTrigger("WalkSlopeLeft");
            animatorGines.ResetTrigger("WalkSlopeRight");
            animatorGines.ResetTrigger("WalkBigSlopeRight");

            animatorGines.ResetTrigger("WalkSlopeLeftShort");
            animatorGines.ResetTrigger("WalkSlopeRightShort");
            animatorGines.ResetTrigger("WalkNormalShort");

            animatorGines.enabled = true;

            // A zero-second CrossFade on layer 0 changes state at once rather than blending.
            animatorGines.CrossFade("Gines_Actual_Idle", 0f, 0);
        }
    }

    public void N04_OnOpen_OnOpen()
    {
    }

    /// <summary>
    /// Chooses how the scene starts. On the first visit without SKIP_INTRO it plays the intro
    /// video. Otherwise it handles a return from N02_Atrium, a fresh load, or the finished puzzle.
    /// </summary>
    public void N04_OnOpen_OnOpen_Enable_1()
    {
        if (MAUSL.GetActivatedTimes("OnOpen") == 1 && !SKIP_INTRO)
        {
            DisableDangerZone();
            // The dialog stays paused until the video's end callback OnIntroN04Ends clears it.
            MAUDialogManager.Instance.Paused = true;
            MAUSL.SetAnimState("Pauline_Amsterdan_Abierta", "Pauline_N_Alcantarilla_Idle");

            MAUWorld.Instance.Veil.FadeIn(2f);

            MAUSL.ShowVideoFullScreen("VN_IntroN04", OnIntroN04Ends);
        }
        else
        {
            MAUWorld.Instance.Veil.FadeIn(1f);

            // Any state other than "False", such as the "True" set by N04Outro_0, goes to the exit
            // outro below.
            if (MAUSL.CheckIncidentState("N04_PuzzleCompeted", "False"))
            {
                if (MAUWorld.Instance.PreviousLoadedScene == "N02_Atrium")
                {
                    phraseAfterAtrium = true;

                    // The patrol side is not updated here, so the value written when leaving for
                    // N02 is kept and used for Pauline's return animation.
                    EnableDangerZoneInternal(false);

                    //Direccion
                    string sSide = MAUSL.GetCurrentIncidentState("N04_PatrolSide");

                    if (sSide != null)
                    {
                        switch (sSide)
                        {
                            //IZQUIERDA
                            case "Right":
                                // The return animation follows the stored side: "Right" plays the
                                // closed-boxes return and "Left" plays the open one.
                                MAUSL.SetAnimState("Pauline_Amsterdan_Abierta", "Pauline_N04_Regresa_Cajas_Cerradas");
                                break;

                            //DERECHA
                            case "Left":
                                MAUSL.SetAnimState("Pauline_Amsterdan_Abierta", "Pauline_N04_Regresa_Cajas");
                                break;
                        }
                    }
                }
                else if (MAUWorld.Instance.PreviousLoadedScene == string.Empty)
                {
                    //forzar el estado idle
                    MAUSL.SetAnimState("Pauline_Amsterdan_Abierta", "Idle");
                    // The Idle state is set now and again one frame later; any other previous
                    // scene skips the danger-zone reset.
                    StartCoroutine(ForcePaulineIdleAfterLoad());

                    DisableDangerZone();
                }
                
                // Reached both after the atrium return and after a fresh load, so the patrol
                // always restarts here, without the sewer animation.
                StartCoroutine(IntroN04(false));
            }
            else
            {
                DisableDangerZone();
                StartCoroutine(N04Outro_1());
            }
        }
    }

    /// <summary>
    /// Sets Pauline's Idle state once more a frame after loading.
    /// </summary>
    IEnumerator ForcePaulineIdleAfterLoad()
    {
        yield return null;

        MAUSL.SetAnimState("Pauline_Amsterdan_Abierta", "Idle");
    }

    /// <summary>
    /// Deactivating and reactivating the object restarts Pauline's Animator before the zero-length
    /// CrossFade puts it into Idle.
    /// </summary>
    void ResetPaulineAnimator()
    {
        if (animatorPauline != null)
        {
            animatorPauline.enabled = true;
            animatorPauline.gameObject.SetActive(false);
            animatorPauline.gameObject.SetActive(true);
            animatorPauline.CrossFade("Idle", 0f, 0);
        }
    }

    void OnIntroN04Ends()
    {
        MAUDialogManager.Instance.Paused = false;
    }

    /// <summary>
    /// Intro rows 2 to 20 each fix the balloon position, width and peak for their own row. Only the
    /// numbers change between them.
    /// </summary>
    public void N04_OnOpen_OnOpen_Enable_2()
    {
        MAUSL.SetDialogPosition(1200f, 100f);
        MAUDialogManager.Instance.FixedWidth = 600f;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.NoPeak;
    }

    public void N04_OnOpen_OnOpen_Enable_4()
    {
        MAUSL.SetDialogPosition(1200f, 100f);
        MAUDialogManager.Instance.FixedWidth = 600f;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.NoPeak;
    }

    public void N04_OnOpen_OnOpen_Enable_6()
    {
        MAUSL.SetDialogPosition(1200f, 100f);
        MAUDialogManager.Instance.FixedWidth = 600f;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.NoPeak;
    }

    /// <summary>
    /// Pauses the dialog at row 7 so that IntroN04(true) can play the sewer exit first; the loop
    /// there waits for this pause to be cleared.
    /// </summary>
    public void N04_OnOpen_OnOpen_Enable_7()
    {
        MAUSL.BallonDialogHide();

        MAUDialogManager.Instance.Paused = true;

        StartCoroutine(IntroN04(true));
    }

    public void N04_OnOpen_OnOpen_Enable_10()
    {
        MAUSL.SetDialogPosition(700f, 100f);
        MAUDialogManager.Instance.FixedWidth = 600f;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomLeft;
    }

    public void N04_OnOpen_OnOpen_Enable_12()
    {
        MAUSL.SetDialogPosition(1000f, 200f);
        MAUDialogManager.Instance.FixedWidth = 600f;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomLeft;
    }

    public void N04_OnOpen_OnOpen_Enable_14()
    {
        MAUSL.SetDialogPosition(550f, 100f);
        MAUDialogManager.Instance.FixedWidth = 600f;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomRight;
    }

    public void N04_OnOpen_OnOpen_Enable_16()
    {
        MAUSL.SetDialogPosition(900f, 100f);
        MAUDialogManager.Instance.FixedWidth = 600f;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomRight;
    }

    public void N04_OnOpen_OnOpen_Enable_18()
    {
        MAUSL.SetDialogPosition(1100f, 100f);
        MAUDialogManager.Instance.FixedWidth = 600f;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.NoPeak;
    }

    public void N04_OnOpen_OnOpen_Enable_20()
    {
        MAUSL.SetDialogPosition(1100f, 100f);
        MAUDialogManager.Instance.FixedWidth = 600f;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.NoPeak;
    }

    public void N04_GinesSlab()
    {
    }

    public void N04_GinesSlab_OnOpen()
    {
    }

    public void N04_GinesSlab_OnOpen_Enable_2()
    {
        SetBallonProperties();
    }

    public void N04_GinesSlab_OnOpen_Enable_4()
    {
        SetBallonProperties();
    }

    public void N04_GinesSlab_OnOpen_Enable_6()
    {
        SetBallonProperties();
    }

    /// <summary>
    /// Places the slab balloon on the side Gines walks: LEFT gives x 1200 with a bottom-left peak,
    /// and RIGHT gives x 1300 with a bottom-right peak. Both use width 600.
    /// </summary>
    private void SetBallonProperties()
    {
        switch (patrolDirection)
        {
            case PatrolDirection.LEFT:
                MAUSL.SetDialogPosition(1200f, 200f);
                MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomLeft;
                break;

            case PatrolDirection.RIGHT:
                MAUSL.SetDialogPosition(1300f, 200f);
                MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomRight;
                break;
        }
        
        MAUDialogManager.Instance.FixedWidth = 600f;
    }

    public void N04_PaulineSprite()
    {
    }

    public void N04_PaulineSprite_OnOpen()
    {
    }

    public void N04_PaulineSprite_Jaw()
    {
    }

    public void N04_PaulineSprite_Jaw_Enable_2()
    {
    }

    public void N04_PaulineSprite_Jaw_Enable_4()
    {
    }

    public void N04_PaulineSprite_Jacket()
    {
    }

    public void N04_PaulineSprite_Jacket_Enable_2()
    {
    }

    public void N04_PaulineSprite_Jacket_Enable_4()
    {
    }

    public void N04_PaulineSprite_Jeans()
    {
    }

    /// <summary>
    /// Row 2 is kept only when the loaded block is 'K'.
    /// </summary>
    public void N04_PaulineSprite_Jeans_Enable_2()
    {
        if (MAUWorld.Instance.CurrentLoadedBlock == 'K')
        { 
            MAUSL.KeepPhrase(2);
        }
    }

    public void N04_PaulineSprite_Jeans_Enable_4()
    {
    }

    public void N04_Hidden()
    {
    }

    public void N04_Hidden_OnOpen()
    {
    }

    /// <summary>
    /// Makes Pauline look and picks which hiding rows play from the hiding count returned by
    /// IncrementValue. Returns 1, 2 and 3 each keep a different pair before row 90; 4 and above
    /// keep only row 8 and row 90.
    /// </summary>
    public void N04_Hidden_OnOpen_Enable_2()
    {
        MAUSL.SetAnimParameter("Pauline_Amsterdan_Abierta", "Look", "B", "true");

        switch (incidentDangerZoneTimes.IncrementValue(1))
        {
            case 1:
                MAUSL.KeepPhrase(2, 8, 90);
                break;

            case 2:
                MAUSL.KeepPhrase(4, 10, 90);
                break;

            case 3:
                MAUSL.KeepPhrase(6, 8, 90);
                break;

            default:
                MAUSL.KeepPhrase(8, 90);
                break;
        }
    }

    public void N04_Hidden_OnOpen_Enable_4()
    {
    }

    public void N04_Hidden_OnOpen_Enable_6()
    {
    }

    public void N04_Hidden_OnOpen_Enable_8()
    {
    }

    public void N04_Hidden_OnOpen_Enable_10()
    {
    }

    /// <summary>
    /// Row 90 ends every case above, and it clears the Look bool set in row 2.
    /// </summary>
    public void N04_Hidden_OnOpen_Enable_90()
    {
        MAUSL.SetAnimParameter("Pauline_Amsterdan_Abierta", "Look", "B", "false");
    }

    public void N04_Atrium()
    {
    }

    /// <summary>
    /// Leaving for the atrium is run as a coroutine so that the walk, the fade and the scene load
    /// happen in a timed order.
    /// </summary>
    public void N04_Atrium_OnOpen()
    {
        StartCoroutine(GoToN02());
    }

    IEnumerator GoToN02()
    {
        MAUSL.LockInputAndHideCursor();

        // The bool name joins "Atrium" and the current side. Example: side "Left" gives
        // "AtriumLeft". The same name is reset below.
        MAUSL.SetAnimParameter("Pauline_Amsterdan_Abierta", "Atrium" + MAUSL.GetCurrentIncidentState("N04_PatrolSide"), "B", "true");

        // In total 1.1 s pass: 0.7 s of walking, a 0.3 s fade, and 0.1 s after the bool is reset,
        // before the scene opens.
        yield return new WaitForSeconds(0.7f);

        MAUWorld.Instance.Veil.FadeOut(0.3f);

        yield return new WaitForSeconds(0.3f);

        MAUSL.SetAnimParameter("Pauline_Amsterdan_Abierta", "Atrium" + MAUSL.GetCurrentIncidentState("N04_PatrolSide"), "B", "false");

        yield return new WaitForSeconds(0.1f);

        MAUSL.OpenScene("N02_Atrium|0");
    }

    public void N04_Atrium_OnOpen_OptionA_2()
    {
    }

    public void N04_Atrium_OnOpen_OptionA_4()
    {
    }

    public void N04_Atrium_OnOpen_OptionA_6()
    {
    }

    public void N04_Atrium_OnOpen_OptionA_8()
    {
    }

    public void N04_Atrium_OnOpen_OptionB_2()
    {
    }

    public void N04_Atrium_OnOpen_OptionB_4()
    {
    }

    public void N04_Atrium_OnOpen_OptionB_6()
    {
    }

    public void N04_Atrium_OnOpen_OptionB_8()
    {
    }

    public void N04_Atrium_OnOpen_OptionC_2()
    {
    }

    public void N04_Atrium_OnOpen_OptionC_4()
    {
    }

    public void N04_Atrium_OnOpen_OptionC_6()
    {
    }

    public void N04_Atrium_OnOpen_OptionC_8()
    {
    }

    public void N04_Atrium_OnOpen_OptionD_2()
    {
    }

    public void N04_Atrium_OnOpen_OptionD_4()
    {
    }

    public void N04_Atrium_OnOpen_OptionD_6()
    {
    }

    public void N04_Atrium_OnOpen_OptionD_8()
    {
    }

    public void N04_Atrium_OnOpen_OptionE_2()
    {
    }

    public void N04_Atrium_OnOpen_OptionE_4()
    {
    }

    public void N04_Atrium_OnOpen_OptionE_6()
    {
    }

    public void N04_Atrium_OnOpen_OptionE_8()
    {
    }

    public void N04_Atrium_OnOpen_OptionF_2()
    {
    }

    public void N04_Atrium_OnOpen_OptionF_4()
    {
    }

    public void N04_Atrium_OnOpen_OptionF_6()
    {
    }

    public void N04_Atrium_OnOpen_OptionF_8()
    {
    }

    public void N04_Atrium_OnOpen_OptionG_2()
    {
    }

    public void N04_Atrium_OnOpen_OptionG_4()
    {
    }

    public void N04_Atrium_OnOpen_OptionG_6()
    {
    }

    public void N04_Atrium_OnOpen_OptionG_8()
    {
    }

    public void N04_Atrium_OnOpen_OptionH_2()
    {
    }

    public void N04_Atrium_OnOpen_OptionH_4()
    {
    }

    public void N04_Atrium_OnOpen_OptionH_6()
    {
    }

    public void N04_Atrium_OnOpen_OptionH_8()
    {
    }

    /// <summary>
    /// Opens the PassingBy hotspot, whose row 2 then picks either the atrium follow-up or a
    /// rotating remark.
    /// </summary>
    public void PlayPassingByPhrase()
    {
        MAUSL.OpenHotspot("PassingBy");
    }

    public void N04_PassingBy()
    {
    }

    public void N04_PassingBy_OnOpen()
    {
    }

    public void N04_PassingBy_OnOpen_Enable_2()
    {
        // The first passing-by after returning from N02 plays the atrium option's row 8 instead,
        // with the letter N02.GetOptionLetter gives for the previous opened count. Clearing the
        // flag makes this happen once.
        if (phraseAfterAtrium)
        {
            phraseAfterAtrium = false;

            MAUDialogManager.Instance.ForceSkipAll();
            MAUSL.PlayRows("N04", "Atrium", "OnOpen", N02.GetOptionLetter(incidentAtriumOpenedTimes.Value - 1), 8);
            MAUSL.PlayDialog();
        }
        else
        {
            // Picks an even row from 2 to 24. Value 0 gives (0+1)*2 = 2, 11 gives 24, and 12 wraps
            // back to 2. The counter is not changed here.
            MAUSL.KeepPhrase((incidentPassingByPhrase.Value % 12 + 1) * 2);
        }
    }

    public void N04_PassingBy_OnOpen_Enable_4()
    {
    }

    public void N04_PassingBy_OnOpen_Enable_6()
    {
    }

    public void N04_PassingBy_OnOpen_Enable_8()
    {
    }

    public void N04_PassingBy_OnOpen_Enable_10()
    {
    }

    public void N04_PassingBy_OnOpen_Enable_12()
    {
    }

    public void N04_PassingBy_OnOpen_Enable_14()
    {
    }

    public void N04_PassingBy_OnOpen_Enable_16()
    {
    }

    public void N04_PassingBy_OnOpen_Enable_18()
    {
    }

    public void N04_PassingBy_OnOpen_Enable_20()
    {
    }

    public void N04_PassingBy_OnOpen_Enable_22()
    {
    }

    public void N04_PassingBy_OnOpen_Enable_24()
    {
    }

    public void N04_Gines()
    {
    }

    public void N04_Gines_OnOpen()
    {
    }

    public void N04_Gines_OnOpen_SmallBoxMediumBoxBigBox_2()
    {
    }

    public void N04_Gines_OnOpen_Wedge_2()
    {
    }

    public void N04_Gines_OnOpen_CoinN_2()
    {
    }

    public void N04_Gines_Screen()
    {
    }

    public void N04_Gines_Screen_Enable_2()
    {
    }

    public void N04_Gines_Face()
    {
    }

    public void N04_Gines_Face_Enable_2()
    {
    }

    public void N04_Gines_Medallion()
    {
    }

    public void N04_Gines_Medallion_Enable_2()
    {
    }

    public void N04_Gines_Back()
    {
    }

    public void N04_Gines_Back_Enable_2()
    {
    }

    public void N04_Gines_Back_Enable_4()
    {
    }

    public void N04_Lenny()
    {
    }

    public void N04_Lenny_OnOpen()
    {
    }

    /// <summary>
    /// Giving any box to Lenny plays Gines's rows for the same combined box key.
    /// </summary>
    public void N04_Lenny_OnOpen_SmallBoxMediumBoxBigBox_2()
    {
        MAUSL.PlayRows("N04", "Gines", "OnOpen", "SmallBox|MediumBox|BigBox");
    }

    public void N04_Lenny_OnOpen_Wedge_2()
    {
    }

    public void N04_Lenny_Face()
    {
    }

    public void N04_Lenny_Face_Enable_2()
    {
    }

    public void N04_Lenny_Arm()
    {
    }

    public void N04_Lenny_Arm_Enable_2()
    {
    }

    public void N04_Lenny_KeyString()
    {
    }

    /// <summary>
    /// Example: the first activation is odd, so row 4 is skipped; the second is even, so row 2 is
    /// kept.
    /// </summary>
    public void N04_Lenny_KeyString_Enable_2()
    {
        if ((MAUSL.GetActivatedTimes("Lenny_KeyString") % 2) == 0) //PARES...
        {
            MAUSL.KeepPhrase(2); //...se queda igual
        }
        else
        {
            MAUSL.SkipDialogPhrase(4); //...se salta la finta
        }
    }

    /// <summary>
    /// Runs only while InfoKeyN is NotAvailable. It holds input and the dialog until the inventory
    /// closes, then marks the key info Available.
    /// </summary>
    public void N04_Lenny_KeyString_Enable_3()
    {
        if (MAUSL.CheckIncidentState("N00_InfoKeyN", "NotAvailable"))
        {
            MAUSL.LockInputAndHideCursor();
            MAUSL.GodDialogHide();
            MAUDialogManager.Instance.Paused = true;

            // OnInfoKeyNTaken undoes the lock and the pause and records the progress step when the
            // inventory closes.
            MAUMessaging.AddListener(GameEvent.InventoryClosed, OnInfoKeyNTaken);

            MAUSL.SetIncident("N00_InfoKeyN", "Available");
        }
    }

    bool OnInfoKeyNTaken(GameEvent gameEvent, object[] param)
    {
        MAUSL.UnlockInputAndShowCursor();
        MAUDialogManager.Instance.Paused = false;

        MAUSL.SetProgressIncident("NP_GetInfoKey");

        return false;
    }

    public void N04_Lenny_KeyString_Enable_4()
    {
    }

    public void N04_Wedge()
    {
    }

    /// <summary>
    /// Input is locked here and lockInput is false, so OpenHotspot_Coroutine neither locks nor
    /// unlocks it. OnWedgeTaken unlocks it after row 2 hands over the item.
    /// </summary>
    public void N04_Wedge_OnOpen()
    {
        MAUSL.LockInputAndHideCursor();

        StartCoroutine(OpenHotspot_Coroutine("Wedge_VP", "Door", "Pauline_N04_Regresa_Puerta", false));
    }

    /// <summary>
    /// The listener is registered before the item is given, so it is already in place when the
    /// inventory closes after the delayed GetItem.
    /// </summary>
    public void N04_Wedge_OnOpen_Enable_2()
    {
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, OnWedgeTaken);
        StartCoroutine(GetItemDelayed("Wedge_OnOpen", 1f));
    }

    /// <summary>
    /// Waits delay seconds and then gives the item, letting the row start first.
    /// </summary>
    IEnumerator GetItemDelayed(string itemName, float delay)
    {
        yield return new WaitForSeconds(delay);

        MAUSL.GetItem(itemName);
    }

    /// <summary>
    /// Closes the viewports, gives input back and records the wedge pickup as progress.
    /// </summary>
    bool OnWedgeTaken(GameEvent gameEvent, object[] param)
    {
        MAUSL.CloseAllViewports();

        MAUSL.UnlockInputAndShowCursor();

        MAUSL.SetProgressIncident("NP_GetItemWedge");

        return false;
    }

    public void N04_Slab()
    {
    }

    /// <summary>
    /// Opens the slab viewport with the inventory showing. OnSlabVPOpened makes it show the wedge
    /// already in place once it has been used.
    /// </summary>
    public void N04_Slab_OnOpen()
    {
        StartCoroutine(OpenHotspot_Coroutine("Slab_VP", "Slab", "Pauline_N04_Regresa_Baldosa", true, true, OnSlabVPOpened));
    }

    /// <summary>
    /// When the wedge was already placed, this redraws the end state of PutWedgeInSlab without
    /// animating.
    /// </summary>
    void OnSlabVPOpened()
    {
        if (MAUSL.CheckIncidentState("N00_Wedge", "Lost"))
        {
            // This child path depends on the viewport's order of children: child 1, then child 0,
            // holds the tiles. Their child 1 is the plain tile and child 2 is the wedge.
            Transform tiles = MAUViewportManager.Instance.CurrentViewport.UnityGameObject.transform.GetChild(1).GetChild(0);

            tiles.GetChild(1).gameObject.SetActive(false);
            Transform wedge = tiles.GetChild(2);
            
            wedge.gameObject.SetActive(true);

            // Setting the tween durations to zero and enabling them jumps the wedge straight to
            // its final rotation and position.
            wedge.GetComponent<TweenRotation>().duration = 0f;
            wedge.GetComponent<TweenRotation>().enabled = true;

            wedge.GetChild(0).GetComponent<TweenPosition>().duration = 0f;
            wedge.GetChild(0).GetComponent<TweenPosition>().enabled = true;
        }
    }

    /// <summary>
    /// With the wedge not yet placed, only row 2 is kept. Placed but without PathChanged keeps rows
    /// 2 and 4, and with PathChanged only row 4.
    /// </summary>
    public void N04_Slab_OnOpen_Enable_2()
    {
        if (MAUSL.CheckIncidentState("N00_Wedge", "Lost"))
        {
            if (!MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged"))
            {
                MAUSL.KeepPhrase(2, 4);
            }
            else
            {
                MAUSL.KeepPhrase(4);
            }
        }
        else
        {
            MAUSL.KeepPhrase(2);
        }
    }

    public void N04_Slab_OnOpen_Enable_4()
    {
    }

    public void N04_Slab_OnOpen_Enable_6()
    {
    }

    /// <summary>
    /// Using the wedge on the slab skips the default rows and runs the placement sequence.
    /// </summary>
    public void N04_Slab_OnOpen_Wedge_1()
    {
        MAUSL.SkipDialogPhrase(new int[] { 2, 4, 6 });

        StartCoroutine(PutWedgeInSlab());
    }

    /// <summary>
    /// Wedge placement sequence. It stops the patrol, swaps the tile for the wedge and plays the
    /// video. It then sets the wedge Lost and the slope Risen, fades out and back in, and restarts
    /// the patrol from side Left, which with Risen gives WalkBigSlopeRight.
    /// </summary>
    IEnumerator PutWedgeInSlab()
    {
        MAUInventoryManager.Instance.CurrentInventory.Show(false, 0);

        MAUSL.LockInputAndHideCursor();

        // The patrol must be stopped before the teleports and triggers restart it below; otherwise
        // two loops could drive the same actors.
        StopNPCsCoroutines();

        yield return new WaitForSeconds(1.5f);

        MAUSL.CloseAllItemToUseWithWindows();

        // Same hierarchy path as OnSlabVPOpened, so both must stay in step with the slab
        // viewport's layout.
        Transform tiles = MAUViewportManager.Instance.CurrentViewport.UnityGameObject.transform.GetChild(1).GetChild(0);
        tiles.GetChild(1).gameObject.SetActive(false);
        tiles.GetChild(2).gameObject.SetActive(true);
        
        yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VN_WedgeSlab", false));

        // These incidents are set only after the video has finished, so a view opened later during
        // the video still shows the earlier state.
        MAUSL.SetIncident("N00_Wedge", "Lost");
        MAUSL.SetIncident("N04_SlopePuzzle", "Risen");

        MAUWorld.Instance.Veil.FadeOut(1f);

        yield return new WaitForSeconds(1f);

        MAUSL.CloseAllViewports();

        yield return new WaitForSeconds(2f);

        MAUWorld.Instance.Veil.FadeIn(1f);

        yield return new WaitForSeconds(1f);

        MAUSL.SetIncident("N04_PatrolSide", "Left");
        // The side was just set to "Left", so updating it from patrolDirection is turned off; that
        // would write the side back from the direction left by the previous patrol.
        EnableDangerZoneInternal(false);
        npcsCoroutine = StartCoroutine(NPCsCoroutine());

        // Input stays locked for 15 s after the patrol restarts. Together with the steps above,
        // about 20.5 s plus the video pass with input locked.
        yield return new WaitForSeconds(15f);

        MAUSL.UnlockInputAndShowCursor();
    }

    public void N04_Slab_OnOpen_Wedge_2()
    {
    }

    public void N04_Slab_OnOpen_Wedge_4()
    {
        MAUSL.SetDialogPosition(1100f, 200f);
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomRight;
    }

    public void N04_Slab_OnOpen_Wedge_6()
    {
        MAUSL.SetDialogPosition(1200f, 200f);
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomRight;
        // The slope becomes PathChanged only after row 6 has finished, through Wedge_6_Ends.
        MAUSL.ExecuteOnCurrentRowEnds(N04_Slab_OnOpen_Wedge_6_Ends);
    }

    /// <summary>
    /// From here on, NPCsCoroutine uses the exterior Gines starts and the "PathChanged" walks.
    /// </summary>
    public void N04_Slab_OnOpen_Wedge_6_Ends()
    {
        MAUSL.SetIncident("N04_SlopePuzzle", "PathChanged");
        MAUSL.SetProgressIncident("NP_MultipleWedgeSlab");
    }

    public void N04_Slab_OnOpen_SmallBoxMediumBoxBigBox_2()
    {
    }

    public void N04_Boxes()
    {
    }

    /// <summary>
    /// Before the viewport opens, it makes the three box objects match the incidents. The small box
    /// shows only at "2Box", and the medium and big boxes show while NotTaken.
    /// </summary>
    public void N04_Boxes_OnOpen()
    {
        UpdateSmallBoxForbidden();

        //Small box
        if (MAUSL.CheckIncidentState("N04_BoxesSmallNumber", "2Box"))
        {
            MAUSL.EnableGameObject("Boxes_VP_SmallBox");
        }
        else
        {
            MAUSL.DisableGameObject("Boxes_VP_SmallBox", false);
        }

        //Medium box
        if (MAUSL.CheckIncidentState("N00_MediumBox", "NotTaken"))
        {
            MAUSL.EnableGameObject("Boxes_VP_MediumBox");
        }
        else
        {
            MAUSL.DisableGameObject("Boxes_VP_MediumBox", false);
        }


        //Big box
        if (MAUSL.CheckIncidentState("N00_BigBox", "NotTaken"))
        {
            MAUSL.EnableGameObject("Boxes_VP_BigBox");
        }
        else
        {
            MAUSL.DisableGameObject("Boxes_VP_BigBox", false);
        }

        StartCoroutine(OpenHotspot_Coroutine("Boxes_VP", "Boxes", "Pauline_N04_Regresa_Cajas_Cerradas"));
    }

    /// <summary>
    /// Allows the SmallBox action on Boxes_Small only while the small pile is not at "2Box", that
    /// is while one small box is missing.
    /// </summary>
    void UpdateSmallBoxForbidden()
    {
        MAUSL.HotspotActionEnabled("SmallBox", "Boxes_Small", !MAUSL.CheckIncidentState("N04_BoxesSmallNumber", "2Box"));
    }

    public void N04_Boxes_Small()
    {
    }

    public void N04_Boxes_Small_Enable_2()
    {
        //cojer cajon
        if (MAUSL.CheckIncidentState("N04_BoxesSmallNumber", "2Box"))
        {
            MAUSL.SkipDialogPhrase(2);
            MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;

            MAUSL.SetIncident("N04_BoxesSmallNumber", "1Box");

            // The small box counter counts up. NotTaken becomes 1Taken, and 1Taken or 2Taken
            // becomes 2Taken. The pile is set to 1Box first, so the refresh inside TakeBox sees
            // it.
            StartCoroutine(TakeBox("N00_SmallBox", (!MAUSL.CheckIncidentState("N00_SmallBox", "NotTaken")) ? "2Taken" : "1Taken", "Boxes_VP_SmallBox", null));
        }
    }

    /// <summary>
    /// Shrinks the viewport box to nothing and hides it, records the new incident state and
    /// refreshes the small box action. It then records the optional progress step and keeps input
    /// locked 2.5 s more.
    /// </summary>
    IEnumerator TakeBox(string incidentName, string incidentState, string nameGO, string progressIncident = null, float aniTime = 0.2f)
    {
        MAUSL.LockInputAndHideCursor();

        GameObject go = MAUWorld.Instance.GetGameObject(nameGO);
        Tweener tween = null;

        if (go != null)
        {
            // The scale is reset to one before the shrink, so the tween always runs the full 0.2 s
            // even if a previous tween left the box scaled.
            go.transform.localScale = Vector3.one;
            MAUSL.EnableGameObject(go);
            tween = TweenScale.Begin(go, aniTime, Vector3.zero);
        }

        // The incident is written before waiting on the tween, so a missing object still leaves
        // the state updated.
        MAUSL.SetIncident(incidentName, incidentState);

        UpdateSmallBoxForbidden();

        // Polls until the tween turns itself off at the end of the shrink.
        if (tween != null)
        {
            while (tween.enabled)
            {
                yield return null;
            }
        }

        if (go != null)
        {
            MAUSL.DisableGameObject(go, false);
        }

        if (progressIncident != null)
        {
            MAUSL.SetProgressIncident(progressIncident);
        }

        yield return new WaitForSeconds(2.5f);
        MAUSL.UnlockInputAndShowCursor();
    }

    /// <summary>
    /// Reverse of TakeBox. It grows the box from zero to full size and leaves it shown, with no
    /// progress step.
    /// </summary>
    IEnumerator LeaveBox(string incidentName, string incidentState, string nameGO, float aniTime = 0.2f)
    {
        MAUSL.LockInputAndHideCursor();

        GameObject go = MAUWorld.Instance.GetGameObject(nameGO);
        Tweener tween = null;

        if (go != null)
        {
            go.transform.localScale = Vector3.zero;
            MAUSL.EnableGameObject(go);
            tween = TweenScale.Begin(go, aniTime, Vector3.one);
        }

        MAUSL.SetIncident(incidentName, incidentState);

        UpdateSmallBoxForbidden();

        if (tween != null)
        {
            while (tween.enabled)
            {
                yield return null;
            }
        }

        yield return new WaitForSeconds(2.5f);
        MAUSL.UnlockInputAndShowCursor();
    }

    public void N04_Boxes_Small_SmallBox_2()
    {
        //dejar cajon
        MAUSL.SetIncident("N04_BoxesSmallNumber", "2Box");

        // Reverse of the take counter: 2Taken becomes 1Taken, and anything else becomes NotTaken.
        // The pile was set to 2Box above, so the refresh disables the SmallBox action again.
        StartCoroutine(LeaveBox("N00_SmallBox", (!MAUSL.CheckIncidentState("N00_SmallBox", "2Taken")) ? "NotTaken" : "1Taken", "Boxes_VP_SmallBox"));
    }

    public void N04_Boxes_Small_SmallBox_4()
    {
    }

    public void N04_Boxes_Small_MediumBox_2()
    {
    }

    public void N04_Boxes_Small_BigBox_2()
    {
    }

    public void N04_Boxes_Medium()
    {
    }

    /// <summary>
    /// The medium box is taken only when its pile is at "2Box"; otherwise Gines's reprimand rows
    /// are inserted as text.
    /// </summary>
    public void N04_Boxes_Medium_Enable_2()
    {
        //cojer caja mediana
        if (MAUSL.CheckIncidentState("N04_BoxesMediumNumber", "2Box"))
        {
            MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
            StartCoroutine(TakeBox("N00_MediumBox", "Taken", "Boxes_VP_MediumBox", "NP_GetItemMediumBox"));

            MAUSL.SetIncident("N04_BoxesMediumNumber", "1Box");
        }
        else
        {
            //gines te recrimina que como vas a coger la caja
            MAUSL.InsertRowsTextOnly("N04", "Boxes", "Small", "Enable", 2);
        }
    }

    public void N04_Boxes_Medium_SmallBox_2()
    {
    }

    /// <summary>
    /// Putting the medium box back restores the pile, grows the box in again and inserts the same
    /// text row 4 used for the small box.
    /// </summary>
    public void N04_Boxes_Medium_MediumBox_2()
    {
        //dejar caja mediana
        MAUSL.SetIncident("N04_BoxesMediumNumber", "2Box");

        StartCoroutine(LeaveBox("N00_MediumBox", "NotTaken", "Boxes_VP_MediumBox"));

        MAUSL.InsertRowsTextOnly("N04", "Boxes", "Small", "SmallBox", 4);
    }

    public void N04_Boxes_Medium_BigBox_2()
    {
    }

    public void N04_Boxes_Big()
    {
    }

    public void N04_Boxes_Big_Enable_2()
    {
        //cojer caja grande
        if (MAUSL.CheckIncidentState("N04_BoxesBigNumber", "2Box"))
        {
            MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
            StartCoroutine(TakeBox("N00_BigBox", "Taken", "Boxes_VP_BigBox", "NP_GetItemBigBox"));

            MAUSL.SetIncident("N04_BoxesBigNumber", "1Box");
        }
        else
        {
            //gines te recrimina que como vas a coger la caja
            MAUSL.InsertRowsTextOnly("N04", "Boxes", "Small", "Enable", 2);
        }
    }

    public void N04_Boxes_Big_SmallBox_2()
    {
    }

    public void N04_Boxes_Big_MediumBox_2()
    {
    }

    public void N04_Boxes_Big_BigBox_2()
    {
        //dejar caja grande
        MAUSL.SetIncident("N04_BoxesBigNumber", "2Box");

        StartCoroutine(LeaveBox("N00_BigBox", "NotTaken", "Boxes_VP_BigBox"));

        MAUSL.InsertRowsTextOnly("N04", "Boxes", "Small", "SmallBox", 4);
    }

    public void N04_AssembledBoxSmall()
    {
    }

    public void N04_AssembledBoxSmall_OnOpen()
    {
        StartCoroutine(OpenHotspot_Coroutine("AssembledBoxSmall_VP", "AssambledBox", "Pauline_N04_Regresa_Cajas"));
    }

    public void N04_AssembledBoxSmall_OnOpen_SmallBox_2()
    {
    }

    /// <summary>
    /// Combining the small and the medium box: the small counter counts up as in Boxes_Small, the
    /// medium box is Lost, and Medium is recorded as placed before moving to N02.
    /// </summary>
    public void N04_AssembledBoxSmall_OnOpen_MediumBox_2()
    {
        //montar cajon y mediana
        MAUSL.SetIncident("N00_SmallBox", (!MAUSL.CheckIncidentState("N00_SmallBox", "NotTaken")) ? "2Taken" : "1Taken");
        MAUSL.SetIncident("N04_BoxPlaced", "Medium");
        MAUSL.SetIncident("N00_MediumBox", "Lost");

        StartCoroutine(CloseViewportToInterchangeBoxes());
    }

    /// <summary>
    /// Leaves for N02_Atrium to show the combined boxes. After 1 s a 0.3 s fade runs, then the
    /// viewports close and 0.5 s later the scene opens, with N02_ChangeBox set to True just before.
    /// </summary>
    IEnumerator CloseViewportToInterchangeBoxes()
    {
        MAUSL.LockInputAndHideCursor();

        yield return new WaitForSeconds(1f);

        MAUWorld.Instance.Veil.FadeOut(0.3f);

        yield return new WaitForSeconds(0.3f);

        yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());

        yield return new WaitForSeconds(0.5f);
        MAUSL.SetIncident("N02_ChangeBox", "True");
        MAUSL.OpenScene("N02_Atrium|0");
    }

    /// <summary>
    /// Using the big box here only inserts text rows; no incident changes.
    /// </summary>
    public void N04_AssembledBoxSmall_OnOpen_BigBox_1()
    {
        MAUSL.InsertRowsTextOnly("N04", "Boxes", "Small", "MediumBox", 2);
    }

    public void N04_AssembledBoxSmall_OnOpen_BigBox_2()
    {
    }

    /// <summary>
    /// The closed-box text (row 2) is used until the slope is PathChanged, then the open-box text
    /// (row 4); row 6 follows in both cases.
    /// </summary>
    public void N04_AssembledBoxSmall_OnOpen_InfoKeyN_2()
    {
        if (!MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged"))
        {
            //caja cerrada
            MAUSL.KeepPhrase(2, 6);
        }
        else
        {
            //caja abierta
            MAUSL.KeepPhrase(4, 6);
        }
    }

    public void N04_AssembledBoxSmall_OnOpen_InfoKeyN_4()
    {
    }

    public void N04_AssembledBoxSmall_OnOpen_InfoKeyN_6()
    {
    }

    /// <summary>
    /// The info is given only after the current row ends, so the pickup does not cut the line
    /// short.
    /// </summary>
    public void N04_AssembledBoxSmall_OnOpen_InfoHole_2()
    {
        MAUSL.ExecuteOnCurrentRowEnds(GetInfoHole);
    }

    /// <summary>
    /// Runs only while InfoHole is NotAvailable. Input stays locked until the inventory items
    /// animation ends, which the registered listener handles.
    /// </summary>
    public void GetInfoHole()
    {
        if (MAUSL.CheckIncidentState("N00_InfoHole", "NotAvailable"))
        {
            MAUSL.LockInputAndHideCursor();
            MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
            MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent);
            MAUSL.SetIncident("N00_InfoHole", "Available");

            MAUSL.SetProgressIncident("NP_GetInfoHole");
        }
    }

    public void N04_AssembledBoxSmall_Interior()
    {
    }

    public void N04_AssembledBoxSmall_Interior_Enable_2()
    {
    }

    public void N04_AssembledBoxSmall_Hole()
    {
    }

    public void N04_AssembledBoxSmall_Hole_Enable_2()
    {
        MAUSL.PlayRows("N04", "AssembledBoxSmall", "OnOpen", "InfoHole");
    }

    public void N04_AssembledBoxMedium()
    {
    }

    public void N04_AssembledBoxMedium_OnOpen()
    {
        StartCoroutine(OpenHotspot_Coroutine("AssembledBoxMedium_VP", "AssambledBox", "Pauline_N04_Regresa_Cajas"));
    }

    /// <summary>
    /// Here 1Taken becomes NotTaken and any other state becomes 1Taken. The medium box goes back to
    /// Taken and Small is recorded as placed.
    /// </summary>
    public void N04_AssembledBoxMedium_OnOpen_SmallBox_2()
    {
        //montar mediana y cajon
        MAUSL.SetIncident("N00_SmallBox", (!MAUSL.CheckIncidentState("N00_SmallBox", "1Taken")) ? "1Taken" : "NotTaken");
        MAUSL.SetIncident("N04_BoxPlaced", "Small");
        MAUSL.SetIncident("N00_MediumBox", "Taken");

        StartCoroutine(CloseViewportToInterchangeBoxes());
    }

    /// <summary>
    /// Combining the medium and the big box: the medium box goes back to the inventory, the big box
    /// is Lost and Big is recorded as placed.
    /// </summary>
    public void N04_AssembledBoxMedium_OnOpen_BigBox_2()
    {
        //montar grande y mediana
        MAUSL.SetIncident("N00_MediumBox", "Taken");
        MAUSL.SetIncident("N04_BoxPlaced", "Big");
        MAUSL.SetIncident("N00_BigBox", "Lost");

        StartCoroutine(CloseViewportToInterchangeBoxes());
    }

    public void N04_AssembledBoxMedium_OnOpen_InfoHole_2()
    {
        MAUSL.PlayRows("N04", "AssembledBoxSmall", "OnOpen", "InfoHole");
    }

    /// <summary>
    /// Inserts the same closed or open key text as AssembledBoxSmall, as text only.
    /// </summary>
    public void N04_AssembledBoxMedium_OnOpen_InfoKeyN_1()
    {
        if (!MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged"))
        {
            //caja cerrada
            MAUSL.InsertRowsTextOnly("N04", "AssembledBoxSmall", "OnOpen", "InfoKeyN", 2, 6);
        }
        else
        {
            //caja abierta
            MAUSL.InsertRowsTextOnly("N04", "AssembledBoxSmall", "OnOpen", "InfoKeyN", 4, 6);
        }
    }

    public void N04_AssembledBoxMedium_OnOpen_InfoKeyN_2()
    {
    }

    public void N04_AssembledBoxMedium_Interior()
    {
    }

    public void N04_AssembledBoxMedium_Interior_Enable_2()
    {
    }

    public void N04_AssembledBoxMedium_Hole()
    {
    }

    public void N04_AssembledBoxMedium_Hole_Enable_2()
    {
        MAUSL.PlayRows("N04", "AssembledBoxSmall", "OnOpen", "InfoHole");
    }

    public void N04_AssembledBoxBig()
    {
    }

    public void N04_AssembledBoxBig_OnOpen()
    {
        StartCoroutine(OpenHotspot_Coroutine("AssembledBoxBig_VP", "AssambledBox", "Pauline_N04_Regresa_Cajas"));
    }

    /// <summary>
    /// Small box plus big box changes no incidents; two reply rows are inserted as text.
    /// </summary>
    public void N04_AssembledBoxBig_OnOpen_SmallBox_2()
    {
        //montar grande y cajon
        MAUSL.InsertRowsTextOnly("N04", "Boxes", "Small", "Enable", 2);
        MAUSL.InsertRowsTextOnly("N04", "AssembledBoxSmall", "OnOpen", "BigBox", 2);
    }

    /// <summary>
    /// Combining the big and the medium box: the big box goes back to the inventory, the medium box
    /// is Lost and Medium is recorded as placed.
    /// </summary>
    public void N04_AssembledBoxBig_OnOpen_MediumBox_2()
    {
        //montar grande y mediana
        MAUSL.SetIncident("N00_MediumBox", "Lost");
        MAUSL.SetIncident("N04_BoxPlaced", "Medium");
        MAUSL.SetIncident("N00_BigBox", "Taken");

        StartCoroutine(CloseViewportToInterchangeBoxes());
    }

    public void N04_AssembledBoxBig_OnOpen_InfoHole_2()
    {
        MAUSL.InsertRows("N04", "AssembledBoxSmall", "OnOpen", "InfoHole");
    }

    public void N04_AssembledBoxBig_OnOpen_InfoHide_2()
    {
    }

    public void N04_AssembledBoxBig_OnOpen_InfoKeyN_2()
    {
    }

    /// <summary>
    /// Inserts rows keyed by the item being used. It strips the prefix from the use-window item's
    /// name; for example "ItemToUseWith_InfoHole" gives the key "InfoHole".
    /// </summary>
    void InsertLastUsedObjectPhrase()
    {
        MAUSL.InsertRows("N04", "AssembledBoxBig", "OnOpen", MAUInventoryManager.Instance.UseWindowController.CurrentItemToUseWith.name.Replace("ItemToUseWith_", string.Empty));
    }

    public void N04_AssembledBoxBig_OnOpen_InfoHoleInfoHide_2()
    {
        InsertLastUsedObjectPhrase();
    }

    public void N04_AssembledBoxBig_OnOpen_InfoHoleInfoKeyN_2()
    {
        InsertLastUsedObjectPhrase();
    }

    public void N04_AssembledBoxBig_OnOpen_InfoHideInfoKeyN_2()
    {
        InsertLastUsedObjectPhrase();
    }

    /// <summary>
    /// With all three infos it adds the closed-box key row unless the slope is already PathChanged.
    /// </summary>
    public void N04_AssembledBoxBig_OnOpen_InfoHoleInfoHideInfoKeyN_2()
    {
        InsertLastUsedObjectPhrase();

        if (!MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged"))
        {
            MAUSL.InsertRowsTextOnly("N04", "AssembledBoxSmall", "OnOpen", "InfoKeyN", 2);
        }
    }

    /// <summary>
    /// Ends the puzzle only once the slope is PathChanged; otherwise it just closes the item
    /// windows.
    /// </summary>
    public void N04_AssembledBoxBig_OnOpen_InfoHoleInfoHideInfoKeyN_3()
    {
        if (MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged"))
        {
            StartCoroutine(N04Outro_0());
        }
        else
        {
            MAUSL.CloseAllItemToUseWithWindows();
        }
    }

    /// <summary>
    /// Leaves to N02 with the puzzle marked complete. On the next N04 visit, Enable_1 sees
    /// N04_PuzzleCompeted not "False" and runs N04Outro_1.
    /// </summary>
    IEnumerator N04Outro_0()
    {
        MAUSL.LockInputAndHideCursor();

        MAUInventoryManager.Instance.CurrentInventory.Show(false, 0);
        MAUInventoryManager.Instance.Lock = true;

        MAUWorld.Instance.Veil.FadeOut(1f);

        MAUSL.CloseAllItemToUseWithWindows();

        yield return new WaitForSeconds(0.5f);

        yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());

        yield return new WaitForSeconds(1.1f);

        // The inventory lock taken above is released before the scene load.
        MAUInventoryManager.Instance.Lock = false;

        MAUSL.SetIncident("N04_PuzzleCompeted", "True");
        MAUSL.OpenScene("N02_Atrium|0");
    }

    /// <summary>
    /// Exit after the puzzle. Pauline is moved to the door marker and plays the exit while the door
    /// opens and the ambience fades. Then the screen fades and N05_CellDoor opens.
    /// </summary>
    IEnumerator N04Outro_1()
    {
        MAUSL.LockInputAndHideCursor();

        yield return null; //MAUSL.SetGOTransform solo funciona el siguiente frame

        MAUSL.SetGOTransform("Pauline_Amsterdan_Abierta", "DummyPaulineExitDoor");
        MAUSL.SetAnimState("Pauline_Amsterdan_Abierta", "Pauline_N04_Exit_Door");

        animatorDoor.SetTrigger("ExitDoor");
        MAUSL.FadeSound(MAUSoundType.Ambience, "Barrio", 0);

        yield return new WaitForSeconds(3f);

        MAUWorld.Instance.Veil.FadeOut(2f);

        // 2.1 s covers the 2 s fade before the scene load.
        yield return new WaitForSeconds(2.1f);

        MAUSL.OpenScene("N05_CellDoor|0");
    }

    public void N04_AssembledBoxBig_Interior()
    {
    }

    /// <summary>
    /// The InfoHide pickup waits for the current row to end, as with InfoHole.
    /// </summary>
    public void N04_AssembledBoxBig_Interior_Enable_2()
    {
        MAUSL.ExecuteOnCurrentRowEnds(GetInfoHide);
    }

    /// <summary>
    /// Same one-time pickup as GetInfoHole, for InfoHide.
    /// </summary>
    public void GetInfoHide()
    {
        if (MAUSL.CheckIncidentState("N00_InfoHide", "NotAvailable"))
        {
            MAUSL.LockInputAndHideCursor();
            MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
            MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent);
            MAUSL.SetIncident("N00_InfoHide", "Available");

            MAUSL.SetProgressIncident("NP_GetInfoHide");
        }
    }

    public void N04_AssembledBoxBig_Hole()
    {
    }

    public void N04_AssembledBoxBig_Hole_Enable_2()
    {
        MAUSL.PlayRows("N04", "AssembledBoxSmall", "OnOpen", "InfoHole");
    }

    public void N04_Door()
    {
    }

    public void N04_Door_OnOpen()
    {
    }

    public void N04_Door_OnOpen_Enable_2()
    {
    }

    public void N04_Door_OnOpen_Wedge_2()
    {
    }

    public void N04_Door_OnOpen_CoinN_2()
    {
    }

    public void N04_Window()
    {
    }

    public void N04_Window_OnOpen()
    {
        MAUSL.LockInputAndHideCursor();

        StartCoroutine(OpenHotspot_Coroutine("Window_VP", "Window", "Pauline_N04_Regresa_Ventana"));
    }

    public void N04_Window_OnOpen_Enable_1()
    {
    }

    /// <summary>
    /// Only repeat visits change the rows. Without the wedge taken, rows 3 and 4 are kept; with it
    /// taken, rows 2 to 4 are skipped and the inventory opens right away.
    /// </summary>
    public void N04_Window_OnOpen_Enable_2()
    {
        if (MAUSL.GetActivatedTimes("Window_OnOpen") > 1)
        {
            if (!MAUSL.CheckIncidentState("N00_Wedge", "Taken"))
            {
                MAUSL.KeepPhrase(3, 4);
            }
            else
            {
                MAUSL.SkipDialogPhrase(new int[] { 2, 3, 4 });
                MAUInventoryManager.Instance.CurrentInventory.Show(true, 0);
            }
        }
    }

    public void N04_Window_OnOpen_Enable_3()
    {
        StartCoroutine(VN_PaulineWindow());
    }

    /// <summary>
    /// Pauses the dialog and locks input for the length of the window video, then resumes both.
    /// </summary>
    IEnumerator VN_PaulineWindow()
    {
        MAUSL.LockInputAndHideCursor();

        MAUSL.GodDialogHide();
        MAUDialogManager.Instance.Paused = true;

        yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VN_PaulineWindow", true, null));

        MAUSL.UnlockInputAndShowCursor();

        MAUDialogManager.Instance.Paused = false;
    }

    /// <summary>
    /// The inventory opens after row 4 ends, not when the row starts.
    /// </summary>
    public void N04_Window_OnOpen_Enable_4()
    {
        MAUSL.ExecuteOnCurrentRowEnds(N04_Window_OnOpen_Enable_4_Ends);
    }

    public void N04_Window_OnOpen_Enable_4_Ends()
    {
        MAUInventoryManager.Instance.CurrentInventory.Show(true, 0);
    }

    public void N04_Window_OnOpen_Wedge_2()
    {
    }

    /// <summary>
    /// Example: the first window visit is odd, so only row 2 is kept; the second is even, so rows 4
    /// and 6 are kept.
    /// </summary>
    public void N04_Window_OnOpen_CoinN_2()
    {
        if ((MAUSL.GetActivatedTimes("Window_OnOpen") % 2) == 0) //PARES...
        {
            MAUSL.KeepPhrase(4, 6); //...se queda igual
        }
        else
        {
            MAUSL.KeepPhrase(2); //...se salta la finta
        }
    }

    public void N04_Window_OnOpen_CoinN_4()
    {
    }

    public void N04_Window_OnOpen_CoinN_6()
    {
    }

    public void N04_Manhole()
    {
    }

    public void N04_Manhole_OnOpen()
    {
        MAUSL.UnlockInputAndShowCursor();
    }

    /// <summary>
    /// A three-step cycle on the visit count. Visit 1 gives (1-1)%3 = 0, Taupe view and rows 2 and
    /// 4; visit 2 gives 1, rows 2 and 6; visit 3 gives 2, row 8 only; visit 4 starts again at 0.
    /// </summary>
    public void N04_Manhole_OnOpen_Enable_2()
    {
        switch ((MAUSL.GetActivatedTimes("Manhole_OnOpen") - 1) % 3)
        {
            case 0:
                MAUSL.OpenViewport("Taupe_VP", true, true, true);
                MAUSL.KeepPhrase(2, 4);
                break;

            case 1:
                MAUSL.OpenViewport("Taupe_VP", true, true, true);
                MAUSL.KeepPhrase(2, 6);
                break;

            case 2:
                MAUSL.KeepPhrase(8);
                break;
        }
    }

    /// <summary>
    /// Rows 4 and 6 both open the manhole view, but only after their line has finished.
    /// </summary>
    public void N04_Manhole_OnOpen_Enable_4()
    {
        MAUSL.ExecuteOnCurrentRowEnds(OpenManholeVPOnRowEnds);
    }

    public void N04_Manhole_OnOpen_Enable_6()
    {
        MAUSL.ExecuteOnCurrentRowEnds(OpenManholeVPOnRowEnds);
    }

    void OpenManholeVPOnRowEnds()
    {
        MAUSL.OpenViewport("Manhole_VP", true, false, false);
    }

    public void N04_Manhole_OnOpen_Enable_8()
    {
    }

    #endregion
}
