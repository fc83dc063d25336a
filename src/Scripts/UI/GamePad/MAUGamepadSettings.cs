/*
 * Holds serializable movement and collider-shape tuning values as public fields that Unity can
 * edit in the inspector. Each field is mirrored by a read-only property that returns it unchanged.
 */
using UnityEngine;

/// <summary>
/// Configuración GamePad
/// </summary>
[System.Serializable]
public class MAUGamepadSettings 
{
	//Variables
    public bool m_CheckWithNavMesh = true;
    public float m_Acceleration = 0.1f;
    public float m_RotationSpeed = 6.0f;
    public float m_Damping = 0.3f;
    public float m_SlopeLimit = 45.0f;
    public float m_StepOffset = 0.3f;
    public float m_SkinWidth = 0.08f;
    public float m_MinMoveDistance = 0.001f;

	/// <summary>
	/// The default Center y of 1 is half the default Height of 2.
	/// </summary>
	public Vector3 m_Center = new Vector3(0.0f, 1.0f, 0.0f);
    public float m_Radius = 0.5f;
    public float m_Height = 2.0f;
	
	//Variables Accessors
    public bool CheckWithNavMesh { get { return m_CheckWithNavMesh; } }
    public float Acceleration { get { return m_Acceleration; } }
    public float RotationSpeed { get { return m_RotationSpeed;} }
    public float Damping { get { return m_Damping; } }
    public float SlopeLimit { get { return m_SlopeLimit; } }
    public float StepOffset { get { return m_StepOffset; } }
    public float SkinWidth { get { return m_SkinWidth; } }
    public float MinMoveDistance { get { return m_MinMoveDistance; } }
    public Vector3 Center { get { return m_Center; } }
    public float Radius { get { return m_Radius; } }
    public float Height { get { return m_Height; } }
}
