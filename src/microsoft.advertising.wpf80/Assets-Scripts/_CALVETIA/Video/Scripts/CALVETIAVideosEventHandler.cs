using UnityEngine;
public class CALVETIAVideosEventHandler : MonoBehaviour
{
}
