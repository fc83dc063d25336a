/*
 * Turns drags on a viewport into turning and raising or lowering a root object. Awake hooks Move
 * into the viewport, and OnEnable resets the root's pose.
 */
using UnityEngine;

public class MAUCharacterViewController : MonoBehaviour {
	
	public GameObject m_RootGameObject;
	
	public float topLimit;
	public float bottomLimit;
	
	private MAUViewport3D viewport;
	private float maxVerticalMove;
	public Vector2 speed = Vector2.one;

	void Awake () {
		viewport = GetComponent<MAUViewport3D>();
		viewport.MoveContent = Move;
		viewport.Type = Viewport3DType.Character;
		
		maxVerticalMove = bottomLimit-topLimit;
	}
	
	void OnEnable() {
		if (m_RootGameObject!=null) {
			m_RootGameObject.transform.localPosition = Vector3.zero;
			m_RootGameObject.transform.localRotation = Quaternion.identity;
		}
	}

	void Update () {
	
	}
	
	void Move(Vector3 delta) {
		// With speed 1, a drag across the full viewport width turns the root 360 degrees. A
		// full-height drag moves it by bottomLimit minus topLimit, and the result is then clamped
		// to the two limits.
		float pos = delta.x * 360 / viewport.Width * speed.x;
		m_RootGameObject.transform.Rotate(0, -pos, 0, Space.World);
		pos = delta.y * maxVerticalMove / viewport.Height * speed.y;
		float targetPos = m_RootGameObject.transform.localPosition.y + pos;
		if (targetPos <= topLimit) {
			targetPos = topLimit;
		} else if (targetPos >= bottomLimit) {
			targetPos = bottomLimit;
		}
		m_RootGameObject.transform.localPosition = new Vector3(0, targetPos, 0);
	}
}
