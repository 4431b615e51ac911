// Stand-in for the Unity engine's rendering types, written for this project: nothing is drawn, each
// is the data the game reads and writes (materials, textures and pixels, sprites, cameras, particles).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Shader : Object { }

	public class Texture : Object
	{
		public FilterMode filterMode = FilterMode.Bilinear;
		public virtual int width { get { return 0; } }
		public virtual int height { get { return 0; } }
	}

	public class Texture2D : Texture
	{
		readonly int w, h;
		Color[] pixels;
		public TextureFormat format;
		public Texture2D (int width, int height) : this (width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// The mipChain argument is ignored: only one full-size pixel array is kept, where Unity
		/// also builds smaller mip levels for the texture.
		/// </summary>
		public Texture2D (int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			w = width; h = height; format = textureFormat;
			pixels = new Color[width * height];
		}
		public override int width { get { return w; } }
		public override int height { get { return h; } }
		public Color GetPixel (int x, int y) { return pixels[Mathf.Clamp (y, 0, h - 1) * w + Mathf.Clamp (x, 0, w - 1)]; }
		public void SetPixel (int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }
		public Color[] GetPixels () { return (Color[])pixels.Clone (); }
		/// <summary>
		/// The mip level is ignored and the full-size pixels always come back, while in Unity each
		/// level gives its own smaller array.
		/// </summary>
		public Color[] GetPixels (int miplevel) { return GetPixels (); }
		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel (x + i, y + j);
			return block;
		}
		public void SetPixels (Color[] colors) { Array.Copy (colors, pixels, Math.Min (colors.Length, pixels.Length)); }
		/// <summary>
		/// Does nothing, because pixels are read and written straight in the array; Unity's Apply
		/// uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply () { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture == null ? "" : texture.name };
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object> ();
		public Shader shader;
		public Material () { }
		public Material (Material source) { shader = source.shader; properties = new Dictionary<string, object> (source.properties); name = source.name; }
		T Get<T> (string key, T fallback) { return properties.TryGetValue (key, out object v) ? (T)v : fallback; }
		public Color color { get { return GetColor ("_Color"); } set { SetColor ("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset ("_MainTex"); } set { SetTextureOffset ("_MainTex", value); } }
		public Color GetColor (string n) { return Get (n, Color.white); }
		public void SetColor (string n, Color value) { properties[n] = value; }
		public Vector2 GetTextureOffset (string n) { return Get (n + "_Offset", Vector2.zero); }
		public void SetTextureOffset (string n, Vector2 value) { properties[n + "_Offset"] = value; }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		public Material[] sharedMaterials = new Material[1];
		bool instanced;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}
		/// <summary>This renderer's own copies of its materials, made on first use as in Unity.</summary>
		public Material[] materials
		{
			get { Instance (); return (Material[])sharedMaterials.Clone (); }
			set { sharedMaterials = (Material[])value.Clone (); instanced = true; }
		}
		public Material material { get { Instance (); return sharedMaterial; } set { sharedMaterial = value; } }
		void Instance ()
		{
			if (instanced) return;
			instanced = true;
			for (int i = 0; i < sharedMaterials.Length; i++)
				sharedMaterials[i] = sharedMaterials[i] == null ? new Material () : new Material (sharedMaterials[i]);
		}
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}
	public class LineRenderer : Renderer
	{
		/// <summary>
		/// Exactly two points are held, with no positionCount to change that as Unity's
		/// LineRenderer has, so an index above 1 throws.
		/// </summary>
		Vector3[] points = new Vector3[2];
		public float startWidth = 1f, endWidth = 1f;
		public void SetPosition (int index, Vector3 position) { points[index] = position; }
		public Vector3 GetPosition (int index) { return points[index]; }
	}
	public class TrailRenderer : Renderer
	{
		public float startWidth = 1f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		/// <summary>
		/// Only adds to particleCount, which nothing here ever lowers, whereas Unity's particles
		/// die when their lifetime ends; Play and Stop only flip isPlaying.
		/// </summary>
		public void Emit (int count) { particleCount += count; }
	}

	/// <summary>A camera: Camera.main is the enabled camera tagged MainCamera; screen and world points are
	/// converted through its transform, field of view and the Screen size.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, orthographicSize = 5f;
		public bool orthographic;
		public Rect rect = new Rect (0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.FindAll (typeof (Camera)))
					if (((Camera)o).enabled && ((Camera)o).CompareTag ("MainCamera")) return (Camera)o;
				return null;
			}
		}

		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
		public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

		float HalfHeight (float depthAt) { return orthographic ? orthographicSize : Mathf.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad) * depthAt; }

		public Vector3 ViewportToWorldPoint (Vector3 position)
		{
			float hh = HalfHeight (position.z), hw = hh * aspect;
			Vector3 local = new Vector3 ((position.x - 0.5f) * 2f * hw, (position.y - 0.5f) * 2f * hh, position.z);
			return transform.position + transform.TransformDirection (local);
		}
		public Vector3 ScreenToViewportPoint (Vector3 position) { return new Vector3 (position.x / pixelWidth, position.y / pixelHeight, position.z); }
		public Ray ViewportPointToRay (Vector3 position)
		{
			if (orthographic) return new Ray (ViewportToWorldPoint (new Vector3 (position.x, position.y, nearClipPlane)), transform.forward);
			return new Ray (transform.position, ViewportToWorldPoint (new Vector3 (position.x, position.y, 1f)) - transform.position);
		}
		public Ray ScreenPointToRay (Vector3 position) { return ViewportPointToRay (ScreenToViewportPoint (position)); }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
