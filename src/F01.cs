/*
 * Opens the scene by waiting 1 s, then playing the book music, fading in and showing the intro
 * video with input locked. It then unlocks input and loads the goodbye conversation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class F01 : MonoBehaviour {
	#region Hotspot Scripts
	public void F01_OnOpen () {
		StartCoroutine(ShowConv());
	}
		
		IEnumerator ShowConv () {
			yield return new WaitForSeconds(1);
			
			// Play the book sound
			MAUSL.PlaySound(MAUSoundType.Music, "F01_Book", false, 0);
			
			MAUWorld.Instance.Veil.FadeIn(.3f);
			
			MAUSL.LockInputAndHideCursor();
			
			// Show the parabox				
			yield return StartCoroutine(MAUSL.ShowVideoFullScreenConv_Coroutine("VF_Intro", true, string.Empty, string.Empty, string.Empty));			
			MAUSL.UnlockInputAndShowCursor();			
			MAUSL.Conv_Load("Conv_F01_Goodbye");
			
			// Set after the conversation loads; with it false, the conversation cannot be left by
			// a click.
			MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
		}	
			
	public void F01_OnOpen_OnOpen () {}
		public void F01_OnOpen_OnOpen_Enable_90 () {}	
	#endregion
}
