/**
 * Clase que controla la escena de los créditos, muestra los roles
 * de desarrollo y localización, animando el texto.
 * Se inicia el scroll en la posición Y negativa para que parezca que esta todo
 * en medio de la pantalla y se centra el texto en X muy fácil.
 *
 * Usa el componente:
 * http://docs.unity3d.com/Documentation/Components/class-ScrollRect.html
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MAUMenuWindowCredits : MAUMenuWindow, UnityEngine.EventSystems.IPointerDownHandler
{
	/// <summary>
	/// Its content RectTransform receives every generated Text and Image; a normalizedPosition of
	/// (0,1) shows the top of the content and (0,0) the bottom, and the scroll moves between the
	/// two.
	/// </summary>
	public ScrollRect scroll;

	/// <summary>
	/// Seconds the scroll takes from top to bottom, not counting paused frames; it divides
	/// elapsedTime in the lerp, so it has to be greater than zero.
	/// </summary>
	public float time;
	/// <summary>
	/// Font sizes for left-hand titles, right-hand name lists and centred headings, applied by
	/// ConfigureText each time a pooled Text is reused.
	/// </summary>
	public int leftFontSize = 32;
	public int rightFontSize = 40;
	public int centerFontSize = 44;
	
	/// <summary>
	/// Only read in CreateText, so changing it affects newly created texts but not ones already in
	/// the pool.
	/// </summary>
	public float lineSpacing = 1.0f;
    /// <summary>
    /// Horizontal gap between the content's centre line and the right edge of a left-hand title;
    /// name lists start exactly at the centre.
    /// </summary>
    public float pixelsToCenter = 16;

	/// <summary>
	/// Gradient colours for titles and headings; name lists get plain white instead.
	/// </summary>
	private Color startColor = new Color(165 / 255f, 133 / 255f, 117 / 255f);
	private Color endColor = new Color(242/255f, 239/255f, 224/255f);

	/// <summary>
	/// Extra downward shift of a left-hand title relative to the names on the same row.
	/// </summary>
	public float leftTextYOffset = 8;
	/// <summary>
	/// Base spacing unit: added after every row and logo, and multiplied by AddGaps.
	/// </summary>
	public float spaceBetweenSubsections = 50;
	/// <summary>
	/// Kept so HideEnds can stop the running sequence; OnCreditsVideoEnds also clears it once the
	/// final video is over.
	/// </summary>
	private Coroutine creditsCoroutine;

	/// <summary>
	/// Running depth in pixels, measured down from the top of the content, where the next element
	/// goes; elements are placed at -yPos because their pivots sit on their top edge and anchored y
	/// grows upwards.
	/// </summary>
	private float yPos;
	/// <summary>
	/// Pools: the lists hold every object ever created, and the stacks hold the ones free for
	/// reuse.
	/// </summary>
	private List<Text> existingTexts = new List<Text>();
	private Stack<Text> availableTexts = new Stack<Text>();
	private List<Image> existingImages = new List<Image>();
	private Stack<Image> availableImages = new Stack<Image>();
	private int borderFadesSize = 64;

	public Image[] borderFades;

	/// <summary>
	/// True only while the scroll animation runs, between the end of BuildCredits and the closing
	/// fade; Pause and the gamepad handlers do nothing otherwise.
	/// </summary>
	private bool showingCredits;
	private bool paused;

	/// <summary>
	/// Enabled only during the scrolling phase and disabled again in Show, Hide and when the scroll
	/// ends.
	/// </summary>
	public GameObject raycastTarget;

	/// <summary>
	/// Devuelve el rect del contenido del scroll
	/// </summary>
	public RectTransform Content
	{
		get { return scroll.content; }
	}
    
    public bool IsShowingCredits
    {
        get { return showingCredits; }
    }

    public bool IsPaused
    {
        get { return paused; }
    }

    /// <summary>
    /// Created on the first ShowGamepadControls call and reused on later calls.
    /// </summary>
    private MAUFloatingText[] gamepadTexts;
    private float gamepadTextsAnimationTime = 0.5f;

    /// <summary>
    /// ShowGamepadControls sets this, and the next Update turns it into showingGamepadButtons, so
    /// the hints count as visible for OnGamepadButtonPressed only one frame later.
    /// </summary>
    private bool showingGamepadButtonsNextFrame;
    private bool showingGamepadButtons;
    /// <summary>
    /// Countdown reset to hideGamepadButtonsTime on any key press; when it drops below zero while
    /// not paused, the hints are hidden.
    /// </summary>
    private float hideGamepadButtonsElapsedTime;
    private float hideGamepadButtonsTime = 5f;

    public string settingsBeginVideo;
    public string settingsEndVideo;
    public string endGameBeginVideo;
    public string endGameEndVideo;

    /// <summary>
    /// Reset at the start of CreditsCoroutine, set only by OnCreditsVideoEnds, and reported by
    /// HideEnds.
    /// </summary>
    private bool completed;

    /// <summary>
    /// veil is the partial dimmer behind the credits; fullVeil is a full cover that VeilFadeAll
    /// fades in and HideEnds fades out.
    /// </summary>
    public Image veil;
    public Image fullVeil;

    /// <summary>
    /// Either the intro video, paused behind the scrolling credits and resumed afterwards, or the
    /// epilogue video played after end credits.
    /// </summary>
    private MAUViewportVideo video;

    /// <summary>
    /// Carga la escena
    /// </summary>
    public override void Initialize()
	{
		//Solo inicializo la primera vez
		if (!initialized)
		{
			base.Initialize();

			//Marco la ventana como inicializada
			initialized = true;
		}
	}

    /// <summary>
    /// Looping music channel for the credits; Hide fades it and sets it to null.
    /// </summary>
    private MAUChannel creditsMusic;

    /// <summary>
    /// Muestra la escena
    /// </summary>
    public override void Show()
	{
		base.Show();

        //Oculto los botones
        WindowManager.HideButtonClose(true);
        WindowManager.HideButtonBack(true);

        // Borders start fully transparent so CreditsCoroutine can fade them in later.
        FadeBorders(0, 0);

        raycastTarget.SetActive(false);
		
        for(int i = 0; i < borderFades.Length; i++)
            borderFades[i].rectTransform.sizeDelta = new Vector2(MAUConstants.REFERENCE_RESOLUTION_WIDTH, borderFadesSize);
        
        //Coloco el scroll hacia arriba
        scroll.normalizedPosition = new Vector2(0, 1);

        //Pongo el fade a cero
        veil.color = veil.color * new Color(1, 1, 1, 0);
        fullVeil.color = fullVeil.color * new Color(1, 1, 1, 0);

        // Each Show starts a fresh sequence; the handle is what HideEnds uses to stop it.
        creditsCoroutine = StartCoroutine(CreditsCoroutine());
    }

    /// <summary>
    /// Sets the pending flag before the input-mode check, then shows two hints: Skip at bottom-left
    /// and Pause or Resume at bottom-right. They fade in over gamepadTextsAnimationTime when
    /// animated and appear at once otherwise.
    /// </summary>
    private void ShowGamepadControls(bool animated = false)
    {
        showingGamepadButtonsNextFrame = true;

        if (MAUWorld.Instance.InputMode != MAUInputMode.GamePad)
            return;

        string textA = MAUWorld.Instance.Script.GetGeneralStringText("Skip", string.Empty);
        // The label is read from paused at call time; Pause calls this after toggling, so it
        // always names the next action.
        string textX = MAUWorld.Instance.Script.GetGeneralStringText(!paused ? "Pause" : "Resume", string.Empty);

        if (gamepadTexts == null)
        {
            gamepadTexts = new MAUFloatingText[2];

            gamepadTexts[0] = MAUFloatingTextManager.Instance.ShowText(
                textA,
                50,
                MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50,
                MAUFloatingText.TextPivot.LeftDown,
                TextAlignment.Left, 
                !animated ? 0 : gamepadTextsAnimationTime
                );
            gamepadTexts[1] = MAUFloatingTextManager.Instance.ShowText(
                textX,
                MAUConstants.REFERENCE_RESOLUTION_WIDTH - 50,
                MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50,
                MAUFloatingText.TextPivot.LeftDown,
                TextAlignment.Center,
                !animated ? 0 : gamepadTextsAnimationTime
                );
        }
        else
        {
            gamepadTexts[0].ShowText(
                textA,
                50,
                MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50,
                MAUFloatingText.TextPivot.LeftDown,
                TextAlignment.Left,
                !animated ? 0 : gamepadTextsAnimationTime
                );
            gamepadTexts[1].ShowText(
                textX,
                MAUConstants.REFERENCE_RESOLUTION_WIDTH - 50,
                MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50,
                MAUFloatingText.TextPivot.LeftDown,
                TextAlignment.Center,
                !animated ? 0 : gamepadTextsAnimationTime
                );
        }
    }

    /// <summary>
    /// HideAll goes through the manager, so it hides every floating text, not only the two hints.
    /// </summary>
    private void HideGamepadControls(bool animated = false)
    {
        showingGamepadButtons = false;

        MAUFloatingTextManager.Instance.HideAll(!animated ? 0 : gamepadTextsAnimationTime);
    }

    /// <summary>
    /// Accept toggles pause and Cancel leaves, but only once the hints are visible, so the first
    /// press only reveals them through Update. Cancel closes the window in menu credits and goes to
    /// the kick start in end credits.
    /// </summary>
    public override void OnGamepadButtonPressed(MAUGamePadButton button)
    {
        switch(button)
        {
            case MAUGamePadButton.Accept:
                if(showingGamepadButtons && showingCredits)
                    Pause();
                break;

            case MAUGamePadButton.Cancel:
                if(showingGamepadButtons && showingCredits)
                {
                    if(!WindowManager.IsShowingEndCredits)
                        WindowManager.OnButtonClosePressed();
                    else
                        MAUWorld.Instance.GoToKickStart();
                }
                break;
        }
    }

    /// <summary>
    /// A click or tap anywhere toggles pause, but only in mouse or touch input mode.
    /// </summary>
    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if(MAUWorld.Instance.InputMode == MAUInputMode.Mouse || MAUWorld.Instance.InputMode == MAUInputMode.Touch)
            Pause();
    }

    /// <summary>
    /// Oculta la escena
    /// </summary>
    public override void Hide()
	{
		// The music fades and the video stops here; the sequence coroutine and pooled objects are
		// cleaned up later, in HideEnds.
		base.Hide();

        raycastTarget.SetActive(false);

        if(creditsMusic != null)
        {
            creditsMusic.FadeOut(1);
            creditsMusic = null;
        }

        StopVideo();
    }

    public override void HideEnds()
    {
        // Stops the sequence, clears the dim veil at once while fading the full veil out, and
        // returns every pooled object before reporting whether the credits completed.
        base.HideEnds();

        if(creditsCoroutine != null)
        {
            StopCoroutine(creditsCoroutine);
            creditsCoroutine = null;
        }

        veil.color = veil.color * new Color(1, 1, 1, 0);
        TweenAlphaUI.Begin(fullVeil.gameObject, 0.3f, 0);

        ReturnAllTexts();
        ReturnAllImages();

        WindowManager.SendEndCreditsFinished(completed);

        MAUWorld.Instance.UIController.Cursor.ForceState(MAUCursor.CursorState.None);
        MAUSL.UnlockInputAndShowCursor();
    }


    private IEnumerator BuildCredits()
	{
        // Lays out the whole list top-down by growing yPos. It starts just over one screen height
        // down so the first logo enters from below while the scroll is at the top; with a
        // reference height of 1080, the logo's top lands at 1090.8.
        this.yPos = 0;

        MAUScriptScreen credits = MAUWorld.Instance.Script.Credits;

        AddGap(MAUConstants.REFERENCE_RESOLUTION_HEIGHT * 1.01f);

        Image logoUnity = GetImage("CREDITS_LOGO_UNITY");
        logoUnity.rectTransform.anchoredPosition = new Vector2(0, -yPos);
        // Waits a frame before reading sizes, as BuildSection does after each row, so the layout
        // pass can update the size of newly configured elements.
        yield return null;

        yPos += logoUnity.rectTransform.sizeDelta.y + spaceBetweenSubsections;

        AddGap(MAUConstants.REFERENCE_RESOLUTION_HEIGHT * 1);

        yield return StartCoroutine(BuildSection(credits, "CreditsMelvevio", "CREDITS_LOGO_MELVEVIO"));
        AddGap(MAUConstants.REFERENCE_RESOLUTION_HEIGHT * 0.5f);
        yield return StartCoroutine(BuildSection(credits, "CreditsBelsaFen", "CREDITS_LOGO_BELSAFEN"));
        AddGap(MAUConstants.REFERENCE_RESOLUTION_HEIGHT * 0.5f);
        yield return StartCoroutine(BuildSection(credits, "CreditsLorvevik", "CREDITS_LOGO_LORVEVIK"));
        AddGaps(3);

        yield return StartCoroutine(BuildSection(credits, "Localization"));
        AddGaps(3);
        yield return StartCoroutine(BuildSection(credits, "RecordingStudio"));
        AddGaps(3);
        yield return StartCoroutine(BuildSection(credits, "CastEnglish"));
        AddGaps(3);
        yield return StartCoroutine(BuildSection(credits, "CastFrench"));
        AddGaps(3);
        yield return StartCoroutine(BuildSection(credits, "MelneTo"));
        AddGap(MAUConstants.REFERENCE_RESOLUTION_HEIGHT * 0.5f);
        yield return StartCoroutine(BuildSection(credits, "Thanks"));
        AddGap(MAUConstants.REFERENCE_RESOLUTION_HEIGHT * 0.5f);
        yield return StartCoroutine(BuildSection(credits, "Legal"));

		AddGap(MAUConstants.REFERENCE_RESOLUTION_HEIGHT * 1.2f);

		// The content height becomes the final yPos, so normalized scrolling covers the whole list
		// including the trailing 1.2-screen gap.
		Content.sizeDelta = new Vector2(MAUConstants.REFERENCE_RESOLUTION_WIDTH, yPos);
	}

    private IEnumerator BuildSection(MAUScriptScreen credits, string sectionName, string logoName = null)
    {
		// Rows come from the credits script under the section name. An optional logo comes first,
		// then one gap, then each row placed at the current yPos.
		MAUScriptRow[] subSections = credits.GetRowsFromHotspot(sectionName);

        if (logoName != null)
        {
            Image logo = GetImage(logoName);
            logo.rectTransform.anchoredPosition = new Vector2(0, -yPos);
            yield return null;

            yPos += logo.rectTransform.sizeDelta.y + spaceBetweenSubsections;
        }

        AddGaps(1);

        Text leftText;
        Text rightText;

        int leftLines;
        int rightLines;

		for (int i = 0; i < subSections.Length; i++)
		{
			BuildSubsection(subSections[i].GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage),
                subSections[i].ScriptCode,
                out leftText,
                out rightText,
                out leftLines,
                out rightLines);
            yield return null;

            // In a two-column row, yPos advances by the names' height plus a gap. If the title
            // wraps to several lines, the names move down by all but one of its line heights; for
            // a 3-line title 120 pixels tall, additionalFactor = 120/3*2 = 80, so the names drop
            // 80 and yPos grows by 80 more.
            if(rightText != null)
            {
                yPos += rightText.rectTransform.sizeDelta.y + spaceBetweenSubsections;

                if (leftLines > 1)
                {
                    Vector2 size = leftText.rectTransform.sizeDelta;
                    float additionalFactor = size.y / leftLines * (leftLines - 1);

                    rightText.rectTransform.anchoredPosition -= new Vector2(0f, additionalFactor);

                    yPos += additionalFactor;
                }
            }
            else
            {
                // In a heading-only row, only the centred text's height and a gap are added.
                yPos += leftText.rectTransform.sizeDelta.y + spaceBetweenSubsections;
            }
		}
    }

    private void BuildSubsection(string subsectionName, string peopleName, out Text leftText, out Text rightText, out int leftLines, out int rightLines)
	{
		// A row whose people text is blank or whitespace becomes a centred heading with a null
		// rightText; otherwise the title goes left of centre and the names right of it.
		if (peopleName.Trim() != string.Empty)
		{
			//Titulo alineado a la izquierda
			leftText = ConfigureText(GetText(), subsectionName, TextAlignment.Left, yPos);

			//Nombres alineados a la derecha
            rightText = ConfigureText(GetText(), peopleName, TextAlignment.Right, yPos);

            leftLines = GetLines(subsectionName);
            rightLines = GetLines(peopleName);
        }
		else
		{
			leftText = ConfigureText(GetText(), subsectionName, TextAlignment.Center, yPos);
			rightText = null;

            leftLines = GetLines(subsectionName);
            rightLines = 0;
		}
	}

	/// <summary>
	/// New texts are parented to the content and not pooled yet; GetText registers them.
	/// </summary>
	private Text CreateText()
	{
		var go = new GameObject("CreditsText");
		go.transform.SetParent(Content.transform);
		go.transform.localScale = Vector3.one;

		var text = go.AddComponent<Text>();
		text.text = string.Empty;
		text.fontStyle = FontStyle.Normal;
		text.lineSpacing = lineSpacing;
		text.supportRichText = false;
		text.alignByGeometry = false;
		text.horizontalOverflow = HorizontalWrapMode.Wrap;
		text.verticalOverflow = VerticalWrapMode.Truncate;
		text.resizeTextForBestFit = false;
		text.color = Color.white;
		text.material = null;
		text.raycastTarget = false;

        // With horizontal preferred-size fitting, the width follows the unwrapped text, so lines
        // break only at '\n' characters, which is what GetLines counts.
        ContentSizeFitter sizeFitter = go.AddComponent<ContentSizeFitter>();
        sizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        sizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

		// Gradient colours start white; ConfigureText sets the real ones through zero-length
		// tweens.
		MAUUIGradient gradient = go.AddComponent<MAUUIGradient>();
		gradient.GradientType = MAUUIGradient.Type.Radial;
		gradient.m_keepAlpha = true;
		gradient.Offset = 0.39f;
		gradient.StartColor = Color.white;
		gradient.EndColor = Color.white;

		return text;
	}

	private Text ConfigureText(Text text, string str, TextAlignment alignment, float yPos)
	{
		text.text = str;
        // The font is chosen from the current language on every reuse, because a pooled text may
        // have been configured under another language.
        text.font = WindowManager.GetLanguageFont(MAUWorld.Instance.LanguageManager.CurrentLanguageEnum);

		text.rectTransform.anchorMin = new Vector2(0.5f, 1);
		text.rectTransform.anchorMax = new Vector2(0.5f, 1);

		switch (alignment)
		{
			// A title is right-aligned against a top-right pivot, ending pixelsToCenter left of
			// the centre line and sitting leftTextYOffset lower than the row.
			case TextAlignment.Left:
				text.alignment = TextAnchor.MiddleRight;
				text.fontSize = leftFontSize;
				text.rectTransform.pivot = new Vector2(1f, 1);
                text.rectTransform.anchoredPosition = new Vector2(-pixelsToCenter, -(yPos + leftTextYOffset));
				TweenStartColorUIGradient.Begin(text.gameObject, 0, startColor);
				TweenEndColorUIGradient.Begin(text.gameObject, 0, endColor);
				break;

			case TextAlignment.Center:
				text.alignment = TextAnchor.MiddleCenter;
				text.fontSize = centerFontSize;
				text.rectTransform.pivot = new Vector2(0.5f, 1);
				text.rectTransform.anchoredPosition = new Vector2(0, -yPos);
				TweenStartColorUIGradient.Begin(text.gameObject, 0, startColor);
				TweenEndColorUIGradient.Begin(text.gameObject, 0, endColor);
				break;

			// Names are left-aligned from a top-left pivot placed on the centre line.
			case TextAlignment.Right:
				text.alignment = TextAnchor.MiddleLeft;
				text.fontSize = rightFontSize;
				text.rectTransform.pivot = new Vector2(0f, 1);
                text.rectTransform.anchoredPosition = new Vector2(0, -yPos);
				TweenStartColorUIGradient.Begin(text.gameObject, 0, Color.white);
				TweenEndColorUIGradient.Begin(text.gameObject, 0, Color.white);
				break;
		}

		return text;
	}

    private Image CreateImage()
	{
		var go = new GameObject("CreditsImage");
		go.transform.SetParent(Content.transform);
		go.transform.localScale = Vector3.one;

		var image = go.AddComponent<Image>();
		image.color = Color.white;
		image.material = null;
		image.raycastTarget = false;
        image.type = Image.Type.Simple;
        image.preserveAspect = true;
        image.rectTransform.anchorMin = new Vector2(0.5f, 1);
        image.rectTransform.anchorMax = new Vector2(0.5f, 1);
        // A top-centre anchor and pivot make anchoredPosition (0,-yPos) put the image's top edge
        // at depth yPos.
        image.rectTransform.pivot = new Vector2(0.5f, 1);

		return image;
	}

	private void AddGap(float pixels)
	{
		yPos += pixels;
	}

    private void AddGaps(int gaps)
    {
        // For example, 3 gaps with spaceBetweenSubsections at 50 add 150 pixels.
        yPos += spaceBetweenSubsections * gaps;
    }

    private IEnumerator CreditsCoroutine()
    {
        // Resets all flags and locks input for the whole build. Menu credits play the intro video,
        // dim it, and pause it behind the credits; end credits only start their music and borders.
        // Input is unlocked once the list is built and the scroll starts.
        this.showingCredits = false;
        this.paused = false;
        this.completed = false;

        showingGamepadButtons = false;
        showingGamepadButtonsNextFrame = false;

        MAUSL.LockInputAndHideCursor();

        if (!WindowManager.IsShowingEndCredits)
        {
            creditsMusic = MAUSL.PlaySoundOnce(MAUSoundType.Music, "Hans", false, 0, -1, true);
            creditsMusic.AudioSource.loop = true;
            MAUWorld.Instance.Veil.FadeOut(1, 0);

            // Waits slightly longer than the one-second veil fade before the video starts.
            yield return new WaitForSeconds(1.1f);

            video = MAUSL.ShowVideoFullScreen("VX_Hans", OnCreditsVideoEnds);

            if (video != null && video.videoPlayer != null && video.videoPlayer.m_FXChannel != null)
            video.videoPlayer.m_FXChannel.Play(0, true);

            video.AllowSkip = false;

            yield return new WaitForSeconds(2.5f);

            TweenAlphaUI.Begin(veil.gameObject, 0.5f, 0.8f);
            FadeBorders(1, 0.5f);

            yield return new WaitForSeconds(0.5f);

            video.Pause();
        }
        else
        {
            MAUWorld.Instance.Veil.FadeOut(0.3f, 0);

            creditsMusic = MAUSL.PlaySoundOnce(MAUSoundType.Music, "Amsterdam", false, 0, -1, true);
            creditsMusic.AudioSource.loop = true;
        
            FadeBorders(1, 0.5f);
        }

        yield return StartCoroutine(BuildCredits());

        // The cursor stays hidden while scrolling; pausing shows it.
        MAUWorld.Instance.UIController.Cursor.ForceState(MAUCursor.CursorState.Hidden);
        MAUSL.UnlockInputAndShowCursor();


        this.showingCredits = true;
        raycastTarget.SetActive(true);

        var elapsedTime = 0f;
        var init = new Vector2(0, 1);
        var end = Vector2.zero;

        // Paused frames neither move the scroll nor advance elapsedTime. With time at 60, after 30
        // unpaused seconds the position is Lerp((0,1),(0,0),0.5) = (0,0.5).
        while (elapsedTime <= time)
        {
            if (paused)
            {
                yield return null;
                continue;
            }

            scroll.normalizedPosition = Vector2.Lerp(init, end, elapsedTime / time);
            yield return null;
            elapsedTime += Time.deltaTime;
        }

        raycastTarget.SetActive(false);

        // Closing phase: hides hints, fades out borders and veil, ends the scrolling state, then
        // either resumes the intro video or starts the epilogue. The video's end callback finishes
        // the window.
        MAUFloatingTextManager.Instance.HideAll(0.05f);
        FadeBorders(0, 0.5f);
        TweenAlphaUI.Begin(veil.gameObject, 0.5f, 0);

        yield return new WaitForSeconds(0.5f);

        showingCredits = false;

        MAUSL.LockInputAndHideCursor();

        if(!WindowManager.IsShowingEndCredits)
            video.Resume();
        else
        {
            creditsMusic.FadeOut(1);
            video = MAUSL.ShowVideoFullScreen("VN_Epilogue", OnCreditsVideoEnds);
            video.AllowSkip = false;
        }
    }

    private void OnCreditsVideoEnds()
    {
        // Callback for both videos: unlocks input, clears the sequence state and marks the credits
        // completed before leaving to the main menu or the kick start.
        MAUSL.UnlockInputAndShowCursor();

        video = null;
        creditsCoroutine = null;
        completed = true;

        if (!WindowManager.IsShowingEndCredits)
        {
            creditsMusic.FadeOut(0.5f);
            MAUWorld.Instance.UIController.MenuWindowManager.Show(MAUMenuWindowManager.Window.Main);
        }
        else
        {
            MAUWorld.Instance.GoToKickStart();
        }
    }

    /// <summary>
    /// Hace aparecer los filtros negros de las esquinas
    /// </summary>
    public void FadeBorders(float alpha, float aniTime = 0.5f)
	{
		// Tweens every border image to the given alpha; an aniTime of 0 applies it at once.
		for (int i = 0; i < borderFades.Length; i++)
			TweenAlphaUI.Begin(borderFades[i].gameObject, aniTime, alpha);
	}

    private void Pause()
    {
        // Toggles pause only while scrolling. Resuming fades the pause graphic out quickly, hides
        // the buttons, resumes music and hides the cursor. Pausing shows the graphic at 0.64
        // scale, then grows it to full size while fading it over 2 seconds; it also shows the
        // close button (and back only in menu credits), pauses music and shows the cursor.
        if (!showingCredits)
            return;

        paused = !paused;

        var pauseGraph = MAUWorld.Instance.UIController.m_pauseGraph;

        if (!paused)
        {
            TweenAlphaUI.Begin(pauseGraph.gameObject, 0.2f, 0);
            WindowManager.HideButtonClose(true);
            WindowManager.HideButtonBack(true);

            if(creditsMusic != null)
                creditsMusic.Resume();

            MAUWorld.Instance.UIController.Cursor.ForceState(MAUCursor.CursorState.Hidden);
        }
        else
        {
            pauseGraph.color = Color.white;
            pauseGraph.rectTransform.localScale = Vector3.one * 0.64f;
            TweenAlphaUI.Begin(pauseGraph.gameObject, 2f, 0);
            TweenScale.Begin(pauseGraph.gameObject, 2f, Vector3.one, null);
            WindowManager.ShowButtonClose(true);

            if(!WindowManager.IsShowingEndCredits)
                WindowManager.ShowButtonBack(true);

            if (creditsMusic != null)
                creditsMusic.Pause();

            MAUWorld.Instance.UIController.Cursor.ForceState(MAUCursor.CursorState.Visible);
        }

        // In gamepad mode the hints are refreshed so the label flips, and the cursor stays hidden.
        if(MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
        {
            ShowGamepadControls();
            MAUWorld.Instance.UIController.Cursor.ForceState(MAUCursor.CursorState.Hidden);
        }
    }

    private void Update()
    {
        // Runs only in gamepad mode while scrolling. Any key resets the 5-second countdown and, if
        // the hints are hidden, fades them in; the countdown only runs while not paused, so the
        // hints stay up during a pause.
        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad && showingCredits)
        {
            if(showingGamepadButtonsNextFrame)
            {
                showingGamepadButtonsNextFrame = false;
                showingGamepadButtons = true;
            }

            if (Input.anyKeyDown)
            {
                hideGamepadButtonsElapsedTime = hideGamepadButtonsTime;

                if(!showingGamepadButtons && !showingGamepadButtonsNextFrame)
                    ShowGamepadControls(true);
            }

            if (showingGamepadButtons && !paused)
            {
                hideGamepadButtonsElapsedTime -= Time.deltaTime;

                if (hideGamepadButtonsElapsedTime < 0)
                    HideGamepadControls(true);
            }
        }
    }

    public void StopVideo()
    {
        // The end callback is cleared before stopping, so OnCreditsVideoEnds does not run when the
        // window is hidden early.
        if(video != null)
        {
            video.onVideoEnds = null;
            video.Stop();
            video = null;
        }
    }

    public IEnumerator VeilFadeAll(float aniTime = 1)
    {
        // Completes once the full veil's alpha tween to 1 is no longer enabled.
        var tween = TweenAlphaUI.Begin(fullVeil.gameObject, aniTime, 1);

        while(tween.enabled)
            yield return null;
    }


    private Text GetText()
    {
        Text text;

        // Reuses a free text if there is one, otherwise creates and registers a new one; either
        // way it comes back active.
        if(availableTexts.Count > 0)
        {
            text = availableTexts.Pop();
        }
        else
        {
            text = CreateText();
            existingTexts.Add(text);
        }

        text.gameObject.SetActive(true);

        return text;
    }

    private void ReturnText(Text text)
    {
        // The Contains check keeps a text from being pushed twice.
        if (!availableTexts.Contains(text))
            availableTexts.Push(text);

        text.gameObject.SetActive(false);
    }

    private void ReturnAllTexts()
    {
        // Clearing first and pushing every created text leaves each one available exactly once.
        availableTexts.Clear();

        foreach (Text text in existingTexts)
            ReturnText(text);
    }

    public IEnumerator FadeAllTexts(float aniTime = 1)
    {
        // Fades every text's gradient to clear, starting up to 10 tweens per frame, then waits on
        // the last text's pair, since all share one duration.
        Tweener tweenS = null, tweenE = null;
        var current = 0;
        var yieldEachElements = 10;

        foreach (Text text in existingTexts)
        {
            tweenS = TweenStartColorUIGradient.Begin(text.gameObject, aniTime, Color.clear);
            tweenE = TweenEndColorUIGradient.Begin(text.gameObject, aniTime, Color.clear);

            current++;

            if(current % yieldEachElements == 0)
                yield return null;
        }

        while((tweenS != null && tweenS.enabled) || (tweenE != null && tweenE.enabled))
            yield return null;
    }

    private Image GetImage(string logoName)
    {
        Image image;

        if(availableImages.Count > 0)
        {
            image = availableImages.Pop();
        }
        else
        {
            image = CreateImage();
            existingImages.Add(image);
        }

        // Loads the sprite by name under UI/CreditsLogos. SetNativeSize then makes sizeDelta the
        // sprite's pixel size, which the layout reads to advance yPos; the colour is reset to
        // opaque white on every reuse.
        image.sprite = Resources.Load<Sprite>("UI/CreditsLogos/" + logoName);

        image.gameObject.SetActive(true);
        image.color = Color.white;
        image.SetNativeSize();

        return image;
    }

    private void ReturnImage(Image image)
    {
        if (!availableImages.Contains(image))
            availableImages.Push(image);

        image.gameObject.SetActive(false);
    }

    private void ReturnAllImages()
    {
        // Same reset as ReturnAllTexts, for images.
        availableImages.Clear();

        foreach (Image image in existingImages)
            ReturnImage(image);
    }

    public IEnumerator FadeAllImages(float aniTime = 1)
    {
        // Starts one alpha fade per frame and returns without waiting for the fades to finish.
        foreach (Image image in existingImages)
        {
            TweenAlphaUI.Begin(image.gameObject, aniTime, 0);

            yield return null;
        }
    }

    private int GetLines(string str)
    {
        // Counts '\n' characters plus one; "A\nB" gives 2 and an empty string gives 1.
        int lines = 1;

        for (int i = 0; i < str.Length; i++)
            if (str[i] == '\n')
                lines++;

        return lines;
    }
}
