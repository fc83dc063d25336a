/*
 * Renders the main camera and the tagged UI camera into off-screen render textures, then
 * composites them in OnGUI as three tinted layers: the letterboxed main image, any open viewports,
 * then the full-screen UI on top. Update finds the UI camera, rebuilds the textures when the
 * screen size or a camera's target changes, and advances fades started by Fade. ShowVeil and
 * HideVeil animate a grey veil that replaces the main layer's tint. During level loads and a
 * startup delay, nothing is drawn.
 */
using UnityEngine;

public class MAUCameraRender : MonoBehaviour
{
    public float m_Y;
    public float m_Width;
    public float m_Height;
    /// <summary>
    /// Startup countdown in seconds. While it is positive, OnGUI draws nothing. OnLevelWasLoaded
    /// restarts it.
    /// </summary>
    float m_fTimeBeforeRender = MAUConstants.TIME_BEFORE_RENDER;

    public float YOffset
    {
        get
        {
            return m_Y;
        }
    }

    /// <summary>
    /// Colour a running fade starts from, copied from the chosen layer's current tint when Fade is
    /// called.
    /// </summary>
    Color m_OriginalColor = Color.white;
    Color m_FadeColor = Color.white;
    Color m_MainCameraColor = Color.white;
    Color m_ViewportsColor = Color.white;
    Color m_UIColor = Color.white;

    private RenderTexture m_Rendered;
    private RenderTexture m_UIRendered;

    private int m_iLastWidth;
    private int m_iLastHeight;

    private Camera m_UICamera = null;
    private Camera m_RendererCamera;

    float m_fFadeDuration;
    float m_fFadeLerpT;
    bool m_bFadeMainCamera = false;
    bool m_bFadeViewports = false;
    bool m_bFadeUI = false;

    /// <summary>
    /// Once set, its animated value replaces m_MainCameraColor as the tint of the main image.
    /// </summary>
    MAUAnimatedColor aniVeil = null;

    void Start()
    {
        m_RendererCamera = GetComponent<Camera>();
        m_RendererCamera.backgroundColor = Color.black;

        if (MAUWorld.isLoaded)
        {
            MAUWorld.Instance.CameraRender = this;
        }
    }

    void OnLevelWasLoaded(int _iLevel)
    {
        m_fTimeBeforeRender = MAUConstants.TIME_BEFORE_RENDER;
    }

    // Update is called once per frame
    void Update()
    {
        // While a level loads, unless it is a conversation load, the camera stays black and fades,
        // texture setup and the countdown are all paused.
        if (Application.isLoadingLevel && !MAUWorld.Instance.IsLoadingConversation)
        {
            // Nos aseguramos de que mientras se cargan los niveles la camara SIEMPRE se vera en negro
            m_RendererCamera.backgroundColor = Color.black;
            return;
        }

        if(m_fTimeBeforeRender > 0)
        {
            m_fTimeBeforeRender -= Time.deltaTime;
        }

        // The UI camera is looked up by tag every frame until one is found, so it may appear after
        // this component starts.
        if (m_UICamera == null)
        {
            GameObject obj = GameObject.FindGameObjectWithTag("UICamera");
            if (obj != null)
            {
                m_UICamera = obj.GetComponent<Camera>();
            }
        }

        SetupRenderTexture();

        if(m_bFadeMainCamera || m_bFadeViewports || m_bFadeUI)
        {
            // Color.Lerp clamps T to 0..1, so the frame where T first reaches 1 applies exactly
            // m_FadeColor and then clears the flags.
            Color lerpedColor = Color.Lerp(m_OriginalColor, m_FadeColor, m_fFadeLerpT);

            if(m_bFadeMainCamera) { m_MainCameraColor = lerpedColor; }
            if (m_bFadeUI) { m_UIColor = lerpedColor; }
            if (m_bFadeViewports) { m_ViewportsColor = lerpedColor; }

            if (m_fFadeLerpT < 1f)
            {
                // T rises by deltaTime / duration. For a 2 s fade at 60 fps, that is about 0.0083
                // per frame, so the fade takes about 120 frames. A zero duration sends T to
                // infinity, and the fade ends on the next frame.
                m_fFadeLerpT += Time.deltaTime / m_fFadeDuration;
            }
            else
            {
                m_bFadeMainCamera = false;
                m_bFadeViewports = false;
                m_bFadeUI = false;
            }
        }
    }

    void SetupRenderTexture()
    {
        m_Width = Screen.width;
        // The main image is 16:9 of the screen width, for example 1920 wide gives 1080 high.
        m_Height = Screen.width * 9f / 16f;

        // Only update the RenderTexture if the resolution has changed
        if(m_iLastWidth != Screen.width || m_iLastHeight != Screen.height
           || (Camera.main != null && Camera.main.targetTexture != m_Rendered)
           || (m_UICamera != null && m_UICamera.targetTexture != m_UIRendered))
        {
            Debug.Log("MAUCameraRenderer - Resolution changed! New resolution: " + Screen.width + "x" + Screen.height);

            float fAspect = (float)Screen.width / (float)Screen.height;
            // The aspect ratio is truncated to hundredths, so 4:3 gives 133 and takes the first
            // branch.
            int iResolution = (int)((fAspect * 100f));
            if (iResolution == 133)
            {
                m_Y = 0.10555556f * Screen.height;
            }
            else
            {
                // Otherwise the 16:9 band is centred. For 1920x1200, m_Height is 1080, so m_Y =
                // 600 - 540 = 60.
                m_Y = (Screen.height / 2f) - (m_Height / 2f);
            }

            // ViewportsPositionSafeZone
            float fNewHeight = MAUConstants.REFERENCE_RESOLUTION_WIDTH / fAspect;
            float fNewOffset = m_Y * fNewHeight / Screen.height;
            float fNewEmptySpace = fNewHeight - MAUConstants.REFERENCE_RESOLUTION_HEIGHT - fNewOffset;
            float fNewSizeDelta = 208 - fNewEmptySpace;
            MAUViewportManager.Instance.ViewportsPositionSafeZone.yMax = MAUConstants.REFERENCE_RESOLUTION_HEIGHT - Mathf.Clamp(fNewSizeDelta, 32, 208f - fNewEmptySpace);

            if (Camera.main != null)
            {
                // The old texture is released and destroyed before it is replaced, so each rebuild
                // frees the previous GPU memory.
                if (m_Rendered != null) { m_Rendered.Release(); Destroy(m_Rendered); }
                m_Rendered = new RenderTexture(Screen.width, (int)m_Height, 32);
                m_Rendered.antiAliasing = QualitySettings.antiAliasing;
                m_Rendered.filterMode = FilterMode.Point;

                if (!m_Rendered.Create())
                {
                    Debug.LogError("MAUCameraRenderer - MainCamera RenderTexture no pudo ser creado!");
                }

                Camera.main.targetTexture = m_Rendered;
                // ResetAspect makes the camera take its aspect ratio from the new target size.
                Camera.main.ResetAspect();
            }

            if(m_UICamera != null)
            {
                if (m_UIRendered != null) { m_UIRendered.Release(); Destroy(m_UIRendered); }
                // The UI texture covers the whole screen and uses ARGB32, so its alpha lets the
                // layers beneath show through.
                m_UIRendered = new RenderTexture(Screen.width, Screen.height, 32, RenderTextureFormat.ARGB32);
                
                if(!m_UIRendered.Create())
                {
                    Debug.LogError("MAUCameraRenderer - UICamera RenderTexture no pudo ser creado!");
                }
                
                m_UICamera.targetTexture = m_UIRendered;
                m_UICamera.ResetAspect();
            }

            // The size is recorded only after both textures are rebuilt, so the check above passes
            // until the screen changes again.
            m_iLastWidth = Screen.width;
            m_iLastHeight = Screen.height;
        }
    }

	void OnGUI()
	{
        if (Application.isLoadingLevel && !MAUWorld.Instance.IsLoadingConversation)
        {
            // During a level load, only the GUI colour is set, and nothing is drawn.
            GUI.color = Color.red;
            return;
        }

        if (m_fTimeBeforeRender > 0)
        {
            // Nos aseguramos de que la camara SIEMPRE se vera en negro al arranque
            GUI.color = Color.black;
            return;
        }

        else if (Event.current.type.Equals(EventType.Repaint))
        {

            GUI.color = aniVeil == null ? m_MainCameraColor : aniVeil.Value;
            if (m_Rendered != null) { GUI.DrawTexture(new Rect(0, m_Y, m_Width, m_Height), m_Rendered, ScaleMode.ScaleToFit); }


            if (MAUViewportManager.isLoaded && MAUViewportManager.Instance.OpenedViewports.Count > 0)
            {
                MAUIViewport prev = null;
                int counter = 0;
                // Viewports are drawn in the key order of OpenedViewports. An overlapping viewport
                // after the first is placed inside the previous viewport's rectangle, scaled about
                // its centre. For example, previous width 400 and Scale 0.5 give an x inset of 100
                // and a width of 200.
                foreach (MAUIViewport p in MAUViewportManager.Instance.OpenedViewports.Keys)
                {
                    GUI.color = m_ViewportsColor;
                    Texture texture = p.FinalRenderTexture;


                    if (prev != null && (p.Overlap || MAUViewportManager.Instance.ForceOverlapCurrentViewport))
                    {
                        if (p.Overlap || MAUViewportManager.Instance.ForceOverlapCurrentViewport)
                        {
                            GUI.DrawTexture(new Rect(prev.X + (prev.Width / 2.0f) * (1 - p.Scale),
                                                     prev.Y + (prev.Height / 2.0f) * (1 - p.Scale),
                                                     (prev.Width) * p.Scale,
                                                     (prev.Height) * p.Scale), texture, ScaleMode.ScaleToFit);
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(p.X + (p.Width / 2.0f) * (1 - p.Scale),
                                                 p.Y + (p.Height / 2.0f) * (1 - p.Scale),
                                                 (p.Width) * p.Scale,
                                                 (p.Height) * p.Scale), texture, ScaleMode.ScaleToFit);
                    }


                    // prev is the viewport itself, so the next overlap uses this viewport's own
                    // X/Y/Width/Height, not the scaled rectangle just drawn.
                    prev = p;
                    counter++;
                }

            }

            GUI.color = m_UIColor;
            // The UI is drawn last, so it sits above the main image and the viewports.
            if(m_UIRendered != null) { GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_UIRendered, ScaleMode.ScaleToFit); }
        }
    }

	public void Fade(string _strFadeObj, Color _color, float _fTime)
	{
        m_bFadeMainCamera = false;
        m_bFadeViewports = false;
        m_bFadeUI = false;
		// Layer names are matched case-insensitively, and each call cancels any fade already
		// running. "ALL" starts all three layers from the main camera's colour.
		if(_strFadeObj.ToUpper().Equals("ALL")) { m_OriginalColor = m_MainCameraColor; m_bFadeMainCamera = true; m_bFadeViewports = true; m_bFadeUI = true; }
		else if(_strFadeObj.ToUpper().Equals("MAIN")) { m_OriginalColor = m_MainCameraColor; m_bFadeMainCamera = true; }
        else if (_strFadeObj.ToUpper().Equals("VIEWPORTS")) { m_OriginalColor = m_ViewportsColor; m_bFadeViewports = true; }
        else if (_strFadeObj.ToUpper().Equals("UI")) { m_OriginalColor = m_UIColor; m_bFadeUI = true; }
		else { Debug.LogError("FADE - " + _strFadeObj + " is not recognized"); }

        // These are stored even for an unrecognised name, but with no flag set, nothing animates.
        m_FadeColor = _color;
		m_fFadeDuration = _fTime;
		m_fFadeLerpT = 0;
	}

    public void ShowVeil(float time)
    {
        // The veil starts from its current value if one exists, so a show during a hide does not
        // jump, and it eases out to dark grey.
        aniVeil = new MAUAnimatedColor(aniVeil == null ? m_MainCameraColor : aniVeil.Value, new Color(0.2f, 0.2f, 0.2f, 1.0f), time);
        aniVeil.EasingType = MAUEasingType.CubicEaseOut;
    }

    public void HideVeil(float time)
    {
        // The veil returns to the main colour as captured now. aniVeil stays set afterwards, so it
        // keeps overriding the main tint with that final value.
        aniVeil = new MAUAnimatedColor(aniVeil == null ? new Color(0.2f, 0.2f, 0.2f, 1.0f) : aniVeil.Value , m_MainCameraColor, time);
        aniVeil.EasingType = MAUEasingType.CubicEaseIn;
    }
}
