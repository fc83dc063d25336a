/*
 * Moves a character across the navmesh through its NavMeshAgent. Move requests queue as named
 * states, and each runs a coroutine that sets a destination, raises the Animator's isWalking flag
 * and waits for arrival, after which Stop launches the next state. UpdateTarget retargets
 * directly, outside the queue. Update matches animation speed and body facing to the agent's
 * velocity, and LateUpdate eases the head bone toward an optional look-at target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(NavMeshAgent))]
public class MAUNonPlayer : MonoBehaviour
{
    public float m_MaxAngleHeadLookAt = 90f;
    public float m_HeadRotationSpeed = 4f;
    public string[] m_InitialAnimatorSettings;
    // LookAt bone
    public Transform m_HeadBone;
    /// <summary>
    /// While the agent has a path, its own rotation is switched off and Update turns the body
    /// instead.
    /// </summary>
    public bool m_OverrideNavmeshAgentRotation = true;
    public bool m_LockXZRotation = true;
    public float m_RotationSpeed = 10;

    Animator m_Animator;
    NavMeshAgent m_NavMeshAgent;
    Vector3[] currentPathCorners = { };
    Transform m_LookAt;
    MAUNavMeshNoStopArea m_NavMeshNoStopArea;
    Quaternion m_LastHeadRotation = Quaternion.identity;
    float currentPathLength;
    Vector3 currentTargetPosition;
    Vector3 lastPlayerPosition;

    public float stopDistance = 0.1f;

    internal CharaState m_currentState;
    internal List<CharaState> m_statesQueue = new List<CharaState>();

    #region VARIABLES
    public bool isWalking { get { return Animator.GetBool("isWalking"); } }
    public int statesCount { get { return m_statesQueue.Count; } }
    public Animator Animator { get { return m_Animator; } }
    public NavMeshAgent Agent { get { return m_NavMeshAgent; } }
    #endregion

    #region PUBLIC METHODS
    public virtual void MoveTo(Vector3 _vPos)
    {
        AddState(new CharaState("MoveTo", _vPos));
    }

    public virtual IEnumerator MoveTo_Coroutine(Vector3 _vPos)
    {
        if (m_NavMeshAgent != null && m_Animator != null && !isWalking)
        {
            m_NavMeshAgent.updatePosition = true;
            m_NavMeshAgent.ResetPath();

            RectifyTarget(ref _vPos);
            // RectifyTarget runs before the height is flattened to the character's own: for a
            // character at y 0, the point (5, 3, 2) becomes (5, 0, 2).
            currentTargetPosition = new Vector3(_vPos.x, transform.position.y, _vPos.z);
            if (m_NavMeshAgent.SetDestination(currentTargetPosition))
            {
                // Waits while the path is being computed or the character is more than
                // stopDistance away horizontally. Distance is measured to the requested point on a
                // complete path, or to the reachable end of a partial one.
                Animator.SetBool("isWalking", true);
                while (m_NavMeshAgent.pathPending || DistanceToWithoutHeight(m_NavMeshAgent.pathStatus == NavMeshPathStatus.PathComplete ? _vPos : m_NavMeshAgent.pathEndPosition) > stopDistance) yield return null;
            }
            // Also reached when SetDestination fails, so a refused destination ends the state at
            // once.
            OnArrive();
        }
    }

    /// <summary>
    /// Sets the destination directly on each call, bypassing the state queue; MAUFollowerNonPlayer
    /// calls it every frame.
    /// </summary>
    public void UpdateTarget(Vector3 target)
    {
        if(m_NavMeshAgent != null && m_NavMeshAgent.isOnNavMesh)
        {
            RectifyTarget(ref target);

            m_NavMeshAgent.updatePosition = true;
            m_NavMeshAgent.ResetPath();
            currentTargetPosition = new Vector3(target.x, transform.position.y, target.z);
            m_NavMeshAgent.SetDestination(currentTargetPosition);

            // Within 0.001 units horizontally the walk is stopped, which also starts the next
            // queued state through Stop.
            if (DistanceToWithoutHeight(currentTargetPosition) > 0.001f)
            {
                Animator.SetBool("isWalking", true);
            }
            else if (isWalking)
            {
                Stop();
            }
        }
    }

    public void AddState(string name, object parameter)
    {
        AddState(new CharaState(name, parameter));
    }

    public void AddState(params CharaState[] states)
    {
        for (int i = 0; i < states.Length; i++)
        {
            m_statesQueue.Add(states[i]);
        }

        // Checking m_Animator first keeps isWalking from reading a missing Animator. While a walk
        // is running, new states wait for that walk's Stop.
        if (m_Animator == null || !isWalking)
        {
            OnEndState();
        }
    }

    internal void OnEndState()
    {
        // Takes the oldest state off the queue and launches it; an empty queue leaves the
        // character idle.
        if (m_statesQueue.Count > 0)
        {
            m_currentState = m_statesQueue[0];
            m_statesQueue.RemoveAt(0);

            LaunchState();
        }
    }

    public void CancelState()
    {

    }

    public void ClearStates()
    {

    }

    public virtual void LaunchState()
    {
        // Only MoveTo is handled, with its first parameter read as a Vector3. Other names do
        // nothing unless a subclass overrides this method.
        switch (m_currentState.m_name)
        {
            case "MoveTo": StartCoroutine(MoveTo_Coroutine((Vector3)m_currentState.m_params[0]));break;
        }
    }

    public void Stop()
    {
        // isWalking must be cleared before OnEndState, because a following MoveTo coroutine
        // refuses to start while the flag is still set.
        Animator.SetBool("isWalking", false);

        if (m_NavMeshAgent != null && m_NavMeshAgent.enabled && m_NavMeshAgent.isOnNavMesh)
        {
            m_NavMeshAgent.ResetPath();
        }

        OnEndState();
    }
    #endregion

    #region INTERNAL METHODS
    internal virtual void Start()
    {
        m_Animator = GetComponent<Animator>();
        m_NavMeshAgent = GetComponent<NavMeshAgent>();

        if(GetComponent<MAUNavMeshNoStopArea>())
        {
            m_NavMeshNoStopArea = GetComponent<MAUNavMeshNoStopArea>();
        }

        lastPlayerPosition = transform.position;
    }

    internal virtual void Update()
    {
        if (m_NavMeshAgent != null)
        {
            if (m_NavMeshAgent.hasPath)
            {
                // Animation plays at the agent's fraction of full speed: velocity 1.5 with speed 3
                // plays at 0.5.
                Animator.speed = m_NavMeshAgent.velocity.magnitude / m_NavMeshAgent.speed;
            }
            else
            {
                Animator.speed = 1;
            }

            if (m_NavMeshAgent.hasPath && m_OverrideNavmeshAgentRotation)
            {
                m_NavMeshAgent.updateRotation = false;

                if (m_NavMeshAgent.velocity.normalized != Vector3.zero)
                {
                    if (m_LockXZRotation)
                    {
                        // Each frame covers m_RotationSpeed × deltaTime of the remaining turn,
                        // about 10 × 0.016 ≈ 0.16 at 60 fps.
                        transform.localRotation = Quaternion.Lerp(transform.localRotation,
                        Quaternion.LookRotation(Vector3.ProjectOnPlane(m_NavMeshAgent.velocity.normalized, Vector3.up)), m_RotationSpeed * Time.deltaTime);
                    }
                    else
                    {
                        transform.localRotation = Quaternion.Lerp(transform.localRotation,
                            Quaternion.LookRotation(m_NavMeshAgent.velocity.normalized), m_RotationSpeed * Time.deltaTime);
                    }
                }
            }
        }
    }

    internal virtual void LateUpdate()
    {
        lastPlayerPosition = transform.position;

        UpdateHeadLookAt();
    }

    internal void RectifyTarget(ref Vector3 targetPosition)
    {
        // A target within 1 unit of the no-stop area is replaced by the closest navmesh point
        // outside that area, searched within twice the agent's height; otherwise the target is
        // kept. For example, area index 3 gives mask 8, and ~8 admits every other area.
        if (m_NavMeshNoStopArea != null)
        {
            NavMeshHit navMeshHit;

            int NoStopMask = 1 << NavMesh.GetAreaFromName(m_NavMeshNoStopArea.m_NoStopAreaName);
            if (NavMesh.SamplePosition(targetPosition, out navMeshHit, 1f, NoStopMask))
            {
                int areaMask = ~NoStopMask;
                if (NavMesh.SamplePosition(targetPosition, out navMeshHit, m_NavMeshAgent.height * 2f, areaMask))
                {
                    targetPosition = navMeshHit.position;
                }
            }
        }
    }
    #endregion


    #region INTERNAL METHODS
    internal float PathLength(NavMeshPath path)
    {
        // Adds up the straight segments between corners, and fewer than two corners give 0: the
        // corners (0,0,0), (3,0,0), (3,0,4) give 3 + 4 = 7.
        if (path.corners.Length < 2) return 0;

        Vector3 previousCorner = path.corners[0];
        float lengthSoFar = 0.0F;
        int i = 1;

        while (i < path.corners.Length)
        {
            Vector3 currentCorner = path.corners[i];
            lengthSoFar += Vector3.Distance(previousCorner, currentCorner);
            previousCorner = currentCorner;
            i++;
        }

        return lengthSoFar;
    }

    internal Vector3 FindPointAt(float pointAtDistance)
    {
        if (currentPathCorners != null)
        {
            if (currentPathCorners.Length < 2)
            {
                return m_NavMeshAgent.pathEndPosition;
            }

            Vector3 previousCorner = currentPathCorners[0];
            float before = 0;
            float lengthSoFar = 0.0F;
            int i = 1;

            while (i < currentPathCorners.Length)
            {
                Vector3 currentCorner = currentPathCorners[i];
                before = lengthSoFar;
                lengthSoFar += Vector3.Distance(previousCorner, currentCorner);

                // Interpolates inside the segment whose cumulative span holds the distance:
                // segments of 3 and 4 with distance 5 give t = (5 − 3) / 4 = 0.5. A zero-length
                // segment never matches, so d is never 0.
                if (pointAtDistance > before && pointAtDistance <= lengthSoFar)
                {
                    float d = lengthSoFar - before;
                    float v = pointAtDistance - before;
                    return Vector3.Lerp(previousCorner, currentCorner, v / d);
                }

                previousCorner = currentCorner;
                i++;
            }
        }
        return m_NavMeshAgent.pathEndPosition;
    }

    /// <summary>
    /// Overridable end of a MoveTo; the Stop call here then advances the queue.
    /// </summary>
    internal virtual void OnArrive()
    {
        if (m_NavMeshAgent != null)
        {
            m_NavMeshAgent.ResetPath();
        }
        Stop();
    }

    void UpdateHeadLookAt()
    {
        if (m_HeadBone != null)
        {
            bool lookAtChanged = false;
            Quaternion initialHeadRotation = m_HeadBone.localRotation;
            if (m_LookAt != null)
            {
                Vector3 lookAtPosition = m_LookAt.position;
                lookAtPosition.y = transform.position.y;

                // The angle is horizontal, because the target is flattened to the body's height. A
                // target straight behind gives 180 and releases the head.
                float angle = Vector3.Angle(lookAtPosition - transform.position, transform.forward);
                if (angle < m_MaxAngleHeadLookAt)
                {
                    // Starting from last frame's rotation lets the smoothing continue rather than
                    // restart from the animated pose.
                    m_HeadBone.localRotation = m_LastHeadRotation;
                    m_HeadBone.LookAt(m_LookAt.position, Vector3.right);

                    Transform tHead = m_HeadBone.transform;
                    tHead.Rotate(m_HeadBone.up, 90);

                    Quaternion headLookAtOrientation = Quaternion.Lerp(m_LastHeadRotation, tHead.localRotation, m_HeadRotationSpeed * Time.deltaTime);

                    // Only the X Euler angle comes from the look-at; Y and Z keep their animated
                    // values.
                    m_HeadBone.localRotation = Quaternion.Euler(headLookAtOrientation.eulerAngles.x, initialHeadRotation.eulerAngles.y, initialHeadRotation.eulerAngles.z);

                    m_LastHeadRotation = m_HeadBone.localRotation;
                }
                else
                {
                    lookAtChanged = true;
                }
            }
            else
            {
                lookAtChanged = true;
            }
            if (lookAtChanged)
            {
                Transform tHead = m_HeadBone.transform;

                // The bone still holds the animated pose here, so the head eases back to it from
                // last frame's rotation.
                m_HeadBone.localRotation = Quaternion.Lerp(m_LastHeadRotation, tHead.localRotation, m_HeadRotationSpeed * Time.deltaTime);

                m_LastHeadRotation = m_HeadBone.localRotation;
            }
        }
    }

    #endregion

    #region PUBLIC HELPERS
    public void LookAt(Transform point)
    {
        m_LookAt = point;
    }

    public float DistanceTo(Vector3 target)
    {
        return Vector3.Distance(transform.position, target);
    }

    public float DistanceToWithoutHeight(Vector3 target)
    {
        return DistanceTo(new Vector3(target.x, transform.position.y, target.z));
    }
    #endregion

    public class CharaState
    {
        public string m_name;
        public object[] m_params;


        public CharaState(string name, params object[] parameters)
        {
            m_name = name;
            m_params = parameters;
        }

        /// <summary>
        /// A single argument binds to this overload, since C# prefers a normal form over an
        /// expanded params form. It is wrapped in an array so LaunchState can read m_params[0].
        /// </summary>
        public CharaState(string name, object param)
        {
            m_name = name;
            m_params = new object[] { param };
        }
    }
}
