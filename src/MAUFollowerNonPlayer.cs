/*
 * Makes the sibling MAUNonPlayer chase a transform by handing it the transform's position every
 * LateUpdate. The component's enabled flag is the following state, so FollowTo switches it on and
 * StopFollow switches it off and halts the character.
 */
using UnityEngine;

public class MAUFollowerNonPlayer : MonoBehaviour
{
    public Transform followingPoint;

    // References
    MAUNonPlayer nonPlayer;

    public bool IsFollowing
    {
        get
        {
            return this.enabled;
        }
    }

    void Awake()
    {
        this.nonPlayer = GetComponent<MAUNonPlayer> ();
    }

    void Update()
    {
        // A lost target or a missing MAUNonPlayer ends following instead of leaving a stale
        // destination.
        if (this.followingPoint == null ||
            this.nonPlayer == null)
        {
            this.StopFollow ();
            return;
        }
    }

    void LateUpdate()
    {
        if (this.nonPlayer != null)
        {
            this.nonPlayer.UpdateTarget(followingPoint.position);


            Debug.DrawLine(nonPlayer.transform.position, followingPoint.position, Color.magenta);
        }
    }

    public void FollowTo(Transform point)
    {
        this.followingPoint = point;
        // Passing null is the same as calling StopFollow.
        if (point == null)
        {
            StopFollow();
        }
        else
        {
            this.enabled = true;
        }
    }

    public void FollowTo(GameObject go)
    {
        FollowTo(go.transform);
    }
	
    public void StopFollow()
    {
        this.followingPoint = null;
        if (this.nonPlayer != null)
        {
            this.nonPlayer.Stop ();
        }
        this.enabled = false;
    }
}
