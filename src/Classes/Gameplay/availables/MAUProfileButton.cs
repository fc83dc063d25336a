/*
 * A save-slot button with three animated looks, normal, hover and focused, chosen by the target
 * sizes passed to SetScale. Every visual choice depends on isSlotLoaded. A slot with saved data
 * shows a symbol, particles and, under mouse input, a delete icon. An empty slot shows the
 * "NewPlayer" label instead. Reset stops all tweens and restores the base layout, SetEnable then
 * applies the slot's look, and SetFocus or SetHover drive later changes. The focus callbacks run
 * when the size tween finishes and share the cached tween field with ShowDelete and HideDelete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MAUProfileButton : MAUUIFocusable
{
	public Image m_particles;
	public Image m_symbol;
	public GameObject m_deleteIcon;
	public Text m_text;
	public AnimationCurve m_animCurve;
	public AnimationCurve m_animSymbolIn;
	public AnimationCurve m_animSymbolOut;
	public AnimationCurve m_animText;
	
	public enum Scale { Normal, Over, Selected}
	public Vector2 m_buttonNormal = new Vector2(288, 288);
	public Vector2 m_buttonOver = new Vector2(288 + 96, 288 + 96);
	/// <summary>
	/// Target sizes are 288 normal, 384 hovered and 744 selected (288 + 288 + 168).
	/// </summary>
	public Vector2 m_buttonSelected = new Vector2(288 + 288 + 168, 288 + 288 + 168);
	public Image fade;
	
	public int m_slotIndex;
	private RectTransform rectTransform;
	private TweenPosition tween;
	
    /// <summary>
    /// Queries the saved-games manager on every read, so a slot saved or deleted elsewhere changes
    /// the next decision at once.
    /// </summary>
    public bool isSlotLoaded { get { return MAUSavedGamesManager.Instance.GetSlot(m_slotIndex) != null; } }
	
	private void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
	}
    public void Reset()
    {
		// The true argument includes inactive children, so tweeners on hidden parts are stopped
		// too, and their delays are cleared.
		Tweener[] tweeners = this.gameObject.GetComponentsInChildren<Tweener>(true);
		if (tweeners != null)
		{
		for (int i = 0; i < tweeners.Length; i++)
		{
			tweeners[i].enabled = false;
			tweeners[i].delay = 0;
		}
		}
		
		tweeners = this.gameObject.GetComponents<Tweener>();
		if (tweeners != null)
		{
		for (int i = 0; i < tweeners.Length; i++)
		{
			tweeners[i].enabled = false;
			tweeners[i].delay = 0;
		}
		}
		
		// Puts the button back at x 2000 and at the 288 normal size.
		rectTransform.anchoredPosition = new Vector2(2000, 0);
		rectTransform.sizeDelta = new Vector2(288, 288);
		rectTransform.localScale = Vector3.one;
		
		RectTransform deleteRT = m_deleteIcon.GetComponent<RectTransform>();
		// The delete icon is parked below the centre and hidden until focus brings it back.
		deleteRT.anchoredPosition = new Vector2(0, - 60f);
		
		m_deleteIcon.SetActive(false);
		m_particles.color = Color.white;
		
		m_symbol.color = Color.white;
		m_symbol.rectTransform.localScale = Vector3.one;
		
		// Multiplying white by (1,1,1,0) gives fully transparent white, which hides the label
		// without disabling it.
		m_text.color = Color.white * new Color( 1, 1, 1, 0);
		m_text.rectTransform.localScale = Vector3.one;
		
		
		
		fade.color = Color.clear;
    }

    public void SetEnable()
    {	
		// A loaded slot shows the symbol and particles opaque and hides the label; an empty slot
		// does the reverse.
		m_symbol.color = isSlotLoaded ? Color.white : new Color(1, 1, 1, 0);
		// A random normalized start time gives buttons enabled together different particle phases.
		m_particles.GetComponent<Animator>().Play("Play", 0, UnityEngine.Random.Range(0f, 1f)) ;
		m_particles.color = isSlotLoaded ? Color.white : new Color(1, 1, 1, 0);
		
		m_text.color = isSlotLoaded? new Color( 1, 1, 1, 0) : Color.white;
		
		
		
		m_text.font = MAUWorld.Instance.UIController.GetLanguageFont();
		m_text.fontSize = 46;
		
		string pcTextID;
		// The label always reads the "NewPlayer" string, but it is only visible on empty slots.
		pcTextID	 = "NewPlayer";
		m_text.text = MAUWorld.Instance.Script.GetGeneralStringText(pcTextID);
		
		
		TweenScale tS = TweenScale.Begin( m_text.gameObject, 0.2f, Vector3.one, m_animText);
		tS.delay = 0f;
		
		SetScale(Scale.Normal);
    }
	
	/// <summary>
	/// Focusing grows the button to Selected and fades the label out; OnFocusedSlot runs only once
	/// the size tween ends. Unfocusing shrinks to Normal under mouse input, or when
	/// forceNormalScale is set, and to Over with a gamepad. It then hides the delete icon and, on
	/// an empty slot, fades the particles after 0.3 s while the symbol shrinks and fades.
	/// </summary>
	public void SetFocus(bool focus, bool forceNormalScale = false)
	{
		if(focus)
		{
			TweenScale tw = SetScale(Scale.Selected, 0f);
			tw.onFinished.Add(new EventDelegate(() => OnFocusedSlot(),true));
			
			TweenAlphaUIText tAU = TweenAlphaUIText.Begin( m_text.gameObject, 0.2f, 0);
			tAU.delay = 0f;
		}
		else
		{
			TweenScale tw = (MAUGamePad.Instance.GamepadEnabled == false || forceNormalScale)? SetScale(Scale.Normal, 0.3f) : SetScale(Scale.Over, 0.3f);
			tw.onFinished.Add(new EventDelegate(() => OnUnFocusedSlot(), true));
			
			HideDelete();
			
			if(isSlotLoaded == false)
			{
				TweenAlphaUI tAU = TweenAlphaUI.Begin( m_particles.gameObject, 0.4f, 0f);
				tAU.delay = 0.3f;
			
				TweenScale tS = TweenScale.Begin( m_symbol.gameObject, 0.25f, Vector3.zero, m_animSymbolOut);
				tS.delay = 0f;

				TweenAlphaUI tA = TweenAlphaUI.Begin( m_symbol.gameObject, 0.25f, 0f);
				tA.delay = 0f;
			}
		}
	}
	
	public void SetHover(bool isOver)
	{
		if(isOver)
		{
			SetScale(Scale.Over);
			
			TweenScale tS = TweenScale.Begin( m_text.gameObject, 0.2f, Vector3.one * 1.25f, m_animText);
			tS.delay = 0f;
		}
		else
		{
			SetScale(Scale.Normal);
			
			TweenScale tS = TweenScale.Begin( m_text.gameObject, 0.2f, Vector3.one, m_animText);
			tS.delay = 0f;
		}
	}
	
	/// <summary>
	/// All three states use the same 0.2 s tween and m_animCurve. The tween is returned so callers
	/// can attach onFinished. It stays null only for a value outside the enum.
	/// </summary>
	private TweenScale SetScale(Scale scale, float delay = 0)
	{
		TweenScale tw = null;
		switch(scale)
		{
		case Scale.Normal:
			tw = TweenScale.Begin(this.gameObject, 0.2f, m_buttonNormal, true, m_animCurve);
			break;
			
		case Scale.Over:
			tw = TweenScale.Begin(this.gameObject, 0.2f, m_buttonOver, true, m_animCurve);
			break;
			
		case Scale.Selected:
			tw = TweenScale.Begin(this.gameObject, 0.2f, m_buttonSelected, true, m_animCurve);
			break;
		}
		
		if(tw != null)
			tw.delay = delay;
		
		return tw;
	}
	
	/// <summary>
	/// On an empty slot the particles fade in, and the symbol, snapped to zero scale, pops back to
	/// full size after 0.3 s. The delete icon slides in only for a loaded slot under mouse input;
	/// in every other case it is hidden instantly.
	/// </summary>
	private void OnFocusedSlot()
	{
		MAUMain.Instance.OnFocusedSlot();
		
		if(isSlotLoaded == false)
		{
		TweenAlphaUI tAU = TweenAlphaUI.Begin( m_particles.gameObject, 0.3f, 1f);
		tAU.delay = 0f;
		
		TweenAlphaUI tA = TweenAlphaUI.Begin( m_symbol.gameObject, 0.3f, 1);
		tA.delay = 0.3f;
		m_symbol.transform.localScale = Vector3.zero;

		TweenScale tS = TweenScale.Begin( m_symbol.gameObject, 0.5f, Vector3.one, m_animSymbolIn);
		tS.delay = 0.3f;
		}
		
		if (MAUGamePad.Instance.GamepadEnabled)
		{
			HideDelete(false);
		}
		else
		{
			if(isSlotLoaded)
				ShowDelete();
			else HideDelete(false);
		}
	}
	/// <summary>
	/// With a mouse, the empty slot's label scale snaps back to one, undoing the 1.25 hover scale,
	/// before the label fades in after 0.2 s.
	/// </summary>
	private void OnUnFocusedSlot()
	{
		MAUMain.Instance.OnUnFocusedSlot();
		
		if(isSlotLoaded == false)
		{
		if (!MAUGamePad.Instance.GamepadEnabled)
		{
			TweenScale tS = TweenScale.Begin( m_text.gameObject, 0.0f, Vector3.one);
			tS.delay = 0f;
		}
		
		TweenAlphaUIText tAU = TweenAlphaUIText.Begin( m_text.gameObject, 0.2f, 1f);
		tAU.delay = 0.2f;
		}
	}
	
    /// <summary>
    /// The delay argument is the tween's length: the overlay reaches alpha 0 over that time, and
    /// FadeOut takes it to 0.8.
    /// </summary>
    public void FadeIn(float delay = 0.2f)
    {
        if (fade != null)
        {
        	TweenAlphaUI tau = TweenAlphaUI.Begin(fade.gameObject, delay, 0f);
        }
    }

    public void FadeOut(float delay = 0.2f)
    {
        if (fade != null)
        {
        	TweenAlphaUI tau = TweenAlphaUI.Begin(fade.gameObject, delay, 0.8f);
        }
    }
	
    /// <summary>
    /// The animated path waits 0.3 s, then slides the icon from y -50 to half the button height
    /// plus 50. For example, a height of 744 gives y 422. The instant path sets y 50 and disables
    /// any running position tween so it cannot move the icon afterwards.
    /// </summary>
    public void ShowDelete(bool animated = true)
    {
		if (animated)
		{
			StartCoroutine(ShowDelete_Coroutine());
		}
		else
		{
			RectTransform deleteRT = m_deleteIcon.GetComponent<RectTransform>();
			deleteRT.anchoredPosition = new Vector2(0, 50);
			
			if(tween == null)
				tween = m_deleteIcon.GetComponent<TweenPosition>();
			if(tween != null)
				tween.enabled = false;
			
			m_deleteIcon.SetActive(true);
		}
    }
	
    private IEnumerator ShowDelete_Coroutine()
    {
		yield return new WaitForSeconds(0.3f);
		
		RectTransform deleteRT = m_deleteIcon.GetComponent<RectTransform>();
		deleteRT.anchoredPosition = new Vector2(0, - 50);
		
        m_deleteIcon.SetActive(true);

        tween = TweenPositionUI.Begin(m_deleteIcon, 0.15f, new Vector3(0, rectTransform.sizeDelta.y / 2 + 50, 0));
        while (tween.enabled) yield return true;
    }
	
    public void HideDelete(bool animated = true)
    {
		if (animated) 
		{
			StartCoroutine(HideDelete_Coroutine());
		}
		else
		{
			RectTransform deleteRT = m_deleteIcon.GetComponent<RectTransform>();
			deleteRT.anchoredPosition = new Vector2(0, - 50);
			
			if(tween == null)
				tween = m_deleteIcon.GetComponent<TweenPosition>();
			if(tween != null)
				tween.enabled = false;
			
			m_deleteIcon.SetActive(false);
		}
    }

    /// <summary>
    /// Slides to half the height minus 50 (94 for a height of 288) and deactivates the icon only
    /// after the slide ends.
    /// </summary>
    private IEnumerator HideDelete_Coroutine()
    {
        tween = TweenPositionUI.Begin(m_deleteIcon, 0.15f, new Vector3(0, rectTransform.sizeDelta.y / 2 - 50,0));
        while (tween.enabled) yield return true;
        m_deleteIcon.SetActive(false);
    }
}
