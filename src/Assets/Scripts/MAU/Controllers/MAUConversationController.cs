/*
 * Shows a level of conversation choices as a vertical stack, slides them in from the side, and
 * routes mouse clicks and gamepad presses to the dialog manager. Initialize must run first: it
 * reuses or clones pooled option objects from the template and names them "Ch<id>" or "Return".
 * SetOptionText then fills in their text, and LocateOptions sizes and stacks them before calling
 * Animation, which builds one tween per option in anis at the same index as conversationOptions.
 * Update copies the tween values into positions each frame. In gamepad mode, once the chosen
 * option's tween ends, Update also selects that option. A click outside the padded bounding box,
 * or Cancel, ends the conversation through OnConversationExit (once) or else OnExitClick.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class MAUConversationController : MonoBehaviour
{
    public GameObject m_OptionTemplate;
    public GameObject m_ExitButton;
    public Rect boundingBox;

	public float phrasesYoffset_16_9 = 10.0f;
	public float phrasesYoffset_4_3 = 28.0f;
	public float phrasesYoffset_other = 0.0f;
	/// <summary>
	/// Margin added on every side of boundingBox in IsPointInConversation, so clicks up to 32 units
	/// outside the box still count as inside.
	/// </summary>
	private Vector2 extraBoundingBox = new Vector2(32, 32);

	private RectTransform m_UIConversationRectTransform;
	private RectTransform m_UIConversationTextRectTransform;

	/// <summary>
	/// Options used by the current level, including the Return slot when go-back is enabled; pooled
	/// objects beyond this count stay inactive.
	/// </summary>
	private int currentOptionsNumber;
	/// <summary>
	/// Downward shift that centres the stack vertically; set by LocateOptions and applied by
	/// Animation.
	/// </summary>
	private float offsetToCenter;
	public float viewportConversationHeight = 774f;

	private HeroPosition currentHeroPosition;

	public bool ExitWithClickEnabled = true;

    
	/// <summary>
	/// One tween per pooled option, kept index-aligned with conversationOptions; an entry is null
	/// before its first tween and after Update has used the selected option's finished tween.
	/// </summary>
	private List<MAUAnimatedVector2> anis = new List<MAUAnimatedVector2>();
	
	public MAUEasingType easeType = MAUEasingType.SineEaseOut;

	public float animationTime = 0.2f;
    public float animationTimeIncrement = 0.08f;
	/// <summary>
	/// Counts pooled objects, active or not, and RemoveOptions never shrinks the pool, so this
	/// stays true after the first Initialize.
	/// </summary>
	public bool IsShowingLevelOptions { get { return conversationOptions.Count > 0; } }

	/// <summary>
	/// Text of the last option accepted with the gamepad; Animation preselects the option with the
	/// same text on the next level, and taking Return resets it to empty.
	/// </summary>
	private string lastOptionText = string.Empty;

    public delegate void OnConversationExitType();
    /// <summary>
    /// One-shot exit handler: when set, it runs instead of OnExitClick and is then cleared.
    /// </summary>
    public OnConversationExitType OnConversationExit;

	// Gamepad Support variables
	public Button m_ReturnButton;
    public string backText = "..";

	/// <summary>
	/// Index of currentOption, which is the start point for FindNext/FindPrevAvailableOption.
	/// </summary>
	private int currentOptionIndex = 0;
	/// <summary>
	/// Option chosen by Animation, selected by Update once its tween ends.
	/// </summary>
	private int nextSelectedOption = 0;
	private MAUConversationOptionController currentOption = null;
	private List<MAUConversationOptionController>conversationOptions = new List<MAUConversationOptionController>();

    void Awake()
	{
        m_ReturnButton.gameObject.SetActive(false);
    }
	
	void Start() 
	{ 
		// The template is only a source for clones and a reference position, so it is never shown
		// itself.
		m_OptionTemplate.SetActive(false);
		MAUMessaging.AddListener(GameEvent.Click, OnClick);
        MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed, MAUMessaging.Priority.High);
        SubscribeContinuousDisplacement();	
	}

    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.Click, OnClick);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);  
        UnsubscribeContinuousDisplacement();
    }

    void Update()
	{ 
		for(int i = 0; i < conversationOptions.Count; i++)
		{
			if(anis[i] != null && !anis[i].IsDone)
			{
				conversationOptions[i].transform.localPosition = anis[i].Value;
			}
		}

		// We should only change the default selection if animation has ended
		if(anis[nextSelectedOption] != null &&
		   anis[nextSelectedOption].IsDone &&
		   MAUWorld.Instance.InputMode == MAUInputMode.GamePad)
		{
			// Nulling the entry makes this block run once per Animation; without it the option
			// would be reselected every frame.
			anis[nextSelectedOption] = null;
			conversationOptions[nextSelectedOption].button.OnSelect(null);
			currentOption = conversationOptions[nextSelectedOption];
			currentOptionIndex = nextSelectedOption;
		}
	} 

	void LateUpdate()
	{
        // The close-cursor hint only makes sense with a mouse pointer.
        if (MAUWorld.Instance.InputMode != MAUInputMode.Mouse)
            return;

		// To avoid lock if clic out of options
		if(ExitWithClickEnabled && !IsPointInConversation(MAUResolutionManager.GetMousePositionUsingReferenceResolution()))
		{
			MAUWorld.Instance.UIController.Cursor.ShowCursorClose();
		}
		else
		{
			MAUWorld.Instance.UIController.Cursor.HideCursorClose();
		}
	}
		
	/// <summary>
	/// Estimates line count from character count alone: fewer than 40 characters gives 1 line,
	/// anything longer gives 2, never more.
	/// </summary>
	private int CalcTextNumberOfLines(string _sText)
	{   
		if (_sText.Length < 40)
		{
            return 1; // single line,
        }
		
       return 2; // else, 2 lines
	}
	
	/// <summary>
	/// One line gives (52 + 44) * 1.25 = 120, two lines give (104 + 44) * 1.25 = 185.
	/// </summary>
	private float CalcPreferredHeightOfOption(int iTextNumberOfLines)
	{
		return (iTextNumberOfLines * 52f + 44f) * 1.25f;
	}


    /// <summary>
    /// Needs the option texts set first, because line counts come from them. Each option is shifted
    /// by a running offset that starts at -112 and grows by 110 or 160. Three one-line options
    /// therefore move by +112, +2 and -108 on y, stacking downward. The running total last goes -20
    /// + 330 = 310, giving offsetToCenter = (774 - 310) / 2 = 232.
    /// </summary>
    public void LocateOptions()
    {
		float increment_if_one_line = 110f;
		float increment_if_two_line = 160f; 

        float offset = -112f;
        float last = -20f;
		offsetToCenter = 0;

		for (int i = 0; i < currentOptionsNumber; i++)
		{
			int numLines = CalcTextNumberOfLines(conversationOptions[i].text.text);
			float heightNeeded = CalcPreferredHeightOfOption(numLines);

			conversationOptions[i].GetComponentInChildren<LayoutElement>().preferredHeight = heightNeeded;

			m_UIConversationRectTransform = conversationOptions[i].UIConversationRectTransform;
			m_UIConversationTextRectTransform = conversationOptions[i].UIConversationTextRectTransform;

			// Adds 1 to the text's x position on each call; it is not a reset.
			m_UIConversationTextRectTransform.anchoredPosition = new Vector2(m_UIConversationTextRectTransform.anchoredPosition.x + 1,
			                                                                 m_UIConversationTextRectTransform.anchoredPosition.y);

			m_UIConversationRectTransform.SetHeight(heightNeeded);

			if (numLines == 1)
			{
				conversationOptions[i].transform.localPosition -= new Vector3(0, offset, 0);
				m_UIConversationTextRectTransform.pivot = new Vector2(m_UIConversationRectTransform.pivot.x , 0.555f);
				
				offset += increment_if_one_line;
				last += increment_if_one_line;
			}
			else
			{
				// Two-line options get 26 more downward shift so their taller body sits below the
				// previous option.
				conversationOptions[i].transform.localPosition -= new Vector3(0, offset +26 , 0);
				m_UIConversationTextRectTransform.pivot = new Vector2(m_UIConversationRectTransform.pivot.x , 0.54f);
				
				offset += increment_if_two_line;
				last += increment_if_two_line;
			}

            // If the hero is located in the left, a horizontal offset will be added to fit the UI
            if (currentHeroPosition == HeroPosition.Left)
            {
                conversationOptions[i].transform.localPosition += new Vector3(MAUConstants.HORIZONTAL_INCREMENT_FOR_CONVERSATION_OPTIONS_POSITION, 0);
            }
        }
		
		offsetToCenter = (viewportConversationHeight - last)/2;
		// A clamp whose maximum is the value itself only raises negatives to 0, so a stack taller
		// than the viewport is not pushed down.
		offsetToCenter = Mathf.Clamp(offsetToCenter, 0,  offsetToCenter); // Avoid to pass the limit of the gauge

		Animation();
	}
	
	/// <summary>
	/// Moves each option down by offsetToCenter minus the aspect-ratio offset to get its final
	/// spot. It then tweens the option in from x = ±reference width at that same y. Durations grow
	/// per index, which staggers the arrivals: 0.2, 0.28, 0.36 s by default.
	/// </summary>
	public void Animation()
	{
		nextSelectedOption = 0;
        for (int i = 0; i < currentOptionsNumber; i++)
		{
			if(conversationOptions[i].text.text == lastOptionText)
			{
				nextSelectedOption = i;
			}
			
			conversationOptions[i].transform.localPosition -= new Vector3(0, offsetToCenter - GetResolutionOffset(), 0);
			// Starts from +width (the right) when the hero is on the left, otherwise from -width;
			// the Linear easing passed here is replaced by easeType on the next statement.
			anis[i] = new MAUAnimatedVector2(new Vector2((this.currentHeroPosition != HeroPosition.Left) ? -MAUConstants.REFERENCE_RESOLUTION_WIDTH : MAUConstants.REFERENCE_RESOLUTION_WIDTH, conversationOptions[i].transform.localPosition.y), conversationOptions[i].transform.localPosition,
			                                                animationTime + (i * animationTimeIncrement), MAUEasingType.Linear);

			anis[i].EasingType = easeType;
			// Snapping to the start value keeps the option from flashing at its final spot before
			// the first Update.
			conversationOptions[i].transform.localPosition = anis[i].StartValue;
		}

		if(MAUGamePad.Instance.GamepadEnabled == true)
		{
			// Highlights the default option straight away when a gamepad is enabled, separately
			// from the button selection Update makes after the tween.
			conversationOptions[nextSelectedOption].OnSelect();
		}
    }

	/// <summary>
	/// Example: 2 options with ids {4, 7} and go-back enabled give 3 objects named "Ch4", "Ch7" and
	/// "Return". Any index past the ids array becomes a Return slot.
	/// </summary>
	public void Initialize(int _iNumOptions, int[] _vIdOptions, HeroPosition _hpPos)
	{
		// Hides every pooled object first, so leftovers from a longer previous level stay hidden.
		RemoveOptions();

        currentOptionsNumber = _iNumOptions + (MAUDialogManager.Instance.IsConversationGoBackEnabled ? 1 : 0);
		currentHeroPosition = _hpPos;
		for(int i = 0; i < currentOptionsNumber; i++)
		{
			// Instantite new options if we don't have enough 
			if(conversationOptions.Count <= i)
			{
				// anis grows together with the pool so both lists keep the same indices.
				conversationOptions.Add(Instantiate(m_OptionTemplate).GetComponent<MAUConversationOptionController>());
				anis.Add(null);
			}

			// Activate option
			conversationOptions[i].gameObject.SetActive(true);

			// Name of option
			// Add return option 
			if(i < _vIdOptions.Length)
			{
				// The name carries the option id, which OnOptionClick parses back out.
				conversationOptions[i].name = "Ch" + _vIdOptions[i];
				conversationOptions[i].imageBack.SetActive(false);
            }
            else
            {
				conversationOptions[i].name = "Return";
				conversationOptions[i].text.text = string.Empty;
                conversationOptions[i].imageBack.SetActive(true);
            }

			// Position option
			conversationOptions[i].transform.SetParent(this.transform);
			conversationOptions[i].transform.position = m_OptionTemplate.transform.position;
			// After reparenting, copying localPosition sets the final spot relative to this
			// controller, matching the template's spot.
			conversationOptions[i].transform.localPosition = m_OptionTemplate.transform.localPosition;
			conversationOptions[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);

			// Tick
			conversationOptions[i].SetTicActive(false);
			conversationOptions[i].SetTickPosition(_hpPos);

			// Text alignment
			conversationOptions[i].text.alignment = (this.currentHeroPosition != HeroPosition.Left) ? TextAnchor.MiddleRight : TextAnchor.MiddleLeft;
		}
	}
	
	/// <summary>
	/// Deactivates the options but keeps them pooled for the next Initialize.
	/// </summary>
	public void RemoveOptions()
    {
		if (conversationOptions != null)
		{
			for(int i = 0; i < conversationOptions.Count; i++)
			{
				conversationOptions[i].OnDeselect();
				conversationOptions[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Font, size and text offset are applied on each call so they follow the current language.
	/// </summary>
	public void SetOptionText(int _iOption, string _strText)
	{
		this.conversationOptions[_iOption].text.font = MAUWorld.Instance.UIController.GetLanguageFont();
        this.conversationOptions[_iOption].text.fontSize = MAUWorld.Instance.UIController.GetLanguageFontSizeBig();
        this.conversationOptions[_iOption].text.rectTransform.anchoredPosition = MAUWorld.Instance.UIController.GetLanguageFontConversationOffset();
        this.conversationOptions[_iOption].text.text = _strText;
	}

	public void SetTicActive(int _iOption)
	{
		if(this.conversationOptions[_iOption] != null)
		{
			this.conversationOptions[_iOption].SetTicActive(true);
		}
	}
	
	public void OnOptionClick(GameObject _option)
	{   
        MAUTutorial.Instance.flags.userSelectConvOption = true;
        
        
        if (_option.name == "Return")
        {
            OnReturnToPrevLevelClick();
        }
        else
        {
            // Example: "Ch12" gives id 12; int.Parse throws if what remains after removing "Ch" is
            // not a number.
            int iIdOption = int.Parse(_option.name.Replace("Ch", string.Empty));
            MAUDialogManager.Instance.OnConversationOption(iIdOption);
		}

	}
	
	/// <summary>
	/// Ends the conversation, unlocks and reshows the UI buttons, then autosaves.
	/// </summary>
	public void OnExitClick()
	{
        MAUDialogManager.Instance.StopConversation();
        MAUWorld.Instance.UIController.UIButtonsLocked = false;
        MAUMessaging.Send(GameEvent.ShowUIButtons, true);
        MAUSavedGamesManager.Instance.AutoSave();
    }

    /// <summary>
    /// Hides the options, then asks the dialog manager to show the previous level.
    /// </summary>
    public void OnReturnToPrevLevelClick()
    {
        RemoveOptions();
        MAUDialogManager.Instance.SetNextConversationLevel(MAUDialogManager.Instance.PreviousConversationLevel);
        MAUDialogManager.Instance.GoToNextConversationLevel();
    }

    /// <summary>
    /// Scales y by the aspect ratio before testing. The bottom edge is tested after subtracting
    /// BottomSpace plus ExtraBottomSpace. The top edge is tested after subtracting BottomSpace plus
    /// five times ExtraBottomSpace. Both edges are widened by the 32-unit margin.
    /// </summary>
    public bool IsPointInConversation(Vector3 point)
    {
        point.y = point.y * MAUResolutionManager.aspectRatioFromReferenceResolution.y;
		float padding = MAUResolutionManager.BottomSpace;      

		if(point.x > boundingBox.x - extraBoundingBox.x && point.x < (boundingBox.xMax + extraBoundingBox.x) &&
			point.y - padding - MAUResolutionManager.ExtraBottomSpace > (boundingBox.y - extraBoundingBox.y)
            && point.y - MAUResolutionManager.ExtraBottomSpace*5 - padding < (boundingBox.yMax + extraBoundingBox.y))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false without acting unless the controller is enabled, a conversation is showing and
    /// the pool is non-empty; otherwise returns true whether or not the click closed anything.
    /// </summary>
    bool OnClick(GameEvent gameEvent, object[] param)
    {
        if (!isActiveAndEnabled
            || !MAUDialogManager.Instance.IsShowingConversation
                || !IsShowingLevelOptions)
            return false;

        if (ExitWithClickEnabled && !IsPointInConversation(MAUResolutionManager.GetMousePositionUsingReferenceResolution()))
        {
            if (OnConversationExit != null)
            {
                OnConversationExit();
                OnConversationExit = null;
            }
            else OnExitClick();
			
			MAUWorld.Instance.UIController.Cursor.ClickCursorClose();
        }

        return true;
    }

	public float GetResolutionOffset()
	{
		switch (MAUResolutionManager.aspectRatio) 
		{
			case AspectRatio._16_9:
				return phrasesYoffset_16_9;
			case AspectRatio._4_3:
				return phrasesYoffset_4_3;
		}
		return phrasesYoffset_other;
	}

	#region GamePad Interaction
	/// <summary>
	/// Returns false on every path; acts only while a conversation is showing and only on events
	/// carrying exactly one button.
	/// </summary>
	private bool OnGamepadButtonPressed(GameEvent gameEvent, object[] param)
	{
        if (!isActiveAndEnabled
            || !MAUDialogManager.Instance.IsShowingConversation
                || !IsShowingLevelOptions)
            return false;

        if (param.Length != 1)
			return false;
        
        MAUGamePadButton gpButton = (MAUGamePadButton)param[0];

		switch(gpButton)
		{
		case MAUGamePadButton.Accept:
			if(currentOption != null)
			{
                // Stored before the click so the next level's Animation can preselect the option
                // with the same text.
                lastOptionText = currentOption.text.text;
				OnOptionClick(currentOption.gameObject);
				// Clearing the selection makes the next D-pad press start from an end of the list.
				currentOption = null;
			}
			// If return button is present we treat it like an option
			else if(m_ReturnButton.gameObject.activeInHierarchy)
			{
				lastOptionText = string.Empty;
				OnReturnToPrevLevelClick();
			}
			break;
		case MAUGamePadButton.Cancel:
			// Cancel is ignored while a dialog line is on screen.
			if(this.ExitWithClickEnabled && !MAUDialogManager.Instance.IsShowingDialog)
            {
                if (OnConversationExit != null)
                {
                    OnConversationExit();
                    OnConversationExit = null;
                }
                else OnExitClick();
            }
            break;
		case MAUGamePadButton.DPadUp:
			
			// Deselect current option
			if(currentOption != null)
				currentOption.OnDeselect();
			
			// Select prev avalilable option option
			currentOption = FindPrevAvailableOption();
			if(currentOption != null)
			{
				currentOption.OnSelect();
			}
			break;
		case MAUGamePadButton.DPadDown:
			// Deselect current option
			if(currentOption != null)
				currentOption.OnDeselect();
			
			// Select next avalilable option option
			currentOption = FindNextAvailableOption();
			if(currentOption != null)
			{
				currentOption.OnSelect();
			}
			break;
		}
		// Logged for every handled press, including buttons that match no case.
		Debug.Log ("[MAUConversationController] Selected Button: " + gpButton);
		return false;
	}

	/// <summary>
	/// With no current option, the index is set to Count, so the forward scan finds nothing and
	/// falls through to the first active option. Example with active 0..2 and current 2: the scan
	/// finds nothing after 2, then wraps to 0. If the return button is active and an option was
	/// selected, it returns null instead of wrapping. It also returns null when nothing is active.
	/// </summary>
	MAUConversationOptionController FindNextAvailableOption()
	{

		MAUConversationOptionController optionAvailable = null;
		if(currentOption == null)
			currentOptionIndex = conversationOptions.Count;

		// Try to locate next option
		for(int i = currentOptionIndex + 1; i < conversationOptions.Count; ++i)
		{
			if(conversationOptions[i].gameObject.activeInHierarchy)
			{
				currentOptionIndex = i;
				optionAvailable = conversationOptions[i];
				break;
			}
		}

		// If we can't locate next, take first option
		if(optionAvailable == null)
		{
			// If we are on optionBack don't take the first option
			if(m_ReturnButton.gameObject.activeInHierarchy && currentOption != null)
			{
				optionAvailable = null;
			}
			else
			{
				for(int i = 0; i < conversationOptions.Count; ++i)
				{
					if(conversationOptions[i].gameObject.activeInHierarchy)
					{
						currentOptionIndex = i;
						optionAvailable = conversationOptions[i];
						break;
					}
				}
			}

		}

		return optionAvailable;
	}

	/// <summary>
	/// Mirrors FindNextAvailableOption going backwards. With no current option it starts from the
	/// last active option, and it wraps to the last option unless the return button is active and
	/// an option was selected.
	/// </summary>
	MAUConversationOptionController FindPrevAvailableOption()
	{
		MAUConversationOptionController optionAvailable = null;
		if(currentOption == null)
			currentOptionIndex = conversationOptions.Count;

		// Try to locate previous option
		for(int i = currentOptionIndex - 1; i >= 0; --i)
		{
			if(conversationOptions[i].gameObject.activeInHierarchy)
			{
				currentOptionIndex = i;
				optionAvailable = conversationOptions[i];
				break;
			}
		}
		
		// If we can't locate previous, take last option
		if(optionAvailable == null)
		{
			// If we are on optionBack don't take the last option
			if(m_ReturnButton.gameObject.activeInHierarchy && currentOption != null)
			{
				optionAvailable = null;
			}
			else
			{
				for(int i = conversationOptions.Count - 1; i >= 0; --i)
				{
					if(conversationOptions[i].gameObject.activeInHierarchy)
					{
						currentOptionIndex = i;
						optionAvailable = conversationOptions[i];
						break;
					}
				}
			}
		}
		
		return optionAvailable;
	}

	#endregion

    #region ContinuousDisplacement
    /// <summary>
    /// Registers the condition and callback only if a MAUGamepadContinuousDisplacement component is
    /// on the same object.
    /// </summary>
    private void SubscribeContinuousDisplacement()
    {
        MAUGamepadContinuousDisplacement cont = GetComponent<MAUGamepadContinuousDisplacement>();
        if (cont != null)
        {
            cont.AddListener(DisplacementUpdateCondition, DisplacementCallback);
        }
    }

    private void UnsubscribeContinuousDisplacement()
    {
        MAUGamepadContinuousDisplacement cont = GetComponent<MAUGamepadContinuousDisplacement>();
        if (cont != null)
        {
            cont.RemoveListener(DisplacementUpdateCondition, DisplacementCallback);
        }
    }

    private bool DisplacementUpdateCondition()
    {
        return (isActiveAndEnabled
            && MAUDialogManager.Instance.IsShowingConversation
                && IsShowingLevelOptions);
    }

    private void DisplacementCallback(MAUGamePadButton dir)
    {
        // Repeats the gate used by the button handler, so displacement moves selection under the
        // same conditions as single D-pad presses.
        if (!isActiveAndEnabled
            || !MAUDialogManager.Instance.IsShowingConversation
                || !IsShowingLevelOptions)
            return;

        switch (dir)
        {
            case MAUGamePadButton.DPadUp:

                // Deselect current option
                if (currentOption != null)
                    currentOption.OnDeselect();

                // Select prev avalilable option option
                currentOption = FindPrevAvailableOption();
                if (currentOption != null)
                {
                    currentOption.OnSelect();
                }
                break;
            case MAUGamePadButton.DPadDown:
                // Deselect current option
                if (currentOption != null)
                    currentOption.OnDeselect();

                // Select next avalilable option option
                currentOption = FindNextAvailableOption();
                if (currentOption != null)
                {
                    currentOption.OnSelect();
                }
                break;
        }
    }

    #endregion

}
