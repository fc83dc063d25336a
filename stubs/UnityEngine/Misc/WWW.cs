// Stand-in for Unity: UnityEngine.WWW, for the local files src/ reads (file: URLs or plain paths), read at once.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		byte[] m_Bytes;

		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			try
			{
				m_Bytes = File.ReadAllBytes(path);
			}
			catch (Exception e)
			{
				error = "Couldn't open file " + path + ": " + e.Message;
				m_Bytes = new byte[0];
			}
		}

		public string url { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return error == null ? new StreamReader(new MemoryStream(m_Bytes), true).ReadToEnd() : null; } }

		// a movie from the file read; its length is not known here
		public MovieTexture movie { get { return error == null ? new MovieTexture() : null; } }

		public void LoadImageIntoTexture(Texture2D texture)
		{
			if (error == null) texture.LoadImage(m_Bytes, false);
		}

		public void Dispose() { }
	}
}
