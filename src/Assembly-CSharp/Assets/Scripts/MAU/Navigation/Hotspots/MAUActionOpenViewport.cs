using UnityEngine;

// Acción que abre el viewport m_Viewport
public class MAUActionOpenViewport : MonoBehaviour, MAUIAction
{
	public GameObject m_Viewport;
	public bool m_WaitForScript;

	[HideInInspector]
	public bool NextTimeDoAnimation = true;
	// Viewport desde cuyo botón se abre: entonces se abre desde el centro
	[HideInInspector]
	public MAUIViewport CallerViewport;

	public bool WaitForScript
	{
		get { return m_WaitForScript; }
	}

	public void OnAction()
	{
		MAUViewportManager.Instance.OpenViewport(m_Viewport.name, false, CallerViewport != null, NextTimeDoAnimation);
		NextTimeDoAnimation = true;
		CallerViewport = null;
	}
}
