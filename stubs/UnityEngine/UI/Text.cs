// Stand-in for Unity: UnityEngine.UI.Text (holds its text and style; sizes estimated from length and fontSize).
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		// Width of one character, as a share of fontSize, in the stand-in's estimate.
		internal const float CharWidthFactor = 0.5f;

		[SerializeField] string m_Text = "";
		TextGenerator m_Generator;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public bool supportRichText { get; set; } = true;
		public bool resizeTextForBestFit { get; set; }
		public bool alignByGeometry { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }

		float WrapWidth { get { return horizontalOverflow == HorizontalWrapMode.Wrap && rectTransform != null ? rectTransform.rect.width : 0f; } }

		// Lines and characters as laid out in the rect's width.
		public TextGenerator cachedTextGenerator
		{
			get
			{
				if (m_Generator == null)
					m_Generator = new TextGenerator();
				m_Generator.Populate(m_Text, fontSize * CharWidthFactor, WrapWidth);
				return m_Generator;
			}
		}

		public virtual float preferredWidth
		{
			get
			{
				float width = 0f;
				// Rich-text tags count as characters here; Unity's measurement skips them.
				foreach (string line in m_Text.Split('\n'))
					width = Mathf.Max(width, line.Length * fontSize * CharWidthFactor);
				return width;
			}
		}

		public virtual float preferredHeight
		{
			get
			{
				return cachedTextGenerator.lineCount * fontSize * lineSpacing;
			}
		}
	}
}
