// Stand-in for the Unity engine: Resources.Load from the Resources folder (Application.resourcesPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// Finds <folder>/<path>.<ext>; the type goes by the extension: png/jpg Texture2D, wav/ogg
	/// AudioClip, ttf Font, xml/txt TextAsset. A missing path gives null. Each path loads once.
	public static class Resources
	{
		private static readonly string[] extensions = { "png", "jpg", "wav", "ogg", "ttf", "xml", "txt" };
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			string folder = Path.GetFullPath(Application.resourcesPath);
			string key = folder + "|" + path;
			Object found;
			if (loaded.TryGetValue(key, out found))
			{
				return found;
			}
			foreach (string ext in extensions)
			{
				string file = Path.Combine(folder, path + "." + ext);
				if (File.Exists(file))
				{
					found = Read(file, ext, path);
					break;
				}
			}
			if (!ReferenceEquals(found, null))
			{
				loaded[key] = found;
			}
			return found;
		}

		private static Object Read(string file, string ext, string path)
		{
			Object asset;
			switch (ext)
			{
				case "png":
				case "jpg":
					Texture2D tex = new Texture2D();
					tex.path = path;
					ReadImageSize(File.ReadAllBytes(file), out tex.width, out tex.height);
					asset = tex;
					break;
				case "wav":
				case "ogg":
					AudioClip clip = new AudioClip();
					clip.length = ext == "wav" ? WavLength(File.ReadAllBytes(file)) : 0f;
					asset = clip;
					break;
				case "ttf":
					asset = new Font();
					break;
				default:
					TextAsset text = new TextAsset();
					text.text_ = File.ReadAllText(file, Encoding.UTF8);
					asset = text;
					break;
			}
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}

		/// Width and height from a PNG's IHDR or a JPEG's frame header (0 when unreadable).
		private static void ReadImageSize(byte[] b, out int width, out int height)
		{
			width = 0;
			height = 0;
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				return;
			}
			int i = 2;
			while (b.Length > 1 && b[0] == 0xFF && b[1] == 0xD8 && i + 9 < b.Length)
			{
				if (b[i] != 0xFF)
				{
					return;
				}
				int marker = b[i + 1];
				int len = (b[i + 2] << 8) | b[i + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					height = (b[i + 5] << 8) | b[i + 6];
					width = (b[i + 7] << 8) | b[i + 8];
					return;
				}
				i += 2 + len;
			}
		}

		/// Seconds of a PCM WAV file: data size over bytes per second.
		private static float WavLength(byte[] b)
		{
			if (b.Length < 44 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF")
			{
				return 0f;
			}
			int byteRate = BitConverter.ToInt32(b, 28);
			int i = 12;
			while (i + 8 <= b.Length)
			{
				string id = Encoding.ASCII.GetString(b, i, 4);
				int size = BitConverter.ToInt32(b, i + 4);
				if (id == "data")
				{
					return byteRate > 0 ? (float)size / byteRate : 0f;
				}
				i += 8 + size + (size & 1);
			}
			return 0f;
		}
	}
}
