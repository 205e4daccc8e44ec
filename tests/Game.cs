using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh world: no objects, cleared PlayerPrefs, the scripts' statics as at start.
public abstract class Game
{
	protected Game()
	{
		Host.Echo = false;
		Host.PrefsFile = Path.Combine(Path.GetTempPath(), "island-tests-prefs.json");
		File.Delete(Host.PrefsFile);
		Host.Reset();
		foreach (Type t in typeof(Inventory).Assembly.GetTypes().Where(t => t.TypeInitializer != null && !t.IsGenericTypeDefinition))
			t.TypeInitializer.Invoke(null, null);
		foreach (FieldInfo f in typeof(Inventory).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!f.IsLiteral && !f.IsInitOnly && f.DeclaringType.TypeInitializer == null) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		Scenes.Register();
	}

	protected static void Load(string scene)
	{
		Host.Load(scene);
		Host.Frames(1);
	}

	protected static T Find<T>() where T : Component => (T)UnityEngine.Object.FindObjectOfType(typeof(T));
}
