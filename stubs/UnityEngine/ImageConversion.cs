// Stand-in for the Unity engine: PNG encoding of a Texture2D's pixels, and reading a PNG's size back.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public static class ImageConversion
	{
		static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
		static uint[] crcTable;

		/// <summary>
		/// A real PNG: 8-bit RGB for RGB24 textures, else 8-bit RGBA; top row first.
		/// </summary>
		public static byte[] EncodeToPNG(this Texture2D tex)
		{
			bool rgb = tex.format == TextureFormat.RGB24;
			int channels = rgb ? 3 : 4;
			var raw = new MemoryStream();
			for (int y = tex.height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < tex.width; x++)
				{
					raw.Write(tex.pixels, (y * tex.width + x) * 4, channels);
				}
			}
			var packed = new MemoryStream();
			using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true))
			{
				raw.Position = 0;
				raw.CopyTo(z);
			}

			var header = new byte[13];
			WriteInt(header, 0, tex.width);
			WriteInt(header, 4, tex.height);
			header[8] = 8;
			header[9] = (byte)(rgb ? 2 : 6);

			var png = new MemoryStream();
			png.Write(Signature, 0, Signature.Length);
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>
		/// Takes the width and height from a PNG's header (the pixels stay blank); false for bytes
		/// that are not a PNG.
		/// </summary>
		public static bool LoadImage(this Texture2D tex, byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			for (int i = 0; i < Signature.Length; i++)
			{
				if (data[i] != Signature[i]) return false;
			}
			if (Encoding.ASCII.GetString(data, 12, 4) != "IHDR") return false;
			int width = ReadInt(data, 16), height = ReadInt(data, 20);
			if (width <= 0 || height <= 0) return false;
			// Resize leaves every pixel opaque black, whereas Unity's LoadImage fills the texture
			// with the decoded image.
			tex.Resize(width, height);
			return true;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			var length = new byte[4];
			WriteInt(length, 0, data.Length);
			s.Write(length, 0, 4);
			var body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
			Array.Copy(data, 0, body, 4, data.Length);
			s.Write(body, 0, body.Length);
			var crc = new byte[4];
			WriteInt(crc, 0, (int)Crc32(body));
			s.Write(crc, 0, 4);
		}

		static uint Crc32(byte[] bytes)
		{
			if (crcTable == null)
			{
				crcTable = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					crcTable[n] = c;
				}
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in bytes) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}

		static void WriteInt(byte[] buffer, int at, int value)
		{
			buffer[at] = (byte)(value >> 24);
			buffer[at + 1] = (byte)(value >> 16);
			buffer[at + 2] = (byte)(value >> 8);
			buffer[at + 3] = (byte)value;
		}

		static int ReadInt(byte[] buffer, int at) => buffer[at] << 24 | buffer[at + 1] << 16 | buffer[at + 2] << 8 | buffer[at + 3];
	}
}
