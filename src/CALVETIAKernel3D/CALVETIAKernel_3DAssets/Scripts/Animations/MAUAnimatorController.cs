/*
 * Ends looping Animator states after a random time. Each frame the current layer-0 state is
 * matched against the configured loops. A matching loop draws a random play time on entry, and
 * when the shared timer reaches it, the loop fires its triggers and bool parameters and restarts
 * the timer. Loops for other states get their time cleared, so the next entry draws a new one.
 */
using System;
using UnityEngine;

[Serializable]
public class MAUAnimatorControllerLoop
{
	public string StateName;
	public float MinTimePlaying;
	public float MaxTimePlaying = 1.0f;

	public bool CallOneRandomTrigger;
	public string[] SetBoolParameterAfterPlaying;

	public bool SetOneRandomBoolParameter;
	public string[] SetTriggerAfterPlaying;
	
	//Control interno
	private float fTimeToPlay = -1f;

	public float TimeToPlay
	{
		get { return fTimeToPlay; }
	}
	
	public void CalcTimeToPlay()
	{
		// Float Random.Range includes both ends; with Min 2 and Max 5 a value such as 3.4 is kept
		// and reused on every repeat until ResetTime.
		fTimeToPlay = UnityEngine.Random.Range(MinTimePlaying, MaxTimePlaying);
	}
	
	public void ResetTime()
	{
		// -1 marks a time not yet drawn; Update draws a new one whenever it sees a negative value.
		fTimeToPlay = -1f;
	}
}

public class MAUAnimatorController : MonoBehaviour {

	//Este es para poder escoger caminos
	public MAUAnimatorControllerLoop[] m_AnimationLoops;
	
	private Animator m_Animator;
	private float m_fCurrentStateTime;
	
	// Use this for initialization
	void Start () {
		m_Animator = GetComponent<Animator>();
	}
	
	//================================================================================
	
	// Update is called once per frame
	void Update () {
		
		int nCurrentStateHash = m_Animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
		for(int i=0; i<m_AnimationLoops.Length; i++)
		{
			MAUAnimatorControllerLoop pLoop = m_AnimationLoops[i];
			if(pLoop != null)
			{
				if(Animator.StringToHash(pLoop.StateName) == nCurrentStateHash)
				{
					//Vamos a comprobar el tema de tiempo
					if(pLoop.TimeToPlay < 0)
					{
						//lo tenemos que calcular
						pLoop.CalcTimeToPlay();
						m_fCurrentStateTime = 0f;
					}
					
					// Resetting to zero keeps the drawn time, so while the state lasts the actions
					// repeat every TimeToPlay seconds.
					if(m_fCurrentStateTime >= pLoop.TimeToPlay)
					{
						m_fCurrentStateTime = 0f;
						if(pLoop.CallOneRandomTrigger)
						{
							// Integer Random.Range excludes its maximum, so the index stays inside
							// the array.
							CallTrigger(pLoop.SetTriggerAfterPlaying[UnityEngine.Random.Range(0, pLoop.SetTriggerAfterPlaying.Length)]);
						}
						else
						{
							foreach(string strTrigger in pLoop.SetTriggerAfterPlaying)
								CallTrigger(strTrigger);
						}
						
						if(pLoop.SetOneRandomBoolParameter)
						{
							SetBoolParam(pLoop.SetBoolParameterAfterPlaying[UnityEngine.Random.Range(0, pLoop.SetBoolParameterAfterPlaying.Length)]);
						}
						else
						{
							foreach(string strBoolParam in pLoop.SetBoolParameterAfterPlaying)
								SetBoolParam(strBoolParam);
						}
					}
				}
				else
				{
					pLoop.ResetTime();
				}
			}
		}
		
		// The timer advances after the checks, so it reads zero on the frame a loop first matches.
		m_fCurrentStateTime += Time.deltaTime;
	}
	
	//============================================================================
	
	void SetBoolParam(string _strBoolParam)
	{
		// Each entry must read "Name|true" or "Name|false"; the part after the bar goes through
		// bool.Parse.
		string[] astr = _strBoolParam.Split('|');
		m_Animator.SetBool(astr[0], bool.Parse(astr[1]));
	}
	
	void CallTrigger(string _strTrigger)
	{
		m_Animator.SetTrigger(_strTrigger);
	}
}
