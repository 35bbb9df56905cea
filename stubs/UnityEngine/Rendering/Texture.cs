// Stand-in for the Unity engine's Texture, Texture2D, TextureFormat, RenderTexture, Sprite and Font: images hold their pixels (nothing renders into them); PNG encoding is real.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>
	/// Only RGB24 is defined, with Unity's value 3.
	/// </summary>
	public enum TextureFormat
	{
		RGB24 = 3
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		readonly Color[] m_Pixels;

		/// <summary>
		/// Its pixels stay transparent black here, whereas Unity's whiteTexture is a white 4×4
		/// texture.
		/// </summary>
		public static Texture2D whiteTexture { get; } = new Texture2D(4, 4);

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGB24, true)
		{
		}

		/// <summary>
		/// textureFormat and mipChain are ignored, so every texture holds Color pixels, where Unity
		/// allocates storage in the given format with optional mipmaps.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Pixels = new Color[width * height];
			base.width = width;
			base.height = height;
			name = "";
		}

		// Coordinates outside the image wrap around (the default Repeat wrap mode).
		public Color GetPixel(int x, int y)
		{
			x = ((x % width) + width) % width;
			y = ((y % height) + height) % height;
			return m_Pixels[y * width + x];
		}

		// Nothing is ever drawn, so what is read from the active render texture is blank.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
			{
				for (int x = 0; x < (int)source.width && destX + x < width; x++)
					m_Pixels[(destY + y) * width + destX + x] = new Color(0f, 0f, 0f, 0f);
			}
		}

		public void Apply()
		{
		}

		// An 8-bit RGBA PNG of the pixels, bottom row last as Unity stores rows bottom-up.
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color32 c = m_Pixels[y * width + x];
						z.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
					}
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, (uint)width);
			BigEndian(header, 4, (uint)height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] buffer, int offset, uint value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		static void Chunk(MemoryStream png, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++)
				head[4 + i] = (byte)type[i];
			byte[] body = new byte[4 + data.Length];
			System.Array.Copy(head, 4, body, 0, 4);
			System.Array.Copy(data, 0, body, 4, data.Length);
			byte[] crc = new byte[4];
			BigEndian(crc, 0, Crc32.Compute(body));
			png.Write(head, 0, 8);
			png.Write(data, 0, data.Length);
			png.Write(crc, 0, 4);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth)
		{
			base.width = width;
			base.height = height;
			name = "";
		}
	}

	public class Sprite : Object
	{
	}

	public class Font : Object
	{
		public Font()
		{
			name = "";
		}
	}

	internal static class Crc32
	{
		internal static uint Compute(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return ~crc;
		}
	}
}
