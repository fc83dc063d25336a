// Stand-in for Unity: UnityEngine.UI.Selectable with ColorBlock, Navigation, AnimationTriggers (held values).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor;
		public Color highlightedColor;
		public Color pressedColor;
		public Color disabledColor;
	}

	[Serializable]
	public struct Navigation
	{
		[Flags]
		public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }

		public Mode mode { get; set; }
	}

	[Serializable]
	public class AnimationTriggers
	{
		public string normalTrigger { get; set; } = "Normal";
		public string highlightedTrigger { get; set; } = "Highlighted";
		public string pressedTrigger { get; set; } = "Pressed";
		public string disabledTrigger { get; set; } = "Disabled";
	}

	// Pointer and selection state; with Transition.Animation each state change sets the matching trigger on the object's Animator.
	public class Selectable : UIBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, ISelectHandler, IDeselectHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		[SerializeField] bool m_Interactable = true;
		[SerializeField] AnimationTriggers m_AnimationTriggers = new AnimationTriggers();
		bool m_PointerInside, m_PointerDown, m_HasSelection;

		public bool interactable
		{
			get { return m_Interactable; }
			// This runs even when the value is unchanged, while Unity's setter does nothing in
			// that case.
			set
			{
				m_Interactable = value;
				if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
					EventSystem.current.SetSelectedGameObject(null);
				UpdateState();
			}
		}

		public Transition transition { get; set; } = Transition.ColorTint;
		public Navigation navigation { get; set; } = new Navigation { mode = Navigation.Mode.Automatic };
		/// <summary>
		/// All four colours are white here, while Unity's default block tints the highlighted,
		/// pressed and disabled states grey.
		/// </summary>
		public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.white };
		public AnimationTriggers animationTriggers { get { return m_AnimationTriggers; } set { m_AnimationTriggers = value; } }

		public virtual bool IsInteractable()
		{
			if (!m_Interactable)
				return false;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
				{
					if (group.enabled && !group.interactable)
						return false;
					if (group.ignoreParentGroups)
						return true;
				}
			return true;
		}

		public virtual void Select()
		{
			if (EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(gameObject);
		}

		public virtual void OnPointerEnter(PointerEventData eventData) { m_PointerInside = true; UpdateState(); }
		public virtual void OnPointerExit(PointerEventData eventData) { m_PointerInside = false; UpdateState(); }

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
				return;
			if (IsInteractable() && navigation.mode != Navigation.Mode.None && EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(gameObject);
			m_PointerDown = true;
			UpdateState();
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
				return;
			m_PointerDown = false;
			UpdateState();
		}

		public virtual void OnSelect(BaseEventData eventData) { m_HasSelection = true; UpdateState(); }
		public virtual void OnDeselect(BaseEventData eventData) { m_HasSelection = false; UpdateState(); }

		protected override void OnEnable() { UpdateState(); }

		protected override void OnDisable()
		{
			m_PointerInside = m_PointerDown = m_HasSelection = false;
		}

		/// <summary>
		/// Only the Animation transition has an effect here, while Unity's Selectable also applies
		/// ColorTint and SpriteSwap to its target graphic.
		/// </summary>
		void UpdateState()
		{
			if (transition != Transition.Animation || !isActiveAndEnabled)
				return;
			string trigger = !IsInteractable() ? m_AnimationTriggers.disabledTrigger
				: m_PointerDown ? m_AnimationTriggers.pressedTrigger
				: m_HasSelection || m_PointerInside ? m_AnimationTriggers.highlightedTrigger
				: m_AnimationTriggers.normalTrigger;
			Animator animator = GetComponent<Animator>();
			if (animator == null || !animator.isActiveAndEnabled || animator.runtimeAnimatorController == null || string.IsNullOrEmpty(trigger))
				return;
			animator.ResetTrigger(m_AnimationTriggers.normalTrigger);
			animator.ResetTrigger(m_AnimationTriggers.highlightedTrigger);
			animator.ResetTrigger(m_AnimationTriggers.pressedTrigger);
			animator.ResetTrigger(m_AnimationTriggers.disabledTrigger);
			animator.SetTrigger(trigger);
		}
	}
}
