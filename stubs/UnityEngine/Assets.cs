// Stand-in for the Unity engine's assets (Resources, Sprite, Texture2D, TextAsset, AudioClip). The
// art is not in the repo: Resources.Load gives a blank placeholder named by its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { RGB24, ARGB32, RGBA32 }

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path) { return Load(path, typeof(Sprite)); }

		/// <summary>
		/// Unity's Resources.Load gives null when nothing is at the path. In this stub every path
		/// gives a blank asset, cached by type and path, and the one-argument Load always makes a
		/// Sprite.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			Object asset;
			if (!loaded.TryGetValue(type.Name + ":" + path, out asset))
			{
				if (type == typeof(Sprite))
					asset = Sprite.Create(Load<Texture2D>(path), new Rect(0, 0, 256, 256), new Vector2(0.5f, 0.5f));
				else if (type == typeof(Texture2D))
					asset = new Texture2D(256, 256);
				else
					asset = (Object)Activator.CreateInstance(type);
				asset.name = path;
				loaded[type.Name + ":" + path] = asset;
			}
			return asset;
		}

		/// <summary>Frees nothing: the placeholders take no memory worth freeing.</summary>
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset(string text) { content = text; }

		public string text { get { return content; } }
	}

	public class AudioClip : Object { }

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		/// <summary>
		/// The pivot is ignored in this stub, unlike Unity, and the sprite takes the texture's
		/// name.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class Texture2D : Object
	{
		public readonly int width, height;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }

		/// <summary>
		/// In this stub the format and mipmap arguments are ignored, whereas Unity uses them for
		/// the texture's storage.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>No renderer: the copied screen pixels are blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

		/// <summary>A real PNG of the texture's (blank) pixels.</summary>
		public byte[] EncodeToPNG()
		{
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			var pixels = new MemoryStream();
			using (var zlib = new ZLibStream(pixels, CompressionLevel.Fastest, true))
			{
				var row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++)
					zlib.Write(row, 0, row.Length);
			}
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>A texture of the size an image file (PNG or JPEG) gives; null when it is none.</summary>
		internal static Texture2D FromImage(byte[] data)
		{
			if (data == null || data.Length < 24)
				return null;
			if (data[0] == 137 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
				return new Texture2D(ReadBigEndian(data, 16, 4), ReadBigEndian(data, 20, 4));
			for (int i = 2; data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length; i += 2 + ReadBigEndian(data, i + 2, 2))
				if (data[i + 1] == 0xC0 || data[i + 1] == 0xC2)
					return new Texture2D(ReadBigEndian(data, i + 7, 2), ReadBigEndian(data, i + 5, 2));
			return null;
		}

		static int ReadBigEndian(byte[] data, int at, int count)
		{
			int value = 0;
			for (int i = 0; i < count; i++)
				value = value << 8 | data[at + i];
			return value;
		}

		static void BigEndian(byte[] buffer, int at, int value)
		{
			for (int i = 0; i < 4; i++)
				buffer[at + i] = (byte)(value >> 24 - 8 * i);
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			var head = new byte[8];
			BigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++)
				head[4 + i] = (byte)type[i];
			png.Write(head, 0, 8);
			png.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ crc >> 1 : crc >> 1;
			}
			var tail = new byte[4];
			BigEndian(tail, 0, (int)~crc);
			png.Write(tail, 0, 4);
		}
	}
}
