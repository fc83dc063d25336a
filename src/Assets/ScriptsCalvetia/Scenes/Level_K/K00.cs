using UnityEngine;

// Código común del bloque K
public class K00 : MonoBehaviour
{
    // El nivel acaba cuando Pauline ya ha dado a Mayhem los 3 dientes y la tableta (Conv_GiveItemToCharacter los deja en "Lost")
    public bool IsEndOfLevel()
    {
        return MAUSL.CheckIncidentState("K00_3Teeth", "Lost") && MAUSL.CheckIncidentState("K00_Tablet", "Lost");
    }
}
