/*
 * Receives pointer-exit events from the UI event system and takes no action on them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MAUScrollContent : MonoBehaviour, IPointerExitHandler
{
	public void OnPointerExit(PointerEventData eventData)
	{
	}
}
