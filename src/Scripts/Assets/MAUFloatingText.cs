/*
 * Places a pooled floating text at a point in reference-resolution units, with y treated as
 * growing downwards. Each ShowText overload fixes a colour and calls _ShowText. _ShowText sets the
 * safety margin for the input mode, stores the point and pivot, and passes SetPosition as a
 * callback to the MAUUITextWithButtons on the same object. SetPosition turns the point into the
 * rectangle's corner for the pivot, clamps it inside the margins and flips y for anchoredPosition,
 * and HideText hides the text and by default returns this object to MAUFloatingTextManager.
 */
using UnityEngine;

public class MAUFloatingText : MonoBehaviour
{
    public enum TextPivot { LeftUp, LeftDown, RightUp, RightDown, Center }

    //Text rectTransform
    RectTransform rect;
    public RectTransform Rect { get { return rect; } }

    /// <summary>
    /// Margin kept between the text and the screen edges; _ShowText overwrites it on every show.
    /// </summary>
    public Vector2 safetyZone = new Vector2(20,10);

    //Private variables
    Coroutine showCoroutine;

    MAUUITextWithButtons text;
    public MAUUITextWithButtons Text { get { return text; } }
    int posX;
    int posY;
    TextPivot pivot = TextPivot.Center;

    public bool IsShowing { get { return Text.IsShowing; } }
    public Color color { get { { return Text.color; } } }

    void Awake()
    {
        rect = GetComponent<RectTransform>();

        text = GetComponent<MAUUITextWithButtons>();

    }

    /// <summary>
    /// The horizontal and upper-bound checks keep the whole rectangle inside the margins, but a y
    /// above the top margin becomes the margin minus 10, which is 0 with the default margin of 10.
    /// </summary>
    void SetPosition()
    {
        Vector2 position = GetPivotPosition(posX, posY, pivot);

        if (position.x < safetyZone.x)
            position.x = (int)safetyZone.x;
        else if (position.x > MAUConstants.REFERENCE_RESOLUTION_WIDTH - safetyZone.x - rect.sizeDelta.x)
            position.x = (int)(MAUConstants.REFERENCE_RESOLUTION_WIDTH - safetyZone.x - rect.sizeDelta.x);     

        if (position.y < safetyZone.y)
            position.y = (int)safetyZone.y - 10;
        else if (position.y > MAUConstants.REFERENCE_RESOLUTION_HEIGHT - safetyZone.y - rect.sizeDelta.y)
            position.y = (int)(MAUConstants.REFERENCE_RESOLUTION_HEIGHT - safetyZone.y - rect.sizeDelta.y);
            
        

        // The stored y counts downwards while anchoredPosition counts upwards, hence the negation.
        position.y = -position.y;
        rect.anchoredPosition = position;
    }

    /// <summary>
    /// Returns the rectangle's top-left corner for the pivot; Center centres it horizontally with
    /// its bottom edge at y, so point (500, 400) with a 200 by 50 rect gives (400, 350).
    /// </summary>
    Vector2 GetPivotPosition(int x, int y, TextPivot pivot)
    {
        switch (pivot)
        {
            case TextPivot.LeftUp:
                return new Vector2(x, y);
            case TextPivot.LeftDown:
                return new Vector2(x, y - (int)rect.sizeDelta.y);
            case TextPivot.RightUp:
                return new Vector2(x - (int)rect.sizeDelta.x, y);
            case TextPivot.RightDown:
                return new Vector2(x - (int)rect.sizeDelta.x, y - (int)rect.sizeDelta.y);
            default:
                return new Vector2(x - (int)(rect.sizeDelta.x/2), y - (int)rect.sizeDelta.y);
        }
    }

    /// <summary>
    /// The default pivot here is LeftUp, although the field starts as Center.
    /// </summary>
    public void ShowText(string text, int posX, int posY, TextPivot pivot = TextPivot.LeftUp, TextAlignment alignment = TextAlignment.Center, float aniTime = 0.05f, int? fontSize = null, float? lineSpacing = null)
    {
        _ShowText(text, Color.white, posX, posY, pivot, alignment, aniTime, fontSize, lineSpacing);
    }

    public void ShowText(string text, float alpha, int posX, int posY, TextPivot pivot = TextPivot.LeftUp, TextAlignment alignment = TextAlignment.Center, float aniTime = 0.05f, int? fontSize = null, float? lineSpacing = null)
    {
        _ShowText(text, new Color(1,1,1,alpha), posX, posY, pivot, alignment, aniTime, fontSize, lineSpacing);
    }

    public void ShowText(string text, Color color, int posX, int posY, TextPivot pivot = TextPivot.LeftUp, TextAlignment alignment = TextAlignment.Center, float aniTime = 0.05f, int? fontSize = null, float? lineSpacing = null)
    {
        _ShowText(text, color, posX, posY, pivot, alignment, aniTime, fontSize, lineSpacing);
    }

    void _ShowText(string text, Color color, int posX, int posY, TextPivot pivot = TextPivot.LeftUp, TextAlignment alignment = TextAlignment.Center, float aniTime = 0.05f, int? fontSize = null, float? lineSpacing = null)
    {
        // In gamepad mode each margin is half the gap between the reference resolution and the
        // safe area, keeping the text inside the safe area.
        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
            safetyZone = (new Vector2(MAUConstants.REFERENCE_RESOLUTION_WIDTH, MAUConstants.REFERENCE_RESOLUTION_HEIGHT) - MAUResolutionManager.safeAreaSize) / 2;
        else
            safetyZone = new Vector2(20, 10);


        this.posX = posX;
        // Half of the extra bottom space is subtracted from the requested y before positioning.
        this.posY = posY - MAUResolutionManager.HalfExtraBottomSpace;
        this.pivot = pivot;

        // SetPosition is handed over as a callback rather than called here, so clamping uses the
        // rect's size when that callback runs; a null fontSize falls back to the language's
        // floating-text size.
        Text.ShowText(text, color, alignment, aniTime, SetPosition, fontSize == null ? MAUWorld.Instance.UIController.GetLanguageFontSizeFloatingText() : fontSize, lineSpacing);
    }

    public void HideText(float aniTime = 0.05f, bool returnToPool = true)
    {
        Text.HideText(aniTime);

        // Passing returnToPool false hides the text but lets the caller keep this object.
        if (returnToPool)
            MAUFloatingTextManager.Instance.ReturnFloatingText(this);
    }
}
