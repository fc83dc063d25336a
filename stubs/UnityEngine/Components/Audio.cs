// Stand-in for Unity: AudioSource, AudioClip, audio filters and reverb zone (no sound; a clip plays until its length passes in real time).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; } = 44100;

		// Seconds; settable so the host can give a placeholder clip its length.
		public float length
		{
			get { return frequency > 0 ? (float)samples / frequency : 0f; }
			// Unity's AudioClip.length is read-only, but here setting it stores samples at the
			// held frequency; for example, 2.5 seconds at 44100 Hz gives 110250 samples.
			set { samples = (int)(value * frequency); }
		}

		/// <summary>
		/// channels and stream are ignored in this stub, while Unity keeps the channel count on the
		/// clip.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		AudioClip m_Clip;
		bool m_Playing;
		bool m_Paused;
		float m_StartTime;     // Time.unscaledTime at which time 0 was (while playing)
		float m_PausedTime;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float panStereo { get; set; }
		public float spatialBlend { get; set; }
		public float reverbZoneMix { get; set; } = 1f;
		public AudioRolloffMode rolloffMode { get; set; }
		public float maxDistance { get; set; } = 500f;
		public UnityEngine.Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

		float ClipLength { get { return m_Clip != null ? m_Clip.length : 0f; } }

		float Elapsed { get { return (Time.unscaledTime - m_StartTime) * Mathf.Abs(pitch); } }

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Paused || m_Clip == null)
					return false;
				if (!loop && Elapsed >= ClipLength)
					m_Playing = false;
				return m_Playing;
			}
		}

		// Playback position in seconds.
		public float time
		{
			get
			{
				if (m_Paused)
					return m_PausedTime;
				if (!isPlaying)
					return 0f;
				float length = ClipLength;
				return loop && length > 0f ? Elapsed % length : Elapsed;
			}
			set
			{
				if (m_Paused)
					m_PausedTime = value;
				else
					m_StartTime = Time.unscaledTime - value / Mathf.Max(Mathf.Abs(pitch), 0.0001f);
			}
		}

		public void Play()
		{
			m_Playing = m_Clip != null;
			m_Paused = false;
			m_StartTime = Time.unscaledTime;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
		}

		public void Pause()
		{
			if (!isPlaying)
				return;
			m_PausedTime = time;
			m_Paused = true;
		}

		public void UnPause()
		{
			if (!m_Paused)
				return;
			m_Paused = false;
			time = m_PausedTime;
		}
	}

	public sealed class AudioReverbZone : Behaviour
	{
		public AudioReverbPreset reverbPreset { get; set; } = AudioReverbPreset.Generic;
		public float minDistance { get; set; } = 10f;
		public float maxDistance { get; set; } = 15f;
	}

	public sealed class AudioLowPassFilter : Behaviour
	{
	}

	public sealed class AudioHighPassFilter : Behaviour
	{
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}

	// Float parameters kept by name; groups made by the host.
	public class AudioMixer : Object
	{
		readonly System.Collections.Generic.Dictionary<string, float> m_Floats = new System.Collections.Generic.Dictionary<string, float>();
		readonly System.Collections.Generic.List<AudioMixerGroup> m_Groups = new System.Collections.Generic.List<AudioMixerGroup>();

		/// <summary>
		/// Any name is stored here and true is returned, and GetFloat fails only for names never
		/// set; Unity returns false for a name the mixer does not expose.
		/// </summary>
		public bool SetFloat(string name, float value)
		{
			m_Floats[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value)
		{
			return m_Floats.TryGetValue(name, out value);
		}

		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			return m_Groups.FindAll(g => g.name.Contains(subPath)).ToArray();
		}

		// Stand-in hook for the host: a group of this mixer, found by FindMatchingGroups.
		public AudioMixerGroup AddGroup(string name)
		{
			AudioMixerGroup group = new AudioMixerGroup { name = name };
			m_Groups.Add(group);
			return group;
		}
	}
}
