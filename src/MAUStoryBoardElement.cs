/*
 * Drives one storyboard thumbnail through its whole life: it fades in at its grid slot, dims or
 * highlights on hover, enlarges to a centred 1056x594 view when clicked, and animates back to its
 * slot. Configure must run first, because it sets the slot (column, row) that BackToGrid later
 * animates back to. BringToFront and BackToGrid only create animation objects. Update then copies
 * their current values onto the images and RectTransform each frame. Each step shares selection
 * and lock state with the owning MAUStoryBoard and shares the border with storyBoard.frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MAUStoryBoardElement : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {

	public MAUStoryBoard storyBoard;
	public UnityEngine.UI.Image image;
	public UnityEngine.UI.Image shadow;
	public UnityEngine.UI.Image elementShadow;
	public MAUScriptGeneralString dialogRow;
	public string savegameFile;
    /// <summary>
    /// Fixed size of the opened view. It is also used as the hover hit area in CalculateMouseRect.
    /// </summary>
    private Vector2 selectedSize = new Vector2(1056, 594);
	private MAUAnimatedVector2 aniSize;
	private MAUAnimatedVector2 aniPosition;
	private MAUAnimatedColor aniElementShadow;
	private MAUAnimatedColor aniShadow;
	private MAUAnimatedColor aniImage;
	private RectTransform rect;

	public int column;
	public int row;

	/// <summary>
	/// Set by BackToGrid and cleared in Update once both size and position animations finish. While
	/// it is set, the cursor hover logic is skipped.
	/// </summary>
	private bool backingToGrid;
	private bool opened;

	/// <summary>
	/// Child index recorded by BringToFront before reparenting, so RestoreSiblingPosition can put
	/// the element back. It is 0 until BringToFront has run.
	/// </summary>
	private int siblingIndex;

	public bool BackToGridAnimationEnds {
		get {
			return (aniPosition == null || aniPosition.IsDone) && (aniSize == null || aniSize.IsDone);
		}
	}

	public RectTransform Rect {
		get {
			return this.rect;
		}
	}

	void Awake() {
		this.rect = this.GetComponent<RectTransform>();
	}

	void Start() {
		image.color = Color.clear;
		shadow.color = Color.clear;
		elementShadow.color = Color.clear;
	}

	void Update() {
		// Animated values are written only while an animation is running, so a finished animation
		// leaves the property alone until a new one is assigned.
		if(aniShadow != null && !aniShadow.IsDone) {
			shadow.color = aniShadow.Value;
		}
		if(aniImage != null && !aniImage.IsDone) {
			image.color = aniImage.Value;
		}
		if (aniElementShadow != null && !aniElementShadow.IsDone) {
			elementShadow.color = aniElementShadow.Value;
		}
		if(aniSize != null && !aniSize.IsDone) {
			rect.SetWidth(aniSize.Value.x);
			rect.SetHeight(aniSize.Value.y);
		}
		if(aniPosition != null && !aniPosition.IsDone) {
			this.rect.anchoredPosition = aniPosition.Value;
		}

		// The animation writes above still run while the board is locked. Only the hover and the
		// backingToGrid reset wait for the lock to clear.
		if(storyBoard.locked) {
			return;
		}
		if (MAUWorld.Instance.InputMode==MAUInputMode.Mouse && storyBoard.selectedElement == this && !backingToGrid) {
			var mousepos = MAUResolutionManager.GetMousePositionFromTopLeftUsingReferenceResolution();
			// Shifts the mouse Y by twice the top margin so it is in the same space as
			// CalculateMouseRect's flipped Y.
			mousepos.y += MAUResolutionManager.TopSpace * 2;
			var mouserect = CalculateMouseRect();
			if (mousepos.x > mouserect.xMin && mousepos.x < mouserect.xMax
				&& mousepos.y > mouserect.yMin && mousepos.y < mouserect.yMax) {
				MAUWorld.Instance.UIController.Cursor.Highlight();
				MAUWorld.Instance.UIController.Cursor.HideCursorClose();
			} else {
				MAUWorld.Instance.UIController.Cursor.Unhighlight();
				MAUWorld.Instance.UIController.Cursor.ShowCursorClose();
			}
		}
		if(backingToGrid && this.BackToGridAnimationEnds) {
			this.backingToGrid = false;
		}
	}

	/// <summary>
	/// Top-left anchored positions have negative Y going down, so Y is negated to get a top-down
	/// rect. The size is always selectedSize, whatever the current animated size: anchored (432,
	/// -243) gives x 432..1488 and y 243..837.
	/// </summary>
	public Rect CalculateMouseRect() {
		var anchordpos = this.Rect.anchoredPosition;
		return new Rect(new Vector2(anchordpos.x, -this.Rect.anchoredPosition.y), this.selectedSize);
	}

	public void Configure(int currentColumn, int currentRow) {
		rect.pivot = new Vector2(0f, 1f);
		rect.anchorMin = new Vector2(0f, 1f);
		rect.anchorMax = new Vector2(0f, 1f);
		rect.SetWidth(storyBoard.elementWidth);
		rect.SetHeight(storyBoard.elementHeight);
		rect.localScale = Vector3.one;
		this.rect.anchoredPosition = new Vector2(storyBoard.elementWidth * currentColumn, storyBoard.elementHeight * -currentRow);
		this.column = currentColumn;
		this.row = currentRow;
        

        // Ceiling division: 10 elements in 4 columns give 2 + 1 = 3 rows.
        int totalRows = (this.storyBoard.TotalElements / this.storyBoard.totalColumns) + ((this.storyBoard.TotalElements % this.storyBoard.totalColumns == 0) ? 0 : 1);

        int elementNumberThusfar;
        // When there are more rows than columns, only the last totalColumns rows are numbered from
        // 0. With 4 columns and 6 rows, the cell at row 3, column 1 is (3-2)*4+1 = 5.
        if (totalRows > this.storyBoard.totalColumns)
        {
            elementNumberThusfar = ((currentRow - (totalRows - this.storyBoard.totalColumns)) * this.storyBoard.totalColumns + currentColumn);
        }
        else
        {
            elementNumberThusfar = (currentRow * this.storyBoard.totalColumns + currentColumn);
        }

        // Cells in those last rows fade in one after another, 1/8 s apart, so cell 5 starts at
        // 0.625 s. Earlier rows fade in at once. With 3 rows and 4 columns the threshold is -1, so
        // every cell is staggered. Invoke finds FadeIn by its name string, so renaming the method
        // breaks the delay silently.
        if (currentRow >= totalRows - this.storyBoard.totalColumns)
        {
            Invoke("FadeIn", (elementNumberThusfar) / 8f);
        }
        else
        {
            FadeIn();
        }
        
	}

	private void FadeIn() {
		if(storyBoard.highlightSelectedElement) {
			aniShadow = new MAUAnimatedColor(Color.clear, storyBoard.shadowedElementsColor, 0.5f);
		}
		aniImage = new MAUAnimatedColor(Color.clear, Color.white, 0.5f);
		aniElementShadow = new MAUAnimatedColor (Color.clear, Color.white, 0.5f);
	}

	public void FadeOut() {
		// Multiplying by (1,1,1,0) keeps each colour's RGB and sets the target alpha to 0. Each
		// fade starts from the colour shown now.
		aniShadow = new MAUAnimatedColor(shadow.color, shadow.color * new Vector4(1f, 1f, 1f, 0f), 0.5f);
		aniElementShadow = new MAUAnimatedColor (elementShadow.color, elementShadow.color * new Vector4 (1f, 1f, 1f, 0f), 0.5f);
		aniImage = new MAUAnimatedColor(image.color, image.color * new Vector4(1f, 1f, 1f, 0f), 0.5f);
	}

	public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) {
		if(storyBoard.locked) {
			return;
		}
		this.SelectElement();
	}

	public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData) {
		// While an element is open or the board is locked, hover only records the candidate on the
		// storyboard and changes nothing visible.
		if(storyBoard.selectedElement != null || storyBoard.locked) {
			storyBoard.nextFocusedElement = this;
			return;
		}
		
		MAUMessaging.Send(GameEvent.UIFocusChange, this.gameObject);
		if(storyBoard.highlightSelectedElement && MAUWorld.Instance.InputMode!=MAUInputMode.Touch) {
			storyBoard.frame.AttachTo(this);
			// Removing the dim overlay is what highlights the hovered element. The frame and
			// shadow are skipped in touch mode, where there is no hover.
			this.Shadow(false);
		}
	}

	public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData) {
		if(storyBoard.selectedElement != null || storyBoard.locked) {
			storyBoard.nextFocusedElement = null;
			return;
		}
		MAUMessaging.Send(GameEvent.UIFocusChange, null);
		if(storyBoard.highlightSelectedElement) {
			this.Shadow(true);
		}
		// The frame is detached even when highlighting is off.
		storyBoard.frame.Dettach();
	}

	public void SelectElement() {
		// Si hay ya un elemento seleccionado, salimos
		if(storyBoard.selectedElement != null) {
			return;
		}
		// The opened flag stops BringToFront from restarting the enlarge animation on an element
		// that is already open.
		if (!opened) {
			BringToFront();
		}
	}

	/// <summary>
	/// The default -1 means use storyBoard.aniShadowTime. A custom time applies only when turning
	/// the shadow on. Each fade starts from the current animated value, so reversing halfway does
	/// not jump.
	/// </summary>
	public void Shadow(bool active, float time = -1f) {
		if (MAUWorld.Instance.InputMode!=MAUInputMode.Touch) {
			if (active) {
				aniShadow = new MAUAnimatedColor (aniShadow == null ? Color.clear : aniShadow.Value, storyBoard.shadowedElementsColor, time != -1f ? time : storyBoard.aniShadowTime);
			} else {
				aniShadow = new MAUAnimatedColor (aniShadow == null ? storyBoard.shadowedElementsColor : aniShadow.Value, Color.clear, storyBoard.aniShadowTime);
			}
		}
	}

	public void BringToFront() {
		this.siblingIndex = this.gameObject.transform.GetSiblingIndex();
		storyBoard.BringToFront(this);
		this.gameObject.transform.SetParent (storyBoard.transform);
		// After SetParent the element is the last child. Moving it back one index leaves the child
		// that was last still drawn above it.
		this.gameObject.transform.SetSiblingIndex (this.gameObject.transform.GetSiblingIndex () - 1);
		aniSize = new MAUAnimatedVector2(new Vector2(rect.GetWidth(), rect.GetHeight()), selectedSize, storyBoard.bringToFrontTime, MAUEasingType.Linear) {
			// The initializer's EasingType replaces the Linear passed to the constructor.
			EasingType = storyBoard.bringToFrontEase
		};
		// This centres the opened view horizontally: a 1920-wide reference would give
		// (1920-1056)/2 = 432. The Y adds the scroll content's offset so the view is centred on
		// screen wherever the grid is scrolled.
		float finalX = (MAUConstants.REFERENCE_RESOLUTION_WIDTH - selectedSize.x) / 2;
		float finalY = -(MAUConstants.REFERENCE_RESOLUTION_HEIGHT - selectedSize.y) / 2 + storyBoard.ScrollRect.anchoredPosition.y - ((2*MAUResolutionManager.ExtraBottomSpace));
		aniPosition = new MAUAnimatedVector2(this.rect.anchoredPosition, new Vector2(finalX, finalY), storyBoard.bringToFrontTime, MAUEasingType.Linear) {
			EasingType = storyBoard.bringToFrontEase
		};
		opened = true;
		// Touch input has no hover, so the frame is attached when the element opens instead.
		if(MAUWorld.Instance.InputMode==MAUInputMode.Touch) {
			storyBoard.frame.AttachTo (this);
		}
	}

	public void BackToGrid() {
		storyBoard.BackToGrid();
		this.gameObject.transform.SetParent (storyBoard.scroll.content);
		aniSize = new MAUAnimatedVector2(new Vector2(rect.GetWidth(), rect.GetHeight()), new Vector2(storyBoard.elementWidth, storyBoard.elementHeight), storyBoard.bringToFrontTime, MAUEasingType.Linear) {
			EasingType = storyBoard.bringToFrontEase
		};
		// The target is the same slot formula Configure uses, built from the column and row it
		// stored.
		aniPosition = new MAUAnimatedVector2(this.rect.anchoredPosition, new Vector2(this.storyBoard.elementWidth * column, storyBoard.elementHeight * -row), storyBoard.bringToFrontTime, MAUEasingType.Linear) {
			EasingType = storyBoard.bringToFrontEase
		};
		opened = false;
		this.Shadow(true);
		// Closing an element also moves the dialog on to its next row.
		MAUSL.GoToNextDialogRow();
		if(MAUWorld.Instance.InputMode==MAUInputMode.Touch) {
			storyBoard.frame.Dettach ();
		}
		backingToGrid = true;
	}

	public void RestoreSiblingPosition() {
		this.gameObject.transform.SetSiblingIndex (this.siblingIndex);
	}
}
