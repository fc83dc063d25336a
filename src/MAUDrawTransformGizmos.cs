/*
 * Draws the object's right, up and forward axes in the editor as red, green and blue lines
 * starting at its position.
 */
using UnityEngine;

public class MAUDrawTransformGizmos : MonoBehaviour 
{
	/// <summary>
	/// Each line is half as long as the local scale vector, so a scale of (1,1,1) gives about 0.87
	/// units.
	/// </summary>
	void OnDrawGizmos() 
    {
        // Available only in Editor
        // Not used in build
        float size = transform.localScale.magnitude * 0.5f;
 
        Gizmos.color = Color.red;
        Gizmos.DrawLine(
            transform.position,
            transform.position + transform.right * size
        );
 
        Gizmos.color = Color.green;
        Gizmos.DrawLine(
            transform.position,
            transform.position + transform.up * size
        );
 
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(
            transform.position,
            transform.position + transform.forward * size
        );
    }
}
