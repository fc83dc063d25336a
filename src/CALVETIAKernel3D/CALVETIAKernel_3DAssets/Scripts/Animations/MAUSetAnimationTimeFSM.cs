using UnityEngine;

public class MAUSetAnimationTimeFSM : StateMachineBehaviour {
	[Range(0f, 1f)]
	public float normalizedTime;
	bool isTimeSet;

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(!isTimeSet)
		{
			animator.Play(stateInfo.shortNameHash, layerIndex, normalizedTime);
			isTimeSet = true;
		}
		else
		{
			isTimeSet = false;
		}
	}
	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	}

	// OnStateMove is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
	public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	}
}
