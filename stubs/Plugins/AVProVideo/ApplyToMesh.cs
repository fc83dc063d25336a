// Stands in for AVPro Video's ApplyToMesh: holds the mesh the video would be drawn on (nothing is drawn here).
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	public class ApplyToMesh : MonoBehaviour
	{
		public Renderer _mesh;
	}
}
