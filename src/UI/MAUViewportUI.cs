/*
 * Draws on-screen frames around 3D viewports and keeps them sized to each viewport camera. Show
 * clones a template frame and sizes it through UpdateFrameSize. Depending on the viewport's type
 * and settings, it then opens the tip, the hotspots and the buttons controllers. UpdateFrameSize
 * maps the camera's pixel rect to the reference resolution, pads it, and reshapes one radial veil
 * that every frame shares, so the last frame updated decides the veil. A listener registered in
 * Start and removed in OnDestroy recenters this panel vertically when the resolution changes.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;


/// <summary>
/// Pairs a cloned frame with the camera whose pixelRect sets its size and position.
/// </summary>
public class ViewportFrame
{
    public RectTransform rect;
    public Camera camera;
}

public class MAUViewportUI : MonoBehaviour
{
    public RectTransform rectFrame;
    public Vector3 frameOffset;

	public MAUViewportTip ViewportTip;

    public MAUUIHotspotsController HotspotsController;
    public MAUViewportButtonsController ViewportButtonsController;
	public MAUViewportButtonsController_Close ViewportButtonsControllerClose;

    public MAURadialVeil radialVeil;

    /// <summary>
    /// Padding added to the camera rect, in reference-resolution units.
    /// </summary>
    public float extraWidth = 32;
    public float extraHeight = 40;

    // Use this for initialization
    void Start ()
    {
        MAUMessaging.AddListener(GameEvent.ResolutionChange, OnResolutionChange);
        // Called once directly so the position is right before any event arrives.
        OnResolutionChange(GameEvent.ResolutionChange);
    }

    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.ResolutionChange, OnResolutionChange);
    }

    private bool OnResolutionChange(GameEvent gameEvent, params object[] param)
    {
        RectTransform rect = GetComponent<RectTransform>();
        // Y becomes half of BottomSpace minus TopSpace; for example, 100 and 40 give 30. X and z
        // are kept.
        rect.localPosition = new Vector3(rect.localPosition.x, (MAUResolutionManager.BottomSpace - MAUResolutionManager.TopSpace) * 0.5f, rect.localPosition.z);

        return false;
    }

    public ViewportFrame Show(MAUViewport3D viewport)
    {
        // La UI del viewport que está en primer plano está en coordenadas de la GUI y no es sensible a la escala del padre, por eso se le asigna scale (0,0)
        GameObject rec = (GameObject)Instantiate(rectFrame.gameObject, Vector3.zero, Quaternion.identity);
        rec.SetActive(true);
        rec.transform.SetParent(this.gameObject.transform);
        // The clone is now the last child, so childCount - 2 puts it just before the child that
        // was last before it.
        rec.transform.SetSiblingIndex(rec.transform.parent.childCount - 2);
        ViewportFrame f = new ViewportFrame();
        f.rect = rec.GetComponent<RectTransform>();
        // It stays hidden until UpdateFrameSize restores the scale for a frame that is large
        // enough.
        f.rect.localScale = Vector2.zero;
        f.camera = viewport.m_Camera;
        UpdateFrameSize(f);

		if (viewport.Type != Viewport3DType.Character)
        {
			MAUWorld.Instance.UIController.ViewportUI.ViewportTip.Show(viewport);
		}

		if(viewport.Type != Viewport3DType.Items)
		{
			MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Show(viewport,f);
		}

		if (viewport.CommonSettings != null && viewport.CommonSettings.IsCharacterViewport)
		{
			ViewportButtonsController.Show(viewport);
		}

        return f;
    }


    public void UpdateFrameSize(ViewportFrame viewport)
    {
        if (viewport != null)
        {
            Rect r = MAUResolutionManager.GetRectUsingReferenceResolution(viewport.camera.pixelRect);
            var size = r.size + new Vector2(this.extraWidth, this.extraHeight);
            viewport.rect.sizeDelta = size;
            viewport.rect.anchoredPosition = r.position + new Vector2(frameOffset.x, frameOffset.y);

            // Frames under 50 in either dimension collapse to zero scale; for example, a 10x30
            // camera rect plus the 32x40 padding gives 42x70, which is hidden.
            viewport.rect.localScale = (viewport.rect.sizeDelta.x >= 50 && viewport.rect.sizeDelta.y >= 50) ? Vector2.one : Vector2.zero;

            // Radial veil
            if(size.x > size.y)
            {
                this.radialVeil.rect.sizeDelta = new Vector2(size.x, size.x);
            }
            else if(size.y > size.x)
            {
                this.radialVeil.rect.sizeDelta = new Vector2(size.y, size.y);
            }
            else
            {
                this.radialVeil.rect.sizeDelta = size;
            }
            this.radialVeil.SetLimits(size.x/this.radialVeil.rect.sizeDelta.x, size.y/this.radialVeil.rect.sizeDelta.y);
            this.radialVeil.rect.anchoredPosition = r.position + new Vector2(frameOffset.x, frameOffset.y);
            this.radialVeil.rect.localScale = (viewport.rect.sizeDelta.x >= 50 && viewport.rect.sizeDelta.y >= 50) ? Vector2.one : Vector2.zero;
        }
    }
    /// <summary>
    /// Destroys only the frame's GameObject; the ViewportFrame instance itself is left as it is.
    /// </summary>
    public void DeleteFrame(ViewportFrame viewport)
    {
        if (viewport != null && viewport.rect != null)
        {
            Destroy(viewport.rect.gameObject);
        }
    }

    public void SetActive(ViewportFrame viewport, bool v)
    {
        if (viewport != null)
        {
            viewport.rect.gameObject.SetActive(v);
        }

    }
}
