/*
 * Runs one room's opening from dialog-row callbacks. On open it fades in the ambience and veil and
 * locks input. Later rows record the first visit, walk the player to dummyJohnTable and play a
 * timed key animation that waits for the inventory to close. Row 90 loads the Gines conversation,
 * and when its viewports close, GoToE03 walks the character to dummyJohnExit, fades out and opens
 * the corridor scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class E04 : MonoBehaviour 
{
    public Transform dummyJohnTable;
    public Transform dummyJohnExit;

   
    public void E04_OnOpen()
    {
        MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Room", 1.0f, 1.0f);
        MAUWorld.Instance.Veil.FadeIn(0.3f);
        
        MAUSL.LockInputAndHideCursor();

    }

	public void E04_OnOpen_OnOpen()
    {
    }

	public void E04_OnOpen_OnOpen_Enable_1()
    {
        // The incident is set to Entered straight away, so any later opening takes the
        // KeepPhrase(90) branch instead.
        if (MAUSL.CheckIncidentState("E04_Screen", "NotEntered"))
        {
            MAUSL.PlaySound(MAUSoundType.Music, "E04_Gines");
            MAUSL.SetIncident("E04_Screen", "Entered");
            // The key branch needs the incident to exist and to have been activated at least once;
            // otherwise phrase 8 is passed instead of 6.
            if (MAUSL.HasIncident("E01_Gines_Key") && MAUSL.GetActivatedTimes("E01_Gines_Key") != 0)
            {
                MAUSL.SkipDialogPhrase(6);
            }
            else
            {
                MAUSL.SkipDialogPhrase(8);
            }
        }
        else
            MAUSL.KeepPhrase(90);
    }

	public void E04_OnOpen_OnOpen_Enable_2()
    {
        MAUSL.SetDialogPosition(1000f, 250f);
        MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomRight;
    }

	public void E04_OnOpen_OnOpen_Enable_4()
    {
        MAUSL.OpenViewport("Gines_VP", true, false, true);

        MAUSL.ExecuteOnCurrentRowEnds(JohnEnters);
    }

	public void E04_OnOpen_OnOpen_Enable_6()
    {
        GinesSaveKey();
    }

	public void E04_OnOpen_OnOpen_Enable_8()
    {
        GinesSaveKey();
    }
    public void E04_OnOpen_OnOpen_Enable_90()
    {
        // With an activation count of exactly 1 the conversation loads at once; any other count
        // first runs the walk to the table and then loads it.
        if (MAUSL.GetActivatedTimes("OnOpen_OnOpen") == 1)
        {
            GoToConversationGines();
        }
        else
        {
            StartCoroutine(JohnEnterNextTimes());
        }
    }


    private void GoToConversationGines()
    {
        // The listener goes in before the conversation loads. OnConversationEnds locks input
        // again, because Conv_E04_Gines_OnOpen unlocks it.
        MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnConversationEnds, true);
        MAUSL.Conv_Load("Conv_E04_Gines");
    }

    bool OnConversationEnds(GameEvent gameEvent, object[] param)
    {
        MAUSL.LockInputAndHideCursor();

        StartCoroutine(GoToE03());
        return false;
    }
    private IEnumerator GoToE03()
    {
        MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Room", 0.0f, 1.0f);
        MAUSL.Character_Goto("John_Scriptorium_Prefab", dummyJohnExit);

        yield return new WaitForSeconds(1.0f);

        MAUWorld.Instance.Veil.FadeOut(0.3f, 0.0f);

        // The 0.4 s wait outlasts the 0.3 s veil fade, so the scene opens once the fade time has
        // passed.
        yield return new WaitForSeconds(0.4f);

        MAUWorld.Instance.OpenScene("E03_Corridor|1");
    }

    void JohnEnters()
    {
        StartCoroutine(JohnEntersCoroutine());
    }
    IEnumerator JohnEntersCoroutine()
    {
        // Dialog stays paused through the walk and the turn, and resumes only after the extra 0.5
        // s wait.
        MAUDialogManager.Instance.Paused = true;
        MAUSL.GodDialogHide();
        MAUSL.BallonDialogHide();

        if (MAUViewportManager.Instance.CurrentViewport != null)
            yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());

        yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, dummyJohnTable));

        yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, dummyJohnTable));

        yield return new WaitForSeconds(0.5f);

        MAUDialogManager.Instance.Paused = false;
    }

    IEnumerator JohnEnterNextTimes()
    {
        yield return StartCoroutine(JohnEntersCoroutine());
        
        GoToConversationGines();
    }

    void GinesSaveKey()
    {
        StartCoroutine(GinesSaveKeyCoroutine());
    }

    IEnumerator GinesSaveKeyCoroutine()
    {
        MAUSL.SetAnimParameter("Gines_Scriptorium", "SaveKey", "B", "True");

        yield return new WaitForSeconds(6);
                     
        MAUSL.DisableGameObject("Key");

        yield return new WaitForSeconds(2f);

        MAUSL.GodDialogHide();
        // The listener is registered before the incident changes, so an InventoryClosed raised
        // after that advances the dialog row through OnInfoKeyDrawerEnds.
        MAUMessaging.AddListener(GameEvent.InventoryClosed, OnInfoKeyDrawerEnds, true);
        MAUSL.SetIncident("E00_InfoKeyDrawer", "Available");        
    }
    bool OnInfoKeyDrawerEnds(GameEvent gameEvent, object[] param)
    {
        MAUSL.GoToNextDialogRow();
        
        return false;//This listeners must be removed inmediatly when they are first executed
    }
}
