/*
 * Walks an archer back and forth between DummyPatrolA and DummyPatrolB as a state machine: walk,
 * look around for PatrolLookingAroundTime seconds, turn toward the other point, then walk again.
 * Start aims it at A first, and Update drives every transition while feeding the current speed to
 * the Animator's Speed parameter.
 */
using UnityEngine;

public class AI_J04_Archer_Patrol : MonoBehaviour {

	public float PatrolSpeed;
	public float PatrolAcceleration;
	public float PatrolRotationSpeed;
	public float PatrolLookingAroundTime=4.0f;
	public Transform DummyPatrolA;
	public Transform DummyPatrolB;
	
	/// <summary>
	/// Each LOOKING_AROUND state names the point just reached, and each ROTATING state names the
	/// point about to be walked to.
	/// </summary>
	private enum archerPatrolState{A_TO_B, B_TO_A, ROTATING_TO_A, ROTATING_TO_B, LOOKING_AROUND_A, LOOKING_AROUND_B};
	private Vector3 PatrolTargetPos;
	private float m_fPatrolCurrentSpeed;
	private float m_fTimeLookingAround;
	private Animator m_Animator;
	private archerPatrolState currentState;

	// Use this for initialization
	void Start () {
		currentState = archerPatrolState.B_TO_A;
		PatrolTargetPos = DummyPatrolA.position;
		m_Animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(currentState == archerPatrolState.B_TO_A || currentState == archerPatrolState.A_TO_B) {
			// Speed ramps up by PatrolAcceleration per second and is clamped to PatrolSpeed, so
			// acceleration 2 with PatrolSpeed 3 reaches full speed after 1.5 s. Any non-walking
			// state drops speed straight to zero.
			m_fPatrolCurrentSpeed += PatrolAcceleration * Time.deltaTime;
		}else{
			m_fPatrolCurrentSpeed = 0.0f;
		}
		
		m_fPatrolCurrentSpeed = Mathf.Clamp(m_fPatrolCurrentSpeed, 0.0f, PatrolSpeed);
		
		m_Animator.SetFloat("Speed", m_fPatrolCurrentSpeed);
		
		Vector3 PatrolDir = PatrolTargetPos - transform.position;
		// Flattened so the archer moves and turns only in the horizontal plane.
		PatrolDir.y = 0.0f;
		
		if(currentState == archerPatrolState.B_TO_A || currentState == archerPatrolState.A_TO_B){
			transform.position += PatrolDir.normalized * m_fPatrolCurrentSpeed * Time.deltaTime;
			// Arrival uses the full 3D distance with a 4-unit radius. The next target is chosen
			// here, so the later turn already faces the opposite point.
			if(Vector3.Distance(PatrolTargetPos, transform.position) < 4)
			{
				m_fTimeLookingAround = PatrolLookingAroundTime;	
				if(currentState == archerPatrolState.B_TO_A) {
					PatrolTargetPos = DummyPatrolB.position;
					currentState = archerPatrolState.LOOKING_AROUND_A;
				}
				else {
					PatrolTargetPos = DummyPatrolA.position;
					currentState = archerPatrolState.LOOKING_AROUND_B;
				}
			}
		}else if(currentState == archerPatrolState.LOOKING_AROUND_A || currentState == archerPatrolState.LOOKING_AROUND_B){
			
			m_fTimeLookingAround -= Time.deltaTime;
			if(m_fTimeLookingAround <= 0.0f)
			{
				m_Animator.SetTrigger("Rotating");
				if(currentState == archerPatrolState.LOOKING_AROUND_A)
					currentState = archerPatrolState.ROTATING_TO_B;
				else
					currentState = archerPatrolState.ROTATING_TO_A;
			}
		
		}else if(currentState == archerPatrolState.ROTATING_TO_A || currentState == archerPatrolState.ROTATING_TO_B){
			Debug.DrawRay(transform.position, PatrolDir.normalized * 2);
			transform.rotation = Quaternion.Euler(transform.rotation.x,
				Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(PatrolDir), (PatrolRotationSpeed * Time.deltaTime)).eulerAngles.y,
				transform.rotation.z);
			
			// Walking resumes once the forward vector is within 2 degrees of the target direction.
			if( Vector3.Angle(transform.forward, PatrolDir) < 2){
				if(currentState == archerPatrolState.ROTATING_TO_B)
					currentState = archerPatrolState.A_TO_B;
				else
					currentState = archerPatrolState.B_TO_A;
			}
		}

			
		
	}
}
