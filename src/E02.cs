/*
 * Drives scene E02. When the scene opens, it rebuilds hotspots, props, music and control from
 * stored incident states. After that, it reacts to dialog rows through public handlers whose names
 * follow a scene, conversation, topic and row-number pattern. Handlers share state through
 * incidents: one handler writes with SetIncident and a later one reads with CheckIncidentState to
 * pick phrases, hotspots or walk targets. Longer sequences run as coroutines that lock input,
 * pause the dialog manager or wait on viewports and videos before handing control back. Many
 * handlers have empty bodies.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Scene progress is not kept in this component's fields; anything that must carry over between
/// openings is stored as an incident through MAUSL.
/// </summary>
public class E02 : MonoBehaviour
{
  #region Editor parameters
  /// <summary>
  /// Scene objects wired in the inspector. E02_OnOpen toggles ExitE06Hotspot, ExitE01Hotspot,
  /// WhipHotspot and WhipGameobject directly with SetActive, on top of the name-based MAUSL hotspot
  /// calls for the same features.
  /// </summary>
  public GameObject WindowHotspot, ExitE06Hotspot, ExitE01Hotspot, WhipHotspot, WhipGameobject; 
  /// <summary>
  /// Intro polls JohnGameObject each frame until it is active. JohnsMeshRenderer is switched on
  /// along the opening paths, so the character only shows once the intro or fade is done.
  /// </summary>
  public GameObject JohnGameObject;
  public SkinnedMeshRenderer JohnsMeshRenderer;
  /// <summary>
  /// Video viewport that ThrowTypeECorutine attaches a new MAUVideoController to before it opens
  /// the VE_TypeEToribio viewport.
  /// </summary>
  public MAUViewportVideo throwTypeE;
  /// <summary>
  /// Target the player walks to at the end of ThrowTypeECorutine, just before E03_Corridor is
  /// opened.
  /// </summary>
  public Transform dummyJohnCorridor;
  #endregion

  #region Private variables
  /// <summary>
  /// When this is true on the first activation of OnOpen, E02_OnOpen_OnOpen_Enable_2 flushes the
  /// dialog queue so the opening lines do not play.
  /// </summary>
  private bool SKIP_INTRO = false;
  private bool DEBUG_E02  = false;
  #endregion

  #region Initialization
  /// <summary>
  /// Runs when the scene opens. It sets hotspot and prop visibility from incidents, then either
  /// plays the intro on the first activation or fades in and returns control. Movement is locked
  /// first and unlocked only at the end of whichever path runs.
  /// </summary>
  public void E02_OnOpen()
  {
    // Configuración inventario
    MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
    MAUWorld.Instance.CurrentPlayer.IsMovementLocked = true;
    MAUInventoryManager.Instance.Lock = false;

    // Window and the E06 exit are mutually exclusive. While E05_Ezequiel_ManyTypes is NotGiven
    // only Window is usable; in any other state only ExitE06 is.
    if (MAUSL.CheckIncidentState("E05_Ezequiel_ManyTypes","NotGiven"))
    {
      MAUSL.EnableHotspot("Window");
      MAUSL.DisableHotspot("ExitE06");
    }
    else
    {
      MAUSL.EnableHotspot("ExitE06");
      MAUSL.DisableHotspot("Window");
    }

    // Hotspots blindfold - disable/enable
    if (MAUSL.CheckIncidentState("E02_BlindFold", "NotUsed"))
    {
      // The blindfold hotspot and the E01 exit swap the same way on E02_BlindFold.
      // BlindfoldRoutine writes Used, so every open after it shows ExitE01 instead.
      MAUSL.EnableHotspot("Blindfold");
      MAUSL.DisableHotspot("ExitE01");
    }
    else
    {
      MAUSL.EnableHotspot("ExitE01");
      MAUSL.DisableHotspot("Blindfold");
    }

    // Try to get whip
    if (MAUSL.CheckIncidentState("E05_Ezequiel_ManyTypes","NotGiven"))
    {
      // The whip prop is hidden while the types are NotGiven. Once they are given it is shown with
      // its hotspot while E00_Whip is NotTaken, and hidden again after it is taken.
      MAUSL.DisableGameObject("Whip_Principal", false);
    }
    else if (MAUSL.CheckIncidentState("E00_Whip", "NotTaken"))
    {
      MAUSL.EnableHotspot("Whip");
      MAUSL.EnableGameObject("Whip_Principal");
    }
    else MAUSL.DisableGameObject("Whip_Principal", false);

    // Exit to E06 if typesE are given
    if (MAUSL.CheckIncidentState("E05_Ezequiel_ManyTypes","Given"))
    { 
      // The SetActive calls repeat the whip decision on the inspector references; the activeSelf
      // checks deactivate only objects that are currently active.
      ExitE06Hotspot.SetActive(true);

      if (MAUSL.CheckIncidentState("E00_Whip", "NotTaken"))
      {
        WhipGameobject.SetActive(true);
        WhipHotspot.SetActive(true);
      }
      else
      {
        if (WhipGameobject.activeSelf) WhipGameobject.SetActive(false);
        if (WhipHotspot.activeSelf) WhipHotspot.SetActive(false);
      }
    }
    else if (WhipHotspot.activeSelf) WhipHotspot.SetActive(false);

    // Exit to E01 if blind folded
    if (MAUSL.CheckIncidentState("E02_BlindFold", "Used")) 
       ExitE01Hotspot.SetActive(true);

    // Play Intro video in first loading
    if (MAUSL.GetActivatedTimes("OnOpen") == 1)
    {
      // GetActivatedTimes("OnOpen") == 1 marks the first run of the scene's OnOpen, so the intro
      // video plays once. Every later open takes the else branch and restores ambience and control
      // instead.
      StartCoroutine(Intro());
    }
    else
    {
      #region Condition for music to stop when backgo
      // The ambience fade passes 1f as its third argument here, while the three exit handlers pass
      // 0 for the same sound.
      MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Library", 1f, 1);
      MAUWorld.Instance.Veil.FadeIn(0.3f);
      JohnsMeshRenderer.enabled = true;
      MAUWorld.Instance.CurrentPlayer.IsMovementLocked = false;
      // Entry point 1 waits 1.3 seconds in UnlockInputAfterDelay before input unlocks; every other
      // entry point unlocks at once.
      if (MAUWorld.Instance.CurrentEntryPointPlayer1 != 1)
        MAUSL.UnlockInputAndShowCursor();
      else
        StartCoroutine(UnlockInputAfterDelay(1.3f));
      #endregion
    }
  }
  
  /// <summary>
  /// Pauses dialogs, starts the music and locks input, then plays the full-screen intro video to
  /// completion. Afterwards it resumes dialogs, advances one row and reveals the character.
  /// </summary>
  private IEnumerator Intro()
  {
    MAUDialogManager.Instance.Paused = true;
    MAUSL.PlaySound(MAUSoundType.Music, "Scriptorium", false);//Put the music
    MAUSL.LockInputAndHideCursor();

    // Yielding on the nested coroutine holds back every following step until the video coroutine
    // finishes.
    yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VE_IntroE02", true, string.Empty, string.Empty, string.Empty));

    MAUSL.UnlockInputAndShowCursor();
    MAUDialogManager.Instance.Paused = false;
    MAUSL.GoToNextDialogRow();
    MAUWorld.Instance.Veil.FadeIn(0.3f);
    MAUSL.EnableGameObject("John_Scriptorium_Intro");

    // Loops once per frame until JohnGameObject reports activeSelf. The loop has no timeout, so
    // the rest of Intro runs only after that object becomes active.
    bool bjohnIsActive = false;
    while (!bjohnIsActive)
    {
      if (JohnGameObject.activeSelf)
      { 
        JohnsMeshRenderer.enabled = true; 
        bjohnIsActive =true;
      }
      yield return null;
    }
    
    // The intro object is disabled and JohnGameObject forced active. Movement, renderer and UI are
    // restored as the last steps.
    MAUSL.DisableGameObject("John_Scriptorium_Intro");
    JohnGameObject.SetActive(true);

    MAUWorld.Instance.CurrentPlayer.IsMovementLocked = false;
    JohnsMeshRenderer.enabled = true;
    MAUSL.ShowUI();
  }
  
  /// <summary>
  /// Waits the given seconds of scaled game time, then unlocks input and shows the cursor.
  /// E02_OnOpen uses it for entry point 1.
  /// </summary>
  private IEnumerator UnlockInputAfterDelay(float delay)
  {
    yield return new WaitForSeconds(delay);
    MAUSL.UnlockInputAndShowCursor();
  }

  public void E02_OnOpen_OnOpen()
  { }

  /// <summary>
  /// The first entry (E02_Screen NotEntered) skips phrase 16 and marks the screen Entered, so each
  /// later entry takes the else branch.
  /// </summary>
  public void E02_OnOpen_OnOpen_Enable_2()
  {
    if (MAUSL.CheckIncidentState("E02_Screen", "NotEntered"))
    {
      MAUSL.SkipDialogPhrase(16);
      MAUSL.SetIncident("E02_Screen", "Entered", false);
      MAUSL.SetDialogPosition(50, 850);
    }
    else
    {
      JohnGameObject.SetActive(true);
      JohnsMeshRenderer.enabled = true;

      // On later entries with the types NotGiven, it skips every even phrase from 2 to 16 and
      // autosaves. With the types given and the sentence NotSaid, phrase 16 is left to play, the
      // sentence is marked Said and ToribioExitRoomForever starts. Otherwise all eight phrases are
      // skipped and Toribio is removed.
      if (MAUSL.CheckIncidentState("E05_Ezequiel_ManyTypes","NotGiven"))
      {
        MAUSL.SkipDialogPhrase(2, 4, 6, 8, 10, 12, 14, 16);
        MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
      }
      else if (MAUSL.CheckIncidentState("E02_BotilloSentence", "NotSaid"))
      {
        MAUSL.SkipDialogPhrase(2, 4, 6, 8, 10, 12, 14);
        MAUSL.SetIncident("E02_BotilloSentence", "Said", false);
        MAUSL.SetIncident("E02_ToribioInScreen", "No", false);
        MAUSL.EnableHotspot("Whip");
        // Input stays locked until ToribioExitRoomForever has finished its 9 second wait and
        // unlocks it.
        MAUSL.LockInputAndHideCursor();
        StartCoroutine(ToribioExitRoomForever());
      }
      else
      {
        MAUSL.SkipDialogPhrase(2, 4, 6, 8, 10, 12, 14, 16);
        MAUSL.DisableGameObject("Toribio 1");
        MAUSL.DisableHotspot("Toribio");
        MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
      }
    }
    // Arriving from E03_Corridor walks the player in; JohnEntersFromE03 waits one frame before
    // issuing the walk.
    if (MAUWorld.Instance.PreviousLoadedScene == "E03_Corridor") StartCoroutine(JohnEntersFromE03());
    if (SKIP_INTRO && MAUSL.GetActivatedTimes("OnOpen") == 1) MAUDialogManager.Instance.FlushQueue();
  }

  private IEnumerator JohnEntersFromE03()
  {
    yield return null;
    MAUSL.Character_Goto("PLAYER", "DummyJohnEntersFromE03");
  }
  

  public void E02_OnOpen_OnOpen_Enable_4()
  {
       MAUSL.SetDialogPosition(50, 850);
  }

  public void E02_OnOpen_OnOpen_Enable_6()
  {
       MAUSL.SetDialogPosition(50, 850);   
  }

  public void E02_OnOpen_OnOpen_Enable_8()
  {
       MAUSL.SetDialogPosition(50, 850);   
  }

  public void E02_OnOpen_OnOpen_Enable_10()
  {
       MAUSL.SetDialogPosition(50, 850);   
  }

  public void E02_OnOpen_OnOpen_Enable_12()
  {
       MAUSL.SetDialogPosition(50, 850);   
  }

  public void E02_OnOpen_OnOpen_Enable_14()
  {
    MAUSL.SetDialogPosition(50, 850);  
    // EP_AfterIntro is set only when row 14 finishes, not when it starts.
    MAUSL.ExecuteOnCurrentRowEnds(E02_OnOpen_OnOpen_Enable_14_Ends);
  }

  public void E02_OnOpen_OnOpen_Enable_14_Ends()
  {
    MAUSL.SetProgressIncident("EP_AfterIntro");
  }

  public void E02_OnOpen_OnOpen_Enable_16()
  { }

  private IEnumerator ToribioExitRoomForever()
  {
    // Sets the anim state and CanGo, then waits a fixed 9 seconds. After that it removes the
    // object and its hotspot, advances the dialog, unlocks input and records
    // EP_LettersGivenToEzequiel.
    MAUSL.SetAnimState("Toribio 1", "Sitting");
    MAUSL.SetAnimParameter("Toribio 1", "CanGo", "B", "True");

    yield return new WaitForSeconds(9); 
    
    MAUSL.DisableGameObject("Toribio 1");
    MAUSL.DisableHotspot("Toribio");

    MAUSL.GoToNextDialogRow();
    MAUSL.UnlockInputAndShowCursor();
    MAUSL.SetProgressIncident("EP_LettersGivenToEzequiel");
  }
  #endregion

  #region JohnScriptorium
  public void E02_JohnScriptorium()
  { }

  public void E02_JohnScriptorium_OnOpen()
  { }

  public void E02_JohnScriptorium_Tonsure()
  { }

  public void E02_JohnScriptorium_Tonsure_Enable_2()
  { }

  public void E02_JohnScriptorium_Tonsure_Enable_4()
  { }

  public void E02_JohnScriptorium_Tonsure_Enable_6()
  { }

  public void E02_JohnScriptorium_Tonsure_Compass_2()
  { }

  public void E02_JohnScriptorium_Tonsure_Salt_2()
  { }

  public void E02_JohnScriptorium_Tonsure_Salt_4()
  { }

  public void E02_JohnScriptorium_Tonsure_Periscope_2()
  { }

  public void E02_JohnScriptorium_Hood()
  { }

  public void E02_JohnScriptorium_Hood_Enable_2()
  { }

  public void E02_JohnScriptorium_Hood_Enable_4()
  { }

  public void E02_JohnScriptorium_String()
  { }

  public void E02_JohnScriptorium_String_Enable_2()
  { }

  public void E02_JohnScriptorium_String_Rope_2()
  { }

  public void E02_JohnScriptorium_Sandal()
  { }

  public void E02_JohnScriptorium_Sandal_Enable_2()
  { }
  #endregion

  #region Toribio

  public void E02_Toribio()
  { }

  public void E02_Toribio_OnOpen()
  {
    // The InfoThiefTear action on Toribio_Tear is enabled only while the loaded scene is
    // E02_Toribio. The Periscope action is enabled only while E02_ToribioPuzle is NotAllIsDone.
    MAUSL.HotspotActionEnabled("InfoThiefTear", "Toribio_Tear", MAUWorld.Instance.CurrentLoadedScene == "E02_Toribio");
    MAUSL.HotspotActionEnabled("Periscope", "Toribio_OnOpen", MAUSL.CheckIncidentState("E02_ToribioPuzle","NotAllIsDone"));
  }

  public void E02_Toribio_OnOpen_Enable_2()
  { 
    // The as cast gives null if the incident is not a MAUIncidentInteger, and the next line would
    // then throw. The switch uses the value IncrementValue(1) returns: 1 skips phrase 4, 2 skips
    // phrase 2, and any other value picks one at random.
    MAUIncidentInteger toribioTalkTimes = (MAUWorld.Instance.GetIncident("E_Toribio_OnOpen_Times") as MAUIncidentInteger);
    
    switch(toribioTalkTimes.IncrementValue(1))
    {
      case 1 : MAUSL.SkipDialogPhrase(4);                break;
      case 2 : MAUSL.SkipDialogPhrase(2);                break;
      default: 
               // Random.Range(1, 100) with ints returns 1 to 99. Values 51 to 99 (49 of 99) skip
               // phrase 4, and 1 to 50 (50 of 99) skip phrase 2.
               if (UnityEngine.Random.Range(1, 100) > 50) MAUSL.SkipDialogPhrase(4);
               else                                       MAUSL.SkipDialogPhrase(2);
               break;
    }
  }

  public void E02_Toribio_OnOpen_Enable_4()
  { }

  public void E02_Toribio_OnOpen_Enable_6()
  { }

  public void E02_Toribio_Toribio()
  { }

  public void E02_Toribio_Toribio_TypeE_2()
  { }

  public void E02_Toribio_Toribio_InfoToribioThief_2()
  { }

  public void E02_Toribio_Toribio_InfoPeriscopeSpy_2()
  { }

  public void E02_Toribio_Toribio_TypeEInfoToribioThief_2()
  { }

  public void E02_Toribio_Toribio_TypeEInfoToribioThief_4()
  { }

  public void E02_Toribio_Toribio_TypeEInfoPeriscopeSpy_2()
  { }

  public void E02_Toribio_Toribio_InfoPeriscopeSpyInfoToribioThief_2()
  { }

  public void E02_Toribio_Toribio_InfoPeriscopeSpyInfoToribioThief_4()
  { }
  
  #region Cutscene throw type E

  /// <summary>
  /// Starts the throw cutscene: skips phrases 4, 5 and 6, locks input and hands off to
  /// ThrowTypeECorutine, which ends by opening another scene.
  /// </summary>
  public void E02_Toribio_OnOpen_TypeEInfoPeriscopeSpyInfoToribioThief_1()
  {
    MAUSL.SkipDialogPhrase(4, 5, 6);
    MAUSL.LockInputAndHideCursor();
    StartCoroutine(ThrowTypeECorutine());
  }

  private IEnumerator ThrowTypeECorutine()
  {
    // All four incidents are written before the first yield. The puzzle is therefore marked done
    // and the three items Lost even before the video plays.
    MAUSL.SetIncident("E02_ToribioPuzle", "AllIsDone", false);
    MAUSL.SetIncident("E00_TypeE", "Lost", false);
    MAUSL.SetIncident("E00_InfoPeriscopeSpy", "Lost", false);
    MAUSL.SetIncident("E00_InfoToribioThief", "Lost", false);

    // Viewport buttons are locked here, and this coroutine does not unlock them before the scene
    // change.
    MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsController.LockShowButtons(true);

    yield return new WaitForSeconds(1);
    yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
    
    // Crear controlador de video
    MAUVideoController controller = throwTypeE.gameObject.AddComponent<MAUVideoController>();
    controller.Initialize(throwTypeE, string.Empty, string.Empty);

    yield return StartCoroutine(MAUSL.OpenVideoViewport_Coroutine("VE_TypeEToribio", true, false, true));
    yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, dummyJohnCorridor));
    
    // The string joins a scene name and a number with '|', the same form as "E01_Library|0" in
    // BlindfoldRoutine.
    MAUSL.OpenScene("E03_Corridor|4");
  }

  public void E02_Toribio_Toribio_TypeEInfoPeriscopeSpyInfoToribioThief_4()
  { }

  public void E02_Toribio_Toribio_TypeEInfoPeriscopeSpyInfoToribioThief_5()
  { }

  public void E02_Toribio_Toribio_TypeEInfoPeriscopeSpyInfoToribioThief_6()
  {
    
  }

  #endregion

  /// <summary>
  /// With the info NotAvailable and the periscope TakenPlaque, phrase 2 is kept. With the info
  /// NotAvailable otherwise, phrases 2 and 4 are kept. With the info in any other state, phrase 6
  /// is kept.
  /// </summary>
  public void E02_Toribio_Toribio_Periscope_2()
  {
    if (MAUSL.CheckIncidentState("E00_InfoPeriscopeSpy","NotAvailable"))
    {
      if (MAUSL.CheckIncidentState("E00_Periscope", "TakenPlaque"))
        MAUSL.KeepPhrase(2);
      else
        MAUSL.KeepPhrase(2, 4);
    }
    else MAUSL.KeepPhrase(6);
  }

  public void E02_Toribio_Toribio_Periscope_4()
  { }

  public void E02_Toribio_Toribio_Periscope_6()
  { }

  public void E02_Toribio_Toribio_Rope_2()
  { }

  public void E02_Toribio_Bald()
  { }

  public void E02_Toribio_Bald_Enable_2()
  { }

  public void E02_Toribio_Hood()
  { }

  public void E02_Toribio_Hood_Enable_2()
  { }

  public void E02_Toribio_Hood_Enable_4()
  { }

  public void E02_Toribio_Belly()
  { }

  public void E02_Toribio_Belly_Enable_2()
  { }

  public void E02_Toribio_Belly_Enable_4()
  { }

  public void E02_Toribio_Tear()
  { }

  /// <summary>
  /// Keeps one of four phrases. In scene E02_Toribio it keeps 2 before the tear has been used with
  /// Toribio_Tear and 4 after; elsewhere it keeps 6 or 8 on the same test.
  /// </summary>
  public void E02_Toribio_Tear_Enable_2()
  {
    if (MAUWorld.Instance.CurrentLoadedScene == "E02_Toribio")
    {
      if (MAUSL.Item_GetUsedTimesWith("InfoThiefTear", "Toribio_Tear") == 0 )
      {
        MAUSL.KeepPhrase(2);
      }
      else MAUSL.KeepPhrase(4);
    }
    else
    {
      if (MAUSL.Item_GetUsedTimesWith("InfoThiefTear", "Toribio_Tear") == 0 )
      {
        MAUSL.KeepPhrase(6);
      }
      else MAUSL.KeepPhrase(8);
    }
  }

  public void E02_Toribio_Tear_Enable_4()
  { }

  public void E02_Toribio_Tear_Enable_6()
  { }

  public void E02_Toribio_Tear_Enable_8()
  { }

  public void E02_Toribio_Tear_InfoThiefTear_2()
  { }

  /// <summary>
  /// Locks input and registers an InventoryClosed listener that unlocks input and shows the current
  /// inventory again with a 0 delay. The tear is then marked Lost, the thief info Available, and
  /// the progress incident set.
  /// </summary>
  public void E02_Toribio_Tear_InfoThiefTear_90()
  {
    MAUSL.LockInputAndHideCursor();
		MAUMessaging.AddListener(GameEvent.InventoryClosed, delegate(GameEvent gameEvent, object[] parameters)
		{
			MAUSL.UnlockInputAndShowCursor();
			MAUInventoryManager.Instance.CurrentInventory.Show(true, 0f);
			return false;
		}, true);
    
    MAUSL.SetIncident("E00_InfoThiefTear", "Lost", false);
    MAUSL.SetIncident("E00_InfoToribioThief", "Available", false);
    MAUSL.SetProgressIncident("EP_GetInfoToribioThief");
  }

#endregion

  #region Bell
  public void E02_Bell()
  { }

  public void E02_Bell_OnOpen()
  { }

  public void E02_Bell_OnOpen_Enable_2()
  {
    // Trace: with the fanatic line Said and the bell NotRang, phrase 4 stays and 6 is skipped.
    // With the bell Rang, 4 is skipped and 6 stays. With the line not Said and the bell NotRang,
    // both are skipped.
    if (!MAUSL.CheckIncidentState("E04_Gines_SaysToribioFanatic", "Said") || !MAUSL.CheckIncidentState("E02_BellRang", "NotRang"))
      MAUSL.SkipDialogPhrase(4);

    if (MAUSL.CheckIncidentState("E02_BellRang", "NotRang"))
      MAUSL.SkipDialogPhrase(6);
  }

  
  public void E02_Bell_OnOpen_Enable_4()
  { }

  
  public void E02_Bell_OnOpen_Enable_6()
  { }

  
  public void E02_Bell_Clapper()
  { }

  
  public void E02_Bell_Clapper_Enable_2()
  { }

  
  public void E02_Bell_Clapper_Enable_4()
  { }

  
  public void E02_Bell_Clapper_ReelCompassChiselGlassesSilverPlaque_2()
  { }

  
  public void E02_Bell_Clapper_ReelCompassChiselGlassesSilverPlaque_4()
  { }

  
  public void E02_Bell_Clapper_ReelCompassChiselGlassesSilverPlaque_6()
  { }

  
  public void E02_Bell_String()
  { }

  
  public void E02_Bell_String_Enable_2()
  { }

  
  public void E02_Bell_String_Periscope_2()
  { }
  #endregion

  #region Closet
  public void E02_Closet()
  { }

  
  public void E02_Closet_OnOpen()
  { }

  public void E02_Closet_Compass()
  { }

  /// <summary>
  /// Item pickups follow one pattern: lock input, register UnlockInputAndShowCursorOnEvent for
  /// InventoryClosed so closing the inventory restores control, give the item, then set a progress
  /// incident.
  /// </summary>
  public void E02_Closet_Compass_Enable_90()
  {
    MAUSL.LockInputAndHideCursor();
    MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
    MAUSL.GetItem("Closet_Compass");
    MAUSL.SetProgressIncident("EP_GetItemCompass");
  }

  public void E02_Closet_Salt()
  { }

  public void E02_Closet_Salt_Enable_2()
  { }

  public void E02_Closet_Salt_Enable_90()
  {
    MAUSL.LockInputAndHideCursor();
    MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
    MAUSL.GetItem("Closet_Salt");
    MAUSL.SetProgressIncident("EP_GetItemSalt");
  }

  public void E02_Closet_Papers()
  { }

  public void E02_Closet_Papers_Enable_2()
  { }

  public void E02_Closet_Papers_Enable_4()
  { }

  public void E02_Closet_Papers_Enable_6()
  { }

  public void E02_Closet_Papers_MouldTypeEManyTypes_2()
  { }

  public void E02_Closet_Papers_MouldTypeEManyTypes_4()
  { }
  #endregion

  #region Johns desk
  public void E02_JohnsDesk()
  { }

  public void E02_JohnsDesk_OnOpen()
  { }

  public void E02_JohnsDesk_OnOpen_Enable_2()
  { }

  public void E02_JohnsDesk_OnOpen_Enable_4()
  { }

  public void E02_JohnsDesk_JohnsDesk()
  { }

  public void E02_JohnsDesk_JohnsDesk_Allitems_2()
  { }
  #endregion

  #region library
  public void E02_Library()
  { }

  public void E02_Library_OnOpen()
  { }

  public void E02_Library_OnOpen_Enable_2()
  { }

  public void E02_Library_OnOpen_Enable_4()
  { }

  public void E02_Library_OnOpen_Enable_6()
  { }

  public void E02_Library_Library()
  { }

  public void E02_Library_Library_Glasses_2()
  { }
  #endregion

  #region Whip
  public void E02_Whip()
  { }

  public void E02_Whip_OnOpen()
  { }

  public void E02_Whip_OnOpen_Enable_2()
  { }

  public void E02_Whip_Whip()
  { }

  public void E02_Whip_Whip_Enable_90()
  { }
  #endregion

  #region Lamp
    public void E02_Lamp()
  { }

  public void E02_Lamp_OnOpen()
  { }

  public void E02_Lamp_OnOpen_Enable_2()
  {
    // Before any activation of GiuseppesDesk_Thread, phrase 8 is skipped; after one or more,
    // phrases 2 and 6 are skipped.
    if (MAUSL.GetActivatedTimes("GiuseppesDesk_Thread") == 0) MAUSL.SkipDialogPhrase(8);
    else MAUSL.SkipDialogPhrase(2, 6);
  }

  public void E02_Lamp_OnOpen_Enable_4()
  {
    // Opens Giuseppe_VP for this row, then ReopenLampViewport switches back to Lamp_VP once the
    // row ends.
    MAUSL.OpenViewport("Giuseppe_VP", true, false, true);
    MAUSL.ExecuteOnCurrentRowEnds(ReopenLampViewport);
  }

  private void ReopenLampViewport()
  {
    MAUSL.OpenViewport("Lamp_VP", true, false, true);
  }

  public void E02_Lamp_OnOpen_Enable_6()
  { }

  public void E02_Lamp_OnOpen_Enable_8()
  { }

  public void E02_Lamp_Lamp()
  { }

  public void E02_Lamp_Lamp_Reel_2()
  {
    // Same test as the lamp opening: phrase 4 is skipped before any thread activation, phrase 2
    // after.
    if(MAUSL.GetActivatedTimes("GiuseppesDesk_Thread") == 0) MAUSL.SkipDialogPhrase(4);
    else MAUSL.SkipDialogPhrase(2);
  }

  public void E02_Lamp_Lamp_Reel_4()
  { }
  #endregion

  #region Giuseopes Desk

  public void E02_GiuseppesDesk()
  { }

  public void E02_GiuseppesDesk_OnOpen()
  { }

  public void E02_GiuseppesDesk_OnOpen_Enable_2()
  {
    // Before the reel is taken, only the reel hotspot is live and phrases 4 and 6 are skipped.
    // E02_GiuseppesDesk_Reel_Enable_90 enables the desk hotspot when the reel is picked up.
    if (MAUSL.CheckIncidentState("E00_Reel", "NotTaken"))
    {
      MAUSL.SkipDialogPhrase(4, 6);
      MAUSL.EnableHotspot("GiuseppesDesk_Reel");
      MAUSL.DisableHotspot("GiuseppesDesk_Thread");
      MAUSL.DisableHotspot("GiuseppesDesk_GiuseppesDesk");
    }
    else
    {
      // The first time after the reel is taken, phrase 2 is skipped so 4 and 6 play, and the
      // sentence is marked Said. Afterwards all three phrases are skipped.
      if (MAUSL.CheckIncidentState("E02_DamnedBookSentence", "NotSaid")) 
      { 
        MAUSL.SkipDialogPhrase(2); 
        MAUSL.SetIncident("E02_DamnedBookSentence", "Said", false);
      }
      else MAUSL.SkipDialogPhrase(2, 4, 6);
  
      // The thread and desk hotspots are exclusive, chosen by whether E02_GiuseppesDesk_Thread is
      // Disabled.
      if (MAUSL.CheckIncidentState("E02_GiuseppesDesk_Thread", "Disabled"))
      {
        MAUSL.DisableHotspot("GiuseppesDesk_Thread");
        MAUSL.EnableHotspot("GiuseppesDesk_GiuseppesDesk");
      }
      else
      {
        MAUSL.EnableHotspot("GiuseppesDesk_Thread");
        MAUSL.DisableHotspot("GiuseppesDesk_GiuseppesDesk");
      }
    }
  }

  public void E02_GiuseppesDesk_OnOpen_Enable_4()
  { }

  public void E02_GiuseppesDesk_OnOpen_Enable_6()
  { }

  public void E02_GiuseppesDesk_GiuseppesDesk()
  { }

  public void E02_GiuseppesDesk_GiuseppesDesk_Glasses_2()
  { }

  public void E02_GiuseppesDesk_GiuseppesDesk_InfoThreadGiuseppe_2()
  { }

  public void E02_GiuseppesDesk_GiuseppesDesk_GlassesInfoThreadGiuseppe_2()
  { 
    MAUSL.SkipDialogPhrase(3);
    // The overlap video starts only when row 3 ends. OpenVideoGlassesDesk pauses dialogs, and
    // OnGiuseppesDeskVideoOver unpauses them.
    MAUSL.ExecuteOnCurrentRowEnds(OpenVideoGlassesDesk);
  }

  public void OpenVideoGlassesDesk()
  {
    MAUSL.CloseAllItemToUseWithWindows();
    // The pause is set right after the video is requested; the callback passed here is what clears
    // it.
    MAUSL.OverlapVideoInViewport("VE_GlassesGiuseppesDesk", true, OnGiuseppesDeskVideoOver);
    MAUDialogManager.Instance.Paused = true;
  }

  public void E02_GiuseppesDesk_GiuseppesDesk_GlassesInfoThreadGiuseppe_3()
  { }

  public void OnGiuseppesDeskVideoOver()
  { 
    MAUDialogManager.Instance.Paused = false;
  }

  public void E02_GiuseppesDesk_GiuseppesDesk_GlassesInfoThreadGiuseppe_4()
  { 
    MAUSL.SetProgressIncident("EP_MultipleInfoThreadGlasses");
  
  }

  public void E02_GiuseppesDesk_Reel()
  { }

  public void E02_GiuseppesDesk_Reel_Enable_2()
  { }

  public void E02_GiuseppesDesk_Reel_Enable_90()
  {
    MAUSL.LockInputAndHideCursor();
    MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
    MAUSL.GetItem("GiuseppesDesk_Reel");
    MAUSL.EnableHotspot("GiuseppesDesk_GiuseppesDesk");
  }

  private IEnumerator UnlockInputAndShowCursorDelayed(float seconds)
  {
    yield return new WaitForSeconds(seconds);
    MAUSL.UnlockInputAndShowCursor();
  }

  public void E02_GiuseppesDesk_Thread()
  { }
  
  public void E02_GiuseppesDesk_Thread_Enable_2()
  { 
    // Keeps phrase 10 only when the puzzle is not NotAllIsDone and the Yes path is not FirstTime,
    // the same case as the last branch of Enable_3.
    if (!MAUSL.CheckIncidentState("E02_ToribioPuzle", "NotAllIsDone") &&
        !MAUSL.CheckIncidentState("E02_ThreadPuzleToribioYes", "FirstTime"))
    MAUSL.KeepPhrase(10);
  }
  
  public void E02_GiuseppesDesk_Thread_Enable_3()
  { 
    // Records the bell as Rang on first use and pauses dialogs. Each branch below that starts
    // Bell_ToribioGoingOut_PlayerMove is unpaused when that coroutine ends.
    if (MAUSL.CheckIncidentState("E02_BellRang", "NotRang")) MAUSL.SetIncident("E02_BellRang", "Rang", false);
    MAUDialogManager.Instance.Paused = true;
    
    // If the puzzle is not done, the first time keeps 2, 4, 7 and walks to DummyToribiosDesk;
    // later times keep 2, 6, 7 and walk to DummyLibrary. If it is done, the first time keeps 2, 8
    // and walks to DummyTakeLetters; later times keep only 10 and start no walk.
    if (MAUSL.CheckIncidentState("E02_ToribioPuzle", "NotAllIsDone"))
    {
      if (MAUSL.CheckIncidentState("E02_ThreadPuzleToribioNo", "FirstTime"))
      {
        MAUSL.KeepPhrase(2, 4, 7);
        MAUSL.SetIncident("E02_ThreadPuzleToribioNo", "NextTimes", false);
        StartCoroutine(Bell_ToribioGoingOut_PlayerMove("DummyToribiosDesk"));
      }
      else
      {
        MAUSL.KeepPhrase(2, 6, 7);
        StartCoroutine(Bell_ToribioGoingOut_PlayerMove("DummyLibrary"));
      }
    }
    else
    {
       if (MAUSL.CheckIncidentState("E02_ThreadPuzleToribioYes", "FirstTime"))
       {
        MAUSL.KeepPhrase(2, 8);
        MAUSL.SetIncident("E02_ThreadPuzleToribioYes", "NextTimes", false);
        StartCoroutine(Bell_ToribioGoingOut_PlayerMove("DummyTakeLetters"));
       }
       else MAUSL.KeepPhrase(10);
    }
  }

  /// <summary>
  /// Locks input, lets Toribio 1 leave, closes viewports and opens VE_Bell. It then waits until no
  /// viewport is current, waits 3 s, walks to and faces the target, waits 1 s and unpauses dialogs.
  /// Input is left locked here.
  /// </summary>
  private IEnumerator Bell_ToribioGoingOut_PlayerMove(string playerGoToGameObject)
  {
    MAUSL.LockInputAndHideCursor();
    MAUSL.SetAnimParameter("Toribio 1", "CanGo", "B", "True");
    yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
    yield return StartCoroutine(MAUSL.OpenViewport_Coroutine("VE_Bell", false, false, true, false));
    // Polls each frame until CurrentViewport is null, meaning the bell viewport has closed.
    while (MAUViewportManager.Instance.CurrentViewport != null) { yield return null; }
    yield return new WaitForSeconds(3);
    yield return MAUSL.Character_Goto_Coroutine("PLAYER", playerGoToGameObject);
    MAUSL.Character_RotateTowards("PLAYER", playerGoToGameObject);
    yield return new WaitForSeconds(1);
    MAUDialogManager.Instance.Paused = false;
  }

  public void E02_GiuseppesDesk_Thread_Enable_4()
  { 
    MAUSL.OpenViewport("ToribiosDesk_VP", true, false, true);
    // Input is unlocked so the viewport can be used during this row, then relocked once the row
    // ends.
    MAUWorld.Instance.LockInput = false;
    MAUSL.ExecuteOnCurrentRowEnds(MAUSL.LockInputAndHideCursor);
  }

  public void E02_GiuseppesDesk_Thread_Enable_6()
  { 
    // The inventory stays locked while Library_VP is open. OnLibraryViewportClosed clears the lock
    // once the close animation ends.
    MAUInventoryManager.Instance.Lock = true;
    MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnLibraryViewportClosed, true);
    MAUSL.OpenViewport("Library_VP", true, false, true);
    MAUWorld.Instance.LockInput = false;
    MAUSL.ExecuteOnCurrentRowEnds(MAUSL.LockInputAndHideCursor);
  }
  
  private bool OnLibraryViewportClosed(GameEvent gameEvent, object[] param)
  {
      MAUInventoryManager.Instance.Lock = false;
      return false;
  }

  /// <summary>
  /// Hides the cursor and locks input, moves the player to DummyJohnMoves, and after 2 s turns
  /// Toribio back by clearing CanGo. It restores control 3 s later.
  /// </summary>
  private IEnumerator ToribioReturnsAndJohnHide()
  {
    MAUWorld.Instance.LockInput = true;
    MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
    MAUSL.CloseAllViewports();

    yield return new WaitForSeconds(0.2f);
    MAUSL.Character_Goto("PLAYER", "DummyJohnMoves");
    yield return new WaitForSeconds(2);
    MAUSL.SetAnimParameter("Toribio 1", "CanGo", "B", "False");
    yield return new WaitForSeconds(3);

    MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
    MAUWorld.Instance.LockInput = false;

    // JohnTakeLetters sets E00_ManyTypes to Taken before chaining here, so that path reaches
    // EP_MultipleLettersStealed. Enable_7 reaches it only if the letters were already taken.
    if(MAUSL.CheckIncidentState("E00_ManyTypes","Taken"))
      MAUSL.SetProgressIncident("EP_MultipleLettersStealed");
  }

  public void E02_GiuseppesDesk_Thread_Enable_7()
  {
    StartCoroutine(ToribioReturnsAndJohnHide());   
  }

  public void E02_GiuseppesDesk_Thread_Enable_8()
  {
    StartCoroutine(JohnTakeLetters());   
  }

  private IEnumerator JohnTakeLetters()
  {
    MAUWorld.Instance.LockInput = true;
    MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
 
    yield return new WaitForSeconds(0.2f);

    // Timeline: after 0.2 s start the taking animation, after 1 s open VE_GetLetters, after 1 s
    // mark the letters Taken, and after 1 s stop the animation and go idle. It then starts
    // ToribioReturnsAndJohnHide without waiting on it.
    MAUSL.SetAnimParameter("John_Scriptorium_Prefab", "IsE02TakingLetters", "B", "True");
    yield return new WaitForSeconds(1);

    MAUSL.OpenViewport("VE_GetLetters", false, false, true);
    yield return new WaitForSeconds(1);
    MAUSL.SetIncident("E00_ManyTypes", "Taken", false);
    yield return new WaitForSeconds(1);

    MAUSL.SetAnimParameter("John_Scriptorium_Prefab", "IsE02TakingLetters", "B", "False"); 
    MAUSL.SetAnimState("John_Scriptorium_Prefab", "Idle");

    StartCoroutine(ToribioReturnsAndJohnHide());   
  }
  
  public void E02_GiuseppesDesk_Thread_Enable_10()
  { }
  public void E02_GiuseppesDesk_Thread_Enable_90()
  { }

  #endregion

  #region Blindfold
  public void E02_Blindfold()
  { }

  public void E02_Blindfold_OnOpen()
  { }

  public void E02_Blindfold_OnOpen_Enable_2()
  { }

  public void E02_Blindfold_OnOpen_Enable_4()
  { }

  public void E02_Blindfold_Blindfold()
  { }

  public void E02_Blindfold_Blindfold_Enable_2()
  { }

  public void E02_Blindfold_Blindfold_Enable_90()
  {
    StartCoroutine(BlindfoldRoutine());
  }

  /// <summary>
  /// Closes viewports, fades the veil out and waits 0.4 s, 0.1 past the 0.3 passed to the fade,
  /// then plays the video. Used is recorded and the hotspot removed before E01_Library opens, so
  /// the next E02 open shows the E01 exit.
  /// </summary>
  private IEnumerator BlindfoldRoutine()
  {
     MAUWorld.Instance.LockInput = true;
     MAUWorld.Instance.UIController.Cursor.HideAndLock(false);

     yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
     MAUWorld.Instance.Veil.FadeOut(0.3f, 0);
     yield return new WaitForSeconds(0.4f);
     yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VE_RememberLibrary", true, string.Empty, string.Empty, string.Empty));
     MAUSL.SetIncident("E02_BlindFold", "Used", false);
     MAUSL.RemoveHotspot("Blindfold_Blindfold");
     MAUSL.OpenScene("E01_Library|0");
  }
  #endregion

  #region E01
  public void E02_ExitE01()
  {
    // The exit handlers for E01, E06 and E03 all fade the library ambience with a third argument
    // of 0, the counterpart of the fade in E02_OnOpen.
    MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Library",0, 1);
  }
  #endregion

  #region Window
  public void E02_Window()
  { }

  public void E02_Window_OnOpen()
  { }

  public void E02_Window_OnOpen_Enable_2()
  { 
    // The window dialog shows Giuseppe_VP from row 2, and row 4 switches back to Window_VP once
    // that row ends.
    MAUSL.OpenViewport("Giuseppe_VP", true, false, true);
  }

  public void E02_Window_OnOpen_Enable_4()
  {
    MAUSL.ExecuteOnCurrentRowEnds(ReopenWindowViewport);
  }

  private void ReopenWindowViewport()
  {
    MAUSL.OpenViewport("Window_VP", true, false, true);
  }
  #endregion

  #region E06
  public void E02_ExitE06()
  {
    MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Library",0, 1);
  }

  #endregion

 #region E03
 public void E02_ExitE03()
 {
  MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Library",0, 1);
 }
 #endregion
}
