/*
 * Pools MAUChannel audio players for one-shot sounds. Start creates ten channels under an
 * "AudioPool" child; each Play takes the first channel that is neither playing nor paused, adding
 * a channel when all are busy, and the name-based overloads load the clip from Resources before
 * handing it over. FadeOutPool and ClearPoolAudioClips act on every pooled channel.
 */
using System.Collections.Generic;
using UnityEngine;

public class MAUSoundPlayOnce : MonoBehaviour {
	private GameObject pool;
	private List<MAUChannel> availableAudioChannels = new List<MAUChannel>();

	void Start() {
		pool = new GameObject ("AudioPool");
		pool.transform.SetParent (gameObject.transform);

		for (int i = 0; i < 10; i++) {
			// Names run Audio00 to Audio09 from the current count, and channels added later
			// continue the sequence.
			GameObject channelObject = new GameObject("Audio" + availableAudioChannels.Count.ToString("00"));
			channelObject.transform.SetParent (pool.transform);
			channelObject.AddComponent<AudioSource>();

			MAUChannel channel = channelObject.AddComponent<MAUChannel>();
			availableAudioChannels.Add(channel);
		}
	}

	private MAUChannel GetAvailableChannel() {
		// Before Start has built the pool no channel is handed out, so Play returns null and plays
		// nothing.
		if (pool == null) {
			return null;
		}

		MAUChannel channel = null;
		foreach (MAUChannel c in availableAudioChannels) {
			if (!c.IsPlaying && !c.IsPaused) {
				channel = c;
				break;
			}
		}

		if (channel == null) {
			// The pool only grows: idle channels are reused but never removed.
			GameObject channelObject = new GameObject("Audio" + availableAudioChannels.Count.ToString("00"));
			channelObject.transform.SetParent (pool.transform);
			channelObject.AddComponent<AudioSource>();

			channel = channelObject.AddComponent<MAUChannel>();
			availableAudioChannels.Add(channel);
		}

		return channel;
	}

	public MAUChannel Play (MAUSoundType type, string name, bool fadeIn = false, float seekSeconds = 0, float volume = -1, bool forceStart = false) {
		MAUChannel channel = GetAvailableChannel ();

		if (channel != null) {
			Play (channel, type, name, fadeIn, seekSeconds, volume, forceStart);
		}

		return channel;
	}

	public MAUChannel Play (MAUSoundType type, AudioClip clip){
		MAUChannel channel = GetAvailableChannel();
		if (channel != null) {
			channel.Play (type, clip);
		}

		return channel;
	}

	public void Play(MAUChannel channel, MAUSoundType type, string name, bool fadeIn = false, float seekSeconds = 0, float volume = -1, bool forceStart = false) {
		if (channel == null) {
			// A null channel falls back to the pooled overload, which comes back here with a real
			// channel.
			Play (type, name, fadeIn, seekSeconds, volume, forceStart);
			return;
		}

		string clipName = "Sound/" + type.ToString() + "/" + name;
		AudioClip clip = Resources.Load<AudioClip> (clipName);

		if (clip != null && channel != null) {
			channel.Play(type, clip, fadeIn, seekSeconds, volume, forceStart);
		}
		else {
			Debug.LogError("[MAUSoundPlayOnce] No se ha encontrado el audio: " + clipName);
		}
	}
		
	public void FadeOutPool (float time) {
		foreach (MAUChannel channel in availableAudioChannels) {
			channel.FadeOut(time);
		}
	}

	public void ClearPoolAudioClips() {
		foreach (var channel in availableAudioChannels) {
			channel.ResetDefault ();
		}
	}
}
