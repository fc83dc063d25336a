/*
 * Fades a UI element's alpha in on show and out on hide, after an optional delay and along a
 * configurable curve. Each run registers with the parent window so that the window waits until the
 * fade ends, then releases it.
 */
using System.Collections;
using UnityEngine;

public class MAUMenuAnimationFadeOnShowHide : MAUMenuAnimation
{
	public float		onShowAnimationTime	= 0.5f;
	public float		onHideAnimationTime	= 0.5f;
	public float		onShowAnimationDelay;
	public float		onHideAnimationDelay;
	public AnimationCurve onShowCurve		= AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public AnimationCurve onHideCurve		= AnimationCurve.Linear(0f, 0f, 1f, 1f);

	private TweenAlphaUI tween;

	public override void Initialize()
	{
		if(!Initialized)
		{
			// establecemos invisible la imagen que está animando
			UnityEngine.UI.Image image = GetComponent<UnityEngine.UI.Image>();
			if(image != null)
			{
				// Multiplying by (1,1,1,0) zeroes only alpha, so the image starts hidden until the
				// first show.
				image.color *= new Vector4(1,1,1,0);
			}
			base.Initialize();
		}
	}

	public override bool OnShow()
	{
		if(!base.OnShow())
		{
			return false;
		}
		StartCoroutine(ExecuteAnimation(true));
		return true;
	}

	public override bool OnHide()
	{
		if(!base.OnHide())
		{
			return false;
		}
		StartCoroutine(ExecuteAnimation(false));
		return true;
	}

	private IEnumerator ExecuteAnimation(bool showing)
	{
		menuElement.ParentWindow.WaitForMe(this);
		if(showing)
		{
			if(onShowAnimationDelay > 0f)
			{
				yield return new WaitForSeconds(onShowAnimationDelay);
			}
		}
		else
		{
			if(onHideAnimationDelay > 0f)
			{
				yield return new WaitForSeconds(onHideAnimationDelay);
			}
		}
		if(tween != null)
		{
			// Resets the start alpha of an earlier tween so the new fade starts fully hidden or
			// fully shown.
			tween.from = showing ? 0.0f : 1.0f;
		}
		tween = TweenAlphaUI.Begin(gameObject, showing ? onShowAnimationTime : onHideAnimationTime, showing ? 1.0f : 0.0f);
		tween.animationCurve = showing ? onShowCurve : onHideCurve;
		// Polls each frame until the tween disables itself on completion.
		while(tween.enabled)
		{
			yield return null;
		}
		Destroy(tween);
		menuElement.ParentWindow.DontWaitForMe(this);
	}
}
