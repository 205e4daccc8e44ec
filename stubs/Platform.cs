// Stands in for Unity's platform classes (UnityEngine): Input, Screen, Application, PlayerPrefs, Resources, Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Play returns true for any name that is not null, even one with no added clip, unlike Unity,
	/// which returns false when it cannot play the named animation.
	/// </summary>
	public enum KeyCode { None, E, F, L, S, V, W, X, Mouse0, Mouse1, Mouse2, Space, Alpha1, Alpha2, Alpha3, Alpha4 }
	[Flags] public enum UserAuthorization { WebCam = 1, Microphone = 2 }

	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		internal static readonly HashSet<string> down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		internal static readonly HashSet<string> up = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		internal static readonly HashSet<string> tapped = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
		public static Vector3 mousePosition { get; internal set; } = new Vector3(512, 384, 0);

		internal static string Name(KeyCode k) => k switch
		{
			KeyCode.Space => "space",
			KeyCode.Mouse0 => "mouse 0",
			KeyCode.Mouse1 => "mouse 1",
			KeyCode.Mouse2 => "mouse 2",
			>= KeyCode.Alpha1 and <= KeyCode.Alpha4 => ((int)(k - KeyCode.Alpha1) + 1).ToString(),
			_ => k.ToString().ToLowerInvariant(),
		};
		internal static void Press(string name) { if (held.Add(name)) down.Add(name); }
		internal static void Release(string name) { if (held.Remove(name)) up.Add(name); }
		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			foreach (string t in tapped) Release(t);
			tapped.Clear();
		}

		public static bool GetButton(string name) => held.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static bool GetButtonUp(string name) => up.Contains(name);
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyDown(string name) => down.Contains(name);
		public static bool GetKeyUp(string name) => up.Contains(name);
		public static bool GetKey(KeyCode k) => held.Contains(Name(k));
		public static bool GetKeyDown(KeyCode k) => down.Contains(Name(k));
		public static bool GetKeyUp(KeyCode k) => up.Contains(Name(k));
		public static bool GetMouseButtonDown(int b) => down.Contains("mouse " + b);
		public static bool GetMouseButtonUp(int b) => up.Contains("mouse " + b);
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static bool lockCursor, fullScreen, showCursor = true;
		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isEditor => false;
		public static string unityVersion => "4 (stand-in)";
		public static void LoadLevel(string name)
		{
			if (!Host.scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			Engine.pendingLevel = name;
		}
		public static void ExternalEval(string script) => Host.Page?.Invoke("eval", new object[] { script });
		public static void ExternalCall(string function, params object[] args) => Host.Page?.Invoke(function, args);
		public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) => new AsyncOperation();
		public static bool HasUserAuthorization(UserAuthorization mode) => Host.authorized;
	}

	public class PlayerPrefsException : Exception { public PlayerPrefsException(string message) : base(message) { } }

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(Host.PrefsFile) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Host.PrefsFile)) : new Dictionary<string, JsonElement>();
				return values;
			}
		}
		internal static void Reload() => values = null;
		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			File.WriteAllText(Host.PrefsFile, JsonSerializer.Serialize(values));
		}
		static JsonElement? Get(string key) => Values.TryGetValue(key, out JsonElement e) ? e : null;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => Get(key) is JsonElement e && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Get(key) is JsonElement e && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key) is JsonElement e && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { if (Values.Remove(key)) File.WriteAllText(Host.PrefsFile, JsonSerializer.Serialize(values)); }
		public static void DeleteAll()
		{
			Values.Clear();
			File.WriteAllText(Host.PrefsFile, "{}");
		}
		public static void Save() { }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			if (Host.resourceCache.TryGetValue(path, out Object o)) return o;
			if (!Host.resources.TryGetValue(path, out Func<Object> make)) return null;
			bool was = Engine.buildingAsset;
			Engine.buildingAsset = true;
			try { o = make(); }
			finally { Engine.buildingAsset = was; }
			return Host.resourceCache[path] = o;
		}
		public static Object Load(string path, Type type) => Load(path);
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print(message?.ToString() ?? "Null");
		public static void LogError(object message) => Host.Print("Error: " + message);
		public static void LogException(Exception e) => Host.Print("Exception: " + e);
	}
}
