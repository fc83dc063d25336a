/*
 * Renders a UI string in which tags such as <ButtonAccept> are drawn as inline button icons.
 * SetText rewrites each tag to " <c> ", where c is a one-character code, then turns the code into
 * a space and records its character index. The measuring Text on this object gets that plain
 * string, while the shadow and visible child Texts get the same string with the bracketed slot
 * made fully transparent. ShowText picks the font settings, then a coroutine sets the text, waits
 * one frame, fades the text in and places pooled Image icons at widths measured at the recorded
 * indices. HideText stops any pending show and fades out the text and the icons.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This text type will allow you to add special buttons as icons
/// All you need to do is put the button name (example: <ButtonAccept>) inside the text
/// </summary>
public class MAUUITextWithButtons : MonoBehaviour {
    /// <summary>
    /// The enum names are the words written between angle brackets in the source text, matched
    /// exactly or in full upper case. Enum.GetValues returns them in value order, so tags are
    /// processed and drawn in this order, not in order of appearance.
    /// </summary>
    private enum ButtonTags {
        ButtonAccept = 1,
        ButtonCancel = 2,
        ButtonCharacterViewport = 3,
        ButtonChangeCharacter = 4,
        ButtonL1 = 5,
        ButtonR1 = 6,
        ButtonLPad = 7,
        ButtonRPad = 8,
        ButtonL2 = 9,
        ButtonR2 = 10,
        ButtonDPad = 11,
        LeftClick = 12,
        IconSearch = 13,
        IconTalk = 14,
        RightClick = 15

    }
    /// <summary>
    /// Three Text components stay in step: refText (on this object) is only used to measure glyph
    /// positions, shadow and text are the rendered copies.
    /// </summary>
    private RectTransform rect;
    private Text refText;
    private Text text;
    private Text shadow;

    private Coroutine showCoroutine;
    private bool showing;

    /// <summary>
    /// Chooses the big language font size instead of the small one in _ShowText.
    /// </summary>
    [HideInInspector] public bool isHeader;

    public bool IsShowing { get { return showing; } }

    private Transform buttonIcons;
    /// <summary>
    /// Kept in sync by the FontSize setter because DrawIcons uses it to offset icons vertically.
    /// </summary>
    private int fontSize = 40;
    private int iconSize = 48;
    /// <summary>
    /// Fraction of fontSize that icons are pushed down by; DrawIcons overwrites it from the UI
    /// controller on every draw.
    /// </summary>
    private float iconsYPos = 0.25f;

    /// <summary>
    /// Stored so DrawIcons measures widths with the same alignment that the Texts use.
    /// </summary>
    private TextAlignment m_currentAlignment;
    /// <summary>
    /// Shared by HideText, _ShowText, DrawIcons and HideIcons; a value of exactly 0 makes icon
    /// alpha change at once as well as through the tween.
    /// </summary>
    private float animationTime;

    /// <summary>
    /// Every icon ever created by GetIcon; it only grows, and HideIcons copies all of it back into
    /// availableIcons.
    /// </summary>
    private List<Image> existingIcons = new List<Image>();
    private Stack<Image> availableIcons = new Stack<Image>();

    /// <summary>
    /// Rebuilt by FindPositions on every SetText; each entry's charPosition indexes the string
    /// given to refText.
    /// </summary>
    private List<IconInfo> iconsToDraw = new List<IconInfo>();
    /// <summary>
    /// Only its alpha is used, as the target alpha of drawn icons.
    /// </summary>
    private Color showColor = Color.white;

    private struct IconInfo {
        public ButtonTags tag;
        public int charPosition;

        public IconInfo(ButtonTags tag, int charPosition) {
            this.tag = tag;
            this.charPosition = charPosition;
        }
    }

    /// <summary>
    /// Replaces the code character inside "&lt;c&gt;", so refText lays out a one-character slot
    /// that MAUGUIUtils.GetTextWidth can measure.
    /// </summary>
    private char defaultChar = ' ';

    /// <summary>
    /// These read the visible child Text, so Text returns the string with the transparent colour
    /// tags inserted by SetText.
    /// </summary>
    public float alpha { get { return text.color.a; } }
    public Color color { get { return text.color; } }
    public Text UIText { get { return text; } }
    public string Text { get { return text.text; } }

    public TextAlignment Alignment { set { SetTextAlignment(value); } }
    /// <summary>
    /// Font, FontSize and LineSpacing are set on all three Texts so refText's measured layout
    /// matches what is rendered.
    /// </summary>
    public Font Font {
        set {
            refText.font = value;
            text.font = value;
            shadow.font = value;
        }
    }
    public int FontSize {
        set {
            fontSize = value;
            refText.fontSize = value;
            text.fontSize = value;
            shadow.fontSize = value;
        }
    }
    public float LineSpacing {
        set {
            refText.lineSpacing = value;
            text.lineSpacing = value;
            shadow.lineSpacing = value;
        }
    }

    /// <summary>
    /// Child order is required: 0 is the shadow Text, 1 the visible Text, 2 the icon container; a
    /// different hierarchy breaks every later call.
    /// </summary>
    private void Awake() {
        rect = GetComponent<RectTransform>();
        refText = GetComponent<Text>();
        shadow = transform.GetChild(0).GetComponent<Text>();
        text = transform.GetChild(1).GetComponent<Text>();
        buttonIcons = transform.GetChild(2);

        refText.fontSize = fontSize;
        text.fontSize = fontSize;
        shadow.fontSize = fontSize;

        // Processes whatever text refText held at load, then hides everything instantly with a
        // zero-time fade.
        SetText(refText.text);
        SetTextAlignment(TextAlignment.Center);

        Hide(0f);
    }

    //Converts <ButtonTag> into a char and then finds its position on the string
    //each button char will be replaced by the "defaultChar" so it can easily be found by unity's textbox width.
    private void SetText(string text) {
        // Order matters: FindPositions looks only for "<c>" codes, so the named tags must already
        // be converted.
        ButtonsToNumbers(ref text);
        FindPositions(ref text);
        refText.text = text;
        // The slot becomes "<color=#00000000>< ></color>" in the rendered copies, so the brackets
        // take up the same space as in refText but cannot be seen beneath the icon.
        string searchStr = "<" + defaultChar + ">";
        string replaceStr = "<color=#00000000>" + searchStr + "</color>";
        this.text.text = text.Replace(searchStr, replaceStr);
        this.shadow.text = text.Replace(searchStr, replaceStr);

    }

    private void DrawIcons() {
        // Y is -(fontSize * iconsYPos): with fontSize 40 and 0.25 the icon sits 10 units below the
        // anchor.
        iconsYPos = MAUWorld.Instance.UIController.GetLanguageFontTextIconsYPos();
        foreach (IconInfo iconInfo in iconsToDraw) {
            //finds the position of the icon in absolute terms
            float width = MAUGUIUtils.GetTextWidth(refText, m_currentAlignment, iconInfo.charPosition);
            Texture2D texture = GetButtonTexture(iconInfo.tag);
            // A tag with no texture for the current input mode (for example any tag in Touch mode)
            // gets no icon; its slot stays as transparent brackets.
            if (texture == null)
                continue;
            Image icon = GetIcon(texture);
            icon.GetComponent<RectTransform>().anchoredPosition = new Vector2(width, -(fontSize * iconsYPos));
            // GetIcon has just zeroed the alpha, so with no animation time the alpha is set to the
            // target directly before the tween starts.
            if (this.animationTime == 0)
                icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, showColor.a);
            TweenAlphaUI.Begin(icon.gameObject, this.animationTime, showColor.a);
        }

    }

    //Finds all "buttons" inside the string ( they look like this: "<ButtonAccept>"
    //and replaces each char by defaultChar and saves its position
    private void FindPositions(ref string text) {
        // Works on a StringBuilder so single characters can be overwritten in place; the length
        // never changes, so recorded indices stay valid. Example: "Press <ButtonAccept>" became
        // "Press  <0> ", the '0' at index 8 is recorded and turned into a space.
        iconsToDraw.Clear();
        StringBuilder str = new StringBuilder(text);
        foreach (ButtonTags tag in System.Enum.GetValues(typeof(ButtonTags))) {
            // Tests the original string, which is fine because replacing codes of one tag never
            // adds codes of another.
            if (text.Contains("<" + ButtonTagToChar(tag) + ">"))
                FindPositionsOfType(ref str, tag);
        }
        text = str.ToString();
    }

    /// <summary>
    /// A code character only counts when it sits directly between '&lt;' and '&gt;'; a '0'
    /// elsewhere in the text is left alone, but a literal "&lt;0&gt;" typed in the text is treated
    /// as an icon too.
    /// </summary>
    private void FindPositionsOfType(ref StringBuilder str, ButtonTags tag) {
        char aChar = ButtonTagToChar(tag);
        for (int i = 0; i < str.Length; i++) {
            if (str[i] == aChar) {
                if (i > 0 && i < str.Length - 1 && str[i - 1] == '<' && str[i + 1] == '>') {
                    iconsToDraw.Add(new IconInfo(tag, i));
                    str[i] = defaultChar;
                }
            }
        }
    }

    /// <summary>
    /// The enum has only three members, and all three Texts get the same anchor.
    /// </summary>
    private void SetTextAlignment(TextAlignment alignment) {
        m_currentAlignment = alignment;
        switch (alignment) {
            case TextAlignment.Left: {
                    text.alignment = TextAnchor.MiddleLeft;
                    shadow.alignment = TextAnchor.MiddleLeft;
                    refText.alignment = TextAnchor.MiddleLeft;
                    break;
                }
            case TextAlignment.Center: {
                    text.alignment = TextAnchor.MiddleCenter;
                    shadow.alignment = TextAnchor.MiddleCenter;
                    refText.alignment = TextAnchor.MiddleCenter;
                    break;
                }
            case TextAlignment.Right: {
                    text.alignment = TextAnchor.MiddleRight;
                    shadow.alignment = TextAnchor.MiddleRight;
                    refText.alignment = TextAnchor.MiddleRight;
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// delay is passed straight to TweenColorUIText.Begin as its time argument; the shadow fades to
    /// transparent black.
    /// </summary>
    protected virtual void Hide(float delay) {
        TweenColorUIText.Begin(text.gameObject, delay, Color.clear);
        TweenColorUIText.Begin(shadow.gameObject, delay, new Color(0, 0, 0, 0f));

        showing = false;
    }

    /// <summary>
    /// The visible text's alpha is zeroed first so it fades in from transparent to color; the
    /// shadow becomes black with the same target alpha.
    /// </summary>
    protected virtual void Show(float delay, Color color) {
        text.color = color * new Vector4(1, 1, 1, 0);
        TweenColorUIText.Begin(text.gameObject, delay, color);
        TweenColorUIText.Begin(shadow.gameObject, delay, new Color(0, 0, 0, color.a));

        showing = true;
    }

    public void ShowText(string text, TextAlignment alignment = TextAlignment.Center, float aniTime = 0.05f, OnSetTextPosition setTextPositionFunc = null, int? fontSize = null, float? lineSpacing = null) {
        this._ShowText(text,Color.white, alignment, aniTime, setTextPositionFunc, fontSize, lineSpacing);
    }

    public void ShowText(string text, float alpha, TextAlignment alignment = TextAlignment.Center, float aniTime = 0.05f, OnSetTextPosition setTextPositionFunc = null, int? fontSize = null, float? lineSpacing = null) {
        this._ShowText(text, new Color(1,1,1,alpha), alignment, aniTime, setTextPositionFunc, fontSize, lineSpacing);
    }

    public void ShowText(string text, Color color, TextAlignment alignment = TextAlignment.Center, float aniTime = 0.05f, OnSetTextPosition setTextPositionFunc = null, int? fontSize = null, float? lineSpacing = null) {
        this._ShowText(text, color, alignment, aniTime, setTextPositionFunc, fontSize, lineSpacing);
    }

    /// <summary>
    /// A non-null fontSize overrides the language size chosen from isHeader, and lineSpacing falls
    /// back to 1.25.
    /// </summary>
    private void _ShowText(string text, Color color, TextAlignment alignment = TextAlignment.Center, float aniTime = 0.05f, OnSetTextPosition setTextPositionFunc = null, int? fontSize = null, float? lineSpacing = null) {
        Font = MAUWorld.Instance.UIController.GetLanguageFont();
        FontSize = this.isHeader ? MAUWorld.Instance.UIController.GetLanguageFontSizeBig() : MAUWorld.Instance.UIController.GetLanguageFontSizeSmall();

        if (fontSize != null)
            FontSize = fontSize.Value;

        LineSpacing = lineSpacing != null ? lineSpacing.Value : 1.25f;

        // With an animation the old text is cleared instantly so the fade starts from nothing;
        // with aniTime 0 the old text is replaced without hiding first.
        if (aniTime > 0f) {
            HideText(0);
        }

        // Must come after HideText(0), which sets animationTime to 0.
        this.animationTime = aniTime;
        // Stopping a pending show keeps two coroutines from drawing icons into the same pool.
        if (showCoroutine != null)
            StopCoroutine(showCoroutine);
        this.showColor = color;
        showCoroutine = StartCoroutine(ShowTextCoroutine(text, alignment, aniTime, showColor, setTextPositionFunc));
    }

    public delegate void OnSetTextPosition();

    /// <summary>
    /// color is a copy of showColor, so the tween target of this run is fixed even if showColor
    /// changes later.
    /// </summary>
    private IEnumerator ShowTextCoroutine(string text, TextAlignment alignment, float aniTime, Color color, OnSetTextPosition setTextPositionFunc = null) {
        //shows text
        SetText(text);
        SetTextAlignment(alignment);
        // Without this wait, setTextPositionFunc and GetTextWidth would see last frame's layout
        // and icons would land at the wrong widths.
        yield return null; //wait at least one frame so unity can
                           //update all text attibutes (text size, position,etc)
        if (setTextPositionFunc != null) {
            setTextPositionFunc();
        }
        //Enables UI tweens
        Show(aniTime, color);

        //Deals with icon buttons
        HideIcons();
        DrawIcons();

        // Clearing the handle tells later ShowText or HideText calls there is nothing to stop.
        showCoroutine = null;
    }

    /// <summary>
    /// Stopping the coroutine prevents a show that is still waiting its frame from fading the text
    /// back in or drawing icons after the hide.
    /// </summary>
    public void HideText(float aniTime = 0.05f) {
        // Set before HideIcons so icons fade out over the same time as the text.
        this.animationTime = aniTime;
        if (showCoroutine != null) {
            StopCoroutine(showCoroutine);
            showCoroutine = null;
        }
        Hide(aniTime);

        //hides all icons
        HideIcons();
    }

    //Converts <ButtonAccept> to <0> for example
    private void ButtonToNumber(ref string text, ButtonTags buttonTag) {
        // Builds "<ButtonAccept>" from the enum name, then its upper-case form; each match becomes
        // " <0> " with a space added on either side, so the icon slot is set apart from nearby
        // words. Any other casing stays as plain text.
        string searchStr = "<" + buttonTag + ">";
        if (text.Contains(searchStr)) {
            string replaceStr = " <" + ButtonTagToChar(buttonTag) + "> ";
            text = text.Replace(searchStr, replaceStr);
        }
        searchStr = searchStr.ToUpper();
        if (text.Contains(searchStr)) {
            string replaceStr = " <" + ButtonTagToChar(buttonTag) + "> ";
            text = text.Replace(searchStr, replaceStr);
        }
    }

    private void ButtonsToNumbers(ref string text) {
        foreach (ButtonTags tag in System.Enum.GetValues(typeof(ButtonTags)))
            ButtonToNumber(ref text, tag);
    }

    /// <summary>
    /// Loads the texture through Resources every time it is called. Mouse mode maps only the two
    /// click tags and the two Icon tags; GamePad mode maps only the Button tags, treating an
    /// unknown pad type (None) like Xbox; Touch mode maps nothing. Every unmapped case returns
    /// null.
    /// </summary>
    private Texture2D GetButtonTexture(ButtonTags buttonTag) {
        Texture2D texture = null;

        switch (MAUWorld.Instance.InputMode) {
            case MAUInputMode.Mouse: {
                    switch (buttonTag) {
                        case ButtonTags.LeftClick:
                            texture = Resources.Load<Texture2D>("UI/Buttons/MOUSE_LClick");
                            break;
                        case ButtonTags.RightClick:
                            texture = Resources.Load<Texture2D>("UI/Buttons/MOUSE_RClick");
                            break;
                            //Hacked some new icons into here
                        case ButtonTags.IconSearch:
                            texture = Resources.Load<Texture2D>("UI/Interface/IconSearch");
                            break;
                        case ButtonTags.IconTalk:
                            texture = Resources.Load<Texture2D>("UI/Interface/IconTalk");
                            break;
                    }
                    break;
                }
            case MAUInputMode.GamePad: {
                    switch (MAUGamePad.currentGamepadType) {
                        case MAUGamePad.MAUGamePadType.None:
                        case MAUGamePad.MAUGamePadType.Xbox: {
                                switch (buttonTag) {
                                    case ButtonTags.ButtonAccept:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/XBO_A");
                                        break;
                                    case ButtonTags.ButtonCancel:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/XBO_B");
                                        break;
                                    case ButtonTags.ButtonCharacterViewport:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/XBO_Y");
                                        break;
                                    case ButtonTags.ButtonChangeCharacter:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/XBO_X");
                                        break;
                                    case ButtonTags.ButtonL1:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/XBO_L1");
                                        break;
                                    case ButtonTags.ButtonR1:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/XBO_R1");
                                        break;
                                    case ButtonTags.ButtonLPad:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/XBO_LPAD");
                                        break;
                                    case ButtonTags.ButtonRPad:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/XBO_RPAD");
                                        break;
                                    case ButtonTags.ButtonL2:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/XBO_L2");
                                        break;
                                    case ButtonTags.ButtonR2:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/XBO_R2");
                                        break;
                                    case ButtonTags.ButtonDPad:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/XBO_DPAD");
                                        break;
                                }
                                break;
                            }
                        case MAUGamePad.MAUGamePadType.PS4: {
                                switch (buttonTag) {
                                    case ButtonTags.ButtonAccept:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/PS4_X");
                                        break;
                                    case ButtonTags.ButtonCancel:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/PS4_CIRCLE");
                                        break;
                                    case ButtonTags.ButtonCharacterViewport:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/PS4_TRIANGLE");
                                        break;
                                    case ButtonTags.ButtonChangeCharacter:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/PS4_SQUARE");
                                        break;
                                    case ButtonTags.ButtonL1:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/PS4_L1");
                                        break;
                                    case ButtonTags.ButtonR1:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/PS4_R1");
                                        break;
                                    case ButtonTags.ButtonLPad:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/PS4_LPAD");
                                        break;
                                    case ButtonTags.ButtonRPad:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/PS4_RPAD");
                                        break;
                                    case ButtonTags.ButtonL2:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/PS4_L2");
                                        break;
                                    case ButtonTags.ButtonR2:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/PS4_R2");
                                        break;
                                    case ButtonTags.ButtonDPad:
                                        texture = Resources.Load<Texture2D>("UI/Buttons/PS4_DPAD");
                                        break;
                                }
                                break;
                            }
                    }
                    break;
                }
            case MAUInputMode.Touch: {
                    break;
                }
        }
        return texture;
    }

    /// <summary>
    /// Each tag gets its own code character; FindPositionsOfType relies on these being distinct.
    /// </summary>
    private char ButtonTagToChar(ButtonTags buttonTag) {
        switch (buttonTag) {
            case ButtonTags.ButtonAccept:
                return '0';
            case ButtonTags.ButtonCancel:
                return '1';
            case ButtonTags.ButtonCharacterViewport:
                return '2';
            case ButtonTags.ButtonChangeCharacter:
                return '3';
            case ButtonTags.ButtonL1:
                return '4';
            case ButtonTags.ButtonR1:
                return '5';
            case ButtonTags.ButtonLPad:
                return '6';
            case ButtonTags.ButtonRPad:
                return '7';
            case ButtonTags.ButtonL2:
                return '8';
            case ButtonTags.ButtonR2:
                return '9';
            case ButtonTags.ButtonDPad:
                return 'a';
            case ButtonTags.LeftClick:
                return 'f';
            case ButtonTags.IconSearch:
                return 'c';
            case ButtonTags.IconTalk:
                return 'd';
            case ButtonTags.RightClick:
                return 'e';
            default:
                return '?';
        }
    }

    /// <summary>
    /// Takes an icon from the pool, or creates one under the icon container and registers it in
    /// existingIcons.
    /// </summary>
    private Image GetIcon(Texture2D texture) {
        Image img = null;
        RectTransform rect = null;
        //get from availbles
        if (availableIcons.Count > 0) {
            img = availableIcons.Pop();
            rect = img.GetComponent<RectTransform>();
        } else {
            //if not available, create one
            GameObject go = new GameObject("ButtonIcon");
            img = go.AddComponent<Image>();
            img.preserveAspect = true;
            img.raycastTarget = false;
            go.transform.SetParent(buttonIcons);
            go.transform.localScale = Vector3.one;
            rect = go.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(0, 0);
            existingIcons.Add(img);
        }
        // A new Sprite is built from the texture on every call, centred on its pivot.
        img.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        // The icon box is iconSize square; preserveAspect fits non-square textures inside it.
        rect.sizeDelta = new Vector2(iconSize, iconSize);
        // Starts the icon invisible, keeping its RGB, so DrawIcons fades it in.
        img.color = img.color * new Vector4(1, 1, 1, 0);

        return img;
    }

    public void HideIcons() {
        // Clearing first and then pushing every icon makes the pool hold each existing icon
        // exactly once, whatever was popped before.
        availableIcons.Clear();
        foreach (var icon in existingIcons) {
            // With no animation time the alpha is also zeroed directly, not just through the
            // tween.
            if (animationTime == 0)
                icon.color = icon.color * new Vector4(1, 1, 1, 0);
            TweenAlphaUI.Begin(icon.gameObject, this.animationTime, 0);
            availableIcons.Push(icon);
        }
    }

}
