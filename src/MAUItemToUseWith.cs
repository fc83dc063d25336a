/*
 * Runs one slot of the "use with" window. The slot scales in and out, slides, and shows either an
 * item image or a pair of looping question marks when it holds no item. Show, Hide, Move and
 * SetInventoryItem create animation objects, and Update applies them each frame. When the
 * hide-scale animation ends, Update destroys the GameObject. The question-mark loop runs in
 * ControlQuestionMarkAnis and assumes exactly two marks.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAUItemToUseWith : MonoBehaviour
{
    public UIElementState State
    {
        get
        {
            return m_State;
        }
    }

    public MAUInventoryItem InventoryItem;
    public Image itemImage;
    public Image[] questionMarkImage;

    public MAUAnimatedFloat aniScale;
    public MAUAnimatedVector2 aniPosition;
    public MAUAnimatedFloat[] aniQuestionMarkAlpha;
    public MAUAnimatedFloat[] aniQuestionMarkScale;

    /// <summary>
    /// Info items use the larger size.
    /// </summary>
    public Vector2 itemSize = new Vector2(219, 230);
    public Vector2 infoItemSize = new Vector2(242, 255);

    // Private:
    private RectTransform rectTransform;
    private UIElementState m_State = UIElementState.Hidden;
    private bool itemOverQuestionMark = false;

    // Public:
    public bool ShowingQuestionMark { get; set; }

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        ShowingQuestionMark = false;
    }

    void Start()
    {
        // Starts at zero scale, so the slot is invisible until Show animates it.
        rectTransform.localScale = Vector3.zero;
    }

    void Update()
    {
        // Show/Hide anim
        if (aniScale != null)
        {
            if (!aniScale.IsDone)
            {
                // The state comes from the target value: a target of 0 means hiding.
                m_State = aniScale.EndValue == 0 ? UIElementState.Hidding : UIElementState.Showing;
                // With itemOverQuestionMark set, only the item image is scaled and the slot keeps
                // its current scale.
                if (!itemOverQuestionMark)
                {
                    rectTransform.localScale = new Vector3(aniScale.Value, aniScale.Value, 1);
                }
                else
                {
                    itemImage.rectTransform.localScale = new Vector3(aniScale.Value, aniScale.Value, 1);
                }
            }
            else
            {
                if (aniScale.EndValue == 0)
                {
                    // The close-end message is sent only if the slot passed through Hidding; the
                    // slot then destroys itself. aniScale is nulled below so this block runs once.
                    if (m_State == UIElementState.Hidding)
                    {
                        MAUMessaging.Send(GameEvent.ItemsToUseWithWindowsCloseAnimationEnd);
                    }
                    m_State = UIElementState.Hidden;
                    Destroy(this.gameObject);
                }
                else
                {
                    if (m_State == UIElementState.Showing)
                    {
                        MAUMessaging.Send(GameEvent.ItemsToUseWithWindowsOpenAnimationEnd);
                    }
                    m_State = UIElementState.Visible;
                }
                aniScale = null;
            }
        }

        // Move anim
        if (aniPosition != null && !aniPosition.IsDone)
        {
            rectTransform.anchoredPosition = aniPosition.Value;
        }

        // Animate Question Marks
        #region QUESTION MARKS

        ControlQuestionMarkAnis();

        #endregion
    }
    /// <summary>
    /// The two marks alternate. Each fades in over 0.8 s and then fades out over 2 s. Once a
    /// fade-out passes halfway, the other mark starts if it is idle and no item covers the marks;
    /// for example, mark 1 starts just over 1 s into mark 0's fade-out, growing from 0.8 to 2 over
    /// 3 s. The (i + 1) % 2 index relies on two marks.
    /// </summary>
    void ControlQuestionMarkAnis()
    {
        if (ShowingQuestionMark)
        {
            for (int i = 0; i < questionMarkImage.Length; ++i)
            {
                if (aniQuestionMarkAlpha[i] != null)
                {
                    //-------
                    // FADE
                    //-------
                    if (!aniQuestionMarkAlpha[i].IsDone)
                    {
                        questionMarkImage[i].color = new Color(1f, 1f, 1f, aniQuestionMarkAlpha[i].Value);
                        if (aniQuestionMarkAlpha[i].EndValue == 0)
                        {
                            if ((aniQuestionMarkAlpha[i].ElapsedPerOne > 0.5f) && (aniQuestionMarkAlpha[(i + 1) % 2] == null) && (!itemOverQuestionMark))
                            {
                                questionMarkImage[(i + 1) % 2].color = Color.clear;
                                questionMarkImage[(i + 1) % 2].rectTransform.localScale = Vector3.zero;
                                aniQuestionMarkAlpha[(i + 1) % 2] = new MAUAnimatedFloat(0f, 1f, 0.8f, MAUEasingType.Linear);
                                aniQuestionMarkScale[(i + 1) % 2] = new MAUAnimatedFloat(0.8f, 2f, 3f, MAUEasingType.Linear);
                            }
                        }
                    }
                    else if (aniQuestionMarkAlpha[i].EndValue == 1f)
                    {
                        aniQuestionMarkAlpha[i] = new MAUAnimatedFloat(1f, 0f, 2f, MAUEasingType.Linear);
                    }
                    else
                    {
                        // With an item covering the marks, a finished fade-out stops the whole
                        // loop.
                        if (itemOverQuestionMark)
                        {
                            ShowingQuestionMark = false;
                        }
                        questionMarkImage[i].color = Color.clear;
                        questionMarkImage[i].rectTransform.localScale = Vector3.zero;
                        aniQuestionMarkAlpha[i] = null;
                        aniQuestionMarkScale[i] = null;
                    }
                }
                //-------
                // Scale
                //-------
                if (aniQuestionMarkScale[i] != null && !aniQuestionMarkScale[i].IsDone)
                {
                    questionMarkImage[i].rectTransform.localScale = new Vector3(aniQuestionMarkScale[i].Value, aniQuestionMarkScale[i].Value, 1f);
                }
            }
        }
        else if (aniQuestionMarkAlpha != null)
        {
            // When the loop is off, only fades already running are applied, such as the 0.2 s
            // fade-out from SetInventoryItem, and no new ones are scheduled.
            for (int i = 0; i < questionMarkImage.Length; ++i)
            {
                if (aniQuestionMarkAlpha[i] != null && !aniQuestionMarkAlpha[i].IsDone)
                {
                    questionMarkImage[i].color = new Color(1f, 1f, 1f, aniQuestionMarkAlpha[i].Value);
                }
            }
        }
    }

    //-----
    // API
    //-----

    public void Show(Vector2 target, bool _itemOverQuestionMark)
    {
        // Places the slot at once and scales from 0 to 1 over 0.3 s. With an item over the
        // question mark, the image starts at zero and the scale animation drives only the image.
        rectTransform.anchoredPosition = target;
        aniScale = new MAUAnimatedFloat(0, 1f, 0.3f, MAUInventoryManager.Instance.inventoryAnisEase);

        itemOverQuestionMark = _itemOverQuestionMark;
        if (itemOverQuestionMark)
        {
            itemImage.rectTransform.localScale = Vector2.zero;
        }
        MAUMessaging.Send(GameEvent.ItemsToUseWithWindowsOpenAnimationBegin);
    }

    public void Hide(float delay)
    {
        // The begin message is sent at once; shrinking starts after the delay, from the current x
        // scale down to 0 over 0.2 s.
        MAUMessaging.Send(GameEvent.ItemsToUseWithWindowsCloseAnimationBegin);

        Invoke("HideDelay", delay);
    }

    void HideDelay()
    {
        aniScale = new MAUAnimatedFloat(rectTransform.localScale.x, 0, 0.2f, MAUEasingType.SineEaseOut);
    }

    public void Move(Vector2 target)
    {
        // Takes 0.3 s, and the Linear easing given here is replaced by the manager's inventory
        // easing.
        aniPosition = new MAUAnimatedVector2(rectTransform.anchoredPosition, target, 0.3f, MAUEasingType.Linear);
        aniPosition.EasingType = MAUInventoryManager.Instance.inventoryAnisEase;
    }

    public void SetTargetPosition(Vector2 target)
    {
        rectTransform.anchoredPosition = target;
    }

    public void SetInventoryItem(MAUInventoryItem item)
    {
        InventoryItem = item;

        if (InventoryItem != null)
        {
            itemImage.enabled = true;

            itemImage.sprite = item.CurrentSprite;
            // With question marks already showing, the image starts at zero scale. Both marks fade
            // out over 0.2 s, and clearing the flag sends Update to the branch that only plays
            // those fades.
            itemImage.rectTransform.SetSize(item.IsInfoItem ? infoItemSize : itemSize);

            if (ShowingQuestionMark)
            {
                itemImage.rectTransform.localScale = Vector3.zero;
                aniQuestionMarkAlpha = new MAUAnimatedFloat[] {
                    new MAUAnimatedFloat(questionMarkImage[0].color.a, 0, 0.2f, MAUEasingType.SineEaseOut),
                    new MAUAnimatedFloat(questionMarkImage[1].color.a, 0, 0.2f, MAUEasingType.SineEaseOut)
                };
                ShowingQuestionMark = false;
            }

            // The item's HideToShowViewport coroutine runs on this component.
            StartCoroutine(InventoryItem.HideToShowViewport());
        }
        else
        {
            // Null Item
            ShowingQuestionMark = true;
            itemImage.enabled = false;
            aniQuestionMarkAlpha = new MAUAnimatedFloat[]{
                new MAUAnimatedFloat(1f, 0f, 1f, MAUEasingType.Linear),
                null
            };
            aniQuestionMarkScale = new MAUAnimatedFloat[]{
                new MAUAnimatedFloat(1f, 2f, 1.5f, MAUEasingType.Linear),
                null
            };
            questionMarkImage[0].color = Color.white;
            questionMarkImage[0].rectTransform.localScale = Vector3.one;
            questionMarkImage[1].color = Color.clear;
            questionMarkImage[1].rectTransform.localScale = Vector3.zero;
        }
    }
}
