/*
 * Turns an object into an animated button. In Start it makes sure the object has a Button and an
 * Animator, and names the Button's animation triggers after the State values. The Animator's
 * states, through MAUUIButtonTextWithButtonsFSM, call OnFocus, OnUnfocus, OnPressed and
 * OnDisabled, which set the current state, tween the scale and raise the matching events. Clicks
 * go from the Button to OnClick and then to onClick. Parameterless callbacks are wrapped, and each
 * wrapper is kept so it can be removed later.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(MAUUITextWithButtons))]
public class MAUUIButtonTextWithButtons : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds of each scale tween.
    /// </summary>
    public float animationTime = 0.1f;
    /// <summary>
    /// Absolute X/Y scale when focused, not a factor of the initial scale: 1.2 gives 1.2 even if
    /// the initial scale was 0.5.
    /// </summary>
    public float animationOverScale = 1.2f;
    public float animationPressedScale = 1.1f;

    public bool m_forcedFocusable = false;

    public EventTrigger.TriggerEvent onClick;
    public EventTrigger.TriggerEvent onFocus;
    public EventTrigger.TriggerEvent onUnfocus;
    public EventTrigger.TriggerEvent onPressed;

    public enum State
    {
        Unfocus,
        Focus,
        Pressed,
        Disabled
    }
    private State currentState;
    public State CurrentState { get { return currentState; } }

    private RectTransform rectTransform;
    /// <summary>
    /// Null until Start runs. Both properties return the same field.
    /// </summary>
    public RectTransform RectTransform
    {
        get
        {
            return rectTransform;
        }
    }
    public RectTransform RectTransformDynamic
    {
        get
        {
            return rectTransform;
        }
    }
    private RectTransform rectTransformOverGO;
    private RectTransform rectTransformButtonRaycastGO;
    private Button button;
    private MAUUITextWithButtons text;
    private Animator animator;
    private Vector3 initialScale;

    /// <summary>
    /// Loaded from Resources at "UI/" plus this name. The controller's trigger names must match the
    /// State names set on the Button.
    /// </summary>
    private string animatorController = "MAUUIButtonTextWithButtonsController";

    /// <summary>
    /// Keeps the wrapper made for each callback. RemoveListener needs that same delegate instance,
    /// because a newly made lambda would not match the one registered.
    /// </summary>
    private Dictionary<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction<BaseEventData>> clickWrappers = new Dictionary<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction<BaseEventData>>();

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        initialScale = rectTransform.localScale;

        if (GetComponent<MAUUIFocusable>() == null)
            gameObject.AddComponent<MAUUIFocusable>();
        // The focusable component is added if missing, then given this button's force setting.
        GetComponent<MAUUIFocusable>().m_force = m_forcedFocusable;

        button = GetComponent<Button>();
        if (button == null)
        {
            button = gameObject.AddComponent<Button>();
        }
        button.interactable = true;
        button.transition = Selectable.Transition.Animation;
        button.animationTriggers.normalTrigger = MAUUIButtonTextWithButtons.State.Unfocus.ToString();
        button.animationTriggers.highlightedTrigger = MAUUIButtonTextWithButtons.State.Focus.ToString();
        button.animationTriggers.pressedTrigger = MAUUIButtonTextWithButtons.State.Pressed.ToString();
        button.animationTriggers.disabledTrigger = MAUUIButtonTextWithButtons.State.Disabled.ToString();
        Navigation nav = new Navigation();
        // Mode None turns off the Selectable's automatic navigation between buttons.
        nav.mode = Navigation.Mode.None;
        button.navigation = nav;

        animator = GetComponent<Animator>();
        if (animator == null)
        {
            animator = gameObject.AddComponent<Animator>();
        }
        animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("UI/" + animatorController);
        animator.avatar = null;
        animator.applyRootMotion = false;
        animator.updateMode = AnimatorUpdateMode.Normal;
        animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;

        // A zero-time tween snaps the scale back to its starting value.
        if (isActiveAndEnabled)
            TweenScale.Begin(gameObject, 0f, initialScale);
        button.onClick.AddListener(delegate { OnClick(); });
    }

    void OnDestroy()
    {
        onClick.RemoveAllListeners();
        if (button != null)
        {
            button.onClick.RemoveAllListeners();
        }
    }

    public void OnClick()
    {
        if (!isActiveAndEnabled)
            return;
        Debug.Log("[MAUUIButtonTextWithButtons] Click sobre boton: " + name);
        if (onClick != null)
        {
            // Listeners get null as their event data.
            onClick.Invoke(null);
        }
    }

    public void OnFocus()
    {
        if (!isActiveAndEnabled)
            return;
        Debug.Log("[MAUUIButtonTextWithButtons] OnFocus " + name);
        currentState = State.Focus;
        // Z stays at the initial value so only the width and height grow.
        TweenScale.Begin(gameObject, animationTime, new Vector3(animationOverScale, animationOverScale, initialScale.z));
        if (onFocus != null)
        {
            onFocus.Invoke(null);
        }
    }

    public void OnUnfocus()
    {
        if (!isActiveAndEnabled)
            return;
        Debug.Log("[MAUUIButtonTextWithButtons] OnUnfocus " + name);
        currentState = State.Unfocus;
        // Returns the button to the scale it had at Start.
        TweenScale.Begin(gameObject, animationTime, initialScale);
        if (onUnfocus != null)
        {
            onUnfocus.Invoke(null);
        }
    }

    public void OnPressed()
    {
        if (!isActiveAndEnabled)
            return;
        Debug.Log("[MAUUIButtonTextWithButtons] OnPressed " + name);
        // Pressing changes the state and raises onPressed but leaves the scale as it is.
        currentState = State.Pressed;
        if (onPressed != null)
        {
            onPressed.Invoke(null);
        }
    }

    public void OnDisabled()
    {
        if (!isActiveAndEnabled)
            return;
        Debug.Log("[MAUUIButtonTextWithButtons] OnDisabled " + name);
        currentState = State.Disabled;
        TweenScale.Begin(gameObject, animationTime, initialScale);
    }

    public void AddOnClickListener(UnityEngine.Events.UnityAction callback)
    {
        if (callback == null)
            return;
        UnityEngine.Events.UnityAction<BaseEventData> wrapper;
        // Adding the same callback again reuses its first wrapper.
        if (!clickWrappers.TryGetValue(callback, out wrapper))
        {
            wrapper = delegate (BaseEventData eventData) { callback(); };
            clickWrappers[callback] = wrapper;
        }
        onClick.AddListener(wrapper);
    }

    public void RemoveOnClickListener(UnityEngine.Events.UnityAction callback)
    {
        UnityEngine.Events.UnityAction<BaseEventData> wrapper;
        if (callback != null && clickWrappers.TryGetValue(callback, out wrapper))
        {
            onClick.RemoveListener(wrapper);
            // The cached wrapper is dropped after a single RemoveListener call.
            clickWrappers.Remove(callback);
        }
    }
}
