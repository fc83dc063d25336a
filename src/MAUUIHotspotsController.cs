/*
 * Lays out one icon for each visible subhotspot of a 3D viewport, over that viewport's frame. Show
 * sizes the rect to the viewport's dimensions scaled to the reference resolution. It places the
 * rect at the frame position plus Offset and clones the inactive template once per hotspot. Hide
 * destroys the clones and drops the viewport. While a viewport is held, Update keeps the rect
 * following the frame during the Shown and Hidding states, and HotspotUIOffset mirrors the latest
 * anchored position. Both Show and Hide check the showing flag, so a repeated call does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MAUUIHotspotsController : MonoBehaviour {
    private bool _isShowing = false;
    public bool IsShowing { get { return _isShowing; } }
    public GameObject m_UIHotspotTemplate;

    public RectTransform rect;
    public Vector2 Offset;

    private MAUViewport3D viewport;
    private List<MAUHotspotUI> m_UIHotspotIcons = new List<MAUHotspotUI>();
    public Vector3 HotspotUIOffset;

    private void Start() {
        rect = GetComponent<RectTransform>();
        m_UIHotspotTemplate.SetActive(false);
    }

    public void Hide() {
        if (!_isShowing) return;
        _isShowing = false;
        foreach (var item in m_UIHotspotIcons) {
            if (item.gameObject != null) {
                // A gamepad prompt may be parented to an icon, so it is moved back under the
                // gamepad UI, repositioned and hidden before the icon is destroyed with its
                // children.
                if(MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.parent == item.gameObject.transform){
                    MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.SetParent(MAUWorld.Instance.UIController.GamePadUI.transform);
                    MAUWorld.Instance.UIController.GamePadUI.MiniA.SetPosition(new Vector2(0, -100));
                    MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(false);

                }
                Destroy(item.gameObject);

            }
        }
        m_UIHotspotIcons.Clear();
        viewport = null;
    }

    public void Show(MAUViewport3D _viewport, ViewportFrame vpFrame = null) {
        if (_isShowing)
            return;
        viewport = _viewport;
        if (viewport == null)
            return;
        var subhotspot = viewport.Subhotspots;
        // Returning here leaves _isShowing false but keeps viewport assigned, so Update still
        // moves the rect with the frame.
        if (subhotspot == null || subhotspot.Count == 0)
            return;

        Vector3 pos = MAUResolutionManager.GetPointUsingReferenceResolution(new Vector3(viewport.Width, viewport.Height));
        rect.SetWidth(pos.x);
        rect.SetHeight(pos.y);
        ViewportFrame viewportFrame = vpFrame == null ? viewport.GetViewportFrame() : vpFrame;
        if (viewportFrame != null) {
            rect.anchoredPosition = viewportFrame.rect.anchoredPosition + Offset;
        }
        HotspotUIOffset = rect.anchoredPosition;
        // The template is enabled only while cloning so that clones start active, then disabled
        // again afterwards.
        m_UIHotspotTemplate.SetActive(true);
        foreach (MAUHotspot hotspot in subhotspot) {
            if (hotspot == null)
                continue;
            if (hotspot.IsHiddenOnUI)
                continue;
            GameObject obj = Instantiate(m_UIHotspotTemplate, Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.SetParent(transform);
            obj.name = hotspot.FullName;
            MAUHotspotUI newUIHotspot = obj.GetComponent<MAUHotspotUI>();
            newUIHotspot.Configure(hotspot);
            m_UIHotspotIcons.Add(newUIHotspot);
        }

        _isShowing = true;
        m_UIHotspotTemplate.SetActive(false);
    }

    private void Update() {
        if (viewport != null) {
            if (viewport.State == UIElementState.Shown || viewport.State == UIElementState.Hidding) {
                ViewportFrame viewportFrame = viewport.GetViewportFrame();
                if (viewportFrame != null) {
                    rect.anchoredPosition = viewportFrame.rect.anchoredPosition + Offset;
                }
                HotspotUIOffset = rect.anchoredPosition;
            }
        }
    }
    /// <summary>
    /// Removes only the first icon bound to the given hotspot; if none matches, nothing happens.
    /// </summary>
    public void RemoveUIHotspot(MAUHotspot hotspot) {
        MAUHotspotUI tmp = null;
        foreach (var item in m_UIHotspotIcons) {
            if (item.Hotspot == hotspot) {
                tmp = item;
                break;
            }
        }
        if (tmp != null) {
            m_UIHotspotIcons.Remove(tmp);
            Destroy(tmp.gameObject);
        }
    }

}
