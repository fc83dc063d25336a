/*
 * Declares an empty MonoBehaviour and a serializable record with a function name, parameter, time,
 * receiver and sent flag.
 */
using UnityEngine;
public class MAUVideosMakerTool : MonoBehaviour
{
}
[System.Serializable]
public class MAUVideoEvent
{
	public string Function = string.Empty;
	public string Parameter = string.Empty;
	public float Time;
	public GameObject Receiver;
	public bool Sent;
}
