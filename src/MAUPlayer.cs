/*
 * Moves a player character with a Unity NavMeshAgent to clicked points or to hotspots. It turns
 * the character to face its target and can fade it out and back in to cut long walks short. Update
 * sets speed and rotation each frame, then steps the ControlPlayerState state machine through the
 * shared playerState field, which MoveTo, GoToHotspot, LookAtHotspot, Stop and the double-click
 * listener also set. Arrival runs through OnArrive: its coroutine chooses a final facing, opens
 * the target hotspot (possibly after a timer) and invokes a one-shot callback. Animator parameters
 * are saved into an incident record every LateUpdate and read back by FirstRun on the first
 * Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;

public class MAUPlayer : MonoBehaviour
{
	// start solo [MAU_FORMACION]
	public string[] m_InitialAnimatorSettings;
	// end solo [MAU_FORMACION]
	public Transform m_HeadBone;

	/// <summary>
	/// The head tracks its target only while the flattened direction to the target is within this
	/// many degrees of the body's forward. Beyond that, the head eases back to its animated pose.
	/// </summary>
	public float m_MaxAngleHeadLookAt = 90;
	/// <summary>
	/// This is multiplied by Time.deltaTime to form a Lerp factor, so 4 at 60 fps moves the head
	/// about 0.067 of the remaining way each frame.
	/// </summary>
	public float m_HeadRotationSpeed = 4;

	/// <summary>
	/// When true, Start turns off the agent's own rotation, and Update turns the transform along
	/// the agent's velocity.
	/// </summary>
	public bool m_OverrideNavmeshAgentRotation = true; // false = vecchio agent.enabled, true via codice
	/// <summary>
	/// Lerp rate per second for body turning, used in Update and in both look-at states. At 60 fps,
	/// 5 gives about 0.083 of the remaining angle per frame.
	/// </summary>
	public float m_RotationSpeed = 5;

	public bool m_IsStatic = false;
	public bool IsStatic
	{
		get { return m_IsStatic; }
		set { m_IsStatic = value; }
	}

	/// <summary>
	/// Set once the saved animator state has been cross-faded in, so FirstRun plays it at most
	/// once.
	/// </summary>
	private bool bFirstRunAnimationStarted;

	private Animator m_Animator = null;
	public Animator animator
	{
		get
		{
			if (m_Animator == null)
			{
				m_Animator = GetComponent<Animator>();
			}
			return m_Animator;
		}
	}

	private NavMeshAgent m_NavMeshAgent = null;
	public NavMeshAgent agent
	{
		get
		{
			if (m_NavMeshAgent == null)
			{
				m_NavMeshAgent = GetComponent<NavMeshAgent>();
			}
			return m_NavMeshAgent;
		}
	}

	bool m_bMovementLocked = false;

	public bool IsMovementLocked
	{
		get { return m_bMovementLocked; }
		set { m_bMovementLocked = value; }
	}

	/// <summary>
	/// The hotspot being walked to or looked at. It is cleared by MoveTo without the keep flag, by
	/// Stop, by the arrival coroutine after launching, and when a look-at with a callback finishes.
	/// </summary>
	MAUHotspot m_GoToHotspot;
	public MAUHotspot HotspotTarget
	{
		get { return m_GoToHotspot; }
	}

	/// <summary>
	/// The hotspot waiting on the Invoke timer started in LaunchHotspot. LaunchDelayedHotspot opens
	/// it and then clears it.
	/// </summary>
	MAUHotspot m_DelayedHotspot;
	public MAUHotspot DelayedHotspot
	{
		get { return m_DelayedHotspot; }
	}

	/// <summary>
	/// forceTeleport is set by TeleportTo when a path request started. It makes MustTeleport ignore
	/// teleportLocked and teleport without needing a double click or a hotspot. It is cleared once
	/// the path is accepted, or on arrival.
	/// </summary>
	private bool forceTeleport;
	private bool teleportLocked;
	public bool IsTeleportLocked
	{
		get { return teleportLocked; }
	}
	/// <summary>
	/// Set for one second by LockMovementSomeTime after a hotspot command, so stick input cannot
	/// replace the new destination during that time.
	/// </summary>
	private bool gamepadMovementLocked;

	/// <summary>
	/// The first Update runs only FirstRun and then returns. LateUpdate skips any frame before
	/// that, so saved animator settings are applied before anything overwrites them.
	/// </summary>
	private bool bFirstRun = true;
	/// <summary>
	/// The head bone's local rotation from the previous LateUpdate. It is the Lerp start point,
	/// which lets the head turn gradually instead of snapping.
	/// </summary>
	private Quaternion m_LastHeadRotation = Quaternion.identity;

	private Transform m_LookAt = null;

	private MAUIncidentAnimation m_IncidentAnimation = null;

	private MAUNavMeshNoStopArea m_NavMeshNoStopArea = null;

	/// <summary>
	/// One-shot callback, invoked and cleared at the end of the arrival coroutine. Every MoveTo
	/// call replaces it, even with null.
	/// </summary>
	private OnPlayerArrive onPlayerArrive = null;
	public delegate void OnPlayerArrive();
	/// <summary>
	/// One-shot callback, run when the body comes within 1 degree of lookAtAfterWalk in either
	/// look-at state.
	/// </summary>
	private OnPlayerArrive onPlayerFinishLookingAt = null;

    /// <summary>
    /// The destination last sent by MoveTo. A teleport re-targets the agent to this point after
    /// warping.
    /// </summary>
    [SerializeField] private Vector3 currentTargetPosition;
    /// <summary>
    /// The upright rotation saved just before a surface-normal tilt. The next Update restores it
    /// before smoothing, so tilts do not stack frame after frame.
    /// </summary>
    private Quaternion? lastPlayerRotation;
    private bool lastPlayerRotationSaved;
	public PlayerState playerState;
	/// <summary>
	/// Serves both as the agent's stopping distance and as the remaining-distance threshold for
	/// arrival.
	/// </summary>
	public float stopDistance = 0.1f;
	/// <summary>
	/// The yaw-only rotation that both look-at states turn toward.
	/// </summary>
	private Quaternion lookAtAfterWalk;
	/// <summary>
	/// Seconds passed to OnArrive when a walk ends at a non-exit hotspot, before that hotspot is
	/// launched.
	/// </summary>
	public float timeBeforeOpenHotspotAfterWalk = 0.3f;

	/// <summary>
	/// Total corner-to-corner length, computed in MustTeleport and later used to pick the teleport
	/// landing point.
	/// </summary>
	private float currentPathLength;
	/// <summary>
	/// Scales the agent's speed, the Speed animator parameter and animator playback. It returns to
	/// 1 whenever input is locked or the stick is released.
	/// </summary>
	private float m_gamepadSpeedMultiplier = 1f;

	/// <summary>
	/// A path must take longer than this many seconds at agent speed before any teleport is
	/// allowed. For example, a 10 m path at 3.5 m/s takes 2.86 s, so it qualifies.
	/// </summary>
	public float minTimeToTeleport = 2f;
	public float teleportFadeOutTime = 0.7f;
	public MAUEasingType teleportFadeOutEase = MAUEasingType.CubicEaseIn;
	public float teleportFadeInTime = 0.7f;
	public MAUEasingType teleportFadeInEase = MAUEasingType.CubicEaseIn;
	
	/// <summary>
	/// Base walking speed, read from the agent in Start. Update rewrites agent.speed from this
	/// value every frame, so assigning agent.speed directly does not last.
	/// </summary>
	private float m_movementSpeed;
	public float MovementSpeed
	{
		get { return m_movementSpeed; }
		set { m_movementSpeed = value; }
	}

	/// <summary>
	/// When true, pitch and roll are zeroed whenever the body is not turning along its velocity.
	/// Velocity is also flattened onto the ground plane before LookRotation.
	/// </summary>
	[SerializeField] private bool m_LockXZRotation = true;
	public bool LockXZRotation
	{
		get { return m_LockXZRotation; }
		set { m_LockXZRotation = value; }
	}

    /// <summary>
    /// A copy of the path corners taken when the teleport decision is made. FindPointAt measures
    /// distances along these corners.
    /// </summary>
    private Vector3[] currentPathCorners;

	/// <summary>
	/// The current alpha tween. The fade states write its Value to every cached material each
	/// frame.
	/// </summary>
	private MAUAnimatedFloat aniAlpha;
	/// <summary>
	/// Result of the minimum-duration check in MustTeleport. The double-click handler also reads it
	/// while the character is walking.
	/// </summary>
	private bool allowTeleportInCurrentPath;

	/// <summary>
	/// Materials of SkinnedMeshRenderers on direct children. Entry 0's alpha is read as the
	/// character's current opacity, so the fade code needs at least one cached material.
	/// </summary>
	private List<Material> materialsCache = new List<Material>();

	/// <summary>
	/// Position at the start of this frame's Update. GamePadMoveTo compares against it to tell
	/// whether the character has actually moved.
	/// </summary>
	private Vector3 lastPlayerPosition = Vector3.zero;

	/// <summary>
	/// Set by a double click before walking starts. MustTeleport consumes it, and arrival clears
	/// it.
	/// </summary>
	private bool doubleClick = false;

	/// <summary>
	/// Chosen in LookAtHotspot to decide between the right-turn and left-turn animator flags.
	/// </summary>
	private bool clockWiseRotation;

	/// <summary>
	/// Reading Renderer.materials creates per-renderer material instances, so the alpha fades
	/// change only this character. Caching in Awake makes them ready before Start or Update runs.
	/// </summary>
	void Awake()
	{
		CacheAllMaterials();
	}

	// Use this for initialization
	void Start ()
	{
		// Captures the inspector speed as the base that Update later scales.
		if (agent != null)
		{
			MovementSpeed = agent.speed;
		}

		if (m_HeadBone != null)
		{
			m_LastHeadRotation = m_HeadBone.localRotation;
		}

		m_NavMeshNoStopArea = GetComponent<MAUNavMeshNoStopArea>();

		if (m_OverrideNavmeshAgentRotation)
		{
			agent.updateRotation = false;
		}

		// Listens for double clicks as a teleport request. OnDestroy removes the listener so the
		// messaging system never calls a destroyed object.
		MAUMessaging.AddListener(GameEvent.DoubleClick, OnDoubleClick, false);
		
		// Clears both turning flags so no turn animation carries over from the controller's
		// defaults.
		if(animator != null)
		{
			// start new [MAU_UPGRADE_ANIMATIONS]
			animator.SetBool("SpinningR", false);
			animator.SetBool("SpinningL", false);
			// end new [MAU_UPGRADE_ANIMATIONS]
		}
	}

	void OnDestroy()
	{
		MAUMessaging.RemoveListener(GameEvent.DoubleClick, OnDoubleClick);
	}

	// Update is called once per frame
	void Update ()
	{
        // The first frame only applies stored animator state; movement work starts on the next
        // frame.
        if (bFirstRun)
        {
            FirstRun();
            bFirstRun = false;
            return;
        }

        if (agent != null)
        {
            lastPlayerPosition = transform.position;

            // start maucore [MAU_LOAD_SAVE]
            if (lastPlayerRotation != null)
            {
                // Undoes last frame's normal tilt before any new rotation is computed.
                transform.localRotation = lastPlayerRotation.Value;
                lastPlayerRotation = null;
            }
            // end maucore [MAU_LOAD_SAVE]

            if (MAUWorld.Instance.LockInput || !MAUWorld.Instance.InputSemaphoreIsGreen)
            {
                // While input is locked or blocked, the gamepad boost is dropped so speed and
                // animation return to normal.
                m_gamepadSpeedMultiplier = 1f;
            }
            // Recomputed every frame from the base speed, so the gamepad multiplier never
            // accumulates.
            agent.speed = MovementSpeed * m_gamepadSpeedMultiplier;
            animator.SetFloat("Speed", agent.velocity.magnitude * m_gamepadSpeedMultiplier);
            animator.speed = m_gamepadSpeedMultiplier;

            // Without a gamepad, animator playback follows real speed while walking. For example,
            // velocity 1.75 at speed 3.5 plays at 0.5, so the steps match ground speed. Otherwise
            // playback is normal.
            if (!MAUGamePad.Instance.GamepadEnabled)
            {
                if (agent.hasPath && playerState == PlayerState.Walking)
                {
                    animator.speed = (agent.velocity.magnitude / agent.speed);
                }
                else
                {
                    animator.speed = 1f;
                }
            }

            // The state machine runs after speeds are set and before the body is turned.
            ControlPlayerState();
            
            if (agent.hasPath)
			{
				if (agent.velocity.normalized != Vector3.zero)
				{
					if (m_NavMeshAgent.velocity.normalized != Vector3.zero)
					{
                        // The threshold on squared speed is 0.02, about 0.14 m/s. Below it the
                        // body does not turn, so near-zero velocities cannot swing the facing.
                        if (m_NavMeshAgent.velocity.sqrMagnitude > 0.02f) // Suavizar rotación solo si se mueve
						{
							if (m_LockXZRotation)
							{
								// Projecting onto the horizontal plane leaves only yaw, so slopes
								// do not tip the body.
								transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.LookRotation(Vector3.ProjectOnPlane(m_NavMeshAgent.velocity.normalized, Vector3.up)), m_RotationSpeed * Time.deltaTime);
							}
							else
							{
								transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.LookRotation(agent.velocity.normalized), m_RotationSpeed * Time.deltaTime);
							}
						}
					}
				}
				else
				{
					// Keeps only yaw. For example, euler angles (10, 90, 5) become (0, 90, 0).
					if (LockXZRotation)
					{
						Vector3 eulerAngles = new Vector3(0, transform.localRotation.eulerAngles.y, 0);
						transform.localRotation = Quaternion.Euler(eulerAngles);
					}
				}
			}
			else
			{
				if (LockXZRotation)
				{
					Vector3 eulerAngles = new Vector3(0, transform.localRotation.eulerAngles.y, 0);
					transform.localRotation = Quaternion.Euler(eulerAngles);
				}
			}

			// Saves the upright rotation, then tilts the body by the rotation that maps up onto
			// the requested normal. The flag clears here and the next Update restores the saved
			// rotation, so each request tilts for one frame only.
			if (overrideNextNormal)
            {
				lastPlayerRotation = transform.localRotation;
				overrideNextNormal = false;
                Quaternion NormalRotation = Quaternion.FromToRotation(Vector3.up, nextNormal);
                transform.localRotation = NormalRotation * transform.localRotation;
            }
        }

        // Stops walking while the inventory is shown or absent. The only exception is a 4:3 aspect
        // ratio with the special 4:3 constant enabled. Stop acts only in the Walking state.
        if (MAUInventoryManager.Instance == null || (MAUInventoryManager.Instance != null && MAUInventoryManager.Instance.IsShowing))
        {
            if (MAUResolutionManager.aspectRatio != AspectRatio._4_3 || !MAUConstants.SPECIAL_BEHAVIOUR_4_3)
            {
                Stop();
            }
        }
    }

    /// <summary>
    /// Compares the headings of the two forward vectors in the XZ plane, measured from +Z toward
    /// +X. DeltaAngle returns the signed shortest difference, and a positive value means turning
    /// clockwise seen from above. For example, heading A at 350° and B at 10° gives +20, so the
    /// result is true.
    /// </summary>
    bool IsRotationClockWise(Quaternion A, Quaternion B)
    {
        Vector3 forwardA = A * Vector3.forward;
        Vector3 forwardB = B * Vector3.forward;

        float angleA = Mathf.Atan2(forwardA.x, forwardA.z) * Mathf.Rad2Deg;
        float angleB = Mathf.Atan2(forwardB.x, forwardB.z) * Mathf.Rad2Deg;

        float angleDiff = Mathf.DeltaAngle(angleA, angleB);

        return angleDiff > 0;
    }

    /// <summary>
    /// This is the FSM for the player.
    /// </summary>
    void ControlPlayerState()
	{
		// A click move runs WaitingForPath1, then WaitingForPath2, then either Walking or
		// TeleportFadeOut (optionally followed by TeleportFadeIn), then Walking until arrival.
		// Both look-at states end in Idle.
		switch (playerState)
		{
			case PlayerState.Idle:
				break;
			// Spends exactly one frame before pathPending is checked.
			case PlayerState.WaitingForPath1:
				playerState = PlayerState.WaitingForPath2;
				break;
			case PlayerState.WaitingForPath2:
                // Once the path is computed, a path longer than stopDistance leads to walking or
                // teleporting. No path, or already being within stopDistance, leads straight to
                // arrival.
                if (!agent.pathPending)
				{
					if (agent.hasPath)
                    {
						if (agent.remainingDistance > stopDistance)
						{
                            agent.stoppingDistance = stopDistance;

						    // Fades from the first material's current alpha down to 0.
						    if (MustTeleport())
                            {
                                aniAlpha = new MAUAnimatedFloat(materialsCache[0].color.a, 0, teleportFadeOutTime, teleportFadeOutEase);
                                playerState = PlayerState.TeleportFadeOut;
                            }
                            else
                            {
                                // start maucore [ANIMATION_ALPHA]
                                if (aniAlpha != null && aniAlpha.Value < 1)
                                    SetAlphaValue(1f);
                                // end maucore [ANIMATION_ALPHA]

                                playerState = PlayerState.Walking;
                                // Clears any turn flags so the walk animation can play.
                                animator.SetBool("SpinningR", false);
                                animator.SetBool("SpinningL", false);

                            }
						
							// A forced teleport applies to this one accepted path only.
							forceTeleport = false;
                        }
						else
						{
							OnArrive();
						}
                    }
                    else
					{
                        OnArrive();
                    }
                }
                break;
			case PlayerState.Walking:
			{
					// start maucore [ANIMATION_ALPHA]
					if (materialsCache[0].color.a < 1)
					{
						aniAlpha = new MAUAnimatedFloat(materialsCache[0].color.a, 1, teleportFadeOutTime, teleportFadeOutEase);
					}
					// end maucore [ANIMATION_ALPHA]

					if (agent.remainingDistance <= stopDistance) {
						// A non-exit hotspot arrives with the configured pause before launching.
						// Exits and plain moves arrive with no delay.
						if (m_GoToHotspot != null && !m_GoToHotspot.IsExit) {
							OnArrive (timeBeforeOpenHotspotAfterWalk);
						} else {
							OnArrive ();
						}
					}
			}
				break;
			case PlayerState.LookingAtAfterWalking:
				// Turns in world space toward the stored yaw and finishes below 1 degree. The
				// callback runs at most once.
				transform.rotation = Quaternion.Lerp(transform.rotation, lookAtAfterWalk, m_RotationSpeed * Time.deltaTime);
				if (Quaternion.Angle(transform.rotation, lookAtAfterWalk) < 1)
				{
					if (onPlayerFinishLookingAt != null)
					{
						m_GoToHotspot = null; //Para que borre la referencia del hotspot si estaba caminando hacia uno de ellos
						onPlayerFinishLookingAt.Invoke();
						onPlayerFinishLookingAt = null;
					}

					playerState = PlayerState.Idle;
				}
				break;
			// Turns in place toward a hotspot without walking. Turn animator flags are driven
			// alongside the rotation and cleared when the turn finishes.
			case PlayerState.LookingAt:
                // start solo [MAU_UPGRADE_ANIMATIONS]
                AnimatorStateInfo currentState = m_Animator.GetCurrentAnimatorStateInfo(0);

                // Sets a turn flag only while neither named turn state is already playing.
                if (!currentState.IsName("Giro Derecha") && !m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Giro Izquierda"))
                {
                    if (clockWiseRotation)
                        m_Animator.SetBool("SpinningR", true);
                    else
                        m_Animator.SetBool("SpinningL", true);
                }
                // end solo [MAU_UPGRADE_ANIMATIONS]

                transform.rotation = Quaternion.Lerp(transform.rotation, lookAtAfterWalk, m_RotationSpeed * Time.deltaTime);
				if (Quaternion.Angle(transform.rotation, lookAtAfterWalk) < 1)
				{
					if (onPlayerFinishLookingAt != null)
					{
						m_GoToHotspot = null; //Para que borre la referencia del hotspot si estaba caminando hacia uno de ellos
                        onPlayerFinishLookingAt.Invoke();
						onPlayerFinishLookingAt = null;
					}

					playerState = PlayerState.Idle;

                    // start solo [MAU_UPGRADE_ANIMATIONS]
                    animator.SetBool("SpinningR", false);
                    animator.SetBool("SpinningL", false);
                    // end solo [MAU_UPGRADE_ANIMATIONS]
                }
				break;
			// Writes the tween to the materials until it completes. On completion, the character
			// lands near the path end, already moving toward the target.
			case PlayerState.TeleportFadeOut:
				if (aniAlpha != null)
				{
					if (!aniAlpha.IsDone)
					{
						SetAlphaValue(aniAlpha.Value);
					}
					else
					{
						// For an exit hotspot the fade-in is skipped and the character goes on
						// walking faded. Otherwise a fade from 0 to 1 starts.
						if (m_GoToHotspot != null && m_GoToHotspot.IsExit)
						{
							playerState = PlayerState.Walking;
							aniAlpha = null;
                            // start maucore [ANIMATION_ALPHA]
                            animator.SetBool("SpinningR", false);
                            animator.SetBool("SpinningL", false);
                            // end maucore
                        }
						else
						{
							aniAlpha = new MAUAnimatedFloat(0, 1, teleportFadeInTime, teleportFadeInEase);
							playerState = PlayerState.TeleportFadeIn;
						}

						// Lands at the distance the agent would cover during the fade-in, counted
						// back from the path end. For example, a 20 m path at speed 3.5 with a 0.7
						// s fade-in lands 17.55 m along the path. The path is then reset, the
						// transform and agent are moved together with Warp, the destination is
						// requested again, and the body faces the target.
						Vector3 teleportPos = FindPointAt(currentPathLength - (agent.speed * teleportFadeInTime));
						agent.ResetPath();
						transform.position = teleportPos;
						agent.Warp(teleportPos);
						agent.SetDestination(currentTargetPosition);
						transform.rotation = Quaternion.LookRotation((currentTargetPosition - transform.position).normalized);
					}
				}
				break;
			// Writes the fade-in to the materials, then returns to Walking with the turn flags
			// cleared.
			case PlayerState.TeleportFadeIn:
				if (aniAlpha != null)
				{
					if (!aniAlpha.IsDone)
					{
						SetAlphaValue(aniAlpha.Value);
					}
					else
					{
						aniAlpha = null;
						playerState = PlayerState.Walking;
                        // start maucore [ANIMATION_ALPHA]
                        animator.SetBool("SpinningR", false);
                        animator.SetBool("SpinningL", false);
                        // end maucore
                    }
				}
				break;
		}
	}

    /// <summary>
    /// Sums the distances between consecutive corners. Fewer than two corners gives 0. For example,
    /// corners (0,0,0), (3,0,0) and (3,0,4) give 3 + 4 = 7.
    /// </summary>
    float PathLength(NavMeshPath path)
	{
		if (path.corners.Length < 2)
			return 0f;

		Vector3 previousPosition = path.corners[0];
		float lengthSoFar = 0.0F;

		for (int pathIndex = 1; pathIndex < path.corners.Length; pathIndex++)
		{
			Vector3 currentPosition = path.corners[pathIndex];
			lengthSoFar += Vector3.Distance(previousPosition, currentPosition);
			previousPosition = currentPosition;
		}
		return lengthSoFar;
	}

	/// <summary>
	/// Walks the cached corners, adding up segment lengths, and interpolates inside the segment
	/// whose range (start, end] contains the distance. A missing or single-corner path, a distance
	/// of 0 or less, or a distance past the total all return the agent's pathEndPosition.
	/// </summary>
	Vector3 FindPointAt(float pointAtDistance)
	{
		if (currentPathCorners != null)
		{
			if (currentPathCorners.Length >= 2)
			{
				Vector3 previousPosition = currentPathCorners[0];
				float freePathLength = 0;
				float lengthSoFar = 0;

				for (int pathIndex = 1; pathIndex < currentPathCorners.Length; pathIndex++) {
					Vector3 currentPosition = currentPathCorners [pathIndex];
					freePathLength = lengthSoFar;
					lengthSoFar += Vector3.Distance(previousPosition, currentPosition);

					// With corners (0,0,0), (3,0,0), (3,0,4) and distance 5, the second segment
					// covers (3, 7]. That uses 2 of its 4 units, giving (3,0,2).
					if (pointAtDistance > freePathLength && pointAtDistance <= lengthSoFar) {
						float segmentPathLength = lengthSoFar - freePathLength;
						float lengthToUse = pointAtDistance - freePathLength;
						return Vector3.Lerp (previousPosition, currentPosition, lengthToUse / segmentPathLength);
					}

					previousPosition = currentPosition;
				}
			}
			else {
				return agent.pathEndPosition;
			}
		}
		else {
			return agent.pathEndPosition;
		}

		return agent.pathEndPosition;
	}

    /// <summary>
    /// Clears forceTeleport, then runs the arrival coroutine. On an inactive object the coroutine
    /// is not started, so the state and callbacks are left unchanged.
    /// </summary>
    private void OnArrive(float delayLaunchHotspot = 0)
    {
        forceTeleport = false;
        if(this.gameObject.activeSelf)
        {
		    StartCoroutine(OnArriveCorroutine(delayLaunchHotspot));            
        }
	}

    /// <summary>
    /// Goes to Idle and drops the path. For a hotspot it switches to turning toward the hotspot,
    /// waits the given delay while that turn runs, then launches the hotspot. The arrive callback
    /// and the double-click flag are handled whether or not a hotspot was targeted.
    /// </summary>
    private IEnumerator OnArriveCorroutine(float delayLaunchHotspot = 0){

        playerState = PlayerState.Idle;

        if (agent != null && agent.isActiveAndEnabled)
            agent.ResetPath();

        if (m_GoToHotspot != null)
        {
            Debug.Log("[MAUPlayer] Arrive to hotspot: " + m_GoToHotspot.FullName);

            //Por aqui vendria el wait del lookat
            playerState = PlayerState.LookingAtAfterWalking;

            Vector3 playerPositionHS = m_GoToHotspot.PlayerPosition;
            playerPositionHS.y = transform.position.y;

            // Within 1 m horizontally of the hotspot's standing spot, the hotspot's stored yaw is
            // used. Farther away, the character faces the hotspot object itself.
            if (Vector3.Distance(playerPositionHS, transform.position) < 1)
            {
                lookAtAfterWalk = Quaternion.Euler(0, m_GoToHotspot.PlayerRotation.eulerAngles.y, 0);
            } 
            else
            {
                Vector3 pointHS = m_GoToHotspot.transform.position;
                pointHS.y = transform.position.y;
                Vector3 dirToHS = Quaternion.LookRotation((pointHS - transform.position).normalized).eulerAngles; // El vector dirección que se calcula a partir de la posición del player y la del hotspot
                lookAtAfterWalk = Quaternion.Euler(0, dirToHS.y, 0);
            }

            yield return new WaitForSeconds(delayLaunchHotspot);

            // Checked again after the wait, because a new MoveTo or a look-at finishing with a
            // callback may have cleared the hotspot meanwhile.
            if(m_GoToHotspot!=null)
            {
                LaunchHotspot (m_GoToHotspot);
                m_GoToHotspot = null;
            }
        }

        // Invoked once, then cleared, so a later arrival does not repeat it.
        if (onPlayerArrive != null) {
            onPlayerArrive.Invoke ();
            onPlayerArrive = null;
        }

        doubleClick = false;
    }
	#region plugin methods

	/// <summary>
	/// The incident key is the scene name, an underscore and the object name, so same-named objects
	/// in one scene share a record. A new record captures the current state and parameters, and the
	/// inspector settings are applied. An existing record's saved strings replace those settings,
	/// and its state is cross-faded in once if the animator has it.
	/// </summary>
	void FirstRun()
	{
        if (MAUWorld.Instance.HasIncident(SceneManager.GetActiveScene().name + "_" + gameObject.name))
        {
            m_IncidentAnimation = MAUWorld.Instance.GetIncident(SceneManager.GetActiveScene().name + "_" + gameObject.name) as MAUIncidentAnimation;
        }

        if (m_IncidentAnimation == null)
        {
            m_IncidentAnimation = new MAUIncidentAnimation(SceneManager.GetActiveScene().name + "_" + gameObject.name, new List<string>());
            m_IncidentAnimation.AnimationStateHash = this.animator.GetCurrentAnimatorStateInfo(0).fullPathHash;

            m_IncidentAnimation.AnimationSettings = new string[this.animator.parameters.Length];

            SaveAnimatorSettings();
        }
        else
        {
            // When the parameter count has changed, the saved strings are replaced by an empty
            // array of the new size, so SaveAnimatorSettings can index by parameter.
            if(m_IncidentAnimation.AnimationSettings.Length != this.animator.parameters.Length)
            {
                m_IncidentAnimation.AnimationSettings = new string[this.animator.parameters.Length];
            }

            if (!bFirstRunAnimationStarted)
            {
                m_InitialAnimatorSettings = m_IncidentAnimation.AnimationSettings;

                if (this.animator.HasState(0, m_IncidentAnimation.AnimationStateHash))
                {
                    this.animator.CrossFade(m_IncidentAnimation.AnimationStateHash, 0.0f);
                }

                bFirstRunAnimationStarted = true;
            }
        }

        // For example, "Walk|True" sets Walk to true. "Speed|2.5" is skipped because it is not
        // boolean, and "A|B|C" is skipped because it splits into three parts.
        for (int i = 0; i < m_InitialAnimatorSettings.Length; i++)
        {
            if(!string.IsNullOrEmpty(m_InitialAnimatorSettings[i]))
            {
                string[] parts = m_InitialAnimatorSettings[i].Split('|');
                if (parts.Length == 2)
                {
                    if (parts[1].ToUpper() == "TRUE" || parts[1].ToUpper() == "FALSE")
                    {
                        this.animator.SetBool(parts[0], bool.Parse(parts[1]));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the alpha of each cached material's _Color to the given value, writing only materials
    /// whose alpha differs.
    /// </summary>
    void SetAlphaValue(float _fValue)
    {
        for(int i = 0; i< materialsCache.Count; i++)
        {
            Color materialColor = materialsCache[i].GetColor("_Color");
            if (materialColor.a != _fValue)
            {
                materialColor.a = _fValue;
                materialsCache[i].SetColor("_Color", materialColor);
            }            
        }
    }

    /// <summary>
    /// Looks only at direct children, not deeper descendants. Calling it again appends to the cache
    /// without clearing it.
    /// </summary>
    public void CacheAllMaterials()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
            if (transform.GetChild(i).GetComponent<SkinnedMeshRenderer>())
			{
				SkinnedMeshRenderer skinnedMeshRenderer = transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
				for(int j=0;j<skinnedMeshRenderer.materials.Length;j++)
				{
					materialsCache.Add(skinnedMeshRenderer.materials[j]);
				}
			}
		}
	}

	/// <summary>
	/// Runs after animation has been evaluated, so the head rotation set here overrides the
	/// animated pose for this frame.
	/// </summary>
	void LateUpdate()
	{
        if (bFirstRun)
            return;
        
        //solo positiva el eje de X, ignorando el de Z para evitar que la cabeza se puzzarisca al agacharse en el PuzzleR
        
		if (m_HeadBone != null)
		{
			bool bFallbackCase = false;
			Quaternion originalHeadRotation = m_HeadBone.localRotation;

			// The target's height is flattened only for the range test. The head still aims at the
			// real position.
			if (m_LookAt != null)
			{

				Vector3 posLookAt = m_LookAt.position;
                posLookAt.y = transform.position.y;
				float angleTargetForward = Vector3.Angle (posLookAt - transform.position, transform.forward);
				// Within range, the head starts from last frame's rotation, aims at the target
				// with Vector3.right as the up hint, turns 90 degrees about its up axis, and is
				// then eased from the last rotation.
				if (angleTargetForward < m_MaxAngleHeadLookAt) {
					m_HeadBone.localRotation = m_LastHeadRotation;
					m_HeadBone.LookAt (m_LookAt.position, Vector3.right);

					Transform tHead = m_HeadBone.transform;
					tHead.Rotate (m_HeadBone.up, 90.0f);
					Quaternion qLookatRot = Quaternion.Lerp(m_LastHeadRotation, tHead.localRotation, m_HeadRotationSpeed * Time.deltaTime);

					// For example, a look result of (20, 5, 3) with an animated pose of (2, 40, 1)
					// gives (20, 40, 1).
					m_HeadBone.localRotation = Quaternion.Euler(qLookatRot.eulerAngles.x, originalHeadRotation.eulerAngles.y, originalHeadRotation.eulerAngles.z);
					m_LastHeadRotation = m_HeadBone.localRotation;
				} else {
					bFallbackCase = true;
				}
			} else {
				bFallbackCase = true;
			}
			
			// Eases from last frame's head rotation toward the animated pose, so the head returns
			// gradually once the target is gone or out of range.
			if (bFallbackCase) {
				Transform tfHeadTransform = m_HeadBone.transform;
				m_HeadBone.localRotation = Quaternion.Lerp (m_LastHeadRotation, tfHeadTransform.localRotation, m_HeadRotationSpeed * Time.deltaTime);
				m_LastHeadRotation = m_HeadBone.localRotation;
			}
		}

		// Saved every frame, so the incident record always holds the latest animator state.
		SaveAnimatorSettings();
    }

	/// <summary>
	/// Writes the current state hash, plus one "name|value" string per parameter in controller
	/// order. For example, a true bool Walk gives "Walk|True" and a float Speed of 0.5 gives
	/// "Speed|0.5". Trigger parameters get only "name|". The settings array must hold at least as
	/// many entries as there are parameters, which FirstRun ensures.
	/// </summary>
	void SaveAnimatorSettings()
	{
		if ((this.animator == null) || (m_IncidentAnimation == null))
			return;

        m_IncidentAnimation.AnimationStateHash = this.animator.GetCurrentAnimatorStateInfo(0).fullPathHash;

        int index = 0;
        foreach (AnimatorControllerParameter animatorParameter in animator.parameters)
        {
            string toAdd = animatorParameter.name + "|";
            if (animatorParameter.type == AnimatorControllerParameterType.Bool)
            {
                toAdd += animator.GetBool(animatorParameter.name);
            }
            else if (animatorParameter.type == AnimatorControllerParameterType.Float)
            {
                toAdd += animator.GetFloat(animatorParameter.name);
            }
            else if (animatorParameter.type == AnimatorControllerParameterType.Int)
            {
                toAdd += animator.GetInteger(animatorParameter.name);
            }

            m_IncidentAnimation.AnimationSettings[index] = toAdd;
            index++;
        }
    }

    /// <summary>
    /// Ignored entirely during the scene entry animation, and in that case the callback is not
    /// stored. Otherwise the callback replaces any earlier one.
    /// </summary>
    public void MoveTo(Vector3 _vPos, bool _bKeepGoToHotspot = false, bool _bForce = false, bool _bForceHeight = false, OnPlayerArrive _onPlayerArrive = null)
    {
		if (MAUSceneEntryPoint.isExecutingAnim)
			return;
		
		onPlayerArrive = _onPlayerArrive;

        // Locked movement without force, or a missing or disabled agent, arrives at once so the
        // callback still runs. Because && binds tighter than ||, a missing agent arrives even when
        // forced.
        if (!_bForce && IsMovementLocked || agent == null || (agent != null && !agent.isActiveAndEnabled))
        {
            OnArrive();
            return;
        }

        agent.updatePosition = true;

        // GoToHotspot passes true here so the hotspot target survives the move.
        if (!_bKeepGoToHotspot)
        {
            m_GoToHotspot = null;
            MAUWorld.Instance.UIController.Cursor.HideExitArrow();
        }

        agent.ResetPath();
        // May shift the target off a no-stop area before a path is requested.
        RectifyTarget(ref _vPos);

        if (!_bForce)
        {
            // With force-height, the current y is kept. A successful request starts the path wait,
            // and a failed one arrives immediately.
            currentTargetPosition = new Vector3(_vPos.x, _bForceHeight ? transform.position.y : _vPos.y, _vPos.z);
            
            if (agent.SetDestination(currentTargetPosition))
                playerState = PlayerState.WaitingForPath1;
            else
                OnArrive();
        }
        else
        {
            // Forced moves jump straight to the point. Warp keeps the agent in step with the
            // transform.
            transform.position = _vPos;
            agent.Warp(transform.position);
            OnArrive();
        }
    }

	/// <summary>
	/// Each call steers toward a point targetDistanceMultiplier ahead along the stick direction.
	/// The speed multiplier runs from 0.5 at zero stick to maxSpeedMultiplier at full stick, so a
	/// stick magnitude of 0.5 with 1.2 gives 0.85. Input is ignored during hotspot walks, look-at
	/// turns and any lock.
	/// </summary>
	public void GamePadMoveTo(Vector3 delta, float maxSpeedMultiplier = 1.2f, float targetDistanceMultiplier = 1f){

		if (MAUSceneEntryPoint.isExecutingAnim)
			return;

		if (playerState == PlayerState.LookingAt) // follow bug NO SE MUEVE CON EL GAMEPAD SI ESTA LOOKING AT
			return;

        if (gamepadMovementLocked)
            return;

		if(agent != null && agent.isOnNavMesh && !m_bMovementLocked && m_GoToHotspot == null)
		{
			Vector3 dir = delta.normalized;
			if(!IsMovementLocked && dir.magnitude > 0.01f){
				// The state becomes Walking only if the character actually moved since this frame
				// began; otherwise it stays Idle while the new destination is set.
				if(DistanceToWithoutHeight(lastPlayerPosition) > 0.01f){
					playerState = PlayerState.Walking;
                    animator.SetBool("SpinningR", false);
                    animator.SetBool("SpinningL", false);
                }
                else
					playerState = PlayerState.Idle;

                agent.SetDestination(transform.position + dir * targetDistanceMultiplier);
				m_gamepadSpeedMultiplier = Mathf.Lerp(0.5f,maxSpeedMultiplier, delta.magnitude);
			}else{

                // When the stick is released, a moving character is stopped by targeting its own
                // position.
                if (agent.velocity.magnitude > 0.01f){
                    agent.SetDestination(transform.position);
                    playerState = PlayerState.Idle;
                }
                m_gamepadSpeedMultiplier = 1f;
			}
		}
	}

    /// <summary>
    /// Acts only when a no-stop area component is present. A target within 1 m of a no-stop area is
    /// replaced by the nearest point on any other area within twice the agent's height. If none is
    /// found, the target stays unchanged.
    /// </summary>
    void RectifyTarget(ref Vector3 targetPosition)
    {
        if (m_NavMeshNoStopArea != null)
        {
            NavMeshHit hit;
            // The area index becomes a bit mask. For example, area 3 gives mask 8, and its
            // complement allows every area except that one.
            int NOSTOP_AREA = 1 << NavMesh.GetAreaFromName(m_NavMeshNoStopArea.m_NoStopAreaName);
            if (NavMesh.SamplePosition(targetPosition, out hit, 1.0f, NOSTOP_AREA))
            {
                int LEGAL_AREAS = ~NOSTOP_AREA; // Everything but NO_STOP

                if (NavMesh.SamplePosition(targetPosition, out hit, agent.height * 2.0f, LEGAL_AREAS))
                {
                    targetPosition = hit.position;
                }
            }
        }
    }
	public void TeleportTo(Vector3 _vPos, bool _bForce = false, bool _bForceHeight = false, OnPlayerArrive _onPlayerArrive = null)
	{
		MoveTo(_vPos, false, _bForce, _bForceHeight, _onPlayerArrive);
		// A teleport is forced only when a path request actually started. If MoveTo arrived at
		// once, the state is already Idle and nothing is forced.
		forceTeleport = playerState == PlayerState.WaitingForPath1;
	}

    /// <summary>
    /// Takes the target's local rotation before moving to its position.
    /// </summary>
    public void TeleportTo(GameObject _goTarget, bool _bForce = false, bool _bForceHeight = false, OnPlayerArrive _onPlayerArrive = null)
	{
        transform.localRotation = _goTarget.transform.localRotation;
        TeleportTo(_goTarget.transform.position, _bForce, _bForceHeight, _onPlayerArrive);
	}

	/// <summary>
	/// Acts only in Walking. It leaves waiting, teleport and look-at states alone and does not
	/// invoke the arrive callback.
	/// </summary>
	public void Stop()
	{
		// ** Solo pararse si está caminando.. o si además está haciendo lookat? Son 2 estados diferentes, crearía insconsistencia si lo extendiera a LookingAt, iría muy bien pero sería como ir por dos "caminos" diferentes
        if (playerState == PlayerState.Walking)
		{
			MAUWorld.Instance.UIController.Cursor.HideExitArrow();
            m_GoToHotspot = null;

            if (agent != null && agent.enabled && agent.isOnNavMesh) // isOnNavMesh control para evitar crash
			{   
                agent.ResetPath();
            }
            playerState = PlayerState.Idle;
		}
	}

    public void LockMovement(bool _bLock)
	{
		m_bMovementLocked = _bLock;
	}

    /// <summary>
    /// While locked, MustTeleport refuses unless TeleportTo forced the teleport.
    /// </summary>
    public void LockTeleport(bool _bLock)
    {
        teleportLocked = _bLock;
    }



    /// <summary>
    /// Turns in place toward the hotspot. Gamepad input is blocked for one second, and the
    /// comparison of the current and target yaw picks which turn flag to set.
    /// </summary>
    public void LookAtHotspot(MAUHotspot _hotspot, OnPlayerArrive _onPlayerFinishLookingAt = null)
	{
        Debug.Log("[MAUPlayer] LookAtHotspot: " + _hotspot.FullName);

		if (IsMovementLocked)
			return;

        StartCoroutine(this.LockMovementSomeTime(1f));

        onPlayerFinishLookingAt = _onPlayerFinishLookingAt;

        m_GoToHotspot = _hotspot;
		playerState = PlayerState.LookingAt;
		
		Vector3 playerPositionHS = m_GoToHotspot.PlayerPosition;
		playerPositionHS.y = transform.position.y;

		Vector3 pointHS = m_GoToHotspot.transform.position;
		pointHS.y = transform.position.y;
		Vector3 dirToHS = Quaternion.LookRotation((pointHS - transform.position).normalized).eulerAngles; // El vector dirección que se calcula a partir de la posición del player y la del hotspot
		lookAtAfterWalk = Quaternion.Euler(0, dirToHS.y, 0);

        clockWiseRotation = IsRotationClockWise(transform.rotation, lookAtAfterWalk);
	}

	/// <summary>
	/// A hotspot marked not to be walked to launches immediately, and its callback runs at once.
	/// Otherwise the character walks to the hotspot's standing spot, keeping it as the target.
	/// </summary>
	public void GoToHotspot(MAUHotspot _hotspot, OnPlayerArrive _onPlayerArrive = null)
	{
        Debug.Log("[MAUPlayer] GoToHotspot: " + _hotspot.FullName);

        if (IsMovementLocked)
            return;

        StartCoroutine(this.LockMovementSomeTime(1f));

        if (!_hotspot.walkToThisHotspot)
        {
            LaunchHotspot(_hotspot);

            if (_onPlayerArrive != null)
            {
                _onPlayerArrive.Invoke();
            }
        }
        else
        {
            onPlayerArrive = _onPlayerArrive;

            m_GoToHotspot = _hotspot;

            MoveTo (m_GoToHotspot.PlayerPosition, true, false, _hotspot.ForceHeightInPath, _onPlayerArrive);

            // With a gamepad, walking to an exit locks input and hides the cursor.
            if (MAUGamePad.Instance.GamepadEnabled && m_GoToHotspot.IsExit)
            {
                MAUSL.LockInputAndHideCursor();
            }
        }
    }

    /// <summary>
    /// Raises the gamepad lock for the given seconds, then lowers it. The null comparison uses
    /// Unity's destroyed-object check.
    /// </summary>
    IEnumerator LockMovementSomeTime(float time){
        gamepadMovementLocked = true;
        yield return new WaitForSeconds(time);
        if (this == null)
            yield break;
        gamepadMovementLocked = false;
    }

	/// <summary>
	/// A positive delay stores the hotspot and schedules LaunchDelayedHotspot by name with Invoke.
	/// It also applies the hotspot's bool animator settings in "name|bool" or "name|bool|lock"
	/// form, where a third value of true locks input. With no delay, the hotspot opens immediately.
	/// </summary>
	public void LaunchHotspot(MAUHotspot _hotspot)
	{
		if (_hotspot.DelayOpenInSeconds > 0)
		{
			// Names containing "exit", ignoring case, also fade the veil. For example, a 1 s delay
			// passes 0.3 and 0.7, and the cursor is hidden.
			if (_hotspot.FullName.ToLower().Contains("exit"))
			{
				MAUWorld.Instance.Veil.FadeOut(0.3f, (_hotspot.DelayOpenInSeconds - 0.3f));
				MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
			}

            m_DelayedHotspot = _hotspot;
			Invoke("LaunchDelayedHotspot", _hotspot.DelayOpenInSeconds);

			if (_hotspot.UpdatePlayerAnimParameters != null)
			{
                foreach (string updateAnimParameter in _hotspot.UpdatePlayerAnimParameters)
                {
                    string[] boolParam = updateAnimParameter.Split('|');
                    animator.SetBool(boolParam[0], bool.Parse(boolParam[1]));

					if (boolParam.Length > 2 && bool.Parse(boolParam[2])) {
						MAUSL.LockInputAndHideCursor();
					}
                }
			}
		}
		else
		{
			MAUHotspotManager.Instance.OpenHotspot(_hotspot, true);
		}
	}

    /// <summary>
    /// Opens the stored hotspot and can freeze the screen. With the reset flag, each bool setting
    /// is inverted, so "Sit|true" sets Sit to false. A non-empty reset state name is cross-faded to
    /// instantly.
    /// </summary>
    public void LaunchDelayedHotspot()
	{
        if (m_DelayedHotspot != null)
        {
            MAUHotspotManager.Instance.OpenHotspot(m_DelayedHotspot, true);

            if (m_DelayedHotspot.FreezeScreenAfterDelay)
            {
                MAUWorld.Instance.Veil.FreezeScreen();
            }

            if(m_DelayedHotspot.m_ResetAnimParameters && m_DelayedHotspot.UpdatePlayerAnimParameters != null)
            {
                foreach (string updateAnimParameter in m_DelayedHotspot.UpdatePlayerAnimParameters)
                {
                    string[] boolParam = updateAnimParameter.Split('|');
                    animator.SetBool(boolParam[0], !bool.Parse(boolParam[1]));
                }
            }

            if (m_DelayedHotspot.m_ResetAnimToState != string.Empty)
            {
                int hash = Animator.StringToHash(m_DelayedHotspot.m_ResetAnimToState);

                m_Animator.CrossFade(hash, 0);
            }

            m_DelayedHotspot = null;
        }
    }

    /// <summary>
    /// Passing null stops head tracking, and LateUpdate then eases the head back to its animated
    /// pose.
    /// </summary>
    public void HeadLookAt(Transform _lookAt)
	{
		m_LookAt = _lookAt;
	}

	// AUXILIARY FUNCTIONS
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;

		if (agent != null && agent.hasPath)
		{
			Gizmos.DrawSphere(agent.pathEndPosition, 1);
		}
	}

	/// <summary>
	/// Also records the path length, the corners and whether the path is long enough, which the
	/// fade-out landing point depends on. Checks run in order: forced teleport, then a hotspot with
	/// always-teleport, then a pending double click, which this method consumes.
	/// </summary>
	bool MustTeleport()
	{
		if (teleportLocked && !forceTeleport)
			return false;

		// For example, a 10 m path at speed 4 takes 2.5 s, which beats the default 2 s minimum.
		currentPathLength = PathLength(agent.path);
        currentPathCorners = agent.path.corners;
		float pathTime = currentPathLength / agent.speed;
        allowTeleportInCurrentPath = pathTime > minTimeToTeleport;

        // Si MAUWorld dicta que queremos teleportar entonces tenemos que:
        // 1. Saber si el user ha clickado dos veces seguidas o si va directo a un hotspot.
        // 2. Ademas tenemos que saber si el camino es lo bastante largo como para dedicar un tiempo a la animacion de teleported.
        // Si cumple las tres comprobaciones entonces marcamos un bool y teleport=true y lo limpiamos en ControlPlayerState()
        if (allowTeleportInCurrentPath)
        {
            if (forceTeleport)
                    return true;
            else if (m_GoToHotspot != null && MAUWorld.Instance.AlwaysTeleportToHotspot)
                return true;
            else if (doubleClick){
                doubleClick = false;
                return true;
            }
        }
        return false;
	}

    /// <summary>
    /// When double-click teleport is enabled, a click before walking marks the next path for
    /// teleport. During a walk on a long-enough path, it starts the fade-out at once from full
    /// opacity.
    /// </summary>
    private bool OnDoubleClick(GameEvent gameEvent, object[] param)
    {
        if (MAUWorld.Instance.UseDoubleClickToTeleport == true)
        {
            switch (playerState)
            {
                case PlayerState.Idle:
                case PlayerState.WaitingForPath1:
                case PlayerState.WaitingForPath2:
                    doubleClick = true;
                    break;
                case PlayerState.Walking:
                    if (allowTeleportInCurrentPath)
                    {
                        aniAlpha = new MAUAnimatedFloat(1f, 0f, teleportFadeOutTime, teleportFadeOutEase);
                        playerState = PlayerState.TeleportFadeOut;
                    }
                    break;
            }
        }
        return false;
    }

	public float DistanceTo(Vector3 target)
	{
		return Vector3.Distance(this.transform.position, target);
	}

	/// <summary>
	/// Replaces the target's height with the character's own. For example, at (0,5,0) against
	/// target (3,0,4) the result is 5.
	/// </summary>
	public float DistanceToWithoutHeight(Vector3 target)
	{
		return DistanceTo (new Vector3 (target.x, transform.position.y, target.z));
	}

	/// <summary>
	/// A pending tilt request. The next Update applies nextNormal once, then clears the flag.
	/// </summary>
	private bool overrideNextNormal;
	private Vector3 nextNormal;
	private bool OverridingNormal{
		get{
			return overrideNextNormal && playerState != PlayerState.LookingAt;
		}
	}
	/// <summary>
	/// A non-null normal queues a one-frame tilt. Null cancels the pending tilt.
	/// </summary>
	public void OverrideNextNormal(Vector3? normal)
	{
		if (normal != null) {
			overrideNextNormal = true;
			nextNormal = normal.Value;
		} else {
			// Dropping the saved rotation stops the next Update from restoring an old facing.
			overrideNextNormal = false;
			lastPlayerRotation = null;
		}
	}

	#endregion
}
