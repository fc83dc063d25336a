/*
 * Scales the player by its position between the two nearest MAURescalerPoint markers, blending
 * their m_scale values. Update eases localScale toward that target while the player walks,
 * ForceUpdate is set or the gamepad stick moves, and disables the component when fewer than two
 * points are listed. ForceUpdateScale snaps straight to the target.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MAUPlayer))]
public class MAURescaler : MonoBehaviour
{
    public List<MAURescalerPoint> m_scalePoints = new List<MAURescalerPoint>();

    private MAURescalerPoint[] points;
    private MAUPlayer player;

    private bool forceUpdate = false;

    public bool ForceUpdate
    {
        get { return forceUpdate; }
        set { forceUpdate = value; }
    }

    public float m_value;

    public void Start()
    {
        player = GetComponent<MAUPlayer>();
        if (m_scalePoints.Count > 1)
            UpdateScale(1);
    }

    public void Update()
    {
        if (m_scalePoints.Count > 1)
        {
            if (player.playerState == PlayerState.Walking || forceUpdate || (MAUGamePad.Instance.GamepadEnabled && MAUGamePad.Instance.moveThrottle.magnitude > 0.01f))
            {
                UpdateScale(Time.deltaTime * 10);
            }
        }
        else
        {
            enabled = false;
        }
    }


    private void UpdateScale(float delta)
    {
        points = GetNearestPoints();
        float distFromPoint1ToPoint2 = Vector3.Distance(points[0].transform.position, points[1].transform.position);
        float distFromPlayerToPoint2 = Vector3.Distance(transform.position, points[1].transform.position);

        // The ratio is the distance to the second-nearest point over the gap between the points,
        // clamped by Lerp: points 10 apart with scales 1 (nearest) and 2, and the player 7 from
        // the second, give Lerp(2, 1, 0.7) = 1.3.
        m_value = Mathf.Lerp(points[1].m_scale, points[0].m_scale, distFromPlayerToPoint2 / distFromPoint1ToPoint2);
        // Each frame covers a fraction, delta, of the remaining gap; Start passes 1, so the first
        // update lands exactly on the target.
        transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * m_value, delta);
    }

    public void ForceUpdateScale()
    {
        points = GetNearestPoints();
        float distFromPoint1ToPoint2 = Vector3.Distance(points[0].transform.position, points[1].transform.position);
        float distFromPlayerToPoint2 = Vector3.Distance(transform.position, points[1].transform.position);

        m_value = Mathf.Lerp(points[1].m_scale, points[0].m_scale, distFromPlayerToPoint2 / distFromPoint1ToPoint2);
        transform.localScale = Vector3.one * m_value;
    }


    private MAURescalerPoint[] GetNearestPoints()
    {
        // Sorting reorders m_scalePoints itself on each call, and its first two entries become the
        // nearest pair.
        m_scalePoints.Sort((a, b) =>
        {
            return Vector3.Distance(transform.position, a.transform.position).CompareTo(Vector3.Distance(transform.position, b.transform.position));
        });

        return new MAURescalerPoint[] { m_scalePoints[0], m_scalePoints[1] };
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        if (points == null || points.Length < 2)
            return;

        Gizmos.DrawCube(points[0].transform.position, Vector3.one * points[0].m_scale * 0.3f);
        Gizmos.DrawCube(points[1].transform.position, Vector3.one * points[1].m_scale * 0.3f);

    }
}
