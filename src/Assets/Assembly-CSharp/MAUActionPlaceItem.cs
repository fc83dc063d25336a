using UnityEngine;

// Acción que coloca un objeto de la escena (m_Item) en su sitio (m_Place)
public class MAUActionPlaceItem : MonoBehaviour, MAUIAction
{
	public GameObject m_Item;
	public Transform m_Place;
	public bool m_WaitForScript = true;

	public bool WaitForScript
	{
		get { return m_WaitForScript; }
	}

	public void OnAction()
	{
		m_Item.transform.position = m_Place.position;
		m_Item.transform.rotation = m_Place.rotation;
	}
}
