/*
 * Makes sure the bargain incident exists, fades in, then plays the intro video with input locked
 * before loading the Baxter conversation.
 */
using System.Collections;
using UnityEngine;

public class H01 : MonoBehaviour
{
    public void H01_OnOpen()
    {
        // Registers the incident with its four states only when it is absent, so registration
        // happens once.
        if (!MAUSL.HasIncident("D03_Bargain"))
        {
            MAUSL.RegisterIncident(
                "D03_Bargain",
                new string[] { "None", "400", "500", "600" });
        }

        MAUWorld.Instance.Veil.FadeIn(3f);
        MAUSL.LockInputAndHideCursor();
        StartCoroutine(ShowConv());
        MAUSL.PlaySound(MAUSoundType.Music, "H01_Baxter");
    }

    private IEnumerator ShowConv()
    {
        // Input is unlocked only after the intro video coroutine finishes.
        yield return StartCoroutine(MAUSL.ShowVideoFullScreenConv_Coroutine("VH_IntroH01", true));
        MAUSL.UnlockInputAndShowCursor();

        MAUSL.Conv_Load("Conv_H01_Baxter");
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
    }

    public void H01_OnOpen_OnOpen() { }

    public void H01_OnOpen_OnOpen_Enable_90() { }
}
