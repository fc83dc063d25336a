// Stand-in for Unity: UnityEngine.UI.Image (holds its sprite and fill values).
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		[SerializeField] Sprite m_Sprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Type type { get; set; }
		public bool preserveAspect { get; set; }
		public bool fillClockwise { get; set; } = true;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		float m_FillAmount = 1f;

		/// <summary>
		/// With no sprite this gives null, while Unity's Image falls back to its material's texture
		/// or the white texture.
		/// </summary>
		public override Texture mainTexture { get { return m_Sprite != null ? m_Sprite.texture : null; } }

		public override void SetNativeSize()
		{
			Sprite s = m_Sprite;
			if (s != null && rectTransform != null)
				rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}
	}
}
