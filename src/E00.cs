/*
 * Item-inspection hooks for the E00 scriptorium items, named per item and then per row: Enable
 * rows are for the item alone, and rows named after other items pair it with them. Most hooks are
 * empty. The rest choose which phrases to keep from incident states, switch off mould-related
 * hotspot actions once E00_Mould is TakenNotE, or run combination sequences. Each combination
 * locks input and sets incidents so the old items become Lost and the new one Taken. It finishes
 * either right after an overlay video or on the next InventoryClosed event, then closes viewports,
 * unlocks input and records a progress incident.
 */
using UnityEngine;
using System.Collections;

public class E00 : MonoBehaviour
{
    // ---------------
    // Scriptorium.

    public void E00_OnOpen()
    {
    }

    public void E00_OnOpen_OnOpen()
    {
    }


    // ------
    // Items.

    public void E00_Reel()
    {
    }

    public void E00_Reel_OnOpen()
    {
        // Once the mould is TakenNotE, the Mould entry tied to Reel_OnOpen is passed false. The
        // Compass, Chisel and Mould OnOpen hooks run the same check.
        if (MAUSL.CheckIncidentState("E00_Mould", "TakenNotE"))
        {
            MAUSL.HotspotActionEnabled("Mould", "Reel_OnOpen", false, true);
        }
    }

    public void E00_Reel_OnOpen_Enable_2()
    {
    }

    public void E00_Reel_OnOpen_Enable_4()
    {
    }

    public void E00_Reel_OnOpen_RopeWhipRopeWhip_2()
    {
    }

    public void E00_Reel_OnOpen_Glasses_2()
    {
    }

    public void E00_Reel_OnOpen_Mould_2()
    {
    }

    public void E00_Reel_OnOpen_InfoThreadGiuseppe_2()
    {
    }


    public void E00_Compass()
    {
    }

    public void E00_Compass_OnOpen()
    {
        if (MAUSL.CheckIncidentState("E00_Mould", "TakenNotE"))
        {
            MAUSL.HotspotActionEnabled("Mould", "Compass_OnOpen", false, true);
        }
    }

    public void E00_Compass_OnOpen_Enable_2()
    {
    }

    public void E00_Compass_OnOpen_Mould_2()
    {
    }

    public void E00_Compass_OnOpen_Mould_4()
    {
    }

    public void E00_Compass_OnOpen_SilverPlaque_2()
    {
    }


    public void E00_Salt()
    {
    }

    public void E00_Salt_OnOpen()
    {
    }

    public void E00_Salt_OnOpen_Enable_2()
    {
    }

    public void E00_Salt_OnOpen_Enable_4()
    {
    }


    public void E00_Chisel()
    {
    }

    public void E00_Chisel_OnOpen()
    {
        // Both orders (Chisel with Mould and Mould with Chisel) are turned off, so neither can
        // reach the rows that start ExtractTypeEFromMouldWithChisel again.
        if (MAUSL.CheckIncidentState("E00_Mould", "TakenNotE"))
        {
            MAUSL.HotspotActionEnabled("Chisel", "Mould_OnOpen", false, true);
            MAUSL.HotspotActionEnabled("Mould", "Chisel_OnOpen", false, true);
        }
    }

    public void E00_Chisel_OnOpen_Enable_2()
    {
    }

    public void E00_Chisel_OnOpen_Mould_2()
    {
        // Flushes the queue, then plays the Mould item's Chisel rows, so both orders share the one
        // extraction path in E00_Mould_OnOpen_Chisel_90.
        MAUDialogManager.Instance.FlushQueue();
        MAUSL.PlayRows("Item", "Mould", "OnOpen", "Chisel");
    }

    public void E00_Chisel_OnOpen_Mould_90()
    {
    }

    public void E00_Chisel_OnOpen_Periscope_2()
    {
        // TakenNotPlaque keeps phrase 2. Any other state, such as TakenPlaque set by
        // CombineSilverPlaqueAndPeriscope, keeps phrase 4.
        if (MAUSL.CheckIncidentState("E00_Periscope", "TakenNotPlaque"))
        {
            MAUSL.KeepPhrase(new int[] { 2 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 4 });
        }
    }

    public void E00_Chisel_OnOpen_Periscope_4()
    {
    }

    public void E00_Chisel_OnOpen_SilverPlaque_2()
    {
    }


    public void E00_Glasses()
    {
    }

    public void E00_Glasses_OnOpen()
    {
    }

    public void E00_Glasses_OnOpen_Enable_2()
    {
    }

    public void E00_Glasses_OnOpen_CompassSaltChiselRopeWhipRopeWhipPeriscopeMouldTypeEManyTypes_2()
    {
        MAUIncidentInteger glassesIncident;
        // The incident must be a MAUIncidentInteger; otherwise the as-cast gives null and the
        // IncrementValue call throws.
        glassesIncident = MAUWorld.Instance.GetIncident("E00_GlassesWithObjectTimes") as MAUIncidentInteger;
        // Switches on the value IncrementValue(1) returns: 1 keeps phrase 2, 2 keeps phrase 4, and
        // any other value picks at random.
        switch (glassesIncident.IncrementValue(1))
        {
            case 1: MAUSL.KeepPhrase(new int[] { 2 }); break;
            case 2: MAUSL.KeepPhrase(new int[] { 4 }); break;
            // Random.Range(int, int) excludes its maximum, so values run from 1 to 99. Values 51
            // to 99 (49 of 99) keep phrase 2 and 1 to 50 keep phrase 4.
            default:
                // Random cases.
                if (UnityEngine.Random.Range(1, 100) > 50)
                    MAUSL.KeepPhrase(new int[] { 2 });
                else
                    MAUSL.KeepPhrase(new int[] { 4 });
                break;
        }
    }

    public void E00_Glasses_OnOpen_CompassSaltChiselRopeWhipRopeWhipPeriscopeMouldTypeEManyTypes_4()
    {
    }


    public void E00_Rope()
    {
    }

    public void E00_Rope_OnOpen()
    {
    }

    public void E00_Rope_OnOpen_Enable_2()
    {
    }

    public void E00_Rope_OnOpen_Enable_4()
    {
    }

    public void E00_Rope_OnOpen_Whip_2()
    {
        // Changes the viewport's item to RopeWhip before any incident is updated; the incidents
        // change only in CombineRopeAndWhip.
        MAUSL.ChangeInventoryItemInViewport("RopeWhip", false);
    }

    public void E00_Rope_OnOpen_Whip_4()
    {
        // Defers the combination until the current row ends, so the line finishes before input is
        // locked.
        MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(CombineRopeAndWhip));
    }

    /// <summary>
    /// Registers the one-shot InventoryClosed listener, then marks rope and whip Lost and RopeWhip
    /// Taken. Input stays locked until CombineRopeAndWhipEnds runs.
    /// </summary>
    void CombineRopeAndWhip()
    {
        MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed,
            new MAUMessaging.Callback(CombineRopeAndWhipEnds),
            true);

        MAUSL.SetIncident("E00_Rope", "Lost", false);
        MAUSL.SetIncident("E00_Whip", "Lost", false);
        MAUSL.SetIncident("E00_RopeWhip", "Taken", false);
    }

    bool CombineRopeAndWhipEnds(GameEvent gameEvent, object[] param)
    {
        // Closes every viewport before unlocking input, then records the EP_GetItemRopeWhip
        // progress step.
        MAUSL.CloseAllViewports();

        MAUSL.UnlockInputAndShowCursor();
        MAUSL.SetProgressIncident("EP_GetItemRopeWhip");

        return false;  // False to remove this message.
    }

    public void E00_Rope_OnOpen_Periscope_2()
    {
    }

    public void E00_Rope_OnOpen_Periscope_4()
    {
    }


    public void E00_Whip()
    {
    }

    public void E00_Whip_OnOpen()
    {
    }

    public void E00_Whip_OnOpen_Enable_2()
    {
        // From the second activation of Whip_Item onward, phrase 4 is skipped.
        if (MAUSL.GetActivatedTimes("Whip_Item") > 1)
        {
            MAUSL.SkipDialogPhrase(new int[] { 4 });
        }
    }

    public void E00_Whip_OnOpen_Enable_4()
    {
    }


    public void E00_Whip_OnOpen_Rope_90()
    {
        // Reuses the Rope item's Whip rows, so both orders end in CombineRopeAndWhip. Unlike
        // E00_Chisel_OnOpen_Mould_2 and E00_Periscope_OnOpen_SilverPlaque_2, the queue is not
        // flushed first.
        MAUSL.PlayRows("Item", "Rope", "OnOpen", "Whip");
    }


    public void E00_RopeWhip()
    {
    }

    public void E00_RopeWhip_OnOpen()
    {
    }

    public void E00_RopeWhip_OnOpen_Enable_2()
    {
    }


    public void E00_SilverPlaque()
    {
    }

    public void E00_SilverPlaque_OnOpen()
    {
    }

    public void E00_SilverPlaque_OnOpen_Enable_2()
    {
        // TakenRough keeps phrase 2; any other state keeps phrase 4.
        if (MAUSL.CheckIncidentState("E00_SilverPlaque", "TakenRough"))
        {
            MAUSL.KeepPhrase(new int[] { 2 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 4 });
        }
    }

    public void E00_SilverPlaque_OnOpen_Enable_4()
    {
    }

    public void E00_SilverPlaque_OnOpen_Periscope_2()
    {
        // With a TakenRough plaque phrase 2 is kept; otherwise it is skipped.
        if (MAUSL.CheckIncidentState("E00_SilverPlaque", "TakenRough"))
        {
            MAUSL.KeepPhrase(new int[] { 2 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 2 });
        }
    }

    public void E00_SilverPlaque_OnOpen_Periscope_4()
    {
        StartCoroutine(CombineSilverPlaqueAndPeriscope());
    }

    /// <summary>
    /// Sets the incidents before the video: the plaque becomes Lost and the periscope TakenPlaque.
    /// That state makes E00_Periscope_OnOpen_Enable_2 and E00_Chisel_OnOpen_Periscope_2 keep phrase
    /// 4 from then on.
    /// </summary>
    IEnumerator CombineSilverPlaqueAndPeriscope()
    {
        MAUSL.LockInputAndHideCursor();
        MAUSL.SetIncident("E00_SilverPlaque", "Lost", false);
        MAUSL.SetIncident("E00_Periscope", "TakenPlaque", false);

        // Hides the current inventory with zero duration before the video plays.
        MAUInventoryManager.Instance.CurrentInventory.Show(false, 0.0f);

        // Unlike the rope-whip and mould sequences, this one finishes right after the video
        // instead of waiting for InventoryClosed, and it also advances a dialog row.
        yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VE_PeriscopeSilverPlaque", true));

        MAUSL.CloseAllViewports();

        MAUSL.GoToNextDialogRow();
        MAUSL.UnlockInputAndShowCursor();
        MAUSL.SetProgressIncident("EP_MultiplePeriscopeSilverPlaque");
    }


    public void E00_SilverPlaque_OnOpen_Mould_2()
    {
    }


    public void E00_Periscope()
    {
    }

    public void E00_Periscope_OnOpen()
    {
    }

    public void E00_Periscope_OnOpen_Enable_2()
    {
        if (MAUSL.CheckIncidentState("E00_Periscope", "TakenNotPlaque"))
        {
            MAUSL.KeepPhrase(new int[] { 2 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 4 });
        }
    }

    public void E00_Periscope_OnOpen_Enable_4()
    {
    }

    public void E00_Periscope_OnOpen_SilverPlaque_2()
    {
        MAUDialogManager.Instance.FlushQueue();
        // Flushes the queue and plays the SilverPlaque item's Periscope rows 2 and 4, so both
        // orders reach CombineSilverPlaqueAndPeriscope.
        MAUSL.PlayRows("Item", "SilverPlaque", "OnOpen", "Periscope", new int[] { 2, 4 });
    }

    public void E00_Periscope_OnOpen_SilverPlaque_4()
    {
    }


    public void E00_Periscope_OnOpen_ReelCompassSaltChiselGlassesRopeMouldTypeEManyTypes_2()
    {
        // Play nothing
    }

    public void E00_Periscope_OnOpen_ReelCompassSaltChiselGlassesRopeMouldTypeEManyTypes_4()
    {
    }


    public void E00_Mould()
    {
    }

    public void E00_Mould_OnOpen()
    {
        if (MAUSL.CheckIncidentState("E00_Mould", "TakenNotE"))
        {
            MAUSL.HotspotActionEnabled("Chisel", "Mould_OnOpen", false, true);
            MAUSL.HotspotActionEnabled("Mould", "Chisel_OnOpen", false, true);
        }
    }

    public void E00_Mould_OnOpen_Enable_2()
    {
        // TakenE keeps phrase 2. Any other state, such as TakenNotE set by
        // ExtractTypeEFromMouldWithChisel, keeps phrase 4.
        if (MAUSL.CheckIncidentState("E00_Mould", "TakenE"))
        {
            MAUSL.KeepPhrase(new int[] { 2 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 4 });
        }
    }

    public void E00_Mould_OnOpen_Enable_4()
    {
    }

    public void E00_Mould_OnOpen_Chisel_2()
    {
    }

    public void E00_Mould_OnOpen_Chisel_90()
    {
        // Row 90 of the mould-chisel pair starts the extraction; E00_Chisel_OnOpen_Mould_2 leads
        // here from the other order.
        StartCoroutine(ExtractTypeEFromMouldWithChisel());
    }

    IEnumerator ExtractTypeEFromMouldWithChisel()
    {
        // Plays VE_MouldChisel with input locked, then leaves the unlock to the next
        // InventoryClosed event.
        MAUSL.LockInputAndHideCursor();
        yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VE_MouldChisel", true));

        MAUMessaging.AddListener(GameEvent.InventoryClosed,
            new MAUMessaging.Callback(ExtractTypeEFromMouldWithChiselEnds),
            true);

        // TakenNotE is the state the Reel, Compass, Chisel and Mould OnOpen hooks test to switch
        // off their mould actions.
        MAUSL.SetIncident("E00_Mould", "TakenNotE", false);
        MAUSL.SetIncident("E00_TypeE", "Taken", false);
    }

    bool ExtractTypeEFromMouldWithChiselEnds(GameEvent gameEvent, object[] param)
    {
        MAUSL.CloseAllViewports();

        MAUSL.UnlockInputAndShowCursor();
        MAUSL.SetProgressIncident("EP_GetItemTypeE");

        return false;  // False to remove this message.
    }

    public void E00_Mould_OnOpen_TypeE_2()
    {
    }


    public void E00_TypeE()
    {
    }

    public void E00_TypeE_OnOpen()
    {
    }

    public void E00_TypeE_OnOpen_Enable_2()
    {
    }

    public void E00_TypeE_OnOpen_Enable_4()
    {
    }

    public void E00_TypeE_OnOpen_ManyTypes_2()
    {
    }


    public void E00_ManyTypes()
    {
    }

    public void E00_ManyTypes_OnOpen()
    {
    }

    public void E00_ManyTypes_OnOpen_Enable_2()
    {
    }


    public void E00_KeyScriptorium()
    {
    }

    public void E00_KeyScriptorium_OnOpen()
    {
    }

    public void E00_KeyScriptorium_OnOpen_Enable_2()
    {
        // The checks run in order and the first match wins: an E05 info still NotDone keeps 2 and
        // 4; otherwise a Plaque painting door keeps 2 and 6; otherwise 2 and 8.
        if (MAUSL.CheckIncidentState("E05_Ezequiel_InfoWinInfoGreg", "NotDone"))
        {
            MAUSL.KeepPhrase(new int[] { 2, 4 });
        }
        else if (MAUSL.CheckIncidentState("E07_PaintingDoor", "Plaque"))
        {
            MAUSL.KeepPhrase(new int[] { 2, 6 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 2, 8 });
        }
    }

    public void E00_KeyScriptorium_OnOpen_Enable_4()
    {
    }

    public void E00_KeyScriptorium_OnOpen_Enable_6()
    {
    }

    public void E00_KeyScriptorium_OnOpen_Enable_8()
    {
    }


    public void E00_InfoWindowsLibrary()
    {
    }

    public void E00_InfoWindowsLibrary_OnOpen()
    {
    }

    public void E00_InfoWindowsLibrary_OnOpen_Enable_2()
    {
    }


    public void E00_InfoGregorian()
    {
    }

    public void E00_InfoGregorian_OnOpen()
    {
    }

    public void E00_InfoGregorian_OnOpen_Enable_2()
    {
    }


    public void E00_InfoKeyDrawer()
    {
    }

    public void E00_InfoKeyDrawer_OnOpen()
    {
    }

    public void E00_InfoKeyDrawer_OnOpen_Enable_2()
    {
        // Phrase 4 needs the incident to exist and the compass to have been used on it at least
        // once. The && skips the usage count when HasIncident is false.
        if (MAUSL.HasIncident("E07_PaintingDoor_PlaqueLock") && MAUSL.Item_GetUsedTimesWith("Compass", "E07_PaintingDoor_PlaqueLock") > 0)
        {
            MAUSL.KeepPhrase(new int[] { 4 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 2 });
        }
    }

    public void E00_InfoKeyDrawer_OnOpen_Enable_4()
    {
    }


    public void E00_InfoGlassesWindow()
    {
    }

    public void E00_InfoGlassesWindow_OnOpen()
    {
    }

    public void E00_InfoGlassesWindow_OnOpen_Enable_2()
    {
        // Opens Ezequiel_VP for row 2; row 4 closes every viewport once its line ends.
        MAUSL.OpenViewport("Ezequiel_VP", true, false, true);
    }

    public void E00_InfoGlassesWindow_OnOpen_Enable_4()
    {
        MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(MAUSL.CloseAllViewports));
    }

    public void E00_InfoThreadGiuseppe()
    {
    }

    public void E00_InfoThreadGiuseppe_OnOpen()
    {
    }

    public void E00_InfoThreadGiuseppe_OnOpen_Enable_2()
    {
        // Opens Ezequiel_VP and closes every viewport when this same row ends, so the viewport
        // lasts exactly one row.
        MAUSL.OpenViewport("Ezequiel_VP", true, false, true);
        MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(MAUSL.CloseAllViewports));
    }


    public void E00_InfoThiefTear()
    {
    }

    public void E00_InfoThiefTear_OnOpen()
    {
    }

    public void E00_InfoThiefTear_OnOpen_Enable_2()
    {
        // Same one-row viewport as E00_InfoThreadGiuseppe_OnOpen_Enable_2.
        MAUSL.OpenViewport("Ezequiel_VP", true, false, true);
        MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(MAUSL.CloseAllViewports));
    }


    public void E00_InfoToribioThief()
    {
    }

    public void E00_InfoToribioThief_OnOpen()
    {
    }

    public void E00_InfoToribioThief_OnOpen_Enable_2()
    {
    }


    public void E00_InfoPeriscopeSpy()
    {
    }

    public void E00_InfoPeriscopeSpy_OnOpen()
    {
    }

    public void E00_InfoPeriscopeSpy_OnOpen_Enable_2()
    {
    }
}
