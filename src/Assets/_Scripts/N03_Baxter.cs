/*
 * Keeps the N03 Baxter conversation's viewports and level flow in step with the dialog. The John,
 * Baxter and Gines viewports are looked up by name when the conversation opens, and the
 * PlayDialogRow listener shows or hides Baxter's and Gines's viewports by speaker. Level 1
 * chapters each record a status in N03_ConvBaxterChLv1, whose Count decides which rows are skipped
 * and when level 2 opens. Level 2's row 90 exits into the VN_Asylum video and Conv_N03_KidBaxter.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class N03_Baxter : MonoBehaviour
{
    #region ConvVariables

    /// <summary>
    /// Null until Conv_N03_Baxter finds them; both listeners return early while any of the three is
    /// null.
    /// </summary>
    MAUViewport3D JohnVP;
    MAUViewport3D BaxterVP;
    MAUViewport3D GinesVP;
    /// <summary>
    /// Fetched in Conv_N03_Baxter_OnOpen; the chapter handlers below dereference it, so it must be
    /// a MAUIncidentObject by then.
    /// </summary>
    MAUIncidentObject incidentChLv1;
    #endregion

    /// <summary>
    /// Control de los VPs: sólo queremos que se vean los participantes de la conv
    /// </summary>
    private void Start()
    {
        // Reset in OnDestroy so the setting does not stay on once this component is gone.
        MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = true;

        MAUMessaging.AddListener(GameEvent.PlayDialogRow, this.OnPlayDialogRow);
        MAUMessaging.AddListener(GameEvent.DialogEnds, this.OnDialogEnds);
    }

    private void OnDestroy()
    {
        MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = false;

        MAUMessaging.RemoveListener(GameEvent.PlayDialogRow, this.OnPlayDialogRow);
        MAUMessaging.RemoveListener(GameEvent.DialogEnds, this.OnDialogEnds);
    }
    private bool OnPlayDialogRow(GameEvent gameEvent, params object[] param)
    {
        if (JohnVP == null || BaxterVP == null || GinesVP == null)
        {
            return false;
        }
        MAUScriptRow row = (MAUScriptRow)param[0];
        string m_DebugRowText = row.GetTranslatedTextWithQuotes("en");        
        // JOHN and BAXTER rows show Baxter and hide Gines, and GINES rows show both; other
        // speakers leave the viewports as they are, and John's viewport is not changed here.
        switch (row.Character)//Participantes de la conversacion
        {
            case "JOHN":
            case "BAXTER":
                BaxterVP.Show();
                GinesVP.Hide();                
                break;
            case "GINES":
                BaxterVP.Show();
                GinesVP.Show();
                break;
        }

        return false;
    }

    private bool OnDialogEnds(GameEvent gameEvent, params object[] param)
    {
        if (JohnVP == null || BaxterVP == null || GinesVP == null)
        {
         return false;
        }
        return false;
    }

    IEnumerator HideNoPlayerVPWhenDialogEnds()
    {
        //Esperamos un frame para que el dialog acabe completamente su cometido
        //(ocultar el gameobjectPrincipal que actua como marco de dialogo y colocar se propiedades de nuevo)
        //para decidir aqui si es cierto que estamos ocultando el dialogo o no
        yield return null;
        if (!MAUDialogManager.Instance.IsShowingDialog)
        {
            JohnVP.Show();
            BaxterVP.Hide();
            GinesVP.Hide();     
        }
    }


    void SetBaxterRight()
    {
        BaxterVP.SetScreenPosition(988, 113);
        // Changes entry 1 of the character setup list, so the list needs at least two entries; the
        // two methods differ only in x, 988 against 212, and in the balloon peak side.
        MAUDialogManager.Instance.ConversationSettings.m_CharactersSetup[1].balloonPeakPosition = BallonPeakPosition.TopRight;       
    }

    void SetBaxterLeft()
    {
        BaxterVP.SetScreenPosition(212, 113);
        MAUDialogManager.Instance.ConversationSettings.m_CharactersSetup[1].balloonPeakPosition = BallonPeakPosition.TopLeft;
    }
    #region ConvEvents
    public void Conv_N03_Baxter()
    {
        MAUViewportManager.Instance.HideConversationViewports();

        if (JohnVP == null || BaxterVP == null || GinesVP == null)
        {
            // A name not found leaves its field null, which keeps the dialog listeners inert.
            foreach (MAUViewport3D viewport in MAUDialogManager.Instance.ConversationSettings.m_Viewports)
            {
                if (viewport.Name == "John")
                {
                    JohnVP = viewport;
                }
                if (viewport.Name == "Baxter")
                {
                    BaxterVP = viewport;
                }
                if (viewport.Name == "Gines")
                {
                    GinesVP = viewport;
                }
            }
        }

    }

    public void Conv_N03_Baxter_OnOpen()
    {
        MAUSL.UnlockInputAndShowCursor();

        incidentChLv1 = MAUWorld.Instance.GetIncident("N03_ConvBaxterChLv1") as MAUIncidentObject;

    }

    //--------- L E V E L    O N E   ---------
    //--------- C H   1       ---------
    #region L E V E L   1     C H   1
    public void Conv_N03_Baxter_Lv1()
    {

    }
    public void Conv_N03_Baxter_Lv1_Enable_14()
    {
        // Once level 1 has been chosen at least once, row 14 is passed to SkipDialogPhrase.
        if (MAUSL.Conv_Level_GetChosenTimes("N03_Baxter", 1) > 0)
            MAUSL.SkipDialogPhrase(14);
    }

    public void Conv_N03_Baxter_Lv1_Ch1_1()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch1_2()
    {
        incidentChLv1.AddStatus("Ch1");
    }
    public void Conv_N03_Baxter_Lv1_Ch1_4()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch1_6()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch1_8()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch1_10()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch1_12()
    {
        // While the status Count is below 2, rows 12 and 14 are skipped.
        if (incidentChLv1.Count < 2)
            MAUSL.SkipDialogPhrase(12, 14);
    }
    public void Conv_N03_Baxter_Lv1_Ch1_14()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch1_90()
    {
        // Level 2 is set only when Count is exactly 2.
        if (incidentChLv1.Count == 2)
            MAUSL.Conv_SetNextLevel(2);
    }

    #endregion

    //--------- L E V E L    O N E   ---------
    //--------- C H   2       ---------
    #region L E V E L   1     C H   2
    public void Conv_N03_Baxter_Lv1_Ch2_1()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch2_2()
    {
        incidentChLv1.AddStatus("Ch2");
    }
    public void Conv_N03_Baxter_Lv1_Ch2_4()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch2_6()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch2_8()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch2_10()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch2_12()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch2_14()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch2_16()
    {
        // Row 16 is skipped while Count is below 2, the same threshold as in Ch1.
        if (incidentChLv1.Count < 2)
            MAUSL.SkipDialogPhrase(16);
    }
    public void Conv_N03_Baxter_Lv1_Ch2_90()
    {
        if (incidentChLv1.Count == 2)
            MAUSL.Conv_SetNextLevel(2);
    }
    #endregion

    //--------- L E V E L    O N E   ---------
    //--------- C H   3      ---------
    #region L E V E L   1     C H   3
    public void Conv_N03_Baxter_Lv1_Ch3_1()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch3_2()
    {
        incidentChLv1.AddStatus("Ch3");
    }
    public void Conv_N03_Baxter_Lv1_Ch3_4()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch3_6()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch3_8()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch3_10()
    {
    }
    public void Conv_N03_Baxter_Lv1_Ch3_12()
    {

    }
    public void Conv_N03_Baxter_Lv1_Ch3_90()
    {
        // With more than one status recorded, Ch3 ends by replaying Ch1 rows 12, 14 and 90, so the
        // Ch1 level check decides the move to level 2.
        if (incidentChLv1.Count > 1)
            MAUSL.PlayRows("Conv", "N03_Baxter", "Lv1", "Ch1", 12, 14, 90);
    }
    #endregion
    #endregion

    //--------- L E V E L    T W O    ---------
    //--------- C H   1       ---------
    #region L E V E L   2     C H   1

    public void Conv_N03_Baxter_Lv2()
    {
    }
    public void Conv_N03_Baxter_Lv2_Enable_2()
    {
    }
    public void Conv_N03_Baxter_Lv2_Enable_4()
    {
    }
    public void Conv_N03_Baxter_Lv2_Enable_6()
    {
    }
    public void Conv_N03_Baxter_Lv2_Enable_8()
    {
    }
    public void Conv_N03_Baxter_Lv2_Enable_90()
    {
        GoToKidBaxterConversation();
    }
    public void Conv_N03_Baxter_Lv2_Ch1_2()
    {

    }

    void GoToKidBaxterConversation()
    {
        MAUSL.LockInputAndHideCursor();
        // Added before Conv_Exit so it is in place when the viewports-closed event comes; its
        // handler then starts the Asylum video.
        MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnBaxterConversationClosed, true);
        MAUSL.Conv_Exit();
    }

    bool OnBaxterConversationClosed(GameEvent gameEvent, params object[] param)
    {
        StartCoroutine(VN_AsylumAndN03_KidBaxter()); 
        return false;
    }

    IEnumerator VN_AsylumAndN03_KidBaxter()
    {
        // The music switched here is switched back by N03.ExecuteBacktoN03.
        MAUSL.SuspendMusic("N03_Baxter");
        MAUSL.PlaySound(MAUSoundType.Music, "N03_LittleVic", false);
        yield return StartCoroutine(MAUSL.ShowVideoFullScreenConv_Coroutine("VN_Asylum", true, string.Empty, string.Empty, string.Empty));
        MAUSL.Conv_Load("Conv_N03_KidBaxter");
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
    }
    #endregion
}
