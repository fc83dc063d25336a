/*
 * Shows a 3D web viewport once the window has finished appearing, hiding the close button
 * meanwhile. Its foreground starts transparent and fades in after the viewport opens; closing the
 * viewport raises the veil and triggers the back action.
 */
using System.Collections;
using UnityEngine;

public class MAUMenuWindowWeb : MAUMenuWindow
{
	// Para el fade out
	private GameObject foreground;

	public override void Initialize()
	{
		if(!initialized)
		{
			base.Initialize();
		}
	}

	public override void Show()
	{
		base.Show();
		WindowManager.HideButtonClose(true);
	}

	public override void ShowEnds()
	{
		base.ShowEnds();
		MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds,		OnViewportClosed,	true);
		MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds,		OnViewportOpened,	true);
		MAUViewport3D vp = MAUSL.OpenViewport("Web_VP") as MAUViewport3D;
		// Para el fade out
		foreground = vp.transform.GetChild(2).GetChild(0).gameObject;
		if(foreground != null)
		{
			foreground.GetComponent<MeshRenderer>().material.color *= new Vector4(1,1,1,0);
		}
	}

	// Para el fade out
	private bool OnViewportOpened(GameEvent gameEvent, object[] param)
	{
		StartCoroutine(WebFadeIn());
		return false;
	}

	// Para el fade out
	private IEnumerator WebFadeIn()
	{
		// Waits 0.5 seconds after the open animation, then fades alpha to 1 over 1.5 seconds.
		yield return new WaitForSeconds(0.5f);

		if(foreground != null)
		{
			TweenAlpha.Begin(foreground, 1.5f, 1);
		}
	}

	public override void Hide()
	{
		base.Hide();
	}

	private bool OnViewportClosed(GameEvent gameEvent, object[] param)
	{
		MAUWorld.Instance.ShowVeil(0f);
		WindowManager.OnButtonBackPressed();
		return false;
	}
}
