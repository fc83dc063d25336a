/*
 * Preload borrows a player from MAUVideoManager, checks that the MP4 exists and starts loading.
 * Once loaded, the video plays if the viewport is showing; otherwise OnOpen plays it later. The
 * viewport keeps its own VideoState and sends VideoStateChange on each change. Every ending
 * (natural, Stop or Skip) goes through OnFinishedVideo, which may close the viewport, and Unload
 * returns the player to the pool.
 */
using UnityEngine;

// Viewport que reproduce un vídeo con un MAUVideoPlayer de MAUVideoManager: a pantalla completa o en su propio marco
public class MAUViewportVideo : MAUViewport3D
{
	public delegate void OnVideoEnds();

	public OnVideoEnds onVideoEnds;
	public MAUVideoPlayer videoPlayer;
	public string hotspotName = string.Empty;
	public bool m_AutoClose = true;
	public bool AllowSkip = true;

	private string m_VideoName;
	private VideoState m_VideoState = VideoState.NotLoaded;

	public string VideoName
	{
		// Falls back to the GameObject name when no video name has been set.
		get { return string.IsNullOrEmpty(m_VideoName) ? gameObject.name : m_VideoName; }
	}

	public VideoState VideoState
	{
		get { return m_VideoState; }
	}

	public float CameraDepth
	{
		set { videoPlayer.Depth = value; }
	}

	public float CurrentTime
	{
		// Works only when the pooled player is a MAUVideoPlayer_AVPro; any other type throws
		// InvalidCastException.
		get { return ((MAUVideoPlayer_AVPro)videoPlayer).currentTime; }
	}

	public bool LoadVideoFullScreenVideo(string _strVideo)
	{
		m_VideoName = _strVideo;
		m_IsFullScreen = true;
		m_Width = MAUConstants.REFERENCE_RESOLUTION_WIDTH;
		m_Height = MAUConstants.REFERENCE_RESOLUTION_HEIGHT;
		disableOnStart = false;
		// Passes this viewport's own hotspotName field as the hotspot name.
		return Preload(hotspotName, null);
	}

	public bool Preload(string _strHotspotName, MAUVideoPlayer.OnVideoLoaded _onVideoLoaded)
	{
		if (videoPlayer == null)
		{
			// A player is borrowed only if none is held yet. The method returns false when the
			// pool has no free player.
			videoPlayer = MAUWorld.Instance.VideoManager.Get(IsFullScreen);
			if (videoPlayer == null)
			{
				return false;
			}
		}

		// Sin fichero el reproductor se quedaría cargando para siempre
		if (!System.IO.File.Exists(videoPlayer.GetFullPath(VideoName, "MP4")))
		{
			Debug.LogError("[MAUViewportVideo] No se encuentra el video " + VideoName);
			Unload();
			return false;
		}

		if (IsFullScreen)
		{
			// In full screen the viewport adopts the player's camera and leaves referenceViewport
			// null, so the player sizes itself against the Veil camera. Otherwise the player
			// follows this viewport's camera rect.
			m_Camera = videoPlayer.GetCamera();
		}
		else
		{
			videoPlayer.referenceViewport = this;
		}

		videoPlayer.onVideoFinished = OnFinishedVideo;
		SetVideoState(VideoState.Loading);
		// Returns true once loading has started. The outcome arrives later in the callback, which
		// plays the video only if the viewport is Showing or Visible at that moment.
		videoPlayer.LoadFromStreamingAssetsSync(VideoName, MAUConstants.REFERENCE_RESOLUTION_WIDTH, MAUConstants.REFERENCE_RESOLUTION_HEIGHT, delegate(bool success)
		{
			SetVideoState(VideoState.Loaded);
			if (m_State == UIElementState.Showing || m_State == UIElementState.Visible)
			{
				videoPlayer.Play();
			}
			if (_onVideoLoaded != null)
			{
				_onVideoLoaded(success);
			}
		}, _strHotspotName);

		return true;
	}

	public override void Update()
	{
		base.Update();

		// Promotes Loaded to Playing once the player's WaitForBuffering has marked it Playing.
		if (m_VideoState == VideoState.Loaded && videoPlayer.m_videoState == VideoState.Playing)
		{
			SetVideoState(VideoState.Playing);
		}
	}

	public override void OnOpen(bool fromCenter, bool animate = true)
	{
		// Full-screen viewports skip the base opening and are marked Visible at once.
		if (IsFullScreen)
		{
			m_State = UIElementState.Visible;
		}
		else
		{
			base.OnOpen(fromCenter, animate);
		}

		if (m_VideoState == VideoState.NotLoaded)
		{
			Preload(hotspotName, null);
		}
		else if (m_VideoState == VideoState.Loaded)
		{
			videoPlayer.Play();
		}
	}

	public override void OnClose(bool animate)
	{
		if (IsFullScreen)
		{
			m_State = UIElementState.Hidden;
			gameObject.SetActive(false);
		}
		else
		{
			base.OnClose(animate);
		}
	}

	public void Pause()
	{
		videoPlayer.Pause();
		SetVideoState(VideoState.Paused);
	}

	public void Resume()
	{
		videoPlayer.Resume();
		SetVideoState(VideoState.Playing);
	}

	// Parar o saltar el vídeo lo termina ya (End, onVideoEnds), aunque el reproductor se libere en este mismo frame
	public void Stop()
	{
		if (m_VideoState == VideoState.Playing || m_VideoState == VideoState.Paused)
		{
			// The player's callback is cleared first; otherwise the player's Update would call
			// OnFinishedVideo a second time on the frame after Stop.
			videoPlayer.onVideoFinished = null;
			videoPlayer.Stop();
			OnFinishedVideo();
		}
	}

	public void Skip()
	{
		if (m_VideoState == VideoState.Playing || m_VideoState == VideoState.Paused)
		{
			videoPlayer.onVideoFinished = null;
			videoPlayer.Skip();
			OnFinishedVideo();
		}
	}

	public void Unload()
	{
		if (videoPlayer != null)
		{
			MAUWorld.Instance.VideoManager.Release(videoPlayer);
			videoPlayer = null;
		}
		SetVideoState(VideoState.NotLoaded);
	}

	public void OnFinishedVideo()
	{
		SetVideoState(VideoState.End);

		if (onVideoEnds != null)
		{
			onVideoEnds();
		}

		// Closes only when auto-close is on, AvoidAutoclose is false, and the viewport is not
		// already hidden.
		if (m_AutoClose && !AvoidAutoclose && m_State != UIElementState.Hidden)
		{
			MAUViewportManager.Instance.CloseViewport(this);
		}
	}

	private void SetVideoState(VideoState _state)
	{
		// VideoStateChange is sent only on a real change, so setting the same state again sends
		// nothing.
		if (m_VideoState != _state)
		{
			m_VideoState = _state;
			MAUMessaging.Send(GameEvent.VideoStateChange, this);
		}
	}
}
