// Stands in for Unity's immediate-mode GUI (UnityEngine): every call records what it draws; buttons, fields and sliders answer what the host asks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public GUIStyle() { }
		public GUIStyle(string name) { this.name = name; }
		public static implicit operator GUIStyle(string name) => new GUIStyle(name);
	}

	public class GUISkin : Object
	{
		public GUIStyle window = new GUIStyle("window"), box = new GUIStyle("box"), label = new GUIStyle("label"), button = new GUIStyle("button");
	}

	public class Event
	{
		public static Event current = new Event();
		public Vector2 mousePosition;
		public int button;
	}

	public static class GUIUtility
	{
		/// <summary>
		/// An empty body here; Unity's RotateAroundPivot rotates GUI.matrix, so later controls draw
		/// turned about the pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot) { }
	}

	// One thing the GUI drew in the last frame: its kind, text (or texture name), screen rect and window.
	public class GuiEntry
	{
		public string kind, text, window;
		public Rect rect;
		public bool enabled;
		public override string ToString() => $"{(window == null ? "" : "[" + window + "] ")}{kind}: {text}{(enabled ? "" : " (disabled)")}";
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		internal static MonoBehaviour owner;
		internal static List<GuiEntry> drawing = new List<GuiEntry>(), drawn = new List<GuiEntry>();
		internal static string clickText, typeText, sliderLabel;
		internal static int clickButton, clickIndex, clickCount, typeField, fieldCount;
		internal static float sliderValue;
		internal static bool clicked, typed, slid;
		internal static Vector2 pointer = new Vector2(512, 384);
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		static string window, lastLabel;
		static Vector2 offset;
		// GUILayout's cursor.
		static Rect area;
		static float layoutY;

		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
		public static bool enabled = true;
		public static int depth { get => owner?.guiDepth ?? 0; set { if (owner != null) owner.guiDepth = value; } }

		internal static void BeginFrame()
		{
			drawing = new List<GuiEntry>();
			offsets.Clear();
			offset = Vector2.zero;
			window = lastLabel = null;
			fieldCount = clickCount = 0;
			Event.current.button = clickButton;
			Event.current.mousePosition = pointer;
		}
		internal static void EndFrame()
		{
			drawn = drawing;
			clickText = typeText = sliderLabel = null;
			Event.current.button = 0;
		}
		static void Push(Vector2 d) { offsets.Push(offset); offset += d; Event.current.mousePosition = pointer - offset; }
		static void Pop() { offset = offsets.Count > 0 ? offsets.Pop() : Vector2.zero; Event.current.mousePosition = pointer - offset; }

		internal static GuiEntry Record(string kind, Rect r, string text)
		{
			var e = new GuiEntry { kind = kind, text = text ?? "", rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height), window = window, enabled = enabled };
			drawing.Add(e);
			if (kind == "Label") lastLabel = text;
			return e;
		}
		static string Name(Texture t) => t == null ? "" : t.name;
		static bool Click(string kind, Rect r, string text)
		{
			Record(kind, r, text);
			if (!enabled || clickText == null || clickText != text || clickCount++ != clickIndex) return false;
			clickText = null;
			clicked = true;
			return true;
		}

		public static void Label(Rect r, string text) => Record("Label", r, text);
		public static void Label(Rect r, string text, GUIStyle style) => Record("Label", r, text);
		public static void Label(Rect r, Texture image) => Record("Label", r, Name(image));
		public static void Label(Rect r, Texture image, GUIStyle style) => Record("Label", r, Name(image));
		public static void Box(Rect r, string text) => Record("Box", r, text);
		public static void Box(Rect r, Texture image) => Record("Box", r, Name(image));
		public static void DrawTexture(Rect r, Texture image) => Record("Texture", r, Name(image));
		public static bool Button(Rect r, string text) => Click("Button", r, text);
		public static bool Button(Rect r, string text, GUIStyle style) => Click("Button", r, text);
		public static bool Button(Rect r, Texture image) => Click("Button", r, Name(image));
		public static bool Button(Rect r, Texture image, GUIStyle style) => Click("Button", r, Name(image));
		public static bool Toggle(Rect r, bool value, string text) => Click("Toggle", r, text) ? !value : value;

		internal static string Field(Rect r, string text, int maxLength)
		{
			int index = fieldCount++;
			Record("TextField", r, text);
			if (typeText == null || typeField != index) return text;
			string t = typeText.Length > maxLength ? typeText.Substring(0, maxLength) : typeText;
			typeText = null;
			typed = true;
			return t;
		}
		public static string TextField(Rect r, string text) => Field(r, text, int.MaxValue);
		public static string TextField(Rect r, string text, int maxLength) => Field(r, text, maxLength);

		internal static float Slider(Rect r, float value, float min, float max)
		{
			string label = lastLabel;
			Record("Slider", r, label + " = " + value);
			if (sliderLabel == null || sliderLabel != label) return value;
			sliderLabel = null;
			slid = true;
			return Mathf.Clamp(sliderValue, Math.Min(min, max), Math.Max(min, max));
		}
		public static float HorizontalSlider(Rect r, float value, float min, float max) => Slider(r, value, min, max);

		public static Rect Window(int id, Rect r, WindowFunction func, string title)
		{
			Record("Window", r, title);
			string outer = window;
			window = title;
			Push(new Vector2(r.x, r.y));
			try { func(id); }
			finally { Pop(); window = outer; }
			return r;
		}
		public static Rect Window(int id, Rect r, WindowFunction func, string title, GUIStyle style) => Window(id, r, func, title);
		/// <summary>
		/// Does nothing, and Window returns its rect unchanged, so a window never moves; in Unity
		/// DragWindow lets the user drag it and Window returns the moved rect.
		/// </summary>
		public static void DragWindow() { }
		public static void DragWindow(Rect r) { }

		public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view)
		{
			Push(new Vector2(position.x - scroll.x, position.y - scroll.y));
			return scroll;
		}
		public static void EndScrollView() => Pop();

		// GUILayout stacks what it draws down its area.
		internal static Rect Next(float height = 22)
		{
			var r = new Rect(area.x - offset.x, layoutY - offset.y, area.width, height);
			layoutY += height + 2;
			return r;
		}
		internal static void BeginArea(Rect r)
		{
			Push(Vector2.zero);
			area = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			layoutY = area.y;
		}
		internal static void EndArea() => Pop();
	}

	public class GUILayoutOption { }

	public static class GUILayout
	{
		public static void BeginArea(Rect r) => GUI.BeginArea(r);
		public static void BeginArea(Rect r, GUIStyle style) => GUI.BeginArea(r);
		public static void EndArea() => GUI.EndArea();
		/// <summary>
		/// Horizontal and vertical groups are ignored here, so GUILayout stacks every control down
		/// its area even inside BeginHorizontal, where Unity places them side by side.
		/// </summary>
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void Space(float pixels) => GUI.Next(pixels);
		public static void Label(string text, params GUILayoutOption[] options) => GUI.Label(GUI.Next(), text);
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Label(GUI.Next(), text);
		public static void Label(Texture image, params GUILayoutOption[] options) => GUI.Label(GUI.Next(), image);
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(GUI.Next(), text);
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => GUI.Toggle(GUI.Next(), value, text);
		public static float HorizontalSlider(float value, float min, float max, params GUILayoutOption[] options) => GUI.Slider(GUI.Next(), value, min, max);
		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
		{
			Rect row = GUI.Next();
			int chosen = selected;
			for (int i = 0; i < texts.Length; i++)
				if (GUI.Button(new Rect(row.x + i * row.width / texts.Length, row.y, row.width / texts.Length, row.height), texts[i])) chosen = i;
			return chosen;
		}
	}
}
