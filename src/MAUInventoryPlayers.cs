/*
 * Drives the two player buttons beside the inventory. It tracks which button the cursor or touch
 * is over, highlights it, and then either opens that player's viewport or swaps which player is
 * selected. Awake caches each button's centre and radius. While the pointer is inside and the
 * inventory is shown, Update calls FindFocused every frame, and FindFocused passes the chosen
 * index to FocusPlayer. Clicks reach DoClick, which opens a viewport or calls SwapPlayers; a swap
 * locks input until the ChangePlayer message starts RestoreAfterGrow. The shared field focused
 * holds the index in use, with -1 meaning no button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MAUInventoryPlayers : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public bool Interactable { get; set; }

    public bool SwappingPlayer
    {
        get
        {
            return inventorySwappingPlayer;
        }
    }

    /// <summary>
    /// True as soon as any non-null button reports running animations; false when every slot is
    /// null or idle.
    /// </summary>
    public bool ButtonsAnimationRunning
    {
        get
        {
            for (int i = 0; i < playerButton.Length; i++)
            {
                if (playerButton[i] != null && playerButton[i].AnimationsRunning)
                {
                    return true;
                }
            }

            return false;
        }
    }

    //----------
    // private
    //----------

    private const int totalPlayerButtons = 2;

    public MAUInventory Inventory;

    private RectTransform rect;

    // Inventory Players
    private bool cursorInsidePlayersArea;
    /// <summary>
    /// Index into playerButton, or -1 for none. FindFocused uses it to index a two-element array,
    /// so it must stay within -1..1.
    /// </summary>
    public int focused = -1;
    /// <summary>
    /// Awake reads each slot's RectTransform without a null check, so every slot must be assigned
    /// before the object wakes.
    /// </summary>
    public MAUPlayerButton[] playerButton = new MAUPlayerButton[totalPlayerButtons];
    public PlayerButtonsMode ButtonsMode;
    /// <summary>
    /// Per-slot values cached in Awake. OnChangePlayer gives slot 0's centre and radius to the
    /// selected button and slot 1's to the other one.
    /// </summary>
    private Vector3[] playerCenter = new Vector3[totalPlayerButtons];
    private float[] playerRadius = new float[totalPlayerButtons];
    private CanvasGroup canvasGroup;
    private MAUAnimatedFloat alphaAnimation;
    /// <summary>
    /// Set by FocusPlayer in mouse Double mode whenever the focus change should play the swap
    /// animation.
    /// </summary>
    private bool swap;
    /// <summary>
    /// True from SwapPlayers until RestoreAfterGrow releases the input and cursor semaphores that
    /// SwapPlayers took.
    /// </summary>
    private bool inventorySwappingPlayer;
    /// <summary>
    /// Touch Double mode only: true after a first tap on the unselected button has previewed a swap
    /// and is waiting for a second tap.
    /// </summary>
    private bool swapped;

    public MAUInventoryPlayers()
    {
    }

    private void Awake()
    {
        // Click is registered at Medium priority. OnDestroy removes all three listeners.
        MAUMessaging.AddListener(GameEvent.ChangePlayer, OnChangePlayer);
        MAUMessaging.AddListener(GameEvent.ShowInventory, OnShowInventory);
        MAUMessaging.AddListener(GameEvent.Click, OnClick, MAUMessaging.Priority.Medium);

        rect = GetComponent<RectTransform>();
        // Offsets each button's anchored position by half the rect's size. For example, a 400x200
        // rect and a button at (-100, 0) give a centre of (100, 100).
        Vector3 rectCenter = new Vector3(rect.GetWidth() * 0.5f, rect.GetHeight() * 0.5f, 0);
        for (int i = 0; i < totalPlayerButtons; ++i)
        {
            RectTransform button = playerButton[i].GetComponent<RectTransform>();
            playerCenter[i] = rectCenter + button.anchoredPosition3D;
            // Half the button width, so each button is hit-tested as a circle in FindFocused.
            playerRadius[i] = button.GetWidth() * 0.5f;

            playerButton[i].Center = playerCenter[i];
            playerButton[i].Radius = playerRadius[i];
        }

        canvasGroup = GetComponent<CanvasGroup>();

        Interactable = true;
        // Pushes the inspector's mode to every button, animated.
        SetButtonsMode(ButtonsMode);
    }

    /// <summary>
    /// Acts only for touch input in Double mode after a swap preview. A tap outside the rect's
    /// horizontal span focuses index 0 when player 1 is in control and index 1 otherwise. Through
    /// FocusPlayerTouch, this cancels the preview if that index is the selected button. Always
    /// returns false.
    /// </summary>
    private bool OnClick(GameEvent gameEvent, params object[] param)
    {
        if ((MAUWorld.Instance.InputMode == MAUInputMode.Touch) && (ButtonsMode == PlayerButtonsMode.Double) && swapped)
        {
            Vector3 cursorPosition = MAUResolutionManager.GetMousePositionUsingReferenceResolution();

            // Only the x range is tested here, so a tap above or below the rect but within its
            // width does not count as outside.
            if (cursorPosition.x < rect.offsetMin.x || cursorPosition.x > rect.offsetMax.x)
            {
                int i = (MAUWorld.Instance.CurrentPlayerControl == 1) ? 0 : 1;
                FocusPlayer(i);
            }
        }

        return false;
    }

    private void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.ChangePlayer, OnChangePlayer);
        MAUMessaging.RemoveListener(GameEvent.ShowInventory, OnShowInventory);
        MAUMessaging.RemoveListener(GameEvent.Click, OnClick);
    }

    private void Update()
    {
        // In the 4:3 layout the search runs while the inventory is forced open; in other layouts
        // it runs while the inventory state is Visible.
        if (MAUWorld.Instance.UIController.CurrentUIBehaviour == UIBehaviour.Mouse_Touch_4_3)
        {
            if (cursorInsidePlayersArea && ((MAUInventory_4_3)Inventory).ForceShow)
            {
                FindFocused();
            }
        }
        else
        {
            if (cursorInsidePlayersArea && Inventory.State == UIElementState.Visible)
            {
                FindFocused();
            }
        }

        // The canvas alpha follows alphaAnimation only while the animation is still running.
        if (alphaAnimation != null && !alphaAnimation.IsDone)
        {
            canvasGroup.alpha = alphaAnimation.Value;
        }
    }

    private void FindFocused()
    {
        Vector3 cursorPosition = MAUResolutionManager.GetMousePositionUsingReferenceResolution();
        // Leaving the rect horizontally clears focus and the inside flag, so Update stops
        // searching until OnPointerEnter sets the flag again.
        if (cursorPosition.x < rect.offsetMin.x || cursorPosition.x > rect.offsetMax.x)
        {
            FocusPlayer(-1);
            cursorInsidePlayersArea = false;
        }
        else
        {
            // In Simple mode, focus follows whichever button is already marked Selected.
            if (ButtonsMode == PlayerButtonsMode.Simple)
            {
                for (int i = 0; i < totalPlayerButtons; ++i)
                {
                    if (playerButton[i].Selected && focused != i)
                    {
                        FocusPlayer(i);
                    }
                }
            }
            else if (ButtonsMode == PlayerButtonsMode.Double)
            {
                // Distances start at MaxValue, so a slot that was never measured cannot win the
                // nearest comparison below.
                float[] distance = new float[] { float.MaxValue, float.MaxValue };

                // The current focus is kept while the cursor stays inside its circle. Button
                // centres are relative to the rect, so rect.anchoredPosition3D is added before
                // comparing with the cursor.
                if (focused != -1)
                {
                    distance[focused] = Vector3.Distance(cursorPosition, rect.anchoredPosition3D + playerButton[focused].Center);

                    if (distance[focused] < playerButton[focused].Radius)
                    {
                        return;
                    }
                }

                // The first other button whose circle contains the cursor takes the focus.
                for (int i = 0; i < totalPlayerButtons; ++i)
                {
                    if (i == focused)
                    {
                        continue;
                    }

                    distance[i] = Vector3.Distance(cursorPosition, rect.anchoredPosition3D + playerButton[i].Center);

                    if (distance[i] < playerButton[i].Radius)
                    {
                        FocusPlayer(i);
                        return;
                    }
                }

                // Reached only when the cursor is over no circle. If nothing is focused, the
                // nearer button wins and ties go to 0: distances 120 and 80 give index 1. An
                // existing focus is left unchanged.
                if (focused == -1)
                {
                    int i = (distance[0] <= distance[1]) ? 0 : 1;
                    FocusPlayer(i);
                }
            }
        }
    }

    public void FocusPlayer(int i)
    {
        // Touch input is handled as a timed tap by the coroutine rather than as hover.
        if (MAUWorld.Instance.InputMode == MAUInputMode.Touch)
        {
            StartCoroutine(FocusPlayerTouch(i));
        }
        else
        {
            if (ButtonsMode == PlayerButtonsMode.Simple)
            {
                // Simple mode with -1 removes the highlight from the previously focused button.
                if (i == -1)
                {
                    if (focused != -1)
                    {
                        playerButton[focused].OnPointerExit();
                    }

                    focused = -1;
                }
                else
                {
                    focused = i;
                    playerButton[focused].OnPointerEnter();
                }
            }
            else
            {
                // True when focus moves between buttons, when it enters an unselected button, or
                // when it leaves an unselected one. Going from none onto the selected button gives
                // false; going from the selected button to the other gives true.
                swap = (((focused != -1) && (i != -1)) || ((i != -1) && !playerButton[i].Selected) || ((i == -1) && (focused != -1) && !playerButton[focused].Selected));

                if (focused != -1)
                {
                    playerButton[focused].OnPointerExit();
                }

                focused = i;
                if (focused != -1)
                {
                    playerButton[focused].OnPointerEnter();
                }

                if (swap)
                {
                    for (int k = 0; k < totalPlayerButtons; k++)
                    {
                        playerButton[k].LaunchSwapAnimation();
                    }
                }
            }
        }
    }

    /// <summary>
    /// In Simple mode a real index briefly highlights button 0 for its highlight-in time, clicks
    /// with focused set to i, and then clears focus. An index of -1 does nothing.
    /// </summary>
    public IEnumerator FocusPlayerTouch(int i)
    {
        if (ButtonsMode == PlayerButtonsMode.Simple)
        {
            if (i != -1)
            {
                focused = i;
                playerButton[0].OnPointerEnter();
                yield return new WaitForSeconds(playerButton[0].highlightAniTimeIn);
                playerButton[0].OnPointerExit();
                DoClick();
                focused = -1;
            }
        }
        else
        {
            // For example, if button 1 is selected, notSelected is (1 + 1) % 2 = 0.
            int selected = (playerButton[0].Selected) ? 0 : 1;
            int notSelected = (selected + 1) % totalPlayerButtons;

            focused = i;


            // Second tap of a two-step swap. Tapping the selected button plays the swap animation
            // again and clears swapped; tapping the other button leaves DoClick to choose between
            // the viewport and SwapPlayers.
            if (swapped)
            {
                if (focused == selected)
                {
                    playerButton[selected].Focused = true;
                    playerButton[notSelected].Focused = false;
                    for (int k = 0; k < totalPlayerButtons; k++)
                    {
                        playerButton[k].LaunchSwapAnimation();
                    }
                    swapped = false;
                }
                else
                {
                    playerButton[selected].Focused = false;
                    playerButton[notSelected].Focused = true;
                    DoClick();
                }
            }
            else
            {
                // First tap. The selected button highlights briefly and then clicks; the other
                // button previews the swap and sets swapped.
                if (focused == selected)
                {
                    playerButton[selected].OnPointerEnter();
                    yield return new WaitForSeconds(playerButton[focused].highlightAniTimeIn);
                    playerButton[selected].OnPointerExit();
                    DoClick();
                }
                else
                {
                    playerButton[selected].Focused = false;
                    playerButton[notSelected].Focused = true;
                    for (int k = 0; k < totalPlayerButtons; k++)
                    {
                        playerButton[k].LaunchSwapAnimation();
                    }
                    swapped = true;
                }
            }
            // Runs after any wait, so focus is cleared once the tap has been handled.
            focused = -1;
        }
    }

    //-------------
    // Interfaces
    //-------------

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Each pointer handler ignores events while input is locked, while the control is not
        // interactable, or when the input mode is not mouse.
        if (MAUWorld.Instance.LockInput)
        {
            return;
        }

        if (!Interactable)
        {
            return;
        }

        if (MAUWorld.Instance.InputMode != MAUInputMode.Mouse)
        {
            return;
        }

        // This flag is what lets Update start calling FindFocused.
        cursorInsidePlayersArea = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (MAUWorld.Instance.LockInput)
        {
            return;
        }

        if (!Interactable)
        {
            return;
        }

        if (MAUWorld.Instance.InputMode != MAUInputMode.Mouse)
        {
            return;
        }

        // Focus is cleared before the flag, which also removes any highlight in Simple mode.
        FocusPlayer(-1);
        cursorInsidePlayersArea = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (MAUWorld.Instance.LockInput)
        {
            return;
        }

        if (MAUViewportManager.Instance.HasViewportsOpened)
        {
            return;
        }

        // When the control is not interactable and the input is not a gamepad, the click is
        // re-broadcast as a general Click message instead of being handled here.
        if (!Interactable && MAUWorld.Instance.InputMode != MAUInputMode.GamePad)
        {
            MAUMessaging.Send(GameEvent.Click);
            return;
        }

        // Touch has no hover, so focus is resolved from the tap position. Mouse clicks rely on the
        // hover focus already computed by Update.
        if (MAUWorld.Instance.InputMode == MAUInputMode.Touch)
        {
            FindFocused();
            return;
        }

        DoClick();
    }

    private void DoClick()
    {
        if (focused != -1)
        {
            // CurrentPlayerControl is 1-based and focused is 0-based, so player 2 matches index 1.
            // Simple mode always opens the viewport.
            if ((ButtonsMode == PlayerButtonsMode.Simple) || (focused == MAUWorld.Instance.CurrentPlayerControl - 1))
            {
                // Open player viewport:
                MAUWorld.Instance.SoundController.PlayOpenViewport();
                MAUWorld.Instance.OpenPlayerViewport(playerButton[focused].playerId, false);

                // The hide is delayed by 0.2 s. OnShowInventory cancels it if the inventory is
                // shown again before then.
                Invoke("HideInventoryDelayed", 0.2f);
            }
            else
            {
                // Swap player position:
                SwapPlayers(0.2f);
            }

            MAUWorld.Instance.UIController.InventoryOpenedButUserHasNotInteractedWith = false;
        }
    }

    /// <summary>
    /// Focus moves to each unselected button, which is the single other button when one is
    /// selected. A delay of 0 skips hiding the inventory.
    /// </summary>
    public void SwapPlayers(float hideDelayed = 0)
    {
        for (int i = 0; i < totalPlayerButtons; ++i)
        {
            if (!playerButton[i].Selected)
            {
                focused = i;
                playerButton[i].Focused = true;
            }
        }

        // The matching decrements happen in RestoreAfterGrow, which the ChangePlayer message
        // starts, and only while inventorySwappingPlayer is still true.
        MAUMessaging.Send(GameEvent.LockInputSemaphoreIncrement);
        MAUMessaging.Send(GameEvent.CursorSemaphoreIncrement);

        for (int i = 0; i < totalPlayerButtons; ++i)
        {
            playerButton[i].OnChangeGrowAnimation();
        }

        Interactable = false;
        if (hideDelayed > 0)
        {
            Invoke("HideInventoryDelayed", hideDelayed);
        }
        inventorySwappingPlayer = true; // Player swapping
    }

    private void HideInventoryDelayed()
    {
        // This object's own OnShowInventory also receives this message and schedules a hover
        // recheck.
        MAUMessaging.Send(GameEvent.ShowInventory, false, 0f, Inventory.PlayerNumber);
    }

    public void SetPlayerButtonSprite(int _iPlayer, Sprite _sprite)
    {
        // _iPlayer is 1-based, so player 1 maps to slot 0.
        playerButton[_iPlayer - 1].GetComponent<Image>().sprite = _sprite;
    }

    bool OnChangePlayer(GameEvent gameEvent, params object[] param)
    {
        // param[0] must hold the new player id as an int. The selected button takes slot 0's
        // cached centre and radius for hit testing.
        int playerId = (int)param[0];

        for (int i = 0; i < totalPlayerButtons; ++i)
        {
            playerButton[i].Selected = (playerButton[i].playerId == playerId);
            playerButton[i].Center = (playerButton[i].Selected) ? playerCenter[0] : playerCenter[1];
            playerButton[i].Radius = (playerButton[i].Selected) ? playerRadius[0] : playerRadius[1];
        }

        MAUWorld.Instance.HideVeil(0.2f);

        StartCoroutine(RestoreAfterGrow());

        return false;
    }

    IEnumerator RestoreAfterGrow()
    {
        // Fades to transparent over 0.2 s and waits 0.3 s. It then reapplies the stored mode
        // without animation, snaps alpha back to 1, and only then re-enables interaction and
        // releases the swap semaphores.
        alphaAnimation = new MAUAnimatedFloat(canvasGroup.alpha, 0, 0.2f, MAUEasingType.Linear);

        yield return new WaitForSeconds(0.3f);

        SetButtonsMode(ButtonsMode, false);
        canvasGroup.alpha = 1f;

        MAUWorld.Instance.UIController.Cursor.currentFocusedUIGameObject = null;

        Interactable = true;

        if (inventorySwappingPlayer)
        {
            MAUMessaging.Send(GameEvent.CursorSemaphoreDecrement);
            MAUMessaging.Send(GameEvent.LockInputSemaphoreDecrement);
            inventorySwappingPlayer = false;
        }
    }

    public void SetButtonsMode(PlayerButtonsMode mode, bool animate = true)
    {
        ButtonsMode = mode;

        for (int i = 0; i < totalPlayerButtons; ++i)
        {
            playerButton[i].SetButtonMode(mode, animate);
        }
    }

    public void SetTempButtonsMode(PlayerButtonsMode mode, int highlightPlayer)
    {
        // The stored ButtonsMode is left untouched, so RestoreButtonsMode can return to it later.
        // Nothing happens if the mode already matches.
        if (ButtonsMode != mode)
        {
            for (int i = 0; i < totalPlayerButtons; ++i)
            {
                playerButton[i].Selected = playerButton[i].playerId == highlightPlayer;
                playerButton[i].SetButtonMode(mode, false);
            }

            alphaAnimation = new MAUAnimatedFloat(canvasGroup.alpha, 1f, 0.15f, MAUEasingType.Linear);
        }
    }

    /// <summary>
    /// Reselects each button from the controlled player and reapplies the stored mode after 0.1 s;
    /// the inventory calls this when it finishes hiding behind its events wall.
    /// </summary>
    public void RestoreButtonsMode()
    {
        AlphaAnimation();

        for (int i = 0; i < totalPlayerButtons; ++i)
        {
            playerButton[i].Selected = playerButton[i].playerId == MAUWorld.Instance.CurrentPlayerControl;
            StartCoroutine(playerButton[i].SetButtonModeDelayed(ButtonsMode, 0.1f));
        }
    }

    public void SetInteractable(bool interactable)
    {
        // OnPointerExit runs before Interactable is changed, so when disabling while interactable
        // it still clears the focus. When enabling, hover is rechecked after the highlight-in
        // time.
        if (!interactable)
        {
            OnPointerExit(null);
        }
        else
        {
            Invoke("CheckIfCursorInsideControl", playerButton[0].highlightAniTimeIn);
        }

        Interactable = interactable;

        // The buttons are shown or hidden only while the world reports a player viewport.
        if (MAUWorld.Instance.IsPlayerViewport)
        {
            for (int i = 0; i < totalPlayerButtons; ++i)
            {
                playerButton[i].Show(interactable);
            }
        }

        // Disabling starts a zero-length alpha animation to 0. Enabling fades in, delayed by the
        // hide animation time while the inventory manager is hiding.
        if (!Interactable)
        {
            alphaAnimation = new MAUAnimatedFloat(canvasGroup.alpha, !Interactable ? 0 : 1, 0f, MAUEasingType.Linear);
        }
        else
        {
            // Wait for inventory animation to allow interaction
            Invoke("AlphaAnimation", (MAUInventoryManager.Instance.State != UIElementState.Hidding) ? 0f : MAUInventoryManager.Instance.animationInventoryHideTime);
        }
    }

    void AlphaAnimation()
    {
        // The target alpha is taken from Interactable when this runs, not when it was scheduled.
        alphaAnimation = new MAUAnimatedFloat(canvasGroup.alpha, !Interactable ? 0 : 1, 0.15f, MAUEasingType.Linear);
    }

    void CheckIfCursorInsideControl()
    {
        Vector3 cursorPosition = MAUResolutionManager.GetMousePositionUsingReferenceResolution();
        // Unlike FindFocused, this tests both axes with strict bounds. OnPointerEnter still
        // applies its own lock, interactable and mouse checks.
        if (cursorPosition.x > rect.offsetMin.x &&
            cursorPosition.x < rect.offsetMax.x &&
            cursorPosition.y > rect.offsetMin.y &&
            cursorPosition.y < rect.offsetMax.y)
        {
            OnPointerEnter(null);
        }
    }

    bool OnShowInventory(GameEvent gameEvent, params object[] param)
    {
        // A true show argument cancels a pending delayed hide. An empty or null param skips this
        // step.
        if (param != null && param.Length > 0)
        {
            bool show = (bool)param[0];
            if (show)
            {
                CancelInvoke("HideInventoryDelayed");
            }
        }

        // Wait for inventory animation to allow check hover
        Invoke("CheckIfCursorInsideControl", MAUInventoryManager.Instance.animationInventoryShowTime);

        return false;
    }
}
