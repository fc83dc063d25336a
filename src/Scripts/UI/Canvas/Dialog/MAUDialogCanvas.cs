using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Balloon to show a dialog text
/// </summary>
public class MAUDialogCanvas : MonoBehaviour {

	public Canvas dialogCanvas;

	public Text text;

	public Image imageBalloon;

	/// <summary>
	/// Rect transform of the balloon, to adjust position and size
	/// </summary>
	public RectTransform balloonRectTransform;

	/// <summary>
	/// Contiene el lementos de layout para calcular el alto y acho de la burbuja y adaptarlos a las medidas del fondo
	/// </summary>
	public LayoutElement layoutElement;

	/// <summary>
	/// Default size of the balloon canvas if the text is small
	/// </summary>
	public Vector2 defautBalloonSize = new Vector2(800.0f, 200.0f);

	/// <summary>
	/// Minimal size for a balloon
	/// </summary>
	public float minimumBalloonWidth;

	/// <summary>
	/// Padding of the text respect the balloon background
	/// </summary>
	public Vector2 padding = new Vector2(80.0f, 50.0f);

	/// <summary>
	/// Minimal line height of a line of text. This is for control multi-line text size and resize the backgorund and text position depending on this
	/// </summary>
	public float minimumLineHeight = 112.0f;

	/// <summary>
	/// Some fonts are very tricky and we need a fit for fix some problems in adjust size code
	/// </summary>
	public float fontHeightFit = 8.0f;

	/// <summary>
	/// Array with all peaks. We use this array to add a peak to the balloon if the current viewport has it
	///
	/// </summary>
	public List<MAUBalloonPeak> peaks;

	/// <summary>
	/// Size setup for short or medium phrases. This text size limit (set this value higher than limitCharsMediumLongText to reverse the settings)
	/// </summary>
	public int limitCharsShortMediumText = 30;

	/// <summary>
	/// Size setup for medium or long phrases. This text size limit
	/// </summary>
	public int limitCharsMediumLongText = 80;

	/// <summary>
	/// Show an icon 'A input' if user is in gamepad mode (This option is for story balloons mainly)
	/// </summary>
	public bool showAWhenUsingGamepad;

	/// <summary>
	/// Left icon to press mouse and continue talking, if user is using mouse. This happen often when using House Mode
	/// </summary>
	public Image BitLeft;

	public Image BitRight;

	public Image mouseIcon;

	/// <summary>
	/// True is the balloon is in design code. False when is ready and showed
	/// </summary>
	private bool buildingBalloon;

	private Coroutine showBalloonCoroutine;

	private Vector2 mouseIconOffset = new Vector2(-11.0f, -8.0f);

	/// <summary>
	/// The current, calculated balloon position.
	/// </summary>
	private BalloonPosition currentBalloonPosition = BalloonPosition.DOWN_RIGHT;

	/// <summary>
	/// Peaks position around the balloon rect
	/// </summary>
	protected enum BalloonPosition
	{
		UP_LEFT,
		UP_RIGHT,
		DOWN_LEFT,
		DOWN_RIGHT
	}

	/// <summary>
	/// Gets the current peak or NO_PEAK if there is no peak
	/// </summary>
	protected BallonPeakPosition currentPeak;

	protected float currentPeakOffsetPercent;

	public bool BuildingBalloon
	{
		get { return buildingBalloon; }
	}

	void Awake() {
		MAUMessaging.AddListener (GameEvent.InputModeChange, OnInputModeChanged);
	}

	void OnDestroy() {
		MAUMessaging.RemoveListener (GameEvent.InputModeChange, OnInputModeChanged);
	}

	private bool OnInputModeChanged(GameEvent gameEvent, object[] param) {
		// Input mode changes are ignored while the background is hidden, and YES_NO info balloons
		// never get an advance tip.
		if (!imageBalloon.enabled)
			return false;

		if (this is MAUDialogCanvasInfo) {
			MAUDialogCanvasInfo self = (MAUDialogCanvasInfo)this;
			if (self.infoType == MAUDialogCanvasInfo.InfoType.YES_NO)
				return false;
		}

		// Hiding then showing swaps the gamepad icon for the mouse icon, or the other way round,
		// to match the new input mode. It shows at once with no delay.
		HideAdvanceDialogTip ();
		ShowAdvanceDialogTip ();

		return false;
	}

	protected virtual void Start() {
		// We prepare this balloon's position outside the visible area, so it is not visible, whatever happens. This only affects internal tests.
		balloonRectTransform.anchoredPosition = new Vector2 (1000, -500);

		// Set the size of the background with the default values in case there is no fixedwidth
		balloonRectTransform.SetWidth(defautBalloonSize.x);
		balloonRectTransform.SetHeight(defautBalloonSize.y);
		layoutElement.preferredWidth = defautBalloonSize.x;
		layoutElement.preferredHeight = defautBalloonSize.y;
	}

	protected virtual void Update() {
	}

	/// <summary>
	/// Show a dialog balloon with a text inside
	/// </summary>
	/// <param name="dialog">Text of the dialog</param>
	/// <param name="fixedPosition">In the case the balloon has a fixed position, we directly set the padding of the newly generated balloon (use New creation methods to get the actual position)</param>
	public virtual void Show(string dialog, Vector2? fixedPosition = null, float fixedWidth = 0.0f, BallonPeakPosition peak = BallonPeakPosition.NoPeak, float offsetPercent = 0.2f)
	{
		// Hiding first stops any build still running, so two ShowBalloon coroutines never resize
		// the same balloon in turn.
		Hide ();

		buildingBalloon = true;
		showBalloonCoroutine = StartCoroutine(ShowBalloon(dialog, fixedPosition, fixedWidth, peak, offsetPercent));
	}

	public virtual void Hide()
	{
		if (showBalloonCoroutine != null) {
			StopCoroutine (showBalloonCoroutine);
			showBalloonCoroutine = null;
		}

		buildingBalloon = false;

		if (peaks != null) {
			foreach (MAUBalloonPeak peak in peaks)
				peak.Hide ();
		}

		// The text is made transparent rather than disabled, so it keeps being laid out and
		// measured while the balloon is built unseen.
		text.color = Color.clear;
		imageBalloon.enabled = false;

		HideAdvanceDialogTip ();
	}

	/// <summary>
	/// Hide the A gamepad mini extra icon that informs user that he must press A button to continue the story (mainly in house mode)
	/// </summary>
	public virtual void HideGamepadA() {
		if (showAWhenUsingGamepad == true && MAUWorld.Instance.InputMode == MAUInputMode.GamePad) {
			BitRight.enabled = false;
			BitLeft.enabled = false;

			// MiniA is shared and ShowGamepadA reparents it under this balloon. It is hidden only
			// while it still belongs to this balloon, so another balloon's icon is left alone.
			if (MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.parent == imageBalloon.gameObject.transform)
				MAUWorld.Instance.UIController.GamePadUI.MiniA.Show (false);
		}
	}

	/// <summary>
	/// Corrutine to fit the balloon to the text size as smooth as possible
	/// </summary>
	/// <returns>The balloon.</returns>
	/// <param name="dialog">Test text.</param>
	/// <param name="fixedPosition">Fixed padding position.</param>
	private IEnumerator ShowBalloon(string dialog, Vector2? fixedPosition, float fixedWidth, BallonPeakPosition peak, float offsetPercent)
	{
		// Setup language font
		text.font = MAUWorld.Instance.UIController.GetLanguageFont ();
		text.fontSize = MAUWorld.Instance.UIController.GetLanguageFontSizeSmall ();
		text.GetComponent<RectTransform> ().anchoredPosition = MAUWorld.Instance.UIController.GetLanguageFontOffset ();
		text.lineSpacing = MAUWorld.Instance.UIController.GetLanguageFontLineSpacing ();
		// The padding set in the inspector is replaced by the language padding on every Show.
		padding = MAUWorld.Instance.UIController.GetLanguageFontPadding ();

		bool optimusReached;

		// 1. FIRST STEP
		// 1.1. At this point we don't know what is the exact number of lines the text will have, so, since the size we give to the background is 200px, the text wont fit in 
		// that background, and the resulting will be a wrong size measurement.
		// 1.2. From the calculation above we know that has much margin the influence of phantom text to be accepted, even with a low number of letters... it's about itaration
		// 2. SECOND STEP
		// 2.1. Now we apply a text to the background, so the number of lines will be adjusted, «unfortunately» even if everything has a connection to the result, again 
		// the «phantom text» stuff is not 100% yet, in fact just a few times we have seen a perfectly fit. The thing is that we by now think the text is about 350px width
		// 2.2. In this point we remove that influence, we take the real text measurement with an algorithm we developed for take account only the visible text chars
		// 3. THRID STEP
		// 3.1. But there is extra confusion with padding. At some point padding must also being checked, but if we didn't have any trick to get the normal padding result of 
		// the optimus line width, the big part of cases requiered an extra line because of the limit margins to accept a new line
		// 3.2. So we void padding by adjusting the line width, and hope that these padding  chars seems to be enough for a new optimization divided by lines
		// 4. FOURTH STEP
		// 4.1. We recalculate acordingly to the last optimus line width calculation. At this point, must be real test width without even any padding taked account.

		// 1. FIRST STEP
		SelectPreferredBallonSize (dialog, fixedWidth);

		// Wait for balloon to be updated
		yield return null;

		// Assign text
		text.text = dialog;

		// Wait for balloon to be updated
		yield return null;

		// 2. SECOND STEP
		// AT this point the backgorund should be optimize automatically to its optimus (nearest) value. 
		// We cannot say for sure, however, that's supossed to be the best behavour you can obtain by your self (Debug if you doubt!)
		// The balloon so has the possibility of fit in 1 or 2 lines in the worst case, so the backgorund doesn't influence in our calculus any more
		// Caution: The unallocated space results in an invalid value, but for the moment we refresh base on this »result
		// 2.1. The second stem perfectly adjust the size of the bacgorund to the result of the otimus line width calc, but then we need a third step to get a result fully removing the influence phantoms

		// If we get the optimus column width, continue, else, repeat meanwhile
		float optimusWidth = 0.0f;
		// The loop yields one frame per pass so the layout can apply the new preferred width
		// before the next measurement. It stops only when two measurements a frame apart both
		// report the optimum, or after 10 passes.
		int MAX_ITERATIONS = 10;
		int iteration = 0;
		while (true) {
			// Safety net (just in case, but it has never happened)
			if (iteration >= MAX_ITERATIONS) {
				Debug.Log ("[MAUDialogCanvas] No se ha conseguido encontrar un ajuste de texto adecuado");

				// Give 10% more width just in case
				layoutElement.preferredWidth = optimusWidth * 1.1f;

				// Wait
				yield return null;

				break;
			}
			++iteration;

			// Recalc
			optimusReached = MAUGUIUtils.CalculateMultilineTextOptimusWidth (text, out optimusWidth);

			layoutElement.preferredWidth = optimusWidth;

			// If not reached, wait 
			if (!optimusReached) {
				// Wait for balloon to be updated
				yield return null;
			} else {
				// Wait for balloon to be updated
				yield return null;

				// Kind of second check
				// IMPORTANT: This trick seems not to enter an infinite loop. At this point, we got an optimusWidth, without the background influence, and the function is active still without changing 
				// anything in the rect, other than purging letters that osn't get out of view. Nevertheless sometimes the result is a +1px more wide (but never goes out of view), but it doesn't add
				// extra rows of letters no matter of what, only +1px wider
				if (MAUGUIUtils.CalculateMultilineTextOptimusWidth (text, out optimusWidth)) {
					break;
				}
			}
		}

		// 3. THRID THIRD-FOUR STEPS
		CalculateSize(dialog);

		// 4. LAST STEP
		// In some versions it is necessary to restore text
		text.text = dialog;

		// Finally, conform the viewport depending on the balloon size and, at this point, we have a perfect text balloon calc
		CalculatePosition (fixedPosition);

		// Wait for balloon to be updated
		yield return null;

		// The peak and offset are stored because the balloon may be shown later, from a message
		// callback that has no access to these arguments.
		currentPeak = peak;
		currentPeakOffsetPercent = offsetPercent;

		if (MAUInventoryManager.Instance.UseWindowController.CurrentItemToUseWith != null &&
		    MAUInventoryManager.Instance.UseWindowController.CurrentItemToUseWith.State == UIElementState.Showing) {

			MAUMessaging.AddListener (GameEvent.ItemsToUseWithWindowsOpenAnimationEnd, OnViewportOrItemOpenAnimationEnds, true);

		} else if (MAUViewportManager.Instance.CurrentViewport == null || MAUViewportManager.Instance.CurrentViewport.State != UIElementState.Showing) {

			// When no viewport is animating, the balloon is shown at once instead of waiting for
			// an open-animation message.
			OnViewportOrItemOpenAnimationEnds (GameEvent.ViewportOpenAnimationEnds);

		} else {

			MAUMessaging.AddListener (GameEvent.ViewportOpenAnimationEnds, OnViewportOrItemOpenAnimationEnds, true);
		}

		// The building flag is cleared before the tip is scheduled. ShowGamepadA and ShowMouseIcon
		// do nothing while it is set.
		buildingBalloon = false;

		// The tip delay grows with the text: 100 characters wait 4 seconds.
		ShowAdvanceDialogTip (text.text.Length * 0.04f);

		yield break;
	}

	protected virtual bool OnViewportOrItemOpenAnimationEnds(GameEvent gameEvent, params object[] param) {

		// Show balloon background and peak
		imageBalloon.enabled = true;
		text.color = Color.white;

		// The peak enum value is used as the list index. Any value outside the list, negative or
		// too large, shows no peak.
		if (peaks != null && currentPeak >= 0 && (int)currentPeak < peaks.Count) {
			peaks [(int)currentPeak].Show (balloonRectTransform.GetWidth(), currentPeakOffsetPercent);
		}

		ShowAdvanceDialogTip (text.text.Length * 0.04f);

		MAUMessaging.Send (GameEvent.DialogShowed, this);

		return false;
	}

	/// <summary>
	/// Show A gamepad mini extra icon to inform user that he must press A button to continue the story (mainly in house mode)
	/// </summary>
	public virtual void ShowGamepadA() {
		// A delayed call that fires while a new balloon is still being built does nothing.
		if (!buildingBalloon && showAWhenUsingGamepad == true && MAUWorld.Instance.InputMode == MAUInputMode.GamePad) {
			MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.SetParent (imageBalloon.gameObject.transform);
			float size = 48;

			if (!MAUWorld.Instance.LockInput && MAUWorld.Instance.InputSemaphoreIsGreen &&
				!MAUWorld.Instance.UIController.IsStoryBoardOpened) {
				if (currentBalloonPosition == BalloonPosition.DOWN_RIGHT || currentBalloonPosition == BalloonPosition.UP_RIGHT) {
					// The 48-unit icon is centred past the right edge: width + 24 - 7, so 17 units
					// beyond an 800-wide balloon. The left-side case uses -17.
					MAUWorld.Instance.UIController.GamePadUI.MiniA.SetPosition (new Vector2 (balloonRectTransform.GetWidth () + size / 2 - 7, -5 -MAUResolutionManager.HalfExtraBottomSpace), new Vector2(size, size));
				} else {
					MAUWorld.Instance.UIController.GamePadUI.MiniA.SetPosition (new Vector2 (-size / 2 + 7, -5-MAUResolutionManager.HalfExtraBottomSpace), new Vector2(size, size));
				}
					
				MAUWorld.Instance.UIController.GamePadUI.MiniA.Show (true);
			} else {
				MAUWorld.Instance.UIController.GamePadUI.MiniA.Show (false);
			}
		}
	}

	/// <summary>
	/// If the option is enabled, we launch the corrutine to show the tip A (for gamepad user) to push A and continue the story. Ensure is not started before starting.
	/// We use Invoke to allow the user itself decide the time it is willing to awit to pass to the next dialog
	/// </summary>
	public virtual void ShowAdvanceDialogTip(float delay = 0.0f) {

		// Any pending tip is cancelled first, so at most one delayed ShowGamepadA or ShowMouseIcon
		// is waiting.
		CancelInvoke ("ShowGamepadA");
		CancelInvoke ("ShowMouseIcon");

		if (delay == 0.0f) {
			if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad) {
				ShowGamepadA ();
			} else {
				ShowMouseIcon ();
			}
		} else {
			// Invoke calls the method by name, so these strings must stay equal to the method
			// names.
			Invoke (MAUWorld.Instance.InputMode == MAUInputMode.GamePad ? "ShowGamepadA" : "ShowMouseIcon", delay);
		}
	}

	public virtual void HideAdvanceDialogTip() {
		CancelInvoke ("ShowGamepadA");
		CancelInvoke ("ShowMouseIcon");

		this.HideGamepadA ();
		this.HideMouseIcon ();
	}

	public virtual void ShowMouseIcon() {
		if (!buildingBalloon && showAWhenUsingGamepad && MAUWorld.Instance.InputMode == MAUInputMode.Mouse && mouseIcon != null) {
			if (!MAUWorld.Instance.LockInput && MAUWorld.Instance.InputSemaphoreIsGreen &&
				!MAUWorld.Instance.UIController.IsStoryBoardOpened) {
				float size = 48;
				if (currentBalloonPosition == BalloonPosition.DOWN_RIGHT || currentBalloonPosition == BalloonPosition.UP_RIGHT) {
					// With the offset (-11, -8), a right-side icon sits at width + 13 and a
					// left-side icon at -13, both 8 units down.
					mouseIcon.rectTransform.anchoredPosition = new Vector2 (balloonRectTransform.sizeDelta.x + size / 2 + mouseIconOffset.x, mouseIconOffset.y);
				} else {
					mouseIcon.rectTransform.anchoredPosition = new Vector2 (-(size / 2 + mouseIconOffset.x), mouseIconOffset.y);
				}
				mouseIcon.gameObject.SetActive (true);
				mouseIcon.GetComponent<Animator> ().SetBool ("Visible", true);
			} else {
				HideMouseIcon ();
			}
		}
	}

	public virtual void HideMouseIcon() {
		// The animator is reached only while the icon is active, so repeated hides are harmless.
		if (showAWhenUsingGamepad && (mouseIcon != null) && mouseIcon.isActiveAndEnabled) {
			mouseIcon.GetComponent<Animator> ().SetBool ("Visible", false);
			mouseIcon.gameObject.SetActive (false);
		}
	}
		
	/// <summary>
	/// Make the balloon bigger or smaller to easily fit in the text
	/// </summary>
	protected virtual void SelectPreferredBallonSize(string dialog, float fixedWidth) {
		// Cut y to a good default
		layoutElement.preferredHeight = MAUConstants.REFERENCE_RESOLUTION_HEIGHT;

		// Fixed ballon
		if (fixedWidth != 0.0f) {
			layoutElement.preferredWidth = fixedWidth;
		}

		// Trick balloon
		else if (CheckLongWordInShortPhrase (dialog)) {
			Debug.LogWarning ("[MAUDialogCanvas::SelectPreferredBallonSize] Cuidado! Palabra tocha en frase corta...");
			layoutElement.preferredWidth = 1400.0f;
		} else if (limitCharsShortMediumText <= limitCharsMediumLongText) {
			// The text is very short
			if (dialog.Length <= limitCharsShortMediumText) {
				layoutElement.preferredWidth = UnityEngine.Random.Range (500, 600);
			} 

			// The text is very long
			else if (dialog.Length >= limitCharsMediumLongText) {
				layoutElement.preferredWidth = UnityEngine.Random.Range (900, 1200);
			}

			// The text has a medium size
			else {
				layoutElement.preferredWidth = UnityEngine.Random.Range (600, 900);
			}
		} 

		// Full random in case the limits make no sense
		else {
			Debug.LogWarning ("[MAUDialogCanvas::SelectPreferredBallonSize] Review the text size limits, they are reversed");
			layoutElement.preferredWidth = UnityEngine.Random.Range (500, 1200);
		}

		// The minimum width applies to every branch, including a fixed width.
		layoutElement.preferredWidth = Mathf.Max (minimumBalloonWidth, layoutElement.preferredWidth);
	}

	private bool CheckLongWordInShortPhrase(string phrase) {
		string[] words = phrase.Split (' ');

		if (words.Length < 14) {
			for (int i = 0; i < words.Length; ++i) {
				if (words [i].Length >= 25)
					return true;
			}
		}

		return false;
	}

	/// <summary>
	/// After had the width fitted to the text, we need to check the mulit-line height and fit it acordingly
	/// </summary>
	protected virtual void CalculateSize(string dialog) {

		// Control multi-line text. This algorithm detect the number of lines of a text by checking out for each
		// line the begining and the end of the text. At the main loop, we took each sublines and calculated its
		// individual width, getting the highest line width as the final selected width of the balloon

		UILineInfo[] lines = text.cachedTextGenerator.GetLinesArray();

		Vector2 newSize = Vector2.zero;

		for (int i = 0; i < lines.Length; ++i) {
			// Each line's slice runs from its own start index to the start of the next line; the
			// clamp keeps the slice length between zero and the dialog length, so a zero-length or
			// out-of-order line gives an empty slice instead of a negative length.
			int textEnd = i >= lines.Length - 1 ? dialog.Length - 1 : lines [i + 1].startCharIdx;
			// This overwrites text.text with one line at a time so preferredWidth measures only
			// that line. The full dialog has to be put back afterwards.
			text.text = dialog.Substring (lines [i].startCharIdx, Mathf.Clamp (textEnd - lines [i].startCharIdx, 0, dialog.Length));

			newSize.x = (text.preferredWidth > newSize.x) ? text.preferredWidth : newSize.x;
			// Each line adds a fixed height no matter what its slice holds. With fontSize 40,
			// fontHeightFit 8 and lineSpacing 1 a line costs 50, so three lines give 150. With
			// padding.y 50 the background becomes 200.
			newSize.y += (text.fontSize + fontHeightFit + text.lineSpacing * 2);
		}

		// Padding is added only to the background. The layout element below keeps the bare text
		// height.
		balloonRectTransform.SetWidth (Mathf.Max(minimumBalloonWidth, newSize.x + padding.x));
		balloonRectTransform.SetHeight (newSize.y + padding.y);
		layoutElement.preferredHeight = newSize.y;
	}

	public virtual void CalculatePosition(Vector2? fixedPosition) {
		// If fixed position, select one
		if (fixedPosition != null) {
			// Callers give y growing downward from the top, while anchored y grows upward, so y is
			// negated.
			balloonRectTransform.anchoredPosition = new Vector2(fixedPosition.Value.x, -fixedPosition.Value.y);

			// Since we can't know, assume DOWN_RIGHT.
			currentBalloonPosition = BalloonPosition.DOWN_RIGHT;
		}

		// Otherwise, is the balloon into the viewport
		else if (MAUViewportManager.Instance.CurrentViewport != null) {
			float horizontalPosition = balloonRectTransform.anchoredPosition.x;
			float verticalPosition = balloonRectTransform.anchoredPosition.y;

			currentBalloonPosition = CalcBalloonZone();
				
			switch (currentBalloonPosition) {
			case BalloonPosition.UP_LEFT:
				horizontalPosition = CalcHorizontalLeftPosition (balloonRectTransform.rect.width);
				verticalPosition = CalcVerticalUpPosition (balloonRectTransform.rect.height);
				break;
			case BalloonPosition.UP_RIGHT:
				horizontalPosition = CalcHorizontalRightPosition (balloonRectTransform.rect.width);
				verticalPosition = CalcVerticalUpPosition (balloonRectTransform.rect.height);
				break;
			case BalloonPosition.DOWN_LEFT:
				horizontalPosition = CalcHorizontalLeftPosition (balloonRectTransform.rect.width);
				verticalPosition = CalcVerticalDownPosition (balloonRectTransform.rect.height);
				break;
			case BalloonPosition.DOWN_RIGHT:
				horizontalPosition = CalcHorizontalRightPosition (balloonRectTransform.rect.width);
				verticalPosition = CalcVerticalDownPosition (balloonRectTransform.rect.height);
				break;
			}
				
			// Same inversion: the Calc* helpers work with y growing downward.
			balloonRectTransform.anchoredPosition = new Vector2 (horizontalPosition, -verticalPosition);
		}

		// Lastly, display in the center of the canvas (this is for dynamic dialogs)
		else {
			// Centred horizontally. After the half-size shift below, the balloon's bottom edge
			// sits 40 units above the bottom of the reference resolution.
			balloonRectTransform.anchoredPosition = new Vector2 (MAUConstants.REFERENCE_RESOLUTION_WIDTH / 2.0f - balloonRectTransform.rect.width / 2.0f, -MAUConstants.REFERENCE_RESOLUTION_HEIGHT + balloonRectTransform.rect.height + 40);

			// Since we can't know, assume DOWN_RIGHT.
			currentBalloonPosition = BalloonPosition.DOWN_RIGHT;
		}

		// Substract the half of the size to the position to adjust an anchor point in the center of the balloon
		balloonRectTransform.anchoredPosition = balloonRectTransform.anchoredPosition + new Vector2 (balloonRectTransform.sizeDelta.x / 2, -(balloonRectTransform.sizeDelta.y / 2));

		// In some apect ratios we allow balloons to go off the safe zone
		if (MAUResolutionManager.aspectRatio != AspectRatio.NORMAL) {

			// Clamp screen inside reference resolution
			this.ClampToReferenceResolution (balloonRectTransform);
		} 

		// but just in case (now's when we need it)
		this.ClampSafetyArea (balloonRectTransform);
	}

	/// <summary>
	/// Forces the balloon's anchored position. Use this after CalculatePosition.
	/// </summary>
	public void SetPosition(Vector2 position) {
		SetPosition (position.x, position.y);
	}

	/// <summary>
	/// Forces the balloon's anchored position. Use this after CalculatePosition. x is the horizontal position, y is the vertical position re-inverted.
	/// </summary>
	public virtual void SetPosition(float x, float y) {
		balloonRectTransform.anchoredPosition = new Vector2(x, -y);

		// Since we can't know, assume DOWN_RIGHT.
		currentBalloonPosition = BalloonPosition.DOWN_RIGHT;

		// Substract the half of the size to the position to adjust an anchor point in the center of the balloon
		balloonRectTransform.anchoredPosition = balloonRectTransform.anchoredPosition + new Vector2 (balloonRectTransform.sizeDelta.x / 2, -(balloonRectTransform.sizeDelta.y / 2));
		// The balloon is moved down by half the difference between the whole-screen reference
		// height and the reference height. With 1200 against 1080 that is 60 units.
		balloonRectTransform.anchoredPosition = new Vector2 (balloonRectTransform.anchoredPosition.x, balloonRectTransform.anchoredPosition.y - (MAUResolutionManager.WholeScreenReferenceResolution.y - MAUConstants.REFERENCE_RESOLUTION_HEIGHT) * 0.5f);

		// but just in case (now's when we need it)
		this.ClampSafetyArea (balloonRectTransform);
	}

	/// <summary>
	/// Clamp balloon to reference resolution instead of only to safety rect. Doesn't take into account points.
	/// </summary>
	protected virtual void ClampToReferenceResolution(RectTransform rect) {
		float width = rect.GetWidth () * 0.5f;
		float height = rect.GetHeight () * 0.5f;
		// Margins are measured from the balloon's centre. For an 800-wide balloon the smallest x
		// allowed is 400 + 48 = 448.
		Vector2 minumunMargin = new Vector2 (48.0f, 32.0f);

		// Horizontal master clamp
		if (rect.anchoredPosition.x - width - minumunMargin.x < 0) {
			rect.anchoredPosition = new Vector2 (width + minumunMargin.x, rect.anchoredPosition.y);
		} 

		else if (rect.anchoredPosition.x + width + minumunMargin.x > MAUConstants.REFERENCE_RESOLUTION_WIDTH) {
			rect.anchoredPosition = new Vector2 (MAUConstants.REFERENCE_RESOLUTION_WIDTH - width - minumunMargin.x, rect.anchoredPosition.y);
		}

		// Vertical master clamp (remember top is 0)	
		if (rect.anchoredPosition.y + height + minumunMargin.y > 0) {
			rect.anchoredPosition = new Vector2 (rect.anchoredPosition.x, -height - minumunMargin.y);
		} 

		else if (rect.anchoredPosition.y - height - minumunMargin.y < -MAUConstants.REFERENCE_RESOLUTION_HEIGHT) {
			rect.anchoredPosition = new Vector2 (rect.anchoredPosition.x, -MAUConstants.REFERENCE_RESOLUTION_HEIGHT + height + minumunMargin.y);
		}
	}

	protected virtual void ClampSafetyArea(RectTransform rect) {
		float width = rect.GetWidth () * 0.5f;
		float height = rect.GetHeight () * 0.5f;

		// Safety area considering top is zero in Y.
		Rect safetyArea = new Rect(MAUResolutionManager.safeAreaRect.x, -MAUResolutionManager.safeAreaRect.y, MAUResolutionManager.safeAreaRect.width, MAUResolutionManager.safeAreaRect.height);

		// Horizontal safety rect clamp
		if (rect.anchoredPosition.x - width < safetyArea.x) {
			rect.anchoredPosition = new Vector2 (safetyArea.x + width, rect.anchoredPosition.y);
		} else if (rect.anchoredPosition.x + width > safetyArea.xMax) {
			rect.anchoredPosition = new Vector2 (safetyArea.xMax - width, rect.anchoredPosition.y);
		}

		// Vertical safety rect clamp (remember top is 0)
		if (rect.anchoredPosition.y + height > safetyArea.y) {
			rect.anchoredPosition = new Vector2 (rect.anchoredPosition.x, safetyArea.y - height);
		} else if (rect.anchoredPosition.y - height < safetyArea.y - safetyArea.height) {
			rect.anchoredPosition = new Vector2 (rect.anchoredPosition.x, safetyArea.y - safetyArea.height + height);
		}
	}

	protected virtual BalloonPosition CalcBalloonZone() {
		Rect viewportRect = new Rect(MAUViewportManager.Instance.CurrentViewport.OriginalX,
			MAUViewportManager.Instance.CurrentViewport.OriginalY,
			MAUViewportManager.Instance.CurrentViewport.OriginalWidth,
			MAUViewportManager.Instance.CurrentViewport.OriginalHeight);

		// The balloon goes to the side of the viewport with more free space. Ties go right and
		// down.
		float topZoneHeight = viewportRect.yMin;
		float bottomZoneHeight = MAUConstants.REFERENCE_RESOLUTION_HEIGHT - viewportRect.yMax;
		float leftZoneWidth = viewportRect.xMin;
		float rightZoneWidth = MAUConstants.REFERENCE_RESOLUTION_WIDTH - viewportRect.xMax;

		if (leftZoneWidth > rightZoneWidth) {
			if (topZoneHeight > bottomZoneHeight) {
				return BalloonPosition.UP_LEFT;
			} else {
				return BalloonPosition.DOWN_LEFT;
			}
		} else {
			if (topZoneHeight > bottomZoneHeight) {
				return BalloonPosition.UP_RIGHT;
			} else {
				return BalloonPosition.DOWN_RIGHT;
			}
		}
	}

	protected virtual float CalcHorizontalLeftPosition(float fRectTransformWidth) {
		// The balloon's right edge meets the viewport's left edge and then slides back over it by
		// the overlap percentage of its own width.
		float horizontalPosition = ((MAUViewportManager.Instance.CurrentViewport.OriginalX - fRectTransformWidth) + (fRectTransformWidth * MAUConstants.DIALOG_OVERLAP_HORIZONTAL_PERCENTAGE));

		// If the balloon is out of the view's left limit
		if (horizontalPosition < MAUConstants.DIALOG_EDGE_MINIMUM_DISTANCE) {
			// Si usamos safe area rect, se pondrá fuera del viewport si éste es amplio. Es mucho mejor ubicarlo contra el borde del canvas si no cabe.
			horizontalPosition = MAUConstants.DIALOG_EDGE_MINIMUM_DISTANCE;
		}

		return horizontalPosition;
	}

	protected virtual float CalcHorizontalRightPosition(float fRectTransformWidth) {
		float horizontalPosition = (MAUViewportManager.Instance.CurrentViewport.OriginalX + MAUViewportManager.Instance.CurrentViewport.OriginalWidth) - (fRectTransformWidth * MAUConstants.DIALOG_OVERLAP_HORIZONTAL_PERCENTAGE);

		// If the balloon is out of the view's right limit
		if (horizontalPosition + fRectTransformWidth > MAUConstants.REFERENCE_RESOLUTION_WIDTH) {
			// Si usamos safe area rect, se pondrá fuera del viewport si éste es amplio. Es mucho mejor ubicarlo contra el borde del canvas si no cabe.
			horizontalPosition = MAUConstants.REFERENCE_RESOLUTION_WIDTH - fRectTransformWidth - MAUConstants.DIALOG_EDGE_MINIMUM_DISTANCE;
		}

		return horizontalPosition;
	}

	protected virtual float CalcVerticalUpPosition(float fRectTransformHeight) {
		float bottomSpace = MAUResolutionManager.BottomSpace;
		// The balloon ends at the viewport top and then overlaps it downward by a fixed amount.
		float verticalPosition = ((MAUViewportManager.Instance.CurrentViewport.OriginalY - fRectTransformHeight) + MAUConstants.DIALOG_OVERLAP_VERTICAL_UP);

		// If it is out of the the upper limit in full 16:9 size
		if (verticalPosition < MAUConstants.DIALOG_EDGE_MINIMUM_DISTANCE - bottomSpace + MAUResolutionManager.ExtraBottomSpace * 2) {
			// Si usamos safe area rect, se pondrá fuera del viewport si éste es amplio. Es mucho mejor ubicarlo contra el borde del canvas si no cabe.
			verticalPosition = MAUConstants.DIALOG_EDGE_MINIMUM_DISTANCE - bottomSpace + MAUResolutionManager.ExtraBottomSpace * 2;
		}

		return verticalPosition;
	}

	protected virtual float CalcVerticalDownPosition(float fRectTransformHeight) {
		float bottomSpace = MAUResolutionManager.BottomSpace;
		// The balloon starts above the viewport's bottom edge by the vertical overlap amount.
		float verticalPosition = (MAUViewportManager.Instance.CurrentViewport.OriginalY + MAUViewportManager.Instance.CurrentViewport.OriginalHeight) - MAUConstants.DIALOG_OVERLAP_VERTICAL_DOWN;

		// If it is out of the the lower limit in full 16:9 size
		if (verticalPosition + fRectTransformHeight > MAUConstants.REFERENCE_RESOLUTION_HEIGHT - bottomSpace + MAUResolutionManager.ExtraBottomSpace * 2) {
			// Si usamos safe area rect, se pondrá fuera del viewport si éste es amplio. Es mucho mejor ubicarlo contra el borde del canvas si no cabe.
			verticalPosition = MAUConstants.REFERENCE_RESOLUTION_HEIGHT - fRectTransformHeight - MAUConstants.DIALOG_EDGE_MINIMUM_DISTANCE - bottomSpace + MAUResolutionManager.ExtraBottomSpace * 2;
		}

		return verticalPosition;
	}

	public virtual float GetWidth() {
		// This returns the layout's preferred width, not the final background width that
		// CalculateSize sets with padding.
		return layoutElement.preferredWidth;
	}
}
