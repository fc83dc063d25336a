using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;

public class CALVETIAStoryBoard : MonoBehaviour {

    public ScrollRect scroll;
    private RectTransform scrollRect;

    public CALVETIAStoryBoardElement selectedElement;
    public CALVETIAStoryBoardElement nextFocusedElement;
    public Image viewportFrame;

    private CALVETIAAnimatedColor aniFrameColor;
    private CALVETIAAnimatedVector2 aniFrameSize;
    private CALVETIAAnimatedVector2 aniFramePosition;
    private Vector2 fameOrigin;

    private bool closeStoryBoardAfterMinimizeElement = false;

    public RectTransform ScrollRect {
        get { return scrollRect; }
    }

    public bool locked = false;
    public bool highlightSelectedElement = false;
    private bool showing = false;
    private bool loading = false;

    private CALVETIAAnimatedVector2 aniScrollPosition = null;

    [HideInInspector]
    public int totalColumns = 2;
    [HideInInspector]
    public float elementWidth = 960;
    [HideInInspector]
    public float elementHeight = 540;

    public Color shadowedElementsColor = new Color(0, 0, 0, 0.66f);
    public float aniShadowTime = 0.1f;

    public float bringToFrontTime = 0.15f;
    public CALVETIAEasingType bringToFrontEase = CALVETIAEasingType.CubicEaseInOut;

    public AnimationCurve buttonsAnimationIn;
    public AnimationCurve buttonsAnimationOut;
    
    public GameObject gridButtonsGO;
    public GameObject closeButtonGO;

    public GameObject[] gridButtons;
    private RectTransform[] gridButtonsRect;
    private Image[] gridButtonsOff;

    private bool showingGridButtons = false;
    private bool showingControls = false;

    public RectTransform finalRowShadow;

    private enum Direction { LEFT, RIGHT, UP, DOWN};

    public int TotalElements {
        get { return storyBoardElements.Count; }
    }

    public float dialogWidth = 1000;
    private CALVETIAFloatingText[] gamepadTexts;

    private List<CALVETIAStoryBoardElement> storyBoardElements = new List<CALVETIAStoryBoardElement>();
    private int gamepadFocusedElement = -1;

    private Vector2 gamepadScrollSize = new Vector2(1586, 892);
    private float gamepadAnimationTime = 0.2f;

    public CALVETIAStoryBoardFrame frame;
    public RectTransform frameMask;

    void Awake() {
        if (gridButtons != null) {
            gridButtonsOff = new Image[gridButtons.Length];
            gridButtonsRect = new RectTransform[gridButtons.Length];

            for (int i = 0; i < gridButtons.Length; i++) {
                gridButtonsOff[i] = gridButtons[i].transform.FindChild("ImageOff").GetComponent<Image>();
                gridButtonsRect[i] = gridButtons[i].GetComponent<RectTransform>();
            }
        }
        scrollRect = scroll.GetComponent<RectTransform>();
    }

	public void Show () {
        MAUSL.LockInputAndHideCursor();
        CALVETIAHotspotManager.Instance.DisableAllMainHotspots();
        CALVETIAInventoryManager.Instance.CurrentInventory.Show(false, 0);
        CALVETIAInventoryManager.Instance.Lock = true;
        MAUSL.HideUI();
        CALVETIAWorld.Instance.UIController.UIButtonsLocked = true;

        CALVETIAMessaging.AddListener(GameEvent.Click, OnClick, CALVETIAMessaging.Priority.Highest, false);
        CALVETIAMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed, CALVETIAMessaging.Priority.Highest, false);
        CALVETIAMessaging.AddListener(GameEvent.GamepadPluggedIn, OnGamepadPluggedIn, CALVETIAMessaging.Priority.Highest, false);
        CALVETIAMessaging.AddListener(GameEvent.GamepadUnplugged, OnGamepadUnplugged, CALVETIAMessaging.Priority.Highest, false);

        ShowElements();
    }

    private void ShowElements() {
        highlightSelectedElement = false;

        scrollRect.sizeDelta = gamepadScrollSize;
        float gamepadYPosition = CALVETIAConstants.REFERENCE_RESOLUTION_HEIGHT * 0.5f - scrollRect.GetHeight() * 0.5f - 54 + CALVETIAResolutionManager.HalfExtraBottomSpace;
        scrollRect.anchoredPosition = new Vector2(0, CALVETIAWorld.Instance.InputMode == CALVETIAInputMode.GamePad ? gamepadYPosition : CALVETIAResolutionManager.HalfExtraBottomSpace);

        if (frameMask != null) {
            frameMask.sizeDelta = scrollRect.sizeDelta;
            frameMask.anchoredPosition = new Vector2(CALVETIAConstants.REFERENCE_RESOLUTION_WIDTH * 0.5f - scrollRect.sizeDelta.x * 0.5f, (CALVETIAConstants.REFERENCE_RESOLUTION_HEIGHT * 0.5f - scrollRect.sizeDelta.y * 0.5f) + scrollRect.anchoredPosition.y);
        }

        string[] savegameFiles = CALVETIASavedGamesManager.Instance.GetCheckpointNames();

        for(int i = 0; i < savegameFiles.Length; i++) {

            Sprite imageSprite = Resources.Load<Sprite>("SavegamesScreenshots/" + savegameFiles[i]);

            if (imageSprite == null) {
                imageSprite = Resources.Load<Sprite>("SavegamesScreenshots/Default");
            }

            GameObject storyBoardElementGO = (GameObject)Instantiate(Resources.Load<GameObject>("UI/StoryBoardElement"));
            storyBoardElementGO.name = imageSprite.name;
            storyBoardElementGO.transform.SetParent(scroll.content);
            CALVETIAStoryBoardElement element = storyBoardElementGO.GetComponent<CALVETIAStoryBoardElement>();
            element.image.sprite = imageSprite;
            element.storyBoard = this;
            element.dialogRow = CALVETIAWorld.Instance.Script.GeneralStringsDictionary[savegameFiles[i]];
            element.savegameFile = savegameFiles[i];

            storyBoardElements.Add(element);
        }

        if (CALVETIASavedGamesManager.Instance.HasAutoSave()) {
            Sprite imageSprite = CALVETIASavedGamesManager.Instance.currentSlot.GetScreenshotSprite();

            GameObject storyBoardElementGO1 = (GameObject)Instantiate(Resources.Load<GameObject>("UI/StoryBoardElement"));
            storyBoardElementGO1.name = CALVETIASavedGamesManager.Instance.autoSaveGameTag;
            storyBoardElementGO1.transform.SetParent(scroll.content);
            CALVETIAStoryBoardElement element = storyBoardElementGO1.GetComponent<CALVETIAStoryBoardElement>();
            element.image.sprite = imageSprite;
            element.storyBoard = this;
            element.dialogRow = CALVETIAWorld.Instance.Script.GeneralStringsDictionary[CALVETIASavedGamesManager.Instance.autoSaveGameTag];
            element.savegameFile = CALVETIASavedGamesManager.Instance.autoSaveGameTag;

            storyBoardElements.Add(element);
        }

        for (int i = 0; i < gridButtonsOff.Length; i++) {
            gridButtonsRect[i].anchoredPosition = Vector2.zero;
            gridButtons[i].SetActive(false);
            gridButtonsOff[i].color = new Color(1, 1, 1, 0);
        }

        gridButtons[totalColumns - 2].SetActive(true);
        TweenAlphaUI.Begin(gridButtonsOff[totalColumns - 2].gameObject, 0.15f, 1);

        HideControls(0);

        Layout(totalColumns);

        showing = true;
        SubscribeContinuousDisplacement();
    }

    public void Hide(bool shouldGoToInGameMenu = true) {
        StartCoroutine(HideCoroutine(shouldGoToInGameMenu));
    }

    IEnumerator HideCoroutine(bool shouldGoToInGameMenu = true) {
        HideControls();
        HideGamepadControls();
        MAUSL.LockInputAndHideCursor();

        locked = true;

        if (totalColumns != CALVETIASavedGamesManager.Instance.currentSlot.UserSettings.storyBoardGrid) {
            CALVETIASavedGamesManager.Instance.SaveUserSettings();
            while (CALVETIASavedGamesManager.Instance.isSavingGame) {
                yield return null;
            }
        }

        yield return StartCoroutine(HideElements());

        Resources.UnloadUnusedAssets();

        CALVETIAMessaging.RemoveListener(GameEvent.Click, OnClick);
        CALVETIAMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
        CALVETIAMessaging.RemoveListener(GameEvent.GamepadPluggedIn, OnGamepadPluggedIn);
        CALVETIAMessaging.RemoveListener(GameEvent.GamepadUnplugged, OnGamepadUnplugged);

        gameObject.SetActive(false);

        if (!loading) {
            if (shouldGoToInGameMenu) {
                CALVETIAWorld.Instance.UIController.MenuWindowManager.Show(CALVETIAMenuWindowManager.Window.Main);
                MAUSL.UnlockInputAndShowCursor();
            }
        }

        loading = false;
        showing = false;
        locked = false;
    }

    IEnumerator HideElements() {
        UnsubscribeContinuousDisplacement();

        if (showingGridButtons) {
            yield return StartCoroutine(HideGridSelector(-1));
        }

        if (CALVETIAWorld.Instance.InputMode != CALVETIAInputMode.GamePad) {
            TweenAlphaUI tween = TweenAlphaUI.Begin(gridButtonsOff[totalColumns - 2].gameObject, 0.15f, 0);
            while (tween.enabled) {
                yield return null;
            }
        }

        viewportFrame.color = Color.clear;
        frame.FadeIn(0.35f);

        foreach (CALVETIAStoryBoardElement element in storyBoardElements) {
            element.FadeOut();
        }

        yield return new WaitForSeconds(0.5f);

        frame.Dettach();

        foreach (CALVETIAStoryBoardElement element in storyBoardElements) {
            DestroyImmediate(element.gameObject);
        }
        storyBoardElements.Clear();
    }
    
    private void ShowControls(float delay = 0.3f) {
        if (CALVETIAWorld.Instance.InputMode == CALVETIAInputMode.GamePad) {
            return;
        }

        if (!showingControls) {
            TweenPosition tween1 = TweenPositionUI.Begin(gridButtonsGO, delay, new Vector3(8, -8, 0));
            tween1.animationCurve = buttonsAnimationIn;
            TweenPosition tween2 = TweenPositionUI.Begin(closeButtonGO, delay, new Vector3(CALVETIAConstants.REFERENCE_RESOLUTION_WIDTH, 0, 0));
            tween2.animationCurve = buttonsAnimationIn;
            showingControls = true;
        }        
    }

    private void HideControls(float delay = 0.3f){
        if (showingControls) {
            TweenPosition tween1 = TweenPositionUI.Begin(gridButtonsGO, delay, new Vector3(8, 100, 0));
            tween1.animationCurve = buttonsAnimationIn;
            TweenPosition tween2 = TweenPositionUI.Begin(closeButtonGO, delay, new Vector3(CALVETIAConstants.REFERENCE_RESOLUTION_WIDTH, 100, 0));
            tween2.animationCurve = buttonsAnimationIn;
            showingControls = false;
        }        
    }

    private void ShowGamepadControls(bool selectedElement, bool animated = false) {
        if (CALVETIAWorld.Instance.InputMode != CALVETIAInputMode.GamePad) {
            return;
        }

        string back = CALVETIAWorld.Instance.Script.GetGeneralStringText("Back");
        string loadGame = CALVETIAWorld.Instance.Script.GetGeneralStringText(selectedElement ? "LoadGame" : "Select");
        string inspect = CALVETIAWorld.Instance.Script.GetGeneralStringText("NavigationR");
        string changeGrid = CALVETIAWorld.Instance.Script.GetGeneralStringText("ChangeGrid");

        Color changeGridColor = selectedElement ? Color.white * 0.5f : Color.white;

        if (gamepadTexts == null) {
            gamepadTexts = new CALVETIAFloatingText[4];
            gamepadTexts[0] = CALVETIAFloatingTextManager.Instance.ShowText(back, 0, CALVETIAConstants.REFERENCE_RESOLUTION_HEIGHT - 50, CALVETIAFloatingText.TextPivot.LeftDown, TextAlignment.Left, animated ? gamepadAnimationTime : 0);
            gamepadTexts[1] = CALVETIAFloatingTextManager.Instance.ShowText(loadGame, 600, CALVETIAConstants.REFERENCE_RESOLUTION_HEIGHT - 50, CALVETIAFloatingText.TextPivot.LeftDown, TextAlignment.Center, animated ? gamepadAnimationTime : 0);
            gamepadTexts[2] = CALVETIAFloatingTextManager.Instance.ShowText(inspect, changeGridColor, 1150, CALVETIAConstants.REFERENCE_RESOLUTION_HEIGHT - 50, CALVETIAFloatingText.TextPivot.Center, TextAlignment.Center, animated ? gamepadAnimationTime : 0);
            gamepadTexts[3] = CALVETIAFloatingTextManager.Instance.ShowText(changeGrid, changeGridColor, CALVETIAConstants.REFERENCE_RESOLUTION_WIDTH, CALVETIAConstants.REFERENCE_RESOLUTION_HEIGHT - 50, CALVETIAFloatingText.TextPivot.RightDown, TextAlignment.Left, animated ? gamepadAnimationTime : 0);
        } else {
            gamepadTexts[0].ShowText(back, 0, CALVETIAConstants.REFERENCE_RESOLUTION_HEIGHT - 50, CALVETIAFloatingText.TextPivot.LeftDown, TextAlignment.Left, animated ? gamepadAnimationTime : 0);
            gamepadTexts[1].ShowText(loadGame, 600, CALVETIAConstants.REFERENCE_RESOLUTION_HEIGHT - 50, CALVETIAFloatingText.TextPivot.LeftDown, TextAlignment.Center, animated ? gamepadAnimationTime : 0);
            gamepadTexts[2].ShowText(inspect, changeGridColor, 1150, CALVETIAConstants.REFERENCE_RESOLUTION_HEIGHT - 50, CALVETIAFloatingText.TextPivot.Center, TextAlignment.Center, animated ? gamepadAnimationTime : 0);
            gamepadTexts[3].ShowText(changeGrid, changeGridColor, CALVETIAConstants.REFERENCE_RESOLUTION_WIDTH, CALVETIAConstants.REFERENCE_RESOLUTION_HEIGHT - 50, CALVETIAFloatingText.TextPivot.RightDown, TextAlignment.Left, animated ? gamepadAnimationTime : 0);
        }
    }

    private void HideGamepadControls() {
        CALVETIAFloatingTextManager.Instance.HideAll(gamepadAnimationTime);
    }

    public void OnClickGridElement(int gridSize) {
        if (showingGridButtons) {            
            StartCoroutine(HideGridSelector(gridSize));
        } else {
            ShowGridSelector();
        }
    }

    private void ShowGridSelector() {
        showingGridButtons = true;
        locked = true;
        highlightSelectedElement = false;
        scroll.enabled = false;

        frame.Dettach();

        foreach (CALVETIAStoryBoardElement element in storyBoardElements) {
            element.Shadow(false, 0.3f);
        }

        for (int i = 0; i < gridButtonsOff.Length; i++) {
            TweenPositionUI.Begin(gridButtons[i], 0.15f, new Vector3(84 * i, 0, 0));
            TweenAlphaUI.Begin(gridButtonsOff[i].gameObject, 0.15f, 1);
            gridButtons[i].SetActive(true);
        }
    }

    private IEnumerator HideGridSelector(int selected, bool gamepad = false) {
        int oldColumns = totalColumns;

        if (selected > 0 && totalColumns != selected) {
            MAUSL.LockInputAndHideCursor();
            totalColumns = selected;
        }

        if (!gamepad) {
            TweenAlphaUI tween = null;
            for (int i = 0; i < gridButtonsOff.Length; i++) {
                TweenPositionUI.Begin(gridButtons[i], 0.15f, Vector3.zero);

                if (i != totalColumns - 2) {
                    tween = TweenAlphaUI.Begin(gridButtonsOff[i].gameObject, 0.15f, 0);
                } 
            }

            if (tween != null) {
                while (tween.enabled) {
                    yield return null;
                }
            }

            for (int i = 0; i < gridButtons.Length; i++) {
                if (i != totalColumns - 2) {
                    gridButtons[i].SetActive(false);
                }
            }
        }

        if (selected > 0 && oldColumns != totalColumns) {
            locked = true;

            foreach (CALVETIAStoryBoardElement element in storyBoardElements) {
                element.FadeOut();
            }

            yield return new WaitForSeconds(0.5f);

            Layout(totalColumns);                
        } else {
            Unlock();
        }

        if (!gamepad) {
            showingGridButtons = false;
        }
    }

    private bool OnClick(GameEvent gameEvent, object[] param) {
        if (selectedElement != null) {
            Vector3 mousePosition = CALVETIAResolutionManager.GetMousePositionFromTopLeftUsingReferenceResolution();

            Rect mouseRect = selectedElement.CalculateMouseRect();

            if (mousePosition.x > mouseRect.xMin && mousePosition.x < mouseRect.xMax
            && mousePosition.y > mouseRect.yMin && mousePosition.y < mouseRect.yMax) {                
                CALVETIAWorld.Instance.UIController.Cursor.ForceState(CALVETIACursor.CursorState.None);
                MAUSL.LockInputAndHideCursor();
                loading = true;
                CALVETIASavedGamesManager.Instance.LoadGame(selectedElement.savegameFile);
            } else {                
                selectedElement.BackToGrid();
                CALVETIAMessaging.Send(GameEvent.UIFocusChange, nextFocusedElement ? nextFocusedElement.gameObject : null);
                CALVETIAWorld.Instance.UIController.Cursor.ClickCursorClose();
            }
        } else if (showingControls && showingGridButtons) {
            if (CALVETIAResolutionManager.GetMousePositionUsingReferenceResolution().y < CALVETIAResolutionManager.WholeScreenReferenceResolution.y - 90) {
                StartCoroutine(HideGridSelector(-1));
            }
        }

        return true;
    }

    private bool OnGamepadButtonPressed(GameEvent gameEvent, object[] param) {
        if (param.Length != 1 || locked) {
            return true;
        }

        CALVETIAGamePadButton button = (CALVETIAGamePadButton)((int)param[0]);

        switch (button) {
            case CALVETIAGamePadButton.Accept:
                if (selectedElement == null) {
                    if (nextFocusedElement != null) {
                        MAUSL.LockInputAndHideCursor();
                        nextFocusedElement.SelectElement();
                    }
                } else {
                    MAUSL.LockInputAndHideCursor();
                    loading = true;
                    CALVETIASavedGamesManager.Instance.LoadGame(selectedElement.savegameFile);
                }
                break;
            case CALVETIAGamePadButton.Cancel:
                if (selectedElement == null) {
                    Hide();
                } else {
                    selectedElement.BackToGrid();
                    CALVETIAMessaging.Send(GameEvent.UIFocusChange, nextFocusedElement ? nextFocusedElement.gameObject : null);
                }
                break;
            case CALVETIAGamePadButton.DPadDown: {
                if (selectedElement == null) {
                    int nextElement = GetNextElement(Direction.DOWN);
                    if (nextElement != gamepadFocusedElement) {
                        GamePadFocusElement(nextElement);
                    }
                }
            }
            break;
            case CALVETIAGamePadButton.DPadRight: {
                if (selectedElement == null) {
                    int nextElement = GetNextElement(Direction.RIGHT);
                    if (nextElement != gamepadFocusedElement) {
                        GamePadFocusElement(nextElement);
                    }
                }
            }
            break;
            case CALVETIAGamePadButton.DPadUp: {
                if (selectedElement == null) {
                    int nextElement = GetNextElement(Direction.UP);
                    if (nextElement != gamepadFocusedElement) {
                        GamePadFocusElement(nextElement);
                    }
                }
            }
            break;
            case CALVETIAGamePadButton.DPadLeft: {
                if (selectedElement == null) {
                    int nextElement = GetNextElement(Direction.LEFT);
                    if (nextElement != gamepadFocusedElement) {
                        GamePadFocusElement(nextElement);
                    }
                }
            }
            break;
            case CALVETIAGamePadButton.LB:
                if (selectedElement == null) {
                    if (totalColumns > 2) {
                        HideControls();
                        HideGamepadControls();
                        frame.Dettach();
                        StartCoroutine(HideGridSelector(totalColumns - 1, true));
                    }
                }
                break;
            case CALVETIAGamePadButton.RB:
                if (selectedElement == null) {
                    if (totalColumns < 6) {
                        HideControls();
                        HideGamepadControls();
                        frame.Dettach();
                        StartCoroutine(HideGridSelector(totalColumns + 1, true));
                    }
                }
                break;
        }

        return true;
    }

    private void Layout(int columns) {
        totalColumns = columns;
        int column = 0;
        int row = 0;
        int count = 0;

        locked = true;

        elementWidth = gamepadScrollSize.x / columns;
        elementHeight = gamepadScrollSize.y / columns;

        foreach (CALVETIAStoryBoardElement element in storyBoardElements) {
            //Colum = totalCount mod columns
            //Row = (int) totalCount / totalColumns

            column = count % columns;
            row = count / columns;

            element.Configure(column, row);
            count++;
        }

        scroll.content.SetHeight((row + 1) * elementHeight);

        scroll.normalizedPosition = new Vector2(1, 0);

        int rows = TotalElements / totalColumns + (TotalElements % totalColumns == 0 ? 0 : 1);
        int elementsOnFinalRow;

        if (rows > totalColumns) {
            elementsOnFinalRow = TotalElements - ((rows - totalColumns) * totalColumns);
        } else {
            elementsOnFinalRow = TotalElements;
        }

        Invoke("Unlock", elementsOnFinalRow * 0.125f + 0.5f);
    }

    private void Unlock() {
        locked = false;
        MAUSL.UnlockInputAndShowCursor();
        highlightSelectedElement = true;

        foreach (CALVETIAStoryBoardElement element in storyBoardElements) {
            if (element != nextFocusedElement) {
                element.Shadow(true, 0.3f);
            }
        }

        switch (CALVETIAWorld.Instance.InputMode) {
            case CALVETIAInputMode.Mouse:
                if (nextFocusedElement != null) {
                    nextFocusedElement.Shadow(false, -1);
                    CALVETIAMessaging.Send(GameEvent.UIFocusChange, nextFocusedElement ? nextFocusedElement.gameObject : null);
                    frame.AttachTo(nextFocusedElement);
                }
                break;
            case CALVETIAInputMode.GamePad:
                if (storyBoardElements.Count > 0) {
                    GamePadFocusElement(storyBoardElements.Count - 1);
                }
                break;
        }

        scroll.enabled = true;

        ShowGamepadControls(false, true);
        ShowControls();

        finalRowShadow.anchoredPosition = new Vector2(CALVETIAConstants.REFERENCE_RESOLUTION_WIDTH * 0.5f - scrollRect.sizeDelta.x * 0.5f, (CALVETIAConstants.REFERENCE_RESOLUTION_HEIGHT * 0.5f - scrollRect.sizeDelta.y * 0.5f) + scrollRect.anchoredPosition.y - 12);
    }

    void Update() {
        if (aniScrollPosition != null && !aniScrollPosition.IsDone) {
            scroll.content.anchoredPosition = aniScrollPosition.Value;
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (selectedElement == null) {
                Hide();
            } else {
                selectedElement.BackToGrid();
                CALVETIAMessaging.Send(GameEvent.UIFocusChange, nextFocusedElement ? nextFocusedElement.gameObject : null);
                CALVETIAWorld.Instance.UIController.Cursor.HideCursorClose();
            }
        }

        UpdateFinalRowShadow();
    }

    public void GamePadFocusElement(int elementIndex) {
        if (elementIndex >= storyBoardElements.Count) {
            Debug.LogError("[CALVETIAStoryBoard][GamePadFocusElement] Estas intentando focusear un elemento que no existe [" + elementIndex + "]");
            return;
        }

        if (nextFocusedElement != null) {
            nextFocusedElement.Shadow(true, -1);
        }

        if (elementIndex >= 0) {
            gamepadFocusedElement = elementIndex;
            nextFocusedElement = storyBoardElements[gamepadFocusedElement];
            nextFocusedElement.Shadow(false, -1);
            GamePadUpdateScrollPosition();
        } else {
            gamepadFocusedElement = -1;
            nextFocusedElement = null;
        }

        CALVETIAMessaging.Send(GameEvent.UIFocusChange, nextFocusedElement ? nextFocusedElement.gameObject : null);

        if (nextFocusedElement != null && highlightSelectedElement) {
            frame.AttachTo(nextFocusedElement);
        }
    }

    private int GetNextElement(Direction direction) {
        if (gamepadFocusedElement == -1) {
            return -1;
        }

        int result = -1;
        
        int column = gamepadFocusedElement % totalColumns;
        int row = gamepadFocusedElement / totalColumns;

        switch (direction) {
            case Direction.LEFT:
                if (column == 0) {                    
                    return gamepadFocusedElement;
                }
                result = gamepadFocusedElement - 1;
                break;
            case Direction.RIGHT:
                if (column == totalColumns - 1) {                    
                    return gamepadFocusedElement;
                } 
                result = gamepadFocusedElement + 1;
                break;
            case Direction.UP:
                if (row == 0) {                    
                    return gamepadFocusedElement;
                }
                result = (row - 1) * totalColumns + column;
                break;
            case Direction.DOWN:
                result = (row + 1) * totalColumns + column;
                break;
        }
        
        return result < storyBoardElements.Count ? result : storyBoardElements.Count - 1;
    }

    private void GamePadUpdateScrollPosition() {
        int rows = storyBoardElements.Count / totalColumns  + (storyBoardElements.Count % totalColumns == 0 ? 0 : 1);

        int row = gamepadFocusedElement / totalColumns;
        int minCyclingRow = 0;

        if (rows > totalColumns) {
            int middleRow = totalColumns / 2;

            minCyclingRow = row - middleRow + (totalColumns % 2 == 0 ? 1 : 0);

            if (minCyclingRow < 0) {
                minCyclingRow = 0;
            } else if (minCyclingRow >= rows - 1 - middleRow) {
                minCyclingRow = rows - totalColumns;
            }

            float yPosition = storyBoardElements[gamepadFocusedElement].Rect.sizeDelta.y * minCyclingRow;
            aniScrollPosition = new CALVETIAAnimatedVector2(scroll.content.anchoredPosition, new Vector2(scroll.content.anchoredPosition.x, yPosition), 0.15f, CALVETIAEasingType.Linear);
            aniScrollPosition.EasingType = bringToFrontEase;
        }
    }

    public void SnapScrollToElements() {
        scroll.StopMovement();

        if (scroll.verticalNormalizedPosition < 0 || scroll.verticalNormalizedPosition > 1) {
            return;
        }

        float y = scroll.content.anchoredPosition.y;

        int rowsPerHeight = (int)(y / elementHeight);
        float targetPerHeight = (y % elementHeight);

        float actualPosition = 0;

        if (targetPerHeight > elementHeight * 0.5f) {
            actualPosition = (rowsPerHeight + 1) * elementHeight;
        } else {
            actualPosition = rowsPerHeight * elementHeight;
        }

        actualPosition = Mathf.Clamp(actualPosition, 0, scroll.content.sizeDelta.y);
        aniScrollPosition = new CALVETIAAnimatedVector2(scroll.content.anchoredPosition, new Vector2(scroll.content.anchoredPosition.x, actualPosition), 0.15f, CALVETIAEasingType.Linear);
        aniScrollPosition.EasingType = bringToFrontEase;
    }

    public void UpdateFinalRowShadow() {
        int rows = storyBoardElements.Count / totalColumns + (storyBoardElements.Count % totalColumns == 0 ? 0 : 1);

        if (locked || rows < totalColumns || scroll.verticalNormalizedPosition < -0.001f) {
            finalRowShadow.gameObject.SetActive(false);
        } else {            
            Vector2 elementSize = new Vector2(scrollRect.sizeDelta.x / totalColumns, scrollRect.sizeDelta.y / totalColumns); ;
            float scrollPosition = (1f - ((scroll.content.anchoredPosition.y + scrollRect.sizeDelta.y) / scroll.content.sizeDelta.y));
            float finalRowTarget = (1f / rows);

            if (scrollPosition > finalRowTarget - (finalRowTarget * 0.01f)) {
                finalRowShadow.sizeDelta = new Vector2(elementSize.x * totalColumns, elementSize.y - 12);
            } else {
                int elementsOnFinalRow = TotalElements - ((rows - 1) * totalColumns);
                finalRowShadow.sizeDelta = new Vector2(elementSize.x * elementsOnFinalRow, elementSize.y - 12);
            }
            finalRowShadow.gameObject.SetActive(true);
        } 
    }

    public void BringToFront(CALVETIAStoryBoardElement element) {
        HideControls();

        selectedElement = element;
        scroll.enabled = false;

        if (!highlightSelectedElement) {
            foreach (CALVETIAStoryBoardElement elementToShadow in storyBoardElements) {
                if (elementToShadow != selectedElement) {
                    elementToShadow.Shadow(true, -1);
                }
            }
        }

        Invoke("ShowDescription", bringToFrontTime);
    }

    private void ShowDescription() {
        ShowGamepadControls(true);
        CALVETIADialogManager.Instance.FixedPosition = new Vector2((CALVETIAConstants.REFERENCE_RESOLUTION_WIDTH - dialogWidth) / 2f, GetBallonHeigthAccordingAspectRatio());
        CALVETIADialogManager.Instance.FixedWidth = selectedElement.Rect.sizeDelta.x * 0.7f;
        CALVETIADialogManager.Instance.PlayGeneralRow(selectedElement.dialogRow, BallonPeakPosition.NoPeak);

        if (CALVETIAWorld.Instance.InputMode == CALVETIAInputMode.Mouse) {
            CALVETIAWorld.Instance.UIController.Cursor.ForceState(CALVETIACursor.CursorState.Visible);
        }
        StartCoroutine(ShowDescription_Coroutine());
    }

    IEnumerator ShowDescription_Coroutine() {
        while (CALVETIAWorld.Instance.UIController.godDialogCanvas.BuildingBalloon) {
            yield return null;
        }
              
        float finalY = GetBallonHeigthAccordingAspectRatio();
        
        CALVETIAWorld.Instance.UIController.godDialogCanvas.SetPosition((CALVETIAConstants.REFERENCE_RESOLUTION_WIDTH - CALVETIAWorld.Instance.UIController.godDialogCanvas.balloonRectTransform.sizeDelta.x) / 2f, -finalY + 32);
        MAUSL.UnlockInputAndShowCursor();
    }

    private int GetBallonHeigthAccordingAspectRatio() {
        float yPositionUsingReferenceResolution = selectedElement.Rect.anchoredPosition.y - selectedElement.Rect.sizeDelta.y; 

        yPositionUsingReferenceResolution = yPositionUsingReferenceResolution + CALVETIAWorld.Instance.UIController.godDialogCanvas.balloonRectTransform.sizeDelta.y / 2f;

        yPositionUsingReferenceResolution = yPositionUsingReferenceResolution * CALVETIAResolutionManager.aspectRatioFromCurrentResolutionToReference.y;
        yPositionUsingReferenceResolution = yPositionUsingReferenceResolution + CALVETIAResolutionManager.BottomSpace - CALVETIAResolutionManager.ExtraBottomSpace * 1.5f;
        
        return (int)yPositionUsingReferenceResolution;
    }

    public void BackToGrid() {
        if (!highlightSelectedElement) {
            foreach (CALVETIAStoryBoardElement elementToShadow in storyBoardElements) {
                if (elementToShadow != selectedElement) {
                    elementToShadow.Shadow(false, -1);
                }
            }
        }

        if (CALVETIAWorld.Instance.InputMode == CALVETIAInputMode.Mouse) {
            CALVETIAWorld.Instance.UIController.Cursor.ForceState(CALVETIACursor.CursorState.None);
        }
        Invoke("UnselectElement", bringToFrontTime);
    }

    private void UnselectElement() {
        ShowGamepadControls(false);
        ShowControls();

        selectedElement.RestoreSiblingPosition();

        CALVETIAStoryBoardElement oldSelectedElement = selectedElement;
        selectedElement = null;

        if (nextFocusedElement != null) {
            if (oldSelectedElement != null) {
                oldSelectedElement.OnPointerExit(null);
            }
            nextFocusedElement.OnPointerEnter(null);
        }

        scroll.enabled = true;

        if (closeStoryBoardAfterMinimizeElement) {
            closeStoryBoardAfterMinimizeElement = false;
            Hide();
        }
    }

    public void BeginDrag() {
        MAUSL.CursorHide();
        frame.Dettach();
        highlightSelectedElement = false;

        CALVETIAMessaging.Send(GameEvent.UIFocusChange, null);

        foreach (CALVETIAStoryBoardElement element in storyBoardElements) {
            element.Shadow(false, 0.2f);
        }
    }

    public void EndDrag() {
        foreach (CALVETIAStoryBoardElement element in storyBoardElements) {
            if (element != nextFocusedElement) {
                element.Shadow(true, 0.3f);
            }
        }

        highlightSelectedElement = true;
        MAUSL.CursorShow();
    }

    void OnLevelWasLoaded(int level) {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Loading") && showing) {
            Hide();
        }
    }

    private void SubscribeContinuousDisplacement() {
        CALVETIAGamepadContinuousDisplacement continuousDisplacement = GetComponent<CALVETIAGamepadContinuousDisplacement>();

        if (continuousDisplacement != null) {
            continuousDisplacement.AddListener(DisplacementUpdateCondition, DisplacementCallback);
        }
    }

    private void UnsubscribeContinuousDisplacement() {
        CALVETIAGamepadContinuousDisplacement continuousDisplacement = GetComponent<CALVETIAGamepadContinuousDisplacement>();

        if (continuousDisplacement != null) {
            continuousDisplacement.RemoveListener(DisplacementUpdateCondition, DisplacementCallback);
        }
    }

    private bool DisplacementUpdateCondition() {
        return CALVETIAWorld.Instance.UIController.IsStoryBoardOpened && selectedElement == null;
    }

    private void DisplacementCallback(CALVETIAGamePadButton dir) {
        int nextElement = -1;

        switch (dir) {
            case CALVETIAGamePadButton.DPadUp:
                nextElement = GetNextElement(Direction.UP);
                break;
            case CALVETIAGamePadButton.DPadRight:
                nextElement = GetNextElement(Direction.RIGHT);
                break;
            case CALVETIAGamePadButton.DPadDown:
                nextElement = GetNextElement(Direction.DOWN);
                break;
            case CALVETIAGamePadButton.DPadLeft:
                nextElement = GetNextElement(Direction.LEFT);
                break;
        }

        if (selectedElement == null && nextElement != gamepadFocusedElement) {
            GamePadFocusElement(nextElement);
        }
    }

    private bool OnGamepadPluggedIn(GameEvent gameEvent, object[] param) {
        StartCoroutine(OnInputModeChanged());
        return false;
    }

    private bool OnGamepadUnplugged(GameEvent gameEvent, object[] param) {
        StartCoroutine(OnInputModeChanged());
        return false;
    }

    private IEnumerator OnInputModeChanged() {
        //Similar to Show/Hide but changing control type stuffs
        MAUSL.LockInputAndHideCursor();
        locked = true;

        CALVETIAFloatingTextManager.Instance.HideAll(0.05f);

        if (selectedElement != null) {
            selectedElement.BackToGrid();
            while (selectedElement != null) {                
                yield return null;
            }
        }

        yield return StartCoroutine(HideElements());
        ShowElements();
    }

    private void OnApplicationFocus(bool focusStatus) {
        if (!focusStatus && showing) {
            EventSystem eventSystem = EventSystem.current;
            eventSystem.enabled = false;
            eventSystem.enabled = true;
            GamePadUpdateScrollPosition();
        }
    }
}
