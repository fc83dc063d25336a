/*
 * Builds a two-level lookup of message rows from the X90 screen of the game script, first by
 * hotspot key and then by action, which holds an input mode name. Info balloons, queued tips and
 * gamepad-disconnected notices all read from it. GetRow picks the row for the current InputMode.
 * Initialize must run before any Show call, because GetRow indexes both dictionaries directly and
 * throws KeyNotFoundException for an unknown key or for an input mode with no row.
 */
using System.Collections.Generic;

// Mensajes de información y consejos del tutorial: pantalla X90 del guión, hotspot = clave del mensaje, action = modo de entrada
public static class MAUInfoMsg
{
    private const string INFO_MSG_SCREEN = "X90";

    public static bool TutorialEnabled = true;

    public static Dictionary<string, Dictionary<string, MAUScriptRow>> infoMsgRows = new Dictionary<string, Dictionary<string, MAUScriptRow>>();

    public static void Initialize()
    {
        // Clearing first lets Initialize run again, for example after the script is reloaded,
        // without keeping keys from the previous script.
        infoMsgRows.Clear();

        MAUScriptScreen screen = MAUWorld.Instance.Script.GetScreen(INFO_MSG_SCREEN);
        foreach (string key in screen.HotspotsDictionary.Keys)
        {
            Dictionary<string, MAUScriptRow> rowsPerInputMode = new Dictionary<string, MAUScriptRow>();
            foreach (MAUScriptRow row in screen.GetRowsFromHotspot(key))
            {
                // If two rows of one hotspot share an action, the later one overwrites the
                // earlier, so each key keeps one row per input mode.
                rowsPerInputMode[row.Action] = row;
            }
            infoMsgRows[key] = rowsPerInputMode;
        }
    }

    private static MAUScriptRow GetRow(string key)
    {
        return infoMsgRows[key][MAUWorld.Instance.InputMode.ToString()];
    }

    // number sustituye a {0} en el texto (p.ej. el slot en "Corrupted")
    public static void ShowMessage(string key, MAUDialogCanvasInfo.InfoType infoType, MAUDialogCanvasInfo.ButtonCallback onYes, MAUDialogCanvasInfo.ButtonCallback onNo = null, int number = 0)
    {
        // Only the literal "{0}" is replaced. With the default number 0, a text containing "{0}"
        // shows "0".
        string text = GetRow(key).GetTranslatedText(string.Empty).Replace("{0}", number.ToString());

        MAUDialogManager.Instance.ShowBalloonInfo(text, infoType);
        MAUWorld.Instance.UIController.infoDialogCanvas.SetYesNoDelegates(onYes, onNo);
    }

    public static void ShowTip(string key)
    {
        MAUDialogManager.Instance.AddRowToDialog(GetRow(key));

        // PlayDialog is called only when the manager isn't already working, so a tip added during
        // another dialog is only queued, not started.
        if (!MAUDialogManager.Instance.IsWorking)
        {
            MAUDialogManager.Instance.PlayDialog();
        }
    }

    public static void ShowGamepadDisconnected(string key)
    {
        MAUDialogManager.Instance.ShowBalloonInfoGamepad(GetRow(key).GetTranslatedText(string.Empty));
    }
}
