/*
 * Wraps the GameObject's required AudioSource as a sound channel that the sound controller can
 * address by sound type and GameObject name. Broadcast start, fade, pan and pause/resume messages
 * reach it through listeners added in Awake. The channel registers with the world's sound
 * controller at once if the world is loaded, and otherwise waits for the initialization event.
 * Playback goes through the virtual Play, which does nothing while the controller's
 * GeneralSoundPaused flag is set unless forced. Fades build an eased animated float that
 * ProcessFade polls every 0.1 s until it finishes. Awake caches the default volume and reverb that
 * ResetDefault later restores, and subclasses set their own soundType after calling base.Awake.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Per-scene preset that OnLevelLoaded applies when levelName equals the active scene's name.
/// </summary>
[Serializable]
public class AudioSourceConfiguration
{
	public string levelName;
	public float volume;
	public float pitch;
	public float panStereo;
	public float spatialBlend;
	public float reverbZoneMix;
}

[RequireComponent(typeof(AudioSource))]
public class MAUChannel : MonoBehaviour
{
	/// <summary>
	/// This class only reads the state in OnStartSound and only sets it to Idle in OnFadeSound;
	/// subclasses set Playing themselves.
	/// </summary>
	public enum MAUChannelState : int
	{
		Idle = 0,
		Playing = 1,
		Waiting = 2,
	}

	public MAUSoundType soundType;
	public float volume = 1f;
	public float fadeInTime = 3f;
	public MAUEasingType fadeInEase = MAUEasingType.SineEaseIn;
	public float fadeOutTime = 3f;
	public MAUEasingType fadeOutEase = MAUEasingType.SineEaseOut;
	public List<AudioSourceConfiguration>  audioSourceConfiguration = new List<AudioSourceConfiguration>();
	public MAUChannel.MAUChannelState state = MAUChannel.MAUChannelState.Idle;
	protected AudioSource audioSource;
	public enum PlayOnSpeakerMode
	{
		None,
		Solo,
		BothChannels
	}
	public MAUChannel.PlayOnSpeakerMode m_playOnPadSpeakerMode = MAUChannel.PlayOnSpeakerMode.None;
	protected bool isPaused;
	/// <summary>
	/// Interval in seconds between ProcessFade calls, giving ten volume updates per second.
	/// </summary>
	private const float fadeRefreshRate = 0.1f;
	/// <summary>
	/// Each Fade call replaces this curve, so ProcessFade always follows the most recent fade.
	/// </summary>
	private MAUAnimatedFloat aniFade;
	/// <summary>
	/// Captured in Awake after the volume field has been applied, so it holds the inspector volume.
	/// </summary>
	private float m_defaultVolume;
	private float m_defaultReverb;
	public bool IsPlaying
	{
		get
		{
			return this.AudioSource.isPlaying;
		}
	}
	public bool IsPaused
	{
		get
		{
			return this.isPaused;
		}
	}
	public AudioSource AudioSource
	{
		get
		{
			return this.audioSource;
		}
		set
		{
			this.audioSource = value;
		}
	}
	public virtual void Awake()
	{
		// Subclasses overwrite this after base.Awake, so that messages aimed at their own type
		// match.
		this.soundType = MAUSoundType.Generic;
		MAUMessaging.AddListener(GameEvent.StartSound, new MAUMessaging.Callback(this.OnStartSound), false);
		MAUMessaging.AddListener(GameEvent.FadeSound, new MAUMessaging.Callback(this.OnFadeSound), false);
		MAUMessaging.AddListener(GameEvent.PanSound, new MAUMessaging.Callback(this.OnPanSound), false);
		MAUMessaging.AddListener(GameEvent.UserPauseResumeVideo, new MAUMessaging.Callback(this.OnUserPauseResumeVideo), false);
		this.audioSource = base.gameObject.GetComponent<AudioSource>();
		this.AudioSource.playOnAwake = false;
		this.AudioSource.volume = this.volume;
		this.m_defaultVolume = this.AudioSource.volume;
		this.m_defaultReverb = this.AudioSource.reverbZoneMix;
	}
	private void Start()
	{
		// If the world is not ready yet, registration is deferred to the MAUWorldInitialized
		// message.
		if (MAUWorld.isLoaded)
		{
			MAUWorld.Instance.SoundController.RegisterChannel(this);
		}
		else
		{
			MAUMessaging.AddListener(GameEvent.MAUWorldInitialized, new MAUMessaging.Callback(this.OnMAUWorldInitialized), true);
		}
	}
	private bool OnMAUWorldInitialized(GameEvent gameEvent, object[] param)
	{
		MAUWorld.Instance.SoundController.RegisterChannel(this);
		return false;
	}
	public virtual void OnDestroy()
	{
		MAUWorld.Instance.SoundController.UnregisterChannel(this);
		MAUMessaging.RemoveListener(GameEvent.StartSound, new MAUMessaging.Callback(this.OnStartSound));
		MAUMessaging.RemoveListener(GameEvent.FadeSound, new MAUMessaging.Callback(this.OnFadeSound));
		MAUMessaging.RemoveListener(GameEvent.PanSound, new MAUMessaging.Callback(this.OnPanSound));
		MAUMessaging.RemoveListener(GameEvent.UserPauseResumeVideo, new MAUMessaging.Callback(this.OnUserPauseResumeVideo));
	}
	private void RegisterChannel()
	{
	}
	/// <summary>
	/// The params are [0] sound type, [1] channel name, an optional [2] fade-in flag and an
	/// optional [3] seek time in seconds. It returns true whenever this channel is the target, even
	/// when playback is skipped.
	/// </summary>
	private bool OnStartSound(GameEvent gameEvent, object[] param)
	{
		if (param == null || (param != null && param.Length == 0))
		{
			return false;
		}
		MAUSoundType requestedType = (MAUSoundType)param[0];
		string channelName = (string)param[1];
		bool fadeIn = false;
		if (param.Length > 2)
		{
			fadeIn = (bool)param[2];
		}
		if (requestedType == this.soundType && channelName == base.gameObject.name)
		{
			// A music channel that is already Playing or Waiting ignores a repeated start, so the
			// track is not restarted.
			if (this.soundType == MAUSoundType.Music && (this.state == MAUChannel.MAUChannelState.Playing || this.state == MAUChannel.MAUChannelState.Waiting))
			{
				return true;
			}
			if (MAUWorld.Instance.SoundController.GeneralSoundPaused)
			{
				return true;
			}
			// The volume is set first because FadeIn uses the current volume as its target and
			// fades up from 0.
			this.AudioSource.volume = this.volume;
			if (fadeIn)
			{
				this.FadeIn();
			}
			this.Play(0f, false);
			if (param.Length > 3)
			{
				// The seek is applied after Play, so playback starts from the requested offset.
				this.AudioSource.time = (float)param[3];
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// The params are [0] sound type, [1] channel name, [2] end volume and [3] fade time; a fade
	/// time of 0 lets Fade pick the default duration.
	/// </summary>
	private bool OnFadeSound(GameEvent gameEvent, object[] param)
	{
		if (param == null || (param != null && param.Length == 0))
		{
			return false;
		}
		MAUSoundType requestedType = (MAUSoundType)param[0];
		string channelName = (string)param[1];
		float endVolume = (float)param[2];
		float fadeTime = (float)param[3];
		if (requestedType == this.soundType && channelName == base.gameObject.name)
		{
			this.Fade(this.AudioSource.volume, endVolume, fadeTime);
			// Returning a faded-out music channel to Idle stops the Playing/Waiting guard in
			// OnStartSound from ignoring the next start.
			if (this.soundType == MAUSoundType.Music && endVolume == 0f)
			{
				this.state = MAUChannel.MAUChannelState.Idle;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// The pan value in [2] is passed straight to panStereo, which Unity reads in the range -1
	/// (left) to 1 (right).
	/// </summary>
	private bool OnPanSound(GameEvent gameEvent, object[] param)
	{
		if (param == null || (param != null && param.Length == 0))
		{
			return false;
		}
		MAUSoundType requestedType = (MAUSoundType)param[0];
		string channelName = (string)param[1];
		float panStereo = (float)param[2];
		if (requestedType == this.soundType && channelName == base.gameObject.name)
		{
			this.AudioSource.panStereo = panStereo;
			return true;
		}
		return false;
	}
	/// <summary>
	/// This only acts when there is exactly one boolean param, and it always returns false.
	/// </summary>
	private bool OnUserPauseResumeVideo(GameEvent gameEvent, object[] param)
	{
		if (param != null && param.Length == 1)
		{
			bool pause = (bool)param[0];
			if (pause)
			{
				this.Pause();
			}
			else
			{
				this.Resume();
			}
		}
		return false;
	}
	/// <summary>
	/// Resets the source, routes it to the mixer group named after the sound type, sets the volume,
	/// assigns the clip, then starts and seeks. Nothing plays when there is no mixer, or when
	/// general sound is paused and forceStart is false.
	/// </summary>
	public void Play(MAUSoundType type, AudioClip clip, bool fadeIn = false, float seekTimeSeconds = 0f, float _volume = -1f, bool forceStart = false)
	{
		if (!MAUWorld.Instance.SoundController.GeneralSoundPaused || forceStart)
		{
			this.ResetDefault();
            if(MAUWorld.Instance.SoundController.AudioMixer != null)
            {
                // Only the first matching group is used.
                AudioMixerGroup[] array = MAUWorld.Instance.SoundController.AudioMixer.FindMatchingGroups(type.ToString());
                if (array.Length > 0)
                {
                    this.AudioSource.outputAudioMixerGroup = array[0];
                }
                else
                {
					Debug.LogError("[MAUSoundPlayOnce] No se ha encontrado el mixing group: " + type.ToString());
                }
                // A negative _volume means use the field: for example, -1 gives this.volume, while
                // 0.5 gives 0.5.
                this.AudioSource.volume = ((_volume >= 0f) ? _volume : this.volume);
                if (fadeIn)
                {
                    this.FadeIn();
                }
                if (type == MAUSoundType.Interface)
                {
                    // Interface sounds get no reverb; ResetDefault restores the default reverb for
                    // the next Play.
                    this.AudioSource.reverbZoneMix = 0f;
                }
                this.AudioSource.clip = clip;
                this.Play(0f, forceStart);
                this.AudioSource.time = seekTimeSeconds;
            }
            else
            {
				UnityEngine.Debug.LogWarning( "[MAUChannel] No hay MAUSoundController, puede ser que MAUWorld aun no se haya inicializado" );
            }
		}
	}
	/// <summary>
	/// Multiplies the current volume by the controller's level for this category. For example, 0.8
	/// with an FX level of 0.5 gives 0.4. Generic and Interface volumes are left unchanged.
	/// </summary>
	private void ScaleVolume()
	{
		switch (this.soundType)
		{
		case MAUSoundType.Ambience:
		case MAUSoundType.FX:
			this.AudioSource.volume *= MAUWorld.Instance.SoundController.FXVolume;
			break;
		case MAUSoundType.Music:
			this.AudioSource.volume *= MAUWorld.Instance.SoundController.MusicVolume;
			break;
		case MAUSoundType.Voice:
			this.AudioSource.volume *= MAUWorld.Instance.SoundController.VoiceVolume;
			break;
		}
	}
	public virtual void PlayFromEvent()
	{
		this.Play(0f, false);
	}
	/// <summary>
	/// Clears the paused flag so that a later Resume does not unpause a fresh playback.
	/// </summary>
	public virtual void Play(float time = 0f, bool forceStart = false)
	{
		if (!MAUWorld.Instance.SoundController.GeneralSoundPaused || forceStart)
		{
			this.isPaused = false;
			this.AudioSource.Play();
		}
	}
	public virtual void Stop()
	{
		this.isPaused = false;
		this.AudioSource.Stop();
	}
	/// <summary>
	/// It only pauses a source that is actually playing, so isPaused stays true only when this
	/// channel made the pause.
	/// </summary>
	public virtual void Pause()
	{
		if (this.IsPlaying && !this.isPaused)
		{
			this.isPaused = true;
			this.AudioSource.Pause();
		}
	}
	/// <summary>
	/// It only unpauses what Pause paused, so it leaves sources that were stopped or never started
	/// alone.
	/// </summary>
	public virtual void Resume()
	{
		if (this.isPaused)
		{
			this.isPaused = false;
			this.AudioSource.UnPause();
		}
	}
	/// <summary>
	/// Restores the Awake defaults and clears the clip and loop settings, so no settings from an
	/// earlier Play carry over.
	/// </summary>
	public void ResetDefault()
	{
		this.isPaused = false;
		this.AudioSource.clip = null;
		this.AudioSource.loop = false;
		this.AudioSource.volume = this.m_defaultVolume;
		this.AudioSource.reverbZoneMix = this.m_defaultReverb;
	}
	private void OnLevelWasLoaded(int level)
	{
		this.OnLevelLoaded(level);
	}
	/// <summary>
	/// The first preset whose levelName matches the active scene wins; when none matches, the
	/// source is left unchanged.
	/// </summary>
	protected virtual void OnLevelLoaded(int level)
	{
		AudioSourceConfiguration audioSourceConfiguration = null;
		foreach (AudioSourceConfiguration current in this.audioSourceConfiguration)
		{
			if (current.levelName.Equals(SceneManager.GetActiveScene().name))
			{
				audioSourceConfiguration = current;
				break;
			}
		}
		if (audioSourceConfiguration != null)
		{
			if (this.AudioSource == null)
			{
				this.audioSource = base.gameObject.GetComponent<AudioSource>();
			}
			this.AudioSource.volume = audioSourceConfiguration.volume;
			this.AudioSource.pitch = audioSourceConfiguration.pitch;
			this.AudioSource.panStereo = audioSourceConfiguration.panStereo;
			this.AudioSource.spatialBlend = audioSourceConfiguration.spatialBlend;
			this.AudioSource.reverbZoneMix = audioSourceConfiguration.reverbZoneMix;
		}
	}
	/// <summary>
	/// Fades from 0 up to the current volume over fadeInTime.
	/// </summary>
	public void FadeIn()
	{
		if (this.AudioSource != null)
		{
			this.Fade(0f, this.AudioSource.volume, 0f);
		}
	}
	public void FadeOut(float fadeTime = 0f)
	{
		if (this.AudioSource != null)
		{
			this.Fade(this.AudioSource.volume, 0f, fadeTime);
		}
	}
	/// <summary>
	/// The start volume is applied immediately, and a fade upward on a silent source starts
	/// playback. A fadeTime of 0 picks fadeInTime when the volume rises and fadeOutTime otherwise;
	/// for example, Fade(1, 0) runs over 3 s with SineEaseOut by default.
	/// </summary>
	public virtual void Fade(float initVolume, float endVolume, float fadeTime = 0f)
	{
		if (this.AudioSource == null)
		{
			return;
		}
		this.AudioSource.volume = initVolume;
		if (endVolume > 0f && !this.IsPlaying)
		{
			this.Play(0f, false);
		}
		if (fadeTime == 0f)
		{
			fadeTime = ((initVolume < endVolume) ? this.fadeInTime : this.fadeOutTime);
		}
		this.aniFade = new MAUAnimatedFloat(initVolume, endVolume, fadeTime, (initVolume < endVolume) ? this.fadeInEase : this.fadeOutEase);
		base.InvokeRepeating("ProcessFade", 0f, fadeRefreshRate);
	}
	/// <summary>
	/// Writes the eased value each tick. When the fade is done, it snaps to the end value, stops
	/// the source if that value is 0, and cancels the repeating invocation.
	/// </summary>
	private void ProcessFade()
	{
		this.AudioSource.volume = this.aniFade.Value;
		if (this.aniFade.IsDone)
		{
			this.AudioSource.volume = this.aniFade.EndValue;
			if (this.aniFade.EndValue == 0f)
			{
				this.AudioSource.Stop();
			}
			base.CancelInvoke("ProcessFade");
		}
	}
	public virtual void DoAfterLoad()
	{
	}
}
