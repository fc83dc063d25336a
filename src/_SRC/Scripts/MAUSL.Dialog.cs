/*
 * A static facade that lets game scripts drive rows, dialogs and conversations by forwarding each
 * call to the singletons MAUWorld, MAUDialogManager and the UI controller. Only the item methods
 * add logic of their own. They pause the dialog and start overlay videos in the conversation's
 * left and right viewports. After a delay they change item incidents, then wait for the videos
 * and, if asked, for the taking-object animation. Finally they exit the conversation or unpause
 * the dialog. The shared state is MAUDialogManager.Instance.Paused, which is set here and cleared
 * either by an event listener or at the end of a coroutine. The returned IEnumerators do their
 * work only when run as coroutines.
 */
using System.Collections;
using UnityEngine;

// MAUSL: filas del guión, diálogos y conversaciones
public static partial class MAUSL
{
    #region Rows

    public static void PlayRows(string _strScreen, string _strHotspot, string _strSubHotspot, string _strAction, params int[] rows)
    {
        MAUWorld.Instance.Script.PlayRows(_strScreen, _strHotspot, _strSubHotspot, _strAction, rows);
    }

    public static void PlayRowsBut(string _strScreen, string _strHotspot, string _strSubHotspot, string _strAction, params int[] rows)
    {
        MAUWorld.Instance.Script.PlayRowsBut(_strScreen, _strHotspot, _strSubHotspot, _strAction, rows);
    }

    public static void InsertRows(string _strScreen, string _strHotspot, string _strSubHotspot, string _strAction, params int[] rows)
    {
        MAUWorld.Instance.Script.InsertRows(_strScreen, _strHotspot, _strSubHotspot, _strAction, rows);
    }

    public static void InsertRowsTextOnly(string _strScreen, string _strHotspot, string _strSubHotspot, string _strAction, params int[] rows)
    {
        MAUWorld.Instance.Script.InsertRowsTextOnly(_strScreen, _strHotspot, _strSubHotspot, _strAction, rows);
    }

    // _strRowKey = MAUScriptRow.Key: Screen_Hotspot_SubHotspot_Action_PhraseID (el hotspot puede llevar '_')
    public static void AddRow(string _strRowKey)
    {
        // Splitting from both ends lets the hotspot keep its own underscores.
        // "A02_Door_Main_Look_3" gives n = 5, so the hotspot is Join(tokens, 1, 1) = "Door".
        // "A02_Guard_Normal_Main_Look_3" gives n = 6, so the hotspot is "Guard_Normal". The
        // screen, sub-hotspot and action therefore cannot contain '_'.
        string[] tokens = _strRowKey.Split('_');
        int n = tokens.Length;
        // A key with fewer than four tokens makes string.Join throw. A last token that is not a
        // number makes int.Parse throw. In both cases the throw happens before any lookup.
        MAUScriptRow row = MAUWorld.Instance.Script.GetRow(tokens[0], string.Join("_", tokens, 1, n - 4), tokens[n - 3], tokens[n - 2], int.Parse(tokens[n - 1]));
        if (row != null)
        {
            MAUDialogManager.Instance.AddRowToDialog(row);
        }
        else
        {
            // A row that is missing is only logged, and the dialog is left as it was.
            Debug.LogError("[MAUSL][AddRow] Row not found: " + _strRowKey);
        }
    }

    #endregion

    #region Dialog

    public static void PlayDialog()
    {
        MAUDialogManager.Instance.PlayDialog();
    }

    public static void StopDialog()
    {
        MAUDialogManager.Instance.StopDialog();
    }

    public static void GoToNextDialogRow()
    {
        MAUDialogManager.Instance.GoToNextDialogRow();
    }

    public static void KeepPhrase(params int[] _vPhrases)
    {
        MAUDialogManager.Instance.KeepPhrase(_vPhrases);
    }

    public static void SkipDialogPhrase(params int[] _vPhrases)
    {
        MAUDialogManager.Instance.SkipPhrase(_vPhrases);
    }

    public static void ExecuteOnCurrentRowEnds(MAUDialogManager.OnCurrentRowEndsType _onRowEnds)
    {
        // This subscribes with +=, so each call adds another handler. Registering the same method
        // twice makes it run twice.
        MAUDialogManager.Instance.OnCurrentRowEnds += _onRowEnds;
    }

    public static void SetDialogPosition(float _fX, float _fY)
    {
        MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(_fX, _fY));
    }

    public static void GodDialogHide()
    {
        MAUWorld.Instance.UIController.godDialogCanvas.Hide();
    }

    public static void BallonDialogHide()
    {
        MAUWorld.Instance.UIController.defaultDialogCanvas.Hide();
    }

    // El diálogo sigue (siguiente fila) cuando acaba la animación de coger el objeto
    public static void PauseDialogAndResumeWhenTakingObjectAnimationEnds()
    {
        // The dialog stays paused until TakingObjectAnimationEnd is raised. If that event never
        // comes, only another write to Paused releases it.
        MAUDialogManager.Instance.Paused = true;
        MAUMessaging.AddListener(GameEvent.TakingObjectAnimationEnd, OnTakingObjectAnimationEnd, true);
    }

    private static bool OnTakingObjectAnimationEnd(GameEvent gameEvent, object[] param)
    {
        MAUDialogManager.Instance.Paused = false;
        return false;
    }

    #endregion

    #region Conversations

    public static void Conv_Load(string _strConversationScene)
    {
        MAUWorld.Instance.LoadConversationFromMAUSL(_strConversationScene);
    }

    public static void Conv_Exit()
    {
        MAUWorld.Instance.UIController.ConversationController.OnExitClick();
    }

    public static void Conv_SetNextLevel(int _iLevel)
    {
        MAUDialogManager.Instance.SetNextConversationLevel(_iLevel);
    }

    // _iPreviousLevel: nivel al que lleva la opción de volver
    public static void Conv_SetEnableGoBack(bool _bEnable, int _iPreviousLevel)
    {
        // Both settings are written on every call, even when _bEnable is false, so the previous
        // level is overwritten either way.
        MAUDialogManager.Instance.SetConversationEnableGoBack(_bEnable);
        MAUDialogManager.Instance.SetPreviousConversationLevel(_iPreviousLevel);
    }

    public static void Conv_SetEnableExit(bool _bEnable)
    {
        MAUDialogManager.Instance.SetConversationEnableExit(_bEnable);
    }

    // "3" o "3|4"
    public static void Conv_RemoveOption(string _strOptions)
    {
        // "3|4" becomes {3, 4}. An empty or non-numeric token such as the trailing "" in "3|"
        // throws a FormatException, and since the removal call comes after the loop, nothing is
        // removed.
        string[] tokens = _strOptions.Split('|');
        int[] options = new int[tokens.Length];
        for (int i = 0; i < tokens.Length; i++)
        {
            options[i] = int.Parse(tokens[i]);
        }

        MAUDialogManager.Instance.RemoveConversationOption(options);
    }

    public static int Conv_GetActivatedTimes(string _strConversation)
    {
        MAUIncidentConversation incident = GetConversationIncident(_strConversation);
        // Returns 0 when no incident named "<conversation>_Conversation" exists. It also returns 0
        // when the incident found is not a MAUIncidentConversation, because the 'as' cast then
        // gives null.
        return (incident != null) ? incident.TimesActivated : 0;
    }

    public static int Conv_Level_GetChosenTimes(string _strConversation, int _iLevel)
    {
        MAUIncidentConversation incident = GetConversationIncident(_strConversation);
        return (incident != null) ? incident.GetConversationLevelChosenTimes(_iLevel) : 0;
    }

    public static int Conv_Option_GetChosenTimes(string _strConversation, int _iLevel, int _iOption)
    {
        MAUIncidentConversation incident = GetConversationIncident(_strConversation);
        return (incident != null) ? incident.GetConversationOptionChosenTimes(_iLevel, _iOption) : 0;
    }

    private static MAUIncidentConversation GetConversationIncident(string _strConversation)
    {
        return MAUWorld.Instance.GetIncident(_strConversation + "_Conversation") as MAUIncidentConversation;
    }

    // El personaje recibe (o da) un objeto: vídeo en el viewport izquierdo y en el derecho de la conversación.
    // _fItemTime: segundos hasta el cambio del incidente del objeto
    public static IEnumerator Conv_GiveItemToCharacter(string _strItemIncident = null, string _strItemStatus = null,
        string _strVideoLeft = null, string _strVideoRight = null,
        bool _bWaitTakingObject = false, bool _bCloseConversation = false, float _fItemTime = 0f)
    {
        // The second incident pair is passed as null, so only one incident changes. _bResumeDialog
        // keeps its default of true.
        return ConvItemVideos(_strVideoLeft, _strVideoRight, _fItemTime, _bWaitTakingObject, _bCloseConversation,
            _strItemIncident, _strItemStatus, null, null);
    }

    // Un jugador da un objeto al otro: cambian los incidentes de los dos objetos
    public static IEnumerator Conv_GiveItemToPlayer(string _strItemFromIncident, string _strItemFromStatus,
        string _strItemToIncident, string _strItemToStatus, string _strVideoLeft, string _strVideoRight,
        bool _bWaitTakingObject, bool _bCloseConversation, float _fItemTime)
    {
        return ConvItemVideos(_strVideoLeft, _strVideoRight, _fItemTime, _bWaitTakingObject, _bCloseConversation,
            _strItemFromIncident, _strItemFromStatus, _strItemToIncident, _strItemToStatus);
    }

    public static IEnumerator Conv_ShowItemToCharacter(string _strVideoLeft, string _strVideoRight,
        bool _bHideBalloon, bool _bResumeDialog, bool _bCloseConversation, float _fShowTime)
    {
        if (_bHideBalloon)
        {
            // This method is not an iterator, so the balloon hides as soon as it is called, before
            // the returned coroutine starts. _fShowTime becomes the delay in ConvItemVideos, and
            // no incident is changed.
            BallonDialogHide();
        }

        return ConvItemVideos(_strVideoLeft, _strVideoRight, _fShowTime, false, _bCloseConversation, null, null, null, null, _bResumeDialog);
    }

    private static IEnumerator ConvItemVideos(string _strVideoLeft, string _strVideoRight, float _fItemTime,
        bool _bWaitTakingObject, bool _bCloseConversation,
        string _strIncident1, string _strStatus1, string _strIncident2, string _strStatus2, bool _bResumeDialog = true)
    {
        // The dialog is paused first, so it cannot move to its next row while the videos play.
        MAUDialogManager.Instance.Paused = true;

        int pendingVideos = 0;
        // The delegate captures the local pendingVideos, so each finished video lowers the same
        // counter that the wait loop below reads.
        MAUVideoPlayer.OnVideoFinished onVideoFinished = delegate { pendingVideos--; };

        MAUIViewport left, right;
        MAUViewportManager.Instance.GetLeftRightConversationViewports(out left, out right);
        // A video counts only when OverlapVideoInViewport returns a player. A missing name, a
        // missing viewport or a null result does not hold the wait. For example, with only a left
        // video started, pendingVideos is 1.
        if (!string.IsNullOrEmpty(_strVideoLeft) && left != null && OverlapVideoInViewport(_strVideoLeft, left, true, onVideoFinished) != null)
        {
            pendingVideos++;
        }
        if (!string.IsNullOrEmpty(_strVideoRight) && right != null && OverlapVideoInViewport(_strVideoRight, right, true, onVideoFinished) != null)
        {
            pendingVideos++;
        }

        // The incidents change only after _fItemTime seconds, while the videos keep playing.
        yield return new WaitForSeconds(_fItemTime);

        // When the animation is not awaited, the flag starts as true, so the loop waits on the
        // videos alone.
        bool takingObjectEnded = !_bWaitTakingObject;
        if (_bWaitTakingObject)
        {
            MAUMessaging.AddListener(GameEvent.TakingObjectAnimationEnd, delegate (GameEvent gameEvent, object[] param)
            {
                takingObjectEnded = true;
                return false;
            }, true);
        }

        if (!string.IsNullOrEmpty(_strIncident1))
        {
            SetIncident(_strIncident1, _strStatus1);
        }
        if (!string.IsNullOrEmpty(_strIncident2))
        {
            SetIncident(_strIncident2, _strStatus2);
        }

        // Polls once per frame until the count of pending videos reaches 0 and the animation flag
        // is set.
        while (pendingVideos > 0 || !takingObjectEnded)
        {
            yield return null;
        }

        // Closing takes precedence over _bResumeDialog, and the dialog is unpaused before the
        // exit. If neither flag is set, the dialog stays paused for the caller to resume.
        if (_bCloseConversation)
        {
            MAUDialogManager.Instance.Paused = false;
            Conv_Exit();
        }
        else if (_bResumeDialog)
        {
            MAUDialogManager.Instance.Paused = false;
        }
    }

    #endregion
}
