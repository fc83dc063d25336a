using UnityEngine;

[ExecuteInEditMode]
public class MAUSetCameraPosition : MonoBehaviour
{
    public Transform m_Target;

	// Use this for initialization
	void Start ()
    {
        SetFromTarget();
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    private void SetFromTarget()
    {
        if(m_Target != null)
        {
            transform.position = m_Target.position;
            transform.localPosition = m_Target.localPosition;
            transform.localRotation = m_Target.localRotation;
        }
    }
}
