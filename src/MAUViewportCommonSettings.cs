using UnityEngine;

public class MAUViewportCommonSettings : MonoBehaviour {
	
	public bool m_IsCharacterViewport = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool IsCharacterViewport
	{
		get { return m_IsCharacterViewport; }
	}
}
