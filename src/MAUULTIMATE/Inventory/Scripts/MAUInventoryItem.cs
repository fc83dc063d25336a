/*
 * Drives one inventory slot in the UI: it holds named statuses (each with an icon path and a hide
 * flag), follows the current status of a linked incident through MAUMessaging, and turns that
 * status into a sprite, a hidden slot or a take-object sequence. Handlers for highlight,
 * take-object and viewport events only build itemAnimation and scaleAni, and Update applies them
 * each frame until they finish. While the scroll view moves, Update also fades the slot near the
 * viewport edges, either through alpha or through MAUUIGradient components. Clicks reach DoClick,
 * which either uses the item with open viewports or opens it for viewing. Configure and AddStatus
 * must run before Start, because Start looks up the incident once and applies its status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MAUInventoryItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IComparable 
{
	private const float forbbidenOffset = 10;

	public Image m_UIImageObject;
	public Image m_UIForbiddenImageObject;
	public Image m_infobox;
	public Text m_infoText;
	public Image boundingBoxImage;

	/// <summary>
	/// Sort key read by CompareTo; stays -1 until set.
	/// </summary>
	public int Position = -1;
	
	string m_Key = string.Empty;
	public string Key
	{
		get { return m_Key; }
		set { m_Key = value; }
	}

	/// <summary>
	/// Matched against the key of incidents in Start and in OnIncidentRegistered.
	/// </summary>
	string m_IncidentKey = string.Empty;
	public string IncidentKey 
	{
		get { return m_IncidentKey; }
		set { m_IncidentKey = value; }
	}
	
	public bool IsInfoItem { get; set; }
	public int NumberOfPlayer { get; set; }
	
	/// <summary>
	/// Status name to status data. AddStatus uses Dictionary.Add, so adding a name twice throws.
	/// </summary>
	Dictionary<string, MAUInventoryItemStatus> m_vStatusDictionary = new Dictionary<string, MAUInventoryItemStatus>();
	public Dictionary<string, MAUInventoryItemStatus> GetAvailableStatus()
	{
		return m_vStatusDictionary;
	}
	
	MAUIncidentItem m_Incident;
	public MAUIncidentItem Incident
	{
		get { return this.m_Incident; }
	}
	
	/// <summary>
	/// Fetched lazily on first access to UIRectTransform and then cached.
	/// </summary>
	private RectTransform uiRectTransform;            
	public RectTransform UIRectTransform              
    {
        get
        {
            if (this.uiRectTransform == null)
            {
                this.uiRectTransform = this.GetComponent<RectTransform>();
            }
            return this.uiRectTransform;
        }
    }
    
	public MAUScrollRect scrollRect;
	
	public AnimationCurve m_scaleToCurve;
	public AnimationCurve m_scaleFromCurve;
	
	/// <summary>
	/// Mouse position saved at the end of DoClick; Restore compares it with the current position.
	/// </summary>
	Vector3 backupMousePosition;
	
	/// <summary>
	/// Animations that Update polls each frame; null or done means nothing to apply.
	/// </summary>
	MAUAnimatedVector2 itemAnimation = null;
	MAUAnimatedFloat forbbidenAni = null;
	MAUAnimatedFloat scaleAni = null;
	
	public float m_scaleMax = 1.25f;
	
	public Sprite CurrentSprite
	{
		get { return m_UIImageObject.sprite; }
	}

	public MAUInventory Inventory ;
	public bool showingInViewPort;
	
    /// <summary>
    /// Name passed to the last ChangeStatus call, kept even if it is not in the status dictionary.
    /// GetCurrentStatus resolves it, and OnIncidentChanged uses it to skip repeated statuses.
    /// </summary>
    private string m_strLastIncidentStatus = string.Empty;

	/// <summary>
	/// Use count per object name, increased by OnUseItem.
	/// </summary>
	private Dictionary<string, int> m_vUsedWithDictionary = new Dictionary<string, int>();
	
	public Dictionary<string, int> UsedWithDictionary 
	{
		get { return m_vUsedWithDictionary; }
	}
	
	// Gradient
	
	public GameObject[] gradientTargets;
	/// <summary>
	/// Built by ConfigureGradient and driven by UpdateGradient.
	/// </summary>
	private MAUUIGradient[] gradient;

	[Range(0.0f, 1.0f)]
	public float gradientOffset;
	public GradientSide gradientSide;

	/// <summary>
	/// Values from the last UpdateGradient call; GradientValuesChanged compares against them so
	/// gradients are only rewritten when offset or side change.
	/// </summary>
	private float lastGradientOffset = 1.0f;
	private GradientSide lastGradientSide = GradientSide.Left;

	private bool GradientValuesChanged 
	{
		get
		{
			return lastGradientOffset != gradientOffset || !lastGradientSide.Equals(gradientSide);
		}
	}
	
	// MAUInventoryItem Implementation ----------------------------------------------------------------
	
	void Start()
	{
		m_UIForbiddenImageObject.gameObject.SetActive(false);
		// Each listener added here is removed in OnDestroy; the two lists must stay in step.
		MAUMessaging.AddListener(GameEvent.HighlightInventoryItem, OnHighlightInventoryItem);
		MAUMessaging.AddListener(GameEvent.TakingObject, OnTakingObject);
		MAUMessaging.AddListener(GameEvent.IncidentChanged, OnIncidentChanged);
		MAUMessaging.AddListener(GameEvent.IncidentRegistered, OnIncidentRegistered);
		MAUMessaging.AddListener(GameEvent.Click, OnClick);
		MAUMessaging.AddListener(GameEvent.ChangeLanguage, OnChangeLanguage);		
		
		// The cast gives null if the incident is missing or not an item incident;
		// OnIncidentRegistered can still bind it later.
		m_Incident = MAUWorld.Instance.GetIncident(this.m_IncidentKey) as MAUIncidentItem;
		
		if(m_Incident != null)
			ChangeStatus(m_Incident.CurrentStatus, true);
	}
	
	void OnDestroy()
	{
		MAUMessaging.RemoveListener(GameEvent.HighlightInventoryItem, OnHighlightInventoryItem);
		MAUMessaging.RemoveListener(GameEvent.TakingObject, OnTakingObject);
		MAUMessaging.RemoveListener(GameEvent.IncidentChanged, OnIncidentChanged);
		MAUMessaging.RemoveListener(GameEvent.IncidentRegistered, OnIncidentRegistered);
		MAUMessaging.RemoveListener(GameEvent.Click, OnClick);
		MAUMessaging.RemoveListener(GameEvent.ChangeLanguage, OnChangeLanguage);		
	}
	
	/// <summary>
	/// Binds the incident once it is registered under this item's key; returns true only in that
	/// case.
	/// </summary>
	bool OnIncidentRegistered(GameEvent gameEvent, params object[] param)
	{
		if(param != null && param.Length > 0)
		{
			MAUIncidentItem incident = param[0] as MAUIncidentItem;
			if(incident != null && incident.IncidentKey == m_IncidentKey)
			{
				m_Incident = incident;
				
				return true;
			}
		}
		else
		{
			Debug.LogError("[MAUInventoryItem] OnIncidentChanged requiere un par" + "\u00e1" + "metro");
		}
		
		return false;
	}
	
	bool OnIncidentChanged(GameEvent gameEvent, params object[] param)
	{
		if(param != null && param.Length > 0)
		{
			MAUIncidentItem incident = param[0] as MAUIncidentItem;
			// Reacts only to this item's own incident, and only when its status differs from the
			// last one applied. param[1] is read as the animated flag, so senders must pass a bool
			// there.
			if(incident != null && incident == m_Incident && !m_Incident.CurrentStatus.Equals(m_strLastIncidentStatus))
			{
				ChangeStatus(m_Incident.CurrentStatus, (bool)param [1]);
			}
		}
		else
		{
			Debug.LogError("[MAUInventoryItem] OnIncidentChanged requiere un par" + "\u00e1" + "metro");
		}
		
		return false;
	}
	
	/// <summary>
	/// Reapplies the translated name, font and size for the new language.
	/// </summary>
	bool OnChangeLanguage(GameEvent gameEvent, params object[] param)
	{
		InfoItemConfigure();
		
		return false;
	}
	
	void Update() 
	{
		#region ITEM ANIMATION
		
		// The size animation is applied to the image until done, then dropped; scaleAni is applied
		// only for info items.
		if(itemAnimation != null)
		{
			if(!itemAnimation.IsDone)
			{
				m_UIImageObject.rectTransform.SetWidth(itemAnimation.Value.x);
				m_UIImageObject.rectTransform.SetHeight(itemAnimation.Value.y);
			}
			else
			{
				itemAnimation = null;
			}
		}
		
		if(IsInfoItem)
		{
			if(scaleAni != null && !scaleAni.IsDone)
			{
				m_infobox.rectTransform.localScale = new Vector3(scaleAni.Value, scaleAni.Value, 1);
			}
		}

		ControlOpacity();
		
		#endregion
		
		#region CONTROL FORBIDDEN IMAGE

		// While the shake animation runs it overrides only the image's x position.
		if(forbbidenAni != null && !forbbidenAni.IsDone)
		{
			m_UIImageObject.rectTransform.anchoredPosition = new Vector2(forbbidenAni.Value, m_UIImageObject.rectTransform.anchoredPosition.y);
		}
		
		#endregion
		
		UpdateGradient();
	}
	
	private void ControlOpacity() 
	{
		if(!scrollRect.IsMoving)
			return;

		// Si el item es ocultable no hacemos efectos en él.
		if (this.GetCurrentStatus() != null)
		{
			if (this.GetCurrentStatus().HideInInventory == true)
				return;
		}
		
		// Edges of the slot in viewport space. Example: content x -100, slot x 350, itemWidth 100
		// gives right 300 and left 200.
		float currentRight = scrollRect.content.anchoredPosition.x + UIRectTransform.anchoredPosition.x + scrollRect.itemWidth * 0.5f;
		float currentLeft = scrollRect.content.anchoredPosition.x + UIRectTransform.anchoredPosition.x - scrollRect.itemWidth * 0.5f;
		float scrollWidth = scrollRect.GetComponent<RectTransform>().GetWidth();
		
		float alpha = 1;
		// Slot crossing the right edge. Example: scrollWidth 280 and right 300 give 1 - (20 / 100)
		// = 0.8 when the factor is 1.
		if(currentRight > scrollWidth && currentRight < scrollWidth + scrollRect.itemWidth) // RIGHT
		{
			gradientSide = GradientSide.Right;
			
			alpha = 1 - ((currentRight - scrollWidth) / scrollRect.itemWidth) * (MAUInventoryManager.Instance.fadeEffect != MAUInventoryManager.FadeEffect.Basic ? 1 : scrollRect.fadeSpeed);
		}
		else if(currentLeft < 0 && currentLeft > -scrollRect.itemWidth)
		{
			gradientSide = GradientSide.Left;
			
			// Slot crossing the left edge; alpha follows the visible part. Example: left -30,
			// right 70, itemWidth 100 gives 1 - (1 - 0.7) = 0.7 when the factor is 1.
			alpha = 1 - (1 - Mathf.Abs(currentRight / scrollRect.itemWidth)) * (MAUInventoryManager.Instance.fadeEffect != MAUInventoryManager.FadeEffect.Basic ? 1 : scrollRect.fadeSpeed);
		}
		else if(currentLeft > scrollWidth || currentRight < 0)
		{
			// Fully outside the viewport; a slot fully inside keeps alpha 1 and the side from
			// earlier frames.
			alpha = 0;
		}
		
		if(gradientSide == GradientSide.Left)
		{
			// Info items read the opposite curve from plain items for the same side.
			gradientOffset = IsInfoItem ? MAUInventoryManager.Instance.gradientFadeRightCurve.Evaluate(alpha) : MAUInventoryManager.Instance.gradientFadeLeftCurve.Evaluate(alpha);
		}
		else
		{ 
			gradientOffset = IsInfoItem ? MAUInventoryManager.Instance.gradientFadeLeftCurve.Evaluate(alpha) : MAUInventoryManager.Instance.gradientFadeRightCurve.Evaluate(alpha);
		}
		
		// Only Basic mode writes alpha into colors, and it also resets RGB to white; Gradient mode
		// leaves colors alone and relies on gradientOffset.
		if(MAUInventoryManager.Instance.fadeEffect == MAUInventoryManager.FadeEffect.Basic)
		{
			Color imageColor = m_UIImageObject.color;
			if(imageColor.a != alpha)
				m_UIImageObject.color = new Color(1f,1f,1f, alpha);
			
			if(IsInfoItem)
			{
				Color bgColor = m_infobox.color;   
				if(bgColor.a != alpha)
					m_infobox.color = new Color(1f,1f,1f, alpha);
				
				if(m_infoText.color.a != alpha)
					m_infoText.color = new Color(1f,1f,1f, alpha);
			}
		}
	}
	
	#region ITEM CONFIGURATION

	/// <summary>
	/// Sets identity and owner first, so the info box can translate Key, then finds the scroll rect
	/// on the given transform and builds gradients.
	/// </summary>
	public void Configure(string _strKey, 
                          string _strIncidentKey, 
                          bool _bIsInfoItem, 
                          int _iNumberOfPlayer, 
						  Transform _scrollTransform,
	                      MAUInventory _inventory)
	{
		Key = _strKey;
		IncidentKey = _strIncidentKey;
		IsInfoItem = _bIsInfoItem;
		NumberOfPlayer = _iNumberOfPlayer;
		Inventory = _inventory;
		
		InfoItemConfigure();
		
		scrollRect = _scrollTransform.GetComponent<MAUScrollRect>();
		if( scrollRect == null )
		{
			Debug.LogWarning("[MAUInventoryItem] No se ha encontrado el MAUScrollRect");
		}
		
		ConfigureGradient();
	}
	
	private void InfoItemConfigure()
	{
		if(IsInfoItem)
		{
			m_infobox.color = Color.white;
			// Spaces become non-breaking spaces so the name is not wrapped across lines.
			m_infoText.text = MAUWorld.Instance.Script.GetTranslatedItemName(Key).Replace(" ", '\u00A0'.ToString());
			m_infoText.font = MAUWorld.Instance.UIController.GetLanguageFont();
			m_infoText.fontSize = MAUWorld.Instance.UIController.GetLanguageFontSizeInfoItem();

			// The box width is set a frame later by WaitForRecalculate.
			StartCoroutine(WaitForRecalculate());
		}
		else
		{
			m_infobox.color = Color.clear;
			m_infoText.text = string.Empty;
		}
	}
	
	IEnumerator WaitForRecalculate()
	{
		// The first measurement is replaced after one frame, once the new text has been laid out.
		float textwidth = MAUGUIUtils.GetTextWidth(m_infoText);
		yield return null;
		
		textwidth = MAUGUIUtils.GetTextWidth(m_infoText);
		// Text width plus 32, clamped to 20..160. Example: 100 wide at scale 1 gives 132; 200 wide
		// gives 232, clamped to 160.
		float width = Mathf.Clamp((m_infoText.rectTransform.localScale.x * textwidth) + 32, 20f, 160f);
		
		m_infobox.rectTransform.SetWidth(width);
	}
	
	#endregion
	
	#region ITEM STATUS CONFIGURATION
	
	public void AddStatus(string _strKey, MAUInventoryItemStatus _status)
	{
		m_vStatusDictionary.Add(_strKey, _status);
		Debug.Log("[MAUInventoryItem][AddStatus] Added status " + _strKey + " to item " + this.Key);
	}
	
	public void ChangeStatus(string _strNewStatus, bool animated = true)
	{
		Debug.Log("[MAUInventoryItem][ChangeStatus] Item " + this.Key + " changed status to " + _strNewStatus);
		if(m_vStatusDictionary.ContainsKey(_strNewStatus))
		{
			var item = m_vStatusDictionary[_strNewStatus];
			
			// A hidden status shrinks the image to zero. The info box scale goes to 0 / normal
			// width = 0, and the bounding box is switched off.
			if(item.HideInInventory)
			{
				itemAnimation = new MAUAnimatedVector2(m_UIImageObject.rectTransform.GetSize(), Vector2.zero, scrollRect.highlightAniTimeOut, scrollRect.highlightAniEaseOut);
				scaleAni = new MAUAnimatedFloat(m_infobox.rectTransform.localScale.x, itemAnimation.EndValue.x / scrollRect.itemNormalSize.x, itemAnimation.Length, itemAnimation.EasingType);
				
				this.boundingBoxImage.enabled = false;
			}
			else
			{
				this.boundingBoxImage.enabled = true;
				
				Sprite sprite = Resources.Load<Sprite>(this.m_vStatusDictionary[_strNewStatus].IconImagePath);
				if (sprite == null)
				{
					Debug.LogError("ERROR - Sprite no existe! " + this.m_vStatusDictionary[_strNewStatus].IconImagePath);
				}
				else
				{
					this.m_UIImageObject.sprite = sprite;
					// GetCurrentStatus still returns the previous status here, because
					// m_strLastIncidentStatus is updated later. So the take sequence runs when a
					// visible status replaces a hidden one. Example: "hidden" then "taken" loads
					// the new icon and plays the animation, or the instant version if animated is
					// false.
					if (this.GetCurrentStatus() != null)
					{
						if (this.GetCurrentStatus().HideInInventory == true)
						{
							if (animated != false)
								this.LaunchTakeObjectAnimation();
							else
								this.TakeObjectWithoutAniDEBUG();
						}
					}
				}
			}
			
			// Recorded before the broadcast, so listeners and GetCurrentStatus see the new status.
			m_strLastIncidentStatus = _strNewStatus;
		}
		else
		{
			Debug.LogWarning("[MAUInventoryItem][ChangeStatus] WARNING! Inventory object " + this.Key + " tries to change its status to one not set in Inventory Tool! New status =" + _strNewStatus);
			
			string strPosibleStatus = string.Empty;
			foreach(string strStatusKey in m_vStatusDictionary.Keys)
			{
				strPosibleStatus += strStatusKey + ",";
			}
			
			Debug.LogWarning("[MAUInventoryItem][ChangeStatus] Possible status are:" + strPosibleStatus + " Add " + _strNewStatus + " with the MAU Inventory Tool");
			
			// An unknown status is still recorded, so GetCurrentStatus returns null and the input
			// handlers ignore the slot.
			m_strLastIncidentStatus = _strNewStatus;
		}

		// Sent in every case, known status or not.
		MAUMessaging.Send(GameEvent.InventoryItemStatusChange, this);
	}
	
	public void LaunchTakeObjectAnimation()
	{
		// If the inventory manager is hidden, waits for its show animation before starting;
		// otherwise starts at once. TakingItem stays true until TakeObjectAni finishes.
		StartCoroutine(TakeObjectAni((!MAUInventoryManager.Instance.IsShowing) ? MAUInventoryManager.Instance.animationInventoryShowTime : 0));
		MAUInventoryManager.Instance.TakingItem = true;
		
		if(!Inventory.IsShowing)
			MAUMessaging.Send(GameEvent.ShowInventory, true, 0f, NumberOfPlayer);
	}
	
	/// <summary>
	/// After the delay, broadcasts TakingObject with this item, so same-kind slots resize (this one
	/// big, the others small). After timeIn + wait it broadcasts null to restore normal size. It
	/// then waits timeOut and pads the time from the first broadcast to 3 seconds before hiding the
	/// inventory. Example: 0.5, 1 and 0.5 leave 1 second of padding.
	/// </summary>
	IEnumerator TakeObjectAni(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		MAUWorld.Instance.SoundController.PlayTakeObject();
		
		MAUMessaging.Send(GameEvent.TakingObjectAnimationBegin);
		MAUMessaging.Send(GameEvent.TakingObject, this, true);
		
		yield return new WaitForSeconds(scrollRect.takeObjectAniTimeIn + scrollRect.takeObjectAniWaitTime);
		MAUMessaging.Send(GameEvent.TakingObject, null);
		
		yield return new WaitForSeconds(scrollRect.takeObjectAniTimeOut);
		
		yield return new WaitForSeconds(3.0f - (scrollRect.takeObjectAniTimeIn + scrollRect.takeObjectAniWaitTime + scrollRect.takeObjectAniTimeOut));
		
		MAUInventoryManager.Instance.TakingItem = false;
		
		MAUMessaging.Send(GameEvent.TakingObjectAnimationEnd);
		MAUMessaging.Send(GameEvent.ShowInventory, false, 0f, NumberOfPlayer);
	}

	/// <summary>
	/// Sends TakingObject with animate false, so receiving slots snap to their sizes with no timed
	/// sequence.
	/// </summary>
	private void TakeObjectWithoutAniDEBUG()
	{
		MAUMessaging.Send(GameEvent.TakingObject, this, false );
	}
	
	#endregion
	
	/// <summary>
	/// Null when no status has been applied yet or the last one is not in the dictionary.
	/// </summary>
	public MAUInventoryItemStatus GetCurrentStatus()
	{
		if(!string.IsNullOrEmpty(m_strLastIncidentStatus) &&  m_vStatusDictionary.ContainsKey(m_strLastIncidentStatus))
		{
			return m_vStatusDictionary[m_strLastIncidentStatus];
		}
		
		return null;
	}
	
	public int GetUsedTimesWithObject(string _strObjectName)
	{
		if(m_vUsedWithDictionary.ContainsKey(_strObjectName))
		{
			return m_vUsedWithDictionary[_strObjectName];
		}
		
		return 0;
	}
	
	public void OnUseItem(MAUInventoryItem _item)
	{	
		OnUseItem(_item.Key);
	}
	
	public void OnUseItem(MAUHotspot _hotspot)
	{
		OnUseItem(_hotspot.FullName);
	}
	
	/// <summary>
	/// The first use stores 1, and each later use adds 1 under the same name.
	/// </summary>
	private void OnUseItem(string _strObjectName)
	{
		if(!m_vUsedWithDictionary.ContainsKey(_strObjectName))
		{
			m_vUsedWithDictionary.Add(_strObjectName, 1);
		}
		else
		{
			m_vUsedWithDictionary[_strObjectName]++;
		}
	}
	
	#region FORBIDDEN
	
	/// <summary>
	/// Stops a second shake from starting while one is running.
	/// </summary>
	bool m_isShowingForbbiden = false;
	
	public void ShowForbidden()
	{
		if (this.GetCurrentStatus().HideInInventory == true)
			return;

		if(!m_isShowingForbbiden)
		{
			StartCoroutine(ForbiddenAni());
		}
	}
	
	/// <summary>
	/// Five 0.05 s linear steps, each starting from the position Update has reached. Example from x
	/// 0: -8, +8, -8, +8, then back to the saved x. In touch mode the highlight is cleared at the
	/// end.
	/// </summary>
	IEnumerator ForbiddenAni()
	{
		m_isShowingForbbiden = true;
		
		MAUGamePad.Instance.Vibrate(MAUGamePad.VibrationMotor.Small, 0.5f, 0.25f);
		MAUWorld.Instance.SoundController.PlayForbiden();
		
		RectTransform rectImage = m_UIImageObject.rectTransform;
		
		float w = 8f;
		float t = 0.05f;
		
		float end = rectImage.anchoredPosition.x;

		forbbidenAni = new MAUAnimatedFloat(rectImage.anchoredPosition.x, rectImage.anchoredPosition.x - w, t, MAUEasingType.Linear);

		yield return new WaitForSeconds(t);
		forbbidenAni = new MAUAnimatedFloat(rectImage.anchoredPosition.x, rectImage.anchoredPosition.x + w * 2, t, MAUEasingType.Linear);
		yield return new WaitForSeconds(t);
		forbbidenAni = new MAUAnimatedFloat(rectImage.anchoredPosition.x, rectImage.anchoredPosition.x- w * 2, t, MAUEasingType.Linear);
		yield return new WaitForSeconds(t);
		forbbidenAni = new MAUAnimatedFloat(rectImage.anchoredPosition.x, rectImage.anchoredPosition.x + w * 2, t, MAUEasingType.Linear);
		yield return new WaitForSeconds(t);
		forbbidenAni = new MAUAnimatedFloat(rectImage.anchoredPosition.x, end, t, MAUEasingType.Linear);
		yield return new WaitForSeconds(t);
		
		if(MAUWorld.Instance.InputMode == MAUInputMode.Touch)
		{
			MAUMessaging.Send(GameEvent.HighlightInventoryItem, null);
		}
		
		m_isShowingForbbiden = false;
	}
	
	#endregion
	
	/// <summary>
	/// Global click in mouse mode: only the slot currently under cursor focus acts.
	/// </summary>
	private bool OnClick(GameEvent gameEvent, params object[] param)
	{
		if(MAUWorld.Instance.InputMode == MAUInputMode.Mouse) 
		{				
			if(MAUWorld.Instance.UIController.Cursor.currentFocusedUIGameObject == gameObject)
			{
				DoClick(null);
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// In touch mode the slot is highlighted first and clicked after highlightAniTimeIn.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		if(MAUWorld.Instance.LockInput)
			return;
		
		if(MAUWorld.Instance.InputMode == MAUInputMode.Touch)
		{
			StartCoroutine(HighlightBeforeDoClick());
		}
	}
	
	IEnumerator HighlightBeforeDoClick()
	{
		MAUMessaging.Send(GameEvent.HighlightInventoryItem, this);
		
		yield return new WaitForSeconds(scrollRect.highlightAniTimeIn);
		
		DoClick(null);
	}
	
	/// <summary>
	/// Order matters: slots with no status or a hidden status ignore clicks; a running dialog just
	/// advances; a drag cancels; open viewports use the item; otherwise the item is opened for
	/// viewing.
	/// </summary>
	public void DoClick(PointerEventData eventData)
	{
		if (this.GetCurrentStatus() == null || this.GetCurrentStatus().HideInInventory == true)
			return;
		
		if(MAUDialogManager.Instance.IsWorking)
		{
			MAUDialogManager.Instance.GoToNextDialogRow();
			return;
		}
		
		if(scrollRect.IsDragging)
		{
			return;
		}
		
		if (MAUViewportManager.Instance.HasViewportsOpened)
		{
			MAUWorld.Instance.UseItem(this);
			if (MAUInventoryManager.Instance.UseWindowController.IsItemOpened(this) == true)
			{
				MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(false);
				
				if(MAUWorld.Instance.InputMode == MAUInputMode.Touch) 
					MAUMessaging.Send(GameEvent.HighlightInventoryItem, null);
			}
		}
		else
		{
			if(MAUWorld.Instance.InputMode == MAUInputMode.GamePad) 
			{				
				MAUUtils.LastClickPosition = new Vector2(960, 540);
				MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(false);
			}
			
			MAUWorld.Instance.UIController.InventoryOpenedButUserHasNotInteractedWith = false;
			MAUWorld.Instance.ViewInventoryItem(this);
		}
		
		// Saved for Restore to decide whether the pointer is still over the slot.
		backupMousePosition = MAUInput.mousePosition;
	}
	
	public void OnPointerEnter(PointerEventData eventData)
	{
		// The sound plays before any check, so it is heard even when the rest is skipped.
		MAUWorld.Instance.SoundController.PlayHighlightInventoryItem();
		
		if(MAUWorld.Instance.LockInput)
			return;
		
		if(MAUWorld.Instance.InputMode == MAUInputMode.Touch)
			return;
		
		// Si el item es invisible no hacemos nada.
		if (this.GetCurrentStatus() == null || this.GetCurrentStatus().HideInInventory == true)
			return;

		if(MAUDialogManager.Instance.IsWorking)
			return;
		
		if(MAUInventoryManager.Instance.IsDragging)
			return;
		
		MAUWorld.Instance.UIController.Cursor.HideExitArrow();
		MAUMessaging.Send(GameEvent.UIFocusChange, this.gameObject);
		MAUMessaging.Send(GameEvent.HighlightInventoryItem, this);
	}
	
	/// <summary>
	/// Leaving the slot clears focus and every highlight, unless the slot has no status or a hidden
	/// status.
	/// </summary>
	public void OnPointerExit(PointerEventData eventData)
	{
		// Si estamos en modo táctil no se ejecuta
		if(MAUWorld.Instance.InputMode == MAUInputMode.Touch)
			return;
		
		// Si el item es invisible no hacemos nada.
		if (this.GetCurrentStatus() == null || this.GetCurrentStatus().HideInInventory == true)
			return;

		MAUMessaging.Send(GameEvent.UIFocusChange, null);
		MAUMessaging.Send(GameEvent.HighlightInventoryItem, null);
	}
	
	/// <summary>
	/// Shrinks the slot to zero and hides its background Image. showingInViewPort makes the
	/// highlight and take handlers ignore it until Restore. Focus is cleared a frame later.
	/// </summary>
	public IEnumerator HideToShowViewport()
	{
		MAUMessaging.Send(GameEvent.HighlightInventoryItem, null);
		
		itemAnimation = new MAUAnimatedVector2(m_UIImageObject.rectTransform.GetSize(), Vector2.zero, scrollRect.hideToShowViewportTime, scrollRect.highlightAniEaseOut);
		scaleAni = new MAUAnimatedFloat(m_infobox.rectTransform.localScale.x, itemAnimation.EndValue.x / scrollRect.itemNormalSize.x, itemAnimation.Length, itemAnimation.EasingType);
		
		this.GetComponent<Image>().enabled = false;
		
		showingInViewPort = true;
		
		yield return null;
		
		MAUMessaging.Send(GameEvent.UIFocusChange, null);
	}
	
	/// <summary>
	/// For a visible status, grows back to big size if the mouse has moved less than 20 px since
	/// the click in mouse mode, otherwise back to normal size. The flag is cleared in either case.
	/// </summary>
	public void Restore()
	{
		if(!m_vStatusDictionary[m_strLastIncidentStatus].HideInInventory)
		{
			if(Vector3.Distance(backupMousePosition, MAUInput.mousePosition) < 20f && MAUWorld.Instance.InputMode == MAUInputMode.Mouse)
			{
				MAUMessaging.Send(GameEvent.HighlightInventoryItem, this);
				
				itemAnimation = new MAUAnimatedVector2(m_UIImageObject.rectTransform.GetSize(), scrollRect.itemBigSize, scrollRect.highlightAniTimeIn, scrollRect.highlightAniEaseIn);
				scaleAni = new MAUAnimatedFloat(m_infobox.rectTransform.localScale.x, itemAnimation.EndValue.x / scrollRect.itemNormalSize.x, itemAnimation.Length, itemAnimation.EasingType);
			}
			else
			{
				itemAnimation = new MAUAnimatedVector2(m_UIImageObject.rectTransform.GetSize(), scrollRect.itemNormalSize, scrollRect.highlightAniTimeIn, scrollRect.highlightAniEaseIn);
				scaleAni = new MAUAnimatedFloat(m_infobox.rectTransform.localScale.x, itemAnimation.EndValue.x / scrollRect.itemNormalSize.x, itemAnimation.Length, itemAnimation.EasingType);
			}
			
			this.GetComponent<Image>().enabled = true;
		}
		
		showingInViewPort = false;
	}
	
	/// <summary>
	/// Skipped for slots with no status, a hidden status or a hidden inventory; the 4:3 special
	/// layout lets ForceShow override the hidden inventory.
	/// </summary>
	bool OnHighlightInventoryItem(GameEvent gameEvent, params object[] param)
	{
		// Además de la FSM, miramos el estado manualmente
				
		if( MAUWorld.Instance.UIController.CurrentUIBehaviour == UIBehaviour.Mouse_Touch_4_3 &&
		    MAUConstants.SPECIAL_BEHAVIOUR_4_3 )
		{
			if (GetCurrentStatus () == null || GetCurrentStatus ().HideInInventory == true || (Inventory.State == UIElementState.Hidden && ! ( (MAUInventory_4_3) Inventory ).ForceShow ) )
				return false;
		}
		else
		{
			if (GetCurrentStatus () == null || GetCurrentStatus ().HideInInventory == true || Inventory.State == UIElementState.Hidden)
				return false;
		}
		
		if(showingInViewPort)
		{
			return false;
		}
		
		Vector2 targetSize = m_UIImageObject.rectTransform.GetSize();
		
		Vector2 sourceSize = targetSize;
		// Null restores normal size. A scroll rect of the same kind also restores it. Any other
		// object makes this slot big if it is the target, and small otherwise.
		if(param == null)
		{
			// Back to org size
			targetSize = scrollRect.itemNormalSize;
		}
		else
		{
			var highlightedObject = (UnityEngine.Object)param[0];
			
			if(highlightedObject is MAUScrollRect && (highlightedObject as MAUScrollRect).isInfoItem == IsInfoItem)
			{
				targetSize = scrollRect.itemNormalSize;
			}
			else
			{
				targetSize = highlightedObject == this ? scrollRect.itemBigSize : scrollRect.itemSmallSize;
			}
		}
		
		// Shrinking uses the out timing and growing the in timing. The box scale is target width
		// over normal width; for example, 150 over 100 gives 1.5.
		itemAnimation = new MAUAnimatedVector2(sourceSize, targetSize, sourceSize.x > targetSize.x ? scrollRect.highlightAniTimeOut : scrollRect.highlightAniTimeIn, sourceSize.x > targetSize.x ? scrollRect.highlightAniEaseOut : scrollRect.highlightAniEaseIn);
		scaleAni = new MAUAnimatedFloat(m_infobox.rectTransform.localScale.x, itemAnimation.EndValue.x / scrollRect.itemNormalSize.x, itemAnimation.Length, itemAnimation.EasingType);

		return false;
	}
	
	bool OnTakingObject(GameEvent gameEvent, params object[] param)
	{
		// Si el item es invisible en el inventario no hacemos nada.
		if (this.GetCurrentStatus() == null || this.GetCurrentStatus().HideInInventory == true)
			return false;
		
		if(showingInViewPort)
		{
			return false;
		}
		
		Vector2 targetSize = m_UIImageObject.rectTransform.GetSize();
		
		Vector2 sourceSize = targetSize;
		
		float time = scrollRect.takeObjectAniTimeIn;
		MAUEasingType ease = scrollRect.takeObjectAniEaseIn;
		
		// Null ends the take sequence with the out timing. A same-kind target makes this slot big
		// and the others small; a slot of the other kind keeps its current size.
		if(param == null)
		{
			// Back to org size
			targetSize = scrollRect.itemNormalSize;
			
			time = scrollRect.takeObjectAniTimeOut;
			ease = scrollRect.takeObjectAniEaseOut;
		}
		else
		{
			bool anim = true;
			if(param.Length>=2)
			{
				anim = (bool)param[1];
			}

			var highlightedObject = (MAUInventoryItem)param[0];

			if(highlightedObject.IsInfoItem == IsInfoItem)
			{
				targetSize = highlightedObject == this ? scrollRect.itemBigSize : scrollRect.itemSmallSize;
			}

			// Without animation the size is set directly, and since source equals target no
			// animation is built.
			if( !anim )
			{
				time = 0;
				sourceSize = targetSize;
				m_UIImageObject.rectTransform.sizeDelta = targetSize;
			}
		}
		
		if(sourceSize != targetSize)
		{
			itemAnimation = new MAUAnimatedVector2(sourceSize, targetSize, time, ease);
			scaleAni = new MAUAnimatedFloat(m_infobox.rectTransform.localScale.x, itemAnimation.EndValue.x / scrollRect.itemNormalSize.x, itemAnimation.Length, itemAnimation.EasingType);
		}
		
		return false;
	}
	
	/// <summary>
	/// Scales the slot up to m_scaleMax, waits for the tween to disable itself, pauses, then scales
	/// back to 1.
	/// </summary>
	IEnumerator LaunchTakeItem(float timeIn, float wait, float timeOut)
	{
		if(GetCurrentStatus() == null || GetCurrentStatus().HideInInventory)
			yield break;
		
		if(showingInViewPort)
		{
			yield break;
		}
		
		// Scale
		TweenScale scale = TweenScale.Begin(gameObject, timeIn, Vector3.one * m_scaleMax, m_scaleToCurve);
		while(scale.enabled)
			yield return null;
		
		yield return new WaitForSeconds(wait);
		
		// Scale again
		TweenScale.Begin(gameObject, timeOut, Vector3.one, m_scaleFromCurve);
	}
	
	#region INTERFACE IComparable
	
	/// <summary>
	/// Ascending by Position; for example, 2 against 5 gives -3.
	/// </summary>
	public int CompareTo(object obj)
	{
		return this.Position - (obj as MAUInventoryItem).Position;
	}
	
	#endregion
	
	// Gradient
	public enum GradientSide
	{
		Left,
		Right
	}

	/// <summary>
	/// Transparent white, the faded end of each gradient.
	/// </summary>
	private static Color WhiteAlpha = new Color(1,1,1,0);
	
	/// <summary>
	/// Only in Gradient fade mode. Info items get a gradient on every target, plain items only on
	/// the first. A MAUUIGradient is added where none exists, and it starts white to white, so
	/// nothing is faded yet.
	/// </summary>
	public void ConfigureGradient()
	{
		if(MAUInventoryManager.Instance.fadeEffect != MAUInventoryManager.FadeEffect.Gradient)
			return;
		
		if(gradientTargets == null || gradientTargets.Length == 0)
			return;
		
		gradient = new MAUUIGradient[IsInfoItem? gradientTargets.Length : 1];
		
		for(int i = 0; i< gradient.Length; i++)
		{
			if(gradientTargets[i] != null)
			{
				gradient[i] = gradientTargets[i].GetComponent<MAUUIGradient>();
				
				if(gradient[i] == null)
				{
					gradient[i] = gradientTargets[i].AddComponent<MAUUIGradient>();
				}

				gradient[i].GradientType = MAUUIGradient.Type.Horizontal;
				gradient[i].m_keepAlpha = false;

				gradient[i].StartColor = Color.white;
				gradient[i].EndColor = Color.white;

				gradient[i].enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Rewrites gradients only when side or offset changed. The offset maps 0..1 to -1.5..1.5 and
	/// is negated for the left side. Example: 0.5 gives 0, and 1 gives +1.5 on the right and -1.5
	/// on the left.
	/// </summary>
	public void UpdateGradient()
	{
		if(MAUInventoryManager.Instance.fadeEffect != MAUInventoryManager.FadeEffect.Gradient)
			return;
		
		if(gradient == null)
			return;
		
		if(GradientValuesChanged)
		{
			for(int i = 0; i< gradient.Length; i++)
			{
				if(gradient[i] != null && gradient[i].isActiveAndEnabled)
				{
					switch(gradientSide)
					{
					case GradientSide.Left:
						gradient[i].StartColor = WhiteAlpha;
						gradient[i].EndColor = Color.white;
						gradient[i].Offset = -((gradientOffset * 3) - 1.5f);
						break;
						
					case GradientSide.Right:
						gradient[i].StartColor = Color.white;
						gradient[i].EndColor = WhiteAlpha;
						gradient[i].Offset = ((gradientOffset * 3) - 1.5f);						
						break;
					}
					
					gradient[i].enabled = false;
					gradient[i].enabled = true;
				}
			}
		}
		
		// Stored on every call, even when nothing changed, so the next comparison uses the latest
		// values.
		lastGradientOffset = gradientOffset;
		lastGradientSide = gradientSide;
	}

}
