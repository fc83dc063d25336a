/*
 * Shows a saving indicator that fades in while a save runs or while Play forces it, and fades out
 * otherwise. Start caches the root Image and its first child's Image and, unless m_justAnimate is
 * set, subscribes to the saving and saved events, which set and clear m_isSaving. Update tweens
 * both images' alpha and, while visible, ping-pongs the child's fill between 0 and 1 by flipping
 * its direction at each end.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAUUISaveHandler : MonoBehaviour {
	public bool m_justAnimate;
	private bool m_isForce;
	private bool m_isSaving;
	private Image m_image;
	private Image m_fullImage;
	public float m_fillSpeed = 1f;
	public float m_fadeSpeed = 0.5f;

	// Use this for initialization
	void Start () {
		m_image = GetComponent<Image>();
		// Needs at least one child carrying an Image, since GetChild(0) throws when there is none.
		m_fullImage = transform.GetChild(0).gameObject.GetComponent<Image>();
		if(!m_justAnimate){
			MAUMessaging.AddListener(GameEvent.SavingGame, OnSavingGame, MAUMessaging.Priority.High);
			MAUMessaging.AddListener(GameEvent.SavedGame, OnSavedGame, MAUMessaging.Priority.High);
		}
	}

	public void Play(){
		m_isForce = true;
	}

	public void Stop(){
		m_isForce = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_isSaving||m_isForce){
			if(m_image.color.a<1){
				TweenAlphaUI.Begin(m_image.gameObject, m_fadeSpeed, 1f);
				TweenAlphaUI.Begin(m_fullImage.gameObject, m_fadeSpeed, 1f);
			}
		}else{
			if(m_image.color.a>0.01f){
				TweenAlphaUI.Begin(m_image.gameObject, m_fadeSpeed, 0f);
				TweenAlphaUI.Begin(m_fullImage.gameObject, m_fadeSpeed, 0f);
			}
		}

		if(m_image.color.a>0.01f){// Fill
			if(m_fullImage.fillClockwise){
				if(m_fullImage.fillAmount<1){
					// At m_fillSpeed 1 a full sweep from 0 to 1 takes about one second before
					// reversing.
					m_fullImage.fillAmount+= m_fillSpeed*Time.deltaTime;
				}else{
					// Change direction
					m_fullImage.fillClockwise = !m_fullImage.fillClockwise;
				}
			}else{
				if(m_fullImage.fillAmount>0){
					m_fullImage.fillAmount-= m_fillSpeed*Time.deltaTime;
				}else{
					// Change direction
					m_fullImage.fillClockwise = !m_fullImage.fillClockwise;
				}
			}
		}
	}
	
	bool OnSavingGame(GameEvent gameEvent, params object[] param) {
		// Prepare image
		m_fullImage.fillClockwise = true;
		// Each save starts from an empty clockwise sweep.
		m_fullImage.fillAmount = 0f;
		// Animate
		m_isSaving = true;
		if(!m_justAnimate){ GetComponent<RectTransform>().anchoredPosition = new Vector2(-96f, -54f - MAUResolutionManager.BottomSpace + MAUResolutionManager.ExtraBottomSpace); }

		return false;
	}
	
	bool OnSavedGame(GameEvent gameEvent, params object[] param) {
		// Stop animate
		m_isSaving = false;
		return false;
	}
}
