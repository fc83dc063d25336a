/*
 * Runs one interactive room scene: public methods named after hotspot, sub-hotspot, action and
 * phrase number react to script rows by choosing which dialog phrases play, moving the player and
 * props, and starting videos and coroutines. On opening, I06_OnOpen counts earlier cryptex moves,
 * builds a table from cryptex words to phrase IDs and does first-visit setup. Update drives the
 * cryptex ring animation each frame; RotateRow starts a one-letter turn and, when it ends, the
 * word is advanced and checked against that table. The reception call runs CallingReception, then
 * OnConversationViewportsClosed, OnGoingUpFromBedI06 and OnBurritoOnBedI06, which unlocks the
 * burrito, cryptex, pendrive, TV video and pillow flashlight in turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class I06 : MonoBehaviour
{
    public AnimationClip m_JohnSitsClip;
    public AnimationClip m_JohnGoingUpClip;
    public GameObject m_DummyJohnSitOnBedPos;
    public GameObject m_DummyJohnRaiseFromBedPos;
    public GameObject m_DummyJohnInFrontOfBurrito;
    public GameObject m_DummyJohnSitWithPhonePos;
    /// <summary>
    /// One bone per cryptex ring, indexed 0 to 4 by row; the cryptex code indexes exactly five
    /// entries, so the array needs at least five.
    /// </summary>
    public GameObject[] m_CryptexBones;
    public MAUEasingType m_TypeAniCryptex;
    public Transform m_johnHand;
    public Transform m_phone;
    public Transform m_phoneBase;
    public MAUViewport3D centralParkMapWithFlashlightViewport;

    /// <summary>
    /// Seconds into the sit-down animation before the phone is moved into John's hand;
    /// CallingReception subtracts it from the clip length so the total wait still equals the clip.
    /// </summary>
    public float m_TimeForHidingPhone = 1.2f;
    /// <summary>
    /// Seconds into the stand-up animation before the phone goes back to its base.
    /// </summary>
    public float m_TimeForShowingPhone = 0.09f;

    private MAUAnimatedFloat m_AniCryptex;
    /// <summary>
    /// Angle already applied to the turning ring in the current step, so each frame rotates only
    /// the difference to the animated value.
    /// </summary>
    private float fRotatedAngle = 0;
    /// <summary>
    /// Ring index of the turn in progress, read by ControlCryptexAnimation and passed on to
    /// ChangingCryptexWord.
    /// </summary>
    private int m_BoneToRotate;
    /// <summary>
    /// True while a ring turns; RotateRow ignores clicks while it is set, so a turn is never
    /// counted or started twice.
    /// </summary>
    private bool m_bLetterRotating;
    /// <summary>
    /// Ring moves so far, seeded in I06_OnOpen from the activation counts of the five row hotspots
    /// and raised by RotateRow; CheckCryptexWord plays hint sentences at 10, 20 and 30.
    /// </summary>
    private int m_TotalCryptexMovements;
    public AnimationClip m_AnimClipDishCover;
    public float m_TimeAniCryptex = 0.1f;
    /// <summary>
    /// 360 / 26: one letter step of a ring for the 26-letter alphabet below.
    /// </summary>
    private float fAngleForLetter = 13.846154f;
    /// <summary>
    /// Order of letters on each ring; a forward step moves to the next character and Z wraps to A.
    /// </summary>
    private string m_CryptexDifferentLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    /// <summary>
    /// Word currently shown on the rings, one character per ring; it persists between openings and
    /// is changed one character at a time.
    /// </summary>
    public string m_CryptexLetters = "RYVDJ";
    /// <summary>
    /// Maps an upper-case word to the phrase ID of the script row that reacts to it; filled by
    /// LoadCryptexSentences.
    /// </summary>
    private Dictionary<string, int> m_vCryptexWordsSentencesDictionary = new Dictionary<string, int>();
    /// <summary>
    /// Sub-hotspot and action values a Cryptex script row must have to be read as a word row.
    /// </summary>
    private string m_SugusWords = "OnOpen";
    private string m_ActionWords = "Words";
    /// <summary>
    /// Phrase of the Cryptex OnOpen Enable rows played as a movement hint; set to 6, 8 or 10 in
    /// CheckCryptexWord.
    /// </summary>
    private int m_SentenceNumber = 6;

    private void DisableI05Items()
    {
        MAUSL.SetIncident("I00_Smartphone", "Lost", false);
        MAUSL.SetIncident("I00_Chopsticks", "NotTaken", false);
        MAUSL.SetIncident("I00_InfoWifi", "NotAvailable", false);
        MAUSL.SetIncident("I00_InfoCorp", "NotAvailable", false);
        MAUSL.DisableHotspot("AmandaCardI_Back_Item");
    }

    /// <summary>
    /// Runs on every entry into the scene; only the first activation of OnOpen does the one-time
    /// setup, while the fade-in and input unlock happen every time.
    /// </summary>
    public void I06_OnOpen()
            {
            if (MAUWorld.Instance.CurrentLoadedScene == "I06_NYhotel_Sunset")
            {
                // OnConversationViewportsClosed starts the stand-up sequence after the reception
                // call; OnDestroy removes this listener.
                MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnConversationViewportsClosed, false);
            }

            // Counting earlier ring moves keeps the hint sentences at 10, 20 and 30 moves in step
            // across visits, since the counter itself is not stored.
            m_TotalCryptexMovements = MAUSL.GetActivatedTimes("Cryptex_Row1") + MAUSL.GetActivatedTimes("Cryptex_Row2") +
                                      MAUSL.GetActivatedTimes("Cryptex_Row3") + MAUSL.GetActivatedTimes("Cryptex_Row4") +
                                      MAUSL.GetActivatedTimes("Cryptex_Row5");

            // Called before any cryptex click, so CheckCryptexWord can look words up.
            LoadCryptexSentences();
            // First visit only: clears items of the previous scene and hides burrito, cryptex and
            // pillow zippers until the story enables them.
            if (MAUSL.GetActivatedTimes("OnOpen") == 1)
            {
                DisableI05Items();

                // Music
                MAUSL.PlaySound(MAUSoundType.Music, "Hotel", false);

                MAUSL.DisableGameObject("Burrito_Principal", false);
                MAUSL.DisableHotspot("Burrito");
                MAUSL.DisableHotspot("Cryptex");
                MAUSL.DisableHotspot("PillowLeft_Zipper");
                MAUSL.DisableHotspot("PillowRight_Zipper");

                MAUSL.SetIncident("I00_Smartphone", "Lost", false);
                MAUSL.SetIncident("I00_InfoBook", "Lost", false);
            }

            MAUWorld.Instance.Veil.FadeIn(1.00f);
            MAUWorld.Instance.LockInput = false;
            }

    public void I06_OnOpen_OnOpen()
    {

    }

    public void I06_OnOpen_OnOpen_Enable_2()
    {
        MAUSL.SetDialogPosition(20, 20);
    }

    public void I06_OnOpen_OnOpen_Enable_4()
    {
        MAUSL.SetDialogPosition(20, 20);
    }

    public void I06_OnOpen_OnOpen_Enable_6()
    {
        MAUSL.SetDialogPosition(20, 20);
    }

    /// <summary>
    /// On the final phrase of the opening dialog the UI and cursor come back; the progress incident
    /// is set only on the first opening.
    /// </summary>
    public void I06_OnOpen_OnOpen_Enable_90()
    {
        MAUSL.ShowUI();
        MAUSL.CursorShow();
        if (MAUSL.GetActivatedTimes("OnOpen") == 1)
        {
            //Set Progress Incident
            MAUSL.SetProgressIncident("IP_NYHotelPart2");
        }
    }

    public void I06_Phone()
    {

    }

    public void I06_Phone_OnOpen()
    {
        MAUSL.SkipDialogPhrase(90);
    }

    public void I06_Phone_OnOpen_Enable_2()
    {
        // From the second opening on, phrase 2 is dropped.
        if (MAUSL.GetActivatedTimes("Phone_OnOpen") > 1)
        {
            MAUSL.SkipDialogPhrase(2);
        }
    }

    public void I06_Phone_OnOpen_Enable_90()
    {

    }

    public void I06_Phone_Phone()
    {

    }

    public void I06_Phone_Phone_Enable_1()
    {
        // Once option 2/3 of the reception conversation has been chosen, only phrase 2 plays;
        // otherwise the queued dialog is discarded and John sits down to call.
        if (MAUSL.Conv_Option_GetChosenTimes("I06_Reception", 2, 3) > 0)
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUDialogManager.Instance.FlushQueue();
            StartCoroutine(CallingReception());
        }
    }

    /// <summary>
    /// Snaps the player onto the sitting mark so the sit animation starts from a fixed pose, then
    /// loads the reception conversation when the animation ends.
    /// </summary>
    private IEnumerator CallingReception()
    {
        MAUSL.LockInputAndHideCursor();

        MAUWorld.Instance.CurrentPlayerGameObject.transform.position = m_DummyJohnSitOnBedPos.transform.position;
        MAUWorld.Instance.CurrentPlayerGameObject.transform.rotation = Quaternion.LookRotation(m_DummyJohnSitOnBedPos.transform.forward);

        MAUSL.CloseLastViewport();
        // Short pause after closing the viewport before the sit animation is triggered.
        yield return new WaitForSeconds(0.3f);
        MAUSL.SetAnimParameter("John_I_Shirt", "SitsOnBed", "B", "true");

        //Show Fixed Phone
        yield return new WaitForSeconds(m_TimeForHidingPhone);
        // The phone is reparented to the hand and zeroed there so it follows the hand bone for the
        // rest of the animation.
        m_phone.SetParent(m_johnHand);
        m_phone.localPosition = Vector3.zero;
        // Waits out the rest of the sit clip; with a 3 s clip and the default 1.2 s the total wait
        // after the trigger is 1.2 + 1.8 = 3 s.
        yield return new WaitForSeconds(MAUUtils.GetAnimationClipLengthInSeconds(m_JohnSitsClip) - m_TimeForHidingPhone);

        MAUSL.Conv_Load("Conv_I06_Reception");
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
    }

    public void I06_Phone_Phone_Enable_2()
    {

    }

    public void I06_Phone_Phone_TokenI_90()
    {

    }

    public void I06_Phone_Phone_AmandaCardI_1()
    {
        // The inserted reception rows depend on the faithfulness incident: the array starts at 6
        // when Unfaithful and at 4 otherwise.
        if (MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Unfaithful"))
        {
            MAUSL.InsertRowsTextOnly("Conv", "I05_Reception", "Lv1", "Ch3", new int[] { 6, 10 });
        }
        else
        {
            MAUSL.InsertRowsTextOnly("Conv", "I05_Reception", "Lv1", "Ch3", new int[] { 4, 10 });
        }

        // If AmandaCardI has never been used with Phone_Phone, phrase 2 is skipped.
        if (MAUSL.Item_GetUsedTimesWith("AmandaCardI", "Phone_Phone", false) == 0)
        {
            MAUSL.SkipDialogPhrase(2);
        }
    }

    public void I06_Phone_Phone_AmandaCardI_2()
    {

    }

    public void I06_Phone_Phone_Flashlight_2()
    {

    }

    public void I06_CentralParkMap()
    {

    }

    public void I06_CentralParkMap_OnOpen()
    {

    }

    public void I06_CentralParkMap_OnOpen_Enable_90()
    {

    }

    public void I06_CentralParkMap_OnOpen_Flashlight_90()
    {
        ChangeViewport();
    }

    /// <summary>
    /// Swaps to the flashlight version of the map and keeps the inventory visible there, with the
    /// cursor highlighting while items are shown.
    /// </summary>
    private void ChangeViewport()
    {
        MAUViewportManager.Instance.OpenViewport(centralParkMapWithFlashlightViewport, true, false);
        MAUWorld.Instance.UIController.Cursor.HighlightWhenShowingItems = true;
        centralParkMapWithFlashlightViewport.AlwaysShowInventory = true;
    }

    public void I06_CentralParkMap_MeetingPoint()
    {

    }

    public void I06_CentralParkMap_MeetingPoint_Enable_2()
    {

    }

    public void I06_CentralParkMap_MeetingPoint_Enable_4()
    {

    }

    public void I06_CentralParkMap_MeetingPoint_Enable_6()
    {

    }

    /// <summary>
    /// Ends the scene: closes the map, hides inventory, locks UI and cursor and waits for the
    /// viewport close animation before fading out.
    /// </summary>
    public void I06_CentralParkMap_MeetingPoint_Enable_90()
    {
        MAUSL.CloseLastViewport();
        MAUMessaging.Send(GameEvent.ShowInventory, false);

        MAUWorld.Instance.UIController.UIButtonsLocked = true;
        MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds, MAUMessaging.Priority.Lowest);
    }

    private bool OnViewportCloseAnimationEnds(GameEvent gameEvent, params object[] param)
    {
        // Removed at once so the ending runs a single time even if further close animations
        // follow.
        MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds);
        MAUHotspotManager.Instance.DisableAllMainHotspots();
        MAUSL.LockInputAndHideCursor();
        MAUWorld.Instance.Veil.FadeOut(2.0f, 0.0f);
        // The 2 s delay matches the 2 s fade-out, so the next scene opens on a dark screen.
        Invoke("I06_Ending", 2.0f);
        return false;
    }

    public void I06_Ending()
    {
        MAUSL.OpenScene("I03_ConservatoryWate|0", false);
    }

    public void I06_TVSet()
    {

    }

    public void I06_TVSet_OnOpen()
    {

    }

    public void I06_TVSet_OnOpen_Enable_1()
    {

    }

    public void I06_TVSet_OnOpen_Enable_2()
    {

    }

    public void I06_TVSet_OnOpen_Enable_90()
    {

    }

    public void I06_TVSet_OnOpen_Flashlight_2()
    {

    }

    public void I06_TVSet_USBSPort()
    {

    }

    public void I06_TVSet_USBSPort_Enable_90()
    {

    }

    public void I06_TVSet_USBSPort_Pendrive_2()
    {

    }

    /// <summary>
    /// Hides the inventory and closes item windows before the full-screen video so nothing stays
    /// over it.
    /// </summary>
    public void I06_TVSet_USBSPort_Pendrive_90()
    {
        MAUInventoryManager.Instance.Show(false);

        MAUSL.LockInputAndHideCursor();
        MAUWorld.Instance.UIController.UIButtonsLocked = true;
        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
        StartCoroutine(LaunchScarpettaVideo());
    }

    /// <summary>
    /// The pendrive leaves the inventory and the USB hotspot is disabled only after the video
    /// coroutine has finished.
    /// </summary>
    private IEnumerator LaunchScarpettaVideo()
    {
        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VI_ScarpettaTV"));

        //Set Progress Incident
        MAUSL.SetIncident("I00_Pendrive", "Lost", false);
        MAUSL.DisableHotspot("TVSet_USBSPort");

        // Half a second of pause after the video before input returns and the follow-up rows play.
        yield return new WaitForSeconds(0.5f);
        MAUSL.UnlockInputAndShowCursor();
        MAUSL.PlayRows("I06", "AfterVI_ScarpettaTV", "OnOpen", "Enable");
        MAUSL.PlayDialog();
    }

    public void I06_AfterVI_ScarpettaTV()
    {

    }

    public void I06_AfterVI_ScarpettaTV_OnOpen()
    {

    }

    public void I06_AfterVI_ScarpettaTV_OnOpen_Enable_2()
    {
        MAUSL.SetDialogPosition(20, 20);
    }

    public void I06_AfterVI_ScarpettaTV_OnOpen_Enable_4()
    {
        // Besides positioning the dialog, phrase 6 is dropped from this sequence.
        MAUSL.SetDialogPosition(20, 20);
        MAUSL.SkipDialogPhrase(6);
    }

    public void I06_AfterVI_ScarpettaTV_OnOpen_Enable_6()
    {
        MAUSL.SetDialogPosition(20, 20);
    }

    /// <summary>
    /// After the TV video the pillow zippers become usable and the next inventory close plays the
    /// rope video.
    /// </summary>
    public void I06_AfterVI_ScarpettaTV_OnOpen_Enable_90()
    {
        MAUWorld.Instance.UIController.UIButtonsLocked = false;
        MAUSL.LockInputAndHideCursor();
        MAUSL.EnableHotspot("PillowLeft_Zipper");
        MAUSL.EnableHotspot("PillowRight_Zipper");
        MAUMessaging.AddListener(GameEvent.InventoryClosed, LaunchVideoJohnAtaCabos, true);

        //Set Progress Incident
        MAUSL.SetIncident("I00_InfoMeeting", "Available", false);
        MAUSL.SetProgressIncident("IP_GetInfoMeeting");
    }

    /// <summary>
    /// Input stays locked from I06_AfterVI_ScarpettaTV_OnOpen_Enable_90 until VI_JohnTiesRopesEnds
    /// runs at the end of this video.
    /// </summary>
    private bool LaunchVideoJohnAtaCabos(GameEvent gameEvent, params object[] param)
    {
        MAUSL.ShowVideoFullScreen("VI_JohnTiesRopes", VI_JohnTiesRopesEnds);
        return false;
    }

    private void VI_JohnTiesRopesEnds()
    {
        MAUSL.CloseViewport("VI_JohnTiesRopes");
        MAUSL.UnlockInputAndShowCursor();
    }

    public void I06_VentGrid()
    {

    }

    public void I06_VentGrid_OnOpen()
    {

    }

    public void I06_VentGrid_OnOpen_Enable_2()
    {
        // Once the pendrive has been used with the TV port, the queued dialog is replaced by the
        // VentGrid row 2 of the I05 script.
        if (MAUSL.GetActivatedTimes("TVSet_USBSPort") >= 1)
        {
            MAUDialogManager.Instance.FlushQueue();
            MAUSL.PlayRows("I05", "VentGrid", "OnOpen", "Enable", new int[] { 2 });
        }
    }

    public void I06_VentGrid_OnOpen_Flashlight_2()
    {

    }

    public void I06_VentGrid_OnOpen_AmandaCardI_2()
    {

    }

    public void I06_ChryslerBuilding()
    {

    }

    public void I06_ChryslerBuilding_OnOpen()
    {

    }

    public void I06_ChryslerBuilding_OnOpen_Enable_90()
    {

    }

    public void I06_ChryslerBuilding_OnOpen_Flashlight_2()
    {

    }

    public void I06_Brochures()
    {

    }

    public void I06_Brochures_OnOpen()
    {

    }

    public void I06_Brochures_OnOpen_Enable_2()
    {
        // First opening: phrase 2. Later openings: both phrases are skipped while the envelope is
        // not taken, otherwise only phrase 4 plays.
        if (MAUSL.GetActivatedTimes("Brochures_OnOpen") == 1)
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            if (MAUSL.CheckIncidentState("I00_Envelope", "NotTaken"))
            {
                MAUSL.SkipDialogPhrase(new int[] { 2, 4 });
            }
            else
            {
                MAUSL.KeepPhrase(4);
            }
        }
    }

    public void I06_Brochures_OnOpen_Enable_4()
    {

    }

    public void I06_Brochures_OnOpen_Flashlight_2()
    {

    }

    public void I06_Brochures_Envelope()
    {

    }

    public void I06_Brochures_Envelope_Enable_2()
    {

    }

    /// <summary>
    /// DontCloseInventoryNextTime keeps the inventory open for the pickup animation; input is
    /// unlocked when that animation ends.
    /// </summary>
    public void I06_Brochures_Envelope_Enable_90()
    {
        MAUSL.LockInputAndHideCursor();

        MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
        MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent, true);
        MAUSL.GetItem("Brochures_Envelope");

        //Set Progress Incident
        MAUSL.SetProgressIncident("IP_GetItemEnvelope");
    }

    public void I06_Burrito()
    {

    }

    public void I06_Burrito_OnOpen()
    {

    }

    public void I06_Burrito_OnOpen_Enable_2()
    {

    }

    public void I06_Burrito_Burrito()
    {

    }

    public void I06_Burrito_Burrito_Enable_90()
    {
        StartCoroutine(OpenCryptex());
    }

    /// <summary>
    /// Plays the dish-cover opening, swaps the covered model for the uncovered one and hands over
    /// from the burrito hotspot to the cryptex.
    /// </summary>
    private IEnumerator OpenCryptex()
    {
        MAUSL.LockInputAndHideCursor();
        MAUDialogManager.Instance.FlushQueue();

        // Waits one frame after flushing dialog before the animation trigger is set.
        yield return null;
        
        MAUSL.SetAnimParameter("Dish_cover_Inside", "DishOpens", "B", "true");
        MAUSL.PlaySoundOnce(MAUSoundType.FX, "I_DESTAPAR");

        // The models are swapped 0.3 s before the cover clip ends.
        yield return new WaitForSeconds(MAUUtils.GetAnimationClipLengthInSeconds(m_AnimClipDishCover) - 0.3f);
        MAUSL.DisableGameObject("Dish_cover_Puesta", false);
        MAUSL.EnableGameObject("Dish_cover_Quitada");

        MAUSL.DisableHotspot("Burrito");
        MAUSL.EnableHotspot("Cryptex");
        MAUSL.OpenHotspot("Cryptex", true);

        MAUSL.UnlockInputAndShowCursor();
    }

    public void I06_Cryptex()
    {

    }

    /// <summary>
    /// Each opening rebuilds the ring poses from m_CryptexLetters: bones go back to zero, then each
    /// ring is turned from its base letter to the letter it must show.
    /// </summary>
    public void I06_Cryptex_OnOpen()
    {
        // Leave the cryptex in his original position
        for (int i = 0; i < 5; i++)
        {
            m_CryptexBones[i].transform.localRotation = Quaternion.Euler(Vector3.zero);
        }

        // Once the pendrive is taken or lost, the cryptex always shows the solved word.
        if (MAUSL.CheckIncidentState("I00_Pendrive", "Taken") || MAUSL.CheckIncidentState("I00_Pendrive", "Lost"))
        {
            m_CryptexLetters = "GINES";
        }

        // Set the requested cryptex
        for (int i = 0; i < 5; i++)
        {
            // The base letters R, Y, V, D, J are what each ring shows at zero rotation, matching
            // the default word.
            int iDecalpos = 0;
            int iLetterPos = m_CryptexDifferentLetters.IndexOf(m_CryptexLetters[i]);

            // Angle = (base index − target index) × 13.846. For ring 0 showing G: (17 − 6) ×
            // 13.846 ≈ 152.3°; with the default word every ring gets 0°.
            switch (i)
            {
                case 0: iDecalpos = m_CryptexDifferentLetters.IndexOf("R"[0]); break;
                case 1: iDecalpos = m_CryptexDifferentLetters.IndexOf("Y"[0]); break;
                case 2: iDecalpos = m_CryptexDifferentLetters.IndexOf("V"[0]); break;
                case 3: iDecalpos = m_CryptexDifferentLetters.IndexOf("D"[0]); break;
                case 4: iDecalpos = m_CryptexDifferentLetters.IndexOf("J"[0]); break;
            }

            // Calculate the rotation angle
            float fRotation = (iDecalpos - iLetterPos) * fAngleForLetter;

            // Rotate the model
            m_CryptexBones[i].transform.Rotate(fRotation, 0, 0);
        }
    }

    /// <summary>
    /// Phrase 20 once the pendrive is taken or lost, phrases 2 and 4 on the first cryptex
    /// activation, and otherwise phrases 2 to 10 and 20 are skipped.
    /// </summary>
    public void I06_Cryptex_OnOpen_Enable_2()
    {
        // Get Gines in the Cryptex
        if (!MAUSL.CheckIncidentState("I00_Pendrive", "NotTaken"))
        {
            MAUSL.KeepPhrase(20);
        }
        else if (MAUSL.GetActivatedTimes("Cryptex") == 1)
        {
            MAUSL.KeepPhrase(2, 4);
        }
        else
        {
            MAUSL.SkipDialogPhrase(2, 4, 6, 8, 10, 20);
        }
    }

    public void I06_Cryptex_OnOpen_Enable_4()
    {

    }

    public void I06_Cryptex_OnOpen_Enable_6()
    {

    }

    public void I06_Cryptex_OnOpen_Enable_8()
    {

    }

    public void I06_Cryptex_OnOpen_Enable_10()
    {

    }

    public void I06_Cryptex_OnOpen_Enable_12()
    {

    }

    public void I06_Cryptex_OnOpen_Enable_14()
    {

    }

    public void I06_Cryptex_OnOpen_Enable_16()
    {

    }

    public void I06_Cryptex_OnOpen_Enable_18()
    {

    }

    public void I06_Cryptex_OnOpen_Enable_20()
    {

    }

    public void I06_Cryptex_OnOpen_Enable_22()
    {

    }

    public void I06_Cryptex_OnOpen_Flashlight_2()
    {

    }

    public void I06_Cryptex_OnOpen_TokenI_2()
    {

    }

    public void I06_Cryptex_OnOpen_AmandaCardI_2()
    {

    }

    public void I06_Cryptex_Row1_Enable_90()
    {
        RotateRow(0);
    }

    public void I06_Cryptex_Row2_Enable_90()
    {
        RotateRow(1);
    }

    public void I06_Cryptex_Row3_Enable_90()
    {
        RotateRow(2);
    }

    public void I06_Cryptex_Row4_Enable_90()
    {
        RotateRow(3);
    }

    public void I06_Cryptex_Row5_Enable_90()
    {
        RotateRow(4);
    }

    /// <summary>
    /// Starts a one-letter turn of a ring; Update then animates it through ControlCryptexAnimation,
    /// which also changes the word and checks it at the end.
    /// </summary>
    private void RotateRow(int iRow)
    {
        if (m_bLetterRotating == true)
        {
            return;
        }
        // Fresh animation from 0 to one letter step, so every click turns exactly 13.846°.
        fRotatedAngle = 0;
        m_AniCryptex = new MAUAnimatedFloat(0, fAngleForLetter, m_TimeAniCryptex, m_TypeAniCryptex);

        m_BoneToRotate = iRow;
        // Counted as soon as the turn starts, before CheckCryptexWord tests the total.
        m_TotalCryptexMovements++;
        m_bLetterRotating = true;
        if (m_AniCryptex == null || m_AniCryptex.IsDone == false)
        {
            MAUSL.PlaySoundOnce(MAUSoundType.FX, "I_CRYPTEX");
        }
    }

    /// <summary>
    /// Each frame while a turn runs, the bone is rotated by the difference between the animated
    /// value and what has been applied so far.
    /// </summary>
    void ControlCryptexAnimation()
    {
        if (m_bLetterRotating == true)
        {
            if (m_AniCryptex != null && m_AniCryptex.IsDone == false)
            {
                // Example: values 4 then 9 rotate by 4 and then 5, leaving fRotatedAngle at 9.
                float fAnimUpdatedValue = m_AniCryptex.Value - fRotatedAngle;
                m_CryptexBones[m_BoneToRotate].transform.Rotate(-fAnimUpdatedValue, 0, 0);
                fRotatedAngle += fAnimUpdatedValue;
            }
            else
            {
                // When the animation ends, any part of the letter step not yet applied is added
                // (13.846 − 9 = 4.846 in the example) so rings stay aligned on whole letters.
                if ((fAngleForLetter - fRotatedAngle) > float.Epsilon)
                {
                    float fRemainingAngle = fAngleForLetter - fRotatedAngle;
                    m_CryptexBones[m_BoneToRotate].transform.Rotate(-fRemainingAngle, 0, 0);
                }
                // The flag is cleared before the word changes, so a click during the checks below
                // can start the next turn.
                m_bLetterRotating = false;
                ChangingCryptexWord(m_BoneToRotate);
                CheckCryptexWord();
            }
        }
    }

    /// <summary>
    /// Reacts to the new word: achievement counter, the word's own phrase, or a hint sentence by
    /// move count.
    /// </summary>
    void CheckCryptexWord()
    {
        // Each time HENRY or WHITE is formed the CRYPTEX_HENRY variable goes up by one.
        if (m_CryptexLetters.Equals("HENRY") || m_CryptexLetters.Equals("WHITE"))
        {
            MAUAchievementsManager.GetVariable("CRYPTEX_HENRY").Value = MAUAchievementsManager.GetVariable("CRYPTEX_HENRY").Value + 1;
        }

        if (m_vCryptexWordsSentencesDictionary.ContainsKey(m_CryptexLetters))
        {
            MAUSL.PlayRows("I06", "Cryptex", "OnOpen", "Words", new int[] { m_vCryptexWordsSentencesDictionary[m_CryptexLetters] });
            MAUSL.PlayDialog();

            // GINES returns early, so no move-count hint competes with it; skipping its phrase
            // opens the cryptex.
            if (m_CryptexLetters.Equals("GINES"))
            {
                MAUMessaging.AddListener(GameEvent.DialogSkipped, OnClickForGines, false);
                return;
            }
        }

        // Hints play only at exactly 10, 20 or 30 moves: 20 moves gives phrase 8, while 25 or 40
        // give nothing.
        if (m_TotalCryptexMovements % 10 == 0 && m_TotalCryptexMovements > 0 && m_TotalCryptexMovements < 40)
        {
            if (m_TotalCryptexMovements == 10)
                m_SentenceNumber = 6;
            else if (m_TotalCryptexMovements == 20)
                m_SentenceNumber = 8;
            else if (m_TotalCryptexMovements == 30)
                m_SentenceNumber = 10;

            // If a dialog is on screen, the hint waits until that dialog is skipped.
            if (MAUDialogManager.Instance.IsShowingDialog)            
                MAUMessaging.AddListener(GameEvent.DialogSkipped, OnClickForSentence, false);            
            else
            {
                MAUSL.PlayRows("I06", "Cryptex", "OnOpen", "Enable", new int[] { m_SentenceNumber });
                MAUSL.PlayDialog();
            }
        }
    }

    /// <summary>
    /// One-shot: flushes the queue, plays the stored hint phrase and removes itself.
    /// </summary>
    private bool OnClickForSentence(GameEvent gameEvent, params object[] param)
    {
        MAUDialogManager.Instance.FlushQueue();
        MAUSL.PlayRows("I06", "Cryptex", "OnOpen", "Enable", new int[] { m_SentenceNumber });
        MAUSL.PlayDialog();
        MAUMessaging.RemoveListener(GameEvent.DialogSkipped, OnClickForSentence);
        return false;
    }

    /// <summary>
    /// Locks input, hides the hotspot controls and plays the opening video over the current
    /// viewport; clicks may not close the viewport during it.
    /// </summary>
    private bool OnClickForGines(GameEvent gameEvent, params object[] param)
    {
        MAUSL.LockInputAndHideCursor();
        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();

        MAUSL.OverlapVideoInViewport("VI_CriptexOpens", MAUViewportManager.Instance.CurrentViewport, true, OnVI_CriptexOpensEnds);

        MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;

        MAUSL.DisableGameObject("Hotspots_Cryptex", false);
        MAUMessaging.RemoveListener(GameEvent.DialogSkipped, OnClickForGines);
        return false;
    }

    /// <summary>
    /// Gives the pendrive, allows click-closing again and closes the cryptex viewport after 2 s;
    /// input returns on the next inventory close.
    /// </summary>
    private void OnVI_CriptexOpensEnds()
    {
        MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
        MAUSL.SetIncident("I00_Pendrive", "Taken", false);
        MAUViewportManager.Instance.CloseCurrentViewportDelayed(2.0f);
        MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;

        MAUSL.SetProgressIncident("IP_GetPendriveFromCryptex");
    }

    /// <summary>
    /// Advances the letter of one ring by one step. Example: RYVDJ with ring 2 becomes RYWDJ; a Z
    /// becomes A.
    /// </summary>
    void ChangingCryptexWord(int iRow)
        {
            char letterToChange = m_CryptexLetters[iRow];

            if (m_CryptexDifferentLetters.IndexOf(letterToChange) < m_CryptexDifferentLetters.Length - 1)
            {
                letterToChange = m_CryptexDifferentLetters[m_CryptexDifferentLetters.IndexOf(letterToChange) + 1];
            }
            else
            {
                letterToChange = m_CryptexDifferentLetters[0];
            }

            // Rebuilds the word with only position iRow replaced; the other characters keep their
            // places.
            m_CryptexLetters = m_CryptexLetters.Substring(0, iRow) +
                                letterToChange +
                                m_CryptexLetters.Substring(iRow + 1,
                                                m_CryptexLetters.Length - iRow - 1);
        }

    /// <summary>
    /// Fills the word table from Cryptex script rows whose sub-hotspot and action match
    /// m_SugusWords and m_ActionWords.
    /// </summary>
    void LoadCryptexSentences()
    {
        MAUScriptRow[] vRows = MAUWorld.Instance.Script.GetRowsFromHotspot("Cryptex");
        if (vRows != null)
        {
            // Check words
            foreach (MAUScriptRow row in vRows)
            {
                if (row.SubHotspot == m_SugusWords && row.Action == m_ActionWords)
                {
                    // Check word dialog
                    string sWordDialog = row.GetTranslatedTextWithQuotes();

                    // Check multiple words in the same dialog
                    if (sWordDialog.Contains("--"))
                    {
                        // The text StringExtension.Between returns for the -- markers is split on
                        // '|' into one or more words that share this row.
                        string[] sWords = StringExtension.Between(sWordDialog, "--", "--").Split('|');

                        if (sWords != null)
                        {
                            foreach (string sWord in sWords)
                            {
                                // Keys are upper-cased to match m_CryptexLetters; Dictionary.Add
                                // throws if a word is already in the table.
                                m_vCryptexWordsSentencesDictionary.Add(sWord.ToUpper(), row.PharseID);
                            }
                        }
                    }
                }
            }
        }
    }

    public void I06_PillowLeft()
    {

    }

    public void I06_PillowLeft_OnOpen()
    {

    }

    /// <summary>
    /// Shared by both pillows; the viewport name decides which pillow is open, and any name other
    /// than pillowleft_vp counts as the right one.
    /// </summary>
    public void I06_PillowLeft_OnOpen_Enable_2()
    {
        // Before the pendrive is used on the TV: phrase 2 when neither pillow has been seen, else
        // 4 for an unseen pillow and 6 for one seen before.
        if (MAUSL.Item_GetUsedTimesWith("Pendrive", "TVSet_USBSPort", false) == 0)
        {
            // Example: left first gives 2, then right gives 4, then left again gives 6.
            if (MAUSL.CheckIncidentState("I06_PillowLeft", "NotLookedAt") && MAUSL.CheckIncidentState("I06_PillowRight", "NotLookedAt"))
            {
                MAUSL.KeepPhrase(2);
            }
            else if (MAUViewportManager.Instance.CurrentViewport.Name.ToLower().Equals("pillowleft_vp"))
            {
                if (MAUSL.CheckIncidentState("I06_PillowLeft", "NotLookedAt"))
                {
                    MAUSL.KeepPhrase(4);
                }
                else
                {
                    MAUSL.KeepPhrase(6);
                }
            }
            else
            {
                if (MAUSL.CheckIncidentState("I06_PillowRight", "NotLookedAt"))
                {
                    MAUSL.KeepPhrase(4);
                }
                else
                {
                    MAUSL.KeepPhrase(6);
                }
            }

            // The current pillow is marked as seen after the phrase is chosen, so the check above
            // still sees the state before this opening.
            if (MAUViewportManager.Instance.CurrentViewport.Name.ToLower().Equals("pillowleft_vp"))
            {
                MAUSL.SetIncident("I06_PillowLeft", "LookedAt", false);
            }
            else
            {
                MAUSL.SetIncident("I06_PillowRight", "LookedAt", false);
            }
        }
        else
        {
            // After the pendrive was used: phrase 8 while the flashlight is not taken, otherwise
            // 6.
            if (MAUSL.CheckIncidentState("I00_Flashlight", "NotTaken"))
            {
                MAUSL.KeepPhrase(8);
            }
            else
            {
                MAUSL.KeepPhrase(6);
            }
        }
    }

    public void I06_PillowLeft_OnOpen_Enable_4()
    {

    }

    public void I06_PillowLeft_OnOpen_Enable_6()
    {

    }

    public void I06_PillowLeft_OnOpen_Enable_8()
    {

    }

    public void I06_PillowLeft_Zipper()
    {

    }

    public void I06_PillowLeft_Zipper_Enable_2()
    {

    }

    /// <summary>
    /// Either zipper gives the flashlight; both zippers are disabled at once so it is taken only
    /// once.
    /// </summary>
    public void I06_PillowLeft_Zipper_Enable_90()
    {
        MAUSL.LockInputAndHideCursor();

        MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
        MAUSL.SetIncident("I00_Flashlight", "Taken", false);
        MAUSL.DisableHotspot("PillowLeft_Zipper");
        MAUSL.DisableHotspot("PillowRight_Zipper");

        //Set Progress Incident
        MAUSL.SetProgressIncident("IP_GetItemFlashlight");
    }

    public void I06_PillowRight()
    {

    }

    public void I06_PillowRight_OnOpen()
    {

    }

    public void I06_PillowRight_OnOpen_Enable_90()
    {

    }

    public void I06_PillowRight_Zipper()
    {

    }

    public void I06_PillowRight_Zipper_Enable_90()
    {

    }

    /// <summary>
    /// Removes the listener added in I06_OnOpen, so a destroyed component gets no more conversation
    /// events.
    /// </summary>
    private void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.ConversationViewportsClosed, OnConversationViewportsClosed);
    }

    private bool OnConversationViewportsClosed(GameEvent gameEvent, params object[] param)
    {
        // Stand-up starts only when the reception conversation was just left; other conversation
        // closes are ignored.
        if (MAUSL.CheckIncidentState("I06_ConvReception", "JustExit"))
        {
            MAUSL.LockInputAndHideCursor();
            StartCoroutine(OnGoingUpFromBedI06());
        }
        return false;
    }

    /// <summary>
    /// Mirrors CallingReception: snaps the player to the get-up mark, plays the stand-up, puts the
    /// phone back and then either ends or goes on to the burrito.
    /// </summary>
    private IEnumerator OnGoingUpFromBedI06()
    {
        //Go to the exact position you should be when john gets up from bed
        MAUWorld.Instance.CurrentPlayerGameObject.transform.position = m_DummyJohnRaiseFromBedPos.transform.position;
        MAUWorld.Instance.CurrentPlayerGameObject.transform.rotation = Quaternion.LookRotation(m_DummyJohnRaiseFromBedPos.transform.forward);

        MAUSL.SetAnimState("John_I_Shirt", "John_Antiquarian_Shirt_Bed_Up");

        //Start animation
        MAUSL.SetAnimParameter("John_I_Shirt", "SitsOnBed", "B", "false");

        //Show Fixed Phone
        yield return new WaitForSeconds(m_TimeForShowingPhone);
        // The phone goes back to its base with local position, rotation and scale reset, so its
        // pose does not depend on the hand.
        m_phone.SetParent(m_phoneBase);
        m_phone.localPosition = Vector3.zero;
        m_phone.localRotation = Quaternion.Euler(Vector3.zero);
        m_phone.localScale = Vector3.one;

        // Waits the full stand-up clip, counted from after the phone delay.
        yield return new WaitForSeconds(MAUUtils.GetAnimationClipLengthInSeconds(m_JohnGoingUpClip));

        MAUSL.SetIncident("I06_ConvReception", "NotIn", false);

        // If the burrito was ordered during the call, the burrito coroutine runs and unlocks input
        // itself.
        if (MAUSL.CheckIncidentState("I06_Burrito", "AskedFor"))
        {
            yield return StartCoroutine(OnBurritoOnBedI06());
        }
        else
        {
            MAUSL.UnlockInputAndShowCursor();
        }
    }

    /// <summary>
    /// Drives the cryptex animation; does nothing when no ring is turning.
    /// </summary>
    private void Update()
    {
        ControlCryptexAnimation();
    }

    /// <summary>
    /// Fades to black, plays the I05 phone row 2 and waits for the player to skip it before the
    /// burrito appears.
    /// </summary>
    private IEnumerator OnBurritoOnBedI06()
    {
        MAUSL.SetIncident("I06_Burrito", "OnBed", false);

        MAUSL.HideUI();

        yield return new WaitForSeconds(1);

        MAUWorld.Instance.Veil.FadeOut(1.00f, 0.0f);

        yield return new WaitForSeconds(1.50f);

        MAUSL.PlayRows("I05", "Phone", "OnOpen", "Enable", new int[] { 2 });
        MAUSL.PlayDialog();

        // Waits until the balloon is on screen and built before unlocking input, so the skip click
        // lands on a shown dialog.
        while (!MAUDialogManager.Instance.IsShowingDialog || MAUDialogManager.Instance.BuildingBalloon)
        {
            yield return null;
        }

        // After input returns, skipping the dialog runs OnClickForBurrito.
        MAUSL.UnlockInputAndShowCursor();

        // Check skipping the dialog to move burrito hotspot
        MAUMessaging.AddListener(GameEvent.DialogSkipped, OnClickForBurrito, false);
    }

    /// <summary>
    /// Called through Invoke from OnClickForBurrito once the fade-in has run for 1 s.
    /// </summary>
    void ShowUI()
    {
        MAUSL.ShowUI();
        MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
    }

    /// <summary>
    /// One-shot: places John in front of the burrito, shows it and its hotspot, fades in and
    /// restores UI after 1 s.
    /// </summary>
    private bool OnClickForBurrito(GameEvent gameEvent, params object[] param)
    {
        MAUWorld.Instance.CurrentPlayerGameObject.transform.position = m_DummyJohnInFrontOfBurrito.transform.position;
        MAUWorld.Instance.CurrentPlayerGameObject.transform.rotation = Quaternion.LookRotation(m_DummyJohnInFrontOfBurrito.transform.forward);
        MAUSL.EnableGameObject("Burrito_Principal");
        MAUSL.EnableHotspot("Burrito");

        MAUWorld.Instance.Veil.FadeIn(1.00f);

        Invoke("ShowUI", 1f);

        MAUMessaging.RemoveListener(GameEvent.DialogSkipped, OnClickForBurrito);

        //Set Progress Incident
        MAUSL.SetProgressIncident("IP_BurritoInRoom");
        return false;
    }
}
