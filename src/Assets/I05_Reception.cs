/*
 * Hooks for the I05_Reception conversation, one public method per conversation step, which adjust
 * incidents, dialogue flow, viewports and the SamanthaP animator as the talk goes on. Opening the
 * conversation resets an incident and gives input back to the player. The level 1 menu clears the
 * secondary-viewport flag that choices 2 and 3 raise, so that flag only lasts until the menu shows
 * again. Level 2 removes options by how often each was already chosen. Its choice rows raise
 * Samantha's gesture or off-plane animation parameters and defer SamanthaReturnsToIdle to the end
 * of each choice's last row. Choice 5 pauses the dialogue until the inventory closes.
 */
using UnityEngine;

public class I05_Reception : MonoBehaviour
{

    /* ************************************************************
     * 
     *    Reception
     * 
     * ************************************************************/

    /**
     *  Establecemos la conversaciï¿½n actual.
     */
    public void Conv_I05_Reception()
    {
    }

    /**
     *  Eventos a ejecutar al abrir la conversaciï¿½n.
     */
    public void Conv_I05_Reception_OnOpen()
    {
        // Resets the reception incident to JustExit every time the conversation opens, then frees
        // input and cursor so the player can pick options.
        MAUSL.SetIncident("I05_ConvReception", "JustExit", false);
        MAUSL.UnlockInputAndShowCursor();
    }

    /******************** MENU ************************************/
    /**************************************************************/

    /**
     *  Menï¿½, activaciï¿½n de las opciones.
     */
    public void Conv_I05_Reception_Lv1()
    {
        // The flag is raised by Lv1_Ch2_2 or Lv1_Ch3_2; clearing it here means it only holds until
        // the conversation returns to this menu.
        if (MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation)
        {
            MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = false;
        }
        // Turns off the go-back control while the top-level menu is shown.
        MAUSL.Conv_SetEnableGoBack(false, -1);
    }

    /******************** OPCIONES ********************************/
    /**************************************************************/

    /**
     *  Eventos de elecciï¿½n de la opciï¿½n 1
     */
    public void Conv_I05_Reception_Lv1_Ch1_1()
    {
    }

    /**
     *  Eventos de finalizaciï¿½n de la opciï¿½n 1 (justonce)
     */
    public void Conv_I05_Reception_Lv1_Ch1_2()
    {
    }

    /**
     *  Eventos de elecciï¿½n de la opciï¿½n 2
     */
    public void Conv_I05_Reception_Lv1_Ch2_1()
    {
    }

    public void Conv_I05_Reception_Lv1_Ch2_2()
    {
        // Raised here and cleared again in Conv_I05_Reception_Lv1 when the menu comes back.
        MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = true;
    }

    public void Conv_I05_Reception_Lv1_Ch2_4()
    {
        // Opens Pauline_VP for this row only: the handler registered next closes it when the row
        // ends, so the two calls must stay paired.
        MAUSL.OpenSecondaryViewportInConversation("Pauline_VP", false);
        MAUSL.ExecuteOnCurrentRowEnds(Conv_I05_Reception_Lv1_Ch2_4_Ends);
    }

    void Conv_I05_Reception_Lv1_Ch2_4_Ends()
    {
        MAUSL.CloseViewport("Pauline_VP", false);
    }


    /**
     *  Eventos de elecciï¿½n de la opciï¿½n 3
     */
    public void Conv_I05_Reception_Lv1_Ch3_1()
    {
    }

    /**
     *  Eventos de finalizaciï¿½n de la opciï¿½n 3
     */
    public void Conv_I05_Reception_Lv1_Ch3_2()
    {
        // Same flag as in Lv1_Ch2_2, cleared again when the level 1 menu returns.
        MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = true;

        // Keeps two phrase rows picked by two incidents: the first is 6 when the John storyline is
        // Unfaithful, else 4; the second is 10 when the Amanda card is Taken, else 8. For example,
        // Unfaithful with the card not taken keeps rows 6 and 8.
        if (MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Unfaithful"))
        {
            if (MAUSL.CheckIncidentState("I00_AmandaCard", "Taken"))
            {
                MAUSL.KeepPhrase(new int[] { 6, 10 });
            }
            else
            {
                MAUSL.KeepPhrase(new int[] { 6, 8 });
            }
        }
        else
        {
            if (MAUSL.CheckIncidentState("I00_AmandaCard", "Taken"))
            {
                MAUSL.KeepPhrase(new int[] { 4, 10 });
            }
            else
            {
                MAUSL.KeepPhrase(new int[] { 4, 8 });
            }
        }
    }

    public void Conv_I05_Reception_Lv1_Ch3_4()
    {
    }

    public void Conv_I05_Reception_Lv1_Ch3_6()
    {
    }

    public void Conv_I05_Reception_Lv1_Ch3_8()
    {
    }

    public void Conv_I05_Reception_Lv1_Ch3_10()
    {
    }

    /******************** LEVELS **********************************/
    /**************************************************************/

    /***** NIVEL 2 *****/

    /**
     *  Nivel 2, eventos continuos
     */
    public void Conv_I05_Reception_Lv2()
    {
        // Becomes true once any of options 2, 4 or 5 has been chosen at level 2, and only then
        // does option 6 stay in the menu.
        bool isDinerInfo = false;
        // Once option 2 has been chosen it is removed, and option 3 is removed as well if the card
        // is already taken or option 3 was chosen before.
        if (MAUSL.Conv_Option_GetChosenTimes("I05_Reception", 2, 2) > 0)
        {
            isDinerInfo = true;
            MAUSL.Conv_RemoveOption("2");

            if (MAUSL.CheckIncidentState("I00_AmandaCard", "Taken") || (MAUSL.Conv_Option_GetChosenTimes("I05_Reception", 2, 3) > 0))
            {
                MAUSL.Conv_RemoveOption("3");
            }
        }

        // Option 3 is offered only after option 2 has been chosen, so before that it is always
        // removed. Example: option 2 chosen once, card not taken, option 3 never chosen, so option
        // 2 is removed while 3 and 6 stay.
        if (MAUSL.Conv_Option_GetChosenTimes("I05_Reception", 2, 2) == 0)
        {
            MAUSL.Conv_RemoveOption("3");
        }

        if (MAUSL.Conv_Option_GetChosenTimes("I05_Reception", 2, 4) > 0)
        {
            isDinerInfo = true;
            MAUSL.Conv_RemoveOption("4");
        }

        if (MAUSL.Conv_Option_GetChosenTimes("I05_Reception", 2, 5) > 0)
        {
            isDinerInfo = true;
            MAUSL.Conv_RemoveOption("5");
        }

        // With none of options 2, 4 or 5 chosen yet, option 6 has nothing to follow up and is
        // removed.
        if (!isDinerInfo)
        {
            MAUSL.Conv_RemoveOption("6");
        }
    }

    /**
     *  Nivel 2, eventos de selecciï¿½n
     */
    public void Conv_I05_Reception_Lv2_Enable_2()
    {
        // When this level has already been chosen at least once, phrase rows 2 and 3 are skipped.
        if (MAUSL.Conv_Level_GetChosenTimes("I05_Reception", 2) > 0)
        {
            MAUSL.SkipDialogPhrase(new int[] { 2, 3 });
        }
    }

    public void Conv_I05_Reception_Lv2_Enable_3()
    {
    }

    /**
     *  Opciï¿½n 1
     */
    public void Conv_I05_Reception_Lv2_Ch1_1()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch1_2()
    {
        // A count of exactly 1 skips rows 8 and 10; any other count skips rows 4 and 6 instead.
        if (MAUSL.Conv_Option_GetChosenTimes("I05_Reception", 2, 1) == 1) // First time
        {
            MAUSL.SkipDialogPhrase(new int[] { 8, 10 });
        }
        else
        {
            MAUSL.SkipDialogPhrase(new int[] { 4, 6 });
        }
    }

    public void Conv_I05_Reception_Lv2_Ch1_4()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch1_6()
    {
        // The gesture flag stays on until Ch1_10 schedules SamanthaReturnsToIdle.
        MAUSL.SetAnimParameter("SamanthaP", "InGestos", "B", "true");
    }

    /// <summary>
    /// Clears both flags the choice rows raise, so it serves choices that set either one. It is run
    /// through ExecuteOnCurrentRowEnds so Samantha goes idle only after the last row has finished.
    /// </summary>
    void SamanthaReturnsToIdle()
    {
        MAUSL.SetAnimParameter("SamanthaP", "OffPlane", "B", "false");
        MAUSL.SetAnimParameter("SamanthaP", "InGestos", "B", "false");
    }

    public void Conv_I05_Reception_Lv2_Ch1_8()
    {
        MAUSL.SetAnimParameter("SamanthaP", "InGestos", "B", "true");
    }

    public void Conv_I05_Reception_Lv2_Ch1_10()
    {
        MAUSL.ExecuteOnCurrentRowEnds(SamanthaReturnsToIdle);
    }

    /**
     *  Opciï¿½n 2
     */
    public void Conv_I05_Reception_Lv2_Ch2_1()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch2_2()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch2_4()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch2_6()
    {
        // OffPlane stays true through the later rows until Ch2_12 schedules the reset.
        MAUSL.SetAnimParameter("SamanthaP", "OffPlane", "B", "true");
    }

    public void Conv_I05_Reception_Lv2_Ch2_8()
    {

    }

    public void Conv_I05_Reception_Lv2_Ch2_10()
    {

    }

    public void Conv_I05_Reception_Lv2_Ch2_12()
    {
        MAUSL.ExecuteOnCurrentRowEnds(SamanthaReturnsToIdle);
    }

    /**
     *  Opciï¿½n 3
     */
    public void Conv_I05_Reception_Lv2_Ch3_1()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch3_2()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch3_4()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch3_6()
    {
        // Reset when Ch3_8's row ends.
        MAUSL.SetAnimParameter("SamanthaP", "OffPlane", "B", "true");
    }

    public void Conv_I05_Reception_Lv2_Ch3_8()
    {
        MAUSL.ExecuteOnCurrentRowEnds(SamanthaReturnsToIdle);
    }

    /**
     *  Opciï¿½n 4
     */
    public void Conv_I05_Reception_Lv2_Ch4_1()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch4_2()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch4_4()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch4_6()
    {
        // Reset when Ch4_12's row ends.
        MAUSL.SetAnimParameter("SamanthaP", "InGestos", "B", "true");
    }

    public void Conv_I05_Reception_Lv2_Ch4_8()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch4_10()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch4_12()
    {
        // Besides returning Samantha to idle, records that the dinner was asked for.
        MAUSL.ExecuteOnCurrentRowEnds(SamanthaReturnsToIdle);
        MAUSL.SetIncident("I05_Dinner", "AskedFor", false);
    }

    /**
     *  Opciï¿½n 5
     */
    public void Conv_I05_Reception_Lv2_Ch5_1()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch5_2()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch5_4()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch5_6()
    {
        // Reset when Ch5_10's row ends.
        MAUSL.SetAnimParameter("SamanthaP", "InGestos", "B", "true");
    }

    public void Conv_I05_Reception_Lv2_Ch5_8()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch5_10()
    {
        MAUSL.ExecuteOnCurrentRowEnds(SamanthaReturnsToIdle);
    }

    public void Conv_I05_Reception_Lv2_Ch5_90()
    {
        // Hides the bubble, blocks input and pauses the dialogue so the player can deal with the
        // inventory. OnInfoWifiTaken undoes the pause and the lock when InventoryClosed fires, so
        // these steps and the listener must stay together.
        MAUSL.BallonDialogHide();
        MAUSL.LockInputAndHideCursor();
        MAUDialogManager.Instance.Paused = true;
        MAUMessaging.AddListener(GameEvent.InventoryClosed, OnInfoWifiTaken, true);
        MAUSL.SetIncident("I00_InfoWifi", "Available", false);
    }

    bool OnInfoWifiTaken(GameEvent gameEvent, object[] param)
    {
        // Reverses the pause and the input lock from Ch5_90 so the dialogue can go on.
        MAUDialogManager.Instance.Paused = false;
        MAUSL.UnlockInputAndShowCursor();

        return false;
    }

    /**
     *  Opciï¿½n 6
     */
    public void Conv_I05_Reception_Lv2_Ch6_1()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch6_2()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch6_4()
    {
    }

    public void Conv_I05_Reception_Lv2_Ch6_6()
    {
        // Reset when Ch6_8's row ends.
        MAUSL.SetAnimParameter("SamanthaP", "InGestos", "B", "true");
    }

    public void Conv_I05_Reception_Lv2_Ch6_8()
    {
        MAUSL.ExecuteOnCurrentRowEnds(SamanthaReturnsToIdle);
    }
}
