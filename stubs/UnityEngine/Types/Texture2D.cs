// Stand-in for the Unity engine (UnityEngine): headless; a texture keeps the file bytes it was loaded from
// (no decoding) or its own pixel bytes, which start black, since nothing is ever drawn to the screen.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4
	}

	public class Texture2D : Texture
	{
		readonly TextureFormat format;
		byte[] pixels;
		byte[] file;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.format = format;
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * (int)format];
		}

		// Keeps the bytes; a PNG's size is read from its header.
		public bool LoadImage(byte[] data)
		{
			// Unity decodes the image and returns false for data it cannot decode; here any
			// non-empty data gives true and the pixels are never filled from it.
			if (data == null || data.Length == 0)
			{
				return false;
			}
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = BigEndian(data, 16);
				height = BigEndian(data, 20);
				pixels = new byte[width * height * (int)format];
			}
			file = data;
			return true;
		}

		// The screen is blank here, so the pixels read are black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int bpp = (int)format;
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
			{
				for (int x = 0; x < (int)source.width && destX + x < width; x++)
				{
					Array.Clear(pixels, ((destY + y) * width + destX + x) * bpp, bpp);
				}
			}
			file = null;
		}

		/// <summary>
		/// Does nothing here; Unity uploads the pixel changes to the GPU.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			// After LoadImage of PNG bytes, a copy of those bytes comes back unchanged, where
			// Unity encodes the texture's current pixels.
			if (file != null && file.Length >= 4 && file[1] == 'P')
			{
				return (byte[])file.Clone();
			}
			int bpp = (int)format, stride = width * bpp;
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				raw.Write(pixels, y * stride, stride);
			}
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
			{
				raw.WriteTo(z);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			WriteBigEndian(header, 0, width);
			WriteBigEndian(header, 4, height);
			header[8] = 8;
			header[9] = (byte)(bpp == 3 ? 2 : 6);
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(MemoryStream png, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length + 4];
			Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
			data.CopyTo(body, 4);
			byte[] length = new byte[4];
			WriteBigEndian(length, 0, data.Length);
			WriteBigEndian(body, 4 + data.Length, (int)Crc32(body, 4 + data.Length));
			png.Write(length);
			png.Write(body);
		}

		internal static uint Crc32(byte[] data, int count)
		{
			uint crc = 0xFFFFFFFF;
			for (int i = 0; i < count; i++)
			{
				crc ^= data[i];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			return ~crc;
		}

		static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }

		static void WriteBigEndian(byte[] b, int i, int v)
		{
			b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v;
		}
	}
}
