/*
 * Drives one selectable dialogue option. It resizes itself to fit its first child's text and plays
 * a highlight sound on hover or selection. On selection it borrows the shared gamepad MiniA hint
 * by reparenting it under itself, and OnDeselect hides that hint only while this option still
 * holds it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class MAUConversationOptionController : MonoBehaviour, IPointerEnterHandler {
	public GameObject m_TicGameObject;
	public Text text;
	public Button button;
	public RectTransform UIConversationRectTransform;
	public RectTransform UIConversationTextRectTransform;
	private RectTransform ticRectTransform;
	public GameObject imageBack;
    private bool setHeight = true;

    public void OnPointerEnter (PointerEventData eventData)
    {
        MAUWorld.Instance.SoundController.PlayHighlightPhrase();
    }

    void Awake ()
	{
		// Ugly, but needed
		UIConversationRectTransform = GetComponent<RectTransform> ();
		// The first child is taken as the text rect, so the hierarchy must keep it at index 0.
		UIConversationTextRectTransform = transform.GetChild (0).GetComponent<RectTransform> ();
		ticRectTransform = m_TicGameObject.GetComponent<RectTransform> ();
	}

	void Update ()
	{
		// Copies the text height onto the option each frame until both match, then stops checking
		// for good.
		if (UIConversationRectTransform != null && setHeight) {
			if (UIConversationRectTransform.rect.height != UIConversationTextRectTransform.rect.height) {
				UIConversationRectTransform.SetHeight (UIConversationTextRectTransform.rect.height);
            }
            else
            {
                setHeight = false;
            }
        }
	}

	public void SetTickPosition (HeroPosition _hpPos)
	{
		if (_hpPos == HeroPosition.Right) {
            ticRectTransform.anchoredPosition = new Vector2 (-978, ticRectTransform.anchoredPosition.y);
		} else {
			ticRectTransform.anchoredPosition = new Vector2 (34, ticRectTransform.anchoredPosition.y);
		}
	}

	public void SetTicActive (bool _bActive)
	{
		m_TicGameObject.SetActive (_bActive);
	}

	public void OnSelect ()
	{
		button.OnSelect (null);
        MAUWorld.Instance.SoundController.PlayHighlightPhrase();
        float size = MAUGUIUtils.MINI_A_SIZE;
        HeroPosition position = MAUDialogManager.Instance.ConversationSettings.GetHeroPosition(MAUDialogManager.Instance.CurrentConversationLevel);
        // After reparenting, the hint follows this option and the positions below are local to it.
        MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.SetParent(transform);
        if (position == HeroPosition.Right)
        {
            // With the hero on the right, the hint sits past the right edge, its centre at width
            // plus half the size less 8.
            MAUWorld.Instance.UIController.GamePadUI.MiniA.SetPosition(new Vector2(UIConversationRectTransform.GetWidth() + size / 2 - 8, -2 - MAUResolutionManager.HalfExtraBottomSpace), new Vector2(size, size));
        }
        else
        {
            // Otherwise its centre sits half the size left of the option's left edge.
            MAUWorld.Instance.UIController.GamePadUI.MiniA.SetPosition(new Vector2(-size / 2, -2 - MAUResolutionManager.HalfExtraBottomSpace), new Vector2(size, size));
        }
        MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(true);
    }

    public void OnDeselect ()
	{
        button.OnDeselect(null);
        // Another option may have taken the hint since, so checking the parent keeps this deselect
        // from hiding it there.
        if (MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.parent == gameObject.transform)
        {
            MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(false);
        }
    }
}
