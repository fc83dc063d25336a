using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MAUMenuWindowControls : MAUMenuWindow
{
    public Image controllerImage;

    public Transform textsPS4;
    public Transform textsXBO;

    public Transform textsMOUSE;
    public Transform headersMOUSE;

    public Transform textsTOUCH;
    public Transform headersTOUCH;

    public MAUMenuButtonGroup buttonGroup;

    private List<MAUFloatingText> infoTexts = new List<MAUFloatingText>();
    private MAUInputMode lastInputMode;
    private bool showingTexts = false;


    #region MAUMenuWindow

    public override void Initialize()
	{
		if (!initialized) {
            base.Initialize();

            #if UNITY_WEBGL
                buttonGroup.GetButton("TouchButton").ButtonEnabled = false;
                buttonGroup.GetButton("GamePadButton").ButtonEnabled = false;
            #endif

            initialized = true;
		}
	}

	public override void Show()
	{
		base.Show();

		if(this.name == "ControlsPC")
        {
			lastInputMode = MAUWorld.Instance.InputMode;

			buttonGroup.GetButton("TouchButton").ButtonEnabled = Input.touchSupported;
			buttonGroup.GetButton("GamePadButton").ButtonEnabled = MAUGamePad.isGamePadPresent;
            buttonGroup.GetButton("MouseButton").Interactable = MAUGamePad.isGamePadPresent;

            if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
            {
                this.focusableElements.FocusElement(InputModeToColumn(MAUWorld.Instance.InputMode));
            }
            else
            {
                ShowInfo(lastInputMode);
            }

			if (buttonGroup != null) {
				buttonGroup.SetSelected(MAUWorld.Instance.InputMode.ToString() + "Button");
			}

			MAUMessaging.AddListener(GameEvent.GamepadPluggedIn, OnGamePadPlug);
			MAUMessaging.AddListener(GameEvent.GamepadUnplugged, OnGamePadPlug);
		}
        else
        {
            // En caso de que utilice este código en otro Hijo de Ventana, cambiar el booleano a false.
            ShowInfo(MAUWorld.Instance.InputMode, true);
        }

	}

	public override void Hide()
	{
		base.Hide();

		TweenAlphaUI.Begin(controllerImage.gameObject, 0.2f, 0f);
		MAUFloatingTextManager.Instance.HideAll(0.05f);
		showingTexts = false;

		if (this.name == "ControlsPC") {
			MAUMessaging.RemoveListener(GameEvent.GamepadPluggedIn, OnGamePadPlug);
			MAUMessaging.RemoveListener(GameEvent.GamepadUnplugged, OnGamePadPlug);

			MAUSavedGamesManager.Instance.config.inputMode = MAUWorld.Instance.InputMode.ToString();
			MAUSavedGamesManager.Instance.SaveConfig();
		}
	}

    public override void HideEnds()
    {
        base.HideEnds();

        controllerImage.color = (Color.white * new Color(1f, 1f, 1f, 0f));
    }

    #endregion

    #region InputMode: Btn States and Show Info

    private void ShowInfo(MAUInputMode inputMode, bool forceShow = false)
    {
        if (!forceShow && lastInputMode == inputMode && showingTexts)
        {
            return;
        }

        lastInputMode = inputMode;

        foreach (MAUFloatingText infoText in infoTexts)
        {
            infoText.HideText(0.05f, true);
        }
        infoTexts.Clear();
        controllerImage.color = (Color.white * new Color(1f, 1f, 1f, 0f));

        switch (inputMode)
        {
            case MAUInputMode.Mouse:
                controllerImage.sprite = Resources.Load<Sprite>("UI/Controller/MOUSE_CONTROLS");
                StartCoroutine(ShowCursorControls(headersMOUSE, textsMOUSE));
                break;

            case MAUInputMode.GamePad:
            {
                MAUGamePad.MAUGamePadType gamePadType = MAUGamePad.currentGamepadType;
                switch (gamePadType)
                {
                    case MAUGamePad.MAUGamePadType.None:
                    case MAUGamePad.MAUGamePadType.Xbox:
                        controllerImage.sprite = Resources.Load<Sprite>("UI/Controller/XBO_Gamepad");
                        StartCoroutine(ShowTexts(textsXBO, MAUFloatingText.TextPivot.LeftDown));
                        break;
                    case MAUGamePad.MAUGamePadType.PS4:
                        controllerImage.sprite = Resources.Load<Sprite>("UI/Controller/PS4_Gamepad");
                        StartCoroutine(ShowTexts(textsPS4, MAUFloatingText.TextPivot.LeftDown));
                        break;
                }

                break;
            }

            case MAUInputMode.Touch:
                controllerImage.sprite = Resources.Load<Sprite>("UI/Controller/TOUCH_CONTROLS");
                StartCoroutine(ShowCursorControls(headersTOUCH, textsTOUCH));
                break;
        }

        TweenAlphaUI.Begin(controllerImage.gameObject, 0.5f, 1f);

        showingTexts = true;
    }


    private IEnumerator ShowTexts(Transform parent, MAUFloatingText.TextPivot pivot = MAUFloatingText.TextPivot.LeftDown, bool centerHeight = true)
    {
        MAUFloatingText floatingText = null;
        RectTransform textRect = null;
        string textData = string.Empty;
        for (int i = 0; i < parent.childCount; i++)
        {
            textRect = parent.GetChild(i).GetComponent<RectTransform>();
            textData = MAUWorld.Instance.Script.GetGeneralStringText(textRect.name, string.Empty);

            floatingText = MAUFloatingTextManager.Instance.ShowText(
                textData,
                (int)textRect.anchoredPosition.x,
                (int)-textRect.anchoredPosition.y,
                pivot,
                TextAlignment.Left,
                0.5f,
                (this.name == "ControlsPC") ? 28 : 34,
                0.9f
            );

            infoTexts.Add(floatingText);
        }

        yield return null;

        if (centerHeight)
        {
            foreach (MAUFloatingText infoText in infoTexts)
            {
                infoText.Rect.anchoredPosition -= new Vector2(0f, infoText.Rect.sizeDelta.y / 2f);
            }
        }
    }

    private IEnumerator ShowCursorControls(Transform parentHeaders, Transform parentTexts)
    {
        int headerX = 910;
        int textX = 928;

        string text = string.Empty;
        RectTransform textRect = null;
        MAUFloatingText[] headers = new MAUFloatingText[parentHeaders.childCount];
        MAUFloatingText[] texts = new MAUFloatingText[parentTexts.childCount];

        for (int i = 0; i < parentHeaders.childCount; i++)
        {
            textRect = parentHeaders.GetChild(i).GetComponent<RectTransform>();
            text = MAUWorld.Instance.Script.GetGeneralStringText(textRect.name, string.Empty);

            headers[i] = MAUFloatingTextManager.Instance.ShowText(
                text,
                (int)textRect.anchoredPosition.x,
                (int)-textRect.anchoredPosition.y,
                MAUFloatingText.TextPivot.RightDown,
                TextAlignment.Right,
                0.5f,
                (this.name == "ControlsPC") ? 34 : 42,
                0.9f
            );

            infoTexts.Add(headers[i]);
        }

        for (int i = 0; i < parentTexts.childCount; i++)
        {
            textRect = parentTexts.GetChild(i).GetComponent<RectTransform>();
            text = MAUWorld.Instance.Script.GetGeneralStringText(textRect.name, string.Empty);

            texts[i] = MAUFloatingTextManager.Instance.ShowText(
                text,
                (int)textRect.anchoredPosition.x,
                (int)-textRect.anchoredPosition.y,
                MAUFloatingText.TextPivot.LeftUp,
                TextAlignment.Left,
                0.5f,
                (this.name == "ControlsPC") ? 28 : 34,
                0.9f
            );

            infoTexts.Add(texts[i]);
        }

        yield return null;

        int gap = 28;
        float totalHeight = 0;
        for (int i = 0; i < texts.Length; i++)
        {
            if (i > 0)
            {
                totalHeight += gap;
            }

            totalHeight += texts[i].Rect.sizeDelta.y;
        }

        float posY = -((MAUConstants.REFERENCE_RESOLUTION_HEIGHT - totalHeight) / 2f);

        if (this.name == "ControlsPC")
        {
            posY -= 100f;
        }

        for (int i = 0; i < texts.Length; i++)
        {
            headers[i].Rect.anchoredPosition = new Vector2(headerX - headers[i].Rect.sizeDelta.x, posY + 7);
            texts[i].Rect.anchoredPosition = new Vector2(textX, posY);

            posY -= texts[i].Rect.sizeDelta.y + gap;
        }
    }


	public override void OnInputModeChanged(MAUInputMode inputMode)
	{
        MAUFloatingTextManager.Instance.HideAll(0.05f);
		showingTexts = false;

		base.OnInputModeChanged(inputMode);

		StartCoroutine(OnInputModeChanged_Coroutine());
	}

	private IEnumerator OnInputModeChanged_Coroutine()
	{
		MAUSL.LockInputAndHideCursor();

		if (this.name == "ControlsPC") {
			ShowInfo(MAUWorld.Instance.InputMode);

		    if (buttonGroup != null) {
                buttonGroup.SetSelected(MAUWorld.Instance.InputMode.ToString() + "Button");
            }

            yield return new WaitForSeconds(0.5f);

            this.focusableElements.UnfocusAllElement();
		}
		else {
			TweenAlphaUI.Begin(controllerImage.gameObject, 0.5f, 0f);

            yield return new WaitForSeconds(0.75f);

			Show();

			TweenAlphaUI.Begin(controllerImage.gameObject, 0.5f, 1f);
		}

		if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
        {
            MAUFloatingTextManager.Instance.ShowText(
                MAUWorld.Instance.Script.GetGeneralStringText("Back", string.Empty),
                50,
                MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50,
                MAUFloatingText.TextPivot.LeftDown,
                TextAlignment.Center,
                0.05f
            );
        }

        MAUSL.UnlockInputAndShowCursor();
	}

    private int InputModeToColumn(MAUInputMode mode)
    {
        switch (mode)
        {
            case MAUInputMode.Mouse:
                return 1;
            case MAUInputMode.GamePad:
                return 0;
            case MAUInputMode.Touch:
                return 2;
        }

        return 1;
    }

    public void OnGamePadClicked()
	{
		if(MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
        {
			return;
		}

        MAUFloatingTextManager.Instance.ShowText(
            MAUWorld.Instance.Script.GetGeneralStringText("Back", string.Empty),
            50,
            MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50,
            MAUFloatingText.TextPivot.LeftDown,
            TextAlignment.Center,
            0.05f
        );

        Debug.LogWarning("OnGamePadClicked");

		MAUFloatingTextManager.Instance.HideAll(0.05f);
		showingTexts = false;

		MAUWorld.Instance.InputMode = MAUInputMode.GamePad;
		MAUMessaging.Send(GameEvent.InputModeChange, MAUWorld.Instance.InputMode);

		WindowManager.HideButtonBack(true);
		WindowManager.HideButtonClose(true);
	}

	public void OnMouseClicked()
	{
		if(MAUWorld.Instance.InputMode == MAUInputMode.Mouse)
        {
			return;
		}

		Debug.LogWarning("OnMouseClicked");
		MAUFloatingTextManager.Instance.HideAll(0.05f);
		showingTexts = false;

		MAUWorld.Instance.InputMode = MAUInputMode.Mouse;
		MAUMessaging.Send(GameEvent.InputModeChange, MAUWorld.Instance.InputMode);

		WindowManager.ShowButtonBack(true);
		WindowManager.ShowButtonClose(true);
	}

	public void OnTouchClicked()
	{
		if(MAUWorld.Instance.InputMode == MAUInputMode.Touch)
        {
			return;
		}
	}

    public void OnButtonUnfocused()
    {
        if (AnimationInProgress) {
            return;
        }

        ShowInfo(MAUWorld.Instance.InputMode);
    }

    public void RefreshInfo(string focused)
    {
        if (AnimationInProgress) {
            return;
        }

        switch (focused)
        {
            case "GamePad":
                ShowInfo(MAUInputMode.GamePad);
                break;
            case "Mouse":
                ShowInfo(MAUInputMode.Mouse);
                break;
            case "Touch":
                ShowInfo(MAUInputMode.Touch);
                break;
            default:
                break;
        }
    }

	private bool OnGamePadPlug(GameEvent gameEvent, params object[] param)
	{
		buttonGroup.GetButton("GamePadButton").ButtonEnabled = MAUGamePad.isGamePadPresent;

        if (lastInputMode != MAUWorld.Instance.InputMode)
        {
            this.focusableElements.FocusElement(InputModeToColumn(MAUWorld.Instance.InputMode));

            if (buttonGroup != null) {
				buttonGroup.SetSelected(MAUWorld.Instance.InputMode.ToString() + "Button");
			}
        }

        buttonGroup.GetButton("MouseButton").Interactable = (Input.touchSupported || MAUGamePad.isGamePadPresent);

		return false;
	}

	#endregion
}
