/*
 * Turns off the animator's whole GameObject when the state carrying this behaviour is exited.
 */
using UnityEngine;

public class MAUAnimatorDisableGameObjectFSM : StateMachineBehaviour {

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.gameObject.SetActive(false);
	}
}
