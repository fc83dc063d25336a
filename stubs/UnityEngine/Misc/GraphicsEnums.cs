// Stand-in for Unity: the texture, camera and space enums src/ uses.
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public enum FilterMode
	{
		Point,
		Bilinear
	}

	public enum RenderTextureFormat
	{
		ARGB32
	}

	public enum ScaleMode
	{
		StretchToFill,
		ScaleToFit = 2
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Color = 2
	}

	public enum Space
	{
		World,
		Self
	}
}
