/*
 * On opening, waits one second, locks input, fades in and plays VJ_Intro0, then loads the intro
 * conversation with exit by click turned off until J06_Intro turns it back on.
 */
using System.Collections;
using UnityEngine;

public class J06 : MonoBehaviour {
	
	private MAUViewportVideo videoVJIntro;
	
	#region J06
	public void J06_OnOpen() {
		StartCoroutine(BeforeConversation());
	}
	
	private IEnumerator BeforeConversation() {
		
		yield return new WaitForSeconds(1f);
		
		MAUSL.LockInputAndHideCursor();
		MAUWorld.Instance.Veil.FadeIn(.3f);
		
		yield return StartCoroutine(MAUSL.ShowVideoFullScreenConv_Coroutine("VJ_Intro0", true, string.Empty, string.Empty, string.Empty));
		
		MAUSL.Conv_Load("Conv_J06_Intro");
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
	}
	
	
	
	public void J06_OnOpen_OnOpen() {
	}
	
	public void J06_OnOpen_OnOpen_Enable_90() {
	}
	#endregion
}
