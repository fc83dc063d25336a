/*
 * A horizontal ScrollRect that, after a drag, snaps its content to a multiple of itemWidth and
 * animates the snap in Update. It broadcasts which item slots lie inside the viewport whenever
 * that set changes. It also holds the timing and easing settings that MAUScrollDots reads.
 * Dragging hides the cursor and confines it. Ending the drag, or losing application focus mid-drag
 * under mouse input, restores it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MAUScrollRect : UnityEngine.UI.ScrollRect
{
	public float snapTo;
			
    /// <summary>
    /// Set only when OnBeginDrag passes the LockInput check, so a drag begun while input is locked
    /// never moves the content.
    /// </summary>
    bool dragging;
	bool snapping;
	MAUAnimatedFloat snapAni;

	// estos controles son para saber cuantos items ocultos hay a los lados.
	private int _hiddenLeft;
	private int _hiddenRight;
	private int _totalItems;
	private int _visibleItems;
	
	// parámetros
	private RectTransform thisRect;
    public bool isInfoItem;
    public float itemWidth = 168;
    public Vector2 itemNormalSize = new Vector2(152f, 152f + 8f);
    public Vector2 itemBigSize = new Vector2(168f + 34f, 168f + 44f);
    public Vector2 itemSmallSize = new Vector2(84f + 16f, 84f + 22f);
	
	public float snapAniTime = 0.4f;
	public MAUEasingType snapAniEase = MAUEasingType.QuintEaseOut;
	public float highlightAniTimeIn = .15f;
	public MAUEasingType highlightAniEaseIn = MAUEasingType.SineEaseIn;
	public float highlightAniTimeOut = .15f;
	public MAUEasingType highlightAniEaseOut = MAUEasingType.SineEaseOut;
	public float takeObjectAniTimeIn = .4f;
    public MAUEasingType takeObjectAniEaseIn = MAUEasingType.SineEaseOut;
    public float takeObjectAniWaitTime = .4f;
	public float takeObjectAniTimeOut = .3f;
    public MAUEasingType takeObjectAniEaseOut = MAUEasingType.SineEaseIn;
    public float hideToShowViewportTime = 0.4f;
	public float fadeSizePixels = 12f;
	public float fadeSpeed = 2f;
    public bool IsMoving { get { return dragging || snapping; } }
    public bool IsDragging { get { return dragging; } }
    public Vector2 ScrollPosition { get { return content.anchoredPosition; } }
	
	protected override void Start() 
	{
		base.Start();
		// GetFadeSizePerOne, SetSnap and ManageHiddenItems all use thisRect, so they need Start to
		// have run.
		thisRect = GetComponent<RectTransform>();
	}

	/// <summary>
	/// For example, 12 px on a 504 px viewport gives about 0.024.
	/// </summary>
	public float GetFadeSizePerOne()
	{
		return fadeSizePixels / thisRect.GetWidth();
	}
	
	public override void OnBeginDrag(PointerEventData eventData) 
	{
        if (MAUWorld.Instance.LockInput) return;

		base.OnBeginDrag(eventData);
        dragging = true;
		
		MAUInventoryManager.Instance.IsDragging = true;

        MAUMessaging.Send(GameEvent.HighlightInventoryItem, this);
		
		
		Cursor.lockState = CursorLockMode.Confined;
        MAUWorld.Instance.UIController.Cursor.Hide();
    }

	public override void OnDrag(PointerEventData eventData) 
	{
        if (dragging)
        {
            base.OnDrag(eventData);
        }
    }

    public override void OnEndDrag(PointerEventData eventData) 
	{
        // Rounds to the nearest item boundary. For example, x -400 with itemWidth 168 gives -2.38,
        // which rounds to -2, so the snap target is -336.
        SetSnap(Mathf.Round(content.anchoredPosition.x / itemWidth) * itemWidth);
        dragging = false;
		
		MAUInventoryManager.Instance.IsDragging = false;

		Cursor.lockState = CursorLockMode.None;
        MAUWorld.Instance.UIController.Cursor.Show(false);
    }

    /// <summary>
    /// Content narrower than the viewport is centred. Otherwise the target is clamped between
    /// scrollSize and 0. For example, with a 504 px viewport and 840 px of content, scrollSize is
    /// -336: a target of -504 becomes -336 and a target of 20 becomes 0. A 336 px content gives 252
    /// - 168 = 84, which centres it.
    /// </summary>
    public void SetSnap(float snap, float extraWidth = 0f)
    {
        float scrollSize = thisRect.GetWidth() - content.GetWidth() - extraWidth;

        snapTo = snap;
        if (scrollSize > 0)
        {
            snapTo = thisRect.GetWidth() * 0.5f - (content.GetWidth() + extraWidth) * 0.5f;
        }
        else if (snapTo >= 0)
        {
            snapTo = 0;
        }
        else if (snapTo < scrollSize)
        {
            snapTo = (scrollSize < 0) ? scrollSize : 0;
        }

        snapping = true;
        snapAni = new MAUAnimatedFloat(content.anchoredPosition.x, snapTo, snapAniTime, snapAniEase);

        ManageHiddenItems(snapTo);
    }

    public void ForceScrollPosition(Vector2 pos)
    {
        content.anchoredPosition = pos;
    }

    /// <summary>
    /// Works out how many item slots lie past each edge at content x pos. For example, 840 px of
    /// content with a 504 px viewport at pos -336 gives 5 items, 2 on the left, 0 on the right and
    /// 3 visible, so the list sent is [false, false, true, true, true].
    /// </summary>
    private void ManageHiddenItems(float pos)
    {
		int howManyLeft = 0;
		if (pos< 0)
            howManyLeft = Mathf.Abs(Mathf.RoundToInt(pos / itemWidth));

		int howManyRight = 0;
        if (pos + content.GetWidth() > thisRect.GetWidth())
            howManyRight = Mathf.Abs(Mathf.RoundToInt((pos + content.GetWidth() - thisRect.GetWidth()) / itemWidth));

        int totalItems = Mathf.RoundToInt(content.GetWidth() / itemWidth);
		int visibleItems = totalItems - howManyLeft - howManyRight;

        // The event is only sent when one of the four counts differs from the last one sent.
        if (_hiddenLeft == howManyLeft && _hiddenRight == howManyRight && _totalItems == totalItems && _visibleItems == visibleItems)
            return;

        _hiddenLeft = howManyLeft;
        _hiddenRight = howManyRight;
        _totalItems = totalItems;
        _visibleItems = visibleItems;

        List<bool> result = new List<bool>();
        for (int i = 0; i < _totalItems; i++)
            result.Add(false);

        for (int i = _hiddenLeft; i < (_hiddenLeft + _visibleItems); i++)
            result[i] = true;

        MAUMessaging.Send(GameEvent.ScrollItemsVisibleStateChange, this, result);
    }

    void Update()
    {
		if (dragging)
        {
            // During a drag the visibility is measured at the nearest snapped position, not the
            // raw one, so it changes only when a boundary is crossed.
            ManageHiddenItems(Mathf.Round(content.anchoredPosition.x / itemWidth) * itemWidth);
        }
        else
        {
            if (snapping)
            {
                if (snapAni != null && !snapAni.IsDone)
                {
                    // Only x is animated; the content's y is kept.
                    content.anchoredPosition = new Vector2(snapAni.Value, content.anchoredPosition.y);
                }
                else
                {
                    snapping = false;
                }
            }
        }
    }
	
	void OnApplicationFocus(bool focusStatus)
	{
		if (!focusStatus)
		{
			if (MAUWorld.Instance.InputMode == MAUInputMode.Mouse) 
			{
				if (dragging)
				{
					// OnEndDrag does not read its event data, so passing null still snaps the
					// content and restores the cursor.
					this.OnEndDrag(null);
				}
			}
		}
	}
}
