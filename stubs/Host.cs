// The one class beyond Unity's API that the Unity stand-in has: what a host needs to play Unity's part
// (register scenes and resources, run frames, press keys, click the GUI, read what it shows).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();
		internal static readonly Dictionary<string, Object> resourceCache = new Dictionary<string, Object>();
		internal static string[] microphones = new string[0];
		internal static bool authorized;

		// Where PlayerPrefs are kept.
		public static string PrefsFile = "PlayerPrefs.json";
		// What the hosting page is told: ExternalEval arrives as ("eval", script), ExternalCall as (function, args).
		public static Action<string, object[]> Page;
		// Each line the game logs; Echo also writes it to the console.
		public static readonly List<string> Log = new List<string>();
		public static bool Echo = true;

		public static void Print(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		public static void Scene(string name, Action build) => scenes[name] = build;
		public static void Resource(string path, Func<Object> make) => resources[path] = make;
		public static void Devices(bool authorize, params string[] names) { authorized = authorize; microphones = names; }

		// Clears the world, time, input and the microphones, and reads the PlayerPrefs file anew.
		public static void Reset()
		{
			foreach (GameObject g in Engine.objects.ToList()) Engine.DestroyNow(g);
			Engine.objects.Clear();
			Engine.destroys.Clear();
			Engine.coroutines.Clear();
			Engine.invokes.Clear();
			Engine.pendingLevel = null;
			Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Screen.SetResolution(1024, 768, false);
			QualitySettings.currentLevel = QualityLevel.Good;
			AudioListener.volume = 1;
			Random.seed = 1;
			Devices(false);
			Input.held.Clear();
			Input.axes.Clear();
			Input.EndFrame();
			GUI.drawn.Clear();
			resourceCache.Clear();
			PlayerPrefs.Reload();
			Log.Clear();
		}

		// Loads the level now, as a start does.
		public static void Load(string level)
		{
			Application.LoadLevel(level);
			Engine.LoadNow();
		}

		public static void Frames(int n = 1)
		{
			for (int i = 0; i < n; i++) Engine.Frame();
		}
		public static void Run(float seconds) => Frames(Math.Max(1, (int)Math.Ceiling(seconds / Time.fixedDeltaTime - 1e-4)));

		public static void Press(string key) => Input.Press(key);
		public static void Release(string key) => Input.Release(key);
		// Presses the key for one frame and runs it; it is released at the frame's end.
		public static void Tap(string key)
		{
			Input.Press(key);
			Input.tapped.Add(key);
			Frames(1);
		}
		public static void Axis(string name, float value) => Input.axes[name] = value;
		// The pointer in GUI coordinates (from the top left).
		public static void Pointer(float x, float y)
		{
			GUI.pointer = new Vector2(x, y);
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		}

		public static List<GuiEntry> Gui => GUI.drawn;
		public static IEnumerable<GUIText> Texts => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<GUIText>()).Where(t => t != null && t.enabled);
		public static IEnumerable<GUITexture> Textures => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<GUITexture>()).Where(t => t != null && t.enabled);
		// Whether the GUI, a GUIText or a GUITexture shows the text.
		public static bool Shows(string text) =>
			Gui.Any(e => e.text.Contains(text)) || Texts.Any(t => t.text != null && t.text.Contains(text)) || Textures.Any(t => t.texture != null && t.texture.name == text);

		// Everything the GUI drew in the last frame, the GUITexts and GUITextures that show, and the AudioSources that play.
		public static string Show()
		{
			var lines = Gui.Where(e => e.text != "").Select(e => e.ToString()).ToList();
			lines.AddRange(Texts.Where(t => t.text != "").Select(t => $"GUIText {t.name}: {t.text}"));
			lines.AddRange(Textures.Select(t => $"GUITexture {t.name}: {(t.texture == null ? "" : t.texture.name)}"));
			lines.AddRange(Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a.isPlaying).Select(a => $"AudioSource {a.name}: {a.clip?.name}"));
			return string.Join(Environment.NewLine, lines);
		}

		// Clicks the index-th (from 0) enabled GUI button, toggle or toolbar item with the text or texture name (button 1:
		// right click), or else a GUITexture by its texture's or object's name; runs the frames it takes. False when nothing took it.
		public static bool Click(string text, int button = 0, int index = 0)
		{
			GuiEntry e = Gui.Where(g => g.text == text && (g.kind == "Button" || g.kind == "Toggle") && g.enabled).Skip(index).FirstOrDefault();
			if (e != null)
			{
				Pointer(e.rect.x + e.rect.width / 2, e.rect.y + e.rect.height / 2);
				GUI.clickText = text;
				GUI.clickIndex = index;
				GUI.clickButton = button;
				GUI.clicked = false;
				Frames(1);
				GUI.clickButton = 0;
				return GUI.clicked;
			}
			GUITexture t = Textures.FirstOrDefault(x => x.name == text || (x.texture != null && x.texture.name == text));
			if (t == null) return false;
			Rect r = t.ScreenRect;
			Pointer(r.x + r.width / 2, UnityEngine.Screen.height - (r.y + r.height / 2));
			Frames(1);
			Input.Press("mouse " + button);
			Frames(1);
			Input.Release("mouse " + button);
			Frames(1);
			return true;
		}

		// Types into the text field (the first drawn, or the index-th) and runs a frame.
		public static bool Type(string text, int field = 0)
		{
			GUI.typeText = text;
			GUI.typeField = field;
			GUI.typed = false;
			Frames(1);
			return GUI.typed;
		}

		// Sets the slider drawn after the label that starts with the text, and runs a frame.
		public static bool Slide(string label, float value)
		{
			GuiEntry e = Gui.FirstOrDefault(g => g.kind == "Slider" && g.text.StartsWith(label));
			if (e == null) return false;
			GUI.sliderLabel = e.text.Substring(0, e.text.LastIndexOf(" = "));
			GUI.sliderValue = value;
			GUI.slid = false;
			Frames(1);
			return GUI.slid;
		}
	}
}
