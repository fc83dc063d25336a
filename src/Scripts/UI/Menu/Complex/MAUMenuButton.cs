/*
 * Menu button element that sets up a sibling Unity Button and Animator on first Initialize and
 * drives its own visual state (focus, unfocus, pressed, disabled) with scale tweens. The Button's
 * state transitions fire Animator triggers named after State values. Its onClick reaches OnClick,
 * which runs the click effect, raises the onClick event and tells any button group about the
 * selection. Other components subscribe parameterless callbacks through AddOnClickListener, whose
 * wrappers are kept so they can be removed later. Initialize must run before ButtonEnabled,
 * Interactable, OnShow or the state handlers, which use the button and focusable references it
 * sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MAUMenuButton : MAUMenuElement
{
    public float animationTime = 0.1f;
    /// <summary>
    /// Absolute x/y scale used on focus, not a multiplier of initialScale: with the default 1 and
    /// an initial scale of 2, focusing tweens the button down to 1.
    /// </summary>
    public float animationOverScale = 1;
    /// <summary>
    /// Absolute x/y scale used when pressed, and only in touch input mode.
    /// </summary>
    public float animationPressedScale = 0.9f;

	private string animatorController = "MAUMenuButtonController";
    private State currentState;

    public EventTrigger.TriggerEvent onClick;

    public EventTrigger.TriggerEvent onFocus;

    public EventTrigger.TriggerEvent onUnfocus;

    public EventTrigger.TriggerEvent onPressed;

    private RectTransform rectTransform;
    private Button button;
    private Animator animator;
    protected Vector3 initialScale;
    private MAUMenuButtonGroup buttonGroup;

    public bool isCheckBox;
    public MAUMenuCheckBox checkBox;

    private bool interactable = true;
    private MAUUIFocusable focusable;
    /// <summary>
    /// Keeps each callback's wrapper so RemoveOnClickListener can find the exact delegate that was
    /// added to onClick.
    /// </summary>
    private Dictionary<UnityAction, UnityAction<BaseEventData>> clickListeners = new Dictionary<UnityAction, UnityAction<BaseEventData>>();
    
    
    public State CurrentState
    {
        get { return this.currentState; }
    }

    public RectTransform RectTransform
    {
        get { return this.rectTransform; }
    }

    public virtual RectTransform FinalRectTransform
    {
        get { return this.rectTransform; }
    }

    /// <summary>
    /// The getter reads currentState, so it reports enabled until OnDisabled has actually run. The
    /// setter changes only Button.interactable, not the interactable field, and then reruns OnShow
    /// to pick the state.
    /// </summary>
    public bool ButtonEnabled
    {
        get { return (this.currentState != State.Disabled); }
        set
        {
            this.button.interactable = value;
            OnShow();
        }
    }

    public bool Interactable
    {
        get
        {
            return interactable;
        }
        set
        {
            interactable = value;
            this.button.interactable = interactable;
            OnShow();
        }
    }

    public override void Initialize()
    {
        // The guard keeps repeated calls from adding components, listeners or checkboxes again.
        if (!Initialized)
        {
            this.rectTransform = GetComponent<RectTransform>();
            this.initialScale = this.rectTransform.localScale;

            focusable = GetComponent<MAUUIFocusable>();
            if(focusable == null) { focusable = this.gameObject.AddComponent<MAUUIFocusable>(); }
            
            this.button = this.GetComponent<Button>();
            if (this.button == null)
            {
                this.button = this.gameObject.AddComponent<Button>();
            }
            this.button.interactable = true;
            // With the Animation transition, the Button itself sets the state-named triggers on
            // the Animator configured below.
            this.button.transition = Selectable.Transition.Animation;
            this.button.animationTriggers.normalTrigger = State.Unfocus.ToString();
            this.button.animationTriggers.highlightedTrigger = State.Focus.ToString();
            this.button.animationTriggers.pressedTrigger = State.Pressed.ToString();
            this.button.animationTriggers.disabledTrigger = State.Disabled.ToString();

            // Mode None turns off automatic keyboard or gamepad selection of neighbouring
            // selectables.
            Navigation nav = new Navigation();
            nav.mode = Navigation.Mode.None;
            this.button.navigation = nav;

            this.animator = this.GetComponent<Animator>();
            if (this.animator == null)
            {
                this.animator = this.gameObject.AddComponent<Animator>();
            }
            // Loaded from the Resources path "UI/MAUMenuButtonController".
            this.animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("UI/" + animatorController);
            this.animator.avatar = null;
            this.animator.applyRootMotion = false;
            this.animator.updateMode = AnimatorUpdateMode.Normal;
            this.animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;

            this.button.onClick.AddListener(() => { this.OnClick(); });

            // Only the exact base type sets the flag here; for subclasses it stays false after
            // this method unless they set it.
            if (this.GetType() == typeof(MAUMenuButton))
            {
                this.initialized = true;
            }

            if(isCheckBox){
                // Each initialization creates a new checkbox instance from Resources, with no
                // parent set here; the checkbox is linked back to this button through
                // SetParentButton.
                GameObject checkBoxGO = (GameObject)Instantiate(Resources.Load<GameObject>("UI/Menu/CheckBox"));
                checkBox = checkBoxGO.GetComponent<MAUMenuCheckBox>();
                checkBox.Initialize();    
                checkBox.SetParentButton(this);
            }
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // This also drops callbacks added through AddOnClickListener.
        this.onClick.RemoveAllListeners();

        if (this.button != null)
        {
            this.button.onClick.RemoveAllListeners();
        }
    }

    public virtual void UpdateButtonLanguage(MAULanguage? language = null)
    {
    }

    public override void OnShow()
    {
        base.OnShow();

        // Showing always resets the visual state: unfocused when the Button is interactable,
        // otherwise disabled.
        if(this.button.interactable){
            OnUnfocus();
        }else{
            OnDisabled();
        }
    }

    public virtual void OnClick()
    {
        if (!isActiveAndEnabled) { return; }
        Debug.Log("[MAUMenuButton] Click sobre boton: " + this.name);
        EffectOnClick();
        if (this.onClick != null)
        {
            // The event is raised with null event data; the wrappers from AddOnClickListener
            // ignore it.
            this.onClick.Invoke(null);
        }
        if(this.buttonGroup != null) {
            // Lets the group mark this button, by its Name, as the selected one.
            this.buttonGroup.SetSelected(this.Name);
        }
    }

    public virtual void OnFocus()
    {
        // In touch mode focus is ignored, so the state and scale stay as they were.
        if (!isActiveAndEnabled || MAUWorld.Instance.InputMode == MAUInputMode.Touch) { return; }
        Debug.Log("[MAUMenuButton] OnFocus " + this.name);
        this.currentState = State.Focus;
        if (!this.focusable.enabled) { this.focusable.enabled = true; }
        EffectOnFocus();
        if (isCheckBox){checkBox.EnabledCheckbox = true;}
        if (this.onFocus != null)
        {
            this.onFocus.Invoke(null);
        }
    }

    public virtual void OnUnfocus()
    {
        if (!isActiveAndEnabled) { return; }
        Debug.Log("[MAUMenuButton] OnUnfocus " + this.name);
        this.currentState = State.Unfocus;
        EffectOnUnfocus();
        if (!this.focusable.enabled) { this.focusable.enabled = true; }
        if (isCheckBox){checkBox.EnabledCheckbox = true;}
        if (this.onUnfocus != null)
        {
            this.onUnfocus.Invoke(null);
        }
    }

    public virtual void OnPressed()
    {
        if (!isActiveAndEnabled) { return; }
        Debug.Log("[MAUMenuButton] OnPressed " + this.name);
        this.currentState = State.Pressed;
        EffectOnPressed();
        if(!this.focusable.enabled) { this.focusable.enabled = true; }
        if (isCheckBox){checkBox.EnabledCheckbox = true;}
        if (this.onPressed != null)
        {
            this.onPressed.Invoke(null);
        }
    }

    public virtual void OnDisabled()
    {
        if (!isActiveAndEnabled) { return; }
        Debug.Log("[MAUMenuButton] OnDisabled " + this.name);
        this.currentState = State.Disabled;
        // Disabling the focusable removes the button from focus handling; each of the other state
        // handlers turns it back on.
        this.focusable.enabled = false;
        if (isCheckBox){checkBox.EnabledCheckbox = false;}
        EffectOnDisabled();
    }

    public virtual void EffectOnClick()
    {
    }

    public virtual void EffectOnFocus()
    {
        TweenScale.Begin(this.gameObject, this.animationTime, new Vector3(this.animationOverScale, this.animationOverScale, this.initialScale.z));
    }

    public virtual void EffectOnUnfocus()
    {
        TweenScale.Begin(this.gameObject, this.animationTime, this.initialScale);
    }

    public virtual void EffectOnPressed()
    {
        // Outside touch mode a press leaves the scale unchanged.
        if (MAUWorld.Instance.InputMode == MAUInputMode.Touch) 
        {
            TweenScale.Begin(this.gameObject, this.animationTime, new Vector3(this.animationPressedScale, this.animationPressedScale, this.initialScale.z));
        }
    }

    public virtual void EffectOnDisabled()
    {
        TweenScale.Begin(this.gameObject, this.animationTime, this.initialScale);
    }

    public void AddOnClickListener(UnityAction callback)
    {
        UnityAction<BaseEventData> wrapper;
        // Adding the same callback twice reuses its stored wrapper, so onClick holds it twice
        // under one dictionary entry.
        if (!this.clickListeners.TryGetValue(callback, out wrapper))
        {
            wrapper = (eventData) =>
            {
                callback();
            };
            this.clickListeners[callback] = wrapper;
        }
        this.onClick.AddListener(wrapper);
    }

    public void RemoveOnClickListener(UnityAction callback)
    {
        UnityAction<BaseEventData> wrapper;
        if (this.clickListeners.TryGetValue(callback, out wrapper))
        {
            this.onClick.RemoveListener(wrapper);
            // Dropping the entry after unsubscribing makes a second removal of the same callback
            // do nothing.
            this.clickListeners.Remove(callback);
        }
    }

    public void SetButtonGroup(MAUMenuButtonGroup group)
    {
        buttonGroup = group;
    }
}
