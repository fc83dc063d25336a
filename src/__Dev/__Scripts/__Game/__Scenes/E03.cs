/*
 * Drives one scene's hotspots, dialog rows and short scripted sequences through public methods
 * named by scene, hotspot, action and row, many of them empty. On open, incident states decide
 * which exits, hotspots and objects are active, and the two Ursus counters are cached for the
 * Ursus dialog. Scripted flows lock input, run a coroutine (video, walk or timer), then unlock
 * input and advance or close the dialog. The monastery flow adds message listeners and keeps at
 * most one pending row timer in monasteryCoroutine.
 */
using UnityEngine;
using System.Collections;

public class E03 : MonoBehaviour {

    /* ********************************************************
       * PUBLIC VARIABLES                                   *
       ******************************************************** */
    public GameObject ExitE07Hotspot;
    public GameObject UrsusHotspot;

    /* ********************************************************
       * PRIVATE VARIABLES                                  *
       ******************************************************** */
    // Incidents
    private MAUIncidentInteger incidentE03_UrsusTimes;
    private MAUIncidentInteger incidentE01_UrsusTimes;
    /// <summary>
    /// Private and not assigned in this class, so it stays false; when true, E03_OnOpen re-enables
    /// Ursus after the incident branches have run.
    /// </summary>
    private bool DEBUG_E03; // Enables Ursus in E03 just for debugging

    // Monastery dialog row coroutine
    private Coroutine monasteryCoroutine;

    // --------------------------------------------
    // SCENE COMPONENTS
    // --------------------------------------------

    public void E03_OnOpen () {
        
        // Play ambient sound
        MAUSL.FadeSound (MAUSoundType.Ambience, "Ambiente_Ventisca", 0.5f, 1.0f);
        // The exit methods fade this same "Ambiente_Ventisca" ambience back to 0.0, so the sound
        // name must match in every place.
        MAUSL.PanSound (MAUSoundType.Ambience, "Ambiente_Ventisca", -1.0f);

        // Fade in
        MAUWorld.Instance.Veil.FadeIn (0.3f);
        
        // Scene state depends on whether the types were given to Ezequiel
        if (MAUSL.CheckIncidentState ("E05_Ezequiel_ManyTypes", "NotGiven")) {

            // Enable scene exits
            MAUSL.EnableHotspot ("ExitE04");
            MAUSL.EnableHotspot ("ExitE05");
            
            // Block Ezequiel room
            MAUSL.DisableHotspot ("EzequielRoom");
            
            // Disable Ursus
            MAUSL.DisableHotspot("Ursus"); 
            MAUSL.DisableGameObject("Ursus_Scriptorium_Principal", false);

        } else {
            
            // Block scene exits
            MAUSL.DisableHotspot ("ExitE04");
            // Any state other than exactly NotGiven lands here, so an unexpected value also blocks
            // the exits and shows Ursus with music.
            MAUSL.DisableHotspot ("ExitE05");
            
            // Unblock Ezequiel room
            MAUSL.EnableHotspot ("EzequielRoom");
            
            // Enable Ursus
            MAUSL.EnableHotspot("Ursus");
            MAUSL.EnableGameObject("Ursus_Scriptorium_Principal");

            // Play music
            MAUSL.PlaySound(MAUSoundType.Music, "Ursus", false, 0.0f);
        }
        
        // Monastery hotspot and final exit
        if (MAUSL.CheckIncidentState ("E05_Ezequiel_InfoWinInfoGreg", "NotDone")) {
            
            // Block final exit
            MAUSL.DisableHotspot ("ExitE07");
            
            // Enable monastery hotspot
            MAUSL.EnableHotspot("Monastery");
            
        } else {

            // Enable final exit
            MAUSL.EnableHotspot("ExitE07");
            
            // Block monastery hotspot
            MAUSL.DisableHotspot ("Monastery");
        }

        // Get Ursus incidents
        incidentE03_UrsusTimes = MAUWorld.Instance.GetIncident ("E03_UrsusTimes") as MAUIncidentInteger;
        // Both counters are fetched on every open; E03_Ursus_OnOpen_Enable_2 chooses which one to
        // increment from the current scene name.
        incidentE01_UrsusTimes = MAUWorld.Instance.GetIncident ("E01_UrsusTimes") as MAUIncidentInteger;

        // Debug -----------------------------------
        if (DEBUG_E03) {
            // Placed after the incident branch so it overrides a DisableHotspot/DisableGameObject
            // done there.
            MAUSL.EnableHotspot("Ursus");
            MAUSL.EnableGameObject("Ursus_Scriptorium_Principal");
        }
    }
    /// <summary>
    /// Row 90 replaces AllIsDone with AllIsDoneAndExitFromE02, so this check and the one in
    /// Enable_2 see AllIsDone at most until row 90 has run.
    /// </summary>
    public void E03_OnOpen_OnOpen () {

        // Autosave
        if (!MAUSL.CheckIncidentState ("E02_ToribioPuzle", "AllIsDone")) {
            MAUSavedGamesManager.Instance.AutoSaveSceneChanged ();
        }
    }

    /// <summary>
    /// Input is unlocked in every case; only when the puzzle state isn't AllIsDone are phrases 2
    /// and 90 passed to SkipDialogPhrase and the player walked to the entry dummy for the previous
    /// scene, and a previous scene other than E02_Toribio or E04_Gines gets no walk.
    /// </summary>
    public void E03_OnOpen_OnOpen_Enable_2 () { // Unblock character and show cursor
        MAUSL.UnlockInputAndShowCursor ();
        
        if (!MAUSL.CheckIncidentState ("E02_ToribioPuzle", "AllIsDone")) {

            // Skip phrases
            MAUSL.SkipDialogPhrase (new int[] {2, 90});
            
            // Move dummy
            if (MAUWorld.Instance.PreviousLoadedScene == "E02_Toribio") {
                MAUSL.Character_Goto ("PLAYER", "DummyEntersFromE02", null);
            } else if (MAUWorld.Instance.PreviousLoadedScene == "E04_Gines") {
                MAUSL.Character_Goto ("PLAYER", "DummyEntersFromE04", null);
            }
        }
    }
    
    /// <summary>
    /// Input stays locked until SpyToribioForKeys has played the video; the new incident state
    /// stops the AllIsDone checks from matching again.
    /// </summary>
    public void E03_OnOpen_OnOpen_Enable_90 () {
        MAUSL.LockInputAndHideCursor ();
        
        // Update incident value
        MAUSL.SetIncident ("E02_ToribioPuzle", "AllIsDoneAndExitFromE02", false);
        StartCoroutine (SpyToribioForKeys());
    }
    
    private IEnumerator SpyToribioForKeys() {
        // Yielding on the viewport coroutine delays the unlock and the progress incident until the
        // video coroutine completes.
        yield return StartCoroutine (MAUSL.OpenVideoViewport_Coroutine ("VE_ToribioBook", false, false, true, true));
        
        // Unlock input and show cursor
        MAUSL.UnlockInputAndShowCursor ();
        
        // Progress incident
        MAUSL.SetProgressIncident ("EP_MultipleToribioThiefTypeEInfoPeriscope");
    }

    public void E03_Ursus () {}
    /// <summary>
    /// The check on CurrentLoadedScene lets the same handler serve Ursus in E01_Library, where the
    /// listed item actions on Ursus_OnOpen and Ursus_Neck are switched off; in any other scene they
    /// are switched on.
    /// </summary>
    public void E03_Ursus_OnOpen () {

        // Enable item actions on Ursus except in the library
        bool actionsEnabled = MAUWorld.Instance.CurrentLoadedScene != "E01_Library";
        MAUSL.HotspotActionEnabled("Compass", "Ursus_OnOpen", actionsEnabled, false);
        MAUSL.HotspotActionEnabled("Whip", "Ursus_OnOpen", actionsEnabled, false);
        MAUSL.HotspotActionEnabled("RopeWhip", "Ursus_OnOpen", actionsEnabled, false);
        MAUSL.HotspotActionEnabled("Rope", "Ursus_OnOpen", actionsEnabled, false);
        MAUSL.HotspotActionEnabled("KeyScriptorium", "Ursus_OnOpen", actionsEnabled, false);
        MAUSL.HotspotActionEnabled("Whip", "Ursus_Neck", actionsEnabled, false);
        MAUSL.HotspotActionEnabled("RopeWhip", "Ursus_Neck", actionsEnabled, false);
        MAUSL.HotspotActionEnabled("Rope", "Ursus_Neck", actionsEnabled, false);
    }
    public void E03_Ursus_OnOpen_Enable_2 () {
        
        // Only first time
        if (MAUWorld.Instance.CurrentLoadedScene == "E03_Corridor") {
            // The result of IncrementValue is compared with 1, so phrase 2 is kept only when the
            // counter yields 1; every other result flushes the dialog queue instead.
            if (incidentE03_UrsusTimes.IncrementValue (1) == 1) {
                MAUSL.KeepPhrase (new int[] {2});
            } else {
                MAUDialogManager.Instance.FlushQueue();
            }
        } else { // E01, Library (beware with counts)
            // Every scene other than E03_Corridor uses the E01 counter: results 1 and 2 keep
            // phrases 4 and 6 in turn, and each later visit picks one at random.
            switch (incidentE01_UrsusTimes.IncrementValue (1)) {
            case 1: 
                MAUSL.KeepPhrase (new int[] {4});
                break;
            case 2: 
                MAUSL.KeepPhrase (new int[] {6});
                break;
            default:
                // Random.Range with ints excludes the upper bound, giving 1 to 99; values 51 to 99
                // (49 of 99) keep phrase 4 and 1 to 50 (50 of 99) keep phrase 6.
                if (Random.Range (1, 100) > 50) {
                    MAUSL.KeepPhrase (new int[] {4});
                } else {
                    MAUSL.KeepPhrase (new int[] {6});
                }
                break;
            }
        }
    }

    public void E03_Ursus_OnOpen_Enable_4 () {}
    public void E03_Ursus_OnOpen_Enable_6 () {}
    public void E03_Ursus_OnOpen_Compass_2 () {}
    public void E03_Ursus_OnOpen_WhipRopeWhipRope_2 () {}
    public void E03_Ursus_OnOpen_KeyScriptorium_2 () {}
    
    public void E03_Ursus_Eye () {}
    public void E03_Ursus_Eye_Enable_2 () {}
    public void E03_Ursus_Eye_Enable_4 () {}
    public void E03_Ursus_Eye_Enable_6 () {}
    public void E03_Ursus_Eye_Enable_8 () {}
    public void E03_Ursus_Eye_Glasses_2 () {}
    
    public void E03_Ursus_Neck () {}
    public void E03_Ursus_Neck_Enable_2 () {}
    public void E03_Ursus_Neck_Enable_4 () {}
    public void E03_Ursus_Neck_WhipRopeWhipRope_2 () {}
    
    public void E03_Ursus_Hand () {}
    public void E03_Ursus_Hand_Enable_2 () {}

    public void E03_Window () {}
    public void E03_Window_OnOpen () {}
    public void E03_Window_OnOpen_Enable_2 () {}

    // --------------------------------------------
    // ITEMS
    // --------------------------------------------
    public void E03_Window_Window () {}
    public void E03_Window_Window_ReelCompassSaltChiselGlassesRopeWhipRopeWhipSilverPlaqueMouldTypeEManyTypesKeyScriptorium_2 () {
        // Same split as the Ursus handler: 49 of 99 draws keep phrase 2, the other 50 keep phrase
        // 4.
        if (Random.Range (1, 100) > 50) {
            MAUSL.KeepPhrase (new int[] {2});
        } else {
            MAUSL.KeepPhrase (new int[] {4});
        }
    }
    public void E03_Window_Window_ReelCompassSaltChiselGlassesRopeWhipRopeWhipSilverPlaqueMouldTypeEManyTypesKeyScriptorium_4 () {}

    public void E03_Window_Window_Periscope_2 () {
        // Checks run in order and the first match wins; for example, with FirstTime the state
        // becomes NextTimes and rows 3 and 4 play, so later uses fall through to the puzzle,
        // office or default checks. All branches but the first and last keep row 3, which overlaps
        // the spy video.
        if (MAUSL.CheckIncidentState ("E00_Periscope", "TakenNotPlaque")) {
            MAUSL.KeepPhrase (new int[] {2});

        } else if (MAUSL.CheckIncidentState ("E00_InfoThiefTear", "NotAvailable")) {
            MAUSL.KeepPhrase (new int[] {3});
            
        } else if (MAUSL.CheckIncidentState ("E03_WindowPeriscopeTimes", "FirstTime")) {
            MAUSL.SetIncident ("E03_WindowPeriscopeTimes", "NextTimes", false);
            MAUSL.KeepPhrase (new int[] {3, 4});
            
        } else if (MAUSL.CheckIncidentState ("E02_ToribioPuzle", "NotAllIsDone")) {

            MAUSL.KeepPhrase (new int[] {3, 6});
            
        } else if (MAUSL.CheckIncidentState ("E02_ToribioInScreen", "Yes")) { // In Toribio's office?
            MAUSL.KeepPhrase (new int[] {3, 8});
            
        } else { // Normal
            MAUSL.KeepPhrase (new int[] {10});
        }
    }
    public void E03_Window_Window_Periscope_3 () {
        
        // Info periscope spy not available yet
        if (MAUSL.CheckIncidentState ("E00_InfoPeriscopeSpy", "NotAvailable")) {
            
            // Disable input and pause dialog manager
            MAUSL.LockInputAndHideCursor ();
            // Paused before TakeInfoSpy starts; the coroutine unpauses it one second later.
            MAUDialogManager.Instance.Paused = true;
            
            // Take info spy
            StartCoroutine (TakeInfoSpy ());

            // Overlap video
            MAUSL.OverlapVideoInViewport ("VE_PeriscopeSpyToribio", true, null);

        } else { // Normal: overlap video and go to next dialog row when it ends
            MAUSL.OverlapVideoInViewport ("VE_PeriscopeSpyToribio", true, OnVideoFinished);
        }
    }
    
    /// <summary>
    /// Hides the dialog and closes item windows before advancing, so the next row does not start
    /// with them still open.
    /// </summary>
    private void OnVideoFinished () {		
        
        // Explicitly close dialog vp
        MAUSL.GodDialogHide ();
        
        // Close all item to use with windows
        MAUSL.CloseAllItemToUseWithWindows();
        
        MAUSL.GoToNextDialogRow();
    }
    
    private IEnumerator TakeInfoSpy () {
        
        // Timeline from the start of the video: the dialog resumes at 1 s, is hidden at 9 s, and
        // the flow then waits for the inventory to close.
        yield return new WaitForSeconds (1.0f);
        
        // Dialog manager play again
        MAUDialogManager.Instance.Paused = false;
        
        yield return new WaitForSeconds (8.0f);
        
        // Explicitly close dialog vp
        MAUSL.GodDialogHide ();
        
        // Listen inventory closing
        MAUMessaging.AddListener (GameEvent.InventoryClosed, OnTakeInfoSpyEnds, true);
        
        // Update incident
        MAUSL.SetIncident ("E00_InfoPeriscopeSpy", "Available", false);
    }
    
    /// <summary>
    /// Runs when the inventory closes after TakeInfoSpy registered it; since E00_InfoPeriscopeSpy
    /// is already Available by then, the next Periscope_3 takes the normal video branch.
    /// </summary>
    private bool OnTakeInfoSpyEnds (GameEvent gameEvent, object[] param) {
        // Close all views
        MAUSL.CloseAllViewports();
        
        // Go to next dialog row
        MAUSL.GoToNextDialogRow();
        
        // Unlock inputs and show mouse cursor
        MAUSL.UnlockInputAndShowCursor();

        // Progress incident
        MAUSL.SetProgressIncident("EP_MultipleWindowPeriscope");

        return false;
    }
    
    public void E03_Window_Window_Periscope_4 () {}
    public void E03_Window_Window_Periscope_6 () {
        // Closing is deferred to the end of the current row so rows 6 and 8, which follow row 3's
        // video, still show their line before all viewports close.
        MAUSL.ExecuteOnCurrentRowEnds (() => MAUSL.CloseAllViewports());
    }
    public void E03_Window_Window_Periscope_8 () {
        MAUSL.ExecuteOnCurrentRowEnds (() => MAUSL.CloseAllViewports());
    }
    public void E03_Window_Window_Periscope_10 () {}

    public void E03_Statue (){}
    public void E03_Statue_OnOpen () {}
    public void E03_Statue_OnOpen_Enable_2 () {
        // First activation keeps phrase 2, second keeps phrase 4, and each later one draws 1 to 99
        // with 49 of 99 values keeping phrase 2.
        switch (MAUSL.GetActivatedTimes ("Statue_OnOpen")) {
        case 1: // First time
            MAUSL.KeepPhrase (new int[] {2});
            break;
        case 2: // Second time
            MAUSL.KeepPhrase (new int[] {4});
            break;      
        default: // Normal
            if (Random.Range (1, 100) > 50) {
                MAUSL.KeepPhrase (new int[] {2});
            } else {
                MAUSL.KeepPhrase (new int[] {4});
            }
            break;
        }
    }
    public void E03_Statue_OnOpen_Enable_4 () {}
    
    public void E03_Statue_Statue () {}
    public void E03_Statue_Statue_MouldTypeEManyTypes_2 () {}
    public void E03_Statue_Statue_Glasses_2 () {}
    
    public void E03_Candles () {}
    public void E03_Candles_OnOpen () {}
    public void E03_Candles_OnOpen_Enable_2 () {}
    
    /// <summary>
    /// Each exit fades the ambience that E03_OnOpen raised to 0.5 down to 0.0; E03_ExitE07 does
    /// this after requesting the next scene.
    /// </summary>
    public void E03_ExitE02 () {
        // Fade out ambient sound
        MAUSL.FadeSound (MAUSoundType.Ambience, "Ambiente_Ventisca", 0.0f, 1.0f);
    }
    public void E03_ExitE04 () {
        // Fade out ambient sound
        MAUSL.FadeSound (MAUSoundType.Ambience, "Ambiente_Ventisca", 0.0f, 1.0f);
    }
    public void E03_ExitE05 () {
        // Fade out ambient sound
        MAUSL.FadeSound (MAUSoundType.Ambience, "Ambiente_Ventisca", 0.0f, 1.0f);
    }
    public void E03_EzequielRoom () {}
    public void E03_EzequielRoom_OnOpen () {}
    public void E03_EzequielRoom_OnOpen_Enable_2 () {}
    
    public void E03_Monastery () {}
    /// <summary>
    /// The PlayDialogRow listener starts a 5.5 s auto-advance for every row, and the DialogEnds
    /// listener removes it; the dialog stays paused until GoToMonastery has walked the player and
    /// opened the viewport.
    /// </summary>
    public void E03_Monastery_OnOpen () {         
        // Listen
        MAUMessaging.AddListener (GameEvent.PlayDialogRow, GoToNextRowAfterSeconds, false);
        MAUMessaging.AddListener (GameEvent.DialogEnds, OnMonasteryDialogEnds, true);
        
        MAUDialogManager.Instance.Paused = true;
        StartCoroutine (GoToMonastery ());
    }
    
    private IEnumerator GoToMonastery () {
        MAUSL.LockInputAndHideCursor ();

        // Don't use EnableGameObject because mesh muts be already created and disabled when executing this scene method
        MAUSL.DisableGameObject ("MeshBlock", false);
        // MeshBlock is disabled only for this walk; ReturnFromMonastery enables it again after
        // walking back.
        yield return StartCoroutine (MAUSL.Character_Goto_Coroutine ("John_Scriptorium_Prefab", MAUHotspotManager.Instance.GetHotspot ("Monastery").PlayerPositionTransform));

        // Open viewport
        MAUSL.OpenViewport ("VE_Monastery", false, false, true);
        
        // Wait and start dialog
        yield return new WaitForSeconds (0.3f);
        // Unpausing and playing after the viewport opens and 0.3 s pass makes the first row start
        // over the monastery view, which in turn fires the first PlayDialogRow timer.
        MAUDialogManager.Instance.Paused = false;
        MAUDialogManager.Instance.PlayDialog ();
        
        MAUSL.UnlockInputAndShowCursor ();
    }
    
    public void E03_Monastery_OnOpen_Enable_2 () {}
    /// <summary>
    /// Rows 4, 8 and 10 close the view and walk back when they end; rows 2 and 6 leave it open.
    /// </summary>
    public void E03_Monastery_OnOpen_Enable_4 () {
        MAUSL.ExecuteOnCurrentRowEnds (CloseMonasteryVPOnRowEnds);
    }
    public void E03_Monastery_OnOpen_Enable_6 () {}
    public void E03_Monastery_OnOpen_Enable_8 () {
        MAUSL.ExecuteOnCurrentRowEnds (CloseMonasteryVPOnRowEnds);
    }
    public void E03_Monastery_OnOpen_Enable_10 () {
        MAUSL.ExecuteOnCurrentRowEnds (CloseMonasteryVPOnRowEnds);
    }
    
    /// <summary>
    /// Public and passed as the row-end action, so it runs once per closing row reached.
    /// </summary>
    public void CloseMonasteryVPOnRowEnds () {
        MAUSL.CloseAllViewports();
        StartCoroutine (ReturnFromMonastery());
    }
    
    private IEnumerator ReturnFromMonastery () {
        MAUSL.LockInputAndHideCursor ();
        // The walk back finishes before MeshBlock and input are restored.
        yield return StartCoroutine (MAUSL.Character_Goto_Coroutine ("John_Scriptorium_Prefab", "DummyAfterMonastery"));
        MAUSL.EnableGameObject ("MeshBlock");
        MAUSL.UnlockInputAndShowCursor ();
    }
    
    /// <summary>
    /// Removing the row listener and stopping a pending timer keeps a stale GoToNextDialogRow from
    /// firing after the dialog has ended.
    /// </summary>
    private bool OnMonasteryDialogEnds (GameEvent gameEvent, object[] param) {
        MAUMessaging.RemoveListener (GameEvent.PlayDialogRow, GoToNextRowAfterSeconds);
        if (monasteryCoroutine != null) {
            StopCoroutine (monasteryCoroutine);
            monasteryCoroutine = null;
        }
        return false;
    }
    
    private bool GoToNextRowAfterSeconds (GameEvent gameEvent, object[] param) {
        GoToNextRowAfter (5.5f);
        return false;
    }
    
    private void GoToNextRowAfter (float delay) {
        // A new row cancels the previous timer so only one is pending; a row starting 2 s after
        // the last one restarts the countdown at 5.5 s from the new row.
        if (monasteryCoroutine != null) {
            StopCoroutine (monasteryCoroutine);
            monasteryCoroutine = null;
        }
        
        monasteryCoroutine = StartCoroutine (GoToNextRowAfter_Coroutine (delay));
    }
    
    private IEnumerator GoToNextRowAfter_Coroutine (float delay) {
        yield return new WaitForSeconds (delay);
        MAUSL.GoToNextDialogRow ();
        // Cleared after firing so later stop calls never target a finished coroutine.
        monasteryCoroutine = null;
    }
    
    public void E03_ExitE07 () {
        StartCoroutine (ExitE07 ());
    }
    
    /// <summary>
    /// Same MeshBlock pattern as the monastery walk, then a 0.3 s veil fade and a matching 0.3 s
    /// wait so the scene opens only after the screen is covered.
    /// </summary>
    private IEnumerator ExitE07 () {
        MAUSL.LockInputAndHideCursor ();

        // Don't use EnableGameObject because mesh muts be already created and disabled when executing this scene method
        MAUSL.DisableGameObject ("MeshBlock", false);
        yield return StartCoroutine (MAUSL.Character_Goto_Coroutine ("John_Scriptorium_Prefab", MAUHotspotManager.Instance.GetHotspot ("ExitE07").PlayerPositionTransform));
        MAUSL.EnableGameObject ("MeshBlock");
        
        MAUWorld.Instance.Veil.FadeOut (0.3f, 0.0f);
        yield return new WaitForSeconds (0.3f);
        
        // Open scene
        MAUSL.OpenScene ("E07_Painting|0", false);
        
        // Fade out ambient sound
        MAUSL.FadeSound (MAUSoundType.Ambience, "Ambiente_Ventisca", 0.0f, 1.0f);
    }
}
