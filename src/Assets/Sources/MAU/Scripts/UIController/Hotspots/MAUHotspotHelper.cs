/*
 * A pulsing marker placed over a hotspot by MAUHotspotHelperManager. Show starts its visible
 * animation, and OnEndAnim counts finished runs until the manager's limit removes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAUHotspotHelper : MonoBehaviour
{
	[HideInInspector]
	public MAUHotspotHelperManager m_manager;

	public int m_animTimes;

	public Sprite activeSprite;

	public RectTransform rect;

	public Vector2 offset = new Vector2(0f, 0f);

	private Animator anim;

	private Image image;

	private void Awake()
	{
		anim = GetComponent<Animator>();
		image = GetComponent<Image>();
		rect = GetComponent<RectTransform>();
		rect.SetDefaultScale();
	}

	private void Start()
	{
		image.sprite = activeSprite;
	}

	public void Show()
	{
		anim.SetBool("Visible", true);
	}

	/// <summary>
	/// Anchors default to zero; no bottom-space shift is added here, so callers include it in the
	/// position.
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
		rect.anchoredPosition = position + offset;
	}

	/// <summary>
	/// Needs m_manager set first, which AddHelper does. With the default limit of 2, the second
	/// call destroys the helper.
	/// </summary>
	public void OnEndAnim()
	{
		m_animTimes++;
		if (m_animTimes >= m_manager.m_helperAnimTimes)
		{
			m_manager.RemoveHelper(this);
		}
	}
}
