/*
 * Drives a cellar scene. On open it starts the music and ambience, puts the buttons in single mode
 * with player 2 in control, and then does one of two things: on the first open it plays the intro,
 * and otherwise it restores the wine box as open or closed from the lock hotspot's activation
 * count. Five tools in the box move their incidents between NotTaken and a taken state, and taking
 * one first returns the first tool found out of the box. An open corkscrew on John's hands leads
 * to the untie video, a conversation, and two chained outro coroutines that end by opening another
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class N06 : MonoBehaviour
{
    /// <summary>
    /// Integer incident fetched in N06_OnOpen and incremented by the Boris tool handler. The `as`
    /// cast leaves it null if the incident is not a MAUIncidentInteger, and that handler would then
    /// throw.
    /// </summary>
    private MAUIncidentInteger incidentUsedItemWithBorisTimes;

    /// <summary>
    /// Lenny walks to dummyLennyShow in the first outro, and its GameObject is also the rotation
    /// target there. He walks to dummyLennyHide during the second outro's fade.
    /// </summary>
    public Transform dummyLennyShow;
    public Transform dummyLennyHide;
    /// <summary>
    /// In the second outro Gines walks to Hide1 and the coroutine waits for him to arrive. He is
    /// then sent on to Hide2 without waiting.
    /// </summary>
    public Transform dummyGinesHide1;
    public Transform dummyGinesHide2;
    public MAUNonPlayer lenny;
    public MAUNonPlayer gines;
    public MAUNonPlayer johnStanding;
    public Sprite johnSprite;
    /// <summary>
    /// Indices 0 and 1 are used directly and each needs a Box_Open clip, so the array must hold at
    /// least two animations.
    /// </summary>
    public Animation[] wineBoxAnimation;
    /// <summary>
    /// When true, even the first open skips the intro and takes the restore branch.
    /// </summary>
    private bool SKIP_INTRO = false;

    /// <summary>
    /// Undoes what GoToGinesConversation sets, so a scene destroyed mid-conversation leaves neither
    /// click-to-exit disabled nor a callback on this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
        MAUMessaging.RemoveListener(
            GameEvent.ConversationViewportsClosed, new MAUMessaging.Callback(OnConversationEnds));
    }

    #region N06, escena principal

    public void N06_OnOpen()
    {
        MAUSL.PlaySound(MAUSoundType.Music, "N06_Gines", false, 0);
        MAUSL.PlaySound(MAUSoundType.Ambience, "Sotano", false);
        MAUSL.PlaySound(MAUSoundType.Ambience, "Ronquidos", false);

        // Cached here because N06_Boris_OnOpen_CorkscrewCapWineStopperSpoutFoilCutter_2 reads it
        // and assumes it is set.
        incidentUsedItemWithBorisTimes =
            MAUWorld.Instance.GetIncident("N06_UsedItemWithBorisTimes") as MAUIncidentInteger;

        MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Single);
        // Control goes to player 2, and the single player button shows johnSprite.
        MAUWorld.Instance.ChangePlayerControl(2);
        MAUInventoryManager.Instance.SetPlayerButtonSprite(2, johnSprite);

        // Only an OnOpen activation count of exactly 1 plays the intro. Any other count, or
        // SKIP_INTRO, fades in directly.
        if (MAUSL.GetActivatedTimes("OnOpen") == 1 && !SKIP_INTRO)
        {
            SetWineBoxStatus(false, false); // Por si carguin saved guardat
            StartCoroutine(N06_Intro());
        }
        else
        {
            MAUWorld.Instance.Veil.FadeIn(1.0f);
            MAUSL.UnlockInputAndShowCursor();
            // A lock activation count above zero means the box was broken open. It is shown at its
            // last frame, with no sound.
            if (MAUSL.GetActivatedTimes("BoxWine_Lock") > 0) {
                SetWineBoxStatus(true, false);
            } else {
                SetWineBoxStatus(false, false);
            }
        }

        // John_N is the model VN_JohnUnties enables when it swaps out the gagged one, so it starts
        // hidden here.
        MAUSL.DisableGameObject("John_N");
    }

    /// <summary>
    /// Input stays locked through the video, the 0.3-second fade start and a further 1-second wait.
    /// Only after that is NP_AfterIntro set as progress.
    /// </summary>
    private IEnumerator N06_Intro()
    {
        MAUSL.LockInputAndHideCursor();
        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VN_Intro"));
        MAUWorld.Instance.Veil.FadeIn(0.3f);
        yield return new WaitForSeconds(1.0f);
        MAUSL.UnlockInputAndShowCursor();
        MAUSL.SetProgressIncident("NP_AfterIntro");
    }

    public void N06_OnOpen_OnOpen()
    {
    }

    /// <summary>
    /// Opened swaps the single lock hotspot for the five tool hotspots, and closed does the
    /// reverse. With animated, Box_Open plays and a sound is played. Without it, both clips are set
    /// to normalizedTime 1 before playing, so the lid appears open at once. The closed branch only
    /// rewinds the clips to 0 and does not play them.
    /// </summary>
    private void SetWineBoxStatus(bool opened, bool animated)
    {
        if (opened) {
            if (animated) {
                wineBoxAnimation[0].Play();
                wineBoxAnimation[1].Play();
                MAUSL.PlaySoundOnce(MAUSoundType.FX, "N_ABRIR_CAJA_VINO", false);
            } else {
                wineBoxAnimation[0]["Box_Open"].normalizedTime = 1.0f; // Show animation lastframe
                wineBoxAnimation[1]["Box_Open"].normalizedTime = 1.0f;
                wineBoxAnimation[0].Play();
                wineBoxAnimation[1].Play();
            }
            MAUSL.DisableHotspot("BoxWine_Lock");
            MAUSL.EnableHotspot("BoxWine_BoxCap");
            MAUSL.EnableHotspot("BoxWine_BoxCorkscrew");
            MAUSL.EnableHotspot("BoxWine_BoxWineStopper");
            MAUSL.EnableHotspot("BoxWine_BoxSpout");
            MAUSL.EnableHotspot("BoxWine_BoxFoilCutter");
        } else {
            wineBoxAnimation[0]["Box_Open"].normalizedTime = 0.0f; // Hide animation
            wineBoxAnimation[1]["Box_Open"].normalizedTime = 0.0f;
            MAUSL.EnableHotspot("BoxWine_Lock");
            MAUSL.DisableHotspot("BoxWine_BoxCap");
            MAUSL.DisableHotspot("BoxWine_BoxCorkscrew");
            MAUSL.DisableHotspot("BoxWine_BoxWineStopper");
            MAUSL.DisableHotspot("BoxWine_BoxSpout");
            MAUSL.DisableHotspot("BoxWine_BoxFoilCutter");
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so with a time scale of zero input stays locked.
    /// </summary>
    private IEnumerator LockInputForSeconds(float seconds)
    {
        MAUSL.LockInputAndHideCursor();
        yield return new WaitForSeconds(seconds);
        MAUSL.UnlockInputAndShowCursor();
    }

    #endregion

    #region N06_JohnSprite, delimitadors

    public void N06_JohnSprite() { }
    public void N06_JohnSprite_OnOpen() 
    {
        // Each of the three corkscrew actions on John is enabled only while N00_Corkscrew is in
        // any state other than Closed.
        MAUSL.HotspotActionEnabled("Corkscrew", "JohnSprite_Blindfold", !MAUSL.CheckIncidentState("N00_Corkscrew", "Closed"), false);
        MAUSL.HotspotActionEnabled("Corkscrew", "JohnSprite_Gag", !MAUSL.CheckIncidentState("N00_Corkscrew", "Closed"), false);
        MAUSL.HotspotActionEnabled("Corkscrew", "JohnSprite_Feet", !MAUSL.CheckIncidentState("N00_Corkscrew", "Closed"), false);
    }

    public void N06_JohnSprite_Blindfold() { }
    public void N06_JohnSprite_Blindfold_Enable_2() { } // No intentis treurem la venda mentre camino som robots...
    public void N06_JohnSprite_Blindfold_Corkscrew_2() { } // No intentis treurem la venda mentre camino som robots...

    public void N06_JohnSprite_Gag() { }
    public void N06_JohnSprite_Gag_Enable_2() { } // No intentis treurem la mordassa mentre camino som robots...
    public void N06_JohnSprite_Gag_Corkscrew_90() 
    { 
        // Inserts text-only row 2 of the JohnSprite Blindfold Corkscrew entry rather than a line
        // of its own. N06_JohnSprite_Feet_Corkscrew_90 does the same.
        MAUSL.InsertRowsTextOnly("N06", "JohnSprite", "Blindfold", "Corkscrew", 2);
    } // No intentis treurem la mordassa mentre camino som robots...

    public void N06_JohnSprite_Hands() { }
    public void N06_JohnSprite_Hands_Enable_2() 
    { 
        // Phrase 2 is kept only when the hands' activation count is above 1. On a count of 1
        // nothing is called here.
        if (MAUSL.GetActivatedTimes("JohnSprite_Hands") > 1) {
            MAUSL.KeepPhrase(2);
        }
    } // No intentis agafar una ampolla mentre camino som robots...   
    public void N06_JohnSprite_Hands_Enable_4() { } // No intentis agafar una ampolla mentre camino som robots...  
    public void N06_JohnSprite_Hands_FoilCutter_2() { } // No intentis agafar una ampolla mentre camino som robots...  
    public void N06_JohnSprite_Hands_Spout_2() { } // No intentis agafar una ampolla mentre camino som robots...  
    public void N06_JohnSprite_Hands_Corkscrew_2() 
    { 
        // The corkscrew's state picks the reply. Closed keeps phrase 2, and OpenCork keeps phrase
        // 4. OpenKnife skips rows 2 and 4 and starts the untie sequence. Any other state skips
        // both rows without starting it.
        string state = MAUSL.GetCurrentIncidentState("N00_Corkscrew");
        switch (state) {
        case "Closed":
            MAUSL.KeepPhrase(2); // No intentis tocar el matxet mentre camino som robots...
            break;
        case "OpenCork":
            MAUSL.KeepPhrase(4); // No intentis punxar res mentre camino som robots...
            break;
        case "OpenKnife":
            MAUSL.SkipDialogPhrase(2, 4);
            this.StartCoroutine(VN_JohnUnties());
            break;
        default:
            MAUSL.SkipDialogPhrase(2, 4);
            break;
        }
    }
    public void N06_JohnSprite_Hands_Corkscrew_4() { } // No intentis punxar res mentre camino som robots...
    

    public void N06_JohnSprite_Feet() { }
    public void N06_JohnSprite_Feet_Enable_2() { } // No intentis traure el matxet mentre camino som robots...
    public void N06_JohnSprite_Feet_Corkscrew_90() 
    { 
        MAUSL.InsertRowsTextOnly("N06", "JohnSprite", "Blindfold", "Corkscrew", 2);
    } // No intentis punxar res mentre camino som robots...

    public void N06_JohnSprite_Pockets() { }
    public void N06_JohnSprite_Pockets_Enable_2() { } // No intentis agafar un inventari mentre camino som robots...
    public void N06_JohnSprite_Pockets_Enable_4() { } // No intentis agafar un menú mentre camino som robots...

    /// <summary>
    /// Swaps the gagged model for John_N, hides the inventory and waits 1.5 s. It then locks the
    /// inventory and fades out while viewports close and VN_JohnUnties plays. The inventory lock is
    /// lifted before the 0.3 s fade-in, but input stays locked. Conv_N06_GinesCell_OnOpen is what
    /// unlocks it once the conversation opens.
    /// </summary>
    IEnumerator VN_JohnUnties()
    {
        MAUSL.DisableGameObject("John_N_Idle_Amordazado");
        MAUSL.EnableGameObject("John_N");
        MAUSL.LockInputAndHideCursor();
        MAUInventoryManager.Instance.CurrentInventory.Show(false);
		yield return new WaitForSeconds(1.5f);
        MAUInventoryManager.Instance.Lock = true;
        MAUWorld.Instance.Veil.FadeOut(0.3f);
        yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VN_JohnUnties"));
        MAUInventoryManager.Instance.Lock = false;
        MAUWorld.Instance.Veil.FadeIn(0.3f);
        yield return new WaitForSeconds(0.3f);
        GoToGinesConversation();
    }

    #endregion

    #region N06_BoxWine, delimitadors

    public void N06_BoxWine() { }
    /// <summary>
    /// Restores the opened lid without animation. Each tool sprite is enabled only while its
    /// incident is NotTaken, so a tool that is out is not drawn in the box.
    /// </summary>
    public void N06_BoxWine_OnOpen() 
    {
        if (MAUSL.GetActivatedTimes("BoxWine_Lock") > 0) {
            SetWineBoxStatus(true, false);
        }
        if (MAUSL.CheckIncidentState("N00_Cap", "NotTaken")) {
            MAUSL.EnableGameObject("BoxWine_Cap");
        } else {
            MAUSL.DisableGameObject("BoxWine_Cap");
        }
        if (MAUSL.CheckIncidentState("N00_Corkscrew", "NotTaken")) {
            MAUSL.EnableGameObject("BoxWine_Corkscrew");
        } else {
            MAUSL.DisableGameObject("BoxWine_Corkscrew");
        }
        if (MAUSL.CheckIncidentState("N00_WineStopper", "NotTaken")) {
            MAUSL.EnableGameObject("BoxWine_WineStopper");
        } else {
            MAUSL.DisableGameObject("BoxWine_WineStopper");
        }
        if (MAUSL.CheckIncidentState("N00_FoilCutter", "NotTaken")) {
            MAUSL.EnableGameObject("BoxWine_FoilCutter");
        } else {
            MAUSL.DisableGameObject("BoxWine_FoilCutter");
        }
        if (MAUSL.CheckIncidentState("N00_Spout", "NotTaken")) {
            MAUSL.EnableGameObject("BoxWine_Spout");
        } else {
            MAUSL.DisableGameObject("BoxWine_Spout");
        }
    }

    public void N06_BoxWine_Lock() { }
    /// <summary>
    /// Opens the lid with animation and sound and locks input for 2 seconds. NP_N06OpenWineBox is
    /// set as progress at once, without waiting for the lock to end.
    /// </summary>
    public void N06_BoxWine_Lock_Enable_90() //No tinc el material idoni però crec que podria trencar el pany.
    {
        SetWineBoxStatus(true, true);
        StartCoroutine(LockInputForSeconds(2));
        MAUSL.SetProgressIncident("NP_N06OpenWineBox");
    }

    public void N06_BoxWine_BoxCap() { }
    public void N06_BoxWine_BoxCap_Enable_2() //No veig res
    {
        // Rows 2 and 4 are skipped because InteractWithWineHotspot either takes the cap silently
        // or inserts its own empty-slot row.
        MAUSL.SkipDialogPhrase(2, 4);
        InteractWithWineHotspot("Cap");
    }
    public void N06_BoxWine_BoxCap_Enable_4() { } //No veig res
    public void N06_BoxWine_BoxCap_Cap_2() //No necessito aquesta tapa.
    {
        // Only row 2 is skipped. ReturnCurrentWineItem inserts the BoxCap Cap row 2 text itself,
        // but only when a tool is actually out.
        MAUSL.SkipDialogPhrase(2);
        StartCoroutine(ReturnCurrentWineItemWithoutTakeAnother()); 
    }

    public void N06_BoxWine_BoxCorkscrew() { }
    public void N06_BoxWine_BoxCorkscrew_Enable_90() 
    {
        InteractWithWineHotspot("Corkscrew");
    }
    public void N06_BoxWine_BoxCorkscrew_Corkscrew_90() //No tinc la curiositat ni el morbo de veure què hi ha dins
    { 
        // Using a tool on its own slot puts back the tool that is out without taking another. The
        // same pattern follows for the other three tools.
        StartCoroutine(ReturnCurrentWineItemWithoutTakeAnother()); 
    }

    public void N06_BoxWine_BoxWineStopper() { }
    public void N06_BoxWine_BoxWineStopper_Enable_90()
    {
        InteractWithWineHotspot("WineStopper");
    }
    public void N06_BoxWine_BoxWineStopper_WineStopper_90() //No li trobaré ni la utilitat clàssica ni una alternativa
    { 
        StartCoroutine(ReturnCurrentWineItemWithoutTakeAnother()); 
    }

    public void N06_BoxWine_BoxSpout() { }
    public void N06_BoxWine_BoxSpout_Enable_90()
    {
        InteractWithWineHotspot("Spout");
    }
    public void N06_BoxWine_BoxSpout_Spout_90()  //No sé què fer amb això.
    { 
        StartCoroutine(ReturnCurrentWineItemWithoutTakeAnother()); 
    }

    public void N06_BoxWine_BoxFoilCutter() { }
    public void N06_BoxWine_BoxFoilCutter_Enable_90()
    {
        InteractWithWineHotspot("FoilCutter");
    }
    public void N06_BoxWine_BoxFoilCutter_FoilCutter_90() 
    { 
        StartCoroutine(ReturnCurrentWineItemWithoutTakeAnother());
    }

    /// <summary>
    /// The incident name is N00_ plus itemName, and the object is BoxWine_ plus itemName, so
    /// itemName must match both suffixes. A NotTaken tool is taken, and otherwise the empty-slot
    /// line is said.
    /// </summary>
    private void InteractWithWineHotspot( string itemName )
    {
        if (MAUSL.CheckIncidentState("N00_" + itemName, "NotTaken")) {
            GetWineItem(itemName);
        } else {
            SayEmptyPlacePhrase();
        }
    }

    /// <summary>
    /// Returns any tool already out, then starts the take, so the return and take coroutines run at
    /// the same time. The new tool is still NotTaken here, so it is never the one returned. The
    /// corkscrew goes to Closed rather than Taken, which is the state the JohnSprite handlers test.
    /// Example: Spout sets N00_Spout to Taken and shrinks BoxWine_Spout.
    /// </summary>
    private void GetWineItem( string itemName )
    {
        ReturnCurrentWineItem();
        MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
        // Play the take procedure.
        StartCoroutine(TakeWineObject(
            "N00_" + itemName, 
            (itemName == "Corkscrew") ? "Closed" : "Taken", 
            "BoxWine_" + itemName));
    }

    private void ReturnCurrentWineItem()
    {
        // Checks in the fixed order Cap, Corkscrew, WineStopper, Spout, FoilCutter and keeps the
        // first tool not in NotTaken. If two were out, only that first one is returned.
        string itemName = string.Empty;
        if (!MAUSL.CheckIncidentState("N00_Cap", "NotTaken")) {
            itemName = "Cap";
        } else if (!MAUSL.CheckIncidentState("N00_Corkscrew", "NotTaken")) {
            itemName = "Corkscrew";
        } else if (!MAUSL.CheckIncidentState("N00_WineStopper", "NotTaken")) {
            itemName = "WineStopper";
        } else if (!MAUSL.CheckIncidentState("N00_Spout", "NotTaken")) {
            itemName = "Spout";
        } else if (!MAUSL.CheckIncidentState("N00_FoilCutter", "NotTaken")) {
            itemName = "FoilCutter";
        }
        // If any item selected, do the reverse animation and lose it
        if (itemName != string.Empty) {
            StartCoroutine(LeaveWineObject(
                "N00_" + itemName, 
                "NotTaken", 
                "BoxWine_" + itemName));
            // The same BoxCap Cap row 2 text is inserted whichever tool is returned.
            MAUSL.InsertRowsTextOnly("N06", "BoxWine", "BoxCap", "Cap", 2);
        }
    }
    /// <summary>
    /// Returns the tool that is out, waits 2 seconds and then closes the item-to-use-with windows.
    /// The windows close even if no tool was out.
    /// </summary>
    private IEnumerator ReturnCurrentWineItemWithoutTakeAnother()
    {
        ReturnCurrentWineItem();
        yield return new WaitForSeconds(2);
        MAUSL.CloseAllItemToUseWithWindows();
    }

    private void SayEmptyPlacePhrase()
    {
        // The first empty-slot use, while N00_UseAnyWineTool is No, inserts row 2 and sets the
        // incident to Yes. Any other state inserts row 4.
        if (MAUSL.CheckIncidentState("N00_UseAnyWineTool", "No")) {
            MAUSL.InsertRowsTextOnly("N06", "BoxWine", "BoxCap", "Enable", 2);
            MAUSL.SetIncident("N00_UseAnyWineTool", "Yes", false);// 2 - No veig res
        } else {
            MAUSL.InsertRowsTextOnly("N06", "BoxWine", "BoxCap", "Enable", 4);
        } // 4 - No veig res
    }

    /// <summary>
    /// Locks input, resets the object to scale 1, enables it and tweens it to zero over aniTime.
    /// The incident is set right after the tween starts, not after it ends. The tween counts as
    /// finished once its enabled flag turns false, checked each frame. Then the object is disabled,
    /// the optional progress incident is set, and input unlocks after 2.1 s. A missing object skips
    /// the tween and disable, but the incident still changes. With the default 0.2 the lock lasts
    /// about 2.3 s.
    /// </summary>
    private IEnumerator TakeWineObject(string incidentName, string incidentState, string nameGO, string progressIncident = null, float aniTime = 0.2f)
    {
        MAUSL.LockInputAndHideCursor();
        GameObject go = MAUWorld.Instance.GetGameObject(nameGO);
        Tweener tween = null;
        if (go != null) {
            // De-scale the sprite and enable it.
            go.transform.localScale = Vector3.one;
            MAUSL.EnableGameObject(go);
            tween = TweenScale.Begin(go, aniTime, Vector3.zero, null);
        }
        MAUSL.SetIncident(incidentName, incidentState, false);
        // Wait until a first slide of the final animation, and disable it. And set progress incident after it.
        if (tween != null) {
            while (tween.enabled) {
                yield return null; // While the animation is not finished, we wait.
            }
        }
        // Disable GO.
        if (go != null) {
            MAUSL.DisableGameObject(go);
        }
        // Open progress incident if exists
        if (progressIncident != null) {
            MAUSL.SetProgressIncident(progressIncident);
        }
        yield return new WaitForSeconds(2.1f);
        MAUSL.UnlockInputAndShowCursor();
    }

    /// <summary>
    /// Mirrors TakeWineObject, but the object grows from zero to scale one and stays enabled, so
    /// the tool is shown back in the box. No progress incident is set.
    /// </summary>
    private IEnumerator LeaveWineObject(string incidentName, string incidentState, string nameGO, float aniTime = 0.2f)
    {
        MAUSL.LockInputAndHideCursor();
        GameObject go = MAUWorld.Instance.GetGameObject(nameGO);
        Tweener tween = null;
        if (go != null) {
            // De-scale the sprite and enable it.
            go.transform.localScale = Vector3.zero;
            MAUSL.EnableGameObject(go);
            //resize to 1 in order to gain the duration in seconds in that tween.
            tween = TweenScale.Begin(go, aniTime, Vector3.one, null);  
        }
        MAUSL.SetIncident(incidentName, incidentState, false); 
        // Wait until a first slide of the final animation, and disable it.
        if (tween != null) {
            while (tween.enabled) {
                yield return null; // While the animation is not finished, we wait.
            }
        }
        yield return new WaitForSeconds(2.1f);
        MAUSL.UnlockInputAndShowCursor();
    }
    #endregion

    #region N06_Kegs, delimitadors

    public void N06_Kegs() { }
    public void N06_Kegs_OnOpen() 
    { 
    }
    public void N06_Kegs_OnOpen_Enable_2() 
    { 
    }

    #endregion

    #region N06_Boris, delimitadors

    public void N06_Boris() { }
    public void N06_Boris_OnOpen() 
    { 
    }
    public void N06_Boris_OnOpen_Enable_2() 
    { 
    }

    public void N06_Boris_OnOpen_CorkscrewCapWineStopperSpoutFoilCutter_2() 
    {
        // Phrase 2 is kept only when IncrementValue(1) returns 1. Every other result keeps phrase
        // 4.
        if (incidentUsedItemWithBorisTimes.IncrementValue(1) == 1) {
            MAUSL.KeepPhrase(2); // No sé si això serveix de res
        } else {
            MAUSL.KeepPhrase(4); // No no no... gep el meva amor!        
        }
    }
    public void N06_Boris_OnOpen_CorkscrewCapWineStopperSpoutFoilCutter_4() 
    {
    }

    #endregion

    #region N06_Gines, delimitadors

    public void N06_Gines() { }
    public void N06_Gines_OnOpen() 
    { 
    }
    public void N06_Gines_OnOpen_Enable_2() 
    { 
    }
    public void N06_Gines_OnOpen_CorkscrewCapWineStopperSpoutFoilCutter_2() 
    {
    }
    public void N06_Gines_OnOpen_CorkscrewCapWineStopperSpoutFoilCutter_4() 
    {
    }
    /// <summary>
    /// Registers OnConversationEnds before loading the conversation. Click-to-exit is turned off so
    /// a click cannot end it, and OnConversationEnds and OnDestroy turn it back on.
    /// </summary>
    private void GoToGinesConversation()
    {
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, new MAUMessaging.Callback(OnConversationEnds), true);
        MAUSL.Conv_Load("Conv_N06_GinesCell");

        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
    }

    /// <summary>
    /// Restores click-to-exit first, so later conversations do not inherit the disabled setting,
    /// then starts the first outro.
    /// </summary>
    private bool OnConversationEnds(GameEvent gameEvent, object[] param)
    {
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
        StartCoroutine(N06Outro_0());
        return false;// remove listener
    }
    #endregion

    #region N06Outro, delimiters
    
    /// <summary>
    /// Plays VN_KillMe and walks Lenny to dummyLennyShow. It then adds a MAURotateGO with Lenny as
    /// source and that dummy as target, and waits each frame until the component disables itself.
    /// Finally it opens GinesLeavesCell. Input stays locked through all of this method.
    /// </summary>
    private IEnumerator N06Outro_0()
    {
        MAUSL.LockInputAndHideCursor();
        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VN_KillMe"));
        yield return StartCoroutine(lenny.MoveTo_Coroutine(dummyLennyShow.position));
        MAURotateGO rotateLenny = lenny.gameObject.AddComponent<MAURotateGO>();
        rotateLenny.m_sourceGO = lenny.gameObject;
        rotateLenny.m_targetGO = dummyLennyShow.gameObject;
        // Wait until finish.
        while (rotateLenny.enabled) {
            yield return null; 
        }
        MAUSL.OpenHotspot("GinesLeavesCell");
    }
    /// <summary>
    /// Runs while row 25 has the dialog paused. Gines walks to the first hide point, and the
    /// coroutine waits for that before sending both characters on. The Ronquidos ambience and the
    /// veil fade over 3 s, and Gines' agent is stopped after 5 s. The dialog is then unpaused and
    /// advanced three rows at 3, 2 and 1.5 s gaps, before the final video and the jump to
    /// N03_Hall|0.
    /// </summary>
    private IEnumerator N06Outro_1()
    {
        // Using AI activate the animation so i put a delay on it
        yield return new WaitForSeconds(1);
        yield return StartCoroutine(gines.MoveTo_Coroutine(dummyGinesHide1.position));
        // Not awaited, so Gines and Lenny walk at the same time while the fades run.
        gines.MoveTo(dummyGinesHide2.position);
        lenny.MoveTo(dummyLennyHide.position);
        MAUSL.FadeSound(MAUSoundType.Ambience, "Ronquidos", 0, 3);
        MAUWorld.Instance.Veil.FadeOut(3);
        yield return new WaitForSeconds(5);
        gines.Agent.Stop(); // Important stop him
        MAUDialogManager.Instance.Paused = false;
        yield return new WaitForSeconds(3); 
        MAUSL.GoToNextDialogRow();
        yield return new WaitForSeconds(2); 
        MAUSL.GoToNextDialogRow();
        yield return new WaitForSeconds(1.5f); 
        MAUSL.GoToNextDialogRow();
        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VN_LennySeesNoBoris"));
        MAUSL.SetIncident("N00_Corkscrew", "NotTaken", false); // Com que mai es pot recuperar el matxet
        MAUSL.OpenScene("N03_Hall|0");
    }
    public void N06_GinesLeavesCell()
    {
    }

    public void N06_GinesLeavesCell_OnOpen()
    {        
    }

    /// <summary>
    /// Rows 10, 12, 20 and 22 pin the balloon at (100, 100) with width 600 and a bottom-left peak.
    /// Row 24 uses the same width and peak at (150, 200).
    /// </summary>
    public void N06_GinesLeavesCell_OnOpen_Enable_10() 
    { 
        MAUSL.SetDialogPosition(100, 100);
        MAUDialogManager.Instance.FixedWidth = 600;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomLeft;
    }

    public void N06_GinesLeavesCell_OnOpen_Enable_12()  
    {
        MAUSL.SetDialogPosition(100, 100);
        MAUDialogManager.Instance.FixedWidth = 600;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomLeft;
    }
    public void N06_GinesLeavesCell_OnOpen_Enable_20() 
    {
        MAUSL.SetDialogPosition(100, 100);
        MAUDialogManager.Instance.FixedWidth = 600;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomLeft;
    }
    public void N06_GinesLeavesCell_OnOpen_Enable_22() 
    {
        MAUSL.SetDialogPosition(100, 100);
        MAUDialogManager.Instance.FixedWidth = 600;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomLeft;
    }
    public void N06_GinesLeavesCell_OnOpen_Enable_24() 
    {
        MAUSL.SetDialogPosition(150, 200);
        MAUDialogManager.Instance.FixedWidth = 600;
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomLeft;
    }
    public void N06_GinesLeavesCell_OnOpen_Enable_25() 
    {
        // Pauses the dialog and hides the balloon. N06Outro_1 unpauses it and advances the rows
        // itself.
        MAUDialogManager.Instance.Paused = true;
        MAUSL.BallonDialogHide();
        StartCoroutine(N06Outro_1());
    }
    public void N06_GinesLeavesCell_OnOpen_Enable_30() 
    {
    }
    public void N06_GinesLeavesCell_OnOpen_Enable_32() 
    {
    }
    public void N06_GinesLeavesCell_OnOpen_Enable_34() 
    {
    }
    #endregion
}
