// Stand-in for Unity: UnityEngine.UI.Graphic and MaskableGraphic (colour, material, raycast target; nothing drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Color m_Color = Color.white;
		[SerializeField] protected Material m_Material;
		[SerializeField] bool m_RaycastTarget = true;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		/// <summary>
		/// This gives null when no material is set, while Unity falls back to the default UI
		/// material.
		/// </summary>
		public virtual Material material { get { return m_Material; } set { m_Material = value; } }
		public virtual Texture mainTexture { get { return null; } }

		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }

		public virtual void SetNativeSize() { }
		public virtual void SetVerticesDirty() { }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
