/*
 * Runs one menu window. Initialize collects the window's child menu elements and animations once,
 * and the show and hide phases are then passed to those that are active and enabled. Gamepad focus
 * moves through a grid of buttons in WindowFocusableElements; moves wrap around and skip buttons
 * that are inactive or Disabled. BuildWindow_Step1 and BuildWindow_Step2 work as a pair: the first
 * makes the window active with every Button, Image and Text set to clear and its layouts enabled,
 * and the second, run later, pins child positions, turns the layouts off, restores the saved
 * colors and deactivates the window. Changes of input mode show or drop the focus highlight and a
 * floating "Back" hint.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MAUMenuWindow : MonoBehaviour
{
    #region NestedClasses

    /// <summary>
    /// One focusable column; a button's row index is its position in this array.
    /// </summary>
    [System.Serializable]
    public class WindowVerticalFocusableElements
    {
        [SerializeField]
        public MAUMenuButton[] elements;
    }

    /// <summary>
    /// Grid of focusable buttons indexed [column][row], with a cursor that starts at column 0, row
    /// 0, so the first element is the default focus.
    /// </summary>
    [System.Serializable]
    public class WindowFocusableElements
    {
        public enum Direction
        {
            Left,
            Right,
            Up,
            Down
        }

        [SerializeField]
        public  WindowVerticalFocusableElements[] elementColumns;

        /// <summary>
        /// The cursor only changes through FocusNextElement and FocusElement, and only to a cell
        /// that passes ElementExists.
        /// </summary>
        private int currentColumn;
        private int currentRow;

        public MAUMenuButton CurrentElement
        {
            get
            {
                // Yields null instead of throwing when the grid is empty or the cursor is out of
                // range.
                return ElementExists(currentColumn, currentRow) ? elementColumns[currentColumn].elements[currentRow] : null;
            }
        }

        public void FocusNextElement(Direction direction)
        {
            // Reseteado?
            if (elementColumns == null || elementColumns.Length == 0)
                return;

            // A value of -1 in either destination means there is no usable target, and the current
            // focus is left untouched.
            int destinationColumn = -1;
            int destinationRow = -1;

            switch (direction)
            {
                case Direction.Down:
                case Direction.Up:
                    this.GetNextRowElement(direction, currentColumn, currentRow, ref destinationColumn, ref destinationRow);
                    break;

                case Direction.Left:
                case Direction.Right:
                    this.GetNextColumnElement(direction, currentColumn, currentRow, ref destinationColumn, ref destinationRow);
                    break;
            }

            if (destinationColumn == -1 || destinationRow == -1)
                return;

            if (ElementExists(destinationColumn, destinationRow))
            {
                this.UnfocusCurrentElement();
                currentColumn = destinationColumn;
                currentRow = destinationRow;
                this.FocusCurrentElement();
            }
        }

        /// <summary>
        /// A row is usable when it isActiveAndEnabled and its state is not Disabled. The search
        /// steps one row at a time with wrap-around. If it comes back to the starting row, nextRow
        /// is set to -1. Example: in 4 rows at row 0, Up gives Mod(-1, 4) = 3; if rows 3, 2 and 1
        /// are all unusable, the loop reaches 0 and returns -1. In a one-row column, Mod(1, 1) = 0
        /// is the start, so nothing moves.
        /// </summary>
        private void GetNextRowElement(Direction direction, int currentColumn, int currentRow, ref int nextColumn, ref int nextRow, bool includeCurrentRow = false)
        {
            if (direction != Direction.Up && direction != Direction.Down)
            {
                nextRow = -1;
                return;
            }
            
            // A vertical search never leaves the column it is given.
            nextColumn = currentColumn;
            nextRow = currentRow;

            // Si se permite la no modificación de la fila y es válida, retornamos.
            if(includeCurrentRow && this.elementColumns[currentColumn].elements[nextRow].isActiveAndEnabled 
                && elementColumns[currentColumn].elements[nextRow].CurrentState != MAUMenuElement.State.Disabled)
            {
                return;
            }

            // En el caso contrario, buscamos hacia un lado.
            nextRow = Mod(nextRow + (direction == Direction.Up ? -1 : 1), elementColumns[currentColumn].elements.Length);

            while ((nextRow != currentRow) &&
                    (!this.elementColumns[currentColumn].elements[nextRow].isActiveAndEnabled || this.elementColumns[currentColumn].elements[nextRow].CurrentState == MAUMenuElement.State.Disabled))
            {
                nextRow = Mod(nextRow + (direction == Direction.Up ? -1 : 1), elementColumns[currentColumn].elements.Length);
            }

            // Coming back to the start means no other row is usable. With includeCurrentRow set,
            // the start row has already been rejected as well.
            if (nextRow == currentRow)
            {
                nextRow = -1;
            }
        }

        /// <summary>
        /// Steps to the adjacent column with wrap-around and takes the first usable row, scanning
        /// from row 0 downward. Columns without a usable row are skipped until one is found or the
        /// search returns to the current column. The old row index is not carried over. Example:
        /// with 3 columns at column 0, Left tries Mod(-1, 3) = 2, then 1, then stops at 0.
        /// </summary>
        private void GetNextColumnElement(Direction direction, int currentColumn, int currentRow, ref int nextColumn, ref int nextRow)
        {
            if (direction != Direction.Left && direction != Direction.Right)
            {
                nextColumn = nextRow = -1;
                return;
            }

            nextColumn = currentColumn;

            nextColumn = Mod(nextColumn + (direction == Direction.Left ? -1 : 1), elementColumns.Length);

            // OJO! Hemos de buscar en hacia Down, empezando en la fila -1, es decir, desde el principio de la columna nextColumn. Si no, nos podemos saltar la fila 0, pues empezamos desde la 1.
            int tempColumn = nextColumn;
            int tempRow = 0;
            this.GetNextRowElement(Direction.Down, tempColumn, tempRow, ref nextColumn, ref nextRow, includeCurrentRow: true);

            while (nextColumn != currentColumn && nextRow == -1)
            {
                nextColumn = Mod(nextColumn + (direction == Direction.Left ? -1 : 1), elementColumns.Length);

                tempColumn = nextColumn;
                tempRow = 0;
                this.GetNextRowElement(Direction.Down, tempColumn, tempRow, ref nextColumn, ref nextRow, includeCurrentRow: true);
            }

            // Landing back on the current column counts as no move. With a single column, Left and
            // Right therefore do nothing.
            if (nextColumn == currentColumn || nextRow == -1)
            {
                nextColumn = nextRow = -1;
            }
        }

        /// <summary>
        /// Jumps straight to a cell without checking whether it is usable. Indices out of range are
        /// ignored and the current focus is kept.
        /// </summary>
        public void FocusElement(int column, int row = 0)
        {
            if (!ElementExists(column, row))
                return;

            this.UnfocusCurrentElement();
            currentColumn = column;
            currentRow = row;
            this.FocusCurrentElement();
        }

        public void FocusCurrentElement()
        {
            if (!ElementExists(currentColumn, currentRow))
                return;

            this.elementColumns[currentColumn].elements[currentRow].OnFocus();
        }

        public void UnfocusCurrentElement()
        {
            if (!ElementExists(currentColumn, currentRow))
                return;

            this.elementColumns[currentColumn].elements[currentRow].OnUnfocus();
        }

        /// <summary>
        /// Walks every cell whatever the cursor position. It skips null and Disabled elements and
        /// leaves the cursor where it is.
        /// </summary>
        public void UnfocusAllElement()
        {
            for (int c = 0; c < elementColumns.Length; c++)
            {
                for (int r = 0; r < elementColumns[c].elements.Length; r++)
                {
                    if (elementColumns[c].elements[r] != null
                        && elementColumns[c].elements[r].CurrentState != MAUMenuElement.State.Disabled)
                    {
                        elementColumns[c].elements[r].OnUnfocus();
                    }
                }
            }
        }

        public void PressCurrentElement()
        {
            if (!ElementExists(currentColumn, currentRow))
                return;

            // OnFocus runs after OnClick, so the focus call is the last one the pressed element
            // receives.
            this.elementColumns[currentColumn].elements[currentRow].OnClick();
            this.elementColumns[currentColumn].elements[currentRow].OnFocus();
        }

        /// <summary>
        /// Checks only the grid shape and the indices, not the element stored at that cell.
        /// </summary>
        private bool ElementExists(int column, int row)
        {
            if (elementColumns == null || elementColumns.Length == 0 || column < 0 || row < 0)
                return false;

            if (column >= elementColumns.Length || elementColumns[column] == null || elementColumns[column].elements.Length == 0 || row >= elementColumns[column].elements.Length)
                return false;

            return true;
        }

        /// <summary>
        /// Wraps a into [0, b) when a is at least -b. Callers only step ±1 from a valid index, so
        /// one addition of b is enough. Example: Mod(-1, 4) = 3 and Mod(4, 4) = 0.
        /// </summary>
        private int Mod(int a, int b)
        {
            // b siempre debe de ser positivo.
            b = Mathf.Abs(b);

            if (a < 0)
                a += b;

            return a % b;
        }
    }

    #endregion

    #region MemberVariables

    public MAUMenuWindowManager.Window previousWindow;

    /// <summary>
    /// Filled once by Initialize from all children, inactive ones included. Being sets, they ignore
    /// repeats and give no defined order of iteration.
    /// </summary>
    protected HashSet<MAUMenuElement> windowElements = new HashSet<MAUMenuElement>();
    protected HashSet<MAUMenuAnimation> windowAnimations = new HashSet<MAUMenuAnimation>();

    public bool delegateDefaultGamepadEvents;

    public bool rebuildOnShow;

    /// <summary>
    /// Read in OnGamepadButtonPressed, where it swaps the d-pad's vertical and horizontal axes.
    /// </summary>
    public bool switchFocusableRowsAndColumns; // Use this variable if you want to switch the button indices Y by X (I. E. Credits button has 2 rows and 1 column)

    [SerializeField]
    public WindowFocusableElements focusableElements;

    /// <summary>
    /// Set once by Initialize, which skips all its work after that.
    /// </summary>
    protected bool initialized;
    private MAUMenuWindowManager windowManager;
    private RectTransform rectTransform;

    /// <summary>
    /// Added to by WaitForMe and removed from by DontWaitForMe. AnimationInProgress is true while
    /// it has any entry.
    /// </summary>
    private HashSet<MAUMenuAnimation> waitingForAnimations = new HashSet<MAUMenuAnimation>();

    /// <summary>
    /// Original colors recorded by the first BuildWindow_Step1 call and put back by
    /// BuildWindow_Step2. They stay null until then, and Step1 uses null as its "first call" test.
    /// </summary>
    private Dictionary<Button, ColorBlock> buttonsColors;
    private Dictionary<Image, Color> imagesColors;
    private Dictionary<Text, Color> textColors;
    private LayoutGroup[] layouts;

    #endregion

    #region Overrides

    #endregion

    #region Properties

    public string Name
    {
        get
        {
            return name;
        }
    }

    public bool IsShowing
    {
        get
        {
            // activeInHierarchy is false while any parent is inactive, even if the window's own
            // object is active.
            return this.gameObject.activeInHierarchy;
        }
    }

    public bool AnimationInProgress
    {
        get
        {
            return (waitingForAnimations.Count != 0);
        }
    }

    public bool Initialized
    {
        get
        {
            return initialized;
        }
    }

    public MAUMenuWindowManager WindowManager
    {
        get
        {
            return windowManager;
        }
        
        set
        {
            windowManager = value;
        }
    }

    public RectTransform RectTransform
    {
        get
        {
            // Stays null until Initialize runs.
            return rectTransform;
        }
    }

    #endregion

    #region MemberFunctions

    public void BuildWindow_Step1() // This function is called on MAUMenuWindowManager.AwakeWindows() to solve window build issues.
    {
        // The first call records the components and their colors. Later calls reuse the recorded
        // sets, so children added after the first call are neither cleared nor restored.
        if (buttonsColors == null || imagesColors == null || textColors == null || layouts == null)
        {
            // The window stays active from here until BuildWindow_Step2 deactivates it.
            this.gameObject.SetActive(true);

            // Save original colors and set them to clear
            buttonsColors = new Dictionary<Button, ColorBlock>();
            imagesColors = new Dictionary<Image, Color>();
            textColors = new Dictionary<Text, Color>();

            // The true argument includes inactive children. ColorBlock is a struct, so cb is a
            // copy and has to be assigned back to b.colors to take effect.
            foreach(Button b in this.gameObject.GetComponentsInChildren<Button>(true))
            {
                buttonsColors.Add(b, b.colors);
                ColorBlock cb = b.colors;
                cb.disabledColor = Color.clear;
                cb.highlightedColor = Color.clear;
                cb.normalColor = Color.clear;
                cb.pressedColor = Color.clear;
                b.colors = cb;
            }

            foreach(Image i in this.gameObject.GetComponentsInChildren<Image>(true))
            {
                imagesColors.Add(i, i.color);
                i.color = Color.clear;
            }

            foreach (Text t in this.gameObject.GetComponentsInChildren<Text>(true))
            {
                textColors.Add(t, t.color);
                t.color = Color.clear;
            }

            layouts = this.gameObject.GetComponentsInChildren<LayoutGroup>(true);
            for (int l = 0; l < layouts.Length; l++)
            {
                layouts[l].enabled = true;
            }
            
        }
        else
        {
            // The originals are not recorded again here. Doing so would save Color.clear as the
            // original whenever Step1 runs a second time before Step2.
            foreach (KeyValuePair<Button, ColorBlock> entry in buttonsColors)
            {
                ColorBlock cb = entry.Key.colors;
                cb.disabledColor = Color.clear;
                cb.highlightedColor = Color.clear;
                cb.normalColor = Color.clear;
                cb.pressedColor = Color.clear;
                entry.Key.colors = cb;
            }
            
            foreach (KeyValuePair<Image, Color> entry in imagesColors)
            {
                entry.Key.color = Color.clear;
            }
            
            foreach (KeyValuePair<Text, Color> entry in textColors)
            {
                entry.Key.color = Color.clear;
            }

            for (int l = 0; l < layouts.Length; l++)
            {
                layouts[l].enabled = true;
            }
        }
    }

    public void BuildWindow_Step2() // This function must be called lauching a corutine that waits for the end of the frame.
    {
        // Needs BuildWindow_Step1 to have run at least once; otherwise layouts and the color
        // dictionaries are null.
        for (int l = 0; l < layouts.Length; l++)
        {
            // With the layout off, the positions set below are not recomputed by it.
            layouts[l].enabled = false;

            // Example: if GetHeight gives 200, shift is 200. An active child whose y is -40 after
            // SetPivotAndAnchors ends at x 0, y 60. Inactive children are left alone.
            float shift = layouts[l].GetComponent<RectTransform>().GetHeight();
            Transform child = null;
            RectTransform childTransform = null;
            for (int c = 0; c < layouts[l].transform.childCount; c++)
            {
                child = layouts[l].transform.GetChild(c);
                if (child != null && child.gameObject.activeInHierarchy)
                {
                    childTransform = child.GetComponent<RectTransform>();
                    childTransform.SetPivotAndAnchors(new Vector2(0.5f, 0.5f));
                    childTransform.anchoredPosition = new Vector2(0, childTransform.anchoredPosition.y);
                    childTransform.anchoredPosition += new Vector2(0, shift / 2);
                }
            }
            
        }

        // Animations are reset while the window is still active, before the colors come back and
        // the object is deactivated.
        foreach(MAUMenuAnimation ma in windowAnimations)
        {
            ma.Reset();
        }

        foreach (KeyValuePair<Image, Color> entry in imagesColors)
        {
            entry.Key.color = entry.Value;
        }

        foreach (KeyValuePair<Button, ColorBlock> entry in buttonsColors)
        {
            entry.Key.colors = entry.Value;
        }

        foreach (KeyValuePair<Text, Color> entry in textColors)
        {
            entry.Key.color = entry.Value;
        }

        this.gameObject.SetActive(false);
    }

    private void FindWindowElements()
    {
        MAUMenuElement[] elements = this.GetComponentsInChildren<MAUMenuElement>(true);

        foreach (MAUMenuElement element in elements)
        {
            windowElements.Add(element);
        }
    }

    private void FindWindowAnimations()
    {
        MAUMenuAnimation[] animations = this.GetComponentsInChildren<MAUMenuAnimation>(true);

        foreach (MAUMenuAnimation ma in animations)
        {
            windowAnimations.Add(ma);
        }
    }

    // Called once to create the object
    public virtual void Initialize()
    {
        // Later calls do nothing, so children added after the first call are never registered.
        if (!initialized)
        {
            rectTransform = GetComponent<RectTransform>();

            this.FindWindowElements();
            this.FindWindowAnimations();

            // Necesario para que los gameObject tengan alcance desde las columnas focusables, no son accesibles si la ventana está desactivada y nunca se activaron.
            this.gameObject.SetActive(true);

            foreach (MAUMenuElement element in windowElements)
            {
                // ParentWindow is set before each element's own Initialize, so that call can
                // already reach this window.
                element.ParentWindow = this;
                element.Initialize();
            }

            // Animations are initialized after every element has been.
            foreach(MAUMenuAnimation ma in windowAnimations)
            {
                ma.Initialize();
            }

            this.gameObject.SetActive(true);

            initialized = true;
        }
    }

    // Rebuild the window.
    public virtual void BeforeRebuild()
    {
        
    }

    // Shows the window.
    public virtual void BeforeShow()
    {

    }

    // Shows the window elements and enables interaction with them
    public virtual void Show()
    {
        // Inactive or disabled children get no OnShow, and they are not brought up to date later
        // when they become active.
        foreach (MAUMenuElement element in windowElements)
        {
            if (element.isActiveAndEnabled)
            {
                element.OnShow();
            }
        }

        foreach (MAUMenuAnimation ma in windowAnimations)
        {
            if (ma.isActiveAndEnabled)
            {
                ma.OnShow();
            }
        }
    }

    // Called when the show ends to activate focus
    public virtual void ShowEnds()
    {
        foreach (MAUMenuElement element in windowElements)
        {
            if (element.isActiveAndEnabled)
            {
                element.OnShowEnds();
            }
        }

        // The focus highlight and the "Back" hint are shown only in GamePad mode. The hint sits 50
        // units from the left and 50 below REFERENCE_RESOLUTION_HEIGHT, and the three window types
        // listed do not get it.
        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
        {
            focusableElements.FocusCurrentElement();
            if (!(this is MAUMenuWindowCredits) && !(this is MAUMenuWindowDemoFinalWindow) && !(this is MAUMenuWindowWeb))
                MAUFloatingTextManager.Instance.ShowText(MAUWorld.Instance.Script.GetGeneralStringText("Back"), 50, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.LeftDown, TextAlignment.Center, 0.05f);
        }
    }

    // Hide window elements and disables interaction with them
    public virtual void Hide()
    {
        foreach (MAUMenuElement element in windowElements)
        {
            if (element.isActiveAndEnabled)
            {
                element.OnHide();
            }
        }

        foreach (MAUMenuAnimation ma in windowAnimations)
        {
            if (ma.isActiveAndEnabled)
            {
                ma.OnHide();
            }
        }

        // Clears every floating text, the "Back" hint set by ShowEnds included.
        MAUFloatingTextManager.Instance.HideAll();
    }

    // Called when hide ends.
    public virtual void HideEnds()
    {
        // Only elements get this end call; animations receive none here.
        foreach (MAUMenuElement element in windowElements)
        {
            if (element.isActiveAndEnabled)
            {
                element.OnHideEnds();
            }
        }
    }

    // Enables the window gameObject.
    public void EnableWindow()
    {
        this.gameObject.SetActive(true);
    }

    // Disables the window gameObject.
    public void DisableWindow()
    {
        this.gameObject.SetActive(false);
    }

    // Registers an animation to the window, after an animation registers, the show/hide functions will have to wait for him, or until the maximum-life time of the animation passes.
    public void WaitForMe(MAUMenuAnimation animation)
    {
        // Registering the same animation twice has no further effect.
        if (waitingForAnimations.Contains(animation))
            return;

        waitingForAnimations.Add(animation);
    }

    // Removes an animation from the window, so now the show/hide functions won't wait for the him.
    public void DontWaitForMe(MAUMenuAnimation animation)
    {
        // Removing an animation that was never registered does nothing.
        waitingForAnimations.Remove(animation);
    }

    // Gamepad
    public virtual void OnGamepadButtonPressed(MAUGamePadButton button)
    {
        // Accept presses the focused button, the d-pad moves focus, and any other button is
        // ignored.
        switch (button)
        {
            case MAUGamePadButton.Accept:
                focusableElements.PressCurrentElement();
                break;
            case MAUGamePadButton.DPadDown:
                // With switchFocusableRowsAndColumns set, Down maps to Right, Right to Down, Up to
                // Left and Left to Up, so the grid is read transposed.
                focusableElements.FocusNextElement(switchFocusableRowsAndColumns ? WindowFocusableElements.Direction.Right : WindowFocusableElements.Direction.Down);
                break;
            case MAUGamePadButton.DPadRight:
                focusableElements.FocusNextElement(switchFocusableRowsAndColumns ? WindowFocusableElements.Direction.Down : WindowFocusableElements.Direction.Right);
                break;
            case MAUGamePadButton.DPadUp:
                focusableElements.FocusNextElement(switchFocusableRowsAndColumns ? WindowFocusableElements.Direction.Left : WindowFocusableElements.Direction.Up);
                break;
            case MAUGamePadButton.DPadLeft:
                focusableElements.FocusNextElement(switchFocusableRowsAndColumns ? WindowFocusableElements.Direction.Up : WindowFocusableElements.Direction.Left);
                break;
            default:
                break;
        }
    }

    public virtual void OnGamepadButtonReleased(MAUGamePadButton button)
    {
        // No button is handled here; subclasses override this to react to releases.
        switch (button)
        {
            default:
                break;
        }
    }

    public virtual void OnInputModeChanged(MAUInputMode inputMode)
    {
        // Mouse and Touch only unfocus the element; the cursor is kept, so switching back to
        // GamePad highlights the same cell again.
        switch (inputMode)
        {
            case MAUInputMode.Mouse:
                focusableElements.UnfocusCurrentElement();
                MAUFloatingTextManager.Instance.HideAll();
                break;
            case MAUInputMode.GamePad:
                focusableElements.FocusCurrentElement();
                if (!(this is MAUMenuWindowCredits) && !(this is MAUMenuWindowDemoFinalWindow) && !(this is MAUMenuWindowWeb))
                    MAUFloatingTextManager.Instance.ShowText(MAUWorld.Instance.Script.GetGeneralStringText("Back"), 50, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 50, MAUFloatingText.TextPivot.LeftDown, TextAlignment.Center, 0.05f);
                break;
            case MAUInputMode.Touch:
                focusableElements.UnfocusCurrentElement();
                MAUFloatingTextManager.Instance.HideAll();
                break;
            default:
                break;
        }
    }

    #endregion
}
