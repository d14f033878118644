// Stand-in for Unity's assets and Resources: text assets and PNG textures from the Resources folder
// beside the program, prefabs that the host registers, and textures that keep real pixels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset(byte[] data) { this.data = data; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return data; } }
	}

	/// <summary>
	/// This clip and AnimationClip both last 1 second here until the length is set, unlike Unity,
	/// where length is read-only and taken from the clip's data.
	/// </summary>
	public class AudioClip : Object { public float length { get; set; } = 1; }
	public class AnimationClip : Object { public float length { get; set; } = 1; }
	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		public Shader shader { get; set; } = Shader.Find("Diffuse");
		/// <summary>The built-in shaders' properties: "_Color" and "_MainTex".</summary>
		public bool HasProperty(string propertyName) { return propertyName == "_Color" || propertyName == "_MainTex"; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, which returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	/// <summary>Pixels are kept as colours, row 0 at the bottom as in Unity.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format { get; private set; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height; this.format = format;
			pixels = Enumerable.Repeat(new Color(0.804f, 0.804f, 0.804f, 1f), width * height).ToArray();
		}
		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors)
		{
			if (colors.Length != pixels.Length) throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of the texture");
			pixels = (Color[])colors.Clone();
		}
		/// <summary>Instantiate's copy: the same size and pixels.</summary>
		internal Texture2D Copy() { return new Texture2D(width, height, format, false) { pixels = (Color[])pixels.Clone() }; }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		public bool LoadImage(byte[] data)
		{
			ImageResult img;
			try { img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			width = img.Width; height = img.Height;
			pixels = new Color[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int i = ((height - 1 - y) * width + x) * 4;
					pixels[y * width + x] = new Color(img.Data[i] / 255f, img.Data[i + 1] / 255f, img.Data[i + 2] / 255f, img.Data[i + 3] / 255f);
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			var data = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					int i = ((height - 1 - y) * width + x) * 4;
					data[i] = Byte(c.r); data[i + 1] = Byte(c.g); data[i + 2] = Byte(c.b); data[i + 3] = Byte(c.a);
				}
			using var stream = new MemoryStream();
			new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}
		static byte Byte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255); }

		/// <summary>Reads from the screen; the stand-in screen is blank (black).</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// <summary>
		/// The pivot is dropped here, unlike Unity, whose sprite keeps it.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		internal static void Clear() { loaded.Clear(); }
		static int Assets() { return Engine.LiveObjects().Count(o => !(o is GameObject || o is Component)); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue(path, out Object o) && o && type.IsInstanceOfType(o)) return o;
			o = null;
			if (Engine.prefabs.TryGetValue(path, out GameObject prefab)) o = prefab;
			else
			{
				string dir = Path.GetDirectoryName(Path.Combine(Root, path));
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
				if (file == null) return null;
				// Only a .png file becomes a texture here; any other extension, .jpg included,
				// loads as a TextAsset, whereas Unity imports the image files in Resources as
				// textures.
				if (file.EndsWith(".png"))
				{
					var tex = new Texture2D(2, 2);
					tex.LoadImage(File.ReadAllBytes(file));
					o = tex;
				}
				else o = new TextAsset(File.ReadAllBytes(file));
				o.name = Path.GetFileName(path);
			}
			if (!type.IsInstanceOfType(o)) return null;
			return loaded[path] = o;
		}

		/// <summary>Lets go of the loaded assets that nothing holds any more.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			int before = Assets();
			loaded.Clear();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Debug.Log("Unloading " + (before - Assets()) + " unused Assets to reduce memory usage. Loaded Objects now: " + Engine.LiveObjects().Count() + ".");
			var done = new AsyncOperation(null);
			// The operation is already done when it is returned, unlike Unity's, which finishes
			// over later frames.
			done.Finish();
			return done;
		}
	}
}
