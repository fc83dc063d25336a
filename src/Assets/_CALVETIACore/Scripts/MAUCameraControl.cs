using UnityEngine;

// Cámara lógica (la de la escena o la del viewport abierto): decide qué hotspot hay bajo el ratón
// y lleva el clic sobre un hotspot (o sobre el suelo) hasta el jugador, o abre el subhotspot del viewport, como hace MAUGamePad con el botón Accept
public class MAUCameraControl : MonoBehaviour
{
    private Camera m_CurrentCamera;

    public Camera CurrentCamera
    {
        get { return m_CurrentCamera; }
    }

    void Start()
    {
        MAUMessaging.AddListener(GameEvent.Click, OnClick, MAUMessaging.Priority.Lowest);
    }

    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.Click, OnClick);
    }

    public void SetCamera(Camera _camera)
    {
        m_CurrentCamera = _camera;
    }

    public void DisableCamera()
    {
        m_CurrentCamera = null;
    }

    // Sin física: el hotspot bajo el ratón es aquel cuya caja (BoxCollider activo) proyectada en pantalla
    // contiene el ratón; si hay varios, el más cercano a la cámara
    public void CheckHotspotsUnderMouse(out MAUHotspot _hotspot)
    {
        _hotspot = null;

        if (m_CurrentCamera == null)
        {
            return;
        }

        Vector3 mousePosition = MAUResolutionManager.GetMousePositionUsingReferenceResolution();
        mousePosition.y -= MAUResolutionManager.BottomSpace;
        float nearest = float.MaxValue;

        foreach (System.Collections.Generic.Dictionary<string, MAUHotspot> hotspots in MAUHotspotManager.Instance.HotspotsDictionary.Values)
        {
            foreach (MAUHotspot hotspot in hotspots.Values)
            {
                BoxCollider box = hotspot.m_Collider as BoxCollider;
                if (box == null || !hotspot.IsColliderEnabled || !hotspot.gameObject.activeInHierarchy)
                {
                    continue;
                }

                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = box.center + new Vector3(box.size.x * ((i & 1) - 0.5f), box.size.y * (((i >> 1) & 1) - 0.5f), box.size.z * (((i >> 2) & 1) - 0.5f));
                    Vector3 screen = MAUResolutionManager.GetCalcFinalScreenPosition(hotspot.transform.TransformPoint(corner));
                    min = new Vector3(Mathf.Min(min.x, screen.x), Mathf.Min(min.y, screen.y), Mathf.Min(min.z, screen.z));
                    max = new Vector3(Mathf.Max(max.x, screen.x), Mathf.Max(max.y, screen.y), Mathf.Max(max.z, screen.z));
                }

                if (min.z > 0 && min.z < nearest
                    && mousePosition.x >= min.x && mousePosition.x <= max.x && mousePosition.y >= min.y && mousePosition.y <= max.y)
                {
                    nearest = min.z;
                    _hotspot = hotspot;
                }
            }
        }
    }

    // Sin física: el punto del suelo bajo el ratón es donde el rayo de la cámara corta la cara superior de la caja
    // (BoxCollider) de un objeto con la etiqueta "Floor"; si hay varios, el más cercano a la cámara
    public bool CheckFloorUnderMouse(out Vector3 _point)
    {
        _point = Vector3.zero;

        if (m_CurrentCamera == null)
        {
            return false;
        }

        Ray ray = m_CurrentCamera.ScreenPointToRay(MAUInput.mousePosition);
        float nearest = float.MaxValue;

        foreach (GameObject floor in GameObject.FindGameObjectsWithTag("Floor"))
        {
            BoxCollider box = floor.GetComponent<BoxCollider>();
            if (box == null || !box.enabled)
            {
                continue;
            }

            Vector3 origin = floor.transform.InverseTransformPoint(ray.origin);
            Vector3 direction = floor.transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
            float distance = direction.y < 0 ? (box.center.y + box.size.y * 0.5f - origin.y) / direction.y : -1;
            Vector3 local = origin + direction * distance;

            if (distance > 0 && distance < nearest
                && Mathf.Abs(local.x - box.center.x) <= box.size.x * 0.5f && Mathf.Abs(local.z - box.center.z) <= box.size.z * 0.5f)
            {
                nearest = distance;
                _point = floor.transform.TransformPoint(local);
            }
        }

        return nearest < float.MaxValue;
    }

    bool OnClick(GameEvent gameEvent, params object[] param)
    {
        if (MAUDialogManager.Instance.IsShowingDialog
            || MAUWorld.Instance.UIController.IsStoryBoardOpened
            || MAUWorld.Instance.UIController.MenuWindowManager.IsShowing
            || MAUWorld.Instance.UIController.Cursor.currentFocusedUIGameObject != null)
        {
            return false;
        }

        MAUHotspot hotspot = null;
        // En un viewport abierto, como Accept con el mando: se abre el subhotspot enfocado que hay bajo el ratón
        if (MAUViewportManager.Instance.CurrentViewport != null)
        {
            CheckHotspotsUnderMouse(out hotspot);
            if (hotspot == null || !hotspot.IsSubHotspot || !hotspot.IsFocused)
            {
                return false;
            }

            MAUHotspotManager.Instance.OpenHotspot(hotspot, true);
            return true;
        }

        // Igual que MAUCursor: primero las zonas (MAUHotZone), después las cajas de los hotspots
        MAUMessaging.Send(GameEvent.CheckHotspotUnderCursor, null);
        if (MAUHotspotManager.Instance.CurrentHotspotUnderCursor != null)
        {
            hotspot = MAUHotspotManager.Instance.CurrentHotspotUnderCursor;
            MAUHotspotManager.Instance.CurrentHotspotUnderCursor = null;
        }
        else
        {
            CheckHotspotsUnderMouse(out hotspot);
        }

        // Un clic en el suelo lleva al jugador hasta ese punto; el doble clic le llega a MAUPlayer como GameEvent.DoubleClick
        if (hotspot == null)
        {
            Vector3 point;
            if (MAUWorld.Instance.CurrentPlayer == null || MAUWorld.Instance.CurrentPlayer.IsStatic || !CheckFloorUnderMouse(out point))
            {
                return false;
            }

            MAUWorld.Instance.CurrentPlayer.MoveTo(point);
            return true;
        }

        if (hotspot.m_callbackOnClick != null && hotspot.m_onClickSendMessage != null)
        {
            hotspot.m_callbackOnClick.SendMessage(hotspot.m_onClickSendMessage, hotspot);
        }

        if (MAUWorld.Instance.CurrentPlayer == null || MAUWorld.Instance.CurrentPlayer.IsStatic)
        {
            MAUHotspotManager.Instance.OpenHotspot(hotspot, true);
        }
        else
        {
            MAUWorld.Instance.CurrentPlayer.GoToHotspot(hotspot);
        }

        return true;
    }
}
