// Stand-in for the Unity engine: renderers, sprites, materials, cameras and textures hold their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FilterMode
	{
		Bilinear,
		Trilinear,
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
	}

	public class Renderer : Component
	{
		Material instance;

		public bool enabled { get; set; } = true;

		// Each renderer has its own material.
		public Material material
		{
			get { return instance ?? (instance = new Material()); }
			set { instance = value; }
		}

		internal override void AfterClone()
		{
			if (instance != null) instance = new Material(instance);
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material()
		{
		}

		public Material(Material source)
		{
			color = source.color;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Color color { get; set; } = Color.white;

		public void SetTexture(string name, Texture value) => properties[name] = value;

		public void SetFloat(string name, float value) => properties[name] = value;
	}

	public class Sprite : Object
	{
		internal Sprite(Rect rect)
		{
			this.rect = rect;
		}

		public Rect rect { get; }

		/// <summary>
		/// Only the rect is kept; the texture, pivot and pixels per unit are dropped, unlike Unity,
		/// whose sprite keeps them.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite(rect);
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture { get; set; }

		public void Render()
		{
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; internal set; }
		public virtual int height { get; internal set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		// ReadPixels reads from this one.
		public static RenderTexture active { get; set; }
	}

	public class Texture2D : Texture
	{
		// RGBA, four bytes a pixel, bottom row first.
		internal byte[] pixels;
		internal TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			format = textureFormat;
			Resize(width, height);
		}

		internal void Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 4];
			for (int i = 3; i < pixels.Length; i += 4) pixels[i] = 255;
		}

		/// <summary>
		/// Copies a region of the active render texture to (destX, destY); nothing is drawn, so the
		/// region becomes opaque black.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			// Only the size of source is used: its x and y are ignored and the active render
			// texture is never read, whereas Unity copies that region of RenderTexture.active.
			for (int y = destY; y < destY + (int)source.height && y < height; y++)
			{
				for (int x = destX; x < destX + (int)source.width && x < width; x++)
				{
					int i = (y * width + x) * 4;
					pixels[i] = pixels[i + 1] = pixels[i + 2] = 0;
					pixels[i + 3] = 255;
				}
			}
		}
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
		}
	}
}
