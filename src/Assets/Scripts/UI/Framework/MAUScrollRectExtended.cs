using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

public class MAUScrollRectExtended : ScrollRect
{
  //===========================================================================+
  //=                            PRIVATE VARIABLES                            =+
  //===========================================================================+
  private bool dragging;
  private bool checkingMovement;
  public bool endlessMouse;
  private bool endlessMouseEvent;
  private Vector2 cachedPosition;

  ///<summary>
  /// Called when the user begins to drag the scrollRect
  ///</summary>
  public EventTrigger.TriggerEvent onBeginDrag;

  ///<summary>
  /// Called when the user ends to drag the scrollRect
  ///</summary>
  public EventTrigger.TriggerEvent onEndDrag;

  ///<summary>
  /// Called when the user ends to drag the scrollRect and scrollRect is stop moving
  ///</summary>
  public EventTrigger.TriggerEvent onEndDragAndMovementEnds;

  ///<summary>
  /// Min velocity needed for considering moving to be stopped (on end drag)
  ///</summary>
  public float velocityThreshold = .1f;

  ///<summary>
  /// Endless mouse threshold
  ///</summary>
  private int endlessMouseThreshold = 2;

  ///<summary>
  /// Gets if the user is dragging the scrollRect
  ///</summary>
  public bool IsDragging { get { return dragging; } }

  ///<summary>
  /// Called when the object is enabled.
  /// Used to clean variables
  ///</summary>
  protected override void OnEnable()
  {
    base.OnEnable();

    // reset vars
    dragging = false;
    checkingMovement = false;
    endlessMouseEvent = false;
  }

  ///<summary>
  /// Called in each frame
  /// Checks for endless mouse
  ///</summary>
  private void Update()
  {
    if (dragging && endlessMouse)
    {
      ManageEndlessMouse();
    }
  }

  ///<summary>
  /// Called in FixedUpdate
  /// Checks for end of movement
  ///</summary>
  private void FixedUpdate()
  {
    if (!dragging && checkingMovement)
    {
      if (velocity.magnitude <= velocityThreshold)
      {
        checkingMovement = false;
        OnEndDragAndMovementEnds();
      }
    }
  }

  ///<summary>
  /// Called when the user drags the scrollrect
  /// Overrides base method to update movement only if there is no endless mouse event
  ///</summary>
  ///<param name="eventData"> Gets information about the event</param>
  public override void OnDrag(PointerEventData eventData)
  {
    if (endlessMouseEvent)
    {
      content.anchoredPosition = cachedPosition;
    }
    else
    {
      base.OnDrag(eventData);
    }
  }

  ///<summary>
  /// Called when the user start to drag the scrollrect
  /// Overrides base method and calls onBeginDrag event triggers
  ///</summary>
  ///<param name="eventData"> Gets information about the event</param>
  public override void OnBeginDrag(PointerEventData eventData)
  {
    base.OnBeginDrag(eventData);

    if (endlessMouseEvent)
    {
      content.anchoredPosition = cachedPosition;
    }
    else
    {
      dragging = true;

      // launch delegate
      if (onBeginDrag != null)
      {
        onBeginDrag.Invoke(null);
      }
    }
  }

  ///<summary>
  /// Called when the user stops to drag the scrollrect
  /// Overrides base method and calls onEndDrag event triggers
  ///</summary>
  ///<param name="eventData"> Gets information about the event</param>
  public override void OnEndDrag(PointerEventData eventData)
  {
    base.OnEndDrag(eventData);

    if (endlessMouseEvent)
    {
      content.anchoredPosition = cachedPosition;
    }
    else
    {
      dragging = false;
      checkingMovement = true;

      // launch delegate
      if (onEndDrag != null)
      {
        onEndDrag.Invoke(null);
      }
    }
  }

  ///<summary>
  /// Called when the user stops movement and movement is finished
  /// calls onEndDragAndMovementEnds event triggers
  ///</summary>
  public void OnEndDragAndMovementEnds()
  {
    if (endlessMouseEvent) return;

    // launch delegate
    if (onEndDragAndMovementEnds != null)
    {
      onEndDragAndMovementEnds.Invoke(null);
    }
  }

  ///<summary>
  /// Manages endless mouse move
  ///</summary>
  private void ManageEndlessMouse()
  {
    if (endlessMouseEvent) return;

    // get mouse position in reference resolution
    Vector3 mousePosition = MAUResolutionManager.GetMousePositionFromTopLeftUsingReferenceResolution();
    Vector3 mousePositionClamped = mousePosition;

    RectTransform scrollRectTransform = GetComponent<RectTransform>();

    // get left, top, width and height
    float left = (MAUConstants.REFERENCE_RESOLUTION_WIDTH - scrollRectTransform.sizeDelta.x) * .5f;
    float top = (MAUConstants.REFERENCE_RESOLUTION_HEIGHT - scrollRectTransform.sizeDelta.y) * .5f;
    float width = scrollRectTransform.sizeDelta.x;
    float height = scrollRectTransform.sizeDelta.y;

    Vector2 eventOffset = Vector2.zero;

    // set new position of cursor
    if (horizontalNormalizedPosition >= 0.0f && horizontalNormalizedPosition <= 1.0f)
    {
      if (mousePosition.x < left - endlessMouseThreshold)
      {
        mousePositionClamped.x = (left + width + endlessMouseThreshold);
        eventOffset.x = width * .5f;
      }
      else if (mousePosition.x > left + width + endlessMouseThreshold)
      {
        mousePositionClamped.x = (left - endlessMouseThreshold);
        eventOffset.x = -width * .5f;
      }
    }

    if (verticalNormalizedPosition >= 0.0f && verticalNormalizedPosition <= 1.0f)
    {
      if (mousePosition.y < top - endlessMouseThreshold)
      {
        mousePositionClamped.y = (top + height - endlessMouseThreshold);
        eventOffset.y = height * .5f;
      }
      else if (mousePosition.y > top + height + endlessMouseThreshold)
      {
        mousePositionClamped.y = (top + endlessMouseThreshold);
        eventOffset.y = -height * .5f;
      }
    }

    if (mousePositionClamped != mousePosition)
    {
      Vector2 mousePos = new Vector2(
        (int)(mousePositionClamped.x * (Screen.width / (float)MAUConstants.REFERENCE_RESOLUTION_WIDTH)),
        (int)((MAUConstants.REFERENCE_RESOLUTION_HEIGHT - mousePositionClamped.y) * (Screen.height / (float)MAUConstants.REFERENCE_RESOLUTION_HEIGHT)));

      StartCoroutine(EndlessDrag(mousePos, eventOffset));
    }
  }

  ///<summary>
  /// Performs an endless drag
  ///</summary>
  private IEnumerator EndlessDrag(Vector2 position, Vector2 offset)
  {
    endlessMouseEvent = true;
    StopMovement();

    cachedPosition = content.anchoredPosition;

    yield return null;

    PointerEventData eventData = new PointerEventData(EventSystem.current);
    eventData.dragging = false;
    eventData.scrollDelta = Vector2.zero;
    eventData.delta = Vector2.zero;

    OnEndDrag(eventData);

    MAUWorld.Instance.UIController.Cursor.SetPosition(position);

    content.anchoredPosition += offset;

    PointerEventData eventData2 = new PointerEventData(EventSystem.current);
    eventData2.dragging = true;
    eventData2.scrollDelta = Vector2.zero;
    eventData2.delta = Vector2.zero;

    OnBeginDrag(eventData2);

    yield return null;

    endlessMouseEvent = false;
  }
}
