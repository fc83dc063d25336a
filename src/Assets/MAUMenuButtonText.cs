/*
 * Sets up a text-only menu button and animates its colors. Initialize runs the base setup first,
 * then, once, finds or adds a ContentSizeFitter, Text, MAUUIGradient and Shadow on the same object
 * and configures each, so the label sizes itself to its text and starts with the unfocused
 * gradient colors. UpdateButtonLanguage swaps font and size for a language and reloads the string
 * for scriptGeneralTag, and OnShow calls it with the current language. The Effect overrides tween
 * the gradient's start and end colors toward the white focused pair or the unfocused pair over
 * animationTime.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class MAUMenuButtonText : MAUMenuButton
{
    /// <summary>
    /// Key looked up in the script's general strings to fill the label; when it equals
    /// string.Empty, UpdateButtonLanguage leaves the text unchanged.
    /// </summary>
    public string scriptGeneralTag;

    private Text text = null;
    private Color unfocusedColor = new Color(165f / 255f, 133f / 255f, 117f / 255f, 1f);
    private Color focusedColor = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1f);
    private Color unfocusedEndColor = new Color(242f / 255f, 239f / 255f, 224f / 255f, 1f);
    private Color focusedEndColor = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1f);
    [Range(0.0f, 1.0f)]
    private float shadowAlpha = 0.75f;
    private Vector2 shadowOffset = new Vector2(0f, -2f);

    private ContentSizeFitter sizeFitter = null;
    private MAUUIGradient gradient = null;
    private Shadow shadow = null;

    public string Text
    {
        get { return text.text; }
        set { text.text = value; }
    }

    public override void Initialize()
    {
        base.Initialize();

        // The block runs only while the initialized flag is still false, so repeated calls neither
        // add duplicate components nor reset colors that a tween may have changed.
        if (!initialized)
        {
            sizeFitter = GetComponent<ContentSizeFitter>();
            if (sizeFitter == null)
            {
                sizeFitter = gameObject.AddComponent<ContentSizeFitter>();
            }

            sizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            sizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

            text = GetComponent<Text>();
            if (text == null)
            {
                text = gameObject.AddComponent<Text>();
            }

            // ConfigureText reads ParentWindow.WindowManager, so ParentWindow must already be
            // assigned when Initialize runs; the null material gives the Text its default
            // material.
            ConfigureText(text, null);

            gradient = GetComponent<MAUUIGradient>();
            if (gradient == null)
            {
                gradient = gameObject.AddComponent<MAUUIGradient>();                
            }

            ConfigureGradient(gradient);

            shadow = GetComponent<Shadow>();
            if (shadow == null)
            {
                shadow = gameObject.AddComponent<Shadow>();                
            }

            ConfigureShadow(shadow);

            initialized = true;
        }
    }

    /// <summary>
    /// Builds a child Text that exactly covers this object, using anchors at 0 and 1 with zero size
    /// delta and position, and copies the pivot from this element's RectTransform member.
    /// </summary>
    private Text CreateChildText(string nameGO, Material material)
    {
        GameObject go = new GameObject(nameGO);
        go.transform.SetParent(transform);
        go.transform.localScale = Vector3.one;

        RectTransform rectTransform = go.AddComponent<RectTransform>();
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.pivot = RectTransform.pivot;
        rectTransform.sizeDelta = Vector2.zero;
        rectTransform.anchoredPosition = Vector2.zero;

        Text text = go.AddComponent<Text>();

        ConfigureText(text, material);

        return text;
    }

    private void ConfigureText(Text text, Material material)
    {
        // Font and size are chosen per language by the parent window's manager, so a language
        // switch needs UpdateButtonLanguage to refresh them.
        text.font = ParentWindow.WindowManager.GetLanguageFont(MAUWorld.Instance.LanguageManager.CurrentLanguageEnum);
        text.fontStyle = FontStyle.Normal;
        text.fontSize = ParentWindow.WindowManager.GetLanguageFontSize(MAUWorld.Instance.LanguageManager.CurrentLanguageEnum);
        text.alignment = TextAnchor.MiddleCenter;        
        // Text wraps horizontally and may overflow vertically, and best-fit is off so the font
        // size stays at the per-language value.
        text.horizontalOverflow = HorizontalWrapMode.Wrap;
        text.verticalOverflow = VerticalWrapMode.Overflow;
        text.resizeTextForBestFit = false;
        text.color = Color.white;
        text.material = material;

        text.raycastTarget = true;
    }
    
    private void ConfigureGradient(MAUUIGradient gradient)
    {
        // Radial gradient that keeps the text's own alpha, with offset 0.39, starting from the
        // unfocused pair.
        gradient.GradientType = MAUUIGradient.Type.Radial;
        gradient.m_keepAlpha = true;
        gradient.Offset = 39f / 100f;
        gradient.StartColor = unfocusedColor;
        gradient.EndColor = unfocusedEndColor;
    }

    private void ConfigureShadow(Shadow shadow)
    {
        shadow.effectColor = new Color(0f, 0f, 0f, shadowAlpha);
        shadow.effectDistance = shadowOffset;
        // useGraphicAlpha scales the shadow's 0.75 alpha by the text's alpha, so the shadow fades
        // along with the text.
        shadow.useGraphicAlpha = true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// With a language given, font and size switch to it. With null they stay as they are, and the
    /// string is fetched for CurrentLanguageEnum instead.
    /// </summary>
    public override void UpdateButtonLanguage(MAULanguage? language = null)
    {
        base.UpdateButtonLanguage(language);

        if (language != null)
        {
            text.font = ParentWindow.WindowManager.GetLanguageFont(language.Value);
            text.fontSize = ParentWindow.WindowManager.GetLanguageFontSize(language.Value);
        }

        if (scriptGeneralTag != string.Empty)
        {
            MAULanguage textLanguage = language.HasValue ? language.Value : MAUWorld.Instance.LanguageManager.CurrentLanguageEnum;
            Text = MAUWorld.Instance.Script.GetGeneralStringText(scriptGeneralTag, MAUWorld.Instance.LanguageManager.GetLanguageFromEnum(textLanguage));
        }
    }

    public override void OnShow()
    {
        base.OnShow();

        // Passing the current language explicitly refreshes font and size too, not only the
        // string.
        UpdateButtonLanguage(MAUWorld.Instance.LanguageManager.CurrentLanguageEnum);
    }

    public override void OnClick()
    {
        base.OnClick();

        if (!isActiveAndEnabled)
        {
            return;
        }
    }

    public override void OnFocus()
    {
        base.OnFocus();

        if (!isActiveAndEnabled)
        {
            return;
        }
    }

    public override void OnUnfocus()
    {
        base.OnUnfocus();

        if (!isActiveAndEnabled)
        {
            return;
        }
    }

    public override void OnPressed()
    {
        base.OnPressed();

        if (!isActiveAndEnabled)
        {
            return;
        }
    }

    public override void OnDisabled()
    {
        base.OnDisabled();

        if (!isActiveAndEnabled)
        {
            return;
        }
    }

    public override void EffectOnFocus()
    {
        base.EffectOnFocus();

        TweenStartColorUIGradient.Begin(gameObject, animationTime, focusedColor);
        TweenEndColorUIGradient.Begin(gameObject, animationTime, focusedEndColor);
    }

    public override void EffectOnUnfocus()
    {
        base.EffectOnUnfocus();

        TweenStartColorUIGradient.Begin(gameObject, animationTime, unfocusedColor);
        TweenEndColorUIGradient.Begin(gameObject, animationTime, unfocusedEndColor);
    }

    public override void EffectOnDisabled()
    {
        base.EffectOnDisabled();

        // When Interactable is true, the unfocused colors are tweened with alpha multiplied by 0.2
        // and RGB kept, so alpha 1 becomes 0.2; otherwise the full unfocused colors are used.
        if (Interactable)
        {
            TweenStartColorUIGradient.Begin(gameObject, animationTime, unfocusedColor * new Vector4(1f, 1f, 1f, 0.2f));
            TweenEndColorUIGradient.Begin(gameObject, animationTime, unfocusedEndColor * new Vector4(1f, 1f, 1f, 0.2f));
        }
        else
        {
            TweenStartColorUIGradient.Begin(gameObject, animationTime, unfocusedColor);
            TweenEndColorUIGradient.Begin(gameObject, animationTime, unfocusedEndColor);
        }
    }

    public override void EffectOnPressed()
    {
        base.EffectOnPressed();

        // Pressing highlights the colors only in Touch input mode; in other modes they are left as
        // they are.
        if (MAUWorld.Instance.InputMode == MAUInputMode.Touch)
        {
            TweenStartColorUIGradient.Begin(gameObject, animationTime, focusedColor);
            TweenEndColorUIGradient.Begin(gameObject, animationTime, focusedEndColor);
        }
    }
}
