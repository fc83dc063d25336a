// Stands in for AVPro Video's MediaPlayer: opens a real file, "plays" it for the length its header gives (an MP4's movie header box) as frames pass and sends its events from Update; no picture or sound.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	public class MediaPlayer : MonoBehaviour
	{
		public enum FileLocation
		{
			AbsolutePathOrURL
		}

		const int VideoWidth = 1920;
		const int VideoHeight = 1080;

		public sealed class MediaControl
		{
			readonly MediaPlayer m_Player;

			internal MediaControl(MediaPlayer player) { m_Player = player; }

			public void SetLooping(bool looping) { m_Player.m_Looping = looping; }
			public void Seek(float timeMs) { m_Player.m_TimeMs = Mathf.Clamp(timeMs, 0f, m_Player.m_DurationMs); }
			public float GetCurrentTimeMs() { return m_Player.m_TimeMs; }
		}

		public sealed class MediaInfo
		{
			readonly MediaPlayer m_Player;

			internal MediaInfo(MediaPlayer player) { m_Player = player; }

			public float GetDurationMs() { return m_Player.m_Control != null ? m_Player.m_DurationMs : 0f; }
			/// <summary>
			/// Width and height are fixed here at 1920 by 1080 for any open file, whatever its
			/// content; AVPro Video reports the video's own size.
			/// </summary>
			public int GetVideoWidth() { return m_Player.m_Control != null ? VideoWidth : 0; }
			public int GetVideoHeight() { return m_Player.m_Control != null ? VideoHeight : 0; }
		}

		readonly MediaPlayerEvent m_Events = new MediaPlayerEvent();
		readonly Queue<MediaPlayerEvent.EventType> m_Pending = new Queue<MediaPlayerEvent.EventType>();
		MediaControl m_Control;
		MediaInfo m_Info;
		bool m_Looping;
		bool m_Ready;
		bool m_AutoPlay;
		bool m_Playing;
		bool m_StartedSent;
		float m_TimeMs;
		float m_DurationMs;

		public MediaControl Control { get { return m_Control; } }
		public MediaInfo Info { get { return m_Info ?? (m_Info = new MediaInfo(this)); } }
		public MediaPlayerEvent Events { get { return m_Events; } }

		public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay)
		{
			CloseVideo();
			// location is ignored here: any path that is not rooted, a URL included, is looked up
			// under the streaming assets folder, so a URL ends in Error, whereas AVPro Video opens
			// an AbsolutePathOrURL path or URL as given.
			if (!string.IsNullOrEmpty(path) && !Path.IsPathRooted(path))
				path = Path.Combine(Application.streamingAssetsPath, path);
			// Only a file whose MP4 movie header gives a duration opens here; any other file
			// queues Error, where AVPro Video would decode it if the platform supports its format.
			if (string.IsNullOrEmpty(path) || !File.Exists(path) || (m_DurationMs = ReadDurationMs(path)) <= 0f)
			{
				m_Pending.Enqueue(MediaPlayerEvent.EventType.Error);
				return false;
			}
			m_Control = new MediaControl(this);
			m_AutoPlay = autoPlay;
			m_Pending.Enqueue(MediaPlayerEvent.EventType.ReadyToPlay);
			return true;
		}

		public void Play()
		{
			if (m_Control == null)
				return;
			if (m_TimeMs >= m_DurationMs)
				m_TimeMs = 0f;
			if (!m_Playing)
				m_StartedSent = false;
			m_Playing = true;
		}

		public void Pause()
		{
			m_Playing = false;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public void CloseVideo()
		{
			m_Control = null;
			m_Ready = false;
			m_AutoPlay = false;
			m_Playing = false;
			m_TimeMs = 0f;
			m_Pending.Clear();
		}

		void Update()
		{
			while (m_Pending.Count > 0)
			{
				MediaPlayerEvent.EventType et = m_Pending.Dequeue();
				if (et == MediaPlayerEvent.EventType.ReadyToPlay)
				{
					m_Ready = true;
					if (m_AutoPlay)
						Play();
				}
				m_Events.Invoke(this, et, et == MediaPlayerEvent.EventType.Error ? ErrorCode.LoadFailed : ErrorCode.None);
			}
			if (!m_Ready || !m_Playing)
				return;
			if (!m_StartedSent)
			{
				m_StartedSent = true;
				m_Events.Invoke(this, MediaPlayerEvent.EventType.Started, ErrorCode.None);
				return;
			}
			m_TimeMs += Time.deltaTime * 1000f;
			if (m_TimeMs < m_DurationMs)
				return;
			if (m_Looping)
			{
				m_TimeMs %= m_DurationMs;
				return;
			}
			m_TimeMs = m_DurationMs;
			m_Playing = false;
			m_Events.Invoke(this, MediaPlayerEvent.EventType.FinishedPlaying, ErrorCode.None);
		}

		// The movie's length from its header: an MP4's movie header box (moov/mvhd), its duration over its timescale; 0 when it has none.
		static float ReadDurationMs(string path)
		{
			byte[] data = File.ReadAllBytes(path);
			int moov = FindBox(data, 0, data.Length, "moov");
			int mvhd = moov < 0 ? -1 : FindBox(data, moov + 8, moov + (int)BigEndian(data, moov, 4), "mvhd");
			bool v1 = mvhd >= 0 && data[mvhd + 8] == 1;
			if (mvhd < 0 || mvhd + (v1 ? 40 : 28) > data.Length)
				return 0f;
			ulong timescale = BigEndian(data, mvhd + (v1 ? 28 : 20), 4);
			ulong duration = BigEndian(data, mvhd + (v1 ? 32 : 24), v1 ? 8 : 4);
			return timescale == 0 ? 0f : duration * 1000f / timescale;
		}

		// The offset of the first box of that type between start and end (each box: a 32-bit size, its type, its content).
		static int FindBox(byte[] data, int start, int end, string type)
		{
			end = System.Math.Min(end, data.Length);
			for (int at = start; at + 8 <= end; )
			{
				if (Encoding.ASCII.GetString(data, at + 4, 4) == type)
					return at;
				ulong size = BigEndian(data, at, 4);
				if (size < 8)
					return -1;
				at += (int)size;
			}
			return -1;
		}

		static ulong BigEndian(byte[] data, int at, int bytes)
		{
			ulong value = 0;
			for (int i = 0; i < bytes; i++)
				value = (value << 8) | data[at + i];
			return value;
		}
	}
}
