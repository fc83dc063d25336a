/*
 * At start, reparents this object under a target transform and applies fixed local offsets; in the
 * editor it can draw a sphere near the target.
 */
using UnityEngine;

public class MAUAttachToBone : MonoBehaviour
{
    public Transform m_Target;
    public bool m_drawGizmo;
    public Vector3 m_PositionOffset = Vector3.zero;
    public Vector3 m_RotationOffset = Vector3.zero;

	void Start () 
    {
        if(m_Target != null)
        {
            // Parenting first makes the following rotation and position local to the target.
            transform.parent = m_Target;
            transform.localRotation = Quaternion.Euler(m_RotationOffset);
            transform.localPosition = m_PositionOffset;
        }
	}

    public void OnDrawGizmos()
    {
        if(m_Target && m_drawGizmo)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(m_Target.transform.position + m_PositionOffset, 0.1f);
        }
    }
}
