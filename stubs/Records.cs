// Stands in for Unity's rendering, sound, animation and device classes (UnityEngine): they only record what the scripts set,
// but for an animation clip that keys a local pose, which playing it sets on its object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// The scene sets each clip's length, and the local pose that it keys on its object's transform, if any.
	public class AnimationClip : Object { public float length = 1; public Quaternion? localRotation; public Vector3? localPosition; }

	public class AnimationState { public string name; public float length = 1, speed = 1, time; public AnimationClip clip; }

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		float playingUntil = -1;
		public string playing;
		// The scene sets each clip's length.
		public void AddClip(AnimationClip c, string name)
		{
			states[name] = new AnimationState { name = name, clip = c, length = c.length };
			if (clip == null) clip = c;
		}
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;
		public bool Play() => Play(clip?.name ?? states.Keys.FirstOrDefault());
		public bool Play(string name)
		{
			if (name == null) return false;
			playing = name;
			playingUntil = Time.time + (this[name]?.length ?? 0);
			AnimationClip c = this[name]?.clip;
			if (c?.localRotation != null) transform.localRotation = c.localRotation.Value;
			if (c?.localPosition != null) transform.localPosition = c.localPosition.Value;
			Host.Print("animation " + gameObject.name + ": " + name);
			return true;
		}
		public void CrossFade(string name) => Play(name);
		/// <summary>
		/// The fade argument is ignored and the clip starts at once, unlike Unity, which blends
		/// into it over that time.
		/// </summary>
		public void CrossFade(string name, float fade) => Play(name);
		public void Stop() => playingUntil = -1;
		public bool isPlaying => Time.time < playingUntil;
		public bool IsPlaying(string name) => playing == name && isPlaying;
	}

	public class AnimationCurve
	{
		public float t0, v0, t1, v1;
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve { t0 = timeStart, v0 = valueStart, t1 = timeEnd, v1 = valueEnd };
		public float Evaluate(float t) => t1 == t0 ? v0 : Mathf.Lerp(v0, v1, (t - t0) / (t1 - t0));
	}

	public class AudioClip : Object
	{
		public float length;
		public int frequency, samples;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		/// <summary>
		/// An empty body: nothing is played or recorded and isPlaying stays unchanged, unlike
		/// Unity, which plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volume = 1) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public enum LightType { Spot, Directional, Point }
	public class Light : Behaviour
	{
		public float intensity = 1, range = 10;
		public Color color = Color.white;
		public LightType type = LightType.Point;
	}

	public class Texture : Object
	{
		public int width = 1, height = 1;
		public FilterMode filterMode;
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { ARGB32, RGB24 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public void Apply() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color = Color.white;
		public Texture mainTexture;
		public int passCount = 1;
		/// <summary>
		/// Always true and activates nothing, unlike Unity, which sets up the pass for drawing.
		/// </summary>
		public bool SetPass(int pass) => true;
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }
		public void SetFloat(string property, float value) => floats[property] = value;
		public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Here material and sharedMaterial are unrelated fields, unlike Unity, where reading
		/// material gives a per-renderer copy of the shared one.
		/// </summary>
		public Material material = new Material(), sharedMaterial;
	}
	public class MeshRenderer : Renderer { }

	public static class RenderSettings
	{
		public static Material skybox = new Material { name = "Skybox" };
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5, depth, farClipPlane = 1000, nearClipPlane = 0.3f;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = Color.gray;
		public Rect pixelInset;
		// The screen rect it covers, from the bottom left, as Unity places it.
		internal Rect ScreenRect => new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}

	public enum TextAlignment { Left, Center, Right }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public Material material = new Material();
		public Vector2 pixelOffset;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color = Color.white;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
		public int emitted;
		public void Emit() => emitted++;
		public void Emit(int count) => emitted += count;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public void Play() { }
		public void Stop() { }
		public void Emit(int count) { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public int vertexCount => vertices.Length;
		public void CombineMeshes(CombineInstance[] combine)
		{
			var v = new List<Vector3>();
			var t = new List<int>();
			foreach (CombineInstance c in combine)
			{
				if (c.mesh == null) continue;
				t.AddRange(c.mesh.triangles.Select(i => i + v.Count));
				v.AddRange(c.mesh.vertices.Select(p => c.transform.MultiplyPoint(p)));
			}
			vertices = v.ToArray();
			triangles = t.ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; }
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }
	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
		public static void IncreaseLevel() { if (currentLevel < QualityLevel.Fantastic) currentLevel++; }
		public static void DecreaseLevel() { if (currentLevel > QualityLevel.Fastest) currentLevel--; }
	}

	public static class SystemInfo
	{
		public static string graphicsDeviceName => "none (stand-in)";
		public static string graphicsDeviceVendor => "none";
		public static string graphicsDeviceVersion => "none";
		public static int graphicsMemorySize => 0;
	}

	public static class GL
	{
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadPixelMatrix() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public static class Microphone
	{
		public static string[] devices => Host.microphones;
		/// <summary>
		/// Returns an empty clip sized from the arguments without recording anything, unlike Unity,
		/// which fills it from the device.
		/// </summary>
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) =>
			new AudioClip { name = deviceName, length = lengthSec, frequency = frequency, samples = lengthSec * frequency };
		public static void End(string deviceName) { }
	}
}
