// Acción que MAUHotspotManager.OpenHotspot lanza al abrir el hotspot que la lleva, salvo que espere al guión
public interface MAUIAction
{
    bool WaitForScript { get; }

    void OnAction();
}
