using UnityEngine;

// This is a hackish component that will randomly send a glow to any UI element.
public class MAUUIGlowController : MonoBehaviour {

    private Animator m_Animator;
    public float m_fWaitingTime = 15f;
    private float m_fWaitSeconds = -1f;
    private int m_iGlowingHash = Animator.StringToHash("Glowing");

	private void Start () {
        m_Animator = GetComponent<Animator>();
	}
	
	private void Update () {
        m_fWaitSeconds -= Time.deltaTime;
        if(m_fWaitSeconds < 0f){
            m_fWaitSeconds = m_fWaitingTime + Random.Range(0f, 5f);
            m_Animator.SetTrigger(m_iGlowingHash);
        }

	}
}
