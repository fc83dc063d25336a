/*
 * An empty MAUVideoPlayer subclass that inherits all playback behavior from the base class.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class MAUVideoPlayer_Mobile : MAUVideoPlayer
{

}
