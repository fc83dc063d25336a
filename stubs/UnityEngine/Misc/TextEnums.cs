// Stand-in for Unity: the text layout enums (TextAlignment, TextAnchor, FontStyle, wrap modes).
namespace UnityEngine
{
	public enum TextAlignment
	{
		Left,
		Center,
		Right
	}

	public enum TextAnchor
	{
		UpperLeft,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5
	}

	public enum FontStyle
	{
		Normal
	}

	public enum HorizontalWrapMode
	{
		Wrap,
		Overflow
	}

	public enum VerticalWrapMode
	{
		Truncate,
		Overflow
	}
}
