using System;
using System.Collections.Generic;
using UnityEngine;

// Builds an object in a line or two: what Unity's editor would have saved in a scene or a prefab.
public static class Make
{
	static readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

	// A blank placeholder texture with a name (the game's art is not here).
	public static Texture2D Tex(string name)
	{
		if (!textures.TryGetValue(name, out Texture2D t)) textures[name] = t = new Texture2D(4, 4) { name = name };
		return t;
	}

	public static GameObject Obj(string name, Vector3 at = default, Transform parent = null, string tag = null)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.parent = parent;
		g.transform.position = at;
		return g;
	}

	// Adds the component and sets its Inspector values.
	public static T Add<T>(this GameObject g, Action<T> set = null) where T : Component
	{
		T c = g.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	public static BoxCollider Box(this GameObject g, Vector3 size, bool trigger = false) => g.Add<BoxCollider>(b => { b.size = size; b.isTrigger = trigger; });

	// Animations with their clip lengths.
	public static Animation Anim(this GameObject g, params (string name, float length)[] clips)
	{
		Animation a = g.Add<Animation>();
		foreach (var (name, length) in clips) a.AddClip(new AnimationClip { name = name, length = length }, name);
		return a;
	}

	public static GUITexture GuiTex(string name, string tag, string texture, Rect inset, Vector3 at = default, bool enabled = true)
	{
		GameObject g = Obj(name, at == default ? new Vector3(0.5f, 0.5f, 0) : at, null, tag);
		return g.Add<GUITexture>(t => { t.texture = texture == null ? null : Tex(texture); t.pixelInset = inset; t.enabled = enabled; });
	}

	public static GUIText GuiText(string name, string tag, string text = "", bool enabled = true)
	{
		GameObject g = Obj(name, new Vector3(0.5f, 0.5f, 0), null, tag);
		return g.Add<GUIText>(t => { t.text = text; t.enabled = enabled; });
	}

	// Registers a prefab under the path that Resources.Load asks for.
	public static void Prefab(string path, Func<GameObject> make) => Host.Resource(path, make);
	public static GameObject Load(string path) => (GameObject)Resources.Load(path);
}
