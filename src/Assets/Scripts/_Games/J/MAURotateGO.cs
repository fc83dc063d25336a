using UnityEngine;

// Gira m_sourceGO hasta la orientación de m_targetGO y se desactiva al terminar
public class MAURotateGO : MonoBehaviour
{
	public GameObject m_sourceGO;
	public GameObject m_targetGO;
	public float m_RotationSpeed = 5;

	void Update()
	{
		Transform source = m_sourceGO.transform;
		source.rotation = Quaternion.Lerp(source.rotation, m_targetGO.transform.rotation, m_RotationSpeed * Time.deltaTime);
		if (Quaternion.Angle(source.rotation, m_targetGO.transform.rotation) < 1)
		{
			source.rotation = m_targetGO.transform.rotation;
			enabled = false;
		}
	}
}
