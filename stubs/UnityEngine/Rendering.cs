// Stand-in for Unity's engine (UnityEngine): rendering kept as plain values (Renderer, Material, Shader, textures, Light, Camera, settings)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };

		public Material material { get { return materials[0]; } set { materials[0] = value; } }

		// no mesh: a unit box scaled and placed by the transform
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		// on, and its position inside the main camera's view
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!enabled || !gameObject.activeInHierarchy || cam == null)
					return false;
				Vector3 p = cam.transform.InverseTransformPoint(transform.position);
				float tan = (float)Math.Tan(cam.fieldOfView * Math.PI / 360.0);
				return p.z > Camera.nearClipPlane && p.z < Camera.farClipPlane && Math.Abs(p.y) <= p.z * tan && Math.Abs(p.x) <= p.z * tan * Camera.aspect;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public Vector2 mainTextureOffset
		{
			get { return offsets.TryGetValue("_MainTex", out Vector2 v) ? v : new Vector2(0f, 0f); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { return scales.TryGetValue("_MainTex", out Vector2 v) ? v : new Vector2(1f, 1f); }
			set { SetTextureScale("_MainTex", value); }
		}

		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }

		public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }

		public void SetColor(string name, Color value) { colors[name] = value; }

		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : new Color(1f, 1f, 1f, 1f); }

		public void SetFloat(string name, float value) { floats[name] = value; }

		public void SetTexture(string name, Texture value) { textures[name] = value; }

		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
	}

	public static class Shader
	{
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		static readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public static void SetGlobalFloat(string name, float value) { floats[name] = value; }

		public static void SetGlobalTexture(string name, Texture value) { textures[name] = value; }
	}

	public enum TextureFormat { RGB24 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		internal Color[] pixels = new Color[0];

		protected void Allocate(int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color[w * h];
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { Allocate(width, height); }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		// outside coordinates repeat, as Unity's default wrap mode does
		public Color GetPixel(int x, int y)
		{
			if (pixels.Length == 0)
				return new Color(0f, 0f, 0f, 0f);
			return pixels[(y % height + height) % height * width + (x % width + width) % width];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
				pixels[y * width + x] = color;
		}

		// copies from RenderTexture.active (the screen, which shows nothing, when none)
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture from = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y;
					bool inside = from != null && sx >= 0 && sy >= 0 && sx < from.width && sy < from.height;
					SetPixel(destX + x, destY + y, inside ? from.pixels[sy * from.width + sx] : new Color(0f, 0f, 0f, 1f));
				}
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					foreach (float v in new[] { c.r, c.g, c.b, c.a })
						raw.WriteByte((byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255f));
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(png, "IHDR", header);
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
				raw.WriteTo(zs);
			WriteChunk(png, "IDAT", z.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] chunk = new byte[data.Length + 12];
			WriteInt(chunk, 0, data.Length);
			for (int i = 0; i < 4; i++)
				chunk[4 + i] = (byte)type[i];
			data.CopyTo(chunk, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < chunk.Length - 4; i++)
			{
				crc ^= chunk[i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			WriteInt(chunk, chunk.Length - 4, (int)~crc);
			s.Write(chunk);
		}
	}

	public class Cubemap : Texture { }

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) { Allocate(width, height); }
	}

	// a placeholder movie lasts a fixed time
	public class MovieTexture : Texture
	{
		float startTime;
		bool playing;

		public float duration { get { return 2f; } }

		public bool isPlaying { get { return playing && Time.time - startTime < duration; } }

		public void Play()
		{
			startTime = Time.time;
			playing = true;
		}

		public void Stop() { playing = false; }
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public float range = 10f;
		public LightShadows shadows;
	}

	public enum RenderingPath { UsePlayerSettings, VertexLit, Forward, DeferredLighting, DeferredShading }

	public class Camera : Behaviour
	{
		internal const float nearClipPlane = 0.3f, farClipPlane = 1000f, aspect = 16f / 9f;
		public float fieldOfView = 60f;
		public RenderTexture targetTexture;
		public RenderingPath renderingPath;

		// the first enabled camera on an active object named "MainCamera"
		public static Camera main
		{
			get
			{
				foreach (GameObject go in World.objects)
					if (go.name == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled)
						return c;
				return null;
			}
		}

		// nothing is drawn: the target keeps its pixels
		public void Render() { }

		public bool RenderToCubemap(Cubemap cubemap, int faceMask) { return true; }
	}

	public class ReflectionProbe : Behaviour
	{
		public int RenderProbe() { return 0; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;

		// particles are not drawn
		public void Play() { }
	}

	public class TerrainData : Object
	{
		public Vector3 size = new Vector3(1000f, 600f, 1000f);

		// a flat terrain
		public float GetInterpolatedHeight(float x, float y) { return 0f; }

		public Vector3 GetInterpolatedNormal(float x, float y) { return Vector3.up; }
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData = new TerrainData();
		public float detailObjectDistance = 80f;
		public float detailObjectDensity = 1f;

		public float SampleHeight(Vector3 worldPosition) { return terrainData.GetInterpolatedHeight(0f, 0f); }

		public Vector3 GetPosition() { return transform.position; }
	}

	public class Cloth : Component
	{
		public bool enabled = true;
		public Vector3 externalAcceleration;
	}

	public class MeshFilter : Component { }

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public enum ShadowResolution { Low, Medium, High, VeryHigh }

	public static class QualitySettings
	{
		public static int shadowCascades = 4;
		public static ShadowResolution shadowResolution = ShadowResolution.Medium;
		static int level;

		public static void SetQualityLevel(int index) { level = index; }
	}

	// scene-view drawing: the editor's only
	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
