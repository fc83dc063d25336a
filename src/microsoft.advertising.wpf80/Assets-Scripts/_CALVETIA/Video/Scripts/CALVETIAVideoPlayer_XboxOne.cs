using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(AudioSource))]
public class CALVETIAVideoPlayer_XboxOne : CALVETIAVideoPlayer
{
	
}
