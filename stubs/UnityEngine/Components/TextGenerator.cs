// Stand-in for Unity: TextGenerator, UICharInfo, UILineInfo (text laid out with one width per character, wrapped at spaces).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct UICharInfo
	{
		public Vector2 cursorPos;
		public float charWidth;
	}

	public struct UILineInfo
	{
		public int startCharIdx;
		public int height;
		public float topY;
	}

	public class TextGenerator
	{
		readonly List<UICharInfo> m_Chars = new List<UICharInfo>();
		readonly List<UILineInfo> m_Lines = new List<UILineInfo>();

		public int lineCount { get { return m_Lines.Count; } }
		public int characterCount { get { return m_Chars.Count; } }

		public UICharInfo[] GetCharactersArray() { return m_Chars.ToArray(); }
		public UILineInfo[] GetLinesArray() { return m_Lines.ToArray(); }

		// Lays out text with charWidth per character; a line breaks at '\n' or at the last space before maxWidth (0 = no wrapping).
		internal void Populate(string text, float charWidth, float maxWidth)
		{
			m_Chars.Clear();
			m_Lines.Clear();
			int lineStart = 0, lastSpace = -1;
			float x = 0f, y = 0f;
			m_Lines.Add(new UILineInfo { startCharIdx = 0, height = (int)(charWidth * 2f), topY = 0f });
			for (int i = 0; i < text.Length; i++)
			{
				if (maxWidth > 0f && text[i] != '\n' && x + charWidth > maxWidth && lastSpace > lineStart)
				{
					lineStart = lastSpace + 1;
					x = (i - lineStart) * charWidth;
					y -= charWidth * 2f;
					m_Lines.Add(new UILineInfo { startCharIdx = lineStart, height = (int)(charWidth * 2f), topY = y });
				}
				m_Chars.Add(new UICharInfo { cursorPos = new Vector2(x, y), charWidth = text[i] == '\n' ? 0f : charWidth });
				x += charWidth;
				if (text[i] == ' ')
					lastSpace = i;
				if (text[i] == '\n')
				{
					lineStart = i + 1;
					lastSpace = -1;
					x = 0f;
					y -= charWidth * 2f;
					m_Lines.Add(new UILineInfo { startCharIdx = lineStart, height = (int)(charWidth * 2f), topY = y });
				}
			}
		}
	}
}
