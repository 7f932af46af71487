// Stand-in for the engine's camera, renderers, textures (with a real PNG encoder), meshes, particles and audio.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Gives cameras, renderers, textures, meshes, particles and audio enough state to be queried
	/// without drawing anything. Cameras map between screen and world through an orthographic view,
	/// textures keep pixel arrays that can be read, written and saved as PNG, and audio only
	/// records and prints what it plays.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Color backgroundColor = new Color(49 / 255f, 77 / 255f, 121 / 255f, 5 / 255f);
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Components(typeof(Camera)))
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public float aspect => pixelRect.width / pixelRect.height;
		public Rect pixelRect => targetTexture != null ? new Rect(0, 0, targetTexture.width, targetTexture.height) : new Rect(0, 0, Screen.width, Screen.height);
		/// <summary>
		/// Every camera is treated as orthographic here; the engine also has perspective cameras,
		/// for which these conversions differ.
		/// </summary>
		internal Rect ViewRect()
		{
			var p = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Rect(p.x - w, p.y - h, w * 2, h * 2);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var r = ViewRect();
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, transform.position.z + v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelRect.width, s.y / pixelRect.height, s.z));
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var r = ViewRect();
			return new Vector3((w.x - r.x) / r.width * pixelRect.width, (w.y - r.y) / r.height * pixelRect.height, w.z - transform.position.z);
		}
		/// <summary>Fills the target (or the screen) with the background colour; sprites are not drawn.</summary>
		public void Render()
		{
			var target = targetTexture ?? RenderTexture.Screen();
			Array.Fill(target.pixels, (Color32)backgroundColor);
		}
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
		public virtual Bounds bounds
		{
			get
			{
				var mf = GetComponent<MeshFilter>();
				var size = mf != null && mf.sharedMesh != null ? mf.sharedMesh.Size() : Vector3.one;
				var s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				var s = Vector3.Scale(sprite.bounds.size, transform.lossyScale);
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), 0));
			}
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
		/// <summary>
		/// The pivot is dropped, so bounds stay centred on the origin, while the engine offsets a
		/// sprite's bounds by its pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
			new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class RenderTexture : Texture
	{
		internal Color32[] pixels;
		static RenderTexture screen;
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width; this.height = height;
			pixels = new Color32[width * height];
		}
		internal static RenderTexture Screen()
		{
			if (screen == null || screen.width != UnityEngine.Screen.width || screen.height != UnityEngine.Screen.height)
				screen = new RenderTexture(UnityEngine.Screen.width, UnityEngine.Screen.height, 24);
			return screen;
		}
	}

	public class Texture2D : Texture
	{
		readonly Color32[] pixels;
		readonly TextureFormat format;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width; this.height = height; this.format = format;
			pixels = new Color32[width * height];
		}
		public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public void SetPixels(Color[] colors) { for (int i = 0; i < pixels.Length; i++) pixels[i] = colors[i]; }
		/// <summary>
		/// Empty here, where the engine uploads the pixels to the GPU; reads use the array
		/// directly, so unapplied changes still show.
		/// </summary>
		public void Apply() { }
		/// <summary>Copies a rectangle of the active render texture (or the screen) to (destX, destY); one outside either logs an error and reads nothing.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			var src = RenderTexture.active ?? RenderTexture.Screen();
			if (source.x < 0 || source.y < 0 || source.x + source.width > src.width || source.y + source.height > src.height || destX + source.width > width || destY + source.height > height)
			{
				Debug.LogError("Trying to read pixels out of bounds");
				return;
			}
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y;
					SetPixel(destX + x, destY + y, src.pixels[sy * src.width + sx]);
				}
		}
		/// <summary>A real PNG: 8-bit RGB or RGBA, rows from the top, zlib-compressed.</summary>
		public byte[] EncodeToPNG()
		{
			bool alpha = format != TextureFormat.RGB24;
			int channels = alpha ? 4 : 3;
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					var p = pixels[y * width + x];
					raw.WriteByte(p.r); raw.WriteByte(p.g); raw.WriteByte(p.b);
					if (alpha) raw.WriteByte(p.a);
				}
			}
			var packed = new MemoryStream();
			using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			BigEndian(header, width); BigEndian(header, height);
			header.Write(new byte[] { 8, (byte)(alpha ? 6 : 2), 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BigEndian(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
		static void Chunk(Stream s, string type, byte[] data)
		{
			BigEndian(s, data.Length);
			var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(body);
			uint crc = 0xFFFFFFFF;
			foreach (var b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(s, (int)~crc);
		}
	}

	public sealed class Mesh : Object
	{
		[SerializeField] Vector3[] vertexData = new Vector3[0];
		[SerializeField] Vector2[] uvData = new Vector2[0], uv2Data = new Vector2[0];
		[SerializeField] Color[] colorData = new Color[0];
		/// <summary>Each read gives a copy and each write takes one, as in the engine.</summary>
		public Vector3[] vertices { get => Clone(vertexData); set => vertexData = Clone(value); }
		public Vector2[] uv { get => Clone(uvData); set => uvData = Clone(value); }
		public Vector2[] uv2 { get => Clone(uv2Data); set => uv2Data = Clone(value); }
		public Color[] colors { get => Clone(colorData); set => colorData = Clone(value); }
		public int vertexCount => vertexData.Length;
		internal Vector3 Size()
		{
			if (vertexData.Length == 0) return Vector3.one;
			var b = new Bounds(vertexData[0], Vector3.zero);
			foreach (var v in vertexData) b.Encapsulate(v);
			return b.size;
		}
		internal Mesh Copy() => new Mesh { name = name, vertices = vertexData, uv = uvData, uv2 = uv2Data, colors = colorData };
		static T[] Clone<T>(T[] a) => (T[])a.Clone();
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] Mesh instance;
		/// <summary>The first read makes this filter's own copy of the shared mesh (a 10 x 10 plane when none is set).</summary>
		public Mesh mesh
		{
			get { if (instance == null) sharedMesh = instance = sharedMesh == null ? Plane() : sharedMesh.Copy(); return instance; }
			set { sharedMesh = instance = value; }
		}
		static Mesh Plane()
		{
			var vertices = new Vector3[121];
			var uv = new Vector2[121];
			for (int i = 0; i < 121; i++)
			{
				vertices[i] = new Vector3(i % 11 - 5, 0, i / 11 - 5);
				uv[i] = new Vector2(i % 11 / 10f, i / 11 / 10f);
			}
			return new Mesh { name = "Plane", vertices = vertices, uv = uv };
		}
	}

	public class ParticleSystem : Component
	{
		public float startDelay, emissionRate = 10;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only a flag: nothing is emitted or simulated, and Stop does the same as Pause.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		public void Stop() => isPlaying = false;
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		/// <summary>
		/// Only the name and length are kept; channels and stream are ignored and no samples are
		/// stored.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	/// <summary>Remembers what it plays and prints it.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public static readonly System.Collections.Generic.List<string> played = new System.Collections.Generic.List<string>();
		public void Play()
		{
			isPlaying = true;
			Report(clip, volume);
		}
		public void PlayOneShot(AudioClip c, float volumeScale = 1) => Report(c, volume * volumeScale);
		public void Stop() => isPlaying = false;
		bool paused;
		public void Pause() { paused |= isPlaying; isPlaying = false; Engine.Print("sound: " + clip?.name + " paused"); }
		public void UnPause() { if (!paused) return; paused = false; isPlaying = true; Engine.Print("sound: " + clip?.name + " resumed"); }
		void Report(AudioClip c, float v)
		{
			string line = "sound: " + (c == null ? "(none)" : c.name) + " volume " + v.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + (loop ? " loop" : "");
			played.Add(line);
			Engine.Print(line);
		}
	}
}
