/*
 * Runs one room: walking the character in and out, a mirror that cycles through eight hotspots and
 * videos, a drawer toggle, a skeleton overlay, candles, and a triangle hotspot whose lamp use ends
 * the block with an outro video. Room state lives in named incidents read and written through
 * MAUSL, such as M04_Drawer, M04_Candles and the letter flags, so the open handlers and the action
 * handlers agree across visits. The public handlers are not called inside this class, and many are
 * empty. M04_Table_OnOpen must run before the skeleton handler, because it caches the overlay
 * object that handler shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class M04 : MonoBehaviour
{
    /// <summary>
    /// The drawer object is snapped to this transform or to DrawerPosOpen, chosen by the M04_Drawer
    /// incident, both when the room opens and on each toggle.
    /// </summary>
    public Transform DrawerPosClosed;

    public Transform DrawerPosOpen;

    public Transform m_johnEntersPoint;

    public Transform m_johnExitPoint;

    public Transform m_goingToM03;

    public GameObject Drawer;

    public MAUPlayVideo m_mirrorPlayer_Xbox;

    public MAUPlayVideo m_mirrorPlayer_PS4;

    public MAUPlayVideo m_mirrorPlayer_AVPro;

    /// <summary>
    /// Set on each CheckJohn call, and reset later by OnViewportCloseAnimationEnds.
    /// </summary>
    private MAUPlayVideo currentPlayVideo;

    /// <summary>
    /// Null until the first CheckJohn call. Afterwards it holds the last enabled mirror hotspot, so
    /// that hotspot can be disabled before the next one is enabled.
    /// </summary>
    private string m_currentJohn;

    /// <summary>
    /// The order matters: JohnIndex picks an entry by position, and each entry also gives the name
    /// of its video.
    /// </summary>
    private string[] m_johnsMirror = new string[]
    {
        "Mirror_JohnKid",
        "Mirror_TibetBald",
        "Mirror_JohnScriptorium",
        "Mirror_Choke",
        "Mirror_JohnChurch",
        "Mirror_JohnInterview",
        "Mirror_TibetHair",
        "Mirror_JohnCatacombs"
    };

    public AudioReverbZone M04_reverbZone;

    private GameObject y1Texture;

    /// <summary>
    /// Takes the mirror activation count modulo the array length of 8, so the entries cycle. For
    /// example, a count of 9 gives index 1, which is "Mirror_TibetBald".
    /// </summary>
    private int JohnIndex
    {
        get
        {
            return MAUSL.GetActivatedTimes("Mirror_OnOpen") % 8;
        }
    }

    /// <summary>
    /// Called from M04_Mirror. It swaps which mirror hotspot is enabled, plays the matching video,
    /// opens the hotspot, and registers a reset for when the viewport closes.
    /// </summary>
    private void CheckJohn()
    {

        currentPlayVideo = null;
        // Only the AVPro player is used here.
        currentPlayVideo = m_mirrorPlayer_AVPro;

        if (m_currentJohn != null)
        {

            MAUSL.DisableHotspot(m_currentJohn);

        }

        m_currentJohn = m_johnsMirror[JohnIndex];
        MAUSL.EnableHotspot(m_currentJohn);
        // Removes the underscores and adds a prefix. For example, "Mirror_JohnKid" becomes
        // "VM_MirrorJohnKid".
        string videoRoom = "VM_" + m_currentJohn.Replace("_", string.Empty);

        Debug.LogError("[M04] Playing Mirror Video: " + videoRoom);
        
        currentPlayVideo.Play(videoRoom, true);

        MAUHotspotManager.Instance.OpenHotspot(m_currentJohn, true);

        // Each mirror use registers this listener, so the video is reset once the viewport close
        // animation finishes.
        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds, true);
    }

    private bool OnViewportCloseAnimationEnds(GameEvent gameEvent, object[] param)
    {
        currentPlayVideo.Reset();
        return false;
    }

    /// <summary>
    /// Started by M04_OnOpen after the fade-in. Input stays locked for the two-second walk, then
    /// unlocks and the cursor is shown.
    /// </summary>
    public IEnumerator JohnEnters()
    {

        MAUWorld.Instance.CurrentPlayer.MoveTo(m_johnEntersPoint.position, false, false, false);

        MAUSL.EnableGameObject("ExitBlock");
        yield return new WaitForSeconds(2);

        MAUWorld.Instance.LockInput = false;
        MAUSL.CursorShow();

        // The count is 1 only on the first entry, which records a progress incident. Every later
        // entry autosaves instead.
        if (MAUSL.GetActivatedTimes("OnOpen") == 1)
        {
            MAUSL.SetProgressIncident("MP_FirstTimeInM04");
        }
        else
        {
            //autosave
            MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
        }

    }

    /// <summary>
    /// Input is locked and ExitBlock is disabled so the character can walk out. The walk goes
    /// through two waypoints, each awaited in turn, before ExitBlock is restored and the next scene
    /// opens.
    /// </summary>
    public IEnumerator JohnExit()
    {

        MAUWorld.Instance.LockInput = true;
        MAUSL.CursorHide();

        MAUSL.DisableGameObject("ExitBlock");

        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("John_Catacumbas", m_goingToM03));

        // The fade is not awaited, so it runs during the second walk.
        MAUWorld.Instance.Veil.FadeOut(2f);

        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("John_Catacumbas", m_johnExitPoint));

        MAUSL.EnableGameObject("ExitBlock");


        MAUSL.OpenScene("M03_Well|1", false);

    }

    // Use this for initialization
    public void M04_OnOpen()
    {
        // Called when the room opens. It starts the ambience, marks the room as entered, restores
        // the drawer position, fades in, and starts the entry walk.
        MAUSL.PlaySound(MAUSoundType.Ambience, "Ambience");

        if (MAUSL.CheckIncidentState("M04_Entered", "False"))
        {
            MAUSL.SetIncident("M04_Entered", "True");
        } 

        // Any state other than "Closed", including an unset one, places the drawer open.
        if (MAUSL.CheckIncidentState("M04_Drawer", "Closed"))
        {
            Drawer.transform.position = DrawerPosClosed.position;
        }
        else
        {
            Drawer.transform.position = DrawerPosOpen.position;
        }

        MAUWorld.Instance.Veil.FadeIn();
        StartCoroutine(JohnEnters());
    }

    public void M04_OnOpen_OnOpen()
    {

    }

    public void M04_Mirror() { CheckJohn(); }

    public void M04_Mirror_OnOpen() { }

    public void M04_Mirror_JohnKid() { }

    public void M04_Mirror_JohnKid_Enable_2() { }

    public void M04_Mirror_JohnKid_Bar_2() { }

    public void M04_Mirror_JohnKid_Laser_2() { }

    public void M04_Mirror_JohnKid_IceAxe_2() { }

    public void M04_Mirror_JohnKid_IceAxe_4() { }

    public void M04_Mirror_TibetBald() { }

    public void M04_Mirror_TibetBald_Enable_2() { }

    public void M04_Mirror_TibetBald_Bar_2() { }

    public void M04_Mirror_TibetBald_Bar_4() { }

    public void M04_Mirror_TibetBald_Torch_2() { }

    public void M04_Mirror_TibetBald_RopeCatacombs_2() { }

    public void M04_Mirror_TibetBald_RopeCatacombs_4() { }

    public void M04_Mirror_JohnScriptorium() { }

    public void M04_Mirror_JohnScriptorium_Enable_2() { }

    public void M04_Mirror_JohnScriptorium_RopeCatacombs_2() { }

    public void M04_Mirror_JohnScriptorium_Letter_2() { }

    public void M04_Mirror_JohnScriptorium_Letter_4() { }

    public void M04_Mirror_JohnScriptorium_MedallionJohn_2() { }

    public void M04_Mirror_Choke() { }

    public void M04_Mirror_Choke_Enable_2() { }

    public void M04_Mirror_Choke_Enable_4() { }

    public void M04_Mirror_Choke_Torch_2() { }

    public void M04_Mirror_JohnChurch() { }

    public void M04_Mirror_JohnChurch_Enable_2() { }

    public void M04_Mirror_JohnChurch_Enable_4() { }

    public void M04_Mirror_JohnChurch_MedallionJohn_2() { }

    public void M04_Mirror_JohnChurch_MedallionJohn_4() { }

    public void M04_Mirror_JohnChurch_IceAxe_2() { }

    public void M04_Mirror_JohnChurch_Letter_2() { }

    public void M04_Mirror_JohnInterview() { }

    public void M04_Mirror_JohnInterview_Enable_2() { }

    public void M04_Mirror_TibetHair() { }

    public void M04_Mirror_TibetHair_Enable_2() { }

    public void M04_Mirror_JohnCatacombs() { }

    public void M04_Mirror_JohnCatacombs_Enable_2() { }

    public void M04_Mirror_JohnCatacombs_Enable_4() { }

    public void M04_Table() { }

    /// <summary>
    /// If the drawer is open, the inside view's animator is set to match. The current viewport must
    /// have a child named Y1Texture, because FindChild returns null when none exists and the
    /// .gameObject access would then throw.
    /// </summary>
    public void M04_Table_OnOpen()
    {
        if (MAUSL.CheckIncidentState("M04_Drawer", "Open"))
        {
            MAUSL.SetAnimState("Drawer_Inside", "DrawerOpen", 0, 0f);
            MAUSL.SetAnimParameter("Drawer_Inside", "DrawerOpens", "B", "true");
        }

        y1Texture = MAUViewportManager.Instance.CurrentViewport.UnityGameObject.transform.FindChild("Y1Texture").gameObject;
    }


    public void M04_Table_Lamp() { }

    public void M04_Table_Lamp_Enable_90()
    {
        MAUSL.GetItem("Table_Lamp");
        MAUSL.SetProgressIncident("MP_GetItemLamp");
    }

    public void M04_Table_Drawer() { }

    /// <summary>
    /// Toggles the drawer. The animator bool, the M04_Drawer incident, the drawer's world position
    /// and the sound effect are all switched together, so they stay in step.
    /// </summary>
    public void M04_Table_Drawer_Enable_90()
    {

        if (MAUSL.CheckIncidentState("M04_Drawer", "Closed"))
        {
            MAUSL.SetAnimParameter("Drawer_Inside", "DrawerOpens", "B", "true");

            MAUSL.SetIncident("M04_Drawer", "Open");

            Drawer.transform.position = DrawerPosOpen.position;

            MAUSL.PlaySoundOnce(MAUSoundType.FX, "M_ABRIR_CAJON");
        }
        else
        {
            MAUSL.SetAnimParameter("Drawer_Inside", "DrawerOpens", "B", "false");
            MAUSL.SetIncident("M04_Drawer", "Closed");
            Drawer.transform.position = DrawerPosClosed.position;

            MAUSL.PlaySoundOnce(MAUSoundType.FX, "M_CERRAR_CAJON");
        }

    }
    public void M04_Table_Drawer_MedallionJohn_2() { }

    /// <summary>
    /// The combined use count of the listed items on the drawer, modulo 4, picks a phrase row: 0
    /// gives 2, 1 gives 4, 2 gives 2, and 3 gives 6. For example, a count of 5 gives 1, so row 4.
    /// </summary>
    public void M04_Table_Drawer_LaserLighterCanteenRopeCatacombsBarIceAxeLampTorchLetter_2()
    {
        Dictionary<string, int> itemsUsedTimes;
        int usedTimes = MAUSL.Item_GetUsedTimesWithMultiple("Table_Drawer", out itemsUsedTimes, new string[] { "Laser", "Lighter", "Canteen", "RopeCatacombs", "IceAxe", "Lamp", "Torch", "Letter" });

        int val = usedTimes % 4;

        if (val == 0)
        {
            MAUSL.KeepPhrase(2);
        }
        else if (val == 1)
        {
            MAUSL.KeepPhrase(4);
        }
        else if (val == 2)
        {
            MAUSL.KeepPhrase(2);
        }
        else
        {
            MAUSL.KeepPhrase(6);
        }
    }

    public void M04_Table_Drawer_LaserLighterCanteenRopeCatacombsBarIceAxeLampTorchLetter_4() { }

    public void M04_Table_Drawer_LaserLighterCanteenRopeCatacombsBarIceAxeLampTorchLetter_6() { }

    public void M04_Table_Letter() { }

    public void M04_Table_Letter_Enable_90()
    {
        MAUSL.GetItem("Table_Letter");
    }

    public void M04_Table_Skeleton() { }

    /// <summary>
    /// Odd activation counts, such as the first, keep phrase 2 and show the cached Y1Texture until
    /// the current row ends. Even counts keep phrase 4. If no texture was cached, the overlay is
    /// skipped.
    /// </summary>
    public void M04_Table_Skeleton_Enable_2()
    {

        if (MAUSL.GetActivatedTimes("Table_Skeleton") % 2 == 1)
        {
            MAUSL.KeepPhrase(2);

            if (y1Texture != null)
            {
                y1Texture.SetActive(true);
                MAUSL.ExecuteOnCurrentRowEnds(DisableY1Texture);
            }
        }
        else
        {
            MAUSL.KeepPhrase(4);
        }

    }

    /// <summary>
    /// Runs when the current row ends, and hides the overlay again.
    /// </summary>
    private void DisableY1Texture()
    {
        if (y1Texture != null)
        {
            y1Texture.SetActive(false);
        }
    }

    public void M04_Table_Skeleton_Enable_4() { }

    public void M04_Table_Skeleton_Laser_2() { }

    public void M04_Column() { }

    /// <summary>
    /// The Lighter is allowed on the candles only while they are Off. Bar and IceAxe are allowed on
    /// the triangle only after the medallion has been used there at least once.
    /// </summary>
    public void M04_Column_OnOpen()
    {

        MAUSL.HotspotActionEnabled("Lighter", "Column_Candles", MAUSL.CheckIncidentState("M04_Candles", "Off"));
        MAUSL.HotspotActionEnabled("Bar", "TriangleAmp_OnOpen", MAUSL.Item_GetUsedTimesWith("MedallionJohn", "TriangleAmp_OnOpen") > 0);
        MAUSL.HotspotActionEnabled("IceAxe", "TriangleAmp_OnOpen", MAUSL.Item_GetUsedTimesWith("MedallionJohn", "TriangleAmp_OnOpen") > 0);
    }

    public void M04_Column_Text() { }

    public void M04_Column_Text_Enable_2()
    {
    }

    public void M04_Column_Candles() { }

    /// <summary>
    /// The first activation keeps the default row. From the second activation on, Random.Range(0,
    /// 2) returns 0 or 1, which gives an even choice between rows 2 and 6.
    /// </summary>
    public void M04_Column_Candles_Enable_2()
    {
        if (MAUSL.GetActivatedTimes("Column_Candles") > 1)
        {
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                MAUSL.KeepPhrase(2);
            }
            else
            {
                MAUSL.KeepPhrase(6);
            }
        }
    }

    public void M04_Column_Candles_Enable_4() { }

    public void M04_Column_Candles_Enable_6() { }


    /// <summary>
    /// Lit candles refuse the Lighter. Otherwise the hotspots are hidden, input is locked, and
    /// closing the viewport by click is blocked until the candle video's callback runs.
    /// </summary>
    public void M04_Column_Candles_Lighter_90()
    {
        if (MAUSL.CheckIncidentState("M04_Candles", "On"))
        {
            MAUSL.ShowForbidden("Lighter");
        }
        else
        {
            MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();

            MAUSL.OverlapVideoInViewport("VM_LightCandles", MAUViewportManager.Instance.CurrentViewport, true, OnVM_LightCandles_Ends);
            MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;

            MAUWorld.Instance.LockInput = true;
            MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
        }
    }

    /// <summary>
    /// Undoes the locks set by the Lighter handler, records the candles as On, and re-evaluates the
    /// Lighter action, which is now disabled.
    /// </summary>
    private void OnVM_LightCandles_Ends()
    {
        MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;

        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();

        MAUWorld.Instance.LockInput = false;
        MAUWorld.Instance.UIController.Cursor.UnlockAndShow();

        MAUSL.SetIncident("M04_Candles", "On");

        MAUSL.HotspotActionEnabled("Lighter", "Column_Candles", MAUSL.CheckIncidentState("M04_Candles", "Off"));
    }

    public void M04_Column_Triangle() { }

    public void M04_Column_Triangle_Enable_90()
    {
        StartCoroutine(OpenHotspotTriangleAmp());
    }

    /// <summary>
    /// Holds input for half a second, swaps the Column viewport for the TriangleAmp hotspot, and
    /// waits one frame before unlocking input.
    /// </summary>
    private IEnumerator OpenHotspotTriangleAmp()
    {

        MAUSL.LockInputAndHideCursor();

        yield return new WaitForSeconds(.5f);

        MAUSL.CloseViewport("Column");
        MAUSL.OpenHotspot("TriangleAmp");

        yield return null;

        MAUSL.UnlockInputAndShowCursor();

    }


    public void M04_TriangleAmp_OnOpen() { }

    /// <summary>
    /// If the medallion has not been used here, the letter flag chooses between two branches. Each
    /// branch gives a longer first reply (rows 2 to 4, or 2 to 6), marks its incident as Next, and
    /// uses row 8 on later visits. After the medallion has been used, row 10 is used.
    /// </summary>
    public void M04_TriangleAmp_OnOpen_Enable_2()
    {
        if (MAUSL.Item_GetUsedTimesWith("MedallionJohn", "TriangleAmp_OnOpen") == 0)
        {
            if (!MAUSL.CheckIncidentState("M00_Letter", "WithoutSeal"))
            {
                if (MAUSL.CheckIncidentState("M04_Column_Triangle_FergusLetterNotOpened", "First"))
                {
                    MAUSL.KeepPhrase(2, 4);
                    MAUSL.SetIncident("M04_Column_Triangle_FergusLetterNotOpened", "Next");
                }
                else
                {
                    MAUSL.KeepPhrase(8);
                }

            }
            else
            {
                if (MAUSL.CheckIncidentState("M04_Column_Triangle_FergusLetterOpened", "First"))
                {
                    MAUSL.KeepPhrase(2, 6);
                    MAUSL.SetIncident("M04_Column_Triangle_FergusLetterOpened", "Next");
                }
                else
                {
                    MAUSL.KeepPhrase(8);
                }

            }
        }
        else
        {
            MAUSL.KeepPhrase(10);
        }
    }

    public void M04_TriangleAmp_OnOpen_Enable_4() { }

    public void M04_TriangleAmp_OnOpen_Enable_6() { }

    public void M04_TriangleAmp_OnOpen_Enable_8() { }
    public void M04_TriangleAmp_OnOpen_Enable_10() { }

    /// <summary>
    /// Plays the fail video over the viewport and blocks click-closing until the video ends. It
    /// also inserts the text-only rows of the Enable row 10 handler.
    /// </summary>
    public void M04_TriangleAmp_OnOpen_MedallionJohn_1()
    {
        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
        MAUSL.OverlapVideoInViewport("VM_MedallionColumnFail", MAUViewportManager.Instance.CurrentViewport, true, OnVM_MedallionColumnFail_Ends);
        MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;

        MAUSL.InsertRowsTextOnly("M04", "TriangleAmp", "OnOpen", "Enable", 10);
    }

    private void OnVM_MedallionColumnFail_Ends()
    {
        MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;
    }

    /// <summary>
    /// Repeats the Column_OnOpen check, so Bar and IceAxe become usable straight after the first
    /// medallion use.
    /// </summary>
    public void M04_TriangleAmp_OnOpen_MedallionJohn_2()
    {
        MAUSL.HotspotActionEnabled("Bar", "TriangleAmp_OnOpen", MAUSL.Item_GetUsedTimesWith("MedallionJohn", "TriangleAmp_OnOpen") > 0);
        MAUSL.HotspotActionEnabled("IceAxe", "TriangleAmp_OnOpen", MAUSL.Item_GetUsedTimesWith("MedallionJohn", "TriangleAmp_OnOpen") > 0);
    }

    /// <summary>
    /// Without the M00_Lamp WithMedallion state, the reply depends on whether the medallion has
    /// been used. With that state, rows 2 to 4 are skipped and the ending starts.
    /// </summary>
    public void M04_TriangleAmp_OnOpen_Lamp_2()
    {
        if (!MAUSL.CheckIncidentState("M00_Lamp", "WithMedallion"))
        {
            if (MAUSL.Item_GetUsedTimesWith("MedallionJohn", "TriangleAmp_OnOpen") == 0)
            {
                MAUSL.KeepPhrase(2);
            }
            else
            {
                MAUSL.KeepPhrase(2, 4);
            }

        }
        else
        {
            MAUSL.SkipDialogPhrase(2, 4);
            StartCoroutine(EndM04());
        }
    }

    /// <summary>
    /// Fades out over 3 seconds while the windows and then all viewports close. It then sets the
    /// reverb zone, fades the music over 4 seconds and the ambience over 8, and waits for the outro
    /// video plus 2 seconds before opening the next scene and incrementing the achievement
    /// incident.
    /// </summary>
    private IEnumerator EndM04()
    {
        MAUSL.LockInputAndHideCursor();
        MAUInventoryManager.Instance.CurrentInventory.Show(false, 0);
        MAUWorld.Instance.Veil.FadeOut(3f);
        yield return new WaitForSeconds(2.5f);
        MAUSL.CloseAllItemToUseWithWindows();
        yield return new WaitForSeconds(.5f);
        yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());

        MAUWorld.Instance.SoundController.reverbZone = M04_reverbZone;

        MAUSL.FadeSound(MAUSoundType.Music, "Catacombs", 0, 4f);
        MAUSL.FadeSound(MAUSoundType.Ambience, "Ambience", 0, 8f);

        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VM_Outro", true, string.Empty, string.Empty, string.Empty));
        yield return new WaitForSeconds(2f);
        MAUSL.OpenScene("N06_Cell_Chandelier|0", true);
        MAUAchievementsManager.IncrementIncident("BLOCK_M_FINISHED");
    }

    public void M04_TriangleAmp_OnOpen_Lamp_4() { }


    public void M04_TriangleAmp_OnOpen_BarIceAxe_2() { }

    public void M04_TriangleAmp_OnOpen_Laser_2() { }

    /// <summary>
    /// Starts the exit walk.
    /// </summary>
    public void M04_ExitM03() { StartCoroutine(JohnExit()); }

}
