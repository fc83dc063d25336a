/*
 * Image-based menu button that cross-fades between an unfocused sprite, drawn by the Image on its
 * own GameObject, and a focused sprite, drawn by a child Image that Initialize creates. Sprites
 * and text width come either from the serialized fields or from an attached MAUMenuButtonLanguage,
 * which calls UpdateButtonGraphics for the chosen language; PaintButtonGraphics then pushes them
 * onto the images. With dynamicRaycastZone, input is caught not by the sprites but by a
 * transparent child whose width follows textWidth, and FinalRectTransform reports that child.
 * Initialize must run before any painting or effect, since those use the child images.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class MAUMenuButtonImage : MAUMenuButton
{
    public bool dynamicRaycastZone;

    public Sprite spriteUnfocus;
    public Sprite spriteFocus;

    public int textWidth;

    private RectTransform rectTransformOverGO;
    private RectTransform rectTransformButtonRaycastGO;
    private Image imageUnfocus;
    private Image imageFocus;
    private Image imageButtonRaycast;
    private MAUMenuButtonLanguage buttonLanguage;
    
    
    /// <summary>
    /// Returns the raycast child only when the dynamic zone exists, otherwise the button's own
    /// RectTransform.
    /// </summary>
    public override RectTransform FinalRectTransform
    {
        get
        {
            if (this.dynamicRaycastZone && imageButtonRaycast != null)
            {
                return this.rectTransformButtonRaycastGO;
            }
            return this.RectTransform;
        }
    }

    /// <summary>
    /// Width of the raycast child, i.e. the last textWidth painted; that child is only assigned
    /// when dynamicRaycastZone is set.
    /// </summary>
    public float TextWidth
    {
        get { return rectTransformButtonRaycastGO.sizeDelta.x; }
    }

    public override void Initialize()
    {
        base.Initialize();

        if (!Initialized)
        {
            this.imageUnfocus = this.GetComponent<Image>();
            this.imageUnfocus.preserveAspect = true;

            // Zero-duration tweens that immediately set full opacity and the starting scale.
            if (this.isActiveAndEnabled)
            {
                TweenAlphaUI.Begin(this.gameObject, 0, 1);
                TweenScale.Begin(this.gameObject, 0, this.initialScale);
            }

            // Child stretched over the whole button (anchors 0 to 1, zero size delta) so the
            // focused sprite lies exactly over the unfocused one.
            GameObject imageFocusGO = new GameObject("MAUMenuButton_imageFocus", typeof(RectTransform));
            imageFocusGO.transform.SetParent(this.gameObject.transform);
            this.rectTransformOverGO = imageFocusGO.GetComponent<RectTransform>();
            this.rectTransformOverGO.localScale = new Vector3(1, 1, 1);
            this.rectTransformOverGO.pivot = new Vector2(0.5f, 0.5f);
            this.rectTransformOverGO.anchorMin = new Vector2(0, 0);
            this.rectTransformOverGO.anchorMax = new Vector2(1, 1);
            this.rectTransformOverGO.sizeDelta = new Vector2(0, 0);
            this.rectTransformOverGO.anchoredPosition = new Vector2(0, 0);
            
            this.imageFocus = imageFocusGO.AddComponent<Image>();
            this.imageFocus.preserveAspect = true;    
            
            // The sprites stop catching raycasts; a transparent child anchored to the vertical
            // centre line, zero wide and full height, takes over, and PaintButtonGraphics later
            // widens it to textWidth, e.g. 240 gives a hit area 240 units wide centred on the
            // button.
            if (this.dynamicRaycastZone)
            {
                this.imageUnfocus.raycastTarget = false;
                this.imageFocus.raycastTarget = false;

                GameObject buttonRaycastGO = new GameObject("MAUMenuButton_DynamicRaycastZone", typeof(RectTransform));
                buttonRaycastGO.transform.SetParent(this.gameObject.transform);
                this.rectTransformButtonRaycastGO = buttonRaycastGO.GetComponent<RectTransform>();
                this.rectTransformButtonRaycastGO.localScale = new Vector3(1, 1, 1);
                this.rectTransformButtonRaycastGO.pivot = new Vector2(0.5f, 0.5f);
                this.rectTransformButtonRaycastGO.anchorMin = new Vector2(0.5f, 0);
                this.rectTransformButtonRaycastGO.anchorMax = new Vector2(0.5f, 1);
                this.rectTransformButtonRaycastGO.sizeDelta = new Vector2(0, 0);
                this.rectTransformButtonRaycastGO.anchoredPosition = new Vector2(0, 0);

                this.imageButtonRaycast = buttonRaycastGO.AddComponent<Image>();
                this.imageButtonRaycast.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                this.imageButtonRaycast.preserveAspect = true;
                this.imageButtonRaycast.raycastTarget = true;
                this.imageButtonRaycast.sprite = null;
            }

            this.initialized = true;
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void UpdateButtonLanguage(MAULanguage? language = null)
    {
        base.UpdateButtonLanguage(language);
        if (buttonLanguage != null)
        {
            buttonLanguage.UpdateButtonLanguage(language);
        }
    }

    /// <summary>
    /// Stores and paints the new graphics even when a sprite is null, as MAUMenuButtonLanguage
    /// passes for a language it lacks, so the image is cleared before the error naming the current
    /// language is logged.
    /// </summary>
    public void UpdateButtonGraphics(Sprite focused, Sprite unfocused, int textWidth)
    {
        this.spriteFocus = focused;
        this.spriteUnfocus = unfocused;
        this.textWidth = textWidth;
        PaintButtonGraphics();

        if (focused == null || unfocused == null)
        {
            Debug.LogError("[MAUMenuButton] No se ha podido encontrar el lenguaje " + MAUWorld.Instance.LanguageManager.CurrentLanguageEnum.ToString() + " para el boton " + this.name);
        }
    }

    /// <summary>
    /// Only the raycast width is changed here; the child's height stays stretched by its anchors.
    /// </summary>
    private void PaintButtonGraphics()
    {
        this.imageFocus.sprite = this.spriteFocus;
        this.imageUnfocus.sprite = this.spriteUnfocus;
        if (this.dynamicRaycastZone && this.imageButtonRaycast != null)
        {
            rectTransformButtonRaycastGO.sizeDelta = new Vector2(this.textWidth, rectTransformButtonRaycastGO.sizeDelta.y);
        }
    }

    /// <summary>
    /// With a language component the graphics are refreshed through it for the current language,
    /// which calls back into UpdateButtonGraphics; without one the serialized sprites and width are
    /// painted as they are.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        if (buttonLanguage != null)
        {
            buttonLanguage.UpdateButtonLanguage();
        }
        else
        {
            PaintButtonGraphics();
        }
    }

    public override void OnClick()
    {
        base.OnClick();
        if (!this.isActiveAndEnabled)
        {
            return;
        }
    }

    public override void OnFocus()
    {
        base.OnFocus();
        if (!this.isActiveAndEnabled)
        {
            return;
        }
    }

    public override void OnUnfocus()
    {
        base.OnUnfocus();
        if (!this.isActiveAndEnabled)
        {
            return;
        }
    }

    public override void OnPressed()
    {
        base.OnPressed();
        if (!this.isActiveAndEnabled)
        {
            return;
        }
    }

    public override void OnDisabled()
    {
        base.OnDisabled();
        if (!this.isActiveAndEnabled)
        {
            return;
        }
    }

    /// <summary>
    /// The focused image reaches full opacity in three quarters of animationTime while the
    /// unfocused one fades out over the whole time; with animationTime 0.4 that is 0.3 s in and 0.4
    /// s out.
    /// </summary>
    public override void EffectOnFocus()
    {
        base.EffectOnFocus();
        TweenAlphaUI.Begin(this.imageUnfocus.gameObject, this.animationTime, 0);
        TweenAlphaUI.Begin(this.imageFocus.gameObject, this.animationTime * 0.75f, 1);
    }

    /// <summary>
    /// Mirror of the focus effect: the unfocused image returns over 0.75 of animationTime and the
    /// focused one fades over the full time.
    /// </summary>
    public override void EffectOnUnfocus()
    {
        base.EffectOnUnfocus();
        TweenAlphaUI.Begin(this.imageUnfocus.gameObject, this.animationTime*0.75f, 1);
        TweenAlphaUI.Begin(this.imageFocus.gameObject, this.animationTime, 0);
    }

    /// <summary>
    /// The focused image always goes to 0; the unfocused image dims to 0.2 alpha when Interactable
    /// is true and returns to full alpha when it is false.
    /// </summary>
    public override void EffectOnDisabled()
    {
        base.EffectOnDisabled();
        if(Interactable){
            TweenAlphaUI.Begin(this.imageUnfocus.gameObject, this.animationTime, 0.2f);
            TweenAlphaUI.Begin(this.imageFocus.gameObject, this.animationTime, 0);
        }else{
            TweenAlphaUI.Begin(this.imageUnfocus.gameObject, this.animationTime, 1f);
            TweenAlphaUI.Begin(this.imageFocus.gameObject, this.animationTime, 0);
        }
    }

    /// <summary>
    /// Called from MAUMenuButtonLanguage.Awake; once set, OnShow and UpdateButtonLanguage route
    /// through it.
    /// </summary>
    public void SetButtonLanguage(MAUMenuButtonLanguage buttonLanguage)
    {
        this.buttonLanguage = buttonLanguage;
    }
}
