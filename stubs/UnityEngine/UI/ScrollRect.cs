// Stand-in for Unity: UnityEngine.UI.ScrollRect (content position and normalized position; a drag moves the content by its delta).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		[SerializeField] RectTransform m_Content;
		[SerializeField] RectTransform m_Viewport;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public Vector2 velocity { get; set; }

		RectTransform ViewRect { get { return m_Viewport != null ? m_Viewport : GetComponent<RectTransform>(); } }

		// 0 at the left/bottom end of the content, 1 at the right/top end; content anchored at its top-left.
		public float horizontalNormalizedPosition
		{
			get
			{
				float hidden = m_Content.rect.width - ViewRect.rect.width;
				return hidden > 0f ? -m_Content.anchoredPosition.x / hidden : 0f;
			}
			set
			{
				float hidden = Mathf.Max(0f, m_Content.rect.width - ViewRect.rect.width);
				m_Content.anchoredPosition = new Vector2(-value * hidden, m_Content.anchoredPosition.y);
			}
		}

		public float verticalNormalizedPosition
		{
			get
			{
				float hidden = m_Content.rect.height - ViewRect.rect.height;
				return hidden > 0f ? 1f - m_Content.anchoredPosition.y / hidden : 1f;
			}
			set
			{
				float hidden = Mathf.Max(0f, m_Content.rect.height - ViewRect.rect.height);
				m_Content.anchoredPosition = new Vector2(m_Content.anchoredPosition.x, (1f - value) * hidden);
			}
		}

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
		}

		public void StopMovement() { velocity = Vector2.zero; }

		/// <summary>
		/// A drag starts here with any pointer button, while Unity's ScrollRect ignores all but the
		/// left button.
		/// </summary>
		public virtual void OnBeginDrag(PointerEventData eventData) { velocity = Vector2.zero; }

		/// <summary>
		/// This adds the raw pointer delta with no clamping, while Unity converts pointer positions
		/// into local space and applies elasticity or clamping at the content bounds.
		/// </summary>
		public virtual void OnDrag(PointerEventData eventData)
		{
			Vector2 delta = eventData.delta;
			if (!m_Horizontal) delta.x = 0f;
			if (!m_Vertical) delta.y = 0f;
			m_Content.anchoredPosition += delta;
		}

		public virtual void OnEndDrag(PointerEventData eventData) { }
	}
}
