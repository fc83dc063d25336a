// Estado de un MAUInterfaceButton
public enum InterfaceButtonState
{
	Off,
	GoingOn,
	On,
	GoingOff
}
