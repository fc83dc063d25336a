/*
 * Manages the 3D objects shown in an item viewport. Add3DItem builds one hidden child per item
 * name, either from a Resources prefab or as an empty object marked as a video item, and
 * Open3DItem shows one of them at a time. Opening an item sets up the attached MAUViewport3D:
 * either for drag rotation through Move or for video playback. It also picks the camera and
 * lights, collects sub-hotspots, and can open the viewport and the item's hotspot. Message
 * listeners destroy all items when the inventory is cleared and release the video player once this
 * viewport's close animation ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MAUInventoryItemViewer : MonoBehaviour
{
	/// <summary>
	/// Switched on or off together; turned off when the shown item has lights of its own.
	/// </summary>
	public Light[] m_ViewerLights;
	/// <summary>
	/// Multiplier applied when Move converts a drag into degrees.
	/// </summary>
	public float m_RotationSpeed = 1.0f;

	/// <summary>
	/// Camera currently used to draw the item; set through ReplaceViewerCamera.
	/// </summary>
	private Camera m_CurrentViewerCamera = null;
	/// <summary>
	/// The viewport's own camera, kept as the fallback for items that have no camera.
	/// </summary>
	private Camera m_ViewerCamera = null;

	/// <summary>
	/// Items by name; each is a child of this object and stays inactive unless it is being shown.
	/// </summary>
	private Dictionary<string, GameObject> m_vItems = new Dictionary<string, GameObject>();
	private GameObject m_CurrentItem = null;

	/// <summary>
	/// Set on each open; info items are not rotated by dragging.
	/// </summary>
	private bool m_bIsInfoItem = false;

    MAUViewport3D viewport;


    public GameObject CurrentItem { get { return m_CurrentItem; } }
    public Camera CurrentCamera { get { return m_CurrentViewerCamera; } }

    public MAUViewport3D Viewport
    {
        get
        {
            // Looked up on first use; Awake reads the property first, so the field is already set
            // when Open3DItem uses it directly.
            if (viewport == null)
            {
                viewport = GetComponent<MAUViewport3D>();
            }
            return viewport;
        }
    }

	void Awake()
	{
		// Dragging in the viewport rotates the current item.
		Viewport.MoveContent = Move;
        Viewport.Type = Viewport3DType.Items;

		m_ViewerCamera = Viewport.ViewportCamera;
		ReplaceViewerCamera(m_ViewerCamera);

		MAUMessaging.AddListener(GameEvent.ClearInventory, OnClearInventory);

        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds);
    }

	void OnDestroy()
	{
		MAUMessaging.RemoveListener(GameEvent.ClearInventory, OnClearInventory);

        MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds);
    }

	bool OnClearInventory(GameEvent gameEvent, params object[] param)
	{
		// Destroys every built item and empties the map, so Add3DItem can build them again.
		foreach (KeyValuePair<string, GameObject> kvpair in m_vItems)
		{
			GameObject.Destroy(kvpair.Value);
		}
		m_vItems.Clear();
		return false;
	}

    /// <summary>
    /// Player for the current video item; released when the viewport's close animation ends.
    /// </summary>
    MAUVideoPlayer videoPlayer;

    void Move(Vector3 delta)
    {
		if(!m_bIsInfoItem)
		{
            // A drag across the full width is 360 degrees times m_RotationSpeed; for example,
            // delta.x of 50 with Width 1000 at speed 1 gives 18 degrees.
            float horizontal_rot = delta.x * 360.0f / this.Viewport.Width * m_RotationSpeed;
            float vertical_rot = delta.y * 360.0f / this.Viewport.Height * m_RotationSpeed;

            // A horizontal drag turns the item around world Y (negated) and a vertical drag around
            // world Z; a current item must be set.
            this.m_CurrentItem.transform.Rotate(0.0f, - horizontal_rot, vertical_rot, Space.World);
        }
	}

    public void Add3DItem(string _strItemName)
    {
		// A name that has already been built is left untouched.
		if(m_vItems.ContainsKey(_strItemName))
		{
			return;
		}
		
		// A missing prefab is not treated as an error: an empty object is created and later marked
		// as a video item.
		UnityEngine.Object objOject = Resources.Load("3DItems/" + _strItemName);

        GameObject newItem = null;

		if(objOject != null)
		{
            newItem = Instantiate(objOject) as GameObject;
		}
		else
		{
            newItem = new GameObject();
        }

        if (newItem != null)
        {
            newItem.transform.SetParent(this.gameObject.transform);
            newItem.transform.localPosition = Vector3.zero;
            newItem.name = _strItemName;

            MAUItemViewportInfo info = newItem.GetComponent<MAUItemViewportInfo>();
            if (info == null)
            {
                info = newItem.AddComponent<MAUItemViewportInfo>();
                // These defaults apply only when the object has no info component; a prefab's own
                // values are kept otherwise.
                info.IsVideo = objOject == null;
                info.CloseAfterDialogEnds = info.IsVideo;
                // The video name uses the first letter of the active scene; for example, scene
                // "A12Cellar" and item "Map" give "VA_Map".
                info.videoName = "V" + SceneManager.GetActiveScene().name[0] + "_" + _strItemName;
            }

            MAUHotspot menuInfoItemHotspot = newItem.GetComponent<MAUHotspot>();

            if (menuInfoItemHotspot == null)
            {
                menuInfoItemHotspot = newItem.AddComponent<MAUHotspot>();
            }

            // Marked even when the prefab already had the component.
            menuInfoItemHotspot.MarkAsItemHotspot();
            menuInfoItemHotspot.MarkAsDoNotDestroyOnLoad();

            GameObject hotSpotOnOpen = null;
            MAUHotspot[] arrayHotspots = newItem.GetComponentsInChildren<MAUHotspot>(true);
            foreach (MAUHotspot h in arrayHotspots)
            {
                // The first child hotspot whose name contains "OnOpen" is used.
                if (h.gameObject.name.Contains("OnOpen"))
                {
                    hotSpotOnOpen = h.gameObject;
                    break;
                }
            }

            if (hotSpotOnOpen == null)
            {
                // If none is found, one is created as a child of the item, parented to the item
                // hotspot and hidden on the UI.
                hotSpotOnOpen = new GameObject(newItem.name + "_OnOpen");
                hotSpotOnOpen.transform.SetParent(newItem.transform);

                MAUHotspot hotsopt = hotSpotOnOpen.AddComponent<MAUHotspot>();

                hotsopt.SetParentHotspot(menuInfoItemHotspot);
                hotsopt.MarkAsItemHotspot();
                hotsopt.MarkAsDoNotDestroyOnLoad();
                hotsopt.IsHiddenOnUI = true;
            }

            m_vItems.Add(_strItemName, newItem);

            // Queried again so the OnOpen hotspot created above is included; every hotspot is
            // marked and initialized before the object is hidden.
            arrayHotspots = newItem.GetComponentsInChildren<MAUHotspot>(true);
            foreach (MAUHotspot h in arrayHotspots)
            {
                h.MarkAsItemHotspot();
                h.MarkAsDoNotDestroyOnLoad();
                h.Initialize();
            }
            newItem.SetActive(false);

            // An existing incident is told the hotspot is disabled, to match the now inactive
            // object; otherwise an incident is created only when forced.
            if (MAUWorld.Instance.HasIncident(menuInfoItemHotspot.IncidentKey))
            {
                MAUIncidentHotspot incident = MAUWorld.Instance.GetIncident(menuInfoItemHotspot.IncidentKey) as MAUIncidentHotspot;
                incident.OnHotspotDisable();
            }
            else if(menuInfoItemHotspot.ForceCreateIncident)
            {
                 new MAUIncidentHotspot(menuInfoItemHotspot);            
            }
        }
        else
        {
            Debug.LogError("[MAUInventoryViewer][Open3DItem] ERROR! For some reason the object couldn't be instantiated: Resources/3DItems/" + _strItemName);
		}
	}

	public bool Open3DItem(string _strItemName, bool _bIsInfoItem, bool launchHotspot = true, bool fromCenter = false)
	{
		bool result = false;
		// The previous item is hidden even when the requested name is unknown; in that case
		// nothing is shown and false is returned.
		if(m_CurrentItem != null)
		{
			m_CurrentItem.SetActive(false);
		}

		if(m_vItems.ContainsKey(_strItemName))
		{
			m_CurrentItem = m_vItems[ _strItemName ];

			m_CurrentItem.SetActive(true);
			// Each open starts from the default orientation.
			m_CurrentItem.transform.localRotation = Quaternion.identity;
			m_bIsInfoItem = _bIsInfoItem;

            MAUItemViewportInfo info = m_CurrentItem.GetComponent<MAUItemViewportInfo>();
            if (info != null)
            {
                // The result comes from the item's info component; without that component it stays
                // false.
                result = info.OpenInventoryViewport;

                if(info.IsVideo)
                {
                    // Video items cannot be dragged and use the basic viewport type.
                    Viewport.MoveContent = null;
                    Viewport.Type = Viewport3DType.Basic;

                    videoPlayer = MAUWorld.Instance.VideoManager.Get();
                    // Played at depth 1 into this viewport without auto release;
                    // OnViewportCloseAnimationEnds releases the player.
                    videoPlayer.LoadAndPlayOverlaping(info.videoName, viewport, 1, false, OnInfoItemVideoEnds);
                }
                else
                {
                    Viewport.MoveContent = Move;
                    Viewport.Type = Viewport3DType.Items;

                    // Gets the local camera used to draw the item.
                    Camera localCamera = m_CurrentItem.GetComponentInChildren<Camera>(true);
                    if (localCamera == null)
                    {
                        // Items without their own camera use the viewport camera.
                        localCamera = m_ViewerCamera;
                    }

                    if (localCamera != null)
                    {
                        localCamera.enabled = true;
                        localCamera.pixelRect = new Rect(0, 0, 1, 1);

                        ReplaceViewerCamera(localCamera);
                    }

                    // Searches child lights. If there are child lights, disables viewer lights, enables them otherwise.
                    if (m_CurrentItem.GetComponentInChildren<Light>() != null)
                    {
                        EnableDisableViewerLights(false);
                    }
                    else
                    {
                        EnableDisableViewerLights(true);
                    }
                    // Rebuilt on every open; only active sub-hotspots are collected, because
                    // inactive children are left out of this search.
                    Viewport.Subhotspots = new List<MAUHotspot>();
                    
                    foreach (MAUHotspot hotspot in m_CurrentItem.GetComponentsInChildren<MAUHotspot>())
                    {
                        if (hotspot.IsSubHotspot)
                            Viewport.Subhotspots.Add(hotspot);
                    }

                    MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Show(Viewport);
                }
            }

			if(launchHotspot)
			{
				// The viewport is opened only when the item asks for it; the "<name>_Item" hotspot
				// is opened either way.
				if(result)
				{
					// Uses the camera chosen above for a 3D item.
					viewport.SetCamera(CurrentCamera);
					MAUViewportManager.Instance.OpenViewport(viewport, false, fromCenter, true);
				}
				
				MAUHotspotManager.Instance.OpenHotspot(_strItemName + "_Item");
            }
		}

		return result;
	}

	void OnInfoItemVideoEnds()
	{
		MAUMessaging.Send(GameEvent.InfoItemVideoEnds);
	}

	public void ReplaceViewerCamera(Camera _camera)
	{
		m_CurrentViewerCamera = _camera;
	}

	public void EnableDisableViewerLights(bool _bEnable)
	{
		foreach (Light viewerLight in m_ViewerLights)
		{
			viewerLight.enabled = _bEnable;
		}
	}

    bool OnViewportCloseAnimationEnds(GameEvent gameEvent, params object[] param)
    {
        if (param.Length > 0)
        {
            // The first parameter is taken to be the viewport that closed.
            MAUIViewport _viewport = (MAUIViewport)param[0];

            // Acts only for this viewer's viewport and only while a player is held; clearing the
            // field prevents a second release.
            if (_viewport == viewport && videoPlayer != null)
            {
                videoPlayer.Stop();
                MAUWorld.Instance.VideoManager.Release(videoPlayer);
                videoPlayer = null;
            }
        }

        return false;
    }
}
