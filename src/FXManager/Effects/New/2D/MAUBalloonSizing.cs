using UnityEngine;

[ExecuteInEditMode]
public class MAUBalloonSizing : MonoBehaviour {

	public Vector2 m_Margin = Vector2.zero;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
