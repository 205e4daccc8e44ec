// Stands in for Unity's player loop (UnityEngine): object lifetime, Instantiate, messages, coroutines, invokes and the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float next, rate; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static List<Component> deferredAwake;
		internal static bool buildingAsset;
		internal static string pendingLevel;
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Method(Type t, string name)
		{
			if (!methods.TryGetValue((t, name), out MethodInfo m))
			{
				for (Type b = t; b != null && m == null; b = b.BaseType)
					m = b.GetMethods(All | BindingFlags.DeclaredOnly).Where(x => x.Name == name && x.GetParameters().Length <= 1)
						.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[(t, name)] = m;
			}
			return m;
		}

		internal static Type FindType(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
			?? throw new ArgumentException("No class named " + name);

		internal static object Convert(object value, Type to)
		{
			if (value == null || to.IsInstanceOfType(value)) return value;
			if (value is IConvertible && (to.IsPrimitive || to.IsEnum)) return to.IsEnum ? Enum.ToObject(to, value) : System.Convert.ChangeType(value, to);
			return value;
		}

		// Calls method on the behaviour (with the argument when it takes one); a returned IEnumerator is started as a coroutine.
		internal static bool Call(Component c, string name, object arg = null)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object r;
			try { r = m.Invoke(c, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
			if (r is IEnumerator e2 && c is MonoBehaviour mb) StartCoroutine(mb, e2);
			return true;
		}

		internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in targets.ToList())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToList())
						if (c is MonoBehaviour && !c.destroyed) received |= Call(c, method, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// Awake and Main run once the object is active (for an inactive one, when it first is, before its Start).
		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour b) || c.gameObject.asset || b.awoken) return;
			if (deferredAwake != null) { deferredAwake.Add(c); return; }
			if (!c.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(c, "Awake");
			Call(c, "Main");
		}

		static bool Serialized(FieldInfo f) =>
			!f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.DeclaringType.Assembly == typeof(Engine).Assembly);

		static bool PlainSerializable(Type t) =>
			t.IsClass && !t.IsArray && t != typeof(string) && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
			&& t.Namespace?.StartsWith("System") != true && t.Namespace?.StartsWith("UnityScript") != true && t.GetConstructor(Type.EmptyTypes) != null;

		// Unity serializes no script field of type object nor of a scripting collection (UnityScript's Array, a Hashtable): a copy keeps its own.
		static bool Unserialized(FieldInfo f) => f.DeclaringType.Assembly != typeof(Engine).Assembly && f.FieldType is Type t && (t == typeof(object) || !t.IsValueType && !t.IsArray && t != typeof(string) && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			&& (t.Namespace?.StartsWith("System") == true || t.Namespace?.StartsWith("UnityScript") == true || t.Namespace?.StartsWith("Boo") == true));

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
					if (Serialized(f) && !f.Name.Contains("k__BackingField")) yield return f;
		}

		// Unity's serializer never leaves a [Serializable] plain-class field null.
		internal static void FillSerializable(object c)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
				if (f.GetValue(c) == null && PlainSerializable(f.FieldType))
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out object m) ? m : o;
				case string _: return v;
				case Array a:
					Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
					return n;
			}
			Type t = v.GetType();
			if (t.IsValueType) return v;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) l.Add(CopyValue(x, map));
				return l;
			}
			if (!PlainSerializable(t)) return v;
			object copy = Activator.CreateInstance(t);
			foreach (FieldInfo f in Fields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map));
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component from, Component to)> pairs)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelfValue = src.activeSelfValue };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component n = g.Attach((Component)Activator.CreateInstance(c.GetType()));
					map[c] = n;
					pairs.Add((c, n));
				}
			foreach (Transform child in src.transform.children)
				if (!child.destroyed) CloneTree(child.gameObject, map, pairs).transform.SetParentLocal(g.transform);
			return g;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!(original is GameObject || original is Component)) return original;
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component from, Component to)>();
			bool wasAsset = buildingAsset;
			buildingAsset = false;
			GameObject copy = CloneTree(src, map, pairs);
			buildingAsset = wasAsset;
			copy.name = src.name + "(Clone)";
			foreach (var (from, to) in pairs)
			{
				foreach (FieldInfo f in Fields(from.GetType())) if (!Unserialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
				if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			}
			copy.transform.position = position ?? src.transform.position;
			copy.transform.rotation = rotation ?? src.transform.rotation;
			foreach (var (_, to) in pairs) Awaken(to);
			return map[original] as Object;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject g)
			{
				foreach (Transform c in g.transform.children.ToList()) DestroyNow(c.gameObject);
				g.transform.parent?.children.Remove(g.transform);
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
			else if (obj is Transform t) { DestroyNow(t.gameObject); return; }
			else if (obj is Component c) c.gameObject.components.Remove(c);
			obj.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		// Runs the coroutine until it yields something to wait for.
		static void Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.stack.Clear(); break; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitingFor = y;
				co.frame = Time.frameCount;
				if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
				return;
			}
			co.done = true;
		}

		// What a coroutine yields is never over in the frame it yielded.
		static bool Ready(Coroutine co) => co.frame < Time.frameCount && co.waitingFor switch
		{
			WaitForSeconds _ => Time.time >= co.until - 1e-5f,
			Coroutine other => other.done,
			AsyncOperation op => op.isDone,
			_ => true,
		};

		static IEnumerable<MonoBehaviour> Live() =>
			objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>();

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live())
				if (b.enabled && !b.destroyed && b.started) Call(b, method);
		}

		internal static void Frame()
		{
			Time.BeginFrame();
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour b in Live())
				{
					Awaken(b);
					if (b.enabled && !b.started && !b.destroyed) { b.started = true; any = true; Call(b, "Start"); }
				}
			}
			// FixedUpdate and the physics step run once per frame over the whole deltaTime; Unity
			// instead runs as many fixed steps of fixedDeltaTime as the elapsed time calls for,
			// zero or several in one frame.
			if (Time.deltaTime > 0) { Each("FixedUpdate"); PhysicsWorld.Step(Time.deltaTime); }
			PhysicsWorld.Events();
			Each("Update");
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (Ready(co)) Step(co);
				if (co.done) coroutines.Remove(co);
			}
			foreach (Invocation i in invokes.ToList())
				if (!i.owner.destroyed && Time.time >= i.next - 1e-5f)
				{
					if (i.rate < 0) invokes.Remove(i); else i.next += Math.Max(i.rate, 1e-4f);
					if (i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
				}
			Each("LateUpdate");
			GUI.BeginFrame();
			// Each behaviour's OnGUI is called once per frame, highest guiDepth first; Unity calls
			// OnGUI several times per frame, once for layout, once for repaint and once for each
			// input event.
			foreach (MonoBehaviour b in Live().OrderByDescending(b => b.guiDepth))
				if (b.enabled && !b.destroyed && b.started) { GUI.owner = b; Call(b, "OnGUI"); }
			GUI.EndFrame();
			foreach (var d in destroys.ToList())
				if (Time.time >= d.at - 1e-5f || d.obj.destroyed) { destroys.Remove(d); DestroyNow(d.obj); }
			invokes.RemoveAll(i => i.owner.destroyed);
			if (pendingLevel != null) LoadNow();
			Input.EndFrame();
		}

		internal static void LoadNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.ToList())
				if (g.transform.parent == null && !g.keep) DestroyNow(g);
			destroys.RemoveAll(d => d.obj.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
			Application.loadedLevelName = level;
			Build(Host.scenes[level]);
		}

		// Builds objects as a scene load does: every Awake and Main runs once the whole scene is there.
		internal static void Build(Action builder)
		{
			var outer = deferredAwake;
			deferredAwake = new List<Component>();
			try { builder(); }
			finally
			{
				var list = deferredAwake;
				deferredAwake = outer;
				list.RemoveAll(c => c.destroyed || !c.gameObject.activeInHierarchy);
				foreach (MonoBehaviour c in list) c.awoken = true;
				foreach (Component c in list) if (!c.destroyed) Call(c, "Awake");
				foreach (Component c in list) if (!c.destroyed) Call(c, "Main");
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		/// <summary>
		/// Each frame advances time by exactly fixedDeltaTime times timeScale, and
		/// realtimeSinceStartup by fixedDeltaTime, whatever the wall clock does; in Unity deltaTime
		/// is the measured frame time and realtimeSinceStartup follows real time.
		/// </summary>
		internal static void BeginFrame()
		{
			deltaTime = fixedDeltaTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += fixedDeltaTime;
			frameCount++;
		}
	}
}
