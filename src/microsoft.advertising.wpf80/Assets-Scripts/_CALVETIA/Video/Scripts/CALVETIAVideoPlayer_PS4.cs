using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class CALVETIAVideoPlayer_PS4 : CALVETIAVideoPlayer
{

}
