/*
 * Plays a sound name picked at random from m_soundNames when the chosen trigger fires. With the
 * update trigger, the sound repeats at random intervals between m_randomMinTime and
 * m_randomMaxTime. The last started channel is cached, so leaving the state can fade it out and
 * move callbacks can pause or resume it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MAUPlaySoundRandomFSM : StateMachineBehaviour
{
	public enum Trigger
	{
		OnEnter, OnExit, OnMove, OnUpdate, 
	}
	public List<string> m_soundNames = new List<string>();
	public MAUSoundType m_type;
	public float m_randomMaxTime;
	public float m_randomMinTime;
	public float m_volume = 1.0f;
	public Trigger m_trigger;
	
	private float m_timer;
	/// <summary>
	/// Zero means no interval has been picked yet, so the first update plays at once.
	/// </summary>
	private float m_targetTime;
	private MAUChannel m_cacheChannel;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (m_trigger == Trigger.OnEnter)
		{
			m_cacheChannel = MAUSL.PlaySoundOnce(m_type, m_soundNames[UnityEngine.Random.Range(0, m_soundNames.Count)], false, 0, m_volume, false);
		}
		
	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (m_trigger == Trigger.OnExit)
		{
			m_cacheChannel = MAUSL.PlaySoundOnce(m_type, m_soundNames[UnityEngine.Random.Range(0, m_soundNames.Count)], false, 0, m_volume, false);
		}
		else if (m_cacheChannel != null)
		{
			// With any trigger other than OnExit, leaving the state fades out the last sound over
			// 0.2 seconds.
			m_cacheChannel.FadeOut(0.2f);
		}
	}
	
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (m_trigger == Trigger.OnUpdate)
		{
			if (m_targetTime == 0 || m_timer >= m_targetTime)
			{
				// With min 2 and max 5, a pick of 3.1 means the timer must reach 3.1 before the
				// next play; the timer grows by deltaTime on each later frame, and the frame that
				// plays adds no time.
				m_targetTime = UnityEngine.Random.Range(m_randomMinTime, m_randomMaxTime);
				m_timer = 0;
				m_cacheChannel = MAUSL.PlaySoundOnce(m_type, m_soundNames[UnityEngine.Random.Range(0, m_soundNames.Count)], false, 0, m_volume,false);
			}
			else
			{
				m_timer += Time.deltaTime;
			}
		}
	}
	
	public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (m_trigger == Trigger.OnMove)
		{
			// A new random sound starts on each move callback.
			m_cacheChannel = MAUSL.PlaySoundOnce(m_type, m_soundNames[UnityEngine.Random.Range(0, m_soundNames.Count)], false, 0, m_volume,false);
		}
		
		if (m_cacheChannel != null)
		{
			if (animator.speed == 0)
			{
				if (m_cacheChannel.IsPlaying)
					m_cacheChannel.Pause();
			}
			else
			{
				if (!m_cacheChannel.IsPlaying)
					m_cacheChannel.Resume();
			}
		}
	}
}
