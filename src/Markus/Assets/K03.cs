/*
 * Scripts a Unity scene's story flow. On opening, it picks one of four entry paths: skipped intro,
 * first visit, end of level, or a normal return that arrives either from K02 or elsewhere. The
 * choice rests on activation counts, incident states and the previous scene. Coroutines then walk
 * the player to marked points, fire animator triggers, play dialog rows, tween the player and an
 * elevator between paired up and down positions, fade the veil and open another scene. A
 * ConversationViewportsClosed listener, added in Start and removed in OnDestroy or KOutro, decides
 * what follows each thugs conversation. Row callbacks named after K03 rows place dialog balloons,
 * keep phrases and open viewports, and the last outro row hands over to a full-screen video whose
 * End state opens the next scene.
 */
using UnityEngine;
using System.Collections;

public class K03 : MonoBehaviour
{
    /// <summary>
    /// Overwritten by SitToTalkWithThugs with the name passed in; starts as MARKUS.
    /// </summary>
    public string currentCharacterTalk = "MARKUS";
    public Animator playerController;
    /// <summary>
    /// Elevator tween. PaulineElevatorDown and PaulineElevatorUp replace this reference with the
    /// tween returned by TweenPosition.Begin, and K03_OnOpen snaps the elevator to this tween's
    /// from or to value.
    /// </summary>
    public TweenPosition aniElevator;
    public Transform elevatorPaulinePoint;
    public Transform enterFromK02PaulinePoint;
    public Transform puntoDondeEmpiezaLaAniDeSentarse;
    public AnimationCurve elevatorDownCurve;
    public AnimationCurve elevatorUpCurve;
    /// <summary>
    /// The four positions pair up: the player moves between the two pauline positions while the
    /// elevator moves between the two elevator positions, with the same duration and curve so both
    /// travel together.
    /// </summary>
    public Vector3 paulineUpPosition;
    public Vector3 paulineDownPosition;
    public Vector3 elevatorUpPosition;
    public Vector3 elevatorDownPosition;
    /// <summary>
    /// When true, K03_OnOpen skips every intro path and only fades the veil in and restores input.
    /// </summary>
    bool SKIP_INTRO = false;
	public MAUNeedsItems juliusNeedsItems;
    public K03_Thugs conv_K03_Thugs;
    public Camera sceneMainCamera;
    private bool after3TeethTaken = false;
    /// <summary>
    /// Write-only from outside. When true, the next ordinary conversation close skips the stand-up
    /// in AfterConversation; OnConversationViewportsClosed then clears it.
    /// </summary>
    public bool After3TeethTaken { set { after3TeethTaken = value; } }

    /// <summary>
    /// Overlay video from K03_Julius_Mouth_Enable_2, released and cleared in OnInfoTeethTaken.
    /// </summary>
    private MAUVideoPlayer vk_infoTeeth;
    /// <summary>
    /// Full-screen outro video set by Ending and cleared when it reports VideoState.End.
    /// </summary>
    MAUViewportVideo VK_Outro;

    void Start()
    {

        MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, new MAUMessaging.Callback(OnConversationViewportsClosed), false);
    }
    void OnDestroy()
    {

        MAUMessaging.RemoveListener(GameEvent.ConversationViewportsClosed, new MAUMessaging.Callback(OnConversationViewportsClosed));
    }
    /// <summary>
    /// Checks run in priority order: a pending outro flag is consumed and ends the call; outside
    /// the end of level the conversation's activation count picks the sequence; at the end of level
    /// EndOfLevelAfterConversation runs. Returns false on every path.
    /// </summary>
    bool OnConversationViewportsClosed(GameEvent gameEvent, object[] param)
    {
        // Set by EnterConversationForOutro2 so that closing the outro conversation starts none of
        // the follow-up sequences; reset here so it applies to one close only.
        if (GetComponent<K03_Thugs>().enterToEndOutro2)
        {
            GetComponent<K03_Thugs>().enterToEndOutro2 = false;
            return false;
        }
        if (!GetComponent<K00>().IsEndOfLevel())
        {
            // Example: after the first thugs conversation the count is 1 and the elevator sequence
            // runs; on counts of 2 or more only the stand-up runs, unless after3TeethTaken is set.
            if (MAUSL.Conv_GetActivatedTimes("K03_Thugs") == 1)
                StartCoroutine(FirstTimeAfterConversation());
            else
                if (!after3TeethTaken)
                    StartCoroutine(AfterConversation());
            // Cleared after any non-end-of-level close, including the first-time path.
            after3TeethTaken = false;
        }
        else
            StartCoroutine(EndOfLevelAfterConversation());
        return false;
    }

    /// <summary>
    /// Started by K03_OnOpen on the first visit. It opens the steps, holds the player for one
    /// second, walks to the sit point and faces it, then sits down and loads the thugs conversation
    /// two seconds later.
    /// </summary>
    public IEnumerator FirstTime()
    {
        MAUSL.SetAnimState("Steps", "Open", 0, 0);

        LockPlayerMovement();

        yield return new WaitForSeconds(1);

        UnlockPlayerMovement();

        // UnlockPlayerMovement has just re-enabled the NavMeshAgent and movement before this
        // scripted walk.
        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("PLAYER", puntoDondeEmpiezaLaAniDeSentarse));

        yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, puntoDondeEmpiezaLaAniDeSentarse));

        LockPlayerMovement();

        MAUSL.SetAnimTrigger("Pauline_Amsterdan_Abierta", "SitDown");

        yield return new WaitForSeconds(2);

        MAUSL.Conv_Load("Conv_K03_Thugs");
    }

    /// <summary>
    /// Runs after the first conversation closes. It hides the steps, enables the elevator tween and
    /// plays row 2. The player stands, walks to the elevator point and hears row 4, then rides down
    /// to K02.
    /// </summary>
    public IEnumerator FirstTimeAfterConversation()
    {
        MAUSL.LockInputAndHideCursor();
        yield return new WaitForSeconds(1);

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "K_ESCALERAS_PLEGANDOSE_Y_PLATAFORMA");

        MAUSL.SetAnimTrigger("Steps", "Hide");
        
        aniElevator.enabled = true;

        MAUSL.PlayRows("K03", "OnOpen", "OnOpen", "Enable", 2);
        MAUSL.PlayDialog();

        MAUSL.SetAnimTrigger("Pauline_Amsterdan_Abierta", "StandUp");

        // Polls once per frame until layer 0 of playerController reaches a state named Idle; if
        // that state is never reached, the coroutine never continues.
        while (playerController.GetCurrentAnimatorStateInfo(0).shortNameHash != Animator.StringToHash("Idle"))
            yield return null;

        UnlockPlayerMovement();

        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("PLAYER", elevatorPaulinePoint));
        yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, elevatorPaulinePoint));

        MAUSL.PlayRows("K03", "OnOpen", "OnOpen", "Enable", 4);
        MAUSL.PlayDialog();

        // Not awaited: the 5-second descent runs alongside the waits below.
        PaulineElevatorDown(5f);

        // Worked timing: 3.7 s plus the 0.3 s fade gives 4.0 s, so K02 opens one second before the
        // 5-second tween would finish.
        yield return new WaitForSeconds(3.7f);

        MAUWorld.Instance.Veil.FadeOut(0.3f);

        yield return new WaitForSeconds(0.3f);
        MAUSL.OpenScene("K02_MayhemLab|0");
    }

    /// <summary>
    /// After the end-of-level conversation it plays row 10, stands the player up, waits three
    /// seconds and sends the player to K02 while row 12 plays.
    /// </summary>
    public IEnumerator EndOfLevelAfterConversation()
    {
        MAUSL.LockInputAndHideCursor();
        yield return new WaitForSeconds(1);

        MAUSL.PlayRows("K03", "OnOpen", "OnOpen", "Enable", 10);
        MAUSL.PlayDialog();

        MAUSL.SetAnimTrigger("Pauline_Amsterdan_Abierta", "StandUp");

        yield return new WaitForSeconds(3);

        UnlockPlayerMovement();
        
        // Started without yield, so row 12 plays at once while the walk to the elevator runs.
        StartCoroutine(GoToK02());

        MAUSL.PlayRows("K03", "OnOpen", "OnOpen", "Enable", 12);
        MAUSL.PlayDialog();

    }

    /// <summary>
    /// Used when the previous scene was K02. The player rides the elevator up for four seconds and
    /// walks off to enterFromK02PaulinePoint, then input returns and a progress incident is set.
    /// </summary>
    IEnumerator EnterFromK02()
    {
        LockPlayerMovement();

        // PaulineElevatorUp locks and, once finished, unlocks the player itself; this coroutine
        // waits for the whole ride.
        yield return StartCoroutine(PaulineElevatorUp(4));
       
        yield return new WaitForSeconds(0.1f);

        UnlockPlayerMovement();

        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("PLAYER", enterFromK02PaulinePoint));

        MAUSL.UnlockInputAndShowCursor();

        MAUSL.SetProgressIncident("KP_MultipleMarkusPVCGunThornTube");
        
        // Autosaves only from the third OnOpen activation onward, for example on a count of 3 but
        // not on 2.
        if (MAUSL.GetActivatedTimes("OnOpen") > 2)
            MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
    }

    /// <summary>
    /// Shared by K03_ExitK02 and EndOfLevelAfterConversation. The player walks to the elevator
    /// point, faces it and locks, then rides down for 4 s; after 2.7 s plus a 0.3 s fade, K02 opens
    /// at the 3.0 s mark and the ambience fades out.
    /// </summary>
    IEnumerator GoToK02()
    {
        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("PLAYER", elevatorPaulinePoint));
        yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, elevatorPaulinePoint));

        LockPlayerMovement();

        PaulineElevatorDown(4);

        yield return new WaitForSeconds(2.7f);
        MAUWorld.Instance.Veil.FadeOut(0.3f);

        yield return new WaitForSeconds(0.3f);

        UnlockPlayerMovement();

        MAUSL.OpenScene("K02_MayhemLab|0");

        MAUSL.FadeSound(MAUSoundType.Ambience, "Inside", 0f, 1f);
    }

    /// <summary>
    /// Returns straight away, so callers wait on their own. The player and the elevator each get a
    /// from value and a down curve, then TweenPosition.Begin moves them to the down positions over
    /// elevatorTime. Nothing here unlocks the player; the callers open another scene afterwards.
    /// </summary>
    void PaulineElevatorDown(float elevatorTime)
    {
        MAUPlayer player = MAUWorld.Instance.CurrentPlayer;
        player.LockMovement(true);
        player.GetComponent<NavMeshAgent>().enabled = false;
        // The current player object must carry a TweenPosition component.
        TweenPosition aniPauline = player.GetComponent<TweenPosition>();

        aniPauline.from = paulineUpPosition;
        aniPauline.animationCurve = elevatorDownCurve;
        aniElevator.from = elevatorUpPosition;
        aniElevator.animationCurve = elevatorDownCurve;

        aniPauline = TweenPosition.Begin(player.gameObject, elevatorTime, paulineDownPosition);
        aniElevator = TweenPosition.Begin(aniElevator.gameObject, elevatorTime, elevatorDownPosition);

        MAUSL.PlaySoundOnce(MAUSoundType.FX, "K_PLATAFORMA_MOVIMIENTO_INICIO");
        MAUSL.PlaySound(MAUSoundType.FX, "K_PLATAFORMA_MOVIMIENTO");

        // Starts a small-motor vibration with the platform loop sound.
        MAUGamePad.Instance.Vibrate(MAUGamePad.VibrationMotor.Small, 0.5f, 5f);
    }

    /// <summary>
    /// Coroutine that finishes only when the rise ends. Before tweening, the player is placed at
    /// paulineDownPosition with the elevator point's rotation and the elevator at
    /// elevatorDownPosition, so the rise always starts from the same place.
    /// </summary>
    IEnumerator PaulineElevatorUp(float elevatorTime)
    {
        MAUGamePad.Instance.Vibrate(MAUGamePad.VibrationMotor.Small, 0.5f, 5f);

        MAUPlayer player = MAUWorld.Instance.CurrentPlayer;
        player.LockMovement(true);
        player.GetComponent<NavMeshAgent>().enabled = false;
        TweenPosition aniPauline = player.GetComponent<TweenPosition>();
        
        player.transform.rotation =  elevatorPaulinePoint.rotation;
        player.transform.position = paulineDownPosition;
        aniPauline.from = paulineDownPosition;
        aniPauline.animationCurve = elevatorUpCurve;

        aniElevator.transform.position = elevatorDownPosition;
        aniElevator.from = elevatorDownPosition;
        aniElevator.animationCurve = elevatorUpCurve;

        aniPauline = TweenPosition.Begin(player.gameObject, elevatorTime, paulineUpPosition);
        aniElevator = TweenPosition.Begin(aniElevator.gameObject, elevatorTime, elevatorUpPosition);

        MAUSL.PlaySound(MAUSoundType.FX, "K_PLATAFORMA_MOVIMIENTO");

        // Waits frame by frame until the player's tween component is disabled, which is taken here
        // as the end of the rise.
        while (aniPauline.enabled)
            yield return null;

        // Fades the loop out over 0.1 s, then plays the stop sound and a short stronger vibration
        // before movement and the NavMeshAgent return.
        MAUSL.FadeSound(MAUSoundType.FX, "K_PLATAFORMA_MOVIMIENTO", 0, 0.1f);
        MAUSL.PlaySoundOnce(MAUSoundType.FX, "K_PLATAFORMA_MOVIMIENTO_FINAL");

        MAUGamePad.Instance.Vibrate(MAUGamePad.VibrationMotor.Larger, 0.5f, 0.2f);

        player.LockMovement(false);
        player.GetComponent<NavMeshAgent>().enabled = true;
        
    }

    public void SitToTalkWithThugs(string talkTo)
    {
        currentCharacterTalk = talkTo;
        StartCoroutine(SitToTalkWithThugs_Coroutine());
    }
    /// <summary>
    /// It closes all viewports, then walks to the sit point and faces it. It sits down and loads
    /// the thugs conversation two seconds later.
    /// </summary>
    public IEnumerator SitToTalkWithThugs_Coroutine()
    {
        MAUSL.LockInputAndHideCursor();
        yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("PLAYER", puntoDondeEmpiezaLaAniDeSentarse));
        yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, puntoDondeEmpiezaLaAniDeSentarse));
        MAUSL.SetAnimTrigger("Pauline_Amsterdan_Abierta", "SitDown");
        yield return new WaitForSeconds(2);

        MAUSL.Conv_Load("Conv_K03_Thugs");
    }
    /// <summary>
    /// Stands the player up and holds input until the animator reaches Idle.
    /// </summary>
    public IEnumerator AfterConversation()
    {
        MAUSL.LockInputAndHideCursor();
        MAUSL.SetAnimTrigger("Pauline_Amsterdan_Abierta", "StandUp");
        while (playerController.GetCurrentAnimatorStateInfo(0).shortNameHash != Animator.StringToHash("Idle"))
            yield return null;
        MAUSL.UnlockInputAndShowCursor();
    }

    /// <summary>
    /// Movement is locked before the agent is disabled; UnlockPlayerMovement reverses the order,
    /// enabling the agent first.
    /// </summary>
    void LockPlayerMovement()
    {
        MAUWorld.Instance.CurrentPlayer.LockMovement(true);
        MAUWorld.Instance.CurrentPlayer.GetComponent<NavMeshAgent>().enabled = false;
    }
    void UnlockPlayerMovement()
    {
        MAUWorld.Instance.CurrentPlayer.GetComponent<NavMeshAgent>().enabled = true;
        MAUWorld.Instance.CurrentPlayer.LockMovement(false);
    }

    /// <summary>
    /// Removes the conversation-close listener first, then sits the player down, fades the veil in
    /// over a second and loads the outro conversation.
    /// </summary>
    IEnumerator KOutro()
    {
        MAUMessaging.RemoveListener(GameEvent.ConversationViewportsClosed, new MAUMessaging.Callback(OnConversationViewportsClosed));
        MAUSL.LockInputAndHideCursor();

        MAUSL.SetAnimTrigger("Pauline_Amsterdan_Abierta", "SitDown");

        yield return new WaitForSeconds(0.5f);

        MAUWorld.Instance.Veil.FadeIn(1);
        yield return new WaitForSeconds(1.5f);

        EnterConversationForOutro2();
    }

    void EnterConversationForOutro2()
    {
        GetComponent<K03_Thugs>().enterToEndOutro2 = true;
        // Stops the player leaving the outro conversation by clicking; OnVideoStateChange turns it
        // back on once VK_Outro plays.
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
        MAUSL.Conv_Load("Conv_K03_Thugs");
    }

    /// <summary>
    /// The branches are checked in order: SKIP_INTRO, then the first OnOpen activation, then end of
    /// level, then the normal return. The normal return splits on whether the previous scene was
    /// K02.
    /// </summary>
    public void K03_OnOpen()
    {
        MAUSL.PlaySound(MAUSoundType.Ambience, "Inside");
        
        if (MAUSL.CheckIncidentState("K00_3Teeth", "Lost"))
            MAUSL.SetIncident("K03_EnteredAfterGive3Teeth", "True", false);

        // Rows 2, 4, 10 and 12 are the same rows played later through PlayRows in
        // FirstTimeAfterConversation and EndOfLevelAfterConversation.
        MAUSL.SkipDialogPhrase(2, 4, 10, 12);

        if (SKIP_INTRO)
        {
            //quitar el veil y volver a fijar el ratón
            MAUWorld.Instance.Veil.FadeIn(0.3f);
            MAUSL.UnlockInputAndShowCursor();
        }
        //Primera vez que visita a Thugs
        else if (MAUSL.GetActivatedTimes("OnOpen") == 1)
        {
            MAUSL.PlaySound(MAUSoundType.Music, "Amsterdam_smooth");
            MAUWorld.Instance.Veil.FadeIn(2);
            MAUSL.DisableHotspot("ExitK02");
            StartCoroutine(FirstTime());
        }
        else if (GetComponent<K00>().IsEndOfLevel())
        {
            // The elevator starts at its tween's to value here and in the plain return, but at its
            // from value when arriving from K02.
            aniElevator.gameObject.transform.position = aniElevator.to;
            MAUSL.SetProgressIncident("KP_K02Outro");
            StartCoroutine(KOutro());
        }
        else
        {
            MAUWorld.Instance.Veil.FadeIn(0.3f);
            MAUSL.EnableHotspot("ExitK02");
            MAUSL.SetAnimState("Steps", "Hide", 0, 0);
            
            // Null is checked before Equals so a first scene load with no previous scene takes the
            // else branch.
            if (MAUWorld.Instance.PreviousLoadedScene != null &&
                MAUWorld.Instance.PreviousLoadedScene.Equals("K02_MayhemLab"))
            {
                aniElevator.gameObject.transform.position = aniElevator.from;
                
                StartCoroutine(EnterFromK02());
            }
            else
            {

                aniElevator.gameObject.transform.position = aniElevator.to;
                MAUSL.UnlockInputAndShowCursor();

                MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
            }
        }
    }
    public void K03_OnOpen_OnOpen()
    {
        
    }
    /// <summary>
    /// Each Enable row pins the balloon at a fixed position and width: row 2 at (600, 150), 600
    /// wide; row 4 at (500, 150), 500 wide; row 12 at (700, 150), 500 wide; row 10 at (600, 800)
    /// with no peak.
    /// </summary>
    public void K03_OnOpen_OnOpen_Enable_2()
    {
        MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2 (600, 150), 600, BallonPeakPosition.BottomRight);
    }
    public void K03_OnOpen_OnOpen_Enable_4()
    {
        MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(500, 150), 500, BallonPeakPosition.BottomRight);
    }
    public void K03_OnOpen_OnOpen_Enable_10()
    {
        MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(600, 800), 600, BallonPeakPosition.NoPeak);
    }
    public void K03_OnOpen_OnOpen_Enable_12()
    {
        MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(700, 150), 500, BallonPeakPosition.BottomRight);
    }

    #region J

    public void K03_Julius()
    {
        
    }
    public void K03_Julius_OnOpen()
    {
        // For any 3Teeth state other than NotTaken, Julius is given an empty list of needed items.
        if (!MAUSL.CheckIncidentState("K00_3Teeth", "NotTaken"))
		    juliusNeedsItems.SetItemsName(new string[0]); //ningun item necesario
    }
    public void K03_Julius_OnOpen_MarkusGunJuliusGun_2()
    {

    }
    public void K03_Julius_OnOpen_PVCGun_2()
    {

    }
    public void K03_Julius_OnOpen_Tablet_2()
    {

    }
    public void K03_Julius_OnOpen_Oar_2()
    {

    }
    public void K03_Julius_OnOpen_Pliers_2()
    {
        // Keeps phrase 2 while the teeth are untaken, otherwise phrase 4.
        if (MAUSL.CheckIncidentState("K00_3Teeth", "NotTaken"))
            MAUSL.KeepPhrase(2);
        else
            MAUSL.KeepPhrase(4);
    }
    public void K03_Julius_OnOpen_Pliers_4()
    {

    }
    public void K03_Julius_OnOpen_InfoGold_2()
    {

    }
    public void K03_Julius_OnOpen_InfoTeeth_2()
    {

    }
    public void K03_Julius_OnOpen_PliersInfoGold_2()
    {

    }
    public void K03_Julius_OnOpen_PliersInfoTeeth_2()
    {

    }
    public void K03_Julius_OnOpen_InfoGoldInfoTeeth_2()
    {

    }
    /// <summary>
    /// The inventory stays locked until OpenLevel11_Coroutine runs, which is deferred to the end of
    /// the current row.
    /// </summary>
    public void K03_Julius_OnOpen_PliersInfoGoldInfoTeeth_2()
    {
        MAUInventoryManager.Instance.Lock = true;
        MAUSL.ExecuteOnCurrentRowEnds(OpenLevel11);
    }

    void OpenLevel11()
    {
        StartCoroutine(OpenLevel11_Coroutine());
    }

    /// <summary>
    /// It closes the viewport with buttons and unlocks the inventory. It then sets the thugs
    /// conversation to enter at level 11 and reloads it.
    /// </summary>
    IEnumerator OpenLevel11_Coroutine()
    {
        MAUSL.LockInputAndHideCursor();
        yield return StartCoroutine(MAUSL.CloseViewportWithButtons_Coroutine());
        MAUInventoryManager.Instance.Lock = false;
        conv_K03_Thugs.enterToLevel = 11;
        MAUSL.Conv_Load("Conv_K03_Thugs");
    }

    public void K03_Julius_Mouth()
    {

    }
    public void K03_Julius_Mouth_Enable_2()
    {
        // Only while InfoTeeth is NotAvailable; GetInfoTeeth sets it Available and disables the
        // hotspot, so this runs at most once.
        if (MAUSL.CheckIncidentState("K00_InfoTeeth", "NotAvailable"))
        {
            MAUSL.LockInputAndHideCursor();
            vk_infoTeeth = MAUSL.OverlapVideoInViewport("VK_InfoTeeth", false, GetInfoTeeth);
        }
    }

    void GetInfoTeeth()
    {
        MAUSL.LockInputAndHideCursor();
        // OnInfoTeethTaken runs on the next InventoryClosed event and registers with true, unlike
        // the false used for the viewport-close listener.
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(OnInfoTeethTaken), true);
        MAUSL.DisableHotspot("Julius_Mouth");
        MAUSL.SetIncident("K00_InfoTeeth", "Available", false);
        MAUSL.SetProgressIncident("KP_GetInfoTeeth");
      
    }
 
    /// <summary>
    /// Releases the overlay video if it is still held and clears the reference so it is not
    /// released twice. It then restores input and moves the dialog to its next row.
    /// </summary>
    bool OnInfoTeethTaken(GameEvent gameEvent, object[] param)
    {
        if (vk_infoTeeth != null)
        {
            MAUSL.ReleaseVideo(vk_infoTeeth);
            vk_infoTeeth = null;
        }

        MAUSL.UnlockInputAndShowCursor();
        MAUSL.GoToNextDialogRow();

        return false;
    }

    public void K03_Julius_Eyebrow()
    {

    }
    public void K03_Julius_Eyebrow_Enable_2()
    {
        
    }

    public void K03_Julius_Necklace()
    {

    }
    public void K03_Julius_Necklace_Enable_2()
    {
        // Phrase 2 is kept only while InfoGold is still NotAvailable.
        if (MAUSL.CheckIncidentState("K00_InfoGold", "NotAvailable"))
            MAUSL.KeepPhrase(2);
    }
    public void K03_Julius_Necklace_Enable_4()
    {

    }

    public void K03_Julius_Lapel()
    {

    }
    public void K03_Julius_Lapel_Enable_2()
    {
        
    }
    #endregion

    #region M

    public void K03_Markus()
    {

    }
    public void K03_Markus_OnOpen()
    {

    }
    public void K03_Markus_OnOpen_MarkusGunJuliusGun_90()
    {
        // Markus rows replay Julius's matching OnOpen rows; the bar joins the two item names into
        // one row key.
        MAUSL.PlayRows("K03", "Julius", "OnOpen", "MarkusGun|JuliusGun");
    }
    public void K03_Markus_OnOpen_PVCGun_90()
    {
        MAUSL.PlayRows("K03", "Julius", "OnOpen", "PVCGun");
    }
    public void K03_Markus_OnOpen_Tablet_2()
    {

    }
    public void K03_Markus_OnOpen_Oar_2()
    {

    }
    public void K03_Markus_Face()
    {
        
    }
    public void K03_Markus_Face_Enable_2()
    {

    }

    public void K03_Markus_Blazer()
    {

    }
    public void K03_Markus_Blazer_Enable_2()
    {
    }

    public void K03_Markus_Gloves()
    {
        
    }
    public void K03_Markus_Gloves_Enable_2()
    {
        
    }

    #endregion

    #region Exits
    public void K03_ExitK01()
    {
        StartCoroutine(ExitK01());
    }
    /// <summary>
    /// Plays the GoToK01 trigger under a veil fade. It opens K01 after one second, then fades the
    /// ambience out over one second.
    /// </summary>
    IEnumerator ExitK01()
    {
        MAUSL.LockInputAndHideCursor();

        MAUSL.SetAnimTrigger("Pauline_Amsterdan_Abierta", "GoToK01");
        MAUWorld.Instance.Veil.FadeOut(0.3f, 0.7f);
        yield return new WaitForSeconds(1);
        MAUSL.OpenScene("K01_Houseboat|1");
        MAUSL.FadeSound(MAUSoundType.Ambience, "Inside", 0f, 1f);
    }

    public void K03_ExitK02()
    {
        // Input is locked here because GoToK02 locks movement but not input.
        MAUSL.LockInputAndHideCursor();
        StartCoroutine(GoToK02());
    }

    #endregion



    public void K03_Outro2()
    {
    }
    public void K03_Outro2_OnOpen()
    {
    }
    public void K03_Outro2_OnOpen_Enable_2()
    {
    }
    public void K03_Outro2_OnOpen_Enable_4()
    {
    }
    public void K03_Outro2_OnOpen_Enable_6()
    {
    }
    public void K03_Outro2_OnOpen_Enable_8()
    {
    }
    public void K03_Outro2_OnOpen_Enable_10()
    {
        // Rows 10/12, 14/16 and 18/22 open and then close one secondary viewport each.
        MAUSL.OpenSecondaryViewportInConversation("Painting_VP");
    }
    public void K03_Outro2_OnOpen_Enable_12()
    {
        MAUSL.CloseViewport("Painting_VP");
    }
    public void K03_Outro2_OnOpen_Enable_14()
    {
        MAUSL.OpenSecondaryViewportInConversation("London_VP");
    }
    public void K03_Outro2_OnOpen_Enable_16()
    {
        MAUSL.CloseViewport("London_VP");
    }
    public void K03_Outro2_OnOpen_Enable_18()
    {
        MAUSL.OpenSecondaryViewportInConversation("Coleriadge_VP");
    }
    public void K03_Outro2_OnOpen_Enable_20()
    {
    }
    public void K03_Outro2_OnOpen_Enable_22()
    {
        MAUSL.CloseViewport("Coleriadge_VP");
    }
    public void K03_Outro2_OnOpen_Enable_24()
    {
    }
    public void K03_Outro2_OnOpen_Enable_26()
    {
    }
    public void K03_Outro2_OnOpen_Enable_28()
    {
        conv_K03_Thugs.JuliusInLondon(true);
    }
    public void K03_Outro2_OnOpen_Enable_30()
    {
    }
    public void K03_Outro2_OnOpen_Enable_32()
    {
        conv_K03_Thugs.MarkusInLondon(true);
    }
    public void K03_Outro2_OnOpen_Enable_34()
    {
        conv_K03_Thugs.MarkusInLondon(false);
        // Ending is deferred until row 34 finishes.
        MAUSL.ExecuteOnCurrentRowEnds(Ending);
    }
    
    /// <summary>
    /// If no video comes back, nothing else happens. Otherwise the scene camera is disabled and
    /// placed at depth -2 below the video's -1, skipping is allowed, and video state changes are
    /// watched.
    /// </summary>
    void Ending()
    {
        MAUSL.LockInputAndHideCursor();
        VK_Outro = MAUWorld.Instance.ShowVideoFullScreenFromMAUSL("VK_Outro", string.Empty, string.Empty, string.Empty);
        if (VK_Outro != null)
        {
            sceneMainCamera.enabled = false;
            sceneMainCamera.depth = -2;
            VK_Outro.CameraDepth = -1;

            VK_Outro.AllowSkip = true;

            MAUMessaging.AddListener(GameEvent.VideoStateChange, new MAUMessaging.Callback(OnVideoStateChange), false);
        }
    }

    /// <summary>
    /// Ignores events with no parameters or for any other video. When VK_Outro is Playing, it
    /// allows click exit, registers the close handler and exits the conversation. At End it stops
    /// listening, opens N04, disables the scene camera and counts the block as finished.
    /// </summary>
    bool OnVideoStateChange(GameEvent gameEvent, object[] param)
    {
        if (param.Length > 0)
        {
            MAUViewportVideo viewport = (MAUViewportVideo)param[0];
            if (viewport.VideoName == "VK_Outro")
            {
                if (viewport.VideoState == VideoState.Playing)
                {
                    MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
                    MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnEndConversationViewportsClosed, true);
                    MAUSL.Conv_Exit();
                }
                else if (viewport.VideoState == VideoState.End)
                {
                    VK_Outro = null;
                    MAUMessaging.RemoveListener(GameEvent.VideoStateChange, new MAUMessaging.Callback(OnVideoStateChange));
                    MAUSL.OpenScene("N04_AtriumAlley|0", true);
                    sceneMainCamera.enabled = false;
                    MAUAchievementsManager.IncrementIncident("BLOCK_K_FINISHED", 1);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Runs once the conversation viewports close under the playing video. It fades the veil out at
    /// once, raises both video depths to 0 and keeps the scene camera disabled at -1.
    /// </summary>
    bool OnEndConversationViewportsClosed(GameEvent gameEvent, object[] param)
    {
        MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);
        VK_Outro.CameraDepth = 0;
        VK_Outro.m_Camera.depth = 0;
        sceneMainCamera.depth = -1;
        sceneMainCamera.enabled = false;
        return false;
    }
}
