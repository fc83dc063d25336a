/*
 * Drives one scene's item and dialog handlers for a Unity game; each public method is named by
 * item, action and row number, none is called inside this class, and many have empty bodies. The
 * handlers share state mainly through string incidents read and written via MAUSL, so one handler
 * changes what another does later; for instance B00_SmartphoneB_Screen_Enable_2 sets the reminder
 * to Viewed, which ends the beep loop that Start schedules. Longer sequences run as coroutines
 * that lock input, play videos, wait fixed times and unlock input at the end. The hair spray and
 * cream handlers fade a cap child on the viewed item and toggle hotspots to match the saved
 * incidents.
 */
using UnityEngine;

public class B00 : MonoBehaviour
{
    /// <summary>
    /// Character that is teleported and walked to the mirror in the cutscene; it needs MAUPlayer
    /// and NavMeshAgent components, since B01_PaulineAppears fetches both with GetComponent.
    /// </summary>
    public GameObject pauline;
    /// <summary>
    /// Target pose for the teleport in B01_PaulineAppears; both position and rotation are copied
    /// from it.
    /// </summary>
    public Transform paulineShowerPosition;
    private GameObject goVBPaulineShower;
    private GameObject goVBSmartphone;
    /// <summary>
    /// Destination of Pauline_Towel's walk in OnPaulineArrives and the point the player character
    /// turns toward afterwards.
    /// </summary>
    public Transform m_mirrorPosition;

    /// <summary>
    /// Runs the reminder check at once and then every 10 seconds until CheckReminder cancels it.
    /// </summary>
    private void Start()
    {
        InvokeRepeating("CheckReminder", 0.0f, 10.0f);
    }

    private void CheckReminder()
    {
		// isLoaded is tested first, and the && short-circuits, so Instance is only touched once
		// the world is loaded. Any reminder state other than NotViewed or Viewed leaves the loop
		// running without a cue.
		if (MAUWorld.isLoaded && MAUWorld.Instance.HasIncident("B01_Reminder"))
        {
            if (MAUSL.CheckIncidentState("B01_Reminder", "NotViewed"))
            {
                // In NotViewed each 10-second tick plays the beep and a short small-motor
                // vibration, so the cue repeats until the reminder is viewed.
                MAUSL.PlaySoundOnce(MAUSoundType.FX, "B_BEEP_MSG_RECIBIDO");
                MAUGamePad.Instance.Vibrate(MAUGamePad.VibrationMotor.Small, 0.5f, 0.2f);
            }
            else if (MAUSL.CheckIncidentState("B01_Reminder", "Viewed"))
            {
                // Viewed stops the repeating call for good, since it is scheduled only in Start.
                CancelInvoke("CheckReminder");
            }
        }
    }

    public void B00_SmartphoneB()
    {

    }

    public void B00_SmartphoneB_OnOpen()
    {

    }

    public void B00_SmartphoneB_OnOpen_Enable_2()
    {
        // Picks which intro phrase survives. Example: activation count 0 keeps phrase 2; a later
        // open while the incident is NotSaid keeps phrase 4; once B00_SmartphoneB_OnOpen_Enable_4
        // has set it to Said, both 2 and 4 are skipped.
        int activatedTimes = MAUSL.GetActivatedTimes("SmartphoneB_Screen_Item");

        if ((activatedTimes == 0))
        {
            MAUSL.KeepPhrase(new int[1] { 2 });
            return;
        }

        if (MAUSL.CheckIncidentState("B00_Smartphone_OnOpen_Enable_4", "NotSaid"))
        {
            MAUSL.KeepPhrase(new int[1] { 4 });
            return;
        }

        MAUSL.SkipDialogPhrase(new int[2] { 2, 4 });
        return;
    }

    public void B00_SmartphoneB_OnOpen_Enable_4()
    {
        // Marks phrase 4 as said, so the check in B00_SmartphoneB_OnOpen_Enable_2 stops keeping it
        // on later opens.
        MAUSL.SetIncident("B00_Smartphone_OnOpen_Enable_4", "Said");
    }

    public void B00_SmartphoneB_Screen()
    {

    }

    public void B00_SmartphoneB_Screen_Enable_2()
    {
        //Reminder
        MAUSL.SetIncident("B01_Reminder", "Viewed");
    }

    public void B00_SmartphoneB_Screen_Enable_90()
    {
        // Runs as a coroutine because the sequence must wait for the veil fade before the video
        // starts.
        StartCoroutine(ViewSmartphoneVideo());
    }

    System.Collections.IEnumerator ViewSmartphoneVideo()
    {
        // Clears the screen before the video: input locked, UI hidden, inventory not shown on
        // dialog end, viewports closed, and a 0.3-second veil fade started.
        MAUSL.LockInputAndHideCursor();
        MAUSL.HideUI();
        MAUInventoryManager.Instance.CurrentInventory.ShowInventoryOnDialogEnds = false;
        MAUSL.CloseAllViewports();
        MAUWorld.Instance.Veil.FadeOut(0.3f, 0.0f);

        // The 0.5-second wait outlasts the 0.3-second fade, so the inventory is hidden and the
        // video shown only once the screen is veiled.
        yield return new WaitForSeconds(0.5f);
        MAUInventoryManager.Instance.CurrentInventory.Show(false, 0);

        // OnSmartphoneVideoEnds is passed as the completion callback, so the sequence continues
        // there rather than in this coroutine.
        goVBSmartphone = MAUSL.ShowVideoFullScreen("VB_Smartphone", OnSmartphoneVideoEnds).gameObject;

        // The shower sound changes only while Pauline's scene has not yet run; the same check in
        // OnSmartphoneVideoEnds chooses between that scene and a plain return to play.
        if (MAUSL.CheckIncidentState("B01_PaulineAppeared", "False"))
        {
            MAUSL.FadeSound(MAUSoundType.FX, "B01_Ducha", 0.1f, 0.5f);
        }
    }

    private void OnSmartphoneVideoEnds()
    {
        // Input is locked again here; in the Pauline branch it stays locked until
        // B01_PaulineAppears unlocks it at its end, while the else branch unlocks at once.
        MAUSL.LockInputAndHideCursor();
        MAUInventoryManager.Instance.Lock = false;
        if (MAUSL.CheckIncidentState("B01_PaulineAppeared", "False"))
        {
            MAUSL.SuspendMusic("B01_John");
            MAUSL.FadeSound(MAUSoundType.FX, "B01_Ducha", 0.5f, 0.5f);
            StartCoroutine(B01_PaulineAppears());
        }
        else
        {
            MAUWorld.Instance.Veil.FadeIn(0.3f);
            MAUSL.UnlockInputAndShowCursor();
            MAUSL.ShowUI();
        }
    }

    System.Collections.IEnumerator B01_PaulineAppears()
    {
        MAUWorld.Instance.Veil.FadeIn(0.3f);
        // Timing: the veil fades in over 0.3 s, 1 s later InfoWeb becomes Available, 5 s after
        // that the veil fades out, and the 0.3-second wait lets that fade finish before sound and
        // video change.
        yield return new WaitForSeconds(1.0f);

        MAUSL.SetIncident("B00_InfoWeb", "Available");
        yield return new WaitForSeconds(5.0f);
        MAUWorld.Instance.Veil.FadeOut(0.3f, 0.0f);
        yield return new WaitForSeconds(0.3f);

        MAUSL.FadeSound(MAUSoundType.FX, "B01_Ducha", 0.0f, 0.2f);
        MAUSL.PlaySound(MAUSoundType.Music, "B01_Pauline", false, 0.0f);

        MAUSL.EnableGameObject("Pauline_Towel");
        pauline.GetComponent<MAUPlayer>().LockMovement(true);
        // The NavMeshAgent is off while the transform is set and on again afterwards, so the agent
        // does not hold the character at its old navmesh spot; movement is locked over the same
        // span.
        pauline.GetComponent<NavMeshAgent>().enabled = false;
        pauline.transform.position = paulineShowerPosition.position;
        pauline.transform.rotation = paulineShowerPosition.rotation;
        pauline.GetComponent<NavMeshAgent>().enabled = true;
        pauline.GetComponent<MAUPlayer>().LockMovement(false);

        // Waits for the shower video to end before fading back in and handing over to
        // OnPaulineArrives; the 2-second wait before unlocking runs only after the whole arrival
        // sequence, dialog included.
        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VB_PaulineShower"));
        MAUWorld.Instance.Veil.FadeIn(0.3f);
        yield return new WaitForSeconds(0.3f);

        yield return StartCoroutine(OnPaulineArrives());

        yield return new WaitForSeconds(2.0f);
        MAUSL.UnlockInputAndShowCursor();
    }

    System.Collections.IEnumerator OnPaulineArrives()
    {
        MAUSL.LockInputAndHideCursor();

        // MeshBlock is off only for the walk to the mirror and the player character's turn, and is
        // back on before the mirror animation starts.
        MAUSL.DisableGameObject("MeshBlock");
        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("Pauline_Towel", m_mirrorPosition));
        yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUSceneSettings.Instance.PlayerOne, m_mirrorPosition));
        MAUSL.EnableGameObject("MeshBlock");
        MAUSL.SetAnimParameter("Pauline_Towel", "PaulineInMirror", "B", "True");

        yield return new WaitForSeconds(1.5f);
        // Queues rows 10, 12, 14 and 16, the numbers used by the AfterVBSmartphone Enable handlers
        // below, plays them, then registers OnEndDialog for DialogEnds.
        MAUSL.PlayRows("Item", "AfterVBSmartphone", "OnOpen", "Enable", new int[4] { 10, 12, 14, 16 });
        MAUDialogManager.Instance.PlayDialog();
        MAUMessaging.AddListener(GameEvent.DialogEnds, OnEndDialog, true);
        // Polls once per frame until OnEndDialog sets dialogEnd.
        while (!dialogEnd)
        {
            yield return null;
        }

        // After the dialog, buttons switch to double mode, the incident that guards the video
        // branches becomes True so later smartphone videos take the plain path, and the players
        // are swapped behind a 0.2-second veil.
        MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Double);
        MAUSL.SetIncident("B01_PaulineAppeared", "True");
        yield return new WaitForSeconds(0.2f);
        MAUWorld.Instance.ShowVeil(0.2f);
        MAUInventoryManager.Instance.CurrentInventory.Players.SwapPlayers(0.2f);
        MAUSL.EnableHotspot("PaulineJohn");
        yield return new WaitForSeconds(0.5f);
        MAUSL.ShowUI();

        MAUSL.SetProgressIncident("BP_JohnShowVideoAndPaulineEnters");
    }

    /// <summary>
    /// Raised by OnEndDialog and read by the wait loop in OnPaulineArrives; it starts false.
    /// </summary>
    bool dialogEnd = false;
    /// <summary>
    /// Listener for DialogEnds registered in OnPaulineArrives; it ignores its arguments and only
    /// raises the flag.
    /// </summary>
    public bool OnEndDialog(GameEvent gameEvent, params object[] param)
    {
        dialogEnd = true;
        return false;
    }

    public void B00_SmartphoneB_Screen_InfoWeb_2()
    {

    }

    public void B00_SmartphoneB_Screen_InfoWeb_3()
    {

    }

    public void B00_SmartphoneB_Screen_InfoWeb_90()
    {

    }

    public void B00_AfterVBSmartphone()
    {

    }

    public void B00_AfterVBSmartphone_OnOpen()
    {

    }

    public void B00_AfterVBSmartphone_OnOpen_Enable_10()
    {
        // Each AfterVBSmartphone row handler places the dialog balloon at fixed screen coordinates
        // with its peak at the bottom right; rows 12 and 16 share 850, 250.
        MAUSL.SetDialogPosition(1350, 200);
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomRight;
    }

    public void B00_AfterVBSmartphone_OnOpen_Enable_12()
    {
        MAUSL.SetDialogPosition(850, 250);
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomRight;
    }

    public void B00_AfterVBSmartphone_OnOpen_Enable_14()
    {
        MAUSL.SetDialogPosition(1250, 200);
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomRight;
    }

    public void B00_AfterVBSmartphone_OnOpen_Enable_16()
    {
        MAUSL.SetDialogPosition(850, 250);
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomRight;
        // The last row also schedules the mirror animation parameter to go back to False when this
        // row ends, undoing the True set in OnPaulineArrives.
        MAUSL.ExecuteOnCurrentRowEnds(DisablePaulineMirrorAnimation);
    }

    void DisablePaulineMirrorAnimation()
    {
        MAUSL.SetAnimParameter("Pauline_Towel", "PaulineInMirror", "B", "False");
    }


    public void B00_TokenB()
    {

    }

    public void B00_TokenB_OnOpen()
    {

    }

    public void B00_TokenB_Y()
    {

    }

    public void B00_TokenB_Y_Enable_2()
    {

    }

    public void B00_TokenB_NewYorkCity()
    {

    }

    public void B00_TokenB_NewYorkCity_Enable_2()
    {

    }

    public void B00_Diary()
    {

    }

    public void B00_Diary_OnOpen()
    {
        // Count 1 always opens the opened-diary viewport and count 2 never does. Any other count,
        // 0 included, takes the default, where Random.Range(0, 100) returns an integer from 0 to
        // 99, so values 0 to 49 open it: a 50-in-100 chance.
        int activatedTimes = MAUSL.GetActivatedTimes("Diary_Item");
        switch (activatedTimes)
        {
            case 1:
                MAUSL.OpenViewport("DiaryOpened_VP", true, false, true);
                break;
            case 2:
                break;
            default:
                if (Random.Range(0, 100) < 50)
                {
                    MAUSL.OpenViewport("DiaryOpened_VP", true, false, true);
                }
                break;
        }
    }

    public void B00_Diary_OnOpen_Enable_2()
    {
        MAUInventoryManager.Instance.CurrentInventory.ShowInventoryOnDialogEnds = false;
    }

    public void B00_InfoWebB()
    {

    }

    public void B00_InfoWebB_OnOpen()
    {

    }

    public void B00_InfoWebB_OnOpen_Enable_2()
    {

    }

    public void B00_InfoWebB_OnOpen_Enable_90()
    {

    }

    public void B00_HairDryer()
    {

    }

    public void B00_HairDryer_OnOpen()
    {

    }

    public void B00_HairDryer_OnOpen_Enable_90()
    {

    }

    public void B00_HairDryer_Handle()
    {

    }

    public void B00_HairDryer_Handle_Enable_90()
    {
        // Input stays locked until the dryer video ends, because UnlockInputAndShowCursor is its
        // completion callback.
        MAUSL.LockInputAndHideCursor();
        MAUSL.OverlapVideoInViewport("VB_DryerOpens", true, MAUSL.UnlockInputAndShowCursor);
    }

    public void B00_HairDryer_Mouth()
    {

    }

    public void B00_HairDryer_Mouth_Enable_2()
    {

    }

    public void B00_HairDryer_Gun()
    {

    }

    public void B00_HairDryer_Gun_Enable_90()
    {
        MAUSL.SetProgressIncident("BP_GetItemGun");
    }

    public void B00_HairSpray()
    {

    }

    public void B00_HairSpray_OnOpen()
    {
            // Finds the cap by a fixed path: first child of the currently viewed item, then its
            // child Tapa001. Zero-duration tweens set the alpha at once, so the cap matches the
            // saved state as soon as the item opens.
            GameObject cap = MAUWorld.Instance.InventoryViewer.CurrentItem.gameObject.transform.GetChild(0).FindChild("Tapa001").gameObject;
            if (MAUSL.CheckIncidentState("B00_HairSprayOpen", "True"))
            {
                TweenAlpha.Begin(cap, 0.0f, 0.0f);
                cap.SetActive(false);
                MAUSL.DisableHotspot("HairSpray_Cap_Item");
                MAUSL.EnableHotspot("HairSpray_Silencer_Item");
            }
            else
            {
                TweenAlpha.Begin(cap, 0.0f, 1.0f);
                cap.SetActive(true);
				// With the cap on, the cap hotspot is offered only while the silencer is still in
				// the spray; taken, or already fitted to the gun, disables it.
				if (MAUSL.CheckIncidentState("B00_Silencer", "Taken") || MAUSL.CheckIncidentState("B00_Gun", "WithSilencer") 
                    || MAUSL.CheckIncidentState("B00_Gun", "WithBulletSilencer"))
                {
                    MAUSL.DisableHotspot("HairSpray_Cap_Item");
                }
                else
                {
                    MAUSL.EnableHotspot("HairSpray_Cap_Item");
                }
                MAUSL.DisableHotspot("HairSpray_Silencer_Item");
            }
    }

    public void B00_HairSpray_OnOpen_Enable_90()
    {

    }

    public void B00_HairSpray_Cap()
    {

    }

    public void B00_HairSpray_Cap_Enable_2()
    {

    }

    public void B00_HairSpray_Cap_Enable_90()
    {
        StartCoroutine(RemoveHairSprayCap());
    }

    System.Collections.IEnumerator RemoveHairSprayCap()
    {
        // The 0.1-second wait starts the fade just after the video begins; the cap is hidden and
        // the hotspots swapped only after the 1-second alpha tween to 0 finishes.
        MAUSL.LockInputAndHideCursor();
        MAUSL.OverlapVideoInViewport("VB_UnscrewTube", true, MAUSL.UnlockInputAndShowCursor);
        yield return new WaitForSeconds(0.1f);
        GameObject cap = MAUWorld.Instance.InventoryViewer.CurrentItem.gameObject.transform.GetChild(0).FindChild("Tapa001").gameObject;

        TweenAlpha tween = TweenAlpha.Begin(cap, 1.0f, 0.0f);
        // Polls each frame until the tween component is disabled, which marks the fade as done.
        while (tween.enabled)
        {
            yield return null;
        }

        cap.SetActive(false);
        MAUSL.DisableHotspot("HairSpray_Cap_Item");
        MAUSL.EnableHotspot("HairSpray_Silencer_Item");

		// Storing True lets B00_HairSpray_OnOpen restore the open state the next time the item is
		// viewed.
		MAUSL.SetIncident("B00_HairSprayOpen", "True");
    }

    public void B00_HairSpray_Silencer()
    {

    }

    public void B00_HairSpray_Silencer_Enable_2()
    {

    }

    public void B00_HairSpray_Silencer_Enable_90()
    {
        StartCoroutine(RestoreHairSprayCap());
    }

    System.Collections.IEnumerator RestoreHairSprayCap()
    {
        // Input and hotspot UI stay off for the whole restore: 2 s wait, the cap reactivated and
        // tweened to full alpha over 1 s, the state stored, then input returns one frame later.
        MAUSL.LockInputAndHideCursor();
        MAUSL.HideHotspotsUI();
        MAUSL.DisableHotspot("HairSpray_Cap_Item");

        yield return new WaitForSeconds(2.0f);
        GameObject cap = MAUWorld.Instance.InventoryViewer.CurrentItem.gameObject.transform.GetChild(0).FindChild("Tapa001").gameObject;
        cap.SetActive(true);
        TweenAlpha tween = TweenAlpha.Begin(cap, 1.0f, 1.0f);
        while (tween.enabled)
        {
            yield return null;
        }
		MAUSL.SetIncident("B00_HairSprayOpen", "False");
        MAUSL.DisableHotspot("HairSpray_Silencer_Item");

        yield return null;
        MAUSL.UnlockInputAndShowCursor();
        MAUSL.ShowHotspotsUI();

        MAUSL.SetProgressIncident("BP_GetItemSilencer");
    }

    public void B00_Cream()
    {

    }

    public void B00_Cream_OnOpen()
    {
            // Three independent checks: the cap hides only in WithBullet, the cap hotspot is
            // enabled only in Taken, and the bullet hotspot only in WithBullet; in any other state
            // both hotspots are off and the cap shows.
            GameObject cap = MAUWorld.Instance.InventoryViewer.CurrentItem.gameObject.transform.GetChild(0).FindChild("Tapa").gameObject;
			if (MAUSL.CheckIncidentState("B00_Cream", "WithBullet"))
            {
                TweenAlpha.Begin(cap, 0.0f, 0.0f);
                cap.SetActive(false);
            }
            else
            {
				TweenAlpha.Begin(cap, 0.0f, 1.0f);
				cap.SetActive(true);
            }

			if (MAUSL.CheckIncidentState("B00_Cream", "Taken"))
			{
				MAUSL.EnableHotspot("Cream_Cap_Item");
			}
			else
			{
				MAUSL.DisableHotspot("Cream_Cap_Item");
			}

			if (MAUSL.CheckIncidentState("B00_Cream", "WithBullet"))
			{
				MAUSL.EnableHotspot("Cream_Bullet_Item");
			}
			else
			{
				MAUSL.DisableHotspot("Cream_Bullet_Item");
			}
    }

    public void B00_Cream_OnOpen_Enable_90()
    {

    }

    public void B00_Cream_Cap()
    {

    }

    public void B00_Cream_Cap_Enable_90()
    {
        StartCoroutine(RemoveCap());
    }

    System.Collections.IEnumerator RemoveCap()
    {
        MAUSL.LockInputAndHideCursor();
        // Only the cap object is faded and hidden here; this coroutine sets no hotspot or
        // incident.
        MAUSL.OverlapVideoInViewport("VB_UnscrewCream", true, MAUSL.UnlockInputAndShowCursor);
        yield return new WaitForSeconds(0.1f);
        GameObject creamCap = MAUWorld.Instance.InventoryViewer.CurrentItem.gameObject.transform.GetChild(0).FindChild("Tapa").gameObject;

        TweenAlpha tween = TweenAlpha.Begin(creamCap, 1.0f, 0.0f);
        while (tween.enabled)
        {
            yield return null;
        }

        creamCap.SetActive(false);
    }

    public void B00_Cream_Bullet()
    {

    }

    public void B00_Cream_Bullet_Enable_90()
    {
        // The flag is set synchronously, before the coroutine reaches its first wait.
        MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
        StartCoroutine(RestoreCap());
    }

    System.Collections.IEnumerator RestoreCap()
    {
        MAUSL.LockInputAndHideCursor();
        MAUSL.HideHotspotsUI();

        // Same 2-second wait and 1-second fade to full alpha as RestoreHairSprayCap, then input
        // and hotspot UI return and the bullet progress incident is set.
        yield return new WaitForSeconds(2.0f);
        GameObject creamCap = MAUWorld.Instance.InventoryViewer.CurrentItem.gameObject.transform.GetChild(0).FindChild("Tapa").gameObject;
        creamCap.SetActive(true);
        TweenAlpha tween = TweenAlpha.Begin(creamCap, 1.0f, 1.0f);
        while (tween.enabled)
        {
            yield return null;
        }

        MAUSL.UnlockInputAndShowCursor();
        MAUSL.ShowHotspotsUI();

        MAUSL.SetProgressIncident("BP_GetItemBullet");
    }

    public void B00_Gun()
    {

    }

    public void B00_Gun_OnOpen()
    {

    }

    public void B00_Gun_OnOpen_Enable_2()
    {

    }


    public void B00_Gun_OnOpen_Bullet_2()
    {
        MAUSL.LockInputAndHideCursor();
        // Chooses the loading video by gun state: WithSilencer or WithBulletSilencer plays the
        // silencer version, any other state the plain one. Progress is set only if the state reads
        // WithBulletSilencer when this runs; B00_Gun_OnOpen_Silencer_2 checks the same state.
        MAUSL.OverlapVideoInViewport(MAUSL.CheckIncidentState("B00_Gun", "WithSilencer") || MAUSL.CheckIncidentState("B00_Gun", "WithBulletSilencer")
            ? "VB_LoadGun_Silencer" : "VB_LoadGun_NoSilencer", true,
            MAUSL.UnlockInputAndShowCursor);

        if (MAUSL.CheckIncidentState("B00_Gun", "WithBulletSilencer"))
        {
            MAUSL.SetProgressIncident("BP_MultipleGunCompleted");
        }
        return;
    }


    public void B00_Gun_OnOpen_Silencer_2()
    {
        MAUSL.LockInputAndHideCursor();
        MAUSL.OverlapVideoInViewport("VB_ScrewSilencer", true, 
            MAUSL.UnlockInputAndShowCursor);

        if (MAUSL.CheckIncidentState("B00_Gun", "WithBulletSilencer"))
        {
            MAUSL.SetProgressIncident("BP_MultipleGunCompleted");
        }
        return;
    }

    public void B00_Bullet()
    {

    }

    public void B00_Bullet_OnOpen()
    {

    }

    public void B00_Bullet_OnOpen_Enable_2()
    {

    }

    public void B00_Bullet_OnOpen_Enable_4()
    {

    }

    public void B00_Bullet_OnOpen_Enable_90()
    {

    }

    public void B00_Bullet_OnOpen_Gun_90()
    {

        // Plays the Gun OnOpen Bullet row 2, whose handler name B00_Gun_OnOpen_Bullet_2 follows
        // the same pattern, and pauses the dialog until UseGunWithBulletOrSilencer resumes it.
        MAUSL.PlayRows("Item", "Gun", "OnOpen", "Bullet", new int[1] { 2 });
        MAUDialogManager.Instance.Paused = true;
        StartCoroutine(UseGunWithBulletOrSilencer());

    }

    System.Collections.IEnumerator UseGunWithBulletOrSilencer()
    {
        // Cursor hidden and input locked, 2 s wait, use-with windows closed, 0.5 s wait, Gun shown
        // in the current viewport, then dialog unpaused and input and cursor restored.
        MAUSL.CursorHide();
        MAUWorld.Instance.LockInput = true;

        yield return new WaitForSeconds(2.0f);
        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
        yield return new WaitForSeconds(0.5f);
        MAUSL.ShowItemCurrentViewport("Gun", false);
        MAUDialogManager.Instance.Paused = false;
        MAUWorld.Instance.LockInput = false;
        MAUSL.CursorShow();
    }

    public void B00_Silencer()
    {

    }

    public void B00_Silencer_OnOpen()
    {

    }

    public void B00_Silencer_OnOpen_Enable_2()
    {

    }

    public void B00_Silencer_OnOpen_Gun_90()
    {
        // Same flow as B00_Bullet_OnOpen_Gun_90, but with the Silencer row.
        MAUSL.PlayRows("Item", "Gun", "OnOpen", "Silencer", new int[1] { 2 });
        MAUDialogManager.Instance.Paused = true;
        StartCoroutine(UseGunWithBulletOrSilencer());
    }  

    public void B00_InfoWrinkles()
    {

    }

    public void B00_InfoWrinkles_OnOpen()
    {

    }

    public void B00_InfoWrinkles_OnOpen_Enable_2()
    {

    }

    public void B00_InfoWrinkles_OnOpen_Enable_4()
    {

    }

    public void B00_InfoWrinkles_OnOpen_Enable_90()
    {

    }
}
