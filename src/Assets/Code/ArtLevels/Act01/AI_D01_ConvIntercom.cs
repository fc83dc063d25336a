/*
 * Drives the intercom animator from the current dialog speaker. During INTERCOM lines it picks a
 * random animation each second, and during JOHN lines it forces the Stop state every frame.
 */
using UnityEngine;

public class AI_D01_ConvIntercom : MonoBehaviour {

	private Animator MyCamAnimator;
	
	void Start () {
		MyCamAnimator = gameObject.GetComponent<Animator>();
		InvokeRepeating("ChangeAnimStatus",1,1);
	}
	
	void Update () {
		if(MAUDialogManager.Instance != null && MAUDialogManager.Instance.CurrentDialogRow != null && MAUDialogManager.Instance.CurrentDialogRow.Character.Equals("JOHN"))
		{
			MyCamAnimator.SetBool("Anim1",false);
			MyCamAnimator.SetBool("Anim2",false);
			MyCamAnimator.SetBool("Stop",true);
		}	
	}
	
	void ChangeAnimStatus () {
		if(MAUDialogManager.Instance != null && MAUDialogManager.Instance.CurrentDialogRow != null && MAUDialogManager.Instance.CurrentDialogRow.Character.Equals("INTERCOM"))
		{
			// The upper bound is exclusive, so iAnim is 1 or 2, and exactly one of Anim1 and Anim2
			// ends up true.
			int iAnim = UnityEngine.Random.Range(1,3);
			if(iAnim == 1)
			{
				MyCamAnimator.SetBool("Anim1",true);
				MyCamAnimator.SetBool("Anim2",false);
				MyCamAnimator.SetBool("Stop",false);
			}
			else
			{
				MyCamAnimator.SetBool("Anim1",false);
				MyCamAnimator.SetBool("Anim2",true);
				MyCamAnimator.SetBool("Stop",false);
			}
		}	
	}
}
