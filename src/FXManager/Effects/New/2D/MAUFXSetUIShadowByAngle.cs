/*
 * Every frame, also in edit mode, turns the object's z rotation into a Shadow offset whose y
 * always points down.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(Shadow))]
public class MAUFXSetUIShadowByAngle : MonoBehaviour {

	Shadow m_Shadow;
	RectTransform m_RectTransform;

	public float m_MaxEffectDistanceY = 1;

	// Use this for initialization
	void Start () {
	
		m_Shadow = GetComponent<Shadow>();
		m_RectTransform = GetComponent<RectTransform>();

	}
	
	// Update is called once per frame
	void Update () {
	
		// Converts degrees to radians.
		float angle = m_RectTransform.localRotation.eulerAngles.z * 2 * Mathf.PI / 360;

		// At 90° with max 1, the offset is about (−1, 0); at 0° it is (0, −1).
		float x = -1 * m_MaxEffectDistanceY * Mathf.Sin(angle);
		float y = - Mathf.Abs( m_MaxEffectDistanceY * Mathf.Cos(angle) );

		m_Shadow.effectDistance = new Vector2(x, y);

	}
}
