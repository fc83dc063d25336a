/*
 * Cross-fades a pair of images when OnClick is called, then fades them back on its own. OnClick
 * starts a fade from off to on. Once it completes, the next Update fires the end callback and
 * fades back, ending in Off. It also listens for the global Click event and logs when the pointer
 * falls inside its rect.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class MAUInterfaceButton : MonoBehaviour
{
	public Image onImage;

	public Image offImage;

	public float aniTime = 0.5f;

	public MAUEasingType aniEase = MAUEasingType.SineEaseIn;

	private MAUAnimatedFloat ani;

	public InterfaceButton interfaceButton;

	private InterfaceButtonState state;

	public EventTrigger.TriggerEvent m_OnStartAnim_callback;

	public EventTrigger.TriggerEvent m_OnEndAnim_callback;

	private void Start()
	{
		MAUMessaging.AddListener(GameEvent.Click, OnClickInt);
	}

	private void OnDestroy()
	{
		MAUMessaging.RemoveListener(GameEvent.Click, OnClickInt);
	}

	private void Update()
	{
		switch (state)
		{
		case InterfaceButtonState.Off:
			break;
		case InterfaceButtonState.GoingOn:
			break;
		case InterfaceButtonState.On:
			// Runs one frame after the fade-in finishes. Callbacks fire only while the object is
			// active and has inspector-assigned listeners, since GetPersistentEventCount does not
			// count listeners added at runtime.
			if (base.gameObject.activeSelf && m_OnEndAnim_callback.GetPersistentEventCount() > 0)
			{
				m_OnEndAnim_callback.Invoke(null);
			}
			state = InterfaceButtonState.GoingOff;
			ani = new MAUAnimatedFloat(1f, 0f, aniTime, aniEase);
			break;
		case InterfaceButtonState.GoingOff:
			break;
		}
		if (ani == null)
		{
			return;
		}
		if (!ani.IsDone)
		{
			if (onImage != null)
			{
				// onImage alpha follows the value and offImage takes its complement, so a value of
				// 0.25 gives 0.25 and 0.75.
				onImage.color = new Color(1f, 1f, 1f, ani.Value);
			}
			if (offImage != null)
			{
				offImage.color = new Color(1f, 1f, 1f, 1f - ani.Value);
			}
		}
		else if (state == InterfaceButtonState.GoingOn)
		{
			state = InterfaceButtonState.On;
		}
		else if (state == InterfaceButtonState.GoingOff)
		{
			state = InterfaceButtonState.Off;
			// Clearing ani makes Update return early until the next OnClick.
			ani = null;
		}
	}

	public void OnClick()
	{
		state = InterfaceButtonState.GoingOn;
		ani = new MAUAnimatedFloat(0f, 1f, aniTime, aniEase);
		if (base.gameObject.activeSelf && m_OnStartAnim_callback.GetPersistentEventCount() > 0)
		{
			m_OnStartAnim_callback.Invoke(null);
		}
	}

	private bool OnClickInt(GameEvent gameEvent, params object[] param)
	{
		Vector2 mousePositionUsingReferenceResolution = MAUResolutionManager.GetMousePositionUsingReferenceResolution();
		RectTransform rectTransform = GetComponent<RectTransform>();
		// Uses strict comparisons, so a pointer exactly on an edge doesn't count.
		if (mousePositionUsingReferenceResolution.x > rectTransform.rect.xMin && mousePositionUsingReferenceResolution.x < rectTransform.rect.xMax && mousePositionUsingReferenceResolution.y > rectTransform.rect.yMin && mousePositionUsingReferenceResolution.y < rectTransform.rect.yMax)
		{
			UnityEngine.Debug.Log("Click " + base.name);
		}
		return false;
	}
}
