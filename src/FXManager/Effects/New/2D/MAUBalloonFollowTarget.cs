/*
 * Each LateUpdate, projects the target through the camera to screen pixels, scales them to the
 * reference resolution, and sets the anchored position plus the offset.
 */
using UnityEngine;

public class MAUBalloonFollowTarget : MonoBehaviour {

	public Transform m_target;
	public Camera m_camera;
	public Vector2 m_offset;
	private RectTransform rt;
	// Use this for initialization
	void Start () {
		rt = GetComponent<RectTransform>();
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		Vector3 pos = m_camera.WorldToScreenPoint(m_target.transform.position);
		// Scaling by the screen fraction maps pixels to reference units; for example, x=960 on a
		// 1920-wide screen with reference width 1280 gives 640.
		Vector2 normalScreenPoints =	new Vector2(
			(pos.x /Screen.width) * MAUResolutionManager.WholeScreenReferenceResolution.x,
			(pos.y/Screen.height) * MAUResolutionManager.WholeScreenReferenceResolution.y);
		rt.anchoredPosition = normalScreenPoints + m_offset;
		
		Debug.Log ("target is " + normalScreenPoints.x + " & " + normalScreenPoints.y);
		
	}
}
