// Stand-in for Unity: UnityEngine.LayerMask (Unity's built-in layers, then the project's user layers from 8).
using System;

namespace UnityEngine
{
	/// <summary>
	/// It holds no value and has no int conversion, unlike Unity's LayerMask.
	/// </summary>
	public struct LayerMask
	{
		static readonly string[] s_Layers = new string[]
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Hotspot", "Characters", "ViewportRenderizable", "Ingame UI"
		};

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return Array.IndexOf(s_Layers, layerName);
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1) mask |= 1 << layer;
			}
			return mask;
		}
	}
}
