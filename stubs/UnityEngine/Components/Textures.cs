// Stand-in for Unity: Texture, Texture2D (pixels held; EncodeToPNG writes a real PNG), RenderTexture, MovieTexture, Sprite, Font.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public sealed class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }

		/// <summary>
		/// mipChain and linear are ignored in this stub, while Unity uses them to build mipmaps and
		/// to choose linear or sRGB sampling.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
		{
			format = textureFormat;
			Resize(width, height);
		}

		public TextureFormat format { get; private set; }
		public override int width { get { return base.width; } set { } }
		public override int height { get { return base.height; } set { } }

		void Resize(int w, int h)
		{
			base.width = w;
			base.height = h;
			m_Pixels = new Color[w * h];
		}

		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, width - 1);
			y = Mathf.Clamp(y, 0, height - 1);
			return m_Pixels.Length == 0 ? Color.clear : m_Pixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
				m_Pixels[y * width + x] = color;
		}

		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}

		/// <summary>
		/// Empty here, while Unity uploads the set pixels to the GPU.
		/// </summary>
		public void Apply() { }

		// Reads from the screen or the active RenderTexture: nothing is drawn here, so the pixels become black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int j = 0; j < (int)source.height; j++)
				for (int i = 0; i < (int)source.width; i++)
					SetPixel(destX + i, destY + j, Color.black);
		}

		// Reads the size of a PNG (or keeps the texture when the data is not one); the pixels stay blank.
		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			// Only PNG data is recognised, by its first two bytes; Unity also loads JPG data.
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P')
				return false;
			Resize(ReadInt(data, 16), ReadInt(data, 20));
			return true;
		}

		static int ReadInt(byte[] data, int offset)
		{
			return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
		}

		// A PNG (8-bit RGBA, rows top first) of the held pixels.
		public byte[] EncodeToPNG()
		{
			int w = width, h = height;
			byte[] raw = new byte[h * (1 + w * 4)];
			int p = 0;
			for (int y = h - 1; y >= 0; y--)
			{
				raw[p++] = 0;
				for (int x = 0; x < w; x++)
				{
					Color c = m_Pixels[y * w + x];
					raw[p++] = ToByte(c.r);
					raw[p++] = ToByte(c.g);
					raw[p++] = ToByte(c.b);
					raw[p++] = ToByte(c.a);
				}
			}
			using (MemoryStream png = new MemoryStream())
			{
				png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
				byte[] header = new byte[13];
				WriteInt(header, 0, w);
				WriteInt(header, 4, h);
				header[8] = 8;
				header[9] = 6;
				WriteChunk(png, "IHDR", header);
				WriteChunk(png, "IDAT", Zlib(raw));
				WriteChunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}
		}

		static byte ToByte(float v) { return (byte)Mathf.Clamp(Mathf.RoundToInt(v * 255f), 0, 255); }

		static void WriteInt(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] chunk = new byte[8 + data.Length + 4];
			WriteInt(chunk, 0, data.Length);
			for (int i = 0; i < 4; i++)
				chunk[4 + i] = (byte)type[i];
			Array.Copy(data, 0, chunk, 8, data.Length);
			WriteInt(chunk, 8 + data.Length, (int)Crc32.Compute(chunk, 4, 4 + data.Length));
			png.Write(chunk, 0, chunk.Length);
		}

		// zlib stream: header, deflate data, Adler-32 of the raw bytes.
		static byte[] Zlib(byte[] raw)
		{
			using (MemoryStream output = new MemoryStream())
			{
				output.WriteByte(0x78);
				output.WriteByte(0x9C);
				using (DeflateStream deflate = new DeflateStream(output, CompressionLevel.Optimal, true))
					deflate.Write(raw, 0, raw.Length);
				uint a = 1, b = 0;
				foreach (byte v in raw)
				{
					a = (a + v) % 65521;
					b = (b + a) % 65521;
				}
				byte[] adler = new byte[4];
				WriteInt(adler, 0, (int)((b << 16) | a));
				output.Write(adler, 0, 4);
				return output.ToArray();
			}
		}
	}

	public class RenderTexture : Texture
	{
		bool m_Created;

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.ARGB32) { }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}

		public static RenderTexture active { get; set; }

		public int depth { get; set; }
		public int antiAliasing { get; set; } = 1;
		public RenderTextureFormat format { get; set; }

		public bool Create() { m_Created = true; return true; }
		public void Release() { m_Created = false; }
		public bool IsCreated() { return m_Created; }

		/// <summary>
		/// Does nothing in this stub, while Unity returns the texture to its pool of temporary
		/// render textures.
		/// </summary>
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	// A movie plays until Stop, or until its duration (when the host gives one) passes in real time.
	public sealed class MovieTexture : Texture
	{
		bool m_Playing;
		float m_Start;      // Time.unscaledTime at which the movie's time 0 was
		float m_Paused;     // movie time kept while not playing

		/// <summary>
		/// Settable here so the host can control it; in Unity it is read-only.
		/// </summary>
		public bool isReadyToPlay { get; set; } = true;
		public bool loop { get; set; }
		public float duration { get; set; } = -1f;

		public bool isPlaying
		{
			get
			{
				if (m_Playing && !loop && duration > 0f && Time.unscaledTime - m_Start >= duration)
					Stop();
				return m_Playing;
			}
		}

		public void Play()
		{
			if (!m_Playing)
				m_Start = Time.unscaledTime - m_Paused;
			m_Playing = true;
		}

		public void Pause()
		{
			if (isPlaying)
				m_Paused = Time.unscaledTime - m_Start;
			m_Playing = false;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = 0f;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }

		/// <summary>
		/// pivot is ignored in this stub, while Unity keeps it on the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
		}
	}

	public sealed class Font : Object
	{
	}
}
