/*
 * Drives a radial veil shader on this object's Image material so a circular opening can focus on
 * the current hotspot UI. Start caches the shader property ids, sets the material to an open veil
 * and subscribes to hotspot state and removal messages. Those handlers, Show and Hide call
 * SetAnimation, which animates diameter, minimum alpha and position from the material's current
 * values. Update writes the animated values each frame and, once the position animation is done,
 * keeps the opening on the hotspot.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAURadialVeil : MonoBehaviour {
	public bool Enabled = false;
	private int MinAlphaId = 0;
	private int diameterId = 0;
	private int coordXId = 0;
	private int coordYId = 0;
	private int limitXId = 0;
	private int limitYId = 0;
	private MAUAnimatedFloat aniAlpha = null;
	private MAUAnimatedFloat aniDiameter = null;
	private MAUAnimatedVector2 aniPosition = null;
	public RectTransform rect = null;
	private Image imagePanel = null;
	private Material radialVeil = null;

	public MAUHotspotUI currentHotspot = null;
	private MAUHotspotUI pendingHotspot = null;
	public MAUEasingType easingType = MAUEasingType.CubicEaseInOut;

	public float time = .2f;
	public Vector2 offset = Vector2.zero;
	public float minAlpha = .3f;
	public float maxDiameter = 2.0f;  // Must match the default value of doom shader.

	void Start () {
		MinAlphaId = Shader.PropertyToID("_MinAlpha");
		diameterId = Shader.PropertyToID("_Diameter");
		coordXId = Shader.PropertyToID("_CoordX");
		coordYId = Shader.PropertyToID("_CoordY");
		limitXId = Shader.PropertyToID("_LimitX");
		limitYId = Shader.PropertyToID("_LimitY");
		rect = GetComponent<RectTransform>();
		imagePanel = GetComponent<Image>();
		radialVeil = imagePanel.material;
		
		radialVeil.SetFloat(MinAlphaId, 1.0f);
		radialVeil.SetFloat(diameterId, 2.0f);  // Initial value is the equivalent of none.
		radialVeil.SetFloat(coordXId, .5f);
		radialVeil.SetFloat(coordYId, .5f);
		radialVeil.SetFloat(limitXId, 0f);
		radialVeil.SetFloat(limitYId, 0f);

		// Don't forget to reg
		MAUMessaging.AddListener(GameEvent.HotspotUIStateChange, OnHotspotUIStateChange);
		MAUMessaging.AddListener(GameEvent.HotspotUIRemoved, OnHotspotUIRemoved);
	}

	void OnDestroy()
	{
		// Don't forget to deregister!
		MAUMessaging.RemoveListener(GameEvent.HotspotUIRemoved, OnHotspotUIRemoved);
		MAUMessaging.RemoveListener(GameEvent.HotspotUIStateChange, OnHotspotUIStateChange);
	}

	/// <summary>
	/// Converts the hotspot's anchored position plus offset into a fraction of this rect:
	/// anchoredPosition (200, 100) in an 800 by 400 rect gives (0.25, 0.25).
	/// </summary>
	private Vector2 GetHotspotCoord(MAUHotspotUI hsUI) {
		return new Vector2((hsUI.rect.anchoredPosition.x + offset.x) / rect.GetWidth(),
		                   (hsUI.rect.anchoredPosition.y + offset.y) / rect.GetHeight());
	}

	void Update () {
		ControlAnimation();
	}

	private void ControlAnimation() {
		// Diameter and alpha are written only while their animation is running.
		if (aniDiameter != null && !aniDiameter.IsDone) {
			radialVeil.SetFloat(diameterId, aniDiameter.Value);
		}

		if (aniAlpha != null && !aniAlpha.IsDone) {
			radialVeil.SetFloat(MinAlphaId, aniAlpha.Value);
		}
	
		if (aniPosition != null && !aniPosition.IsDone) {
			if (currentHotspot != null) {
				var targetCoord = GetHotspotCoord(currentHotspot);
				// The animation aims at where the hotspot was when it started; subtracting the
				// drift scaled by ElapsedPerOne bends the path toward where it is now. With
				// EndValue (0.5, 0.5), target (0.6, 0.5), ElapsedPerOne 0.5 and Value (0.4, 0.5),
				// the offset is (-0.05, 0) and the veil goes to (0.45, 0.5).
				var offset = (aniPosition.EndValue - targetCoord) * aniPosition.ElapsedPerOne;
				var newCoord = aniPosition.Value - offset;
				radialVeil.SetFloat(coordXId,
				                    newCoord.x);
				radialVeil.SetFloat(coordYId,
				                    	newCoord.y);
			} else {
				radialVeil.SetFloat(coordXId,
				                    aniPosition.Value.x);
				radialVeil.SetFloat(coordYId,
				                    aniPosition.Value.y);
			}
		} else if (currentHotspot != null) { 
			var coord =  GetHotspotCoord(currentHotspot);
			radialVeil.SetFloat(coordXId,
			                    coord.x);
			radialVeil.SetFloat(coordYId,
			                    coord.y);
		}
	}

	public void SetAnimation(float targetDiameter, Vector2 targetPosition) {
		// Starting from the material's present values lets a new call take over from an animation
		// still in progress without a jump.
		float diameter = radialVeil.GetFloat(diameterId);
		aniDiameter = new MAUAnimatedFloat(diameter, targetDiameter, time, MAUEasingType.Linear) { 
			EasingType = easingType
		};

		var position = new Vector2(radialVeil.GetFloat(coordXId),
		                     				radialVeil.GetFloat(coordYId));
		// Position always eases linearly, while diameter and alpha use easingType, set in the
		// initializers.
		aniPosition = new MAUAnimatedVector2(position, targetPosition, time, MAUEasingType.Linear) { 
			EasingType = MAUEasingType.Linear
		};

		var alpha = minAlpha;
		// Opening to exactly maxDiameter takes the minimum alpha to 1; any other diameter takes it
		// to minAlpha.
		if (targetDiameter == maxDiameter) {
			alpha = 1.0f;
		}

		float minAlpha_ = radialVeil.GetFloat(MinAlphaId);
		aniAlpha = new MAUAnimatedFloat(minAlpha_, alpha, time, MAUEasingType.Linear) { 
			EasingType = easingType
		};
	}

	bool OnHotspotUIStateChange(GameEvent gameEvent, object[] parameters) {
		if (parameters.Length == 2) {
			var hsUI = (MAUHotspotUI) parameters[0];
			// The state arrives boxed as an int and must be unboxed as int before the conversion
			// to the enum.
			var state = (UIElementState) (int) parameters[1];
			switch (state) {
			case UIElementState.Hidden:
				break;

			case UIElementState.Visible:
				break;

			case UIElementState.Showing:
				// The hotspot is recorded even when not Enabled, so a later Show can focus on it.
				currentHotspot = hsUI;
				if (Enabled) {
					SetAnimation(currentHotspot.Hotspot.shadowFocusDiameter,
					             GetHotspotCoord(currentHotspot));
				}
				break;

			case UIElementState.Hidding:
				// Only hiding the hotspot in focus reopens the veil; hiding any other one leaves
				// it as it is.
				if (hsUI == currentHotspot) {
					currentHotspot = null;
					if (Enabled) {
						SetAnimation(maxDiameter, new Vector2(.5f, .5f));
					}
				} 
				break;
			}
		}
	
		return false;
	}

	bool OnHotspotUIRemoved(GameEvent gameEvent, object[] parameters) {
		if (parameters.Length == 1) {
			var hsUI = (MAUHotspotUI) parameters[0];

			if (currentHotspot == hsUI || pendingHotspot == hsUI) {
				currentHotspot = null;
				pendingHotspot = null;
				if (Enabled) {
					SetAnimation(maxDiameter, new Vector2(.5f, .5f));
				}
			}
		}
		
		return false;
	}

	public void SetLimits(float x, float y) {
		radialVeil.SetFloat(limitXId, x);
		radialVeil.SetFloat(limitYId, y);
	}

	public void Hide() {
		// Hide animates regardless of Enabled, back to the open veil centred at (0.5, 0.5).
		SetAnimation(maxDiameter, new Vector2(.5f, .5f));
	}

	public void Show() {
		if (currentHotspot != null) {
			SetAnimation(currentHotspot.Hotspot.shadowFocusDiameter,
			             GetHotspotCoord(currentHotspot));
		}
	}
}
