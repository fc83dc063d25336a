/*
 * Runs the main pause menu: continue, story board, back to the start screen, and quit with
 * confirmation. Button slide directions alternate over the active buttons and are recomputed on a
 * rebuilding show. Most click handlers ignore input while the world locks input or a window
 * animation runs.
 */
using System.Collections;
using UnityEngine;

public class MAUMenuWindowMain : MAUMenuWindow
{
	public MAUEnableDisableCheckingIncidentImproved webButton;

	public override void Initialize()
	{
		if(!initialized)
		{
			base.Initialize();
			CheckAnimations();
			initialized = true;
		}
	}

	private void CheckAnimations()
	{
		MAUMenuAnimationSlideOnShowHide animation = null;
		int activeElements = 0;
		for(int i = 0; i < focusableElements.elementColumns[0].elements.Length; i++) // Sólo hay una columna, la de los botones
		{
			if(focusableElements.elementColumns[0].elements[i].isActiveAndEnabled)
			{
				animation = focusableElements.elementColumns[0].elements[i].GetComponent<MAUMenuAnimationSlideOnShowHide>();
				if(animation != null)
				{
					// Only active buttons count, so the first visible button slides from the
					// right, the second from the left, and so on.
					animation.animationSide = (activeElements % 2 == 0) ? MAUMenuAnimationSlideOnShowHide.Side.Right : MAUMenuAnimationSlideOnShowHide.Side.Left;
				}
				++activeElements;
			}
		}
	}

	public override void BeforeRebuild()
	{
		base.BeforeRebuild();

		webButton.Check();
	}

	public override void BeforeShow()
	{
		base.BeforeShow();
		if(rebuildOnShow)
		{
			CheckAnimations();
		}
	}

	public override void Show()
	{
		base.Show();
	}

	public override void ShowEnds()
	{
		base.ShowEnds();
		if(MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
		{
			focusableElements.FocusElement(0, 0);
		}
	}

	public override void Hide()
	{
		base.Hide();
	}

	public void OnClickContinueButton()
	{
		if(!MAUWorld.Instance.LockInput && !AnimationInProgress)
		{
			WindowManager.OnButtonClosePressed();
		}
	}

	public void OnClickStoryButton()
	{
		if(!MAUWorld.Instance.LockInput && !AnimationInProgress)
		{
			StartCoroutine(OpenStoryBoard());
		}
	}
		/// <summary>
		/// Hides the menu, waits 0.2 seconds, then opens the story board; input and cursor are
		/// locked first.
		/// </summary>
		IEnumerator OpenStoryBoard()
		{
			MAUSL.LockInputAndHideCursor();
			MAUWorld.Instance.UIController.MenuWindowManager.Hide(true);
			yield return new WaitForSeconds(0.2f);
			MAUWorld.Instance.UIController.ShowStoryBoard();
		}
	public void OnClickMainMenu()
	{
		if(!MAUWorld.Instance.LockInput && !AnimationInProgress)
		{
			MAUWorld.Instance.GoToKickStart();
		}
	}

	public void OnClickExitGame()
	{
		// Input stays locked while the confirmation is open; No unlocks it and Yes quits the
		// application.
		WindowManager.LockInput();
		MAUInfoMsg.ShowMessage("ExitGame", MAUDialogCanvasInfo.InfoType.YES_NO, OnExitGameYesPressed, OnExitGameNoPressed);
	}
		public void OnExitGameYesPressed()
		{
			Application.Quit();
		}

		public void OnExitGameNoPressed()
		{
			WindowManager.UnlockInput();
		}
}
