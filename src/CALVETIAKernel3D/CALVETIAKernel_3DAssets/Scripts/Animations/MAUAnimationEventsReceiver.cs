using UnityEngine;

public class MAUAnimationEventsReceiver : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void MAU_Event_EnableGameObject(string _strName)
	{
		MAUWorld.Instance.EnableGameObject(_strName);
	}
	
	void MAU_Event_DisableGameObject(string _strName)
	{
		MAUWorld.Instance.DisableGameObject(_strName);
	}
	
}
