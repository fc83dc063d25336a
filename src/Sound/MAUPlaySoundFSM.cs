/*
 * Plays one named sound when the chosen Animator state trigger fires, and keeps it in step with
 * the animator's speed. Each callback first calls CheckChannel, so a MAUChannel on the animator's
 * object replaces the cached channel before any playback. The update and move callbacks then pause
 * or resume the cached channel.
 */
using UnityEngine;

public class MAUPlaySoundFSM : StateMachineBehaviour
{
	public enum Trigger
	{
		OnEnter, OnExit, OnMove, OnUpdate, 
	}
	public string m_soundName;
	public bool m_loop;
	public MAUSoundType m_type;
	public float m_volume = 1.0f;
	public Trigger m_trigger;
	
	private MAUChannel m_cacheChannel;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		CheckChannel(animator);
		
		if (m_trigger == Trigger.OnEnter)
		{
			// The cached channel is passed to MAUSL and replaced by the channel it returns, so
			// later callbacks pause or resume that one.
			m_cacheChannel = MAUSL.PlaySoundOnce(m_cacheChannel, m_type, m_soundName, false, 0, m_volume);
		}
		
	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		CheckChannel(animator);
		
		if (m_trigger == Trigger.OnExit)
		{
			m_cacheChannel = MAUSL.PlaySoundOnce(m_cacheChannel, m_type, m_soundName, false, 0, m_volume);
		}
	}
	
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		CheckChannel(animator);
		
		if (m_trigger == Trigger.OnUpdate)
		{
			// The sound starts again only when there is no channel or it has stopped, so the
			// per-frame callback does not restart it every frame.
			if (m_cacheChannel == null || (m_cacheChannel!=null && !m_cacheChannel.IsPlaying))
			{
				m_cacheChannel = MAUSL.PlaySoundOnce(m_cacheChannel, m_type, m_soundName, false, 0, m_volume);
			}
		}
		if (m_cacheChannel != null)
		{
			// Any speed above zero resumes a paused channel, and zero or negative speed pauses it.
			if (animator.speed > 0)
			{
				if (m_cacheChannel.IsPaused)
					m_cacheChannel.Resume();
			}
			else
			{
				if (!m_cacheChannel.IsPaused)
					m_cacheChannel.Pause();
			}
		}
	}
	
	public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		CheckChannel(animator);
		
		if (m_trigger == Trigger.OnMove)
		{
			if ((m_cacheChannel != null && !m_cacheChannel.IsPlaying) || m_cacheChannel == null)
			{
				m_cacheChannel = MAUSL.PlaySoundOnce(m_cacheChannel, m_type, m_soundName, false, 0, m_volume);
				m_cacheChannel.AudioSource.loop = m_loop;
			}
		}
		if (m_cacheChannel != null)
		{
			// Unlike OnStateUpdate, this branch tests IsPlaying instead of IsPaused, and only a
			// speed of exactly zero pauses.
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
	
	void CheckChannel(Animator animator)
	{
		if (animator.GetComponent<MAUChannel>() != null)
		{
			m_cacheChannel = animator.GetComponent<MAUChannel>();
		}
	}
}
