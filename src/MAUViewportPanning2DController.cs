/*
 * Pans a content object inside a 3D viewport through the Move callback installed on the viewport
 * in Awake. Each drag delta is scaled by the diagonal of the limit box, divided by the viewport
 * size and multiplied by speed, then clamped per axis. Enabling the component puts the content
 * back at its starting local position and unlocks it.
 */
using UnityEngine;

public class MAUViewportPanning2DController : MonoBehaviour
{
	
	[HideInInspector]
	public float leftLimit = 2f;
	[HideInInspector]
	public float bottomLimit = 2f;
	[HideInInspector]
	public float rightLimit = -2f;
	[HideInInspector]
	public float topLimit = -2f;
	public Vector2 speed = Vector2.one;
	public GameObject content;
	[HideInInspector]
	public bool overrideTipType = false;
	[HideInInspector]
	public Viewport3DType overrideType = Viewport3DType.Panning2D;
	
	private Vector2 maxMove;
	private MAUViewport3D viewport;
	private Vector3 initPosition;
	
	private bool movementLocked = false;
	
	public Vector2 ContentPosition { get { return content.transform.localPosition; } }
	public bool MovementLocked { get { return movementLocked; } set { movementLocked = value; } }
	
	private void Awake()
	{
		viewport = GetComponent<MAUViewport3D>();
		viewport.MoveContent = Move;
		viewport.Type = !overrideTipType ? Viewport3DType.Panning2D : overrideType;
		maxMove.x = Mathf.Abs( rightLimit - leftLimit );
		maxMove.y = Mathf.Abs( bottomLimit - topLimit );
		initPosition = content.transform.localPosition;
	}
	
	private void OnEnable()
	{
		content.transform.localPosition = initPosition;
		movementLocked = false;
	}
	
	private void Move( Vector3 delta )
	{
		if ( movementLocked ) return;
		Vector3 pos = content.transform.localPosition;
		// Example: default limits give maxMove (4, 4), about 5.66 long; a 100-pixel drag on an
		// 800-wide viewport at speed 1 moves x by about 0.71.
		pos.x += delta.x * maxMove.magnitude / viewport.Width * speed.x;
		// leftLimit is the largest x allowed and rightLimit the smallest; likewise bottomLimit is
		// the largest y and topLimit the smallest.
		if ( pos.x >= leftLimit ) {
			pos.x = leftLimit;
		} else if ( pos.x <= rightLimit ) {
			pos.x = rightLimit;
		}
		pos.y += delta.y * maxMove.magnitude / viewport.Height * speed.y;
		if ( pos.y <= topLimit ) {
			pos.y = topLimit;
		} else if ( pos.y >= bottomLimit ) {
			pos.y = bottomLimit;
		}
		content.transform.localPosition = pos;
	}
	
}
