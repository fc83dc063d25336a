using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// This class controls and stores the resolution of the game, provides methods to quickly recalculate positions and sizes
/// </summary>
public class MAUResolutionManager : MonoBehaviour 
{
    /// <summary>
    /// Full screen rectangle
    /// </summary>
    public static Rect WholeScreenRect;
    /// <summary>
    /// Game screen rectangle, this rectangle is always perfectly fitted (0,0) - ResolutionX to the screen
    /// </summary>
    public static Rect GameScreenRect;
    /// <summary>
    /// Vertical space between the bottom of the screen and the userfull content in the reference resolution
    /// </summary>
    public static float BottomSpace;
    /// <summary>
    /// Vertical space between the top of the screen and the userfull content in the reference resolution
    /// </summary>
    public static float TopSpace;
    /// <summary>
    /// The difference between the top and bottom space in the reference resolution
    /// </summary>
    public static int ExtraBottomSpace;
    /// <summary>
    /// Half of the difference between the top and bottom space in the reference resolution
    /// </summary>
    public static int HalfExtraBottomSpace;
	/// <summary>
	/// Whole Screen reference resolution
	/// </summary>
	public static Vector2 WholeScreenReferenceResolution = new Vector2(MAUConstants.REFERENCE_RESOLUTION_WIDTH, MAUConstants.REFERENCE_RESOLUTION_HEIGHT);

    private bool changed = false;
    private float deltaTime = 0f;

    /// <summary>
    /// The aspect ratio.
    /// </summary>
    public static AspectRatio aspectRatio = AspectRatio._16_9;

    /// <summary>
    /// Window Aspect ratio using reference resolution
    /// </summary>
    public static Vector2 aspectRatioFromReferenceResolution = Vector2.one;

    /// <summary>
    /// Window aspect ratio current resolution
    /// </summary>
    public static Vector2 aspectRatioFromCurrentResolutionToReference = Vector2.one;

    /// <summary>
    /// Returns the usable screen area according to reference resolution
    /// </summary>
    /// <value>The size of the safe area.</value>
    public static Vector2 safeAreaSize
    {
        get 
        {
            return new Vector2(safeAreaRect.width, safeAreaRect.height);
        }
    }

    /// <summary>
    /// Returns the usable screen area according to reference resolution
    /// </summary>
    /// <value>The safe area rect.</value>
    public static Rect safeAreaRect
    {
        get 
        {
            // Both margins are 5% of each reference dimension, e.g. a width of 1000 leaves 50 on
            // each side and 900 usable.
            float marginPercent = WholeScreenReferenceResolution.x * 0.05f;
            float heightPercent = WholeScreenReferenceResolution.y * 0.05f;

            return new Rect(marginPercent, heightPercent, WholeScreenReferenceResolution.x - marginPercent * 2.0f, WholeScreenReferenceResolution.y - heightPercent * 2.0f);
        }
    }

    private void Awake()
    {
        // Select the first monitor
        PlayerPrefs.SetInt("UnitySelectMonitor", 0);
    }

    
    /// <summary>
    /// Set the game resolution to the saved one, or to the highest available resolution
    /// </summary>
    public static void SetDefaultResolution()
    {
        if (MAUSavedGamesManager.Instance.config != null && MAUSavedGamesManager.Instance.config.resolution != null)
        {

            bool found = false;
            // The reference size is kept only when the screen reports no resolutions at all.
            Resolution r = new Resolution();
            r.width = MAUConstants.REFERENCE_RESOLUTION_WIDTH;
            r.height = MAUConstants.REFERENCE_RESOLUTION_HEIGHT;

            foreach (Resolution res in Screen.resolutions)
            {
                // Saved resolutions are matched as text in the form "width x height".
                if (MAUSavedGamesManager.Instance.config.resolution == (res.width + " x " + res.height))
                {
                    r = res;
                    found = true;
                    break;
                }
            }
            // The last listed resolution is used as the highest one when the saved one is not
            // available.
            if (!found && Screen.resolutions.Length > 0)
            {
                r = Screen.resolutions[Screen.resolutions.Length - 1];
            }
            // Resolutions wider than 2:1 are not applied; the reference resolution is used
            // instead.
            if (((float)r.width / r.height) <= 2)
            {
                Screen.SetResolution(r.width, r.height, true);
            }
            else
            {
                Screen.SetResolution(MAUConstants.REFERENCE_RESOLUTION_WIDTH, MAUConstants.REFERENCE_RESOLUTION_HEIGHT, true);
            }

            ChangeResolution();
        }
        else if (Screen.resolutions.Length > 0)
        {
            Resolution r = Screen.resolutions[Screen.resolutions.Length - 1];
            if (((float)r.width / r.height) <= 2)
            {
                Screen.SetResolution(r.width, r.height, true);
            }
            else
            {
                Screen.SetResolution(MAUConstants.REFERENCE_RESOLUTION_WIDTH, MAUConstants.REFERENCE_RESOLUTION_HEIGHT, true);
            }
            ChangeResolution();
        }
    }

    private void Update()
    {
        // The window size is polled every frame because a resize does not call ChangeResolution by
        // itself.
        if (WholeScreenRect.width != Screen.width || WholeScreenRect.height != Screen.height)
        {
            ChangeResolution();
            // The camera fix is deferred to OnGUI so it is started once per change.
            changed = true;
        }

        // Frame time is smoothed so each new frame contributes 10% of the running average.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }
	
    private void OnGUI()
    {
        if (changed)
        {
            changed = false;
			StartCoroutine(AdjustCameraRect());
        }
    }

    /// <summary>
    /// Wait for world initialization and then change the camera back to its appropiate size
    /// </summary>
    /// <returns>The camera rect.</returns>
    private IEnumerator AdjustCameraRect()
    {
        // The camera rect is not set until the world exists and reports itself initialized.
        while (MAUWorld.Instance == null || !MAUWorld.Instance.isInitialized)
        {
            yield return null;
        }
		yield return new WaitForSeconds (0.1f);
		// The camera is reset to the full viewport for one frame before the game pixel rect is
		// applied.
		Camera.main.rect = new Rect (0, 0, 1, 1);
		yield return null;
        Camera.main.pixelRect = GameScreenRect;    
    }

    /// <summary>
    /// Recalculate resolution values and positions
    /// </summary>
	public static void ChangeResolution()
	{
        // Width always takes the larger screen side and height the smaller, so a portrait screen
        // is measured as if it were landscape.
        int width = Screen.width <= Screen.height ? Screen.height : Screen.width;
        int height = Screen.width <= Screen.height ? Screen.width : Screen.height;
        WholeScreenRect = new Rect(0, 0, width, height);
        // The game area is always 16:9 of the full width, e.g. a width of 1920 gives a height of
        // 1080.
        GameScreenRect = new Rect(0, 0, width, width * 9f / 16);

        float customAspectRatio = (float)width / height;
        // Ratios are compared as truncated hundredths: 4:3 is 133 and 16:9 is 177, so 1366x768
        // (177.86) also counts as 16:9.
        int currentAspectRatio = (int)(customAspectRatio * 100.0f);
        const int commonAspectRatio_4_3 = (int)((4f / 3 * 100) + 0.5f);
        const int commonAspectRatio_16_9 = (int)(16f / 9 * 100);
        if (currentAspectRatio == commonAspectRatio_4_3)
        {
            aspectRatio = AspectRatio._4_3;
            // At 4:3 the game area is 0.75 of the screen height, leaving 0.25; placing it at 0.15
            // gives the bottom 60% of the spare space, the same 216:144 split used for BottomSpace
            // and TopSpace below.
            GameScreenRect.y = (height * 0.15f);
        }
        else if (currentAspectRatio == commonAspectRatio_16_9)
        {
            aspectRatio = AspectRatio._16_9;
            GameScreenRect.y = (height / 2.0f - GameScreenRect.height / 2.0f);
        }
        else
        {
            aspectRatio = AspectRatio.Other;
            GameScreenRect.y = (height / 2.0f - GameScreenRect.height / 2.0f);
        }

        Debug.LogFormat("[MAUResolutionManager] Change Resolution: {0}x{1} Aspect: {2}", width, height, aspectRatio.ToString());

        // The reference width stays fixed and the reference height follows the real aspect, e.g.
        // at 4:3 it is 0.75 times the reference width.
        WholeScreenReferenceResolution = new Vector2 (MAUConstants.REFERENCE_RESOLUTION_WIDTH, MAUConstants.REFERENCE_RESOLUTION_WIDTH / customAspectRatio);
        BottomSpace = aspectRatio != AspectRatio._4_3 ? (WholeScreenReferenceResolution.y - MAUConstants.REFERENCE_RESOLUTION_HEIGHT) * 0.5f : 216;
        TopSpace = aspectRatio != AspectRatio._4_3 ? (WholeScreenReferenceResolution.y - MAUConstants.REFERENCE_RESOLUTION_HEIGHT) * 0.5f : 144;
        // Only 4:3 has uneven margins: 216 - 144 = 72 extra bottom space, half of it 36.
        ExtraBottomSpace = (aspectRatio != AspectRatio._4_3) ? 0 : (int)(BottomSpace - TopSpace);
        HalfExtraBottomSpace = (aspectRatio != AspectRatio._4_3) ? 0 : (int)(ExtraBottomSpace * 0.5f);

        // Mathf.Clamp returns the minimum when it exceeds the value, so this keeps the safe zone
        // top at least 32 below the reference height even when BottomSpace is larger than 214.
        MAUViewportManager.Instance.ViewportsPositionSafeZone.yMax = MAUConstants.REFERENCE_RESOLUTION_HEIGHT - Mathf.Clamp(246 - BottomSpace, 32, 246 - BottomSpace);

        // Stays null when there is no main camera; otherwise it holds the normalized rect read
        // after the new pixel rect was applied.
        Rect? prevCameraRect = null;
        if (Camera.main != null)
        {
            Camera.main.pixelRect = GameScreenRect;
            prevCameraRect = Camera.main.rect;
        }

        aspectRatioFromReferenceResolution = new Vector2(WholeScreenReferenceResolution.x / MAUConstants.REFERENCE_RESOLUTION_WIDTH, WholeScreenReferenceResolution.y / MAUConstants.REFERENCE_RESOLUTION_HEIGHT);

        aspectRatioFromCurrentResolutionToReference = new Vector2(MAUConstants.REFERENCE_RESOLUTION_WIDTH / WholeScreenReferenceResolution.x, MAUConstants.REFERENCE_RESOLUTION_HEIGHT / WholeScreenReferenceResolution.y);

        // Input is marked dirty so it picks up the new scale values computed above.
        MAUInput.SetDirty();

        MAUMessaging.Send(GameEvent.ResolutionChange, prevCameraRect, GameScreenRect, aspectRatio);
    }

	/// <summary>
	/// Deprecated
	/// </summary>
    private void OnLevelWasLoaded(int level)
    {
        Camera.main.pixelRect = GameScreenRect;
    }

    /// <summary>
    /// Gets the position and fit it in the screen.
    /// </summary>
    /// <returns>The calc final screen position.</returns>
    /// <param name="_vPos">V position.</param>
    public static Vector3 GetCalcFinalScreenPosition(Vector3 _vPos)
    {
        Vector3 screenPos = MAUWorld.Instance.GetLogicCamera().WorldToScreenPoint(_vPos);
        screenPos.x = screenPos.x * MAUConstants.REFERENCE_RESOLUTION_WIDTH / Screen.width;
        // Y is scaled to the reference height and shifted by BottomSpace so that 0 is the bottom
        // of the usable content.
        screenPos.y = screenPos.y * WholeScreenReferenceResolution.y / Screen.height - BottomSpace;

        return screenPos;
    }

    /// <summary>
    /// Transforms the mouse position to the top left corner
    /// </summary>
    /// <returns>The mouse position from top left.</returns>
    public static Vector3 GetMousePositionFromTopLeft()
    {
        // Y is flipped against the game area height, not the full screen height.
        float mousePosY = GameScreenRect.height - MAUInput.mousePosition.y;

        return new Vector3(MAUInput.mousePosition.x, mousePosY, MAUInput.mousePosition.z);
    }

    /// <summary>
    /// Gets the mouse position compensating the resolution changes
    /// </summary>
    /// <returns>The mouse position using reference resolution.</returns>
    public static Vector3 GetMousePositionUsingReferenceResolution()
    {
        return new Vector3(MAUInput.mousePosition.x * MAUConstants.REFERENCE_RESOLUTION_WIDTH / Screen.width, MAUInput.mousePosition.y * WholeScreenReferenceResolution.y / Screen.height, MAUInput.mousePosition.z);
    }

    /// <summary>
    /// Gets the mouse position from top left compensating the resolution changes
    /// </summary>
    /// <returns>The mouse position from top left using reference resolution.</returns>
    public static Vector3 GetMousePositionFromTopLeftUsingReferenceResolution()
    {
        float mousePosY = GameScreenRect.height - MAUInput.mousePosition.y;
        return GetPointUsingReferenceResolution(new Vector3(MAUInput.mousePosition.x, mousePosY, MAUInput.mousePosition.z));
    }

    /// <summary>
    /// Gets the point.
    /// </summary>
    /// <returns>The point using reference resolution.</returns>
    /// <param name="point">Point.</param>
    public static Vector3 GetPointUsingReferenceResolution(Vector3 point)
    {
        return new Vector3(point.x * MAUConstants.REFERENCE_RESOLUTION_WIDTH / Screen.width, point.y * WholeScreenReferenceResolution.y / Screen.height, point.z);
    }

    /// <summary>
    /// Gets the rect's position and size using reference resolution
    /// </summary>
    /// <returns>The rect using reference resolution.</returns>
    /// <param name="rect">Rect.</param>
    public static Rect GetRectUsingReferenceResolution(Rect rect)
    {
		// Like GetCalcFinalScreenPosition, only the y position is shifted by BottomSpace; the size
		// is only scaled.
		return new Rect(rect.x * MAUConstants.REFERENCE_RESOLUTION_WIDTH / Screen.width, (rect.y * WholeScreenReferenceResolution.y / Screen.height) - BottomSpace, rect.width * MAUConstants.REFERENCE_RESOLUTION_WIDTH / Screen.width, rect.height * WholeScreenReferenceResolution.y / Screen.height);
    }
}
