/*
 * Marks this object's position in the editor with a solid sphere of configurable radius and color.
 */
using UnityEngine;

public class MAUEditorPoint : MonoBehaviour
{
	public float scale = 1;
    public Color color = Color.yellow;

    void OnDrawGizmos()
    {
        Gizmos.color = color;
        Gizmos.DrawSphere(transform.position, scale);
    }	
}
