/*
 * Plays the N03 video scenes around the Baxter conversations. The intro video leads to
 * Conv_N03_Baxter, ExecuteBacktoN03 swaps the music back and loads Conv_N03_Treason, and
 * ExecuteOutroN03 plays the death video before handing the next level to player 1 and opening
 * H02_HackingBaxter|0.
 */
using UnityEngine;
using System.Collections;

public class N03 : MonoBehaviour
{
    public void N03_OnOpen()
    {
        MAUSL.SetProgressIncident("NP_BeginN03");

        StartCoroutine(IntroN03());
    }

    public void N03_OnOpen_OnOpen()
    {
    }

    IEnumerator IntroN03()
    {
        MAUSL.PlaySound(MAUSoundType.Music, "N03_Baxter", false);
        MAUSL.LockInputAndHideCursor();
		// Disabled here and enabled again in OutroN03 after the final video.
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
        MAUWorld.Instance.Veil.FadeOut(0f,0f);
        MAUWorld.Instance.Veil.FadeIn(0.3f);
        yield return StartCoroutine(MAUSL.ShowVideoFullScreenConv_Coroutine("VN_IntroN03", true, string.Empty, string.Empty, string.Empty));
        MAUSL.Conv_Load("Conv_N03_Baxter");
    }

    public void ExecuteBacktoN03()
    {
        // Reverses the music switch made in N03_Baxter before the VN_Asylum video.
        MAUSL.SuspendMusic("N03_LittleVic");
        MAUSL.RestoreMusic("N03_Baxter");
        StartCoroutine(BacktoN03());
    }

    IEnumerator BacktoN03()
    {
        MAUSL.LockInputAndHideCursor();
        yield return StartCoroutine(MAUSL.ShowVideoFullScreenConv_Coroutine("VN_BacktoN03", true, string.Empty, string.Empty, string.Empty));
        MAUSL.Conv_Load("Conv_N03_Treason");
    }

    public void ExecuteOutroN03()
    {
        StartCoroutine(OutroN03());
    }

    IEnumerator OutroN03()
    {
        MAUSL.LockInputAndHideCursor();
        MAUWorld.Instance.Veil.FadeOut();
        MAUSL.SuspendMusic("N03_Baxter");
        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VN_BaxterDies", true, string.Empty, string.Empty, string.Empty));
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
		yield return new WaitForSeconds(2f);		
        MAUWorld.Instance.GiveNextLevelControlToPlayerNumber(1);
        MAUSL.OpenScene("H02_HackingBaxter|0",true);
    }
}
