/*
 * Shows the on-screen marker for a focused hotspot and tracks its world position each frame. A
 * state machine (Hidden, Showing, Visible, Hidding) advances when a 0.2 s colour fade finishes.
 * Focus fades the image to white; losing focus, an input lock or an input-mode change fades it to
 * clear. In gamepad mode it borrows the shared MiniA prompt, reparents it under itself and hides
 * its own image and animator. It also reacts to dialog end, trigger release and the radial veil
 * through the messaging bus, and broadcasts every state change.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAUHotspotUI : MonoBehaviour
{
	public MAUHotspot Hotspot
	{
		get;
		set;
	}

	public RectTransform rect;

	public Image image;

	private MAUAnimatedColor colorAnimation;

	private Animator m_Animator;

	/// <summary>
	/// Cached on first access.
	/// </summary>
	public Animator animator
	{
		get
		{
			if (m_Animator == null)
			{
				m_Animator = GetComponent<Animator>();
			}
			return m_Animator;
		}
	}

	/// <summary>
	/// Set by the input-mode event and consumed by the next Update, which starts hiding the marker
	/// once.
	/// </summary>
	private bool inputModeChange;

	private UIElementState state = UIElementState.Hidden;

	private void Start()
	{
		animator.speed = 0.7f;
		MAUMessaging.AddListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
		MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEnds);
		MAUMessaging.AddListener(GameEvent.InputModeChange, OnInputModeChange);
		MAUMessaging.AddListener(GameEvent.RadialVeilEnabled, OnRadialVeilEnabled);
	}

	private void OnDestroy()
	{
		MAUMessaging.RemoveListener(GameEvent.GamepadButtonReleased, OnGamepadButtonReleased);
		MAUMessaging.RemoveListener(GameEvent.DialogEnds, OnDialogEnds);
		MAUMessaging.RemoveListener(GameEvent.InputModeChange, OnInputModeChange);
		MAUMessaging.RemoveListener(GameEvent.RadialVeilEnabled, OnRadialVeilEnabled);
		MAUMessaging.Send(GameEvent.HotspotUIRemoved, this);
	}

	public void Configure(MAUHotspot hs)
	{
		Hotspot = hs;
		rect.localScale = Vector3.one;
		rect.localPosition = Vector3.zero;
		// Starts fully transparent; Update fades it in once the hotspot is focused.
		image.color = Color.clear;
	}

	private void Update()
	{
		// While a viewport tip shows or a dialog runs, the whole update is skipped, so fades pause
		// and the position stops following.
		if (MAUWorld.Instance.UIController.ViewportUI.ViewportTip.Showing || MAUDialogManager.Instance.IsWorking)
		{
			return;
		}
		if (Hotspot != null)
		{
			if (MAUWorld.Instance.LockInput || inputModeChange)
			{
				inputModeChange = false;
				if (state == UIElementState.Visible || state == UIElementState.Showing)
				{
					// With the radial veil on no fade is started, so the colour is left untouched
					// while the state still changes.
					if (!MAUWorld.Instance.UIController.ViewportUI.radialVeil.Enabled)
					{
						colorAnimation = new MAUAnimatedColor(image.color, Color.clear, 0.2f);
						colorAnimation.EasingType = MAUEasingType.Linear;
					}
					SetState(UIElementState.Hidding);
				}
			}
			else if (Hotspot.IsFocused && state != UIElementState.Visible && state != UIElementState.Showing && Hotspot.gameObject.activeInHierarchy && !Hotspot.removing)
			{
				if (!MAUWorld.Instance.UIController.ViewportUI.radialVeil.Enabled)
				{
					colorAnimation = new MAUAnimatedColor(image.color, Color.white, 0.2f);
					colorAnimation.EasingType = MAUEasingType.Linear;
				}
				animator.enabled = true;
				image.enabled = true;
				SetState(UIElementState.Showing);
			}
			else if (!Hotspot.IsFocused && (state == UIElementState.Visible || state == UIElementState.Showing))
			{
				if (!MAUWorld.Instance.UIController.ViewportUI.radialVeil.Enabled)
				{
					colorAnimation = new MAUAnimatedColor(image.color, Color.clear, 0.2f);
					colorAnimation.EasingType = MAUEasingType.Linear;
				}
				SetState(UIElementState.Hidding);
			}
		}
		else if (state == UIElementState.Visible || state == UIElementState.Showing)
		{
			if (!MAUWorld.Instance.UIController.ViewportUI.radialVeil.Enabled)
			{
				colorAnimation = new MAUAnimatedColor(image.color, Color.clear, 0.2f);
				colorAnimation.EasingType = MAUEasingType.Linear;
			}
			SetState(UIElementState.Hidding);
		}
		if (colorAnimation != null)
		{
			// The fade drives the state: when it finishes, Hidding becomes Hidden and Showing
			// becomes Visible.
			if (!colorAnimation.IsDone)
			{
				image.color = colorAnimation.Value;
			}
			else
			{
				if (state == UIElementState.Hidding)
				{
					SetState(UIElementState.Hidden);
				}
				else if (state == UIElementState.Showing)
				{
					SetState(UIElementState.Visible);
				}
				colorAnimation = null;
			}
		}
		if (state != UIElementState.Hidden && Hotspot != null)
		{
			// Hidden markers skip positioning; others sit at the hotspot's screen position minus
			// the controller's shared offset.
			rect.anchoredPosition = MAUResolutionManager.GetCalcFinalScreenPosition(Hotspot.gameObject.transform.position) - MAUWorld.Instance.UIController.ViewportUI.HotspotsController.HotspotUIOffset;
		}
	}

	private void SetState(UIElementState newState)
	{
		state = newState;
		if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
		{
			if (state == UIElementState.Showing)
			{
				ShowA();
			}
			else if (state == UIElementState.Hidding && MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.parent == base.gameObject.transform)
			{
				MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(false);
			}
		}
		MAUMessaging.Send(GameEvent.HotspotUIStateChange, this, state);
	}

	private bool OnGamepadButtonReleased(GameEvent gameEvent, params object[] param)
	{
		if (param.Length != 1)
		{
			return false;
		}
		MAUGamePadButton button = (MAUGamePadButton)(int)param[0];
		// Releasing LT or RT re-attaches MiniA to this marker if the marker is shown.
		if (button == MAUGamePadButton.LT || button == MAUGamePadButton.RT)
		{
			if (state == UIElementState.Visible || state == UIElementState.Showing)
			{
				ShowA();
			}
		}
		return false;
	}

	private bool OnDialogEnds(GameEvent gameEvent, params object[] param)
	{
		if (state == UIElementState.Visible || state == UIElementState.Showing)
		{
			if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
			{
				ShowA();
			}
		}
		return false;
	}

	private void ShowA()
	{
		if (MAUWorld.Instance.UIController.GamePadUI != null && MAUWorld.Instance.UIController.GamePadUI.MiniA != null)
		{
			MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.SetParent(base.gameObject.transform);
			// MiniA's SetPosition adds half the extra bottom space back, so subtracting it here
			// centres MiniA. A 100×60 rect gives (50,30) plus MiniA's own offset, measured from
			// this rect's bottom-left.
			MAUWorld.Instance.UIController.GamePadUI.MiniA.SetPosition(new Vector2(rect.GetWidth() / 2f, rect.GetHeight() / 2f - MAUResolutionManager.HalfExtraBottomSpace), MAUGUIUtils.MINI_A_SIZE_VECTOR);
			MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(true);
			if (animator.enabled)
			{
				animator.enabled = false;
			}
			image.enabled = false;
		}
		else
		{
			Debug.LogError("[MAUHotspotUI] No encuentra MiniA");
		}
	}

	private bool OnInputModeChange(GameEvent gameEvent, params object[] param)
	{
		// The flag is set even for a malformed payload, so Update still starts hiding the marker.
		inputModeChange = true;
		if (param.Length < 1)
		{
			return false;
		}
		if (Hotspot != null)
		{
			switch ((MAUInputMode)(int)param[0])
			{
			case MAUInputMode.Mouse:
				if (Hotspot.IsFocused)
				{
					if (MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.parent == base.gameObject.transform)
					{
						MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(false);
					}
					animator.enabled = true;
					image.enabled = true;
				}
				break;
			case MAUInputMode.GamePad:
				if (Hotspot.IsFocused)
				{
					ShowA();
				}
				break;
			}
		}
		return false;
	}

	private bool OnRadialVeilEnabled(GameEvent gameEvent, params object[] param)
	{
		if (param.Length != 1)
		{
			return false;
		}
		if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
		{
			return false;
		}
		// Ignored in gamepad mode. Turning the veil on fades out and hides the marker; turning it
		// off fades a still-shown marker back to white without changing state.
		bool veilEnabled = (bool)param[0];
		if (veilEnabled)
		{
			if (state == UIElementState.Visible || state == UIElementState.Showing)
			{
				colorAnimation = new MAUAnimatedColor(image.color, Color.clear, 0.2f);
				colorAnimation.EasingType = MAUEasingType.Linear;
				SetState(UIElementState.Hidding);
			}
		}
		else if (state == UIElementState.Visible || state == UIElementState.Showing)
		{
			colorAnimation = new MAUAnimatedColor(image.color, Color.white, 0.2f);
			colorAnimation.EasingType = MAUEasingType.Linear;
		}
		return false;
	}
}
