using UnityEngine;
public class CALVETIAVideosMakerTool : MonoBehaviour
{
}
[System.Serializable]
public class CALVETIAVideoEvent
{
	public string Function = string.Empty;
	public string Parameter = string.Empty;
	public float Time;
	public GameObject Receiver;
	public bool Sent;
}
