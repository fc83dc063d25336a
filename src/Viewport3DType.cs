// Tipo de viewport 3D
public enum Viewport3DType
{
	Basic,
	Items,
	Character,
	Panning2D,
	StaticImage,
	CameraPathHorizontal,
	CameraPathVertical
}
