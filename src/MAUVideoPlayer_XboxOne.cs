/*
 * An empty MAUVideoPlayer subclass that inherits all playback behavior from the base class.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(AudioSource))]
public class MAUVideoPlayer_XboxOne : MAUVideoPlayer
{
	
}
