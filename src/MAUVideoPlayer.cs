/*
 * Base video player that owns three audio channels and an orthographic camera and tracks its life
 * cycle in m_videoState. A load coroutine stores the reference size and name and moves the state
 * from NotLoaded to Loading to Loaded. Play enables and sizes the camera and starts
 * WaitForBuffering, which polls IsPlaying, then marks Playing, raises VideoPlayerStartPlaying and
 * starts the audio. Update then detects the end, runs onVideoFinished once, and may return the
 * player to MAUVideoManager. Subclasses override loading, IsPlaying and the transport methods to
 * drive a real decoder, calling the base versions for audio and state.
 */
using System.Collections;

using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class MAUVideoPlayer : MonoBehaviour
{
	public MAUChannelFX m_FXChannel;
	public MAUChannelMusic m_MusicChannel;
	public MAUChannelVoice m_VoiceChannel;

	public string HotspotName
	{
		get
		{
			// Falls back to m_movieName while no hotspot name is set. Stop clears the hotspot
			// name, so after any stop this returns the movie name.
			return m_hotspotName != string.Empty ? m_hotspotName : m_movieName;
		}
	}

	public Camera orthoCamera;
	public string m_movieName;
	public string m_hotspotName = string.Empty;
	public OnVideoFinished onVideoFinished;
	public delegate void OnVideoFinished();
	public delegate void OnVideoLoaded(bool success);

	public float delayAudioPlayingSeconds;

	/// <summary>
	/// Reference size used to centre the default viewport rect in Play. Each load overwrites it
	/// with the size it is given.
	/// </summary>
	protected float refWidth = MAUConstants.REFERENCE_RESOLUTION_WIDTH;
	protected float refHeight = MAUConstants.REFERENCE_RESOLUTION_HEIGHT;

	private MeshRenderer meshRenderer;
	protected string m_currentMovieNameFullPath;

	protected bool m_hasPlayed;
	protected bool autoRelease;

	protected bool m_loop;

	/// <summary>
	/// Camera depth, applied in Awake, when playback actually begins, and by LoadAndPlayOverlaping.
	/// </summary>
	public float Depth;

	public VideoState m_videoState = VideoState.NotLoaded;

	private string audioFolder;
	/// <summary>
	/// When set, Update copies this viewport's camera rect every frame and the auto-release logic
	/// applies. When null, the player sizes itself full screen against the Veil camera.
	/// </summary>
	internal MAUIViewport referenceViewport;

	public virtual bool AutoRelease
	{
		get
		{
			return autoRelease;
		}
	}

	public virtual bool HasPlayed
	{
		get
		{
			return m_hasPlayed;
		}
	}

	public virtual bool IsLoading
	{
		get
		{
			return m_videoState == VideoState.Loading;
		}
	}

	public virtual bool Loop
	{
		get
		{
			return m_loop;
		}

		set
		{
			m_loop = value;
		}
	}

	public virtual bool IsPlaying
	{
		get
		{
			return m_videoState == VideoState.Playing;
		}
	}

	internal virtual void Awake()
	{
		if (orthoCamera != null)
		{
			// The camera stays off until Play or a finished overlapping load enables it.
			orthoCamera.enabled = false;
			orthoCamera.depth = Depth;
		}

		m_FXChannel = gameObject.AddComponent<MAUChannelFX>();
		m_MusicChannel = gameObject.AddComponent<MAUChannelMusic>();
		m_VoiceChannel = gameObject.AddComponent<MAUChannelVoice>();

		// Needs at least three AudioSource components on this object. They are bound in order to
		// FX, music and voice; with fewer, the indexing throws IndexOutOfRangeException.
		AudioSource[] audioSources = GetComponents<AudioSource>();

		m_FXChannel.AudioSource = audioSources[0];
		m_MusicChannel.AudioSource = audioSources[1];
		m_VoiceChannel.AudioSource = audioSources[2];

		meshRenderer = GetComponent<MeshRenderer>();
	}

	internal virtual void OnDestroy()
	{
		Unload();
	}

	internal virtual string GetFullPath(string movieName, string type, bool withExt = true)
	{
		string ret = Application.streamingAssetsPath + "/" + "Movies" + "/";
		// Files are grouped by the first two characters of the name, so a name shorter than two
		// characters makes Substring throw. Example: ("AB12", "mp4") gives
		// <streamingAssets>/Movies/MP4/AB/AB12.mp4. The folder is upper-cased but the extension
		// keeps the case passed in, and withExt=false drops ".mp4".
		string initials = movieName.Substring(0, 2) + "/";

		ret += type.ToUpper() + "/";

		return ret + initials + movieName + (withExt ? "." + type : string.Empty);
	}

	public virtual IEnumerator LoadAudioStreamingAssets()
	{
		Debug.Log("[MAUVideoPlayer] " + gameObject.name + " - LoadAudioStreamingAssets: " + HotspotName);

		if (string.IsNullOrEmpty(audioFolder))
		{
			audioFolder = "Movies/" + "Audio" + "/";
		}

		// Audio is looked up in Resources under Movies/Audio/<first two chars>/, keyed by
		// HotspotName, with the suffixes _fx, _music and _voice_<current audio language>.
		string folder = audioFolder + HotspotName.Substring(0, 2) + "/";

		ResourceRequest FXRequest = Resources.LoadAsync<AudioClip>(folder + HotspotName + "_fx");
		ResourceRequest MusicRequest = Resources.LoadAsync<AudioClip>(folder + HotspotName + "_music");
		ResourceRequest VoiceRequest = Resources.LoadAsync<AudioClip>(folder + HotspotName + "_voice_" + MAUWorld.Instance.LanguageManager.currentAudioLanguage);

		while (!FXRequest.isDone && !MusicRequest.isDone && !VoiceRequest.isDone)
		{
			yield return null;
		}

		if (FXRequest.asset != null)
		{
			m_FXChannel.AudioSource.clip = FXRequest.asset as AudioClip;
		}
		else
		{
			// A missing asset clears the channel, so audio from the previously loaded video is not
			// replayed.
			m_FXChannel.AudioSource.clip = null;
		}

		if (MusicRequest.asset != null)
		{
			// Music goes into the channel's fragment list rather than directly onto its
			// AudioSource.
			m_MusicChannel.fragments = new AudioClip[1] { MusicRequest.asset as AudioClip };
		}
		else
		{
			m_MusicChannel.fragments = null;
		}

		if (VoiceRequest.asset != null)
		{
			m_VoiceChannel.AudioSource.clip = VoiceRequest.asset as AudioClip;
		}
		else
		{
			m_VoiceChannel.AudioSource.clip = null;
		}
	}

	public virtual IEnumerator LoadFromStreamingAssets(string movieName, int width, int height, OnVideoLoaded onVideoLoaded = null, string hotspotName = "")
	{
		bool success = false;

		m_videoState = VideoState.Loading;

		refWidth = width;
		refHeight = height;
		m_movieName = movieName;

		Debug.Log("[MAUVideoPlayer] Load: " + movieName);

		// The base version decodes nothing: after one frame it marks Loaded and calls the
		// callback.
		yield return null;

		m_videoState = VideoState.Loaded;

		if (onVideoLoaded != null)
		{
			onVideoLoaded.Invoke(success);
		}
	}

	public virtual void LoadFromStreamingAssetsSync(string movieName, int width, int height, OnVideoLoaded onVideoLoaded = null, string hotspotName = "")
	{
		// Starts the load coroutine and returns at once. The callback fires when loading ends,
		// which is after this call has returned.
		StartCoroutine(LoadFromStreamingAssets(movieName, width, height, onVideoLoaded, hotspotName));
	}

	public virtual void Unload()
	{
		// Only a loaded player is stopped, so unloading a NotLoaded player does nothing.
		if (m_videoState != VideoState.NotLoaded)
		{
			Debug.Log("[MAUVideoPlayer] " + gameObject.name + " - Unload: " + m_movieName);

			Stop();
			m_videoState = VideoState.NotLoaded;
		}
	}

	public virtual void Play(Rect? viewportRect = null)
	{
		Debug.Log("[MAUVideoPlayer] " + gameObject.name + " - Play: " + m_movieName);

		if (orthoCamera != null)
		{
			orthoCamera.enabled = true;

			if (!viewportRect.HasValue)
			{
				// The default rect centres a Width×Height box in the reference frame, shifted down
				// by half of the extra height the screen has at the reference width. Example: a
				// 1920×1080 reference on a 1920×1200 screen gives scaledScreenHeight 1200, so a
				// 1920×1080 video gets x=0 and y=-60.
				float scaledScreenHeight = Screen.height * refWidth / Screen.width;

				viewportRect = new Rect(refWidth * 0.5f - Width * 0.5f,
										refHeight * 0.5f - Height * 0.5f - (scaledScreenHeight - refHeight) * 0.5f,
										Width, Height);
			}

			float widthRatio = Screen.width / refWidth;

			Vector2 pos = new Vector2(Mathf.RoundToInt(viewportRect.Value.x),
									  Mathf.RoundToInt(refHeight - viewportRect.Value.height - viewportRect.Value.y));

			if (referenceViewport == null)
			{
				// Full-screen players take the Veil camera's rect; overlapping players take their
				// viewport camera's rect.
				orthoCamera.rect = MAUWorld.Instance.Veil.orthoCamera.rect;
			}
			else
			{
				orthoCamera.rect = referenceViewport.ViewportCamera.rect;
			}

			Vector3 scale = transform.localScale;
			scale.x = orthoCamera.aspect * scale.y;
			// The aspect is NaN when the camera rect has zero size, and in that case the scale is
			// left unchanged.
			if (!float.IsNaN(scale.x))
			{
				transform.localScale = scale;
			}

			if (referenceViewport == null)
			{
				// With no viewport, the quad is sized to fill the orthographic view exactly:
				// 2×orthographicSize tall and aspect times that wide.
				transform.localScale = new Vector3(orthoCamera.aspect * orthoCamera.orthographicSize * 2f, orthoCamera.orthographicSize * 2f, 0.1f);
			}
		}

		StartCoroutine(WaitForBuffering());
	}

	internal virtual IEnumerator WaitForBuffering()
	{
		// Decoder-backed subclasses override IsPlaying. In the base class it reads m_videoState,
		// which only this coroutine sets to Playing.
		while (!IsPlaying)
		{
			Debug.Log("[MAUVideoPlayer] " + gameObject.name + " - Buffering: " + m_movieName);

			yield return null;
		}

		if (Camera.main != null)
		{
			// The main camera is disabled only once IsPlaying reports playback.
			Camera.main.enabled = false;
		}

		orthoCamera.depth = Depth;

		Debug.Log("[MAUVideoPlayer] " + gameObject.name + " - Playing: " + m_movieName);

		m_videoState = VideoState.Playing;

		MAUMessaging.Send(GameEvent.VideoPlayerStartPlaying, this);

		// m_hasPlayed is set before the audio delay, so Update can already detect the end while
		// the delay is running.
		m_hasPlayed = true;
		if (delayAudioPlayingSeconds > 0f)
		{
			yield return new WaitForSeconds(delayAudioPlayingSeconds);
		}

		PlayAudio();
	}

	public virtual void Pause()
	{
		Debug.Log("[MAUVideoPlayer] " + gameObject.name + " - Pause: " + m_movieName);

		m_FXChannel.Pause();
		m_MusicChannel.Pause();
		m_VoiceChannel.Pause();

		// Sets Paused whatever the previous state was; Resume likewise sets Playing
		// unconditionally.
		m_videoState = VideoState.Paused;
	}

	public virtual void Resume()
	{
		Debug.Log("[MAUVideoPlayer] " + gameObject.name + " - Resume: " + m_movieName);

		m_FXChannel.Resume();
		m_MusicChannel.Resume();
		m_VoiceChannel.Resume();

		m_videoState = VideoState.Playing;
	}

	public virtual void Stop()
	{
		if (m_videoState == VideoState.Playing || m_videoState == VideoState.Paused)
		{
			Debug.Log("[MAUVideoPlayer] " + gameObject.name + " - Stop: " + m_movieName);

			StopAudio();
			m_videoState = VideoState.Stopped;
		}

		// Runs even when nothing was playing, so HotspotName reverts to m_movieName after any
		// Stop.
		m_hotspotName = string.Empty;
	}

	public virtual void Skip()
	{
		Debug.Log("[MAUVideoPlayer] " + gameObject.name + " - Skip: " + m_movieName);

		MAUMessaging.Send(GameEvent.VideoSkipped, m_movieName);

		Stop();
	}

	public Camera GetCamera()
	{
		return orthoCamera;
	}

	public virtual float Width
	{
		get
		{
			return refWidth;
		}
	}

	public virtual float Height
	{
		get
		{
			return refHeight;
		}
	}

	public virtual MeshRenderer MeshRenderer
	{
		get
		{
			return meshRenderer;
		}

		set
		{
			meshRenderer = value;
		}
	}

	public virtual void LoadAndPlayOverlaping(string movieName, MAUIViewport vp, int depth, bool _autoRelease, OnVideoFinished _onVideoFinished = null)
	{
		referenceViewport = vp;
		// Registers this player on the viewport, and Reset clears that link later.
		vp.OverlapedVideo = this;

		Debug.Log("[MAUVideoPlayer]" + name + " - " + movieName);

		LoadAndPlayOverlaping(movieName, vp.ViewportCamera.rect, depth, _autoRelease, _onVideoFinished);
	}

	public virtual void LoadAndPlayOverlaping(string movieName, Rect rect, int depth, bool _autoRelease, OnVideoFinished _onVideoFinished = null)
	{
		Debug.Log("[MAUVideoPlayer]" + gameObject.name + " - LoadAndPlayOverlaping: " + m_movieName);

		Depth = depth;
		// The load size is the normalized rect times the screen size. For example, a rect 0.5 wide
		// on a 1920-pixel-wide screen yields 960.
		orthoCamera.rect = rect;

		Vector3 scale = transform.localScale;
		scale.x = orthoCamera.aspect * scale.y;
		transform.localScale = scale;

		StartCoroutine(LoadFromStreamingAssets(movieName,
											   (int)(rect.width * Screen.width),
											   (int)(rect.height * Screen.height),
											   onVideoLoaded: delegate (bool success)
												{
													orthoCamera.enabled = true;
													Play(rect);
													// autoRelease and onVideoFinished are set only after
													// loading completes, and they replace any earlier
													// values.
													autoRelease = _autoRelease;
													onVideoFinished = _onVideoFinished;

													if (MAUViewportManager.Instance.CurrentViewport != null)
													{
														MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
													}
												}));
	}

	internal virtual void Update()
	{
		if (m_hasPlayed)
		{
			// Once playback has begun, a Playing or Stopped state with IsPlaying false counts as
			// the end. Stop sets Stopped, so a stopped video also reaches this point on the next
			// frame and runs onVideoFinished.
			if (m_videoState == VideoState.Playing || m_videoState == VideoState.Stopped)
			{
				if (!IsPlaying)
				{
					Debug.Log("[MAUVideoPlayer]" + gameObject.name + " - End: " + m_movieName);

					m_videoState = VideoState.End;

					if (onVideoFinished != null)
					{
						onVideoFinished();
						// The callback is cleared after it runs, so it fires once per load.
						onVideoFinished = null;
					}

					if (MAUViewportManager.Instance.CurrentViewport != null && !MAUWorld.Instance.UIController.ViewportUI.HotspotsController.IsShowing)
					{
						MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Show(MAUViewportManager.Instance.CurrentViewport as MAUViewport3D);
					}

					// Only a non-full-screen viewport with autoRelease set (by
					// LoadAndPlayOverlaping) is notified here and has this player returned to the
					// pool. The pool then calls Unload and Reset.
					if (referenceViewport != null && !referenceViewport.IsFullScreen && autoRelease)
					{
						if (referenceViewport is MAUViewportVideo)
						{
							(referenceViewport as MAUViewportVideo).OnFinishedVideo();
						}
						MAUWorld.Instance.VideoManager.Release(this);
					}
				}
			}
		}

		if (referenceViewport != null)
		{
			if(referenceViewport.ViewportCamera != null)
			{
				// Keeps the camera rect and the quad width in step with the viewport camera every
				// frame, so a moving or resizing viewport is followed.
				orthoCamera.rect = referenceViewport.ViewportCamera.rect;
				Vector3 scale = transform.localScale;
				scale.x = orthoCamera.aspect * scale.y;
				transform.localScale = scale;
			}
			else
			{
				Debug.LogError("[MAUVideoPlayer] ViewportCamera is NULL!");
			}
		}
	}

	internal virtual void PlayAudio()
	{
		m_FXChannel.AudioSource.volume = 1;
		m_FXChannel.Play(0, false);

		m_MusicChannel.AudioSource.volume = 1;
		m_MusicChannel.Play(0, false);

		m_VoiceChannel.AudioSource.volume = 1;
		m_VoiceChannel.Play(0, false);
	}

	public virtual void StopAudio()
	{
		if (m_FXChannel != null)
		{
			m_FXChannel.Stop();
		}

		if (m_MusicChannel != null)
		{
			m_MusicChannel.Stop();
		}

		if (m_VoiceChannel != null)
		{
			m_VoiceChannel.Stop();
		}
	}

	public virtual void Reset()
	{
		// Returns the player to a fresh state for the pool; MAUVideoManager.Release calls this
		// after Unload.
		this.onVideoFinished = null;
		autoRelease = false;
		m_hasPlayed = false;
		Loop = false;
		m_videoState = VideoState.NotLoaded;

		// The viewport's link is cleared only if it still points at this player, so a viewport
		// that already holds another player keeps its link.
		if (referenceViewport != null && referenceViewport.OverlapedVideo == this)
		{
			referenceViewport.OverlapedVideo = null;
		}

		referenceViewport = null;
		// Reactivates the camera's GameObject and gives it depth -10 until the next playback
		// applies Depth.
		orthoCamera.gameObject.SetActive(true);
		orthoCamera.depth = -10;
	}
}
