/*
 * Waits one second, starts music and fades in, then plays the intro video with input locked, and
 * finally loads the plane conversation with click-to-exit disabled.
 */
using System.Collections;
using UnityEngine;

public class G01 : MonoBehaviour
{
    public void G01_OnOpen()
    {
        StartCoroutine(ShowConv());
    }

    private IEnumerator ShowConv()
    {
        yield return new WaitForSeconds(1f);
        MAUSL.PlaySound(MAUSoundType.Music, "G01_Amanda");
        MAUWorld.Instance.Veil.FadeIn(0.3f);

        MAUSL.LockInputAndHideCursor();
        yield return StartCoroutine(MAUSL.ShowVideoFullScreenConv_Coroutine("VG_Intro"));
        MAUSL.UnlockInputAndShowCursor();

        MAUSL.Conv_Load("Conv_G01_Plane");
        MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
    }

    public void G01_OnOpen_OnOpen() { }

    public void G01_OnOpen_OnOpen_Enable_90() { }
}
