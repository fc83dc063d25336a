/*
 * A state machine behaviour that writes one Animator parameter from its string form when the state
 * enters, updates or exits, each moment switched on by its own flag. Do finds the parameter by
 * name and parses m_ParameterValue to match its type; trigger parameters and unknown names leave
 * the Animator unchanged.
 */
using UnityEngine;
using System.Globalization;

public class MAUAnimatorChangeParameter : StateMachineBehaviour {

	public bool m_DoOnStateEnter;
	public bool m_DoOnStateUpdate;
	public bool m_DoOnStateExit;
	
	public string m_ParameterName		= string.Empty;
	public string m_ParameterValue		= string.Empty;
	
	private void Do(Animator animator)
	{
		for (int x = 0; x < animator.parameters.Length; ++x)
        {
        	if(animator.parameters[x].name.CompareTo(m_ParameterName) == 0)
        	{
        		if(animator.parameters[x].type == AnimatorControllerParameterType.Bool)
				{
					// bool.Parse accepts only "true" or "false", ignoring case, and throws on
					// anything else.
					animator.SetBool(m_ParameterName, bool.Parse(m_ParameterValue));
				}
				else if(animator.parameters[x].type == AnimatorControllerParameterType.Float)
				{
					// Invariant culture makes "0.5" parse the same way on any system locale.
					animator.SetFloat(m_ParameterName, float.Parse(m_ParameterValue, CultureInfo.InvariantCulture));
				}
				else if(animator.parameters[x].type == AnimatorControllerParameterType.Int)
				{
					animator.SetInteger(m_ParameterName, int.Parse(m_ParameterValue));
				}
				break;
        	}
        }
	}
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(m_DoOnStateEnter)
			Do (animator);
	
		base.OnStateEnter (animator, stateInfo, layerIndex);
	}
	
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(m_DoOnStateUpdate)
			Do (animator);
			
		base.OnStateUpdate (animator, stateInfo, layerIndex);
	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(m_DoOnStateExit)
			Do (animator);
		
		base.OnStateExit (animator, stateInfo, layerIndex);
	}
}
