/*
 * Plays random idle variations: after a random wait in the min–max range it sets the bool
 * "RandomN" on the Animator, clears it on the next frame, and restarts the wait once layer 0 is
 * back in defaultStateName.
 */
using UnityEngine;

public class MAUAnimationRandom : MonoBehaviour {

	public string defaultStateName;
	public int numbreOfRandoms;

	public float m_randomMaxTime;
	public float m_randomMinTime;
	private float m_timer;
	private float m_targetTime;
	
	private Animator animator;
	private bool idle = true;
	private string parameter = string.Empty;

	void Awake () {
		animator = GetComponent<Animator>();
	}
	
	// Use this for initialization
	void Start () {
		ResetForIdle();
	}

	void OnEnable(){
		ResetForIdle();
	}
	
	// Update is called once per frame
	void Update () {
		if(idle == false)
		{
			if(parameter != string.Empty)
			{
				animator.SetBool(parameter,false);
				parameter = string.Empty;
			}
			
			if(animator.GetCurrentAnimatorStateInfo(0).IsName(defaultStateName) == true)
			{
				ResetForIdle();
			}
		}
		else
		{
			if(m_timer >= m_targetTime)
			{
				// The int overload of Random.Range excludes its upper bound, hence the +1: with
				// numbreOfRandoms 3 it picks Random1, Random2 or Random3.
				parameter = "Random" + Random.Range(1,numbreOfRandoms+1);
				animator.SetBool(parameter,true);
				idle = false;
			}
			else 
			{
				m_timer += Time.deltaTime;
			}
		}
	}

	private void ResetForIdle()
	{
		m_timer = 0;
		m_targetTime = Random.Range(m_randomMinTime,m_randomMaxTime);
		idle = true;
	}
}
