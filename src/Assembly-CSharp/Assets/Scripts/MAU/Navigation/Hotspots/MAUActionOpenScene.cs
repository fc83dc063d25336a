using UnityEngine;

// Acción de salida: abre la escena "Escena|entrada[|entrada2]"; el cursor muestra la flecha de salida con ArrowAngle
public class MAUActionOpenScene : MonoBehaviour, MAUIAction
{
	public string m_OpenScene;
	public float m_ArrowAngle;
	public bool m_WaitForScript;

	public string OpenScene
	{
		get { return m_OpenScene; }
	}

	public float ArrowAngle
	{
		get { return m_ArrowAngle; }
	}

	public bool WaitForScript
	{
		get { return m_WaitForScript; }
	}

	public void OnAction()
	{
		MAUWorld.Instance.OpenScene(m_OpenScene, false);
	}
}
