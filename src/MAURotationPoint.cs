/*
 * Supplies its world position as a plane corner for MAURotation and draws a magenta sphere sized
 * by localScale.
 */
using UnityEngine;

public class MAURotationPoint : MonoBehaviour
{
    public Vector3 Position { get { return transform.position; } }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawSphere(transform.position, transform.localScale.magnitude * 0.1f);
    }
}
