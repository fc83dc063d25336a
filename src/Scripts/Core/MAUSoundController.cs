/*
 * Keeps one persistent sound controller. It sets audio mixer group levels, registers every channel
 * for global pause and resume, and keys voice objects by character name. When a level finishes
 * loading, it maps the scene to a sound block, instantiates Resources "Sound/<block>_Sound", and
 * fades out and destroys the previous block's sounds. A LoadedGame event arms a one-time
 * DoAfterLoad call on the block's channels at the next level load. Interface cues go through a
 * MAUSoundPlayOnce component, and a test mode loops music, a voice line and footstep effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class MAUSoundController : MonoBehaviour {
	private GameObject voicesRoot = null;

	public AudioMixer audioMixer;

	/// <summary>
	/// Mixer levels read at startup, in decibels; SetVolume scales relative to them.
	/// </summary>
	private float FXDefaultVolume;
	private float AmbienceDefaultVolume;
	private float MusicDefaultVolume;
	private float VoiceDefaultVolume;
	private float InterfaceDefaultVolume;

	public MAUSoundPlayOnce PlayOnce;
	public AudioReverbZone reverbZone;

	public MAUVoice currentVoice;
	public string currentBlock;

	public AudioClip HighlightPhraseClip;
	public AudioClip TakeObjectClip;
	public AudioClip ForbidenClip;
	public AudioClip HighlightInventoryItemClip;
	public AudioClip OpenViewportClip;

	/// <summary>
	/// Holds at most one voice per character name and is cleared whenever the sound block changes.
	/// </summary>
	public Dictionary<string, MAUVoice> voiceObjects = new Dictionary<string, MAUVoice>();
	/// <summary>
	/// Channels of each loaded sound block, keyed by block name. A block's entry is removed when
	/// that block is unloaded.
	/// </summary>
	public Dictionary<string, MAUChannel[]> channelsPerBlock = new Dictionary<string, MAUChannel[]>();

	public AudioMixer AudioMixer {
		get {
			if(audioMixer == null) {
				audioMixer = Resources.Load("MasterMixer") as AudioMixer;
			}
			return audioMixer; 
		}
	}

	public float FXVolume { get;  private set; }
	public float MusicVolume { get;  private set; }
	public float VoiceVolume { get; private set;}

	public bool GeneralSoundPaused = false;

	private bool gameLoaded = false;


	// Test Audio
	private MAUChannel musicTestChannel;
	private MAUChannel voiceTestChannel;
	private MAUChannel fxTestChannel;
	private bool testing;

	public List<MAUChannel> totalChannelsInScene = new List<MAUChannel> ();

	public void Awake() {
		DontDestroyOnLoad(this);
		// The count includes this object, so more than one means another controller already
		// exists, and this one is destroyed before it reads the mixer.
		if (FindObjectsOfType(GetType()).Length > 1) {
			Destroy(gameObject);
			return;
		}

		// The mixer's initial values become the full-volume levels that SetVolume scales against.
		AudioMixer.GetFloat ("FXVolume", out FXDefaultVolume);
		AudioMixer.GetFloat ("AmbienceVolume", out AmbienceDefaultVolume);
		AudioMixer.GetFloat ("MusicVolume", out MusicDefaultVolume);
		AudioMixer.GetFloat ("VoiceVolume", out VoiceDefaultVolume);
		AudioMixer.GetFloat ("InterfaceVolume", out InterfaceDefaultVolume);

		// Starts FX (together with ambience and interface), music and voice at 0.8. For a default
		// level of 0 dB, that works out to about -3.7 dB.
		SetVolume (MAUSoundType.FX, 0.8f);
		SetVolume (MAUSoundType.Music, 0.8f);
		SetVolume (MAUSoundType.Voice, 0.8f);

		MAUMessaging.AddListener (GameEvent.LoadedGame, OnGameLoaded, false);
	}

	void Start() {
		MAUMessaging.AddListener (GameEvent.LevelFullyLoaded, OnLevelFullyLoaded, false);

		PlayOnce = GetComponent <MAUSoundPlayOnce>();
		if (PlayOnce == null) {
			PlayOnce = gameObject.AddComponent<MAUSoundPlayOnce>();
		}

		// Created in Start, so a RegisterVoice call made before Start would find voicesRoot null.
		voicesRoot = new GameObject ("Voices");
		voicesRoot.transform.SetParent (gameObject.transform);
	}


	void OnDestroy(){
		MAUMessaging.RemoveListener (GameEvent.LevelFullyLoaded, OnLevelFullyLoaded);
	}

	#region register
	public void RegisterChannel(MAUChannel channel) {
		if (!totalChannelsInScene.Contains (channel)) {
			totalChannelsInScene.Add (channel);
		}
	}

	  public void UnregisterChannel(MAUChannel channel) {
		if (totalChannelsInScene.Contains (channel)) {
			totalChannelsInScene.Remove (channel);
		}
	}

	public bool RegisterVoice(MAUVoice voice) {
		// Registering the same instance again returns true. A different voice with a name already
		// taken is refused: the method logs it and returns false.
		if (!voiceObjects.ContainsKey (voice.characterName)) {
			voiceObjects.Add (voice.characterName, voice);
            voice.gameObject.transform.SetParent(voicesRoot.transform);
            return true;
		} else {
			if (voiceObjects [voice.characterName] == voice)
            {
                return true;
            } else {
                Debug.Log("[MAUWorld][RegisterVoice] Ya existe la voz del personaje : " + voice.characterName);
            }
		}
        return false;
	}

	public void UnregisterVoice(MAUVoice voice) {
		if (voiceObjects.ContainsKey (voice.characterName)) {
			voiceObjects.Remove (voice.characterName);
		} else {
			Debug.Log("[MAUWorld][UnregisterVoice] No existe la voz del personaje : " + voice.characterName);
		}
	}
	#endregion

	#region Voice & Expression
	public MAUVoice GetVoice (string characterName) {
		if (voiceObjects.ContainsKey (characterName)) {
			return voiceObjects [characterName];
		} else {
			// The new voice is not added to voiceObjects here, so a repeated call creates another
			// instance unless the voice gets registered.
			GameObject voiceGO = (GameObject)Instantiate(Resources.Load("Sound/VoicePrefab"), Vector3.zero, Quaternion.identity);
			if (voiceGO != null) {
				voiceGO.name = "Voice_" + characterName;
				voiceGO.transform.SetParent (gameObject.transform);

				MAUVoice voice = voiceGO.GetComponent<MAUVoice> ();
				voice.characterName = characterName;

				return voice;
			} else {
				Debug.LogError ("[MAUWorld][GetVoice] Error al instanciar Sound/VoicePrefab - " + characterName);
				return null;
			}
		}
	}
			
	public MAUChannel PlayVoice(MAUScriptRow dialogRow){
		currentVoice = GetVoice (dialogRow.Character);
		currentVoice.Talk (dialogRow, 1f, true);

		return currentVoice.channelVoice;
	}

	public void SkipVoice(string character) {
		GetVoice (character).Skip ();
	}
	#endregion

	#region Pause & Resume
	public void PauseAllSound() {
		// Records the global state in GeneralSoundPaused, then pauses every registered channel.
		GeneralSoundPaused = true;
		foreach (MAUChannel ch in totalChannelsInScene)
		{
			ch.Pause ();
		}	
	}

	public void ResumeAllSound() { 
		GeneralSoundPaused = false;
		foreach (MAUChannel ch in totalChannelsInScene)
		{
			ch.Resume ();
		}
	}
	#endregion 

	#region Volume
	public void SetVolume (MAUSoundType type, float volume){

		float normalizedValue;

		switch (type) {

		case MAUSoundType.Music:
			MusicVolume = volume; 
			// Maps the 0..1 value to decibels on a log curve: level =
			// (default+80)·clamp01(log10(1+10v)) − 80. With a default of 0 dB, v=0 gives −80 dB,
			// v=0.8 gives about −3.7 dB, and any v≥0.9 reaches the default level.
			normalizedValue = (MusicDefaultVolume + 80f) * Mathf.Clamp01(Mathf.Log10(1 + volume *10)); 
			AudioMixer.SetFloat ("MusicVolume", normalizedValue - 80f);
			break;

		case MAUSoundType.Ambience:
		// Ambience and FX share one setting that drives the FX, Ambience and Interface groups.
		// Generic and Interface match no case and change nothing.
		case MAUSoundType.FX:
			FXVolume = volume;

			normalizedValue = (FXDefaultVolume + 80f) * Mathf.Clamp01(Mathf.Log10(1 + volume *10)); 
			AudioMixer.SetFloat ("FXVolume", normalizedValue - 80f);

			normalizedValue = (AmbienceDefaultVolume + 80f) * Mathf.Clamp01(Mathf.Log10(1 + volume *10)); 
			AudioMixer.SetFloat ("AmbienceVolume", normalizedValue - 80f);

			normalizedValue = (InterfaceDefaultVolume + 80f) * Mathf.Clamp01(Mathf.Log10(1 + volume *10)); 
			AudioMixer.SetFloat ("InterfaceVolume", normalizedValue - 80f);
			break;

		case MAUSoundType.Voice:
			VoiceVolume = volume;

			normalizedValue = (VoiceDefaultVolume + 80f) * Mathf.Clamp01(Mathf.Log10(1 + volume *10)); 
			AudioMixer.SetFloat ("VoiceVolume", normalizedValue - 80f);
			break;
		}
	}
	#endregion Volume

	#region handlers
	bool OnLevelFullyLoaded (GameEvent gameEvent, object[] param)
	{
		string newScene = SceneManager.GetActiveScene().name;

		// The Loading scene keeps the current block's sounds.
		if (newScene == "Loading") {
			return false;
		}
		// A new block is loaded when none is set or when the scene name does not start with the
		// current block.
		if (string.IsNullOrEmpty (currentBlock) || (!string.IsNullOrEmpty (currentBlock) && !newScene.StartsWith (currentBlock))) {
			// The coroutine runs up to its first yield before returning. Old voices are therefore
			// destroyed and the old entry removed while currentBlock still holds the previous
			// value.
			StartCoroutine(UnloadPreviousBlockSound (currentBlock));

			// The block is the first character of the scene name, except for "KickStart", which
			// stays whole. For example, "A03" and "A05" both give block "A" and keep the same
			// sounds.
			currentBlock = (newScene != "KickStart")?newScene.Substring(0, 1):newScene;
			reverbZone = null;

			GameObject blockSoundObject = Resources.Load<GameObject> ("Sound/" + currentBlock + "_Sound");
			if (blockSoundObject != null) {
				blockSoundObject = Instantiate<GameObject>(blockSoundObject);
				blockSoundObject.transform.SetParent (gameObject.transform);

				reverbZone = blockSoundObject.GetComponentInChildren<AudioReverbZone> ();
				channelsPerBlock [currentBlock] = blockSoundObject.GetComponentsInChildren<MAUChannel>();
			} else {
				Debug.LogError ("[MAUSoundController] No hay sonido para el bloque " + currentBlock);
			}
		}

		// gameLoaded is set by a LoadedGame event and is cleared after this level load whether or
		// not it was used.
		if (gameLoaded){
			foreach (MAUChannel ch in channelsPerBlock [currentBlock]) { 
				ch.DoAfterLoad ();
			}
		}

		gameLoaded = false;
		return false;
	}

	bool OnGameLoaded(GameEvent gameEvent, object[] param){
		gameLoaded = true;
		return false;
	}

	private IEnumerator UnloadPreviousBlockSound(string block) {
		PlayOnce.ClearPoolAudioClips ();

		if (!string.IsNullOrEmpty (block)) {
			if (voiceObjects != null) {
				foreach (MAUVoice voice in voiceObjects.Values) {
					Destroy (voice.gameObject);
				}
				voiceObjects.Clear ();
			}

			if (channelsPerBlock.ContainsKey (block) && channelsPerBlock[block].Length > 0) {
				// The block's root is taken as the parent of its first channel, and it is
				// destroyed after the fade.
				GameObject parentBlockGameObject = channelsPerBlock[block][0].gameObject.transform.parent.gameObject;

				MAUChannel[] removeChannels = channelsPerBlock [block];
				channelsPerBlock.Remove (block);
				foreach (MAUChannel channel in removeChannels) {
					channel.FadeOut (3);
				}

				// Waits 4 s, one second past the 3-second fade-out, before destroying the root.
				yield return new WaitForSeconds (4f);

				Destroy (parentBlockGameObject);
			} 
		}
	}
	#endregion

	public void PlayA03Kikiriki() {
		// The first call comes after 2 s, then one every 3 s until StopA03Kikiriki cancels it.
		InvokeRepeating ("PlayKikiriki", 2, 3);
	}

	private void PlayKikiriki() {
		MAUSL.PlaySoundOnce (MAUSoundType.FX, "B_DESPERTADOR_GALLO", false, 0f, 0.2f);
	}

	public void StopA03Kikiriki() {
		CancelInvoke ("PlayKikiriki");
	}

	// TEST
	public void PlayTestSounds() {
		testing = true;

		string[] songsNames = new string[] {"JohnKid", "Scriptorium", "Caytir", "Amsterdam", "PaulineSax"};

		// Picks one of five tracks at random and loops it with no reverb zone mix.
		musicTestChannel = MAUSL.PlaySoundOnce(MAUSoundType.Music, songsNames [UnityEngine.Random.Range (0, songsNames.Length)], true, 10f, 0.28f, true);
		musicTestChannel.AudioSource.loop = true;
		musicTestChannel.AudioSource.reverbZoneMix = 0f;
		StartCoroutine(PlayVoiceTest());

		fxTestChannel = MAUSL.PlaySoundOnce(MAUSoundType.FX, "StepTest", true, 0f, -1f, true);
		fxTestChannel.AudioSource.loop = true;
		fxTestChannel.AudioSource.reverbZoneMix = 0f;
	}

	private IEnumerator PlayVoiceTest() {
		MAUScriptRow row = MAUWorld.Instance.Script.GetRow("A03", "GinesSpeakingWithJohn", "OnOpen", "Enable", 1);
		do {
			voiceTestChannel = PlayVoice(row);

			if (testing) {
				// Replays the voice line every clip length plus 1.5 s while testing stays true.
				yield return new WaitForSeconds (voiceTestChannel.AudioSource.clip.length + 1.5f);
			}

		} while (testing);
	}

	/// <summary>
	/// Expects PlayTestSounds to have run first; otherwise the test channel fields are null.
	/// </summary>
	public void StopTestSounds() {
		testing = false;

		musicTestChannel.AudioSource.loop = false;
		musicTestChannel.Stop ();

		voiceTestChannel.AudioSource.loop = false;
		voiceTestChannel.Stop ();
		voiceTestChannel = null;

		fxTestChannel.AudioSource.loop = false;
		fxTestChannel.Stop ();
	}

	public void PlayHighlightPhrase() {
		PlayOnce.Play(MAUSoundType.Interface, HighlightPhraseClip);
	}

	public void PlayTakeObject() {
		PlayOnce.Play(MAUSoundType.Interface, TakeObjectClip);
	}

	public void PlayForbiden() {
		PlayOnce.Play(MAUSoundType.Interface, ForbidenClip);
	}

	public void PlayHighlightInventoryItem() {
		PlayOnce.Play(MAUSoundType.Interface, HighlightInventoryItemClip);
	}

	public void PlayOpenViewport() {
	}
}
