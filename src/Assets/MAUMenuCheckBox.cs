/*
 * Drives a checkbox that sits on a menu button, showing one of four images by animating their
 * alpha according to whether it is checked and whether the button is focused. Initialize must run
 * first: it caches the RectTransform and builds the listener delegates that SetParentButton later
 * registers on the parent button's focus, unfocus, pressed and click events. From then on, the
 * button's events drive Focus, Unfocus, Pressed and Click. Click toggles the checked value and
 * reports it through onValueChanged. OnHide and the EnabledCheckbox setter share the same images
 * and the selected flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAUMenuCheckBox : MAUMenuElement
{
    /// <summary>
    /// Signature of the callback raised by Click with the new checked value.
    /// </summary>
    public delegate void OnValueChanged(bool value);

    public Image unselectedUnfocus = null;
    public Image unselectedFocus = null;
    public Image selectedUnfocus = null;
    public Image selectedFocus = null;

    /// <summary>
    /// Fade duration passed to the alpha tweens; images that fade in use 0.75 of it, so 0.1 becomes
    /// 0.075.
    /// </summary>
    public float animationTime = 0.1f;
    public float animationOverScale = 1f;
    public float animationPressedScale = 0.9f;
    public Vector2 positionOffset = new Vector2(0f, 0f);

    private MAUMenuElement.State currentState = MAUMenuElement.State.Disabled;
    private RectTransform rectTransform = null;
    private Transform defaultParent = null;
    private MAUMenuButton parentButton = null;

    /// <summary>
    /// Kept in fields so that the same delegate instances built in Initialize are the ones handed
    /// to the parent button's events.
    /// </summary>
    private UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> OnFocus = null;
    private UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> OnUnfocus = null;
    private UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> OnPressed = null;
    private UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> OnClick = null;

    private bool selected = false;
    private bool enabledCheckbox = true;

    public OnValueChanged onValueChanged = null;

    public MAUMenuElement.State CurrentState
    {
        get { return currentState; }
    }

    public RectTransform RectTransform
    {
        get { return rectTransform; }
    }

    public bool Selected
    {
        get { return selected; }
        // Setting this does not touch the images; they only reflect the new value at the next
        // Focus, Unfocus, Pressed or Click.
        set { selected = value; }
    }

    public bool EnabledCheckbox
    {
        get { return enabledCheckbox; }
        set
        {
            // Images are only changed when the value actually flips; the flag is stored either
            // way.
            if (value != enabledCheckbox)
            {
                if (value)
                {
                    // Re-enabling shows the unfocused image for the current checked value,
                    // whatever state the checkbox was in before.
                    Unfocus();
                }
                else
                {
                    // When disabled, the focus images go to zero alpha and both unfocus images go
                    // to 0.1 alpha, each with a zero duration.
                    TweenAlphaUI.Begin(unselectedFocus.gameObject, 0f, 0f);
                    TweenAlphaUI.Begin(selectedFocus.gameObject, 0f, 0f);
                    TweenAlphaUI.Begin(unselectedUnfocus.gameObject, 0f, 0.1f);
                    TweenAlphaUI.Begin(selectedUnfocus.gameObject, 0f, 0.1f);
                }
            }

            enabledCheckbox = value;
        }
    }

    public override void Initialize()
    {
        if (!Initialized)
        {
            defaultParent = base.transform.parent;

            rectTransform = GetComponent<RectTransform>();
            rectTransform.localScale = Vector3.one;

            // Starts with every image faded out until a parent button is assigned.
            Disabled();

            OnFocus = (a) => { Focus(); };
            OnUnfocus = (a) => { Unfocus(); };
            OnPressed = (a) => { Pressed(); };
            OnClick = (a) => { Click(); };

            initialized = true;
        }
    }

    public void SetParentButton(MAUMenuButton parent)
    {
        parentButton = parent;
        // Requires Initialize to have run, since rectTransform and the listener fields are still
        // null before it.
        transform.SetParent(parentButton.FinalRectTransform.transform); ;
        rectTransform.anchoredPosition = Vector2.zero + positionOffset;
        rectTransform.localScale = Vector3.one;

        parentButton.onFocus.AddListener(OnFocus);
        parentButton.onUnfocus.AddListener(OnUnfocus);
        parentButton.onPressed.AddListener(OnPressed);
        parentButton.onClick.AddListener(OnClick);

        // Shows the unfocused image that matches the current checked value as soon as the checkbox
        // is attached.
        Unfocus();
    }

    public override void OnHide()
    {
        base.OnHide();

        Disabled();
    }

    public void Focus()
    {
        Debug.Log("[MAUMenuCheckBox] OnFocus");

        TweenAlphaUI.Begin(unselectedUnfocus.gameObject, animationTime, 0f);
        TweenAlphaUI.Begin(selectedUnfocus.gameObject, animationTime, 0f);
        // Each pair is exclusive: with selected false, unselectedFocus targets 1 and selectedFocus
        // targets 0.
        TweenAlphaUI.Begin(unselectedFocus.gameObject, animationTime * 0.75f, !selected ? 1f : 0f);
        TweenAlphaUI.Begin(selectedFocus.gameObject, animationTime * 0.75f, !selected ? 0f : 1f);

        currentState = MAUMenuElement.State.Focus;
    }

    public void Unfocus()
    {
        Debug.Log("[MAUMenuCheckBox] OnUnfocus");

        TweenAlphaUI.Begin(unselectedFocus.gameObject, animationTime, 0f);
        TweenAlphaUI.Begin(selectedFocus.gameObject, animationTime, 0f);
        TweenAlphaUI.Begin(unselectedUnfocus.gameObject, animationTime * 0.75f, !selected ? 1f : 0f);
        TweenAlphaUI.Begin(selectedUnfocus.gameObject, animationTime * 0.75f, !selected ? 0f : 1f);

        currentState = MAUMenuElement.State.Unfocus;
    }

    public void Pressed()
    {
        Debug.Log("[MAUMenuCheckBox] OnPressed");

        // Only the focus images are changed here; the unfocus images keep whatever alpha Focus
        // gave them.
        TweenAlphaUI.Begin(unselectedFocus.gameObject, animationTime, !selected ? 1f : 0f);
        TweenAlphaUI.Begin(selectedFocus.gameObject, animationTime, !selected ? 0f : 1f);

        currentState = MAUMenuElement.State.Pressed;
    }

    public void Disabled()
    {
        Debug.Log("[MAUMenuCheckBox] OnDisabled");

        TweenAlphaUI.Begin(unselectedFocus.gameObject, animationTime, 0f);
        TweenAlphaUI.Begin(selectedFocus.gameObject, animationTime, 0f);
        TweenAlphaUI.Begin(unselectedUnfocus.gameObject, animationTime, 0f);
        TweenAlphaUI.Begin(selectedUnfocus.gameObject, animationTime, 0f);

        currentState = MAUMenuElement.State.Disabled;
    }

    public void Click()
    {
        // A disabled checkbox ignores clicks, so neither the value nor the callback changes.
        if (!enabledCheckbox)
        {
            return;
        }

        // Toggles before updating the images, so with selected false this shows selectedFocus at 1
        // and unselectedFocus at 0, then reports true.
        selected = !selected;

        // Los estados pressed y focused deberian ser el mismo.
        TweenAlphaUI.Begin(unselectedFocus.gameObject, animationTime, !selected ? 1f : 0f);
        TweenAlphaUI.Begin(selectedFocus.gameObject, animationTime, !selected ? 0f : 1f);

        if (onValueChanged != null)
        {
            onValueChanged(selected);
        }
    }
}
