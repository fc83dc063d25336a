/*
 * Marks a trigger volume with a step type. A MAUFootsteps entering it switches to that type, and
 * leaving it returns the footsteps to their default type.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class MAUFootstepsCollider : MonoBehaviour {
    public StepType m_steptType;

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.GetComponent<MAUFootsteps>())
        {
            collider.GetComponent<MAUFootsteps>().m_currentStepType = m_steptType;
        } 
    }

    public void OnTriggerExit(Collider collider)
    {
        if (collider.GetComponent<MAUFootsteps>())
        {
            collider.GetComponent<MAUFootsteps>().SetDefault();
        }
    }
}
