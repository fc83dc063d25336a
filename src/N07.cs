/*
 * Runs the scripted reactions for one scene. Its public methods are named by joining scene,
 * hotspot, action and row keys, and many of them are empty. On opening, the scene fades in, picks
 * the inventory button mode from three incident states, hands control to player 2, and after two
 * frames subscribes to ChangePlayer. The incident "N07_BorisStatus" (AsleepTied, AwakeTied,
 * AsleepUntied, AwakeUntied) is the shared state: handlers read it to choose phrases and hotspots,
 * the two video coroutines advance it, and UpdateBorisAnimator copies it into animator parameters.
 * Every exit locks input, fades the veil out and reopens "N05_CellDoor|0".
 */
using UnityEngine;
using System.Collections;

public class N07 : MonoBehaviour
{
    /// <summary>
    /// Two frames are yielded before subscribing, so a ChangePlayer event raised during those
    /// frames is not handled here. The subscription is removed both in OnDestroy and at the end of
    /// ChangeScene.
    /// </summary>
    private IEnumerator AddListeners()
    {
        yield return null;
        yield return null;
        MAUMessaging.AddListener(GameEvent.ChangePlayer, ChangePlayer, false);
    }

    /// <summary>
    /// Runs even when ChangeScene has already removed this listener, so RemoveListener can be
    /// called twice for one subscription.
    /// </summary>
    private void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.ChangePlayer, ChangePlayer);
    }

    public void N07_OnOpen()
    {
        MAUSL.PlaySound(MAUSoundType.Ambience, "Sotano", false, 0f);
        MAUWorld.Instance.Veil.FadeIn(0.3f);
        MAUSL.UnlockInputAndShowCursor();
        // Single mode needs all three conditions: N05_Door is Opened, N00_Corkscrew is not
        // NotTaken, and N00_InfoTaupe is not NotAvailable. If any one fails, Double mode is used.
        if (MAUSL.CheckIncidentState("N05_Door", "Opened") &&
            !MAUSL.CheckIncidentState("N00_Corkscrew", "NotTaken") && !MAUSL.CheckIncidentState("N00_InfoTaupe", "NotAvailable"))
        {
            MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Single);
        }
        else
        {
            MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Double);
        }
        MAUWorld.Instance.ChangePlayerControl(2);
        StartCoroutine(AddListeners());
        // Brings the animator parameters in line with the saved status as soon as the scene opens.
        UpdateBorisAnimator();
    }

    public void N07_OnOpen_OnOpen()
    {
    }

    public void N07_OnOpen_OnOpen_Enable_2()
    {
        // In the "N07_Cell_FloorLights" scene, phrase 2 is skipped and an autosave runs. In any
        // other scene the exit is deferred until the current dialog row ends.
        if (MAUWorld.Instance.CurrentLoadedScene == "N07_Cell_FloorLights")
        {
            MAUSL.SkipDialogPhrase(new int[]
			{
				2
			});
            MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
        }
        else
        {
            MAUSL.ExecuteOnCurrentRowEnds(N07_OnOpen_OnOpen_Enable_2_Ends);
        }
    }

    private void N07_OnOpen_OnOpen_Enable_2_Ends()
    {
        StartCoroutine(ExitDarkN07());
    }

    /// <summary>
    /// The wait matches the 0.3 s fade, so the scene opens only after the veil has closed. Input
    /// stays locked through the scene change.
    /// </summary>
    private IEnumerator ExitDarkN07()
    {
        MAUSL.LockInputAndHideCursor();
        MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);
        yield return new WaitForSeconds(0.3f);
        MAUSL.OpenScene("N05_CellDoor|0", false);
    }

    public void N07_JohnSprite()
    {
    }

    public void N07_JohnSprite_OnOpen()
    {
    }

    public void N07_JohnSprite_Front()
    {
    }

    public void N07_JohnSprite_Front_Enable_2()
    {
        // On the first activation the phrase set is left as it is. From the second activation on,
        // only phrases 2, 6 and 90 are kept.
        if (MAUSL.GetActivatedTimes("JohnSprite_Front") > 1)
        {
            MAUSL.KeepPhrase(new int[]
			{
				2,
				6,
				90
			});
        }
    }

    public void N07_JohnSprite_Front_Enable_4()
    {
    }

    public void N07_JohnSprite_Front_Enable_6()
    {
    }

    public void N07_JohnSprite_Front_Enable_90()
    {
    }

    public void N07_JohnSprite_Front_RaddishN_2()
    {
    }

    public void N07_JohnSprite_Back()
    {
    }

    public void N07_JohnSprite_Back_Enable_2()
    {
    }

    public void N07_JohnSprite_Back_Corkscrew_2()
    {
    }

    public void N07_JohnSprite_Wrists()
    {
    }

    public void N07_JohnSprite_Wrists_Enable_2()
    {
    }

    public void N07_JohnSprite_Pocket()
    {
    }

    public void N07_JohnSprite_Pocket_Enable_2()
    {
    }

    public void N07_AlchemyTable()
    {
    }

    public void N07_AlchemyTable_OnOpen()
    {
    }

    public void N07_AlchemyTable_OnOpen_Enable_2()
    {
        // Phrase 2 plays on the first activation only and is skipped on every later one.
        if (MAUSL.GetActivatedTimes("AlchemyTable_OnOpen") > 1)
        {
            MAUSL.SkipDialogPhrase(new int[]
			{
				2
			});
        }
    }

    public void N07_AlchemyTable_Box()
    {
    }

    public void N07_AlchemyTable_Box_Enable_2()
    {
    }

    public void N07_AlchemyTable_RaddishN()
    {
    }

    /// <summary>
    /// Input is locked before the item is given. UnlockInputAndShowCursorOnEvent is registered for
    /// InventoryClosed, so input stays locked until that event arrives. The progress incident is
    /// then recorded.
    /// </summary>
    public void N07_AlchemyTable_RaddishN_Enable_2()
    {
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent), true);
        MAUSL.GetItem("AlchemyTable_RaddishN");
        MAUSL.SetProgressIncident("NP_GetItemRaddish");
    }

    public void N07_AlchemyTable_FancyFlask()
    {
    }

    public void N07_AlchemyTable_FancyFlask_Enable_2()
    {
    }

    public void N07_AlchemyTable_FlorenceFlask()
    {
    }

    public void N07_AlchemyTable_FlorenceFlask_Enable_2()
    {
    }

    public void N07_Kegs()
    {
    }

    public void N07_Kegs_OnOpen()
    {
    }

    public void N07_Kegs_OnOpen_Enable_2()
    {
    }

    public void N07_Kegs_OnOpen_Corkscrew_2()
    {
    }

    public void N07_Kegs_OnOpen_RaddishN_2()
    {
    }

    /// <summary>
    /// "Awake" is true for the two Awake states and "Amordazado" is true for the two Tied states.
    /// For example, AsleepTied gives Awake "False" and Amordazado "True". Values are passed as the
    /// strings "True" or "False" with type "B". "Boris_N_CharVP" is only updated in the
    /// floor-lights scene.
    /// </summary>
    public void UpdateBorisAnimator()
    {
        MAUSL.SetAnimParameter("Boris_N", "Awake", "B",
            MAUSL.CheckIncidentState("N07_BorisStatus", "AwakeTied") || MAUSL.CheckIncidentState("N07_BorisStatus", "AwakeUntied") ? "True" : "False");
        MAUSL.SetAnimParameter("Boris_N", "Amordazado", "B", 
            MAUSL.CheckIncidentState("N07_BorisStatus", "AsleepTied") || MAUSL.CheckIncidentState("N07_BorisStatus", "AwakeTied") ? "True" : "False");
        if (MAUWorld.Instance.CurrentLoadedScene == "N07_Cell_FloorLights")
        {
            MAUSL.SetAnimParameter("Boris_N_CharVP", "Awake", "B", MAUSL.CheckIncidentState("N07_BorisStatus", "AwakeTied") || MAUSL.CheckIncidentState("N07_BorisStatus", "AwakeUntied") ? "True" : "False");
            MAUSL.SetAnimParameter("Boris_N_CharVP", "Amordazado", "B", MAUSL.CheckIncidentState("N07_BorisStatus", "AsleepTied") || MAUSL.CheckIncidentState("N07_BorisStatus", "AwakeTied") ? "True" : "False");
        }
    }

    public void N07_Boris()
    {
    }

    public void N07_Boris_OnOpen()
    {
        // The corkscrew action on this hotspot is enabled only while N00_Corkscrew is OpenKnife
        // and the status is one of the Tied states. Otherwise it is disabled.
        MAUSL.HotspotActionEnabled
            ("Corkscrew", "Boris_OnOpen", MAUSL.CheckIncidentState("N00_Corkscrew", "OpenKnife") && 
            (MAUSL.CheckIncidentState("N07_BorisStatus", "AsleepTied") || MAUSL.CheckIncidentState("N07_BorisStatus", "AwakeTied")), false);
        EnableHotspotsAccordingBorisStatus();
        UpdateBorisAnimator();
        // When the status is awake, the viewport camera is moved to the position and rotation of
        // the "CameraPoint2" child of the current viewport object.
        if(MAUSL.CheckIncidentState("N07_BorisStatus", "AwakeUntied") || MAUSL.CheckIncidentState("N07_BorisStatus", "AwakeTied"))
        {
            Transform viewportCamera = MAUViewportManager.Instance.CurrentViewport.ViewportCamera.transform;
            Transform newCameraPoint = MAUViewportManager.Instance.CurrentViewport.UnityGameObject.transform.FindChild("CameraPoint2");
            viewportCamera.position = newCameraPoint.position;
            viewportCamera.rotation = newCameraPoint.rotation;
        }
    }

    public void N07_Boris_OnOpen_Enable_1()
    {
        MAUSL.SkipDialogPhrase(new int[] { 2 });
    }

    public void N07_Boris_OnOpen_Enable_2()
    {
    }

    /// <summary>
    /// Tied states enable "Boris_Hands" and disable "Boris_Raddish". Untied states disable
    /// "Boris_Hands" and enable "Boris_Raddish" only when N00_RaddishN is Lost. Any other state
    /// leaves both hotspots as they are.
    /// </summary>
    private void EnableHotspotsAccordingBorisStatus()
    {
        switch (MAUSL.GetCurrentIncidentState("N07_BorisStatus"))
        {
            case "AsleepTied":
            case "AwakeTied":
                MAUSL.EnableHotspot("Boris_Hands");
                MAUSL.DisableHotspot("Boris_Raddish");
                break;
            case "AsleepUntied":
            case "AwakeUntied":
                MAUSL.DisableHotspot("Boris_Hands");
                if (MAUSL.CheckIncidentState("N00_RaddishN", "Lost"))
                {
                    MAUSL.EnableHotspot("Boris_Raddish");
                }
                else
                {
                    MAUSL.DisableHotspot("Boris_Raddish");
                }
                break;
        }
    }

    public void N07_Boris_OnOpen_RaddishN_90()
    {
        StartCoroutine(VN_BorisAwakens());
    }

    /// <summary>
    /// If the current viewport name contains "Character", the viewport buttons are locked and that
    /// viewport is closed, so the video can overlap "Boris_VP" instead. In both branches the same
    /// 1.5 s and 0.2 s waits happen around closing the use-with windows. Input is not unlocked
    /// here; Conv_N07_Boris_OnOpen in N07_Boris does that after Conv_Load.
    /// </summary>
    private IEnumerator VN_BorisAwakens()
    {
        MAUSL.LockInputAndHideCursor();
        MAUInventoryManager.Instance.CurrentInventory.Show(false, 0f);
        if (MAUViewportManager.Instance.CurrentViewport.Name.Contains("Character"))
        {
            MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsController.LockShowButtons(true);
            yield return new WaitForSeconds(1.5f);
            MAUSL.CloseAllItemToUseWithWindows();
            yield return new WaitForSeconds(0.2f);
            yield return StartCoroutine(MAUSL.CloseViewportWithButtons_Coroutine());
            MAUSL.OpenViewport("Boris_VP", false, false, true);
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            MAUSL.CloseAllItemToUseWithWindows();
            yield return new WaitForSeconds(0.2f);
        }
        yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VN_BorisAwakens", false, null));
        // Only the Asleep states change, and each keeps its Tied or Untied half, so AsleepUntied
        // becomes AwakeUntied. An Awake status is left unchanged.
        switch (MAUSL.GetCurrentIncidentState("N07_BorisStatus"))
        {
            case "AsleepTied":
                MAUSL.SetIncident("N07_BorisStatus", "AwakeTied", false);
                break;
            case "AsleepUntied":
                MAUSL.SetIncident("N07_BorisStatus", "AwakeUntied", false);
                break;
        }
        UpdateBorisAnimator();
        yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
        MAUSL.Conv_Load("Conv_N07_Boris");
    }

    /// <summary>
    /// The dialog is paused here, and VN_FreeBoris resumes it once the video has finished.
    /// AsleepTied keeps rows 1 and 90 and becomes AsleepUntied. AwakeTied becomes AwakeUntied with
    /// its third row chosen as follows: row 4 (leads to GoToN05WithPauline(false)) when
    /// N00_InfoTaupe is Given and N05_Door is Closed, row 6 (ending true) when it is Given and the
    /// door is not Closed, and row 90 (hotspot refresh) when it is not Given.
    /// </summary>
    public void N07_Boris_OnOpen_Corkscrew_1()
    {
        MAUDialogManager.Instance.Paused = true;
        switch (MAUSL.GetCurrentIncidentState("N07_BorisStatus"))
        {
            case "AsleepTied":
                MAUSL.KeepPhrase(new int[] { 1, 90 });
                StartCoroutine(VN_FreeBoris("AsleepUntied", true));
                break;
            case "AwakeTied":
                if (MAUSL.CheckIncidentState("N00_InfoTaupe", "Given"))
                {
                    if (MAUSL.CheckIncidentState("N05_Door", "Closed"))
                    {
                        MAUSL.KeepPhrase(new int[] { 1, 2, 4 });
                    }
                    else
                    {
                        MAUSL.KeepPhrase(new int[] { 1, 2, 6 });
                    }
                }
                else
                {
                    MAUSL.KeepPhrase(new int[] { 1, 2, 90 });
                }
                StartCoroutine(VN_FreeBoris("AwakeUntied", false));
                break;
        }
    }

    /// <summary>
    /// Same viewport handling and timings as VN_BorisAwakens. The status is written only after the
    /// video coroutine completes, followed by the animator refresh, closing all viewports,
    /// unlocking input and resuming the dialog paused by Corkscrew_1.
    /// </summary>
    private IEnumerator VN_FreeBoris(string newBorisState, bool asleep)
    {
        MAUSL.LockInputAndHideCursor();
        MAUInventoryManager.Instance.CurrentInventory.Show(false, 0f);
        if (MAUViewportManager.Instance.CurrentViewport.Name.Contains("Character"))
        {
            MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsController.LockShowButtons(true);
            yield return new WaitForSeconds(1.5f);
            MAUSL.CloseAllItemToUseWithWindows();
            yield return new WaitForSeconds(0.2f);
            yield return StartCoroutine(MAUSL.CloseViewportWithButtons_Coroutine());
            MAUSL.OpenViewport("Boris_VP", false, false, true);
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            MAUSL.CloseAllItemToUseWithWindows();
            yield return new WaitForSeconds(0.2f);
        }
        yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VN_FreeBoris", false, null));
        MAUSL.SetIncident("N07_BorisStatus", newBorisState, false);
        UpdateBorisAnimator();
        yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
        MAUSL.UnlockInputAndShowCursor();
        MAUDialogManager.Instance.Paused = false;
        MAUSL.SetProgressIncident("NP_MultipleBorisCorkscrew");
    }


    /// <summary>
    /// Places the dialog balloon at (200, 200) with a fixed width of 700 and the peak at the bottom
    /// right.
    /// </summary>
    public void N07_Boris_OnOpen_Corkscrew_2()
    {
        MAUSL.SetDialogPosition(200f, 200f);
        MAUDialogManager.Instance.FixedWidth = 700f;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomRight;
    }

    public void N07_Boris_OnOpen_Corkscrew_4()
    {
        MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(N07_Boris_OnOpen_Corkscrew_4_Ends));
    }

    public void N07_Boris_OnOpen_Corkscrew_4_Ends()
    {
        StartCoroutine(GoToN05WithPauline(false));
    }

    /// <summary>
    /// Public because N07_Boris also starts it. Button mode is set to Single before the 2 s wait
    /// that matches the fade. ending true stores N05_State "AllDone" and false stores
    /// "SinglePlayer"; N05_State is set before the scene opens.
    /// </summary>
    public IEnumerator GoToN05WithPauline(bool ending)
    {
        MAUSL.LockInputAndHideCursor();
        MAUWorld.Instance.Veil.FadeOut(2f, 0f);
        MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Single);
        yield return new WaitForSeconds(2f);
        if(ending)
        {
            MAUSL.SetIncident("N05_State", "AllDone", false);
        }
        else
        {
            MAUSL.SetIncident("N05_State", "SinglePlayer", false);
        }
        MAUSL.OpenScene("N05_CellDoor|0", false);
    }

    public void N07_Boris_OnOpen_Corkscrew_6()
    {
        MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(N07_Boris_OnOpen_Corkscrew_6_Ends));
    }

    public void N07_Boris_OnOpen_Corkscrew_6_Ends()
    {
        StartCoroutine(GoToN05WithPauline(true));
    }

    public void N07_Boris_OnOpen_Corkscrew_90()
    {
        EnableHotspotsAccordingBorisStatus();
    }

    public void N07_Boris_OnOpen_InfoTaupe_2()
    {
        // Nothing happens while the status is asleep. When awake, phrase 2 is skipped, the dialog
        // queue is flushed, and the N07_Boris component on this same GameObject is flagged before
        // the conversation loads, so its OnOpen takes the give-item path.
        if (MAUSL.CheckIncidentState("N07_BorisStatus", "AwakeTied") ||
            MAUSL.CheckIncidentState("N07_BorisStatus", "AwakeUntied"))
        {
            MAUSL.SkipDialogPhrase(new int[] { 2 });
            MAUDialogManager.Instance.FlushQueue();
            GetComponent<N07_Boris>().enterToGiveInfoTaupe = true;
            StartCoroutine(EnterToConversationToGiveItem());
        }
    }

    /// <summary>
    /// Keeps input locked for 1.5 s, closes the use-with windows, then waits for the conversation
    /// load to finish.
    /// </summary>
    private IEnumerator EnterToConversationToGiveItem()
    {
        MAUSL.LockInputAndHideCursor();
        yield return new WaitForSeconds(1.5f);
        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
        yield return StartCoroutine(MAUWorld.Instance.LoadConversation("Conv_N07_Boris"));
    }

    public void N07_Boris_Face()
    {
    }

    public void N07_Boris_Face_Enable_2()
    {
        // Both Asleep states keep phrase 2 and both Awake states keep phrase 4.
        switch (MAUSL.GetCurrentIncidentState("N07_BorisStatus"))
        {
            case "AsleepTied":
            case "AsleepUntied":
                MAUSL.KeepPhrase(new int[] { 2 });
                break;
            case "AwakeTied":
            case "AwakeUntied":
                MAUSL.KeepPhrase(new int[] { 4 });
                break;
        }
    }

    public void N07_Boris_Face_Enable_4()
    {
    }

    public void N07_Boris_Hands()
    {
    }

    public void N07_Boris_Hands_Enable_2()
    {
    }

    public void N07_Boris_Raddish()
    {
    }

    public void N07_Boris_Raddish_Enable_2()
    {
    }

    /// <summary>
    /// Always returns false. The this != null test relies on Unity's overloaded equality, which
    /// reports a destroyed component as null, so no coroutine is started on a destroyed object.
    /// Input is locked and viewports are closed either way.
    /// </summary>
    private bool ChangePlayer(GameEvent gameEvent, params object[] param)
    {
        MAUSL.LockInputAndHideCursor();
        MAUViewportManager.Instance.CloseAllViewports();
        if (this != null)
        {
            StartCoroutine(ChangeScene());
        }
        return false;
    }

    /// <summary>
    /// Waits 0.3 s after hiding the cursor, then fades out over 1 s and waits for that fade before
    /// opening the scene. The listener is removed only after the open call.
    /// </summary>
    private IEnumerator ChangeScene()
    {
        MAUWorld.Instance.UIController.Cursor.Hide();
        yield return new WaitForSeconds(0.3f);
        MAUWorld.Instance.Veil.FadeOut(1f, 0f);
        yield return new WaitForSeconds(1f);
        MAUWorld.Instance.OpenScene("N05_CellDoor|0", false);
        MAUMessaging.RemoveListener(GameEvent.ChangePlayer, ChangePlayer);
    }
}
