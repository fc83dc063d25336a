/*
 * Shows a modal information balloon whose text is split into an optional header and centred lines,
 * with optional Yes/No buttons and a background veil. Show first hides any previous content,
 * registers a click or gamepad listener at highest priority, adds the callbacks and starts the
 * ShowBalloon coroutine. ShowBalloon parses the text and fills the layout container from pooled
 * line and gap objects. It then waits for layout, sizes and places the balloon, and announces
 * DialogShowed once any opening viewport or item window has finished animating. A click or button
 * press runs the Yes or No callback and moves MAUDialogManager to the next dialog row, while Hide
 * re-pools every object, removes the listeners and clears the static isShowingInfoDialog flag that
 * Show sets.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MAUDialogCanvasInfo : MAUDialogCanvas {

    /// <summary>
    /// Static, so it is shared by every instance and subclass; OnClick only acts while it is true.
    /// </summary>
    public static bool isShowingInfoDialog = false;
    /// <summary>
    /// Only YES_NO is compared against in this class: it changes the visible buttons, the corner
    /// icon, the advance tip and which inputs are accepted.
    /// </summary>
    public enum InfoType { NORMAL = 0, TEMPORAL = 1, YES_NO = 2 };
    public delegate void ButtonCallback();

    public RectTransform infoContainer;
    public MAUUITextWithButtons textHeader;
    public Transform textInfoContainer;
    public Transform textWithButtonsPrefab;
    public GameObject buttonsYesNoGamepad;
    public GameObject buttonsYesNo;

    private List<MAUUITextWithButtons> textInfo = new List<MAUUITextWithButtons>();

    private InfoType _infoType;
    public InfoType infoType
    {
        get { return _infoType; }
    }
    public Image cornerIcon;
    public Sprite questionIcon;
    public Sprite infoIcon;

    public MAUUITextWithButtons[] yesTextButtons;
    public MAUUITextWithButtons[] noTextButtons;

    ButtonCallback onButtonYesPressed;
    ButtonCallback onButtonNoPressed;

    public GameObject infoVeil;

    /// <summary>
    /// Every line object ever created stays in this list so that Hide can deactivate and re-pool
    /// all of them; this class does not destroy them.
    /// </summary>
    private List<MAUUITextWithButtons> existingTexts = new List<MAUUITextWithButtons>();
    /// <summary>
    /// Rebuilt from existingTexts on each return, so after Hide it holds every created line object.
    /// </summary>
    private Stack<MAUUITextWithButtons> availableTexts = new Stack<MAUUITextWithButtons>();

    /// <summary>
    /// Same pooling scheme as the text lists, used for the empty spacer objects that stand for
    /// blank lines.
    /// </summary>
    private List<LayoutElement> existingGaps = new List<LayoutElement>();
    private Stack<LayoutElement> availableGaps = new Stack<LayoutElement>();

    protected override void Start ()
    {
        // The inherited single text component is switched off because the lines are drawn by
        // pooled MAUUITextWithButtons objects.
        if (text != null)
            text.enabled = false;

        // Extra width and height added around the laid-out content in CalculateSize.
        padding = new Vector2 (160, 120);
    }
	
	protected override void Update ()
    {
        base.Update();
    }

    /// <summary>
    /// Ignores the position, width, peak and offset arguments and shows the text as a NORMAL dialog
    /// with no callbacks and no veil.
    /// </summary>
    public override void Show(string dialog, System.Nullable<Vector2> fixedPosition = null, float fixedWidth = 0f, BallonPeakPosition peak = BallonPeakPosition.NoPeak, float offsetPercent = 0.2f)
    {
        Debug.LogWarning("[MAUDialogCanvasInfo][Show] En un infoDialog no deberias llamar a este Show()");
        Show(dialog, InfoType.NORMAL, null, null, null, false);
    }

    //MAUDialogCanvasInfo también tira de este metodo Show
    public virtual void Show(string dialog, InfoType infoType, ButtonCallback callbackYES = null, ButtonCallback callbackNO = null, Vector2? fixedPosition = null, bool withVeil = false)
    {
        // Hide nulls the old callbacks and removes both listeners first, so the += below starts
        // from null and a listener is never left registered from a previous dialog.
        Hide();
        // Only one input listener is registered, chosen by whether the gamepad is enabled at the
        // moment Show runs.
        if (MAUGamePad.Instance.GamepadEnabled)
        {
            MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamePadPressed, MAUMessaging.Priority.Highest);
        }
        else
        {
            MAUMessaging.AddListener(GameEvent.Click, OnClick, MAUMessaging.Priority.Highest);
        }
        gameObject.SetActive(true);

        onButtonYesPressed += callbackYES;
        onButtonNoPressed += callbackNO;

        if (withVeil)
            ShowInfoVeil();

        // The balloon is built over the next frames, but isShowingInfoDialog becomes true at once,
        // before anything is visible.
        StartCoroutine(ShowBalloon(dialog, infoType, fixedPosition));

        isShowingInfoDialog = true;
    }

    public override void Hide()
    {
        onButtonYesPressed = null;
        onButtonNoPressed = null;

        ReturnAllTextWithButtons();
        ReturnAllGaps();

        // The image is disabled and the scale set to zero so nothing shows until ShowBalloon and
        // OnViewportOrItemOpenAnimationEnds restore them.
        imageBalloon.enabled = false;
        HideGamepadA();
        balloonRectTransform.localScale = Vector2.zero;

        gameObject.SetActive(false);

        // Both listeners are removed whichever one Show added.
        MAUMessaging.RemoveListener(GameEvent.Click, OnClick);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamePadPressed);

        isShowingInfoDialog = false;

        HideInfoVeil();
    }

    /// <summary>
    /// YES_NO dialogs show no advance tip; every other type uses the base behaviour.
    /// </summary>
    public override void ShowAdvanceDialogTip(float delay = 0)
    {
        if (_infoType!=InfoType.YES_NO)
            base.ShowAdvanceDialogTip(delay);
    }

    /// <summary>
    /// Returns true for any click while an info dialog is showing and false otherwise; the click
    /// advances through OnButtonYesPressed, except in YES_NO dialogs, where it triggers nothing
    /// here.
    /// </summary>
    bool OnClick (GameEvent gameEvent, params object[] param)
    {
        if (isShowingInfoDialog)
        {
            if (_infoType != InfoType.YES_NO)
                OnButtonYesPressed();
            return true;
        }
        return false;
    }

    protected IEnumerator ShowBalloon (string dialog, InfoType _infoType, Vector2? fixedPosition = null)
    {
        // Stored before the first yield so ShowAdvanceDialogTip, OnClick and OnGamePadPressed see
        // the new type straight away.
        this._infoType = _infoType;

        string header;
        string[] lines;

        ProcessPhrase(dialog, out header, out lines);

        if (header.Trim() != string.Empty)
        {
            textHeader.transform.parent.gameObject.SetActive(true);
            textHeader.isHeader = true;
            textHeader.ShowText(header, TextAlignment.Center, 0.05f, null);
        }
        else
        {
            textHeader.transform.parent.gameObject.SetActive(false);
        }

        // Each entry becomes either a text object or a gap at sibling index i, so the container
        // keeps the original order; lines ["Line one", "", "Line two"] give a text, a gap and a
        // text at indices 0, 1 and 2.
        for (int i = 0; i < lines.Length; ++i)
        {
            if (lines[i] != string.Empty)
            {
                //Hacemos visible la linea de texto
                MAUUITextWithButtons newText = GetTextWithButtons();
                //Vamos añadiendo las líneas dentro del container con LayoutGroups más arriba

                newText.transform.SetParent(textInfoContainer);
                newText.transform.localScale = Vector3.one;
                newText.transform.SetSiblingIndex(i);
                newText.ShowText(lines[i], TextAlignment.Center, 0.05f, null);
            }
            else
            {
                LayoutElement gap = GetGap();
                gap.transform.SetParent(textInfoContainer);
                gap.transform.localScale = Vector3.one;
                gap.transform.SetSiblingIndex(i);
            }
        }

        // These must be activated before the loops below, because a Yes/No label is only filled
        // when its button is active and enabled.
        buttonsYesNo.SetActive(_infoType == InfoType.YES_NO && MAUWorld.Instance.InputMode != MAUInputMode.GamePad);
        buttonsYesNoGamepad.SetActive(_infoType == InfoType.YES_NO && MAUWorld.Instance.InputMode == MAUInputMode.GamePad);

        cornerIcon.sprite = _infoType == InfoType.YES_NO ? questionIcon : infoIcon;
        
        for (int i = 0; i < yesTextButtons.Length; i++)
        {
            if (yesTextButtons[i].isActiveAndEnabled) {
                // In gamepad mode the accept-button tag goes after the word Yes, while the No
                // label gets the cancel tag in front.
                yesTextButtons[i].ShowText(MAUWorld.Instance.Script.GetGeneralStringText("Yes") + (MAUWorld.Instance.InputMode == MAUInputMode.GamePad ? " <ButtonAccept>" : ""), TextAlignment.Center, 0.05f, null, MAUWorld.Instance.UIController.GetLanguageFontSizeFloatingText());
            }
        }

        for (int i = 0; i < noTextButtons.Length; i++)
        {
            if (noTextButtons[i].isActiveAndEnabled) {
                noTextButtons[i].ShowText((MAUWorld.Instance.InputMode == MAUInputMode.GamePad ? "<ButtonCancel> " : "") + MAUWorld.Instance.Script.GetGeneralStringText("No"), TextAlignment.Center, 0.05f, null, MAUWorld.Instance.UIController.GetLanguageFontSizeFloatingText());
            }
        }

        // Waits a frame so the layout groups can resize infoContainer to its new children before
        // CalculateSize reads its sizeDelta.
        yield return null;
        //Ahora calculamos tamaño de la ventanita en base al text
        CalculateSize(dialog);
        yield return null;

        //Mostramos el globo entero de golpe al final. NO tiene animaciones implementadas
        balloonRectTransform.localScale = Vector2.one;

        currentPeak = BallonPeakPosition.NoPeak;
        CalculatePosition(fixedPosition);

        //Hasta que no termine la colocación del diálogo y la animacion del viewport no lanzamos el DialogShowed
        if (MAUInventoryManager.Instance.UseWindowController.CurrentItemToUseWith != null &&
            MAUInventoryManager.Instance.UseWindowController.CurrentItemToUseWith.State == UIElementState.Hidden)
        {
            MAUMessaging.AddListener(GameEvent.ItemsToUseWithWindowsOpenAnimationEnd, OnViewportOrItemOpenAnimationEnds, true);
        }
        else if (MAUViewportManager.Instance.CurrentViewport == null || MAUViewportManager.Instance.CurrentViewport.State != UIElementState.Hidden)  
        {
            OnViewportOrItemOpenAnimationEnds(GameEvent.ViewportOpenAnimationEnds);
        }
        else
        {
            MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOrItemOpenAnimationEnds, true);
        }
    }

    /// <summary>
    /// For example "&lt;h&gt;Title&lt;BR&gt;Line one&lt;BR&gt;&lt;BR&gt;Line two" gives header
    /// "Title" and lines ["Line one", "", "Line two"]; without a leading &lt;h&gt; piece the header
    /// is empty and every piece is a line.
    /// </summary>
    void ProcessPhrase(string phrase, out string header, out string[] lines)
    {
        //Primero transformamos los <BR> en saltos que el unity entiende
        string gophrase = phrase.Replace("\n", string.Empty).Replace("<BR>", "\n").Replace("<br>", "\n");

        //Separamos las distintas líneas por los saltos de línea que hemos metido
        string[] splitted = gophrase.Split('\n');

        header = string.Empty;

        // Only the first piece can be the header, and only when, after trimming, it starts with
        // <h> or <H>.
        if (splitted[0].Trim().StartsWith("<h>")
            || splitted[0].Trim().StartsWith("<H>"))
        {
            header = splitted[0].Trim().Replace("<h>", string.Empty)
                .Replace("<H>", string.Empty);
        }

        //Creamos un array de líneas STRING que ignoraran la tag de cabecera
        lines = new string[splitted.Length - (header==string.Empty? 0:1)];

        for (int i = header == string.Empty ? 0 : 1; i < splitted.Length; ++i)
        {
            //Eliminamos tabulaciones q se hayan quedado por ahi colgadas
            if (header == string.Empty)
            {
                lines[i] = splitted[i].Trim();
            }
            else
            {
                lines[i-1] = splitted[i].Trim();
            }
        }
    }

    /// <summary>
    /// Runs either directly from ShowBalloon or as an event listener, and always returns false.
    /// </summary>
    protected override bool OnViewportOrItemOpenAnimationEnds (GameEvent gameEvent, params object[] param)
    {
        imageBalloon.enabled = true;
        ShowAdvanceDialogTip();
        MAUMessaging.Send(GameEvent.DialogShowed, new object[] { this });
        return false;
    }
    
    protected override void CalculateSize (string dialog)
    {
        // Abs guards against a negative sizeDelta under stretched anchors; an 800 by 300 container
        // gives a 960 by 420 balloon with the padding set in Start.
        balloonRectTransform.SetWidth(Mathf.Abs(infoContainer.sizeDelta.x) + padding.x);
        balloonRectTransform.SetHeight(Mathf.Abs(infoContainer.sizeDelta.y) + padding.y);
    }

    public override void CalculatePosition (Vector2? fixedPosition)
    {
        if (fixedPosition != null)
        {
           // BottomSpace is subtracted from the y of a supplied position before SetPosition.
           SetPosition(fixedPosition.Value - new Vector2 (0, MAUResolutionManager.BottomSpace));
        }
        else
        {
            // Without a supplied position the balloon goes to a fixed anchored position.
            balloonRectTransform.anchoredPosition = new Vector2(960, -538);
        }

    }

    private void ShowInfoVeil ()
    {
        if (infoVeil != null)
        {
            // Fades the veil to alpha 0.5 over 0.3 seconds; HideInfoVeil fades it back to 0 over
            // the same time.
            TweenAlphaUI.Begin(infoVeil, 0.3f, 0.5f);
        }
    }

    private void HideInfoVeil()
    {
        if (infoVeil != null)
        {
            TweenAlphaUI.Begin(infoVeil, 0.3f, 0.0f);
        }
    }
    
    /// <summary>
    /// Replaces both callbacks, whereas Show adds to them.
    /// </summary>
    public void SetYesNoDelegates (ButtonCallback onYesButtonPressed, ButtonCallback onNoButtonPressed)
    {
        onButtonYesPressed = onYesButtonPressed;
        onButtonNoPressed = onNoButtonPressed;
    }

    /// <summary>
    /// Called from OnClick and from gamepad Accept; it runs the callback if there is one, then
    /// advances to the next dialog row even when there is none.
    /// </summary>
    public void OnButtonYesPressed ()
    {
        if (onButtonYesPressed != null)
            onButtonYesPressed.Invoke();
        
        //Buscar el siguiente dialogo para mostrar como tal
        MAUDialogManager.Instance.GoToNextDialogRow();
    }

    /// <summary>
    /// Reached from gamepad Cancel in YES_NO dialogs; like Yes, it always advances to the next
    /// dialog row.
    /// </summary>
    public void OnButtonNoPressed()
    {
        if (onButtonNoPressed != null)
            onButtonNoPressed.Invoke();

        //Buscar el siguiente dialogo para mostrar como tal
        MAUDialogManager.Instance.GoToNextDialogRow();
    }

    #region TEXTMANAGEMENT

    /// <summary>
    /// Pops a pooled line or instantiates one under this transform and registers it in
    /// existingTexts; ShowBalloon then reparents it into the container.
    /// </summary>
    private MAUUITextWithButtons GetTextWithButtons()
    {
        MAUUITextWithButtons textWithButtons;
        if (availableTexts.Count > 0)
        {
            textWithButtons = availableTexts.Pop();
        }
        else
        {
            GameObject newTextWithButtonsObject = (GameObject)GameObject.Instantiate(textWithButtonsPrefab.gameObject);
            newTextWithButtonsObject.transform.SetParent(transform);
            newTextWithButtonsObject.transform.localScale = Vector3.one;
            textWithButtons = newTextWithButtonsObject.GetComponent<MAUUITextWithButtons>();
            existingTexts.Add(textWithButtons);
        }
        textWithButtons.gameObject.SetActive(true);

        return textWithButtons;
    }

    protected void ReturnAllTextWithButtons()
    {
        // Cleared first so objects still in the stack are not pushed a second time.
        availableTexts.Clear();
        foreach (MAUUITextWithButtons text in existingTexts)
        {
            // Hidden with zero animation time so the text disappears immediately.
            if (text.IsShowing)
                text.HideText(0f);
            text.gameObject.SetActive(false);
            availableTexts.Push(text);
        }
    }

    #endregion

    #region GAPS

    LayoutElement GetGap ()
    {
        LayoutElement gap;
        if (availableGaps.Count > 0)
        {
            gap = availableGaps.Pop();
        }
        else
        {
            GameObject newGapObject = new GameObject("Gap");
            newGapObject.transform.SetParent(transform);
            newGapObject.transform.localScale = Vector3.one;
            gap = newGapObject.AddComponent<LayoutElement>();
            // A blank line gets a preferred height of 2 in the layout.
            gap.preferredHeight = 2;
            existingGaps.Add(gap);
        }
        gap.gameObject.SetActive(true);

        return gap;
    }

    protected void ReturnAllGaps ()
    {
        availableGaps.Clear();
        foreach (LayoutElement gap in existingGaps)
        {
            gap.gameObject.SetActive(false);
            availableGaps.Push(gap);
        }
    }

    #endregion

    /// <summary>
    /// Expects exactly one parameter, the button as an int; in YES_NO Accept means Yes and Cancel
    /// means No, otherwise only Accept acts, yet any single-parameter event returns true.
    /// </summary>
    private bool OnGamePadPressed(GameEvent gameEvent, object[] param)
    {
        if (param != null && param.Length == 1)
        {

            MAUGamePadButton button = (MAUGamePadButton)((int)param[0]);
            if (_infoType == InfoType.YES_NO)
            {
                switch (button)
                {
                    case MAUGamePadButton.Accept:
                        OnButtonYesPressed();
                        break;
                    case MAUGamePadButton.Cancel:
                        OnButtonNoPressed();
                        break;
                }
            }
            else
            {
                switch (button)
                {
                    case MAUGamePadButton.Accept:
                        OnButtonYesPressed();
                        break;
                }
            }
            return true;
        }
        return false;
    }
}
