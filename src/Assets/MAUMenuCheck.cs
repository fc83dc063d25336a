/*
 * Check mark that attaches to a MAUMenuButton and cross-fades two images as that button gains and
 * loses focus. Initialize stores the original parent, hides both images and creates the two
 * listener delegates once. ChangeParentButton then unsubscribes from and leaves any previous
 * button, moves under the new button's FinalRectTransform and subscribes. Initialize must run
 * before ChangeParentButton, since the delegates and rectTransform are null until then.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class MAUMenuCheck : MAUMenuElement
{
    public Image imageNormal = null;
    public Image imageFocus = null;

    public float animationTime = 0.1f;
    public float animationOverScale = 1f;
    public float animationPressedScale = 0.9f;
    public Vector2 positionOffset = new Vector2(0f, 0f);

    private MAUMenuElement.State currentState = MAUMenuElement.State.Disabled;
    private RectTransform rectTransform = null;
    private Transform defaultParent = null;
    private MAUMenuButton parentButton = null;

    private UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> OnFocus = null;
    private UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> OnUnfocus = null;

    public MAUMenuElement.State CurrentState
    {
        get { return currentState; }
    }

    public RectTransform RectTransform
    {
        get { return rectTransform; }
    }

    public override void Initialize()
    {
        if (!Initialized)
        {
            // Parent to return to whenever the check detaches from a button.
            defaultParent = base.transform.parent;

            rectTransform = GetComponent<RectTransform>();
            rectTransform.localScale = Vector3.one;

            Disabled();

            // Kept in fields so RemoveListener receives the same delegate instances that
            // AddListener registered; a new lambda would not match, and the old button would keep
            // driving this check.
            OnFocus = (a) => { Focus(); };
            OnUnfocus = (a) => { Unfocus(); };

            initialized = true;
        }
    }

    public void ChangeParentButton(MAUMenuButton parent)
    {
        if (parentButton != null)
        {
            parentButton.onFocus.RemoveListener(OnFocus);
            parentButton.onUnfocus.RemoveListener(OnUnfocus);
            transform.SetParent(defaultParent);
            parentButton = null;
        }

        if (parent != null)
        {
            parentButton = parent;
            transform.SetParent(parentButton.FinalRectTransform.transform); ;
            // Positioned at positionOffset relative to its anchors inside the button.
            rectTransform.anchoredPosition = Vector2.zero + positionOffset;
            rectTransform.localScale = Vector3.one;

            parentButton.onFocus.AddListener(OnFocus);
            parentButton.onUnfocus.AddListener(OnUnfocus);
            Unfocus();
        }
        else
        {
            // With no button, the check fades out.
            Disabled();
        }
    }

    public override void OnHide()
    {
        base.OnHide();

        Disabled();
    }

     
    public void Focus()
    {
        Debug.Log("[MAUMenuCheck] OnFocus");

        TweenAlphaUI.Begin(imageNormal.gameObject, animationTime, 0f);
        // The focus image fades in over 0.75 of animationTime (0.075 s with the default 0.1),
        // while the normal image fades out over the full time.
        TweenAlphaUI.Begin(imageFocus.gameObject, animationTime * 0.75f, 1f);

        currentState = MAUMenuElement.State.Focus;
    }

    public void Unfocus()
    {
        Debug.Log("[MAUMenuCheck] OnUnfocus");

        TweenAlphaUI.Begin(imageNormal.gameObject, animationTime * 0.75f, 1f);
        TweenAlphaUI.Begin(imageFocus.gameObject, animationTime, 0f);

        currentState = MAUMenuElement.State.Unfocus;
    }

    public void Pressed()
    {
        Debug.Log("[MAUMenuCheck] OnPressed");

        // Only the state changes; neither image is tweened.
        currentState = MAUMenuElement.State.Pressed;
    }

    public void Disabled()
    {
        Debug.Log("[MAUMenuCheck] OnDisabled");

        TweenAlphaUI.Begin(imageNormal.gameObject, animationTime, 0f);
        TweenAlphaUI.Begin(imageFocus.gameObject, animationTime, 0f);


        currentState = MAUMenuElement.State.Disabled;
    }
}
