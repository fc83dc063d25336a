/*
 * Plays a random Fergus scream, as an animator trigger plus a voice line, every 5 to 15 seconds
 * while incident J07_Fergus is Awaken and no viewport, dialog, storyboard or menu window is
 * showing. The first attempt waits 5 to 10 seconds.
 */
using UnityEngine;
using System.Collections;

public class AI_J01_J07_FergusYell : MonoBehaviour {

	public Animator[] fergusAnimators;

	private Coroutine coroutine = null;

	// Use this for initialization
	void Start () {
		coroutine = StartCoroutine(FergusScreaming());
		
	}
	
	void OnDestroy () {
		if(coroutine != null)
		{
			StopCoroutine("FergusScreaming");
			coroutine = null;
		}
	}
	
	IEnumerator FergusScreaming()
	{
		yield return new WaitForSeconds(Random.Range (5f, 10f));
		while(true)
		{
			if(MAUSL.CheckIncidentState("J07_Fergus", "Awaken") && MAUViewportManager.Instance.CurrentViewport == null &&
			   !MAUDialogManager.Instance.IsWorking && !MAUWorld.Instance.UIController.IsStoryBoardOpened &&
			   !MAUWorld.Instance.UIController.MenuWindowManager.IsShowing) {
				// Random.Range with ints excludes the upper bound, so phrase is an even number
				// from 2 to 16. That makes phrase % 2 + 1 below always 1, so the trigger is
				// Scream1.
				int phrase = Random.Range (1, 9) * 2;
				var row = MAUWorld.Instance.Script.GetRow("Conv", "J07_Fergus", "Lv1", "Enable", phrase);
				if (row != null) {
					string trigger = "Scream" + (phrase % 2 + 1);
					for (int i = 0; i < fergusAnimators.Length; i++) {
						if (fergusAnimators[i].gameObject.activeInHierarchy) {
							fergusAnimators[i].SetTrigger(trigger);
						}
					}
					MAUWorld.Instance.SoundController.PlayVoice(row);
				};
			}
			yield return new WaitForSeconds(Random.Range (5f, 15f));
		}
	}
}
