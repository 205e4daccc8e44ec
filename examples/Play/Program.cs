using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// Plays Unity's part for the game's scripts: registers the scenes and resources, loads Menu,
// runs the frames and turns typed commands into input.
public static class Program
{
	public static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Host.Page = (function, args) => Console.WriteLine("page: " + function + "(" + string.Join(", ", args) + ")");
		Scenes.Register();
		// No frame runs before the first command, so the page's answer (kongregate) can come before the menu starts.
		Host.Load("Menu");
		Console.WriteLine("Menu loaded. Type help for the commands.");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(Commands.Run(line));
	}
}

// Turns one typed command into input for the scripts and answers what it shows.
public static class Commands
{
	public const string Help = @"press KEY | release KEY | tap KEY     hold, let go, or press for one frame (E, Fire1, W, 1, space, mouse 0...)
axis NAME VALUE                        set an axis (Horizontal, Vertical, Mouse X, Mouse Y)
pointer X Y                            move the pointer (GUI coordinates, from the top left)
click TEXT [N] | rclick TEXT [N]       click a GUI button or toggle by its text or texture name (the N-th from 0), or a GUI texture
type TEXT [FIELD]                      type into the text field (the first, or the FIELD-th from 0)
slide LABEL VALUE                      set the slider drawn after the label that starts with LABEL
wait SECONDS | frames N                let time pass
load SCENE                             load a scene (Menu, Start, Main, ..., Samples)
face NAME                              place the player in front of the named object, facing it
kongregate ID|NAME|TOKEN               the hosting page answers the portal's API call
microphones allow NAME... | deny       the user answers the microphone permission request, naming the devices
show                                   print what the GUI shows and the audio sources that play
where                                  print the player's position and the level
";

	static string Rest(string[] w, int from, int less = 0) => string.Join(" ", w.Skip(from).Take(w.Length - from - less));
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	public static string Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		// The last word of click, rclick and type may pick the N-th (from 0) of those with the text.
		int index = 0;
		bool indexed = w.Length > 2 && int.TryParse(w[^1], out index);
		switch (w[0].ToLowerInvariant())
		{
			case "help": return Help;
			case "press": Host.Press(Rest(w, 1)); Host.Frames(1); break;
			case "release": Host.Release(Rest(w, 1)); Host.Frames(1); break;
			case "tap": Host.Tap(Rest(w, 1)); Host.Frames(2); break;
			case "axis": Host.Axis(Rest(w, 1, 1), F(w[^1])); break;
			case "pointer": Host.Pointer(F(w[1]), F(w[2])); Host.Frames(1); break;
			case "click":
			case "rclick":
				if (!Host.Click(Rest(w, 1, indexed ? 1 : 0), w[0] == "rclick" ? 1 : 0, index)) return "nothing to click: " + Rest(w, 1) + "\n";
				Host.Frames(2);
				break;
			case "type":
				if (!Host.Type(Rest(w, 1, indexed ? 1 : 0), index)) return "no text field\n";
				break;
			case "slide": if (!Host.Slide(Rest(w, 1, 1), F(w[^1]))) return "no such slider\n"; break;
			case "wait": Host.Run(F(w[1])); break;
			case "frames": Host.Frames(int.Parse(w[1])); break;
			case "load": Host.Load(w[1]); Host.Frames(1); break;
			case "face": if (!Face(Rest(w, 1))) return "no such object\n"; break;
			case "microphones": Host.Devices(w[1] == "allow", w.Skip(2).ToArray()); break;
			case "kongregate": GameObject.Find("KongregateAPI").SendMessage("OnKongregateAPILoaded", Rest(w, 1)); Host.Frames(1); break;
			case "show": return Host.Show() + "\n";
			case "where":
				GameObject p = GameObject.FindWithTag("Player");
				return Application.loadedLevelName + (p == null ? "" : " " + p.transform.position) + "\n";
			default: return "unknown command; type help\n";
		}
		return "";
	}

	// Puts the player two units in front of the object, looking at it.
	public static bool Face(string name)
	{
		GameObject target = GameObject.Find(name), player = GameObject.FindWithTag("Player");
		if (target == null || player == null) return false;
		Vector3 at = target.transform.position, from = player.transform.position - at;
		from.y = 0;
		if (from.magnitude < 0.01f) from = Vector3.back;
		Vector3 stand = at + from.normalized * 2;
		stand.y = (Terrain.activeTerrain != null ? Mathf.Max(at.y, Terrain.activeTerrain.SampleHeight(stand)) : at.y) + 1.1f;
		player.transform.position = stand;
		// Stands on what is under that spot, so the aim still holds once the player has landed.
		if (Physics.Raycast(stand, Vector3.down, out RaycastHit floor, 20)) player.transform.position = floor.point + Vector3.up * 0.9f;
		Transform cam = GameObject.FindWithTag("MainCam").transform;
		Vector3 look = at - cam.position;
		foreach (MouseLook m in player.GetComponentsInChildren<MouseLook>())
		{
			m.originalRotation = Quaternion.identity;
			if (m.transform == player.transform) m.rotationX = MathF.Atan2(look.x, look.z) * Mathf.Rad2Deg;
			else m.rotationY = MathF.Atan2(look.y, new Vector2(look.x, look.z).magnitude) * Mathf.Rad2Deg;
		}
		Host.Frames(2);
		return true;
	}
}
