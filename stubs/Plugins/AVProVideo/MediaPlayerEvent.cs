// Stands in for AVPro Video's MediaPlayerEvent (the event a MediaPlayer sends to its listeners) and its ErrorCode.
using System;
using System.Collections.Generic;

namespace RenderHeads.Media.AVProVideo
{
	public enum ErrorCode
	{
		None,
		LoadFailed
	}

	public class MediaPlayerEvent
	{
		/// <summary>
		/// Holds fewer event types than AVPro's enum.
		/// </summary>
		public enum EventType
		{
			ReadyToPlay,
			Started,
			FinishedPlaying,
			Error
		}

		readonly List<Action<MediaPlayer, EventType, ErrorCode>> m_Listeners = new List<Action<MediaPlayer, EventType, ErrorCode>>();

		public void AddListener(Action<MediaPlayer, EventType, ErrorCode> call) { m_Listeners.Add(call); }
		public void RemoveAllListeners() { m_Listeners.Clear(); }

		internal void Invoke(MediaPlayer mp, EventType et, ErrorCode errorCode)
		{
			foreach (Action<MediaPlayer, EventType, ErrorCode> call in m_Listeners.ToArray())
				call(mp, et, errorCode);
		}
	}
}
