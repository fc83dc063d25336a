/*
 * Rotates the attached object 10 degrees per key press: left and right arrows turn it around the
 * forward axis, up and down arrows around the left axis, and only the first key in that order
 * counts per frame.
 */
using UnityEngine;

public class MAUViewportItemControl : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{

        if ( Input.GetKeyDown( KeyCode.LeftArrow ) ) {

            transform.Rotate( Vector3.forward, 10.0f );

        } else if ( Input.GetKeyDown( KeyCode.RightArrow ) ) {

            transform.Rotate( Vector3.forward, -10.0f );

        } else if ( Input.GetKeyDown( KeyCode.UpArrow ) ) {

            transform.Rotate( Vector3.left, 10.0f );

        } else if ( Input.GetKeyDown( KeyCode.DownArrow ) ) {

            transform.Rotate( Vector3.left, -10.0f );

        }
	}
}
