/*
 * Viewport contract: current and original screen rectangle plus scale, the Unity objects behind it
 * (GameObject, camera, final render texture), state and display flags, some of them writable, and
 * calls to open, close, move it on screen and search its subhotspots again.
 */
using UnityEngine;

// Interfaz común de los viewports (MAUViewport3D, MAUViewport2D) tal como la usa MAUViewportManager
public interface MAUIViewport
{
	string Name { get; }
	float CloseTime { get; }
	Texture FinalRenderTexture { get; }

	int X { get; }
	int Y { get; }
	int Width { get; }
	int Height { get; }
	int OriginalX { get; }
	int OriginalY { get; }
	int OriginalWidth { get; }
	int OriginalHeight { get; }
	float Scale { get; }

	GameObject UnityGameObject { get; }
	Camera ViewportCamera { get; }
	bool IsFullScreen { get; }
	bool Overlap { get; }
	bool AvoidAutoclose { get; set; }
	bool AlwaysShowInventory { get; set; }
	UIElementState State { get; }
	bool IsClosingViewport { get; set; }
	MAUVideoPlayer OverlapedVideo { get; set; }
	bool ForceOpenFromCenter { get; }

	void OnOpen(bool fromCenter, bool animate);
	void OnClose(bool animate);
	void SetScreenPosition(int _iX, int _iY);
	void RefindSubhotspots(bool includeInactive);
}
