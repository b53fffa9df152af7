// Stand-in for the Unity engine (UnityEngine): textures kept in memory (no GPU), sprites,
// Resources and WWW, only what the game's scripts call. It is not Unity. PNG files are read with
// StbImageSharp and written with StbImageWriteSharp.
using System;
using System.IO;
using System.Linq;
using System.Text;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 }

	public enum SpriteMeshType { FullRect }

	/// <summary>
	/// Pixels as bytes, row 0 at the bottom.
	/// </summary>
	public class Texture2D : Object
	{
		public readonly int width, height;
		readonly Color32[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color32[width * height];
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		public Color[] GetPixels() { return Array.ConvertAll(pixels, p => (Color)p); }
		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
		public void SetPixels32(Color32[] colors) { Array.Copy(colors, pixels, pixels.Length); }

		public void SetPixels(Color[] colors)
		{
			for (int i = 0; i < pixels.Length; i++)
				pixels[i] = colors[i];
		}

		// Nothing to upload: there is no GPU.
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			byte[] data = new byte[pixels.Length * 4];
			CopyRows(data, true);
			using (MemoryStream stream = new MemoryStream())
			{
				new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}

		internal static Texture2D ReadPNG(byte[] png)
		{
			ImageResult image = ImageResult.FromMemory(png, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			Texture2D texture = new Texture2D(image.Width, image.Height);
			texture.CopyRows(image.Data, false);
			return texture;
		}

		// An image's rows go top first, a texture's bottom first.
		void CopyRows(byte[] data, bool toData)
		{
			for (int i = 0; i < pixels.Length; i++)
			{
				int j = ((height - 1 - i / width) * width + i % width) * 4;
				if (toData)
				{
					data[j] = pixels[i].r;
					data[j + 1] = pixels[i].g;
					data[j + 2] = pixels[i].b;
					data[j + 3] = pixels[i].a;
				}
				else
					pixels[i] = new Color32(data[j], data[j + 1], data[j + 2], data[j + 3]);
			}
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit;

		/// <summary>
		/// The pivot is given as a fraction of the rect and kept in pixels.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.FullRect)
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	/// <summary>
	/// Sprites from the PNG files under a folder.
	/// </summary>
	public static class Resources
	{
		// Stand-in only: the folder, set by the host.
		public static string folder = Path.GetFullPath("Resources");

		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(folder, path + ".png");
			return File.Exists(file) ? (T)(Object)LoadSprite(file) : null;
		}

		// Every PNG in the folder, in name order.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string directory = Path.Combine(folder, path);
			if (!Directory.Exists(directory))
				return new T[0];
			return Directory.GetFiles(directory, "*.png").OrderBy(f => f, StringComparer.Ordinal).Select(f => (T)(Object)LoadSprite(f)).ToArray();
		}

		static Sprite LoadSprite(string file)
		{
			Texture2D texture = Texture2D.ReadPNG(File.ReadAllBytes(file));
			Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one * 0.5f);
			sprite.name = texture.name = Path.GetFileNameWithoutExtension(file);
			return sprite;
		}
	}

	/// <summary>
	/// Reads a file:// address at once; text is "" when the file is missing.
	/// </summary>
	public class WWW : IDisposable
	{
		public string text = "";
		byte[] bytes;

		public WWW(string url)
		{
			string file = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			if (File.Exists(file))
			{
				bytes = File.ReadAllBytes(file);
				text = Encoding.UTF8.GetString(bytes);
			}
		}

		public Texture2D texture { get { return Texture2D.ReadPNG(bytes); } }

		public void Dispose() { bytes = null; }
	}
}
