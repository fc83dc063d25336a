/*
 * Copies the assigned sprite onto this object's Image once, also in edit mode, and logs an error
 * if either is missing.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class MAUBalloon : MonoBehaviour {

	Image m_Image;
	public Sprite m_Sprite;
	
	void Start () 
	{
		m_Image = GetComponent<Image>();
		SetSprite();
	}
	
	void Update () 
	{
	}

	void SetSprite()
	{
		if (m_Image != null && m_Sprite != null) 
		{
			m_Image.sprite = m_Sprite;
		}
		else
		{
			Debug.LogError("ERROR - Balloon sin Sprite o imagen");
		}
	}
}
