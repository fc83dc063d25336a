/*
 * Drives one conversation's callbacks and hands control back to gameplay. The entry handler turns
 * off click-to-exit, and the open handler unlocks input and shows the cursor. The two Enable_2
 * handlers end the talk the same way: they exit the conversation, turn click-to-exit back on, call
 * HideAndLock(false) on the cursor and start the a03 component's Take1 coroutine.
 */
using UnityEngine;

public class A03_Gines : MonoBehaviour
{
	/// <summary>
	/// Supplies the Take1 coroutine that both ending handlers start; if it is unassigned, those
	/// handlers throw a NullReferenceException after the conversation has already been exited.
	/// </summary>
	public A03 a03;

    public void Conv_A03_Gines()
	{
		// Click-to-exit stays off from here until one of the two Enable_2 handlers sets it back to
		// true.
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
	}

	public void Conv_A03_Gines_OnOpen()
	{
        MAUSL.UnlockInputAndShowCursor();
	}
	
	public void Conv_A03_Gines_OnOpen_Enable_1()
	{
	}
	
	public void Conv_A03_Gines_OnOpen_Enable_2()
	{
	}
	
	public void Conv_A03_Gines_OnOpen_Enable_3()
	{
	}

	public void Conv_A03_Gines_Lv1()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch1_1()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch1_2()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch1_3()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch1_4()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch1_5()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch1_6()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch1_7()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch1_8()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch2_1()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch2_2()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch2_3()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch2_4()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch2_5()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch2_6()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch2_7()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch2_8()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch3_1()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch3_2()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch3_3()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch3_4()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch3_5()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch3_6()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch3_7()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch3_8()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch4_1()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch4_2()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch4_3()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch4_4()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch4_5()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch4_6()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch4_7()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch4_8()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch5_1()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch5_2()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch5_3()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch5_4()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch5_5()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch5_6()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch5_7()
	{
	}
	
	public void Conv_A03_Gines_Lv1_Ch5_8()
	{
	}
	
	public void Conv_A03_Gines_Lv2()
	{
	}

	public void Conv_A03_Gines_Lv2_Enable_2()
	{
        // Exits the conversation before restoring click-to-exit and the cursor, then starts the
        // sequence. The coroutine runs on this component, so Unity stops it if this GameObject is
        // deactivated.
        MAUSL.Conv_Exit();
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
		MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
		StartCoroutine(this.a03.Take1());
	}
	
	public void Conv_A03_Gines_Lv3()
	{
	}
	
	public void Conv_A03_Gines_Lv3_Enable_1()
	{
	}
	
	public void Conv_A03_Gines_Lv3_Enable_2()
	{
        // Mirrors Conv_A03_Gines_Lv2_Enable_2 step for step, so changes to one ending should be
        // copied to the other.
        MAUSL.Conv_Exit();
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
		MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
		StartCoroutine(this.a03.Take1());
	}
}
