using System.Collections.Generic;
using UnityEngine;

public class CALVETIASoundPlayOnce : MonoBehaviour {
	private GameObject pool;
	private List<CALVETIAChannel> availableAudioChannels = new List<CALVETIAChannel>();

	void Start() {
		pool = new GameObject ("AudioPool");
		pool.transform.SetParent (gameObject.transform);

		for (int i = 0; i < 10; i++) {
			GameObject channelObject = new GameObject("Audio" + availableAudioChannels.Count.ToString("00"));
			channelObject.transform.SetParent (pool.transform);
			channelObject.AddComponent<AudioSource>();

			CALVETIAChannel channel = channelObject.AddComponent<CALVETIAChannel>();
			availableAudioChannels.Add(channel);
		}
	}

	private CALVETIAChannel GetAvailableChannel() {
		if (pool == null) {
			return null;
		}

		CALVETIAChannel channel = null;
		foreach (CALVETIAChannel c in availableAudioChannels) {
			if (!c.IsPlaying && !c.IsPaused) {
				channel = c;
				break;
			}
		}

		if (channel == null) {
			GameObject channelObject = new GameObject("Audio" + availableAudioChannels.Count.ToString("00"));
			channelObject.transform.SetParent (pool.transform);
			channelObject.AddComponent<AudioSource>();

			channel = channelObject.AddComponent<CALVETIAChannel>();
			availableAudioChannels.Add(channel);
		}

		return channel;
	}

	public CALVETIAChannel Play (CALVETIASoundType type, string name, bool fadeIn = false, float seekSeconds = 0, float volume = -1, bool forceStart = false) {
		CALVETIAChannel channel = GetAvailableChannel ();

		if (channel != null) {
			Play (channel, type, name, fadeIn, seekSeconds, volume, forceStart);
		}

		return channel;
	}

	public CALVETIAChannel Play (CALVETIASoundType type, AudioClip clip){
		CALVETIAChannel channel = GetAvailableChannel();
		if (channel != null) {
			channel.Play (type, clip);
		}

		return channel;
	}

	public void Play(CALVETIAChannel channel, CALVETIASoundType type, string name, bool fadeIn = false, float seekSeconds = 0, float volume = -1, bool forceStart = false) {
		if (channel == null) {
			Play (type, name, fadeIn, seekSeconds, volume, forceStart);
			return;
		}

		string clipName = "Sound/" + type.ToString() + "/" + name;
		AudioClip clip = Resources.Load<AudioClip> (clipName);

		if (clip != null && channel != null) {
			channel.Play(type, clip, fadeIn, seekSeconds, volume, forceStart);
		}
		else {
			Debug.LogError("[CALVETIASoundPlayOnce] No se ha encontrado el audio: " + clipName);
		}
	}
		
	public void FadeOutPool (float time) {
		foreach (CALVETIAChannel channel in availableAudioChannels) {
			channel.FadeOut(time);
		}
	}

	public void ClearPoolAudioClips() {
		foreach (var channel in availableAudioChannels) {
			channel.ResetDefault ();
		}
	}
}
