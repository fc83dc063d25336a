using UnityEngine;
using UnityEngine.UI;

public static class MAUGUIUtils {

  public const float MINI_A_SIZE = 48;
  public static Vector2 MINI_A_SIZE_VECTOR {
    get {
      return new Vector2(MINI_A_SIZE, MINI_A_SIZE);
    }
  }

  public static float GetTextWidth(Text text, int toChar = -1) {
    return GetTextWidth(text, TextAlignment.Left, toChar);
  }

  public static float GetTextWidth(Text text, TextAlignment alignment, int toChar = -1) {
    if (text == null) {
      return 0;
    }

    float textWidth = 0;
    TextGenerator textGenerator = text.cachedTextGenerator;
    UICharInfo[] chars = textGenerator.GetCharactersArray();
    UICharInfo lastChar = new UICharInfo();

    if (alignment == TextAlignment.Left || alignment == TextAlignment.Center) {
      for (int i = 0; i < (toChar >= 0 && toChar < chars.Length ? toChar + 1 : chars.Length); i++) {
        lastChar = chars[i];
        textWidth += lastChar.charWidth;
      }
      textWidth -= lastChar.charWidth / 2f;
      return textWidth * MAUConstants.REFERENCE_RESOLUTION_WIDTH / Screen.width;
    } else {
      for (int i = chars.Length - 2; i >= (toChar >= 0 ? toChar : 0); i--) {
        lastChar = chars[i];
        textWidth += lastChar.charWidth;
      }
      textWidth -= lastChar.charWidth / 2f;
      textWidth = textWidth * MAUConstants.REFERENCE_RESOLUTION_WIDTH / Screen.width;

      return text.rectTransform.sizeDelta.x - textWidth;
    }
  }

  /// <summary>
  /// Calculates an optimal width for a multiline text, based on its longest line
  /// (all lines but the last one).
  /// 
  /// If the last line is shorter than 40% of the longest line, the width is reduced by 5%.
  /// If the last line is longer than 80% of the longest line, the width is increased by 5%.
  /// In both cases false is returned, signalling the caller to recalculate the optimus width
  /// with the adjusted width.
  /// 
  /// A single-line text simply returns the width of all its characters.
  /// </summary>
  /// <param name="text">A multi-lined text.</param>
  /// <param name="optimusWidth">The calculated width.</param>
  /// <returns>True if the width needs no further adjustment.</returns>
  public static bool CalculateMultilineTextOptimusWidth(Text text, out float optimusWidth) {
    optimusWidth = 0;

    if (text == null) {
      return true;
    }

    // text generator and lines
    TextGenerator textGenerator = text.cachedTextGenerator;
    UILineInfo[] lines = textGenerator.GetLinesArray();
    UICharInfo[] chars = textGenerator.GetCharactersArray();

    // the width does not make sense if there are less than two lines
    if (lines.Length > 1) {

      // go through all lines
      float longestWidth = 0;
      for (int i = 0; i < lines.Length - 1; i++) {
        longestWidth = Mathf.Max(longestWidth, GetRangeWidth(chars, lines[i].startCharIdx, lines[i + 1].startCharIdx - 1));
      }

      // last line
      float lastLineWidth = GetRangeWidth(chars, lines[lines.Length - 1].startCharIdx);

      // optimize width
      optimusWidth = CharWidthToScreenWidth(longestWidth);
      if (lastLineWidth / longestWidth < 0.4f) {
        optimusWidth = CharWidthToScreenWidth(longestWidth * 0.95f);
        return false;
      } else if (lastLineWidth / longestWidth > 0.8f) {
        optimusWidth = CharWidthToScreenWidth(longestWidth * 1.05f);
        return false;
      }

      // return original width
      return true;
    }

    optimusWidth = CharWidthToScreenWidth(GetRangeWidth(chars));
    return true;
  }

  private static float GetRangeWidth(UICharInfo[] chars, int begin = 0, int end = -1) {
    float width = 0;

    for (int i = begin; i <= (end < 0 ? chars.Length - 1 : end); ++i) {
      width += chars[i].charWidth;
    }

    return width;
  }

  private static float CharWidthToScreenWidth(float charWidth) {
    return charWidth * MAUConstants.REFERENCE_RESOLUTION_WIDTH / Screen.width;
  }

  public static Vector2 GetSafeAreaPos(Vector2 v) {
    return new Vector2(Mathf.Clamp(v.x, MAUConstants.REFERENCE_RESOLUTION_WIDTH * 0.1f, MAUConstants.REFERENCE_RESOLUTION_WIDTH * 0.9f),
                       Mathf.Clamp(v.y, MAUConstants.REFERENCE_RESOLUTION_HEIGHT * 0.1f, MAUConstants.REFERENCE_RESOLUTION_HEIGHT * 0.9f));
  }
}
