/*
 * Sets the player's ground normal to the plane through the three nearest MAURotationPoint markers
 * by calling OverrideNextNormal. Update recomputes it under the same walking, forced or gamepad
 * test as the rescaler, and disables the component when fewer than three points are listed.
 * ForceUpdate starts true, so it updates every frame until cleared. OnDisable passes null to drop
 * the override.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MAUPlayer))]
public class MAURotation : MonoBehaviour
{
    public List<MAURotationPoint> m_rotationPoints = new List<MAURotationPoint>();

    private Plane plane;
    private MAUPlayer player;
    public Vector3 currentDirection;
    private bool forceUpdate = true;

    public bool ForceUpdate { get { return forceUpdate; } set { forceUpdate = value; } }

    public void Start()
    {
        player = GetComponent<MAUPlayer>();
        if (m_rotationPoints.Count > 2)
            UpdateNormal(1);
    }

    public void OnDisable()
    {
        if (player != null)
        {
            player.OverrideNextNormal(null);
        }
    }

    public void Update()
    {
        if (m_rotationPoints.Count > 2)
        {
            if (player.playerState == PlayerState.Walking || forceUpdate || (MAUGamePad.Instance.GamepadEnabled && MAUGamePad.Instance.moveThrottle.magnitude > 0.01f))
            {
                UpdateNormal(Time.deltaTime * 10);
            }
        }
        else
        {
            enabled = false;
        }
    }


    private void UpdateNormal(float delta)
    {
        plane = GetPlane();
        currentDirection = plane.normal;
        // The sign of a plane's normal depends on the order of its three points, so the normal is
        // flipped here to keep y non-negative.
        if (currentDirection.y < 0)
            currentDirection *= -1;

        player.OverrideNextNormal(currentDirection);
    }

    private Plane GetPlane()
    {
        m_rotationPoints.Sort((a, b) =>
        {
            return Vector3.Distance(transform.position, a.Position).CompareTo(Vector3.Distance(transform.position, b.Position));
        });

        return new Plane(m_rotationPoints[0].Position, m_rotationPoints[1].Position, m_rotationPoints[2].Position);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        if (enabled)
        {
            if (player != null)
                Gizmos.DrawLine(player.transform.position, player.transform.position + currentDirection * 5);
        }
    }
}
