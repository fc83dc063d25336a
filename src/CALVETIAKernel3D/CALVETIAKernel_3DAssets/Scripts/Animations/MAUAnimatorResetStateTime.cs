/*
 * Restarts the Animator state it is attached to at normalized time m_ResetToTime, by calling
 * Animator.Play with the state's own short name hash and layer. Separate flags choose enter, every
 * update or exit; only the enter path guards against the extra enter that Play itself causes.
 */
using UnityEngine;

public class MAUAnimatorResetStateTime : StateMachineBehaviour {
	public bool m_DoOnStateEnter;
	public bool m_DoOnStateUpdate;
	public bool m_DoOnStateExit;
	
	public float m_ResetToTime				= 0f;
	private bool m_IsTimeReset;
	
	private void Do(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.Play(stateInfo.shortNameHash, layerIndex, m_ResetToTime);
	}
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(m_DoOnStateEnter)
		{
			// Play re-enters the state: that second enter is the reset itself
			if(!m_IsTimeReset)
				Do (animator, stateInfo, layerIndex);
			// Toggled rather than set, so the skipped re-entry arms the next real enter again.
			m_IsTimeReset = !m_IsTimeReset;
		}
	
		base.OnStateEnter (animator, stateInfo, layerIndex);
	}
	
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(m_DoOnStateUpdate)
			Do (animator, stateInfo, layerIndex);
			
		base.OnStateUpdate (animator, stateInfo, layerIndex);
	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(m_DoOnStateExit)
			Do (animator, stateInfo, layerIndex);
		
		base.OnStateExit (animator, stateInfo, layerIndex);
	}
}
