/*
 * Draws a veil over the game by rendering the main camera once into a render texture that the veil
 * mesh shows, then tinting that mesh to grey; once fully shown, the main camera is switched off so
 * the still image stands in for the live scene. A second mesh gives full-screen fades to and from
 * black using the same animation pattern. Update advances both animations and is the only place a
 * veil transition completes, moving state from Showing to Visible or from Hidding to Hidden.
 * Resolution changes arrive over MAUMessaging and rebuild the texture and veil scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class MAUVeil : MonoBehaviour
{
    public Camera orthoCamera;
    public MeshRenderer meshRendererVeil;
    public MeshRenderer meshRendererFade;
    MAUAnimatedColor aniVeil;
    MAUAnimatedColor aniFade;
    public Camera mainCamera;
    public TweenScale tween;
    public float extraVeilScale = 1.1f;
    Vector3 veilScale;
    public AnimationCurve scaleIn;
    public AnimationCurve scaleOut;
    RenderTexture m_rt;

    /// <summary>
    /// Reading this property creates the texture at the game screen size and binds it to the veil
    /// material if none exists, so even a null check allocates one. Setting it to null makes the
    /// next read build a fresh texture.
    /// </summary>
    RenderTexture rt {
        get {
            if (m_rt == null) {
                m_rt = new RenderTexture((int)MAUResolutionManager.GameScreenRect.width, (int)MAUResolutionManager.GameScreenRect.height, 24, RenderTextureFormat.ARGB32);
                m_rt.filterMode = FilterMode.Point;
                meshRendererVeil.sharedMaterial.mainTexture = rt;
            }
            return m_rt;
        }
        set {
            m_rt = value;
        }
    }

    UIElementState state = UIElementState.Hidden;
    Color clearColor;
    public UIElementState State {
        get { return state; }
    }

    void Awake()
    {
        mainCamera = Camera.main;   // Set MainCamera
        meshRendererVeil.sharedMaterial.color = Color.clear;
        meshRendererFade.sharedMaterial.color = Color.black;
        MAUMessaging.AddListener(GameEvent.ResolutionChange, new MAUMessaging.Callback(OnResolutionChange));
        MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnCloseConversation);
    }
    /// <summary>
    /// Called from OnResolutionChange with the game rect and the full pixel size. It swaps in a
    /// texture of that size, points the ortho camera at the game rect, and scales the veil to cover
    /// the camera's view with an extraVeilScale margin. For example, orthographicSize 5, aspect 1.6
    /// and scale 1.1 give a veil of 17.6 by 11 units.
    /// </summary>
    public void ChangeResolution(Rect gameRect, int width, int height) {
        if (rt != null) {
            rt.Release();
            rt = null;
        }
        rt = new RenderTexture(width, height, 24, RenderTextureFormat.ARGB32);
        rt.filterMode = FilterMode.Point;
        meshRendererVeil.sharedMaterial.mainTexture = rt;
        orthoCamera.rect = gameRect;
        meshRendererVeil.transform.localScale = new Vector3(orthoCamera.aspect * orthoCamera.orthographicSize * 2 * extraVeilScale, orthoCamera.orthographicSize * 2 * extraVeilScale, 0.1f);
        veilScale = meshRendererVeil.transform.localScale;
    }
    
    /// <summary>
    /// A new scene has its own main camera, so the reference is fetched again and re-enabled, the
    /// colors are reset, and any running animation is dropped.
    /// </summary>
    void OnLevelWasLoaded(int level) {
        mainCamera = Camera.main;
        meshRendererVeil.sharedMaterial.color = Color.clear;
        meshRendererFade.sharedMaterial.color = Color.black;
        mainCamera.enabled = true;
        state = UIElementState.Hidden;
        aniVeil = null;
        aniFade = null;
    }

    void Start() {
        SetClearColor();
        orthoCamera = GetComponent<Camera>();
        meshRendererVeil.transform.position = orthoCamera.transform.position + new Vector3(0, 0, 1f);
        Vector3 screenProportions = new Vector3(
            orthoCamera.aspect * orthoCamera.orthographicSize * 2,
            orthoCamera.orthographicSize * 2,
            1f);
    }

    void OnDestroy() {
        if (rt != null) {
            rt.Release();
            rt = null;
        }
        MAUMessaging.RemoveListener(GameEvent.ResolutionChange, new MAUMessaging.Callback(OnResolutionChange));
        MAUMessaging.RemoveListener(GameEvent.ConversationViewportsClosed, OnCloseConversation);
    }

    void SetClearColor()
    {
        clearColor = Color.clear;
    }


    /// <summary>
    /// Expects three parameters, with a nullable game rect first and the full rect second; a null
    /// game rect leaves the texture as it is.
    /// </summary>
    bool OnResolutionChange(GameEvent gameEvent, object[] param)
    {
        if (param.Length == 3) {
            Rect? gameRect = (Rect?)param[0];
            Rect fullRect = (Rect)param[1];
            if (gameRect != null)
                ChangeResolution(gameRect.Value, (int)fullRect.width, (int)fullRect.height);
        }
        return false;
    }

    /// <summary>
    /// Puts the render texture back on the veil, replacing any texture such as one set by
    /// SetLastFrameOfVideo.
    /// </summary>
    bool OnCloseConversation(GameEvent gameEvent, object[] param)
    {
        // Revert material textures.
        meshRendererVeil.material.mainTexture = rt;
        return false;
    }

    void Update() {
        // Fade
        if (aniFade != null) {
            if (!aniFade.IsDone)
                meshRendererFade.sharedMaterial.color = aniFade.Value;
            else
                aniFade = null;
        }

        // Veil
        if (aniVeil != null) {
            // When the veil animation finishes, it completes the pending transition; reaching
            // Visible means the captured frame fully covers the view.
            if (!aniVeil.IsDone)
                meshRendererVeil.sharedMaterial.color = aniVeil.Value;
            else {
                // CallBack
                if (state == UIElementState.Hidding)
                    state = UIElementState.Hidden;
                else if (state == UIElementState.Showing) {
                    state = UIElementState.Visible;
                    mainCamera.enabled = false;     // Disable camera for optimization purposes
                }
                aniVeil = null;
            }
        }
        ControlDebugScreenShot();
    }

    /// <summary>
    /// Every fade starts from the running animation's current value if there is one, otherwise from
    /// the material color, so a fade started mid-fade continues without a jump.
    /// </summary>
    public void Fade(Color color, float time) {
        aniFade = new MAUAnimatedColor((aniFade == null) ? meshRendererFade.sharedMaterial.color : aniFade.Value, color, time);
        aniFade.EasingType = MAUEasingType.CubicEaseOut;
    }

    public void FadeIn(float time = 0.3f)
    {
        aniFade = new MAUAnimatedColor((aniFade == null) ? meshRendererFade.sharedMaterial.color : aniFade.Value, clearColor, time);
        aniFade.EasingType = MAUEasingType.CubicEaseIn;
    }

    public void FadeOut(float time = 0.3f, float delay = 0.0f)
    {
        // With a delay, the start color is sampled only when the coroutine resumes.
        if (delay > 0) {
            StartCoroutine(FadeOutDelay(time, delay));
        } else {
            aniFade = new MAUAnimatedColor((aniFade == null) ? meshRendererFade.sharedMaterial.color : aniFade.Value, Color.black, time);
            aniFade.EasingType = MAUEasingType.CubicEaseOut;
        }
    }

    IEnumerator FadeOutDelay(float time, float delay)
    {
        yield return new WaitForSeconds(delay);
        aniFade = new MAUAnimatedColor((aniFade == null) ? meshRendererFade.sharedMaterial.color : aniFade.Value, Color.black, time);
        aniFade.EasingType = MAUEasingType.CubicEaseOut;
    }

    // Set visible to veil
    public void SetVisible(bool value, float time) {
        // A show starts only from Hidden or Hidding, and a hide only from Showing or Visible, so a
        // repeated call in the same direction does not restart the animation. Showing first
        // captures the current frame into the veil texture.
        if (value) {
            if (state == UIElementState.Hidden || state == UIElementState.Hidding) {
                TakeScreenShot();

                aniVeil = new MAUAnimatedColor((aniVeil == null) ? meshRendererVeil.sharedMaterial.color : aniVeil.Value, new Color(0.2f, 0.2f, 0.2f, 1f), time);
                aniVeil.EasingType = MAUEasingType.CubicEaseOut;
                state = UIElementState.Showing;
            }
        } else {
            if (state == UIElementState.Showing || state == UIElementState.Visible) {
                // With no animation running, the hide starts from the same grey the show ends at.
                // The main camera comes back on at once, so the live scene renders behind the veil
                // as it clears.
                aniVeil = new MAUAnimatedColor((aniVeil == null) ? new Color(0.2f, 0.2f, 0.2f, 1f) : aniVeil.Value, clearColor, time);
                aniVeil.EasingType = MAUEasingType.CubicEaseIn;

                if (mainCamera != null)
                    mainCamera.enabled = true;
                state = UIElementState.Hidding;
            }
        }
    }

    /// <summary>
    /// The veil texture keeps a still frame while the camera is off; UnFreezeScreen restores only
    /// the camera and leaves the veil state alone.
    /// </summary>
    public void FreezeScreen()
    {
        TakeScreenShot();
        mainCamera.enabled = false;
    }
    public void UnFreezeScreen() {
        mainCamera.enabled = true;
    }

    // This function works (taking only one mainCamera)
    public void TakeScreenShot() {
        if (mainCamera == null)
            return;

        // The Antialiasing effect is turned off during the capture. The render temporarily uses a
        // full-screen pixel rect with the veil texture as target, and both are then restored, so
        // the camera's normal output is unchanged.
        UnityStandardAssets.ImageEffects.Antialiasing aa = mainCamera.gameObject.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>();
        if (aa != null)
            aa.enabled = false;

        Rect rectOrig = mainCamera.pixelRect;
        mainCamera.pixelRect = new Rect(0, 0, Screen.width, Screen.height);
        mainCamera.targetTexture = rt;
        mainCamera.Render();
        mainCamera.targetTexture = null;
        mainCamera.pixelRect = rectOrig;

        if (aa != null)
            aa.enabled = true;
    }

    public void ScreenShot(Camera cam)
    {
        Rect rectOrig = cam.pixelRect;
        cam.pixelRect = new Rect(0, 0, Screen.width, Screen.height);
        cam.targetTexture = rt;
        cam.Render();
        cam.targetTexture = null;
        cam.pixelRect = rectOrig;
    }

    // ---------------------------------------------------------------------------------------
    // Debugging
    // ---------------------------------------------------------------------------------------
    void ControlDebugScreenShot() {
    }

    /// <summary>
    /// Hides the UI for a frame so it is absent from the capture, saves a double-size screenshot
    /// under a GUID file name, then restores the UI a frame later.
    /// </summary>
    IEnumerator DisableUIAndTakeScreenShot()
    {
        MAUWorld.Instance.UIController.gameObject.SetActive(false);
        yield return null;
        Application.CaptureScreenshot (string.Format("{0}.png", System.Guid.NewGuid()), 2);
        yield return null;
        MAUWorld.Instance.UIController.gameObject.SetActive(true);
    }
    // ---------------------------------------------------------------------------------------
    // Public methods
    // ---------------------------------------------------------------------------------------
    public Texture2D TakeScreenshotToTexture2D()
    {
        // It is an alternative to TakeScreenShot method
        TakeScreenShot();

        // ReadPixels copies from RenderTexture.active, so the veil texture is made active for the
        // copy and the previous texture is restored. The caller owns the new RGB24 texture.
        RenderTexture oldRt = RenderTexture.active;
        RenderTexture.active = rt;
        Texture2D tex = new Texture2D (rt.width, rt.height, TextureFormat.RGB24, false);
        tex.ReadPixels (new Rect (0, 0, rt.width , rt.height), 0, 0);
        tex.Apply ();
        RenderTexture.active = oldRt;
        return tex;
    }
    
    /// <summary>
    /// Loads "Movies/&lt;name&gt;EndFrame" from Resources and falls back to the render texture if
    /// it is absent; in either case the grey tint is applied without changing the state.
    /// </summary>
    public void SetLastFrameOfVideo(string m_VideoName) {
        Texture t = Resources.Load<Texture>("Movies/" + m_VideoName + "EndFrame");
        if (t != null) {
            meshRendererVeil.material.mainTexture = t;
        } else {
            meshRendererVeil.material.mainTexture = rt;
        }
        meshRendererVeil.sharedMaterial.color = new Color(0.2f,0.2f,0.2f,1f);
    }

    /// <summary>
    /// Unlike the string overload, a null texture here restores the render texture and leaves the
    /// veil color unchanged.
    /// </summary>
    public void SetLastFrameOfVideo(Texture t) {
        if (t != null) {
            meshRendererVeil.material.mainTexture = t;
            meshRendererVeil.sharedMaterial.color = new Color(0.2f, 0.2f, 0.2f, 1f);
        }
        else {
            meshRendererVeil.material.mainTexture = rt;
        }
    }

    public void ClearLastFrameOfVideo()
    {
        meshRendererVeil.material.mainTexture = rt;
    }

    void OnApplicationFocus(bool focusStatus)
    {
        // A render texture whose contents were lost reports IsCreated as false. If the veil is up,
        // the main camera is enabled just long enough to capture the frame again.
        if (focusStatus && !rt.IsCreated())
        {
            if ((state == UIElementState.Showing) || (state == UIElementState.Visible)){
                if (mainCamera != null) {
                    mainCamera.enabled = true;
                    TakeScreenShot();
                    orthoCamera.clearFlags = CameraClearFlags.Color;
                    orthoCamera.clearFlags = CameraClearFlags.SolidColor;
                    mainCamera.enabled = false;
                }
            }
        }
    }



}
