/*
 * Handles the N01 intercom conversation. Its OnOpen releases the input lock set before the call in
 * N01, and row 14 of Ch1 ends the scene through OutroN01. Ch2 and Ch3 both finish by replaying Ch1
 * rows 12 and 14, so they converge on the same outro.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class N01_Intercom : MonoBehaviour
{

    public void Conv_N01_Intercom()
    {
    }

    public void Conv_N01_Intercom_OnOpen()
    {
		// Input was locked by PaulineEntersInScreenCoroutine in N01 before this conversation
		// loaded.
		MAUSL.UnlockInputAndShowCursor();
    }

    public void Conv_N01_Intercom_Lv1()
    {
    }

    public void Conv_N01_Intercom_Lv1_Enable_2()
    {
    }

    //--------- L E V E L    O N E   ---------
    //--------- C H   1       ---------
    #region L E V E L   1     C H   1
    public void Conv_N01_Intercom_Lv1_Ch1_1()
    {
    }
    public void Conv_N01_Intercom_Lv1_Ch1_2()
    {
    }
    public void Conv_N01_Intercom_Lv1_Ch1_4()
    {
    }
    public void Conv_N01_Intercom_Lv1_Ch1_6()
    {
    }
    public void Conv_N01_Intercom_Lv1_Ch1_8()
    {
    }
    public void Conv_N01_Intercom_Lv1_Ch1_10()
    {
		MAUSL.ExecuteOnCurrentRowEnds(WaitForASecond);
    }

    void WaitForASecond()
    {
    }

    public void Conv_N01_Intercom_Lv1_Ch1_12()
    {
    }

    public void Conv_N01_Intercom_Lv1_Ch1_14()
    {
		StartCoroutine(OutroN01());
    }
    /// <summary>
    /// Fades out and exits the conversation before waiting on the full-screen video, then opens
    /// N08_ThisIsTheEnd|0 and fades the "Paris" ambience started in N01_OnOpen to 0.
    /// </summary>
    IEnumerator OutroN01()
    {
		MAUSL.LockInputAndHideCursor();
		MAUWorld.Instance.Veil.FadeOut(0.3f);
		MAUSL.Conv_Exit();
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VN_AmandaGunPauline", true, string.Empty, string.Empty, string.Empty));
		MAUSL.OpenScene("N08_ThisIsTheEnd|0", false);
		MAUSL.FadeSound(MAUSoundType.Ambience, "Paris", 0);
    }
	#endregion

	//--------- L E V E L    O N E   ---------
	//--------- C H   2       ---------
	#region L E V E L   1     C H   2
	public void Conv_N01_Intercom_Lv1_Ch2_1()
    {
    }
    public void Conv_N01_Intercom_Lv1_Ch2_2()
    {
    }
    public void Conv_N01_Intercom_Lv1_Ch2_4()
    {
    }
    public void Conv_N01_Intercom_Lv1_Ch2_6()
    {
    }
    public void Conv_N01_Intercom_Lv1_Ch2_8()
    {
    }
    public void Conv_N01_Intercom_Lv1_Ch2_10()
    {
    }
    public void Conv_N01_Intercom_Lv1_Ch2_14()
    {
        // Passes rows 12 and 14 of Ch1; the Ch1 handler for row 14 is the one that starts
        // OutroN01.
        MAUSL.PlayRows("Conv", "N01_Intercom", "Lv1", "Ch1", 12, 14);
    }
	#endregion

	//--------- L E V E L    O N E   ---------
	//--------- C H   3      ---------
	#region L E V E L   1     C H   3
	public void Conv_N01_Intercom_Lv1_Ch3_1()
    {
    }

    public void Conv_N01_Intercom_Lv1_Ch3_2()
    {
    }

    public void Conv_N01_Intercom_Lv1_Ch3_4()
    {
    }

    public void Conv_N01_Intercom_Lv1_Ch3_6()
    {
    }

    public void Conv_N01_Intercom_Lv1_Ch3_8()
    {
    }

    public void Conv_N01_Intercom_Lv1_Ch3_10()
    {
    }

    public void Conv_N01_Intercom_Lv1_Ch3_14()
    {
        // Same replay as Ch2 row 14, so Ch3 also ends on the Ch1 outro.
        MAUSL.PlayRows("Conv", "N01_Intercom", "Lv1", "Ch1", 12, 14);
    }
	#endregion
}
