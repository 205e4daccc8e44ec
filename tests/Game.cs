using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh world: no objects, cleared PlayerPrefs, the scripts' statics as at start.
public abstract class Game
{
	protected Game()
	{
		Host.Echo = false;
		Host.PrefsFile = Path.Combine(Path.GetTempPath(), "island-tests-" + Environment.ProcessId + ".json");
		File.Delete(Host.PrefsFile);
		Host.Reset();
		foreach (FieldInfo f in typeof(Inventory).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition).SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		// Reflection will not run a type initializer twice; a call from emitted code does.
		foreach (Type t in typeof(Inventory).Assembly.GetTypes().Where(t => t.TypeInitializer != null && !t.IsGenericTypeDefinition))
		{
			var rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			rerun.Invoke(null, null);
		}
		Scenes.Register();
	}

	protected static void Load(string scene)
	{
		Host.Load(scene);
		Host.Frames(1);
	}

	// Runs the example's commands, one a line; returns what they print.
	protected static string Play(string script) =>
		string.Concat(script.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(Commands.Run));

	// From the Menu to the tutorial cave as a new player named Bob with all 25 skill points on health.
	protected static void NewGame(string name = "Bob")
	{
		Load("Menu");
		Play("click NewGame\ntype " + name + "\n" + string.Concat(Enumerable.Repeat("click >\n", 25)) + "click Start game\nframes 3");
	}

	// On from the cave to the island: the knife picked up and held, through the cave door.
	protected static void ToMain()
	{
		NewGame();
		Play("face Knife\ntap E\ntap I\nclick Knife\ntap I\nframes 30\nface Cave door\ntap E\nframes 60");
	}

	// Faces each object in turn and presses E on it.
	protected static string Pick(params string[] items) => string.Concat(items.Select(i => "face " + i + "\ntap E\n"));
	// The inventory's entry of that name.
	protected static Item Inv(string name) => Inventory.InvItems.Cast<Item>().FirstOrDefault(i => i.name == name);
	protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	protected static GameObject Player => GameObject.FindWithTag("Player");
	protected static T Find<T>() where T : Component => (T)UnityEngine.Object.FindObjectOfType(typeof(T));
}
