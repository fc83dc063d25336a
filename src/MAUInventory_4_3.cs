/*
 * A 4:3 inventory that adds a forced-show layer on top of the base automatic show and hide. Two
 * state machines run side by side: state with animationInventory, and state43 with
 * forceAnimationInventory. Both write m_fOffsetY and the anchored position, where an offset of 0
 * is fully shown and inventoryOffsetY is fully hidden. While ForceShow is on, the base layer skips
 * writing the position, so the forced layer owns it. ControlState advances both layers, the forced
 * one second, so it has the last write in a frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MAUInventory_4_3 : MAUInventory
{
    public bool ForceShow
    {
        get
        {
            return m_ForceShow;
        }
        set
        {
            // Acts only on a real change. Turning on starts the show animation unless it is
            // already showing. Turning off brings state43 to the base state: a Hidden base snaps
            // to the hidden offset, and a Showing base animates from the current offset.
            bool change = m_ForceShow != value;
            m_ForceShow = value;
            if (change)
            {
                if (m_ForceShow)
                {
                    if (state43 != UIElementState.Showing)
                    {
                        SetState43(UIElementState.Showing);
                    }
                }
                else
                {
                    if (state != state43)
                    {
                        SetState43(state);
                    }
                }
            }
        }
    }

    protected MAUAnimatedFloat forceAnimationInventory = null;
    bool m_ForceShow = false;
    /// <summary>
    /// The forced layer starts Hidden, so the first ForceShow animates in from the current offset.
    /// </summary>
    UIElementState state43 = UIElementState.Hidden;

    protected override void ControlState()
    {
        // Auto Hide/Show
        if (state == UIElementState.Showing || state == UIElementState.Hidding)
        {
            // When the base animation finishes, the end message goes out and the state settles to
            // Visible or Hidden, followed by InventoryClosed or InventoryOpened.
            if (animationInventory.IsDone)
            {
                MAUMessaging.Send(GameEvent.InventoryAnimationEnd);
                SetState(state == UIElementState.Showing ? UIElementState.Visible : UIElementState.Hidden);

                if (state == UIElementState.Hidden)
                {
                    MAUMessaging.Send(GameEvent.InventoryClosed);
                }
                else
                {
                    MAUMessaging.Send(GameEvent.InventoryOpened);
                }
            }
            else
            {
                float offset = animationInventory.Value;
                if (!m_ForceShow)
                {
                    // The offset is clamped to 0..inventoryOffsetY, and the panel is moved down by
                    // that amount.
                    m_fOffsetY = Mathf.Clamp(offset, 0, inventoryOffsetY);
                    thisRect.anchoredPosition = m_DefaultPosition + new Vector2(0, -m_fOffsetY);
                }
            }
        }
        // Force Show/Hide
        if (state43 == UIElementState.Showing || state43 == UIElementState.Hidding)
        {
            // When the forced animation finishes, state43 settles to Visible or Hidden.
            if (forceAnimationInventory.IsDone)
            {
                SetState43(state43 == UIElementState.Showing ? UIElementState.Visible : UIElementState.Hidden);
            }
            else
            {
                m_fOffsetY = Mathf.Clamp(forceAnimationInventory.Value, 0, inventoryOffsetY);
                thisRect.anchoredPosition = m_DefaultPosition + new Vector2(0, -m_fOffsetY);
            }
        }
    }

    public override void SetState(UIElementState newState)
    {
        if (newState == UIElementState.Hidding || newState == UIElementState.Showing)
        {
            // AnimationBegin is sent only when starting from a resting state, so reversing during
            // an animation does not send it again.
            if (state == UIElementState.Hidden || state == UIElementState.Visible)
            {
                MAUMessaging.Send(GameEvent.InventoryAnimationBegin);
            }
        }

        state = newState;

        MAUMessaging.Send(GameEvent.InventoryStatusChange, state);

        if (state == UIElementState.Visible)
        {
            if (!m_ForceShow)
            {
                m_fOffsetY = 0;
                thisRect.anchoredPosition = m_DefaultPosition + new Vector2(0, -m_fOffsetY);
            }
        }
        else if (state == UIElementState.Hidden)
        {
            if (!m_ForceShow)
            {
                m_fOffsetY = inventoryOffsetY;
                thisRect.anchoredPosition = m_DefaultPosition + new Vector2(0, -m_fOffsetY);
            }
            // When the hide completes with the events wall active, the wall is disabled and the
            // player buttons return to their stored mode.
            if (eventsWall.activeInHierarchy)
            {
                eventsWall.SetActive(false);

                Players.RestoreButtonsMode();
            }
        }
        else if (state == UIElementState.Hidding)
        {
            // Both animations start from the current m_fOffsetY, so a reversal continues from
            // where the panel is.
            animationInventory = new MAUAnimatedFloat(m_fOffsetY, inventoryOffsetY, MAUInventoryManager.Instance.animationInventoryHideTime, MAUInventoryManager.Instance.animationInventoryHideEase);
        }
        else if (state == UIElementState.Showing)
        {
            animationInventory = new MAUAnimatedFloat(m_fOffsetY, 0, MAUInventoryManager.Instance.animationInventoryShowTime, MAUInventoryManager.Instance.animationInventoryShowEase);
        }
    }

    private void SetState43(UIElementState newState43)
    {
        // Mirrors SetState for the forced layer, sends no messages, and always writes the
        // position.
        state43 = newState43;

        if (state43 == UIElementState.Visible)
        {
            m_fOffsetY = 0;
            thisRect.anchoredPosition = m_DefaultPosition + new Vector2(0, -m_fOffsetY);
        }
        else if (state43 == UIElementState.Hidden)
        {
            m_fOffsetY = inventoryOffsetY;
            thisRect.anchoredPosition = m_DefaultPosition + new Vector2(0, -m_fOffsetY);
        }
        else if (state43 == UIElementState.Hidding)
        {
            forceAnimationInventory = new MAUAnimatedFloat(m_fOffsetY, inventoryOffsetY, MAUInventoryManager.Instance.animationInventoryHideTime, MAUInventoryManager.Instance.animationInventoryHideEase);
        }
        else if (state43 == UIElementState.Showing)
        {
            forceAnimationInventory = new MAUAnimatedFloat(m_fOffsetY, 0, MAUInventoryManager.Instance.animationInventoryShowTime, MAUInventoryManager.Instance.animationInventoryShowEase);
        }
    }

    protected override bool OnClick(GameEvent gameEvent, params object[] param)
    {
        //------------------
        // Delegate Control
        //------------------
        if (IsShowing && !MAUViewportManager.Instance.HasViewportsOpened)
        {
            Vector3 cursorPosition = MAUResolutionManager.GetMousePositionUsingReferenceResolution();
            // While showing with no viewport open, a click above m_fMinYToClose auto-closes the
            // inventory.
            if (cursorPosition.y > m_fMinYToClose)
            {
                AutoClose();
            }
        }

        if (ForceShow)
        {
            Vector3 cursorPosition = MAUResolutionManager.GetMousePositionUsingReferenceResolution();
            // While forced open, clicks at or below the threshold return true; every other click
            // returns false.
            if (cursorPosition.y <= m_fMinYToClose)
            {
                return true;
            }

        }

        return false;
    }
}
