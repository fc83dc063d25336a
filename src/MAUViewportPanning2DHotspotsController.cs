/*
 * Focuses the hotspot whose pan zone contains the panning content's position, but only while this
 * viewport is the manager's current one by name. Each frame, EnableDisableHotspots takes the first
 * active hotspot in array order whose limits enclose the position, focuses it and unfocuses the
 * one focused before; when no zone matches, the last focused hotspot is unfocused. Enabling the
 * component unfocuses hotspots and warns about reversed limits.
 */
using UnityEngine;

public class MAUViewportPanning2DHotspotsController : MonoBehaviour
{
	
	public Panning2DHotspot[] hotspots;
	
	private MAUViewport3D viewport;
	private MAUViewportPanning2DController panningController;
	private MAUHotspot lastFocused;
	
	private void Awake() {
		viewport = GetComponent<MAUViewport3D>();
		panningController = GetComponent<MAUViewportPanning2DController>();
	}
	
	private void Update() {
		if ( MAUViewportManager.Instance != null && MAUViewportManager.Instance.CurrentViewport != null && MAUViewportManager.Instance.CurrentViewport.Name == viewport.Name ) {
			EnableDisableHotspots();
		}
	}
	
	private void OnEnable() {
		lastFocused = null;
		for ( int i = 0; i < hotspots.Length; i++ ) {
			if ( hotspots[i].hotspot != null && hotspots[i].hotspot.IsFocused ) {
				hotspots[i].hotspot.OnUnfocus();
			}
			// Zones are tested as right ≤ x ≤ left and top ≤ y ≤ bottom, so a left limit below the
			// right one gives a zone that never matches.
			if ( hotspots[i].leftLimit < hotspots[i].rightLimit ) {
				Debug.LogWarning( "[MAUViewportPanning2DHotspotsController] El eje horizontal tiene invertidos sus valores en el HS '" + hotspots[i].hotspot.name + "'" );
			}
			if ( hotspots[i].bottomLimit < hotspots[i].topLimit ) {
				Debug.LogWarning( "[MAUViewportPanning2DHotspotsController] El eje vertical tiene invertidos sus valores en el HS '" + hotspots[i].hotspot.name + "'" );
			}
		}
	}
	
	private void EnableDisableHotspots() {
		Panning2DHotspot hs;
		bool isHotspotZone = false;
		for ( int i = 0; i < hotspots.Length; i++ ) {
			if ( hotspots[i].hotspot != null && hotspots[i].hotspot.gameObject.activeInHierarchy ) {
				hs = hotspots[i];
				// An already focused hotspot is left as is, and the break stops later overlapping
				// zones from being tested.
				if ( hs.leftLimit >= panningController.ContentPosition.x && hs.rightLimit <= panningController.ContentPosition.x && 
				    hs.bottomLimit >= panningController.ContentPosition.y && hs.topLimit <= panningController.ContentPosition.y ) {
					isHotspotZone = true;
					if ( !hs.hotspot.IsFocused ) {
						if ( lastFocused != null ) {
							lastFocused.OnUnfocus();
							Debug.Log( "[MAUViewportPanning2DHotspotsController] Unfocus: " + lastFocused.name );
						}
						hs.hotspot.OnFocus();
						Debug.Log( "[MAUViewportPanning2DHotspotsController] Focus: " + hs.hotspot.name );
						lastFocused = hs.hotspot;
					}
					break;
				}
			}
		}
		if ( !isHotspotZone && lastFocused != null ) {
			lastFocused.OnUnfocus();
			Debug.Log( "[MAUViewportPanning2DHotspotsController] Unfocus: " + lastFocused.name );
			lastFocused = null;
		}
	}
	
}

[System.Serializable]
public class Panning2DHotspot
{
	public MAUHotspot hotspot;
	/// <summary>
	/// Defaults describe the square from -2 to 2 on both axes, matching the panning controller's
	/// default limits.
	/// </summary>
	public float leftLimit = 2f;
	public float bottomLimit = 2f;
	public float rightLimit = -2f;
	public float topLimit = -2f;
}
