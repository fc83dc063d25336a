/*
 * Slides a menu element's RectTransform between its resting position and a point one full
 * reference-screen width or height away, on show and on hide. OnShow and OnHide start the
 * ExecuteAnimation coroutine only when the base class accepts the transition, and the coroutine
 * keeps the parent window waiting until the position tween ends. showingPosition is captured in
 * Initialize or rebuilt by Reset, and hiddenPosition is recomputed from it at the start of every
 * run, so the resting position must be set before the first show.
 */
using UnityEngine;
using System.Collections;

public class MAUMenuAnimationSlideOnShowHide : MAUMenuAnimation
{
    public enum Side {Left, Right, Up, Down}

    public float onShowAnimationTime = 0.5f;
    public float onHideAnimationTime = 0.5f;

    public Side animationSide;

    public float onShowAnimationDelay;

    public float onHideAnimationDelay;

    public AnimationCurve onShowCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public AnimationCurve onHideCurve = AnimationCurve.Linear(0, 0, 1, 1);

    private Vector3 showingPosition;
    private Vector3 hiddenPosition;

    /// <summary>
    /// Captures the resting anchoredPosition only while Initialized is false, so later calls leave
    /// it unchanged.
    /// </summary>
    public override void Initialize()
    {
        if (!Initialized && this.rectTransform != null)
        {
            showingPosition = this.rectTransform.anchoredPosition;
        }
    }

    /// <summary>
    /// Rebuilds the resting position with x forced to 0 and the current y kept, e.g. anchored (150,
    /// -80) becomes (0, -80); an inactive object keeps its previous value.
    /// </summary>
    public void UpdateShowingPosition()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        showingPosition = new Vector3(0, this.rectTransform.anchoredPosition.y, 0);
    }

    public override bool OnShow()
    {
        if (!base.OnShow())
        {
            return false;
        }
        StartCoroutine(this.ExecuteAnimation(true));
        return true;
    }

    public override bool OnHide()
	{
        if (!base.OnHide())
        {
            return false;
        }
        StartCoroutine(this.ExecuteAnimation(false));
        return true;
	}

    /// <summary>
    /// A show first snaps the element to its hidden spot so it slides in from off-screen, while a
    /// hide starts from wherever the element currently is.
    /// </summary>
    private IEnumerator ExecuteAnimation(bool showing)
    {
        this.menuElement.ParentWindow.WaitForMe(this);
        CalculateHiddenPosition();
        if (showing)
        {
            this.rectTransform.anchoredPosition = this.hiddenPosition;
        }
        if (showing)
        {
            if (onShowAnimationDelay > 0.0f)
            {
                yield return new WaitForSeconds(onShowAnimationDelay);
            }
        }
        else
        {
            if (onHideAnimationDelay > 0.0f)
            {
                yield return new WaitForSeconds(onHideAnimationDelay);
            }
        }
        // The tween targets the hidden point on hide and the resting point on show; the loop below
        // checks once per frame and releases the window only when the tween component is no longer
        // enabled.
        TweenPosition tween = TweenPosition.Begin(this.gameObject, (!showing ? onHideAnimationTime : onShowAnimationTime), (!showing ? hiddenPosition : showingPosition));
        tween.animationCurve = (!showing ? onHideCurve : onShowCurve);
        while (tween.enabled)
        {
            yield return null;
        }
        this.menuElement.ParentWindow.DontWaitForMe(this);
    }

    /// <summary>
    /// Offsets the resting position by one reference width or height, e.g. resting (0, 200) with
    /// Side.Down gives (0, 200 - REFERENCE_RESOLUTION_HEIGHT); without a RectTransform the previous
    /// hiddenPosition is kept.
    /// </summary>
    private void CalculateHiddenPosition()
    {
        if (this.rectTransform == null)
        {
            return;
        }

        Vector3 result = showingPosition;

        switch (animationSide)
        {
            case Side.Left:
                result += new Vector3(-MAUConstants.REFERENCE_RESOLUTION_WIDTH, 0, 0);
                break;

            case Side.Right:
                result += new Vector3(MAUConstants.REFERENCE_RESOLUTION_WIDTH, 0, 0);
                break;

            case Side.Up:
                result += new Vector3(0, MAUConstants.REFERENCE_RESOLUTION_HEIGHT, 0);
                break;

            case Side.Down:
                result += new Vector3(0, -MAUConstants.REFERENCE_RESOLUTION_HEIGHT, 0);
                break;
        }

        this.hiddenPosition = result;
    }

    public override void Reset()
    {
        base.Reset();
        UpdateShowingPosition();
    }
}
