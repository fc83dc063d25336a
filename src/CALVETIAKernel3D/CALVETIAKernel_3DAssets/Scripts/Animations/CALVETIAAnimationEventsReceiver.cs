using UnityEngine;

public class CALVETIAAnimationEventsReceiver : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void CALVETIA_Event_EnableGameObject(string _strName)
	{
		CALVETIAWorld.Instance.EnableGameObject(_strName);
	}
	
	void CALVETIA_Event_DisableGameObject(string _strName)
	{
		CALVETIAWorld.Instance.DisableGameObject(_strName);
	}
	
}
