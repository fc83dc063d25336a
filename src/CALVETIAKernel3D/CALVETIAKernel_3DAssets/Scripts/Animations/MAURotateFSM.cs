using UnityEngine;

public class MAURotateFSM : StateMachineBehaviour {
	public Vector3 applyRotation;

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.transform.Rotate(applyRotation);
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	}

	// OnStateMove is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
	public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	}
}
