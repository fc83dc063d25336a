/*
 * A scale marker read by MAURescaler; its blue gizmo cube grows with m_scale.
 */
using UnityEngine;

public class MAURescalerPoint : MonoBehaviour
{
    public float m_scale = 1;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawCube(transform.position, Vector3.one * m_scale * 0.25f);
    }
}
