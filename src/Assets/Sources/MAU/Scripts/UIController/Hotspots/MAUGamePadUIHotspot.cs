/*
 * Drives one gamepad button prompt on the UI. It swaps between active and inactive button sprites
 * and shrinks when another hotspot is announced as active. When shown or hidden it fades an
 * optional arrow and announces the small exit thumb. It listens on the messaging bus for the
 * active-hotspot and input-mode events. It reloads Xbox or PS4 glyph sprites when the pad type
 * changes, and places itself in anchored UI space shifted up by half the extra bottom space.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAUGamePadUIHotspot : MonoBehaviour
{
	public MAUGamePadUI gamePadUI;

	public Sprite activeSprite;

	public Sprite inactiveSprite;

	private Animator anim;

	private Image image;

	public Image arrowImage;

	public string exitName;

	public bool Visible = false;

	public RectTransform rect;

	/// <summary>
	/// MiniA instances skip the active-hotspot event; this must not change after Awake, because
	/// OnDestroy unsubscribes using the same test.
	/// </summary>
	public bool isMiniA;

	public Vector2 offset = new Vector2(0f, 0f);

	private MAUGamePad.MAUGamePadType m_gamepadType;

	private void Awake()
	{
		anim = GetComponent<Animator>();
		image = GetComponent<Image>();
		rect = GetComponent<RectTransform>();
		rect.SetDefaultScale();
		if (!isMiniA)
		{
			MAUMessaging.AddListener(GameEvent.ActiveGamepadHotspotUI, OnActiveGamepadHotspotUI);
		}
		MAUMessaging.AddListener(GameEvent.InputModeChange, OnInputModeChange);
	}

	private void Start()
	{
		image.sprite = activeSprite;
	}

	private void OnDestroy()
	{
		if (!isMiniA)
		{
			MAUMessaging.RemoveListener(GameEvent.ActiveGamepadHotspotUI, OnActiveGamepadHotspotUI);
		}
		MAUMessaging.RemoveListener(GameEvent.InputModeChange, OnInputModeChange);
	}

	/// <summary>
	/// Does nothing when the state is unchanged, so the animator flag, arrow fade and
	/// ShowSmallExitThumb message fire only on real transitions.
	/// </summary>
	public void Show(bool show)
	{
		if (show != Visible)
		{
			if (show)
			{
				PlatformSet(MAUGamePad.currentGamepadType);
			}
			Visible = show;
			anim.SetBool("Visible", Visible);
			if (arrowImage != null)
			{
				TweenAlphaUI.Begin(arrowImage.gameObject, 0.2f, (!show) ? 0 : 1);
				MAUMessaging.Send(GameEvent.ShowSmallExitThumb, exitName, show);
			}
		}
	}

	public void Active(bool active)
	{
		image.sprite = ((!active) ? inactiveSprite : activeSprite);
		if (active)
		{
			TweenScale.Begin(base.gameObject, 0.2f, Vector3.one);
		}
		else
		{
			// Inactive prompts shrink to 64% of full size over 0.2 s.
			TweenScale.Begin(base.gameObject, 0.2f, Vector3.one * 0.64f);
		}
	}

	private bool OnActiveGamepadHotspotUI(GameEvent gameEvent, params object[] param)
	{
		// param[0] must be a MAUGamePadUIHotspot or null; a null payload leaves this prompt as it
		// is.
		MAUGamePadUIHotspot activeHotspot = (MAUGamePadUIHotspot)param[0];
		if (activeHotspot != null)
		{
			Active(activeHotspot == this);
		}
		return false;
	}

	/// <summary>
	/// Missing anchors default to zero, so the position is measured from the parent's bottom-left
	/// corner. For example, position (100,50) with zero offset and a half extra bottom space of 10
	/// gives (100,60).
	/// </summary>
	public void SetPosition(Vector2 position, Vector2? size = null, Vector2? anchorMin = null, Vector2? anchorMax = null)
	{
		rect.SetDefaultScale();
		if (size.HasValue)
		{
			rect.SetSize(size.Value);
		}
		if (anchorMin.HasValue)
		{
			rect.anchorMin = anchorMin.Value;
		}
		else
		{
			rect.anchorMin = Vector2.zero;
		}
		if (anchorMax.HasValue)
		{
			rect.anchorMax = anchorMax.Value;
		}
		else
		{
			rect.anchorMax = Vector2.zero;
		}
		rect.anchoredPosition = position + offset + new Vector2(0f, MAUResolutionManager.HalfExtraBottomSpace);
	}

	public void UpdatePosition(Vector2 position)
	{
		rect.anchoredPosition = position + offset + new Vector2(0f, MAUResolutionManager.HalfExtraBottomSpace);
	}

	private bool OnInputModeChange(GameEvent gameEvent, params object[] param)
	{
		if (param.Length == 1)
		{
			// The mode arrives boxed as an int and is cast back to the enum.
			MAUInputMode inputMode = (MAUInputMode)(int)param[0];
			if (inputMode == MAUInputMode.GamePad)
			{
				PlatformSet(MAUGamePad.currentGamepadType);
			}
			else if (Visible)
			{
				Show(false);
			}
		}
		return false;
	}

	/// <summary>
	/// Reads MAUGamePad's current state. Xbox with the gamepad enabled gives UI/Buttons/XBO_, PS4
	/// gives UI/Buttons/PS4_, and no gamepad gives UI/Buttons/.
	/// </summary>
	public string PLATFORM_UIBUTTONS_ROOT
	{
		get
		{
			string path = "UI/Buttons/";
			if (MAUGamePad.Instance.GamepadEnabled)
			{
				if (MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.Xbox)
				{
					path += "XBO_";
				}
				else
				{
					path += "PS4_";
				}
			}
			return path;
		}
	}

	/// <summary>
	/// For example, PS4 enabled yields UI/Buttons/PS4_X, Xbox yields UI/Buttons/XBO_A, and no
	/// gamepad yields UI/Buttons/A.
	/// </summary>
	public string PLATFORM_UIBUTTONS_COMMIT
	{
		get
		{
			string button = "A";
			if (MAUGamePad.Instance.GamepadEnabled)
			{
				if (MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
				{
					button = "X";
				}
			}
			return PLATFORM_UIBUTTONS_ROOT + button;
		}
	}

	public string PLATFORM_UIBUTTONS_VIEWCHARACTER
	{
		get
		{
			string button = "Y";
			if (MAUGamePad.Instance.GamepadEnabled)
			{
				if (MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
				{
					button = "TRIANGLE";
				}
			}
			return PLATFORM_UIBUTTONS_ROOT + button;
		}
	}

	public string PLATFORM_UIBUTTONS_CANCEL
	{
		get
		{
			string button = "B";
			if (MAUGamePad.Instance.GamepadEnabled)
			{
				if (MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
				{
					button = "CIRCLE";
				}
			}
			return PLATFORM_UIBUTTONS_ROOT + button;
		}
	}

	/// <summary>
	/// Reloads sprites only when the type changes. m_gamepadType starts at the enum's default, so a
	/// first call with that value keeps the inspector sprites. The load paths read
	/// MAUGamePad.currentGamepadType, not the argument.
	/// </summary>
	public void PlatformSet(MAUGamePad.MAUGamePadType gamepadType)
	{
		if (gamepadType != m_gamepadType)
		{
			m_gamepadType = gamepadType;
			activeSprite = Resources.Load(PLATFORM_UIBUTTONS_COMMIT, typeof(Sprite)) as Sprite;
			inactiveSprite = Resources.Load(PLATFORM_UIBUTTONS_COMMIT + "_DISABLED", typeof(Sprite)) as Sprite;
			image.sprite = activeSprite;
		}
	}
}
