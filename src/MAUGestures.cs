/*
 * Unity component that stores swipe-direction and axis-inversion flags as public fields and
 * exposes them through read-only properties; its Start and Update methods do nothing, so the flags
 * change only when the fields are set in the Inspector or by other code.
 */
using UnityEngine;

public class MAUGestures : MonoBehaviour {
	public bool m_SwipeUp = false;
	public bool m_SwipeDown = false;
	public bool m_SwipeLeft = false;
	public bool m_SwipeRight = false;
	public bool m_InvertVertical = false;
	public bool m_InvertHorizontal = false;

    #region public properties
    public bool SwipeUp{get{return m_SwipeUp;}}
	public bool SwipeDown{get{return m_SwipeDown;}}
	public bool SwipeLeft{get{return m_SwipeLeft;}}
	public bool SwipeRight{get{return m_SwipeRight;}}
	public bool InvertVertical{get{return m_InvertVertical;}}
	public bool InvertHorizontal{get{return m_InvertHorizontal;}}
	/// <summary>
	/// True if either horizontal flag is set, so m_SwipeRight alone gives true.
	/// </summary>
	public bool HorizontalMove{get{return m_SwipeLeft || m_SwipeRight;}}
	public bool VerticalMove{get{return m_SwipeUp || m_SwipeDown;}}
	/// <summary>
	/// True if either axis is inverted.
	/// </summary>
	public bool InvertMove{get{return m_InvertHorizontal || m_InvertVertical;}}
    #endregion

    void Start () {
	
	}

	void Update () {
		
	}
}
