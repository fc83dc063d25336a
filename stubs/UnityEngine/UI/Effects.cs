// Stand-in for Unity: UnityEngine.UI.Shadow, Mask and GraphicRaycaster (hold their settings; nothing drawn or cast).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Shadow : UIBehaviour
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
		public bool useGraphicAlpha { get; set; } = true;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Mask : UIBehaviour
	{
	}

	public class GraphicRaycaster : UIBehaviour
	{
	}
}
