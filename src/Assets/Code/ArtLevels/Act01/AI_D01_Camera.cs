/*
 * Randomly pauses and resumes this object's Animator, which starts the Move state at InitialTime
 * seconds. A toggle is considered every 0.5 s.
 */
using UnityEngine;

public class AI_D01_Camera : MonoBehaviour {

	private Animator MyAnimator;
	private bool isPlaying;
	private int iTimeToChange;
	private float fHasToChange;
	public float InitialTime;
	
	void Start () {
		MyAnimator = gameObject.GetComponent<Animator>();
		MyAnimator.PlayInFixedTime("Move",-1,InitialTime);
		InvokeRepeating("ChangeStatus",0.5f,0.5f);
	}
	
	void ChangeStatus () {
		fHasToChange += 0.5f;
		// A toggle is considered only after more than 2.5 s since the last one. Each later check
		// adds 2 to iTimeToChange and forces the toggle once it passes 50; on the first check,
		// Random.Range(0,200) >= 2 succeeds 198 times in 200.
		if(fHasToChange>2.5f)
		{
			iTimeToChange += 2;
			if(isPlaying)
			{
				if(UnityEngine.Random.Range(0,200)>=iTimeToChange || iTimeToChange>50)
				{
					MyAnimator.StartPlayback();
					isPlaying = false;
					iTimeToChange = 0;
					fHasToChange = 0;
					return;
				}
				
			}
			if(!isPlaying)
			{
				if(UnityEngine.Random.Range(0,100)>=iTimeToChange || iTimeToChange>50)
				{
					MyAnimator.StopPlayback();
					isPlaying = true;
					iTimeToChange = 0;
					fHasToChange = 0;
				}
								
			}
		}
	}
}
