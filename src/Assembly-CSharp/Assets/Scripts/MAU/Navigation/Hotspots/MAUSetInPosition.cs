using UnityEngine;

// Marca un hotspot que el código coloca en su sitio: MAUHotspot.LoadFromDisk no le restaura la posición guardada
public class MAUSetInPosition : MonoBehaviour
{
}
