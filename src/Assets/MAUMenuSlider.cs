/*
 * Horizontal slider whose 0-to-1 value is stored as a point count out of sliderPoints and drawn as
 * a filled zone width plus a handle. The value changes through IncrementValue and DecrementValue
 * or by dragging. OnPressed starts a drag and hides the cursor; then, outside Touch mode, Update
 * turns horizontal mouse movement into value each frame, puts the cursor back at the press
 * position and ends the drag when the left button is released. Focus, press and disable scale the
 * handle and end icons between 0.8 and 1 depending on input mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAUMenuSlider : MAUMenuElement
{
    /// <summary>
    /// Separate from MAUMenuElement.State; CurrentState returns this enum.
    /// </summary>
    public enum State
    {
        Unfocus = 0,
        Focus,
        Pressed,
        Disabled
    }

    public int sliderPointWidth = 24;
    public int sliderPoints = 42;
    public float animationTime = 0.1f;

    public Sprite minValueON = null;
    public Sprite minValueOFF = null;
    public Sprite maxValueON = null;
    public Sprite maxValueOFF = null;

    public Image minValue = null;
    public Image maxValue = null;

    public RectTransform disabledZone80 = null;
    public RectTransform enabledZone80 = null;
    public RectTransform sliderPoint = null;

    private State currentState = State.Unfocus;
    private int currentPoint = 0;
    private float currentValue = 0f;
    /// <summary>
    /// True from OnPressed until the left mouse button is released.
    /// </summary>
    private bool changing = false;
    private bool restoringCursor = false;
    /// <summary>
    /// Position where the drag started; the cursor is returned here each frame while dragging.
    /// </summary>
    private Vector3 mousePosition = Vector3.zero;
    private Vector3 lastMousePosition = Vector3.zero;

    public UnityEngine.EventSystems.EventTrigger.TriggerEvent onValueChanged;

    public State CurrentState
    {
        get { return currentState; }
    }

    public int CurrentPoint
    {
        get { return currentPoint; }
    }

    public float CurrentValue
    {
        get { return currentValue; }
        set
        {
            // Clamped to [0, 1] and rounded to a point: with 42 points, 0.5 gives 21 and 0.99
            // gives 42.
            float valueRounded = value > 1f ? 1f : value < 0f ? 0f : value;

            this.currentValue = valueRounded;
            this.currentPoint = Mathf.RoundToInt(sliderPoints * valueRounded);
            if (currentPoint < 0)
            {
                currentPoint = 0;
            }

            UpdateGraphics();
        }
    }

    public override void Initialize()
    {
        if (!initialized)
        {
            base.Initialize();

            SetElementsScale(0.8f);

            UpdateGraphics();

            initialized = true;
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    private void UpdateGraphics()
    {
        // Filled width is the point count times sliderPointWidth, capped two points short of full:
        // with the defaults, 21 points give 504, while 42 give 1008, capped to 960.
        int widthEnabled = currentPoint != 0 ? currentPoint * sliderPointWidth : 0;
        if (widthEnabled > sliderPointWidth * (sliderPoints - 2))
        {
            widthEnabled = sliderPointWidth * (sliderPoints - 2);
        }
        enabledZone80.sizeDelta = new Vector2(widthEnabled, enabledZone80.sizeDelta.y);
        // The handle sits half a point left of the filled edge; 24 / 2 is integer division, giving
        // 12.
        sliderPoint.anchoredPosition = new Vector2(widthEnabled - sliderPointWidth / 2, 0f);

        // The handle is hidden at point 0 and at the full point count.
        sliderPoint.gameObject.SetActive(currentPoint >= 1 && currentPoint < sliderPoints);

        // An end icon shows its ON sprite only while dragging and only while the point is at that
        // end.
        minValue.sprite = (currentPoint != 0 || !changing) ? minValueOFF : minValueON;
        maxValue.sprite = (currentPoint != sliderPoints || !changing) ? maxValueOFF : maxValueON;
    }

    public override void Update()
    {
        base.Update();

        if (changing && MAUWorld.Instance.InputMode != MAUInputMode.Touch)
        {
            if (restoringCursor)
            {
                restoringCursor = false;
                return;
            }

            // Releasing the button ends the drag: the cursor returns to the press position and
            // reappears, Mouse mode shrinks the elements back, and the redraw turns the end icons
            // off.
            if (!Input.GetMouseButton(0))
            {
                changing = false;
                MAUWorld.Instance.UIController.Cursor.SetPosition(mousePosition);
                MAUSL.CursorShow();

                if (MAUWorld.Instance.InputMode == MAUInputMode.Mouse)
                {
                    SetElementsScale(0.8f);
                }

                UpdateGraphics();
            }
            else
            {
                Vector3 currentMousePosition = MAUInput.mousePosition;
                if (Vector3.Distance(currentMousePosition, mousePosition) > 0.01f)
                {
                    float movementX = currentMousePosition.x - mousePosition.x;

                    // 500 units of horizontal movement span the whole range, so moving 50 to the
                    // right adds 0.1. The cursor is then put back at the press point, so each
                    // frame measures movement from that same point.
                    CurrentValue += movementX / 500f;

                    MAUWorld.Instance.UIController.Cursor.SetPosition(mousePosition);

                    if (onValueChanged != null)
                    {
                        onValueChanged.Invoke(null);
                    }
                }
            }
        }
    }

    private void SetElementsScale(float scale)
    {
        TweenScale.Begin(sliderPoint.gameObject, animationTime, new Vector3(scale, scale, scale));
        TweenScale.Begin(minValue.gameObject, animationTime, new Vector3(scale, scale, scale));
        TweenScale.Begin(maxValue.gameObject, animationTime, new Vector3(scale, scale, scale));
    }

    public void IncrementValue(bool force = false)
    {
        // Steps from the current point, not the raw value: at point 21 of 42 the value becomes
        // 22/42, and past either end the setter clamps, so 43/42 becomes 1.
        CurrentValue = (float)(currentPoint + 1) / (float)sliderPoints;

        // onValueChanged fires only when a gamepad is present or force is true.
        if (MAUGamePad.isGamePadPresent || force)
        {
            if (onValueChanged != null)
            {
                onValueChanged.Invoke(null);
            }
        }
    }

    public void DecrementValue(bool force = false)
    {
        CurrentValue = (float)(currentPoint - 1) / (float)sliderPoints;

        if (MAUGamePad.isGamePadPresent || force)
        {
            if (onValueChanged != null)
            {
                onValueChanged.Invoke(null);
            }
        }
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    public void OnFocus()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }

        Debug.Log("[MAUMenuSlider] OnFocus " + name);

        currentState = State.Focus;

        EffectOnFocus();
    }

    public void OnUnfocus()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }

        Debug.Log("[MAUMenuSlider] OnUnfocus " + name);

        currentState = State.Unfocus;

        EffectOnUnfocus();
    }

    public void OnPressed()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }

        // A press during an ongoing drag is ignored, so the stored press position is kept.
        if (changing)
        {
            return;
        }

        Debug.Log("[MAUMenuSlider] OnPressed " + name);

        currentState = State.Pressed;

        changing = true;
        mousePosition = MAUInput.mousePosition;
        lastMousePosition = mousePosition;
        MAUSL.CursorHide();

        EffectOnPressed();
    }

    public void OnDisabled()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }

        Debug.Log("[MAUMenuButton] OnDisabled " + name);

        currentState = State.Disabled;

        EffectOnDisabled();
    }

    public void EffectOnFocus()
    {
        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
            SetElementsScale(1f);
    }

    public void EffectOnUnfocus()
    {
        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
            SetElementsScale(0.8f);
    }

    public void EffectOnPressed()
    {
        if (MAUWorld.Instance.InputMode == MAUInputMode.Mouse)
            SetElementsScale(1f);
    }

    public void EffectOnDisabled()
    {
        SetElementsScale(0.8f);
    }
}
