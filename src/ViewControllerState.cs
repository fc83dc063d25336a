// Estado del arrastre del contenido de un viewport 3D
public enum ViewControllerState
{
	Idle,
	WaitingForDrag,
	Dragging,
	Releasing
}
