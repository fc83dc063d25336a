/*
 * Hooks for the Conv_D01_Intercom conversation. Choice hooks Ch1_4 and Ch2_4 store a yes/no answer
 * in bHasChosenYes, and Lv2_Enable_2 reads it to pick which rows to skip. Both level-1 branches
 * end by starting D01's intercom cooldown, exiting the conversation and showing the UI.
 * Lv2_Enable_20 runs an ending coroutine that fades out and opens the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class D01_Intercom : MonoBehaviour
{

	/// <summary>
	/// Starts false and is set only by the two level-1 choice hooks. Reaching level 2 without
	/// either choice acts as "no".
	/// </summary>
	private bool bHasChosenYes;
	
	#region BASIC METHODS
	
	public void Conv_D01_Intercom()
	{
	}
	
	public void Conv_D01_Intercom_OnOpen()
	{
	}
	
	public void Conv_D01_Intercom_Lv1()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Enable_4()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Enable_6()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Enable_8()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch1_1()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch1_2()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch1_4()
	{
		bHasChosenYes = true;
	}
	
	public void Conv_D01_Intercom_Lv1_Ch1_6()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch1_8()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch1_10()
	{
		// Needs a D01 component on the same GameObject. The cooldown stops CallIntercom from
		// reloading this conversation for 60 seconds.
		gameObject.GetComponent<D01>().ActivateIntercomWaitingTime();

		MAUSL.Conv_Exit();
		MAUSL.ShowUI();
	}
	
	public void Conv_D01_Intercom_Lv1_Ch2_1()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch2_2()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch2_4()
	{
		bHasChosenYes = false;
	}
	
	public void Conv_D01_Intercom_Lv1_Ch2_6()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch2_8()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch2_10()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch2_12()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch2_14()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch2_16()
	{
	}
	
	public void Conv_D01_Intercom_Lv1_Ch2_18()
	{
		gameObject.GetComponent<D01>().ActivateIntercomWaitingTime();

		MAUSL.Conv_Exit();
		MAUSL.ShowUI();
	}
	
	public void Conv_D01_Intercom_Lv2()
	{
	}
	
	public void Conv_D01_Intercom_Lv2_Enable_2()
	{
		// "Yes" skips rows 8 and 16; "no" skips rows 6 and 14.
		if( bHasChosenYes )
		{
			MAUSL.SkipDialogPhrase( 8 );
			MAUSL.SkipDialogPhrase( 16 );
		}
		else
		{
			MAUSL.SkipDialogPhrase( 6 );
			MAUSL.SkipDialogPhrase( 14 );
		}
	}
	
	public void Conv_D01_Intercom_Lv2_Enable_4()
	{
	}
	
	public void Conv_D01_Intercom_Lv2_Enable_6()
	{
	}
	
	public void Conv_D01_Intercom_Lv2_Enable_8()
	{
	}
	
	public void Conv_D01_Intercom_Lv2_Enable_10()
	{
	}
	
	public void Conv_D01_Intercom_Lv2_Enable_12()
	{
	}
	
	public void Conv_D01_Intercom_Lv2_Enable_14()
	{
	}
	
	public void Conv_D01_Intercom_Lv2_Enable_16()
	{
	}

	public void Conv_D01_Intercom_Lv2_Enable_18()
	{
		MAUWorld.Instance.UIController.Cursor.HideAndLock( false );
	}

	public void Conv_D01_Intercom_Lv2_Enable_20()
	{
		StartCoroutine( D01_Ending() );
	}

	/// <summary>
	/// Input is locked first, then the conversation exits. After a 1s wait, the ambience and veil
	/// fade over 4s, and the scene opens about 5s after the start.
	/// </summary>
	IEnumerator D01_Ending()
	{
		MAUSL.LockInputAndHideCursor();
		MAUSL.Conv_Exit();

		yield return new WaitForSeconds( 1 );

		MAUSL.FadeSound( MAUSoundType.Ambience, "Ambiente_barrio", 0f, 4f );
		MAUWorld.Instance.Veil.FadeOut( 4, 0f );

		yield return new WaitForSeconds( 4 );

		MAUWorld.Instance.OpenScene( "D03_Inside|0", false );
	}
	
	#endregion
}
