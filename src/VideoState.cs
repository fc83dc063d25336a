// Estado de un vídeo
public enum VideoState
{
	/// <summary>
	/// Values follow declaration order from 0; inserting a member shifts those after it.
	/// </summary>
	NotLoaded,
	Loading,
	Loaded,
	Playing,
	Paused,
	Stopped,
	End
}
