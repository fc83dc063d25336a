/*
 * Reads and writes the world positions and rotations of the Transforms in m_Slaves as serializer
 * arrays indexed like m_Slaves, so the chain's pose can be stored and later put back in the same
 * order.
 */
using UnityEngine;

// Cadena cuyos eslabones (slaves) se guardan como incidencia MAUIncidentChain
public class MAUChain : MonoBehaviour {

	public Transform[] m_Slaves;

	public MAUUtils.Vector3Serializer[] GetPositions(){
		MAUUtils.Vector3Serializer[] positions = new MAUUtils.Vector3Serializer[m_Slaves.Length];
		for (int i = 0; i < m_Slaves.Length; i++) {
			positions[i].V3 = m_Slaves[i].position;
		}
		return positions;
	}

	public MAUUtils.QuaternionSerializer[] GetRotations(){
		MAUUtils.QuaternionSerializer[] rotations = new MAUUtils.QuaternionSerializer[m_Slaves.Length];
		for (int i = 0; i < m_Slaves.Length; i++) {
			rotations[i].Q = m_Slaves[i].rotation;
		}
		return rotations;
	}

	/// <summary>
	/// Both arrays must be at least as long as m_Slaves and in the order GetPositions and
	/// GetRotations produce; entry i of each goes to slave i.
	/// </summary>
	public void RestoreChain(MAUUtils.Vector3Serializer[] positions, MAUUtils.QuaternionSerializer[] rotations){
		for (int i = 0; i < m_Slaves.Length; i++) {
			m_Slaves[i].position = positions[i].V3;
			m_Slaves[i].rotation = rotations[i].Q;
		}
	}
}
