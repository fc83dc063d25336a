using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class CALVETIAVideoPlayer_Mobile : CALVETIAVideoPlayer
{

}
