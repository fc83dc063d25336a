/*
 * Drives MAUVideoPlayer with an AVPro Video MediaPlayer. Loading opens the MP4 by absolute path
 * without autoplay, routes the MediaPlayer's events to OnVideoEvent, and waits for ReadyToPlay,
 * which moves m_videoState to Loaded. Decoder playback is tracked separately in m_internalState
 * (Started sets Playing, FinishedPlaying sets Stopped), and IsPlaying reads it, so the base
 * WaitForBuffering and Update follow the real decoder. Each transport method calls the base
 * version first for audio and state, then the MediaPlayer.
 */
using System.Collections;

using RenderHeads.Media.AVProVideo;

using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(AudioSource))]
public class MAUVideoPlayer_AVPro : MAUVideoPlayer
{
	public MediaPlayer mediaplayer;

	public override IEnumerator LoadFromStreamingAssets(string movieName, int width, int height, OnVideoLoaded onVideoLoaded = null, string hotspotName = "")
	{
		m_videoState = VideoState.Loading;

		bool success = false;

		refWidth = width;
		refHeight = height;
		m_movieName = movieName;
		m_hotspotName = hotspotName;

		Debug.Log("[MAUVideoPlayer]" + gameObject.name + " - LoadFromStreamingAssets: " + movieName);

		if (mediaplayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, GetFullPath(movieName, "MP4"), false))
		{
			success = true;

			mediaplayer.Control.SetLooping(Loop);

			// Earlier listeners are removed first; otherwise each reload of a pooled player would
			// add another handler.
			mediaplayer.Events.RemoveAllListeners();
			mediaplayer.Events.AddListener(OnVideoEvent);

			yield return StartCoroutine(LoadAudioStreamingAssets());

			// Waits with no time limit for ReadyToPlay. If the file cannot be opened, this block
			// is skipped, m_videoState stays Loading, and the callback receives false.
			while (m_videoState != VideoState.Loaded)
			{
				Debug.Log("[MAUVideoPlayer] " + gameObject.name + " - Loading: " + m_movieName);

				yield return null;
			}
		}

		if (onVideoLoaded != null)
		{
			onVideoLoaded(success);
		}
	}
	/// <summary>
	/// Decoder state, kept apart from m_videoState because WaitForBuffering sets m_videoState to
	/// Playing itself.
	/// </summary>
	private VideoState m_internalState = VideoState.Stopped;

	public void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
	{
		// Events from any other MediaPlayer are ignored.
		if (mp != mediaplayer)
		{
			return;
		}

		Debug.Log("[MAUVideoPlayer_AVPro] EVENT(" + name + "): " + et.ToString());

		switch (et)
		{
			case MediaPlayerEvent.EventType.Started:
				m_internalState = VideoState.Playing;
				break;

			case MediaPlayerEvent.EventType.FinishedPlaying:
				m_internalState = VideoState.Stopped;
				break;

			case MediaPlayerEvent.EventType.ReadyToPlay:
				m_videoState = VideoState.Loaded;
				break;
		}
	}

	public override bool Loop
	{
		get
		{
			return base.Loop;
		}

		set
		{
			base.Loop = value;

			// Control is null until a video has been opened; the stored flag is applied at the
			// next load instead.
			if (mediaplayer.Control != null)
			{
				mediaplayer.Control.SetLooping(value);
			}
		}
	}

	public override void Play(Rect? viewportRect = null)
	{
		base.Play(viewportRect);

		if (mediaplayer.Control != null)
		{
			mediaplayer.Play();
		}
	}


	public override bool IsPlaying
	{
		get
		{
			return m_internalState == VideoState.Playing;
		}
	}

	public override void Pause()
	{
		base.Pause();

		if (mediaplayer.Control != null)
		{
			mediaplayer.Pause();
		}
	}

	public override void Resume()
	{
		base.Resume();

		if (mediaplayer.Control != null)
		{
			mediaplayer.Play();
		}
	}

	public override void Stop()
	{
		base.Stop();

		if (mediaplayer.Control != null)
		{
			mediaplayer.Stop();
			// Set immediately, so the next Update sees IsPlaying as false and ends the video
			// without waiting for a decoder event.
			m_internalState = VideoState.Stopped;
		}
	}

	public override void Unload()
	{
		base.Unload();

		if (mediaplayer != null)
		{
			mediaplayer.CloseVideo();
		}

		m_FXChannel.AudioSource.clip = null;
		m_MusicChannel.AudioSource.clip = null;
		m_VoiceChannel.AudioSource.clip = null;
	}

	public override MeshRenderer MeshRenderer
	{
		get
		{
			return base.MeshRenderer;
		}

		set
		{
			base.MeshRenderer = value;
			// Requires an AVPro ApplyToMesh component on this object, which is pointed at the new
			// renderer.
			GetComponent<ApplyToMesh>()._mesh = value;
		}
	}

	public void Seek(float time)
	{
		// AVPro seeks in milliseconds while the AudioSources use seconds. For example, Seek(2.5f)
		// moves the video to 2500 ms and each audio track to 2.5 s.
		mediaplayer.Control.Seek(time * 1000);
		m_FXChannel.AudioSource.time = time;
		m_MusicChannel.AudioSource.time = time;
		m_VoiceChannel.AudioSource.time = time;
	}

	public float currentTime
	{
		get
		{
			return mediaplayer.Control.GetCurrentTimeMs() / 1000f;
		}
	}

	public float length
	{
		get
		{
			return mediaplayer.Info.GetDurationMs() / 1000f;
		}
	}

	public override float Width
	{
		get
		{
			// Returns the decoded video's native size, replacing the reference size that the base
			// Play uses to centre its default rect.
			return mediaplayer.Info.GetVideoWidth();
		}
	}

	public override float Height
	{
		get
		{
			return mediaplayer.Info.GetVideoHeight();
		}
	}
}
