using System.Collections;

using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(AudioSource))]
public class MAUVideoPlayer_Standalone : MAUVideoPlayer
{
	public MovieTexture movieTexture;

	public override IEnumerator LoadFromStreamingAssets(string movieName, int width, int height, OnVideoLoaded onVideoLoaded = null, string hotspotName = "")
	{
		m_videoState = VideoState.Loading;

		bool success = false;

		refWidth = width;
		refHeight = height;
		m_movieName = movieName;
		m_hotspotName = hotspotName;

		Debug.Log("[MAUVideoPlayer]" + gameObject.name + " - LoadFromStreamingAssets: " + movieName);

		WWW www = new WWW("file://" + GetFullPath(movieName, "ogv"));
		yield return www;

		MovieTexture newMovie = www.movie;
		if (newMovie != null && newMovie.isReadyToPlay)
		{
			movieTexture = newMovie;
			movieTexture.loop = Loop;

			// The texture is played and stopped straight away, so it stays stopped until Play.
			movieTexture.Play();
			movieTexture.Stop();

			MeshRenderer.material.mainTexture = movieTexture;

			yield return StartCoroutine(LoadAudioStreamingAssets());

			success = true;
		}
		else
		{
			Debug.LogError("[MAUVideoPlayer] No se encontró " + www.url);

			Texture t = Resources.Load<Texture>("Movies/" + "no_video");
			if (t != null)
			{
				MeshRenderer.material.mainTexture = t;
			}

			success = false;
		}

		// This is reached on failure too, so a missing file still ends in Loaded, with success
		// false.
		m_videoState = VideoState.Loaded;

		if (onVideoLoaded != null)
		{
			onVideoLoaded(success);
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

			if (movieTexture != null)
			{
				movieTexture.loop = value;
			}
		}
	}

	public override void Play(Rect? viewportRect = null)
	{
		base.Play(viewportRect);

		if (movieTexture != null)
		{
			movieTexture.Play();
		}
	}

	public override bool IsPlaying
	{
		get
		{
			return movieTexture != null && movieTexture.isPlaying;
		}
	}

	public override void Pause()
	{
		base.Pause();

		if (movieTexture != null)
		{
			movieTexture.Pause();
		}
	}

	public override void Resume()
	{
		base.Resume();

		if (movieTexture != null)
		{
			movieTexture.Play();
		}
	}

	public override void Stop()
	{
		base.Stop();

		if (movieTexture != null)
		{
			movieTexture.Stop();
		}
	}

	public override void Unload()
	{
		base.Unload();

		if (movieTexture != null)
		{
			// The texture is destroyed rather than just dropped, and the material stops
			// referencing it.
			Destroy(movieTexture);
			movieTexture = null;

			MeshRenderer.material.mainTexture = null;
		}

		m_FXChannel.AudioSource.clip = null;
		m_MusicChannel.AudioSource.clip = null;
		m_VoiceChannel.AudioSource.clip = null;
	}

	public override float Width
	{
		get
		{
			return movieTexture.width;
		}
	}

	public override float Height
	{
		get
		{
			return movieTexture.height;
		}
	}
}
