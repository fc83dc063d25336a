/*
 * While its state runs, fires m_triggerName at random intervals between the min and max times.
 */
using UnityEngine;

public class MAUAnimatorLaunchTriggerFSM : StateMachineBehaviour {

	public string m_triggerName;

	public float m_randomMaxTime;
	public float m_randomMinTime;

	private float m_timer = 0;
	private float m_targetTime = 0;

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(m_targetTime == 0 || m_timer >= m_targetTime)
		{
			// On the first update the timer is still zero, so only a wait is picked and no trigger
			// fires on entry.
			if(m_timer > 0)
				animator.SetTrigger(m_triggerName);

			m_targetTime = Random.Range(m_randomMinTime,m_randomMaxTime);
			m_timer = 0;
		}
		else
		{
			m_timer+= Time.deltaTime;
		}
	}
}
