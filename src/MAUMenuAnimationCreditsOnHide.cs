/*
 * Runs the credits window's hide animation as a coroutine while the parent window waits on it. If
 * credits are showing, it fades everything, stops the video and may bring the world veil back.
 * Otherwise it fades the veil out and closes all viewports.
 */
using System.Collections;
using UnityEngine;

public class MAUMenuAnimationCreditsOnHide : MAUMenuAnimation
{
	public float fadeOutTime = 1f;

	public override bool OnHide()
	{
		if(!base.OnHide())
		{
			return false;
		}
		// OnHide returns true at once, and the animation runs over later frames.
		StartCoroutine(ExecuteAnimation());
		return true;
	}

	private IEnumerator ExecuteAnimation()
	{
		// This is registered before the first yield and paired with the DontWaitForMe call at the
		// end.
		menuElement.ParentWindow.WaitForMe(this);
		MAUMenuWindowCredits creditsWindow = menuElement.ParentWindow as MAUMenuWindowCredits;
		if(creditsWindow != null)
		{
			creditsWindow.FadeBorders(0f, 0.5f);
			if(creditsWindow.IsShowingCredits)
			{
				yield return StartCoroutine(creditsWindow.VeilFadeAll(fadeOutTime));
				creditsWindow.StopVideo();
				yield return new WaitForSeconds(0.1f);
				// The veil is not restored while end credits are showing.
				if(!creditsWindow.WindowManager.IsShowingEndCredits)
				{
					MAUWorld.Instance.ShowVeil(0f);
					MAUWorld.Instance.Veil.FadeIn(0.3f);
				}
				yield return new WaitForSeconds(0.3f);
			}
			else // Estamos en el VP de créditos
			{
				MAUWorld.Instance.Veil.FadeOut(0.3f);
				yield return new WaitForSeconds(0.3f);
				yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
				if(!creditsWindow.WindowManager.IsShowingEndCredits)
				{
					MAUWorld.Instance.ShowVeil(0f);
					MAUWorld.Instance.Veil.FadeIn(0.3f);
				}
			}
		}
		menuElement.ParentWindow.DontWaitForMe(this);
	}
}
