/*
 * Spins the object in fixed steps, turning m_angle degrees (default 30) about z every
 * m_refreshTime seconds (default 0.05).
 */
using UnityEngine;

public class MAULoadingRotation : MonoBehaviour
{
	private float m_counter;

	public float m_refreshTime = 0.05f;

	public float m_angle = 30f;

	private void Update()
	{
		if (m_counter > 0f)
		{
			m_counter -= Time.deltaTime;
			return;
		}
		m_counter = m_refreshTime;
		base.transform.Rotate(Vector3.forward, m_angle);
	}
}
