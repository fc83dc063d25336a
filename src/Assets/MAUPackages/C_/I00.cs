/*
 * Holds the handlers for each inventory item and for each item-on-item combination, one group per
 * item, with most handlers left empty. Handlers with bodies read game state each time they run
 * (incident states, the active scene name, use and activation counts, conversation choice counts)
 * and pass a phrase number to MAUSL.KeepPhrase or MAUSL.SkipDialogPhrase. Others change incidents,
 * open or close viewports, or lock input and register the callback that unlocks it later. The
 * remote group moves the "I00_Remote" incident through a chain of states, and the USBCable action
 * and the chosen phrase both follow from the current state. The amanda card group starts a
 * coroutine that walks the player to a bed position, plays a sit animation and loads a
 * conversation, using timing values from an I05 component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The class keeps no fields, so each handler reads its state back from incidents, counters,
/// singletons or the active scene when it runs.
/// </summary>
public class I00 : MonoBehaviour
{
    // INVENTORY

    public void I00_OnOpen()
    {
    }

    public void I00_OnOpen_OnOpen()
    {
    }

    // TOKENI

    public void I00_TokenI()
    {
    }

    public void I00_TokenI_OnOpen()
    {
    }

    public void I00_TokenI_Y()
    {
    }

    public void I00_TokenI_Y_Enable_2()
    {
    }

    public void I00_TokenI_NYC()
    {
    }

    public void I00_TokenI_NYC_Enable_2()
    {
        // Scene names are compared exactly and case-sensitively: "I05_NYhotel" selects 2,
        // "I06_NYhotel_Sunset" selects 4, and any other scene selects 6.
        if (SceneManager.GetActiveScene().name.Equals("I05_NYhotel"))
        {
            MAUSL.KeepPhrase(2);
        }
        else if (SceneManager.GetActiveScene().name.Equals("I06_NYhotel_Sunset"))
        {
            MAUSL.KeepPhrase(4);
        }
        else
        {
            MAUSL.KeepPhrase(6);
        }
    }

    public void I00_TokenI_NYC_Enable_4()
    {

    }

    public void I00_TokenI_NYC_Enable_6()
    {

    }

    // SMARTPHONE

    public void I00_SmartphoneI()
    {
    }

    public void I00_SmartphoneI_OnOpen()
    {
    }

    public void I00_SmartphoneI_OnOpen_Enable_2()
    {
        // A use count of zero for InfoWifi with SmartphoneI selects phrase 2. Any other count
        // selects 4.
        if (MAUSL.Item_GetUsedTimesWith("InfoWifi", "SmartphoneI", true) == 0)
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.KeepPhrase(4);
        }
    }

    public void I00_SmartphoneI_OnOpen_Enable_4()
    {
    }

    public void I00_SmartphoneI_OnOpen_InfoWifi_2()
    {
        // Passing false turns off the InfoWifi action on the SmartphoneI_OnOpen hotspot.
        MAUSL.HotspotActionEnabled("InfoWifi", "SmartphoneI_OnOpen", false);
    }

    public void I00_SmartphoneI_OnOpen_InfoBookI_2()
    {
        // A zero InfoWifi use count gives phrase 2. Otherwise phrase 4 is kept, with 90 as a
        // second argument only while I00_InfoCorp is "NotAvailable". The 90 matches the suffix of
        // I00_SmartphoneI_OnOpen_InfoBookI_90 below.
        if (MAUSL.Item_GetUsedTimesWith("InfoWifi", "SmartphoneI", true) == 0)
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            if (MAUSL.CheckIncidentState("I00_InfoCorp", "NotAvailable"))
            {
                MAUSL.KeepPhrase(4, 90);
            }
            else
            {
                MAUSL.KeepPhrase(4);
            }
        }
    }

    public void I00_SmartphoneI_OnOpen_InfoBookI_4()
    {
    }

    public void I00_SmartphoneI_OnOpen_InfoBookI_90()
    {
        // Input is locked here and unlocked by the listener registered two lines down when the
        // inventory item animation ends, so the lock and the unlock must stay paired.
        MAUSL.LockInputAndHideCursor();
        MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
        MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent, true);
        // Setting I00_InfoCorp to "Available" makes the "NotAvailable" check above fail on later
        // runs, which then call KeepPhrase(4) without 90.
        MAUSL.SetIncident("I00_InfoCorp", "Available");
        MAUSL.SetProgressIncident("IP_GetInfoCorp");
    }

    public void I00_SmartphoneI_OnOpen_AmandaCardI_2()
    {
       
    }

    // AMANDA CARD

    public void I00_AmandaCardI()
    {
    }

    public void I00_AmandaCardI_OnOpen()
    {
    }

    public void I00_AmandaCardI_OnOpen_Enable_2()
    {
    }

    public void I00_AmandaCardI_OnOpen_Enable_4()
    {
    }
    public void I00_AmandaCardI_OnOpen_InfoCorp_2()
    {
    }

    public void I00_AmandaCardI_OnOpen_InfoCorp_4()
    {
    }

    public void I00_AmandaCardI_OnOpen_InfoCorp_90()
    {
        // Input is locked before the coroutine starts and stays locked while the player is walked
        // to the bed and seated.
        MAUSL.LockInputAndHideCursor();
        StartCoroutine(GoingToSpeakWithAmanda());        
    }

    /// <summary>
    /// Runs in strict order: closes viewports, hides the inventory, walks and turns the player,
    /// disables movement, plays the sit animation, hides the handset partway through, then loads
    /// the Amanda conversation. Each yield waits for the previous step to finish.
    /// </summary>
    IEnumerator GoingToSpeakWithAmanda()
    {
        yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
        MAUInventoryManager.Instance.CurrentInventory.Show(false);
        yield return new WaitForSeconds(0.75f);
        // Requires an I05 component on the same GameObject. GetComponent returns null without one,
        // and reading its field would throw.
        Transform destination = GetComponent<I05>().m_DummyJohnSitOnBedPos.transform;
        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, destination));
        yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, destination));
        yield return new WaitForSeconds(0.1f);
        // The NavMeshAgent and the player component are disabled only after the walk and turn have
        // finished.
        MAUWorld.Instance.CurrentPlayerGameObject.GetComponent<NavMeshAgent>().enabled = false;
        MAUWorld.Instance.CurrentPlayer.enabled = false;
        MAUSL.SetAnimParameter("John_I_Shirt", "SitsOnBed", "B", "true");
        // The two waits split the clip length around hiding the handset. With a 3 s clip and
        // m_TimeForHidingPhone of 1.2 s, the handset is disabled at 1.2 s and the conversation
        // loads at 3 s.
        yield return new WaitForSeconds(GetComponent<I05>().m_TimeForHidingPhone);
        MAUSL.DisableGameObject("Phone_Handset");
        yield return new WaitForSeconds(MAUUtils.GetAnimationClipLengthInSeconds(GetComponent<I05>().m_JohnSitsClip) - GetComponent<I05>().m_TimeForHidingPhone);
        MAUSL.Conv_Load("Conv_I05_Amanda");
        // Exit by click is turned off after the conversation is loaded and before the next level
        // is set to 1.
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
        MAUSL.Conv_SetNextLevel(1);
    }

    /// <summary>
    /// Repeats only the walk-and-turn part of GoingToSpeakWithAmanda, with no input lock, animation
    /// or conversation.
    /// </summary>
    IEnumerator TEST()
    {
        Transform destination = GetComponent<I05>().m_DummyJohnSitOnBedPos.transform;
        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, destination));
        yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, destination));
        yield return new WaitForSeconds(0.1f);
    }

    public void I00_AmandaCardI_OnOpen_SmartphoneI_2()
    {
        // Adds one to the achievement variable on every call.
        MAUAchievementsManager.GetVariable("I00_USE_AMANDACARD_WITH_PHONE").Value += 1;
    }


    // AMANDA CARD (CHOPSTICKS)

    public void I00_AmandaCardI_Back()
    {
    }

    public void I00_AmandaCardI_Back_Enable_2()
    {
        // "Hesitant" selects 2, "Faithful" selects 4, and any other state of
        // G01_LovestoryJohnFaithful selects 6.
        if(MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Hesitant"))
        {
            MAUSL.KeepPhrase(2);
        }
        else if(MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Faithful"))
        {
            MAUSL.KeepPhrase(4);
        }
        else
        {
            MAUSL.KeepPhrase(6);
        }
    }

    public void I00_AmandaCardI_Back_Enable_4()
    {
    }

    public void I00_AmandaCardI_Back_Enable_6()
    {
    }

    public void I00_AmandaCardI_Back_InfoCorp_90()
    {
    }

    public void I00_AmandaCardI_Back_SmartphoneI_90()
    {
    }

    // CHOPSTICKS

    public void I00_Chopsticks()
    {
    }

    public void I00_Chopsticks_OnOpen()
    {
    }

    public void I00_Chopsticks_OnOpen_Enable_2()
    {
        // Phrase 2 plays while I00_AmandaCard is "NotTaken". Any other state selects 4.
        if (MAUSL.CheckIncidentState("I00_AmandaCard", "NotTaken"))
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.KeepPhrase(4);
        }
    }

    public void I00_Chopsticks_OnOpen_Enable_4()
    {
    }

    // INFOWIFI

    public void I00_InfoWifi()
    {
    }

    public void I00_InfoWifi_OnOpen()
    {
        // Opens the Samantha_VP viewport and then inserts text-only rows from the I05_Reception
        // conversation (Lv2, Ch5, 8).
        MAUSL.OpenViewport("Samantha_VP", true);
        MAUSL.InsertRowsTextOnly("Conv", "I05_Reception", "Lv2", "Ch5", 8);
    }

    public void I00_InfoWifi_OnOpen_Enable_90()
    {
        // Closes every open viewport, including the Samantha_VP viewport opened by
        // I00_InfoWifi_OnOpen.
        MAUSL.CloseAllViewports();
    }

    public void I00_InfoWifi_OnOpen_SmartphoneI_90()
    {
    }

    // INFOOCORP

    public void I00_InfoCorp()
    {
    }

    public void I00_InfoCorp_OnOpen()
    {
    }

    public void I00_InfoCorp_OnOpen_Enable_2()
    {
    }

    public void I00_InfoCorp_OnOpen_AmandaCardI_90()
    {

    }

    // INFOBOOKROOM

    public void I00_InfoBookI()
    {
    }

    public void I00_InfoBookI_OnOpen()
    {
        MAUSL.OpenViewport("InfoBookI_VP", false);
        // The rows are not played here. They play from OnViewportAnimEnds once the viewport open
        // animation has finished, so text does not start over an opening viewport.
        MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, OnViewportAnimEnds, true);
    }

    /// <summary>
    /// Queues the InfoBookI rows for the Enable 2 entry and then starts the dialog. PlayRows must
    /// come before PlayDialog for the rows to be part of it.
    /// </summary>
    bool OnViewportAnimEnds(GameEvent gameEvent, params object[] param)
    {
        MAUSL.PlayRows("I05", "InfoBookI", "OnOpen", "Enable", 2);
        MAUSL.PlayDialog();
        return false;
    }

    // ENVELOPE

    public void I00_Envelope()
    {
    }

    public void I00_Envelope_OnOpen()
    {
    }

    public void I00_Envelope_OnOpen_Enable_1()
    {
        // On the first activation the count is 1 and nothing is skipped. From the second
        // activation on (count 2 or more), SkipDialogPhrase(1, 2) is called.
        if (MAUSL.GetActivatedTimes("Envelope_Item") > 1)
        {
            MAUSL.SkipDialogPhrase(1, 2);
        }
    }

    public void I00_Envelope_OnOpen_Enable_2()
    {
        // The envelope state change is deferred until the current dialog row ends, so the phrase
        // finishes before the inventory changes.
        MAUSL.ExecuteOnCurrentRowEnds(I00_Envelope_OnOpen_Enable_2_Ends);
    }

    void I00_Envelope_OnOpen_Enable_2_Ends()
    {
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent, true);
        MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
        // Two incidents change together: the envelope becomes "Open" and the Japanese card becomes
        // "Taken".
        MAUSL.SetIncident("I00_Envelope", "Open");
        MAUSL.SetIncident("I00_JapaneseCard", "Taken");
    }


    // JAPANESE CARD

    public void I00_JapaneseCard()
    {
    }

    public void I00_JapaneseCard_OnOpen()
    {
    }

    public void I00_JapaneseCard_OnOpen_Enable_2()
    {
        // If option 2/3 of I06_Reception was never chosen, the first activation gives phrase 2 and
        // any other activation count gives 4. Once that option has been chosen at least once,
        // phrase 6 is kept whatever the activation count.
        if (MAUSL.Conv_Option_GetChosenTimes("I06_Reception", 2, 3) == 0)
        {
            if (MAUSL.GetActivatedTimes("JapaneseCard_Item") == 1)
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

    public void I00_JapaneseCard_OnOpen_Enable_4()
    {
    }

    public void I00_JapaneseCard_OnOpen_Enable_6()
    {
    }

    public void I00_JapaneseCard_OnOpen_FlashLight_2()
    {

    }

    // PENDRIVE

    public void I00_Pendrive()
    {
    }

    public void I00_Pendrive_OnOpen()
    {
    }

    public void I00_Pendrive_OnOpen_Enable_2()
    {

    }

    //FLASHLIGHT

    public void I00_Flashlight()
    {
    }

    public void I00_Flashlight_OnOpen()
    {
    }

    public void I00_Flashlight_OnOpen_Enable_2()
    {
    }

    //INFOMEETING

    public void I00_InfoMeeting_OnOpen_Enable_2()
    {
    }

    public void I00_InfoMeeting()
    {
    }

    public void I00_InfoMeeting_OnOpen()
    {
    }

    // REMOTE

    public void I00_Remote()
    {
    }

    public void I00_Remote_OnOpen()
    {
        // USBCable is usable on the remote only while I00_Remote is "Taken" or "WithAntenna". In
        // every other state it is turned off.
        MAUSL.HotspotActionEnabled("USBCable", "Remote_OnOpen", MAUSL.CheckIncidentState("I00_Remote", "Taken") || MAUSL.CheckIncidentState("I00_Remote", "WithAntenna"));
    }

    public void I00_Remote_OnOpen_Enable_2()
    {
        // Maps the remote state to a phrase: Taken 2, WithAntenna 4, Charged 6, ChargedAntenna 8,
        // ChargedFrequency 10, Connected with the key safe NotTaken 12, Connected with it Taken
        // 14. Any other combination keeps no phrase.
        if (MAUSL.CheckIncidentState("I00_Remote", "Taken"))
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            if (MAUSL.CheckIncidentState("I00_Remote", "WithAntenna"))
            {
                MAUSL.KeepPhrase(4);
            }
            else
            {
                if (MAUSL.CheckIncidentState("I00_Remote", "Charged"))
                {
                    MAUSL.KeepPhrase(6);
                }
                else
                {
                    if (MAUSL.CheckIncidentState("I00_Remote", "ChargedAntenna"))
                    {
                        MAUSL.KeepPhrase(8);
                    }
                    else
                    {
                        if (MAUSL.CheckIncidentState("I00_Remote", "ChargedFrequency"))
                        {
                            MAUSL.KeepPhrase(10);
                        }
                        else
                        {
                            if (MAUSL.CheckIncidentState("I00_Remote", "Connected") && MAUSL.CheckIncidentState("I00_KeySafe", "NotTaken"))
                            {
                                MAUSL.KeepPhrase(12);
                            }
                            else
                            {
                                if (MAUSL.CheckIncidentState("I00_Remote", "Connected") && MAUSL.CheckIncidentState("I00_KeySafe", "Taken"))
                                {
                                    MAUSL.KeepPhrase(14);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void I00_Remote_OnOpen_Enable_4()
    {
    }

    public void I00_Remote_OnOpen_Enable_6()
    {
    }

    public void I00_Remote_OnOpen_Enable_8()
    {
    }

    public void I00_Remote_OnOpen_Enable_10()
    {
    }

    public void I00_Remote_OnOpen_Enable_12()
    {
    }

    public void I00_Remote_OnOpen_Enable_14()
    {
    }

    public void I00_Remote_OnOpen_USBCable_2()
    {
    }

    /// <summary>
    /// Marks the antenna as lost in every case. The remote changes only from Taken to WithAntenna,
    /// Charged to ChargedAntenna, or ChargedFrequency to Connected, each with its own video.
    /// </summary>
    public void I00_Remote_OnOpen_Antenna_2()
    {
        MAUSL.LockInputAndHideCursor();
        MAUSL.SetIncident("I00_Antenna", "Lost");
        if (MAUSL.CheckIncidentState("I00_Remote", "Taken"))
        {
            MAUSL.OverlapVideoInViewport("VI_RemoteAntennaOff", true, OnVideoRemoteFinished);
            MAUSL.SetIncident("I00_Remote", "WithAntenna");
        }
        else
        {
            if (MAUSL.CheckIncidentState("I00_Remote", "Charged"))
            {
                MAUSL.OverlapVideoInViewport("VI_RemoteAntennaOn", true, OnVideoRemoteFinished);
                MAUSL.SetIncident("I00_Remote", "ChargedAntenna");
            }
            else
            {
                if (MAUSL.CheckIncidentState("I00_Remote", "ChargedFrequency"))
                {
                    MAUSL.OverlapVideoInViewport("VI_RemoteAntennaOnFrequency", true, OnVideoRemoteFinished);
                    MAUSL.SetIncident("I00_Remote", "Connected");
                }
            }
        }
        // The USBCable action is recomputed after the state change. For example, Taken becomes
        // WithAntenna and the action stays on, while Charged becomes ChargedAntenna and it stays
        // off.
        MAUSL.HotspotActionEnabled("USBCable", "Remote_OnOpen", MAUSL.CheckIncidentState("I00_Remote", "Taken") || MAUSL.CheckIncidentState("I00_Remote", "WithAntenna"));
        // The progress incident is recorded only once the current dialog row has ended.
        MAUSL.ExecuteOnCurrentRowEnds(I00_Remote_OnOpen_Antenna_2_Ends);
    }

    /// <summary>
    /// Called when a remote video finishes. It advances the dialog, closes the use-with windows and
    /// releases the input lock taken before the video started.
    /// </summary>
    void OnVideoRemoteFinished()
    {
        MAUSL.GoToNextDialogRow();
        MAUSL.CloseAllItemToUseWithWindows();
        MAUSL.UnlockInputAndShowCursor();
    }

    public void I00_Remote_OnOpen_Antenna_2_Ends()
    {
        MAUSL.SetProgressIncident("IP_MultipleRemoteAntenna");
    }

    public void I00_Remote_OnOpen_InfoFrequency_2()
    {
        // In the Taken or WithAntenna states, the frequency only gives phrase 2 and nothing
        // changes. Charged becomes ChargedFrequency and ChargedAntenna becomes Connected. Applying
        // antenna and frequency in either order therefore ends in Connected.
        if (MAUSL.CheckIncidentState("I00_Remote", "Taken") || MAUSL.CheckIncidentState("I00_Remote", "WithAntenna"))
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.LockInputAndHideCursor();
            if (MAUSL.CheckIncidentState("I00_Remote", "Charged"))
            {
                MAUSL.OverlapVideoInViewport("VI_RemoteFrequencyWithoutAntenna", true, OnVideoRemoteFinished);
                MAUSL.SetIncident("I00_Remote", "ChargedFrequency");
            }
            else
            {
                if (MAUSL.CheckIncidentState("I00_Remote", "ChargedAntenna"))
                {
                    MAUSL.OverlapVideoInViewport("VI_RemoteFrequencyWithAntenna", true, OnVideoRemoteFinished);
                    MAUSL.SetIncident("I00_Remote", "Connected");
                }
            }
            // Phrase 4 is kept and I00_InfoFrequency is set to "NotAvailable" in every state that
            // reaches the else branch, whether or not a video was started.
            MAUSL.KeepPhrase(4);
            MAUSL.SetIncident("I00_InfoFrequency", "NotAvailable");
        }
    }

    public void I00_Remote_OnOpen_InfoFrequency_4()
    {
        // Defers the progress incident until the current row ends, as the antenna handler does.
        MAUSL.ExecuteOnCurrentRowEnds(I00_Remote_OnOpen_InfoFrequency_4_Ends);
    }

    public void I00_Remote_OnOpen_InfoFrequency_4_Ends()
    {
        MAUSL.SetProgressIncident("IP_MultipleRemoteInfoFrequency");
    }

    //ANTENNA

    public void I00_Antenna()
    {
    }

    public void I00_Antenna_OnOpen()
    {
    }

    public void I00_Antenna_OnOpen_Enable_2()
    {
    }

    //BINOCULARS

    public void I00_Binoculars_OnOpen_Enable_2()
    {
    }

    public void I00_Binoculars()
    {
    }

    public void I00_Binoculars_OnOpen()
    {
    }

    //KEYSAFE

    public void I00_KeySafe()
    {
    }

    public void I00_KeySafe_OnOpen()
    {
    }

    public void I00_KeySafe_OnOpen_Enable_2()
    {
    }

    //PORTRAITJOHN

    public void I00_PortraitJohn()
    {
    }

    public void I00_PortraitJohn_OnOpen()
    {
    }

    public void I00_PortraitJohn_OnOpen_Enable_2()
    {
        // Both conditions must hold for SkipDialogPhrase(2). Because && short-circuits, the Hans
        // level 4 count is not read when the conversation incident is absent.
        if (MAUSL.HasIncident("I02_Hans_Conversation") && MAUSL.Conv_Level_GetChosenTimes("I02_Hans", 4) > 0)
        {
            MAUSL.SkipDialogPhrase(2);
        }
        else
        {
            MAUSL.SkipDialogPhrase(4);
        }
    }

    public void I00_PortraitJohn_OnOpen_Enable_4()
    {
    }

    //PICBOOK

    public void I00_PicBook()
    {
    }

    public void I00_PicBook_OnOpen()
    {
    }

    public void I00_PicBook_OnOpen_Enable_2()
    {
        // Any choice of level 5 in I02_Hans selects SkipDialogPhrase(2). A count of zero selects
        // 4.
        if (MAUSL.Conv_Level_GetChosenTimes("I02_Hans", 5) > 0)
        {
            MAUSL.SkipDialogPhrase(2);
        }
        else
        {
            MAUSL.SkipDialogPhrase(4);
        }
    }

    public void I00_PicBook_OnOpen_Enable_4()
    {
    }

    //INFOFREQUENCY

    public void I00_InfoFrequency()
    {
    }

    public void I00_InfoFrequency_OnOpen()
    {
    }

    public void I00_InfoFrequency_OnOpen_Enable_2()
    {
    }


    //INFODOG

    public void I00_InfoDog()
    {
    }

    public void I00_InfoDog_OnOpen()
    {
    }

    public void I00_InfoDog_OnOpen_Enable_2()
    {
    }


}
