/*
 * Shows saved checkpoints, plus the autosave if there is one, as a scrollable grid of thumbnails
 * that can be browsed with mouse or gamepad, opened one at a time to read a description, and
 * loaded. Show locks input and the game UI, adds Highest-priority input listeners and calls
 * ShowElements. ShowElements creates the elements and calls Layout, which schedules Unlock to
 * re-enable input and restore focus. Opening an element goes through BringToFront and
 * ShowDescription, and returning goes through BackToGrid and UnselectElement. The locked flag
 * makes gamepad buttons be ignored during transitions, and Hide runs HideCoroutine to save grid
 * settings, destroy the elements and remove the listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;

public class MAUStoryBoard : MonoBehaviour {

    public ScrollRect scroll;
    /// <summary>
    /// RectTransform of the ScrollRect, cached in Awake. Its sizeDelta is the visible grid area
    /// used to place the frame mask and the final-row shadow and to size the shadow's cells.
    /// </summary>
    private RectTransform scrollRect;

    /// <summary>
    /// Element currently opened for inspection, or null while browsing. Accept, Cancel, Escape and
    /// clicks all branch on it.
    /// </summary>
    public MAUStoryBoardElement selectedElement;
    /// <summary>
    /// Element that holds focus in the grid without being opened. Accept opens it, it stays
    /// unshadowed, and the frame and UIFocusChange event follow it.
    /// </summary>
    public MAUStoryBoardElement nextFocusedElement;
    public Image viewportFrame;

    private MAUAnimatedColor aniFrameColor;
    private MAUAnimatedVector2 aniFrameSize;
    private MAUAnimatedVector2 aniFramePosition;
    private Vector2 fameOrigin;

    /// <summary>
    /// When true, UnselectElement hides the storyboard once the opened element is back in the grid.
    /// </summary>
    private bool closeStoryBoardAfterMinimizeElement = false;

    public RectTransform ScrollRect {
        get { return scrollRect; }
    }

    /// <summary>
    /// Set during transitions such as hiding, relayout, grid changes and input mode changes. While
    /// set, gamepad buttons are ignored and the final-row shadow is hidden. Unlock or the end of
    /// HideCoroutine clears it.
    /// </summary>
    public bool locked = false;
    public bool highlightSelectedElement = false;
    /// <summary>
    /// showing lasts from ShowElements until the hide ends. loading is set once a save starts
    /// loading so that HideCoroutine doesn't reopen the in-game menu.
    /// </summary>
    private bool showing = false;
    private bool loading = false;

    /// <summary>
    /// Scroll animation that Update copies into the content position until it is done.
    /// GamePadUpdateScrollPosition and SnapScrollToElements replace it.
    /// </summary>
    private MAUAnimatedVector2 aniScrollPosition = null;

    /// <summary>
    /// Number of grid columns, 2 to 6 through the gamepad bumpers. gridButtons[totalColumns - 2] is
    /// the button for the current size, so index 0 stands for 2 columns.
    /// </summary>
    [HideInInspector]
    public int totalColumns = 2;
    /// <summary>
    /// Cell size, recomputed by Layout as gamepadScrollSize divided by the column count.
    /// SnapScrollToElements rounds the scroll to multiples of elementHeight.
    /// </summary>
    [HideInInspector]
    public float elementWidth = 960;
    [HideInInspector]
    public float elementHeight = 540;

    public Color shadowedElementsColor = new Color(0, 0, 0, 0.66f);
    public float aniShadowTime = 0.1f;

    public float bringToFrontTime = 0.15f;
    public MAUEasingType bringToFrontEase = MAUEasingType.CubicEaseInOut;

    public AnimationCurve buttonsAnimationIn;
    public AnimationCurve buttonsAnimationOut;
    
    public GameObject gridButtonsGO;
    public GameObject closeButtonGO;

    /// <summary>
    /// One button per grid size. Awake caches each button's RectTransform and the Image of its
    /// child ImageOff, whose alpha the grid selector fades.
    /// </summary>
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
    private MAUFloatingText[] gamepadTexts;

    private List<MAUStoryBoardElement> storyBoardElements = new List<MAUStoryBoardElement>();
    /// <summary>
    /// Index in storyBoardElements of the gamepad focus, or -1 for none. GetNextElement returns -1
    /// while it is -1.
    /// </summary>
    private int gamepadFocusedElement = -1;

    /// <summary>
    /// Size given to the scroll area in ShowElements in every input mode. With 2 columns Layout
    /// makes cells 1586 / 2 = 793 by 892 / 2 = 446, so exactly totalColumns rows fit in view.
    /// </summary>
    private Vector2 gamepadScrollSize = new Vector2(1586, 892);
    private float gamepadAnimationTime = 0.2f;

    public MAUStoryBoardFrame frame;
    public RectTransform frameMask;

    void Awake() {
        if (gridButtons != null) {
            gridButtonsOff = new Image[gridButtons.Length];
            gridButtonsRect = new RectTransform[gridButtons.Length];

            for (int i = 0; i < gridButtons.Length; i++) {
                // Each grid button needs a child named ImageOff that carries an Image.
                gridButtonsOff[i] = gridButtons[i].transform.FindChild("ImageOff").GetComponent<Image>();
                gridButtonsRect[i] = gridButtons[i].GetComponent<RectTransform>();
            }
        }
        scrollRect = scroll.GetComponent<RectTransform>();
    }

	public void Show () {
        MAUSL.LockInputAndHideCursor();
        MAUHotspotManager.Instance.DisableAllMainHotspots();
        MAUInventoryManager.Instance.CurrentInventory.Show(false, 0);
        MAUInventoryManager.Instance.Lock = true;
        MAUSL.HideUI();
        MAUWorld.Instance.UIController.UIButtonsLocked = true;

        // The four listeners are added at Highest priority so the storyboard sees clicks and
        // gamepad events before other handlers. HideCoroutine removes the same four.
        MAUMessaging.AddListener(GameEvent.Click, OnClick, MAUMessaging.Priority.Highest, false);
        MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed, MAUMessaging.Priority.Highest, false);
        MAUMessaging.AddListener(GameEvent.GamepadPluggedIn, OnGamepadPluggedIn, MAUMessaging.Priority.Highest, false);
        MAUMessaging.AddListener(GameEvent.GamepadUnplugged, OnGamepadUnplugged, MAUMessaging.Priority.Highest, false);

        ShowElements();
    }

    private void ShowElements() {
        // Highlighting stays off until Unlock, so the frame doesn't follow focus while the
        // elements are being built and animated in.
        highlightSelectedElement = false;

        scrollRect.sizeDelta = gamepadScrollSize;
        // In gamepad mode the grid is raised to half the reference height minus half the 892
        // scroll height minus 54, plus half the extra bottom space. Other modes use only half the
        // extra bottom space.
        float gamepadYPosition = MAUConstants.REFERENCE_RESOLUTION_HEIGHT * 0.5f - scrollRect.GetHeight() * 0.5f - 54 + MAUResolutionManager.HalfExtraBottomSpace;
        scrollRect.anchoredPosition = new Vector2(0, MAUWorld.Instance.InputMode == MAUInputMode.GamePad ? gamepadYPosition : MAUResolutionManager.HalfExtraBottomSpace);

        if (frameMask != null) {
            frameMask.sizeDelta = scrollRect.sizeDelta;
            // The mask gets the scroll area's size and is placed from the reference canvas'
            // corner: centred horizontally, and centred vertically then shifted by the scroll's
            // anchored y.
            frameMask.anchoredPosition = new Vector2(MAUConstants.REFERENCE_RESOLUTION_WIDTH * 0.5f - scrollRect.sizeDelta.x * 0.5f, (MAUConstants.REFERENCE_RESOLUTION_HEIGHT * 0.5f - scrollRect.sizeDelta.y * 0.5f) + scrollRect.anchoredPosition.y);
        }

        string[] savegameFiles = MAUSavedGamesManager.Instance.GetCheckpointNames();

        for(int i = 0; i < savegameFiles.Length; i++) {

            // A checkpoint with no screenshot in Resources/SavegamesScreenshots falls back to the
            // Default sprite. A checkpoint name with no entry in GeneralStringsDictionary throws
            // at the indexer.
            Sprite imageSprite = Resources.Load<Sprite>("SavegamesScreenshots/" + savegameFiles[i]);

            if (imageSprite == null) {
                imageSprite = Resources.Load<Sprite>("SavegamesScreenshots/Default");
            }

            GameObject storyBoardElementGO = (GameObject)Instantiate(Resources.Load<GameObject>("UI/StoryBoardElement"));
            storyBoardElementGO.name = imageSprite.name;
            storyBoardElementGO.transform.SetParent(scroll.content);
            MAUStoryBoardElement element = storyBoardElementGO.GetComponent<MAUStoryBoardElement>();
            element.image.sprite = imageSprite;
            element.storyBoard = this;
            element.dialogRow = MAUWorld.Instance.Script.GeneralStringsDictionary[savegameFiles[i]];
            element.savegameFile = savegameFiles[i];

            storyBoardElements.Add(element);
        }

        // The autosave is appended after every checkpoint, so it is always the last element. In
        // gamepad mode Unlock focuses Count - 1, which is the autosave when one exists.
        if (MAUSavedGamesManager.Instance.HasAutoSave()) {
            Sprite imageSprite = MAUSavedGamesManager.Instance.currentSlot.GetScreenshotSprite();

            GameObject storyBoardElementGO1 = (GameObject)Instantiate(Resources.Load<GameObject>("UI/StoryBoardElement"));
            storyBoardElementGO1.name = MAUSavedGamesManager.Instance.autoSaveGameTag;
            storyBoardElementGO1.transform.SetParent(scroll.content);
            MAUStoryBoardElement element = storyBoardElementGO1.GetComponent<MAUStoryBoardElement>();
            element.image.sprite = imageSprite;
            element.storyBoard = this;
            element.dialogRow = MAUWorld.Instance.Script.GeneralStringsDictionary[MAUSavedGamesManager.Instance.autoSaveGameTag];
            element.savegameFile = MAUSavedGamesManager.Instance.autoSaveGameTag;

            storyBoardElements.Add(element);
        }

        // Every grid button is reset to the origin, hidden and made transparent. Only the button
        // for the current column count is then shown and faded in.
        for (int i = 0; i < gridButtonsOff.Length; i++) {
            gridButtonsRect[i].anchoredPosition = Vector2.zero;
            gridButtons[i].SetActive(false);
            gridButtonsOff[i].color = new Color(1, 1, 1, 0);
        }

        gridButtons[totalColumns - 2].SetActive(true);
        TweenAlphaUI.Begin(gridButtonsOff[totalColumns - 2].gameObject, 0.15f, 1);

        // Delay 0 snaps the controls off-screen only if they were still marked as shown, so
        // ShowControls in Unlock can slide them in again.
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

        // Settings are saved only when the column count differs from the stored storyBoardGrid.
        // The coroutine waits until isSavingGame clears before tearing anything down.
        if (totalColumns != MAUSavedGamesManager.Instance.currentSlot.UserSettings.storyBoardGrid) {
            MAUSavedGamesManager.Instance.SaveUserSettings();
            while (MAUSavedGamesManager.Instance.isSavingGame) {
                yield return null;
            }
        }

        yield return StartCoroutine(HideElements());

        // Runs after HideElements has destroyed every element, so the thumbnails they held are no
        // longer referenced and can be released.
        Resources.UnloadUnusedAssets();

        MAUMessaging.RemoveListener(GameEvent.Click, OnClick);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
        MAUMessaging.RemoveListener(GameEvent.GamepadPluggedIn, OnGamepadPluggedIn);
        MAUMessaging.RemoveListener(GameEvent.GamepadUnplugged, OnGamepadUnplugged);

        // Deactivating the object stops its coroutines, but no yield follows, so the remaining
        // lines of this coroutine still run. Adding a yield below would cut them off.
        gameObject.SetActive(false);

        // While a save is loading, the menu is not reopened and input stays locked.
        if (!loading) {
            if (shouldGoToInGameMenu) {
                MAUWorld.Instance.UIController.MenuWindowManager.Show(MAUMenuWindowManager.Window.Main);
                MAUSL.UnlockInputAndShowCursor();
            }
        }

        loading = false;
        showing = false;
        locked = false;
    }

    /// <summary>
    /// Shared by HideCoroutine and OnInputModeChanged. It closes the grid selector if it is open,
    /// fades the current grid button outside gamepad mode, fades out the frame and elements, waits
    /// 0.5 s, then destroys every element and empties the list.
    /// </summary>
    IEnumerator HideElements() {
        UnsubscribeContinuousDisplacement();

        if (showingGridButtons) {
            yield return StartCoroutine(HideGridSelector(-1));
        }

        if (MAUWorld.Instance.InputMode != MAUInputMode.GamePad) {
            TweenAlphaUI tween = TweenAlphaUI.Begin(gridButtonsOff[totalColumns - 2].gameObject, 0.15f, 0);
            while (tween.enabled) {
                yield return null;
            }
        }

        viewportFrame.color = Color.clear;
        frame.FadeIn(0.35f);

        foreach (MAUStoryBoardElement element in storyBoardElements) {
            element.FadeOut();
        }

        yield return new WaitForSeconds(0.5f);

        frame.Dettach();

        foreach (MAUStoryBoardElement element in storyBoardElements) {
            // DestroyImmediate removes the elements at once, so ShowElements, which
            // OnInputModeChanged calls right after, builds into empty content.
            DestroyImmediate(element.gameObject);
        }
        storyBoardElements.Clear();
    }
    
    /// <summary>
    /// Slides the grid button group to (8, -8) and the close button to the reference width at y 0
    /// over delay seconds. In gamepad mode it does nothing, and floating hint texts are used
    /// instead. The showingControls flag keeps the tweens from restarting.
    /// </summary>
    private void ShowControls(float delay = 0.3f) {
        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad) {
            return;
        }

        if (!showingControls) {
            TweenPosition tween1 = TweenPositionUI.Begin(gridButtonsGO, delay, new Vector3(8, -8, 0));
            tween1.animationCurve = buttonsAnimationIn;
            TweenPosition tween2 = TweenPositionUI.Begin(closeButtonGO, delay, new Vector3(MAUConstants.REFERENCE_RESOLUTION_WIDTH, 0, 0));
            tween2.animationCurve = buttonsAnimationIn;
            showingControls = true;
        }        
    }

    private void HideControls(float delay = 0.3f){
        if (showingControls) {
            TweenPosition tween1 = TweenPositionUI.Begin(gridButtonsGO, delay, new Vector3(8, 100, 0));
            tween1.animationCurve = buttonsAnimationIn;
            TweenPosition tween2 = TweenPositionUI.Begin(closeButtonGO, delay, new Vector3(MAUConstants.REFERENCE_RESOLUTION_WIDTH, 100, 0));
            tween2.animationCurve = buttonsAnimationIn;
            showingControls = false;
        }        
    }

    /// <summary>
    /// Bottom-row hints: back, then load or select depending on whether an element is open, then
    /// navigation and change grid. The texts are created on the first call and reused afterwards.
    /// </summary>
    private void ShowGamepadControls(bool selectedElement, bool animated = false) {
        if (MAUWorld.Instance.InputMode != MAUInputMode.GamePad) {
            return;
        }

        string back = MAUWorld.Instance.Script.GetGeneralStringText("Back");
        string loadGame = MAUWorld.Instance.Script.GetGeneralStringText(selectedElement ? "LoadGame" : "Select");
        string inspect = MAUWorld.Instance.Script.GetGeneralStringText("NavigationR");
        string changeGrid = MAUWorld.Instance.Script.GetGeneralStringText("ChangeGrid");

        // Navigation and change grid are dimmed to half white while an element is open, because
        // those actions only apply while browsing.
        Color changeGridColor = selectedElement ? Color.white * 0.5f : Color.white;

        if (gamepadTexts == null) {
            gamepadTexts = new MAUFloatingText[4];
            gamepadTexts[0] = MAUFloatingTextManager.Instance.ShowText(back, 0, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.LeftDown, TextAlignment.Left, animated ? gamepadAnimationTime : 0);
            gamepadTexts[1] = MAUFloatingTextManager.Instance.ShowText(loadGame, 600, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.LeftDown, TextAlignment.Center, animated ? gamepadAnimationTime : 0);
            gamepadTexts[2] = MAUFloatingTextManager.Instance.ShowText(inspect, changeGridColor, 1150, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.Center, TextAlignment.Center, animated ? gamepadAnimationTime : 0);
            gamepadTexts[3] = MAUFloatingTextManager.Instance.ShowText(changeGrid, changeGridColor, MAUConstants.REFERENCE_RESOLUTION_WIDTH, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.RightDown, TextAlignment.Left, animated ? gamepadAnimationTime : 0);
        } else {
            gamepadTexts[0].ShowText(back, 0, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.LeftDown, TextAlignment.Left, animated ? gamepadAnimationTime : 0);
            gamepadTexts[1].ShowText(loadGame, 600, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.LeftDown, TextAlignment.Center, animated ? gamepadAnimationTime : 0);
            gamepadTexts[2].ShowText(inspect, changeGridColor, 1150, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.Center, TextAlignment.Center, animated ? gamepadAnimationTime : 0);
            gamepadTexts[3].ShowText(changeGrid, changeGridColor, MAUConstants.REFERENCE_RESOLUTION_WIDTH, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.RightDown, TextAlignment.Left, animated ? gamepadAnimationTime : 0);
        }
    }

    private void HideGamepadControls() {
        MAUFloatingTextManager.Instance.HideAll(gamepadAnimationTime);
    }

    /// <summary>
    /// A click while the selector is closed opens it. A click while it is open closes it and
    /// applies gridSize as the new column count.
    /// </summary>
    public void OnClickGridElement(int gridSize) {
        if (showingGridButtons) {            
            StartCoroutine(HideGridSelector(gridSize));
        } else {
            ShowGridSelector();
        }
    }

    /// <summary>
    /// Locks the grid, turns off shadows and scrolling, and spreads the buttons 84 units apart,
    /// button i at x = 84 * i, fading every ImageOff in.
    /// </summary>
    private void ShowGridSelector() {
        showingGridButtons = true;
        locked = true;
        highlightSelectedElement = false;
        scroll.enabled = false;

        frame.Dettach();

        foreach (MAUStoryBoardElement element in storyBoardElements) {
            element.Shadow(false, 0.3f);
        }

        for (int i = 0; i < gridButtonsOff.Length; i++) {
            TweenPositionUI.Begin(gridButtons[i], 0.15f, new Vector3(84 * i, 0, 0));
            TweenAlphaUI.Begin(gridButtonsOff[i].gameObject, 0.15f, 1);
            gridButtons[i].SetActive(true);
        }
    }

    /// <summary>
    /// selected &lt;= 0, such as -1, closes without changing the size. The gamepad path skips the
    /// button animations. A new size relays the grid and unlocks later through Layout; otherwise
    /// Unlock runs at once.
    /// </summary>
    private IEnumerator HideGridSelector(int selected, bool gamepad = false) {
        int oldColumns = totalColumns;

        // Example: with 3 columns, selecting 4 sets totalColumns to 4 and locks input. Selecting 3
        // changes nothing, so the else branch below unlocks right away.
        if (selected > 0 && totalColumns != selected) {
            MAUSL.LockInputAndHideCursor();
            totalColumns = selected;
        }

        if (!gamepad) {
            TweenAlphaUI tween = null;
            for (int i = 0; i < gridButtonsOff.Length; i++) {
                TweenPositionUI.Begin(gridButtons[i], 0.15f, Vector3.zero);

                // Only the button for the resulting size keeps its image. The others fade out, and
                // the code waits on the last started fade before deactivating them.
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

        // A changed size fades every element out and waits 0.5 s before Layout places them in the
        // new grid.
        if (selected > 0 && oldColumns != totalColumns) {
            locked = true;

            foreach (MAUStoryBoardElement element in storyBoardElements) {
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

    /// <summary>
    /// With an element open, a click strictly inside its mouse rect loads its save, and a click
    /// anywhere else returns it to the grid. With nothing open and both controls and selector
    /// shown, a click above the bottom 90 reference units closes the selector without a change.
    /// </summary>
    private bool OnClick(GameEvent gameEvent, object[] param) {
        if (selectedElement != null) {
            // The mouse position and CalculateMouseRect are compared in reference-resolution
            // coordinates measured from the top-left.
            Vector3 mousePosition = MAUResolutionManager.GetMousePositionFromTopLeftUsingReferenceResolution();

            Rect mouseRect = selectedElement.CalculateMouseRect();

            if (mousePosition.x > mouseRect.xMin && mousePosition.x < mouseRect.xMax
            && mousePosition.y > mouseRect.yMin && mousePosition.y < mouseRect.yMax) {                
                MAUWorld.Instance.UIController.Cursor.ForceState(MAUCursor.CursorState.None);
                MAUSL.LockInputAndHideCursor();
                loading = true;
                MAUSavedGamesManager.Instance.LoadGame(selectedElement.savegameFile);
            } else {                
                selectedElement.BackToGrid();
                MAUMessaging.Send(GameEvent.UIFocusChange, nextFocusedElement ? nextFocusedElement.gameObject : null);
                MAUWorld.Instance.UIController.Cursor.ClickCursorClose();
            }
        } else if (showingControls && showingGridButtons) {
            if (MAUResolutionManager.GetMousePositionUsingReferenceResolution().y < MAUResolutionManager.WholeScreenReferenceResolution.y - 90) {
                StartCoroutine(HideGridSelector(-1));
            }
        }

        return true;
    }

    private bool OnGamepadButtonPressed(GameEvent gameEvent, object[] param) {
        // Only events carrying exactly one parameter, the button as an int, are handled, and
        // nothing is done while locked.
        if (param.Length != 1 || locked) {
            return true;
        }

        MAUGamePadButton button = (MAUGamePadButton)((int)param[0]);

        switch (button) {
            // Accept opens the focused element when none is open, and loads the open element's
            // save otherwise.
            case MAUGamePadButton.Accept:
                if (selectedElement == null) {
                    if (nextFocusedElement != null) {
                        MAUSL.LockInputAndHideCursor();
                        nextFocusedElement.SelectElement();
                    }
                } else {
                    MAUSL.LockInputAndHideCursor();
                    loading = true;
                    MAUSavedGamesManager.Instance.LoadGame(selectedElement.savegameFile);
                }
                break;
            case MAUGamePadButton.Cancel:
                if (selectedElement == null) {
                    Hide();
                } else {
                    selectedElement.BackToGrid();
                    MAUMessaging.Send(GameEvent.UIFocusChange, nextFocusedElement ? nextFocusedElement.gameObject : null);
                }
                break;
            // D-pad moves apply only while browsing. GamePadFocusElement is skipped when
            // GetNextElement returns the current index, for example Left in column 0.
            case MAUGamePadButton.DPadDown: {
                if (selectedElement == null) {
                    int nextElement = GetNextElement(Direction.DOWN);
                    if (nextElement != gamepadFocusedElement) {
                        GamePadFocusElement(nextElement);
                    }
                }
            }
            break;
            case MAUGamePadButton.DPadRight: {
                if (selectedElement == null) {
                    int nextElement = GetNextElement(Direction.RIGHT);
                    if (nextElement != gamepadFocusedElement) {
                        GamePadFocusElement(nextElement);
                    }
                }
            }
            break;
            case MAUGamePadButton.DPadUp: {
                if (selectedElement == null) {
                    int nextElement = GetNextElement(Direction.UP);
                    if (nextElement != gamepadFocusedElement) {
                        GamePadFocusElement(nextElement);
                    }
                }
            }
            break;
            case MAUGamePadButton.DPadLeft: {
                if (selectedElement == null) {
                    int nextElement = GetNextElement(Direction.LEFT);
                    if (nextElement != gamepadFocusedElement) {
                        GamePadFocusElement(nextElement);
                    }
                }
            }
            break;
            // LB and RB change the grid by one column within 2 to 6 through HideGridSelector's
            // gamepad path. Controls, hints and the frame are hidden first, and Unlock shows them
            // again after the relayout.
            case MAUGamePadButton.LB:
                if (selectedElement == null) {
                    if (totalColumns > 2) {
                        HideControls();
                        HideGamepadControls();
                        frame.Dettach();
                        StartCoroutine(HideGridSelector(totalColumns - 1, true));
                    }
                }
                break;
            case MAUGamePadButton.RB:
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

    /// <summary>
    /// Places element n at column n % columns and row n / columns. For example, 7 elements in 3
    /// columns put index 6 in column 0, row 2. The content height becomes (last row + 1) *
    /// elementHeight.
    /// </summary>
    private void Layout(int columns) {
        totalColumns = columns;
        int column = 0;
        int row = 0;
        int count = 0;

        locked = true;

        elementWidth = gamepadScrollSize.x / columns;
        elementHeight = gamepadScrollSize.y / columns;

        foreach (MAUStoryBoardElement element in storyBoardElements) {
            //Colum = totalCount mod columns
            //Row = (int) totalCount / totalColumns

            column = count % columns;
            row = count / columns;

            element.Configure(column, row);
            count++;
        }

        scroll.content.SetHeight((row + 1) * elementHeight);

        // A vertical normalized position of 0 is the bottom, so the grid opens scrolled to its
        // last rows, where the autosave is.
        scroll.normalizedPosition = new Vector2(1, 0);

        // rows is the ceiling of TotalElements / totalColumns. For example, 7 elements in 3
        // columns give 2 + 1 = 3 rows.
        int rows = TotalElements / totalColumns + (TotalElements % totalColumns == 0 ? 0 : 1);
        int elementsOnFinalRow;

        // Unlock waits 0.125 s per counted element plus 0.5 s. When there are more rows than fit
        // in view, only the last totalColumns rows are counted, which are the rows in view at the
        // bottom. For example, 10 elements in 2 columns give 5 rows and 10 - 3 * 2 = 4 elements,
        // so Unlock runs after 1 s.
        if (rows > totalColumns) {
            elementsOnFinalRow = TotalElements - ((rows - totalColumns) * totalColumns);
        } else {
            elementsOnFinalRow = TotalElements;
        }

        Invoke("Unlock", elementsOnFinalRow * 0.125f + 0.5f);
    }

    /// <summary>
    /// Ends a transition. It re-enables input, shadows every element except the focused one,
    /// restores focus, enables scrolling, and shows the controls for the current input mode. Layout
    /// calls it by name through Invoke, and HideGridSelector calls it directly.
    /// </summary>
    private void Unlock() {
        locked = false;
        MAUSL.UnlockInputAndShowCursor();
        highlightSelectedElement = true;

        foreach (MAUStoryBoardElement element in storyBoardElements) {
            if (element != nextFocusedElement) {
                element.Shadow(true, 0.3f);
            }
        }

        switch (MAUWorld.Instance.InputMode) {
            case MAUInputMode.Mouse:
                if (nextFocusedElement != null) {
                    nextFocusedElement.Shadow(false, -1);
                    // In mouse mode focus returns to the element that held it before the
                    // transition.
                    MAUMessaging.Send(GameEvent.UIFocusChange, nextFocusedElement ? nextFocusedElement.gameObject : null);
                    frame.AttachTo(nextFocusedElement);
                }
                break;
            case MAUInputMode.GamePad:
                if (storyBoardElements.Count > 0) {
                    // In gamepad mode focus always restarts at the last element.
                    GamePadFocusElement(storyBoardElements.Count - 1);
                }
                break;
        }

        scroll.enabled = true;

        ShowGamepadControls(false, true);
        ShowControls();

        // The shadow is placed like the frame mask, offset by 12 in y. UpdateFinalRowShadow then
        // sizes it each frame.
        finalRowShadow.anchoredPosition = new Vector2(MAUConstants.REFERENCE_RESOLUTION_WIDTH * 0.5f - scrollRect.sizeDelta.x * 0.5f, (MAUConstants.REFERENCE_RESOLUTION_HEIGHT * 0.5f - scrollRect.sizeDelta.y * 0.5f) + scrollRect.anchoredPosition.y - 12);
    }

    /// <summary>
    /// Each frame it applies the scroll animation, handles Escape like the gamepad Cancel button
    /// and resizes the final-row shadow.
    /// </summary>
    void Update() {
        if (aniScrollPosition != null && !aniScrollPosition.IsDone) {
            scroll.content.anchoredPosition = aniScrollPosition.Value;
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (selectedElement == null) {
                Hide();
            } else {
                selectedElement.BackToGrid();
                MAUMessaging.Send(GameEvent.UIFocusChange, nextFocusedElement ? nextFocusedElement.gameObject : null);
                MAUWorld.Instance.UIController.Cursor.HideCursorClose();
            }
        }

        UpdateFinalRowShadow();
    }

    /// <summary>
    /// An index past the end logs an error and changes nothing, and a negative index clears focus.
    /// Otherwise the old focus is shadowed and the new one unshadowed and scrolled into view. The
    /// frame follows focus only while highlightSelectedElement is set.
    /// </summary>
    public void GamePadFocusElement(int elementIndex) {
        if (elementIndex >= storyBoardElements.Count) {
            Debug.LogError("[MAUStoryBoard][GamePadFocusElement] Estas intentando focusear un elemento que no existe [" + elementIndex + "]");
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

        MAUMessaging.Send(GameEvent.UIFocusChange, nextFocusedElement ? nextFocusedElement.gameObject : null);

        if (nextFocusedElement != null && highlightSelectedElement) {
            frame.AttachTo(nextFocusedElement);
        }
    }

    /// <summary>
    /// Moves in the row-major grid. Left and Right stop at the row edges, and Up stops at row 0, by
    /// returning the current index. Down and any move past the end clamp to the last element. For
    /// example, with 5 elements in 2 columns, Down from index 3 gives 5, clamped to 4, and Down
    /// from 4 gives 6, also clamped to 4, so focus stays.
    /// </summary>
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

    /// <summary>
    /// Scrolls only when there are more rows than fit in view, that is, rows &gt; totalColumns. It
    /// picks the first visible row so the focused row sits near the middle, clamps it to 0 and rows
    /// - totalColumns, and animates the content y to that row times the cell height.
    /// </summary>
    private void GamePadUpdateScrollPosition() {
        int rows = storyBoardElements.Count / totalColumns  + (storyBoardElements.Count % totalColumns == 0 ? 0 : 1);

        int row = gamepadFocusedElement / totalColumns;
        int minCyclingRow = 0;

        if (rows > totalColumns) {
            int middleRow = totalColumns / 2;

            // Example: 3 columns, 8 rows, focus in row 4. middleRow is 1, so the first row is 3
            // and rows 3 to 5 are shown. Focus in row 7 gives 6, which reaches 8 - 1 - 1 = 6, so
            // it becomes 8 - 3 = 5.
            minCyclingRow = row - middleRow + (totalColumns % 2 == 0 ? 1 : 0);

            if (minCyclingRow < 0) {
                minCyclingRow = 0;
            } else if (minCyclingRow >= rows - 1 - middleRow) {
                minCyclingRow = rows - totalColumns;
            }

            float yPosition = storyBoardElements[gamepadFocusedElement].Rect.sizeDelta.y * minCyclingRow;
            aniScrollPosition = new MAUAnimatedVector2(scroll.content.anchoredPosition, new Vector2(scroll.content.anchoredPosition.x, yPosition), 0.15f, MAUEasingType.Linear);
            aniScrollPosition.EasingType = bringToFrontEase;
        }
    }

    /// <summary>
    /// Rounds the content y to the nearest multiple of elementHeight, clamps it to the content
    /// height and animates there. It does nothing while the scroll is pulled past either end, that
    /// is, with a normalized position outside 0 to 1.
    /// </summary>
    public void SnapScrollToElements() {
        scroll.StopMovement();

        if (scroll.verticalNormalizedPosition < 0 || scroll.verticalNormalizedPosition > 1) {
            return;
        }

        float y = scroll.content.anchoredPosition.y;

        int rowsPerHeight = (int)(y / elementHeight);
        float targetPerHeight = (y % elementHeight);

        float actualPosition = 0;

        // Example with 2 columns: y 700 and height 446 give 1 row plus 254. Since 254 > 223, it
        // snaps to 892.
        if (targetPerHeight > elementHeight * 0.5f) {
            actualPosition = (rowsPerHeight + 1) * elementHeight;
        } else {
            actualPosition = rowsPerHeight * elementHeight;
        }

        actualPosition = Mathf.Clamp(actualPosition, 0, scroll.content.sizeDelta.y);
        aniScrollPosition = new MAUAnimatedVector2(scroll.content.anchoredPosition, new Vector2(scroll.content.anchoredPosition.x, actualPosition), 0.15f, MAUEasingType.Linear);
        aniScrollPosition.EasingType = bringToFrontEase;
    }

    /// <summary>
    /// Hidden while locked, when the rows don't fill the view, or when the scroll is pulled below
    /// its bottom. Otherwise the shadow is one cell high minus 12.
    /// </summary>
    public void UpdateFinalRowShadow() {
        int rows = storyBoardElements.Count / totalColumns + (storyBoardElements.Count % totalColumns == 0 ? 0 : 1);

        if (locked || rows < totalColumns || scroll.verticalNormalizedPosition < -0.001f) {
            finalRowShadow.gameObject.SetActive(false);
        } else {            
            Vector2 elementSize = new Vector2(scrollRect.sizeDelta.x / totalColumns, scrollRect.sizeDelta.y / totalColumns); ;
            // scrollPosition is the fraction of the content below the view's bottom edge, and
            // finalRowTarget is one row's fraction. While more than about one row lies below, the
            // final row is out of view and the shadow spans the full width.
            float scrollPosition = (1f - ((scroll.content.anchoredPosition.y + scrollRect.sizeDelta.y) / scroll.content.sizeDelta.y));
            float finalRowTarget = (1f / rows);

            if (scrollPosition > finalRowTarget - (finalRowTarget * 0.01f)) {
                finalRowShadow.sizeDelta = new Vector2(elementSize.x * totalColumns, elementSize.y - 12);
            } else {
                // With the final row in view, the shadow only spans its elements. For example, 7
                // elements in 3 columns leave 7 - 2 * 3 = 1 cell.
                int elementsOnFinalRow = TotalElements - ((rows - 1) * totalColumns);
                finalRowShadow.sizeDelta = new Vector2(elementSize.x * elementsOnFinalRow, elementSize.y - 12);
            }
            finalRowShadow.gameObject.SetActive(true);
        } 
    }

    /// <summary>
    /// Opens an element for inspection. It hides the controls, freezes scrolling and shows the
    /// description after bringToFrontTime. When highlighting is off, as during a drag, the other
    /// elements are shadowed here, because Unlock has not done it.
    /// </summary>
    public void BringToFront(MAUStoryBoardElement element) {
        HideControls();

        selectedElement = element;
        scroll.enabled = false;

        if (!highlightSelectedElement) {
            foreach (MAUStoryBoardElement elementToShadow in storyBoardElements) {
                if (elementToShadow != selectedElement) {
                    elementToShadow.Shadow(true, -1);
                }
            }
        }

        Invoke("ShowDescription", bringToFrontTime);
    }

    private void ShowDescription() {
        ShowGamepadControls(true);
        MAUDialogManager.Instance.FixedPosition = new Vector2((MAUConstants.REFERENCE_RESOLUTION_WIDTH - dialogWidth) / 2f, GetBallonHeigthAccordingAspectRatio());
        // The balloon is placed for dialogWidth horizontally, is 70% of the element's width wide,
        // and has no peak.
        MAUDialogManager.Instance.FixedWidth = selectedElement.Rect.sizeDelta.x * 0.7f;
        MAUDialogManager.Instance.PlayGeneralRow(selectedElement.dialogRow, BallonPeakPosition.NoPeak);

        if (MAUWorld.Instance.InputMode == MAUInputMode.Mouse) {
            MAUWorld.Instance.UIController.Cursor.ForceState(MAUCursor.CursorState.Visible);
        }
        StartCoroutine(ShowDescription_Coroutine());
    }

    IEnumerator ShowDescription_Coroutine() {
        // The balloon's final size is known only once it is built. The coroutine waits for that
        // before centring x on the reference width and unlocking input.
        while (MAUWorld.Instance.UIController.godDialogCanvas.BuildingBalloon) {
            yield return null;
        }
              
        float finalY = GetBallonHeigthAccordingAspectRatio();
        
        MAUWorld.Instance.UIController.godDialogCanvas.SetPosition((MAUConstants.REFERENCE_RESOLUTION_WIDTH - MAUWorld.Instance.UIController.godDialogCanvas.balloonRectTransform.sizeDelta.x) / 2f, -finalY + 32);
        MAUSL.UnlockInputAndShowCursor();
    }

    private int GetBallonHeigthAccordingAspectRatio() {
        // The y is the element's anchored y minus its height plus half the balloon height, scaled
        // to the current resolution, plus the bottom space minus 1.5 times the extra bottom space,
        // then truncated to int.
        float yPositionUsingReferenceResolution = selectedElement.Rect.anchoredPosition.y - selectedElement.Rect.sizeDelta.y; 

        yPositionUsingReferenceResolution = yPositionUsingReferenceResolution + MAUWorld.Instance.UIController.godDialogCanvas.balloonRectTransform.sizeDelta.y / 2f;

        yPositionUsingReferenceResolution = yPositionUsingReferenceResolution * MAUResolutionManager.aspectRatioFromCurrentResolutionToReference.y;
        yPositionUsingReferenceResolution = yPositionUsingReferenceResolution + MAUResolutionManager.BottomSpace - MAUResolutionManager.ExtraBottomSpace * 1.5f;
        
        return (int)yPositionUsingReferenceResolution;
    }

    /// <summary>
    /// Undoes BringToFront. It unshadows the others when BringToFront shadowed them, resets the
    /// mouse cursor, and after bringToFrontTime clears the selection.
    /// </summary>
    public void BackToGrid() {
        if (!highlightSelectedElement) {
            foreach (MAUStoryBoardElement elementToShadow in storyBoardElements) {
                if (elementToShadow != selectedElement) {
                    elementToShadow.Shadow(false, -1);
                }
            }
        }

        if (MAUWorld.Instance.InputMode == MAUInputMode.Mouse) {
            MAUWorld.Instance.UIController.Cursor.ForceState(MAUCursor.CursorState.None);
        }
        Invoke("UnselectElement", bringToFrontTime);
    }

    private void UnselectElement() {
        ShowGamepadControls(false);
        ShowControls();

        // The element is restored in the sibling order before selectedElement is cleared, because
        // OnInputModeChanged waits on selectedElement becoming null.
        selectedElement.RestoreSiblingPosition();

        MAUStoryBoardElement oldSelectedElement = selectedElement;
        selectedElement = null;

        if (nextFocusedElement != null) {
            if (oldSelectedElement != null) {
                // The pointer exit on the old element and enter on the focused one are replayed
                // with null data so hover state moves to the focused element.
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

    /// <summary>
    /// During a drag the frame and focus are cleared and every element is unshadowed. EndDrag
    /// shadows all but the focused element again and turns highlighting back on.
    /// </summary>
    public void BeginDrag() {
        MAUSL.CursorHide();
        frame.Dettach();
        highlightSelectedElement = false;

        MAUMessaging.Send(GameEvent.UIFocusChange, null);

        foreach (MAUStoryBoardElement element in storyBoardElements) {
            element.Shadow(false, 0.2f);
        }
    }

    public void EndDrag() {
        foreach (MAUStoryBoardElement element in storyBoardElements) {
            if (element != nextFocusedElement) {
                element.Shadow(true, 0.3f);
            }
        }

        highlightSelectedElement = true;
        MAUSL.CursorShow();
    }

    void OnLevelWasLoaded(int level) {
        // Reaching the Loading scene while showing hides the storyboard. When loading is set,
        // HideCoroutine then leaves the menu closed.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Loading") && showing) {
            Hide();
        }
    }

    /// <summary>
    /// With no MAUGamepadContinuousDisplacement on this object nothing is subscribed, and D-pad
    /// moves come only from OnGamepadButtonPressed.
    /// </summary>
    private void SubscribeContinuousDisplacement() {
        MAUGamepadContinuousDisplacement continuousDisplacement = GetComponent<MAUGamepadContinuousDisplacement>();

        if (continuousDisplacement != null) {
            continuousDisplacement.AddListener(DisplacementUpdateCondition, DisplacementCallback);
        }
    }

    private void UnsubscribeContinuousDisplacement() {
        MAUGamepadContinuousDisplacement continuousDisplacement = GetComponent<MAUGamepadContinuousDisplacement>();

        if (continuousDisplacement != null) {
            continuousDisplacement.RemoveListener(DisplacementUpdateCondition, DisplacementCallback);
        }
    }

    private bool DisplacementUpdateCondition() {
        // Displacement moves apply only while the storyboard UI is open and no element is opened.
        return MAUWorld.Instance.UIController.IsStoryBoardOpened && selectedElement == null;
    }

    private void DisplacementCallback(MAUGamePadButton dir) {
        int nextElement = -1;

        switch (dir) {
            case MAUGamePadButton.DPadUp:
                nextElement = GetNextElement(Direction.UP);
                break;
            case MAUGamePadButton.DPadRight:
                nextElement = GetNextElement(Direction.RIGHT);
                break;
            case MAUGamePadButton.DPadDown:
                nextElement = GetNextElement(Direction.DOWN);
                break;
            case MAUGamePadButton.DPadLeft:
                nextElement = GetNextElement(Direction.LEFT);
                break;
        }

        if (selectedElement == null && nextElement != gamepadFocusedElement) {
            GamePadFocusElement(nextElement);
        }
    }

    /// <summary>
    /// Plugging or unplugging a gamepad rebuilds the grid for the new input mode.
    /// </summary>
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

        MAUFloatingTextManager.Instance.HideAll(0.05f);

        // An open element is returned first, and the coroutine waits until UnselectElement clears
        // it.
        if (selectedElement != null) {
            selectedElement.BackToGrid();
            while (selectedElement != null) {                
                yield return null;
            }
        }

        // The elements are destroyed and recreated so that scroll position, controls and focus
        // follow the new InputMode. Layout then schedules Unlock.
        yield return StartCoroutine(HideElements());
        ShowElements();
    }

    private void OnApplicationFocus(bool focusStatus) {
        // Losing focus while showing disables and re-enables the current EventSystem and
        // recomputes the gamepad scroll target.
        if (!focusStatus && showing) {
            EventSystem eventSystem = EventSystem.current;
            eventSystem.enabled = false;
            eventSystem.enabled = true;
            GamePadUpdateScrollPosition();
        }
    }
}
