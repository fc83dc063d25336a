/*
 * Draws a four-bar border over whichever RectTransform it is attached to. Every LateUpdate it
 * converts that target's world position to reference-resolution coordinates and copies the
 * target's size. AttachTo and Dettach change the target. SetColor then sets the bars' alpha to 1
 * or 0, depending on whether a target is showing at that moment.
 */
using UnityEngine;

public class MAUStoryBoardFrame : MonoBehaviour {
	public UnityEngine.UI.Image up;
	public UnityEngine.UI.Image down;
	public UnityEngine.UI.Image left;
	public UnityEngine.UI.Image right;
	public Canvas canvas;
	public Color color = Color.white;
	private RectTransform parent;
	private RectTransform rect;

	/// <summary>
	/// When false, AttachTo does nothing and the current target stays.
	/// </summary>
	private bool ENABLED = true;

	public RectTransform frameMask;

	void Awake() {
		rect = GetComponent<RectTransform>();
		SetColor(color);
	}

	public bool IsShowing {
		get {
			return parent != null && parent.gameObject.activeInHierarchy;
		}
	}

	/// <summary>
	/// Running in LateUpdate lets the border follow size and position changes made in the same
	/// frame's Update.
	/// </summary>
	public void LateUpdate () {
		if(IsShowing) {
			UpdateSize();
		}
	}

	private void UpdateSize() {
		Vector2 screenpos;

		screenpos = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, this.parent.position);
		// Scales screen pixels to the reference resolution: on a 3840-wide screen with a 1920
		// reference, x 1000 becomes 500.
		screenpos.x = screenpos.x * MAUConstants.REFERENCE_RESOLUTION_WIDTH / Screen.width; 
		screenpos.y = screenpos.y * MAUConstants.REFERENCE_RESOLUTION_HEIGHT / Screen.height; 
		screenpos.x = screenpos.x * MAUResolutionManager.aspectRatioFromReferenceResolution.x;
		screenpos.y = screenpos.y * MAUResolutionManager.aspectRatioFromReferenceResolution.y;
		screenpos.y -= MAUResolutionManager.BottomSpace;
		this.rect.anchoredPosition = screenpos;

		this.rect.sizeDelta = parent.sizeDelta;
		// Bar thickness scales with the target's width: 12 units at 1056 wide, 6 at 528.
		var frameWidth = 12 * parent.sizeDelta.x / 1056f;
		var halfFrameWidth = frameWidth / 2;

		// Each bar is stretched along its edge by zeroing the offsets on that axis. It is then
		// moved half its thickness: the top bar down, the bottom up, the left right and the right
		// left.
		up.rectTransform.offsetMin = new Vector2(0, up.rectTransform.offsetMin.y);
		up.rectTransform.offsetMax = new Vector2(0, up.rectTransform.offsetMax.y);
		up.rectTransform.sizeDelta = new Vector2(up.rectTransform.sizeDelta.x, frameWidth);
		up.rectTransform.anchoredPosition = new Vector2(up.rectTransform.anchoredPosition.x, -halfFrameWidth);

		down.rectTransform.offsetMin = new Vector2(0, down.rectTransform.offsetMin.y);
		down.rectTransform.offsetMax = new Vector2(0, down.rectTransform.offsetMax.y);
		down.rectTransform.sizeDelta = new Vector2(down.rectTransform.sizeDelta.x, frameWidth);
		down.rectTransform.anchoredPosition = new Vector2(down.rectTransform.anchoredPosition.x, halfFrameWidth);

		left.rectTransform.offsetMin = new Vector2(left.rectTransform.offsetMin.x, 0);
		left.rectTransform.offsetMax = new Vector2(left.rectTransform.offsetMax.x, 0);
		left.rectTransform.sizeDelta = new Vector2(frameWidth, left.rectTransform.sizeDelta.y);
		left.rectTransform.anchoredPosition = new Vector2(halfFrameWidth, left.rectTransform.anchoredPosition.y);

		right.rectTransform.offsetMin = new Vector2(right.rectTransform.offsetMin.x, 0);
		right.rectTransform.offsetMax = new Vector2(right.rectTransform.offsetMax.x, 0);
		right.rectTransform.sizeDelta = new Vector2(frameWidth, right.rectTransform.sizeDelta.y);
		right.rectTransform.anchoredPosition = new Vector2(-halfFrameWidth, right.rectTransform.anchoredPosition.y);

		if(frameMask!=null) {
			rect.anchoredPosition -= frameMask.anchoredPosition - new Vector2(0f,MAUResolutionManager.HalfExtraBottomSpace);
		}
	}

	public void SetColor(Color? c = null) {
		Color next = c ?? color;
		// Alpha follows IsShowing, so the border becomes visible only when a target is set and
		// active.
		next.a = (!IsShowing) ? 0 : 1;
		up.color = next;
		down.color = next;
		left.color = next;
		right.color = next;
	}

	public void AttachTo(GameObject parent) {
		if(!ENABLED) {
			return;
		}
		if(parent == null || parent.GetComponent<RectTransform>()==null) {
			this.parent = null;
		} else {
			this.parent = parent.GetComponent<RectTransform>();
		}
		SetColor();
	}

	public void AttachTo(Component component) {
		AttachTo(component.gameObject);
		// FadeOut tweens the bars to alpha 1 and FadeIn tweens them to 0. Time 0 makes the border
		// fully visible at once.
		FadeOut(0f);
	}

	public void Dettach() {
		// The cast picks the GameObject overload. A bare null would match both AttachTo overloads
		// and not compile.
		AttachTo((GameObject) null);
	}

	public void FadeIn(float time) {
		TweenAlphaUI.Begin(up.gameObject, time, 0f);
		TweenAlphaUI.Begin(down.gameObject, time, 0f);
		TweenAlphaUI.Begin(left.gameObject, time, 0f);
		TweenAlphaUI.Begin(right.gameObject, time, 0f);
	}

	public void FadeOut(float time) {
		TweenAlphaUI.Begin(up.gameObject, time, 1f);
		TweenAlphaUI.Begin(down.gameObject, time, 1f);
		TweenAlphaUI.Begin(left.gameObject, time, 1f);
		TweenAlphaUI.Begin(right.gameObject, time, 1f);
	}
}
