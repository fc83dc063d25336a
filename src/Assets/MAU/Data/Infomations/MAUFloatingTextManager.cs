/*
 * Keeps reusable floating text objects in two separate pools, one built from the plain prefab and
 * one from the gradient prefab, and is reached through a static instance set in Awake. ShowText
 * picks a pool by its gradient flag, pops a free text or creates one, and passes the display
 * settings to that text. ReturnFloatingText puts a text back on a free stack, so that a later
 * ShowText can reuse it. HideText and HideAll ask texts to hide, while ResetAll destroys every
 * created text and empties both pools.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MAUFloatingTextManager : MonoBehaviour {

  /// <summary>
  /// Holds whichever manager ran Awake most recently, and is null until one has done so.
  /// </summary>
  private static MAUFloatingTextManager instance;
  public static MAUFloatingTextManager Instance {
    get {
      return instance;
    }
  }

  public Transform floatingTextPrefab;
  public Transform floatingTextGradientPrefab;

  /// <summary>
  /// Every plain text ever created, whether it is showing or free, so HideAll and ResetAll can
  /// reach all of them; the stack below holds only the free ones.
  /// </summary>
  private List<MAUFloatingText> existingTexts = new List<MAUFloatingText>();
  private Stack<MAUFloatingText> availableTexts = new Stack<MAUFloatingText>();

  private List<MAUFloatingText> existingGradientTexts = new List<MAUFloatingText>();
  private Stack<MAUFloatingText> availableGradientTexts = new Stack<MAUFloatingText>();

  #region Initialization / Destruction
  void Awake() {
    instance = this;
  }

  void OnDestroy() {
    ResetAll();
  }
  #endregion

  #region Manage existing texts
  /// <summary>
  /// Popped texts stay in existingTexts, so each instance is listed there exactly once, from the
  /// moment it is created.
  /// </summary>
  private MAUFloatingText GetFloatingText() {
    if (availableTexts.Count > 0) {
      return availableTexts.Pop();
    }
    GameObject text = Instantiate(floatingTextPrefab.gameObject);
    text.transform.SetParent(transform);
    // Resets the scale after parenting under the manager, so a new text starts at unit local scale
    // whatever the parent's scale is.
    text.transform.localScale = Vector3.one;
    MAUFloatingText floatingText = text.GetComponent<MAUFloatingText>();
    existingTexts.Add(floatingText);
    return floatingText;
  }

  private MAUFloatingText GetFloatingText_Gradient() {
    if (availableGradientTexts.Count > 0) {
      return availableGradientTexts.Pop();
    }
    GameObject text = Instantiate(floatingTextGradientPrefab.gameObject);
    text.transform.SetParent(transform);
    text.transform.localScale = Vector3.one;
    MAUFloatingText floatingText = text.GetComponent<MAUFloatingText>();
    existingGradientTexts.Add(floatingText);
    return floatingText;
  }

  /// <summary>
  /// The pool is chosen by the type of the text's Text component, not by the gradient flag used in
  /// ShowText.
  /// </summary>
  public void ReturnFloatingText(MAUFloatingText text) {
    if (text.Text is MAUUITextWithButtons_Gradient) {
      // Skipping a text that is already free stops it being pushed twice, which would let two
      // later ShowText calls get the same object.
      if (!availableGradientTexts.Contains(text)) {
        availableGradientTexts.Push(text);
      }
    } else {
      if (!availableTexts.Contains(text)) {
        availableTexts.Push(text);
      }
    }
  }
  #endregion

  // Show a text
  public MAUFloatingText ShowText(string text,
                                  int posX,
                                  int posY,
                                  MAUFloatingText.TextPivot pivot = MAUFloatingText.TextPivot.LeftUp,
                                  TextAlignment alignment = TextAlignment.Center,
                                  float aniTime = 0.05f,
                                  int? fontSize = null,
                                  float? lineSpacing = null,
                                  bool gradient = false) {
    // Color.white is fully opaque.
    return _ShowText(text, Color.white, posX, posY, pivot, alignment, aniTime, fontSize, lineSpacing, gradient);
  }

  // Show a text
  public MAUFloatingText ShowText(string text,
                                  float alpha, // alpha
                                  int posX,
                                  int posY,
                                  MAUFloatingText.TextPivot pivot = MAUFloatingText.TextPivot.LeftUp,
                                  TextAlignment alignment = TextAlignment.Center,
                                  float aniTime = 0.05f,
                                  int? fontSize = null,
                                  float? lineSpacing = null,
                                  bool gradient = false) {
    // For example, alpha 0.5 gives the colour (1, 1, 1, 0.5).
    return _ShowText(text, new Color(1, 1, 1, alpha), posX, posY, pivot, alignment, aniTime, fontSize, lineSpacing, gradient);
  }

  // Show a color text
  public MAUFloatingText ShowText(string text,
                                  Color color,
                                  int posX,
                                  int posY,
                                  MAUFloatingText.TextPivot pivot = MAUFloatingText.TextPivot.LeftUp,
                                  TextAlignment alignment = TextAlignment.Center,
                                  float aniTime = 0.05f,
                                  int? fontSize = null,
                                  float? lineSpacing = null,
                                  bool gradient = false) {
    return _ShowText(text, color, posX, posY, pivot, alignment, aniTime, fontSize, lineSpacing, gradient);
  }

  /// <summary>
  /// The gradient flag decides which pool the text is drawn from.
  /// </summary>
  private MAUFloatingText _ShowText(string text,
                                  Color color,
                                  int posX,
                                  int posY,
                                  MAUFloatingText.TextPivot pivot = MAUFloatingText.TextPivot.LeftUp,
                                  TextAlignment alignment = TextAlignment.Center,
                                  float aniTime = 0.05f,
                                  int? fontSize = null,
                                  float? lineSpacing = null,
                                  bool gradient = false) {
    // show text
    MAUFloatingText floatingText = gradient ? GetFloatingText_Gradient() : GetFloatingText();
    floatingText.ShowText(text,
                          color,
                          posX,
                          posY,
                          pivot,
                          alignment,
                          aniTime,
                          fontSize,
                          lineSpacing);
    return floatingText;
  }

  #region Hide / reset
  public void HideText(MAUFloatingText floatingText) {
    // A null text is ignored, so callers may pass a handle they never filled.
    if (floatingText == null) {
      return;
    }
    // Always hides over 0.05 seconds, unlike HideAll, which takes the duration as a parameter.
    floatingText.HideText(0.05f, true);
  }

  public void HideAll(float aniTime = 0.05f) {
    // hide all solid text
    foreach (MAUFloatingText existingText in existingTexts) {
      // Only texts that are showing are asked to hide; free pooled texts are left alone.
      if (existingText.IsShowing) {
        existingText.HideText(aniTime, true);
      }
    }

    // hide all gradient text
    foreach (MAUFloatingText existingGradientText in existingGradientTexts) {
      if (existingGradientText.IsShowing) {
        existingGradientText.HideText(aniTime, true);
      }
    }
  }

  /// <summary>
  /// Destroys every created text in both pools and replaces the collections with new empty ones, so
  /// the next ShowText builds fresh instances.
  /// </summary>
  public void ResetAll() {
    availableTexts = new Stack<MAUFloatingText>();
    foreach (MAUFloatingText existingText in existingTexts) {
      // Skips entries that Unity already destroyed, since they compare equal to null.
      if (existingText != null) {
        Destroy(existingText.gameObject);
      }
    }
    existingTexts = new List<MAUFloatingText>();

    availableGradientTexts = new Stack<MAUFloatingText>();
    foreach (MAUFloatingText existingGradientText in existingGradientTexts) {
      if (existingGradientText != null) {
        Destroy(existingGradientText.gameObject);
      }
    }
    existingGradientTexts = new List<MAUFloatingText>();
  }
  #endregion
}
