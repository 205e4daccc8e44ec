using System;
using System.Linq;
using UnityEngine;

// Talk and quests, crafting, sleep, day and night, the boat.
// Start (x -12..-3, z -2..10): the hermit and his two quests, mushrooms, an old key, wood, stone, a workbench.
// Main (x 38..47, z 40..60): a bed, a lookout to fall from, the elder and the fisher with thirteen errands and
// the main quest, and the shore (BoatSpawn, out of the boss's reach) where the main quest's boat comes.
public static partial class Scenes
{
	static partial void ItemsOfPeople()
	{
		Make.Prefab("Prefabs/Letter", () => Item("Letter", "Quest Item"));
		Make.Prefab("Prefabs/Old Key", () => Item("Old Key", "Quest Item"));
		Make.Prefab("Prefabs/Mushroom", () => Item("Mushroom", "Food", true, money: 1));
		Make.Prefab("Prefabs/Wood", () => Item("Wood", "Material", true, 3));
		Make.Prefab("Prefabs/Stone", () => Item("Stone", "Material", true, 2));
		Make.Prefab("Prefabs/Plank", () => Item("Plank", "Material", true, money: 2));
		Make.Prefab("Prefabs/Hammer", () => Item("Hammer", "Tool", money: 15));
		Make.Prefab("Prefabs/Sling", () => Item("Sling", "Tool", money: 5));
		// The bed is an item that sleeps (its OneObject only takes it up while building material is held).
		Make.Prefab("Prefabs/Bed", () => { GameObject b = Item("Bed", "Furniture"); b.GetComponent<OneObject>().sleeping = true; b.Add<Bed>(d => d.infoText = "Sleep (E)"); return b; });
		Make.Prefab("Prefabs/Boat", () =>
		{
			GameObject b = Make.Obj("Boat", default, null, "Boat");
			b.Box(new Vector3(2, 1, 5));
			b.Anim(("Sail", 29));
			b.Add<Boat>();
			return b;
		});
		Recipes = new[] { Craft("Wood", "", 4, "Plank"), Craft("Wood", "Stone", 1, "Hammer"), Craft("", "Stone", 1, "Sling") };
	}

	static Recipe Craft(string a, string b, int n, string product) => new Recipe { recipe1 = a, recipe2 = b, howManyProducts = n, product = product };

	// kind: 1 starts the quest, 2 continues it when its link is at `when`, 3 ends it.
	static Question Ask(string q, string a, Func<Quest> quest = null, int kind = 0, int when = 0) =>
		new Question { question = q, answer = a, quest = quest?.Invoke() ?? new Quest(), questStart = kind == 1, questContinue = kind == 2, questEnd = kind == 3, questWhen = when };

	static void Npc(string name, Vector3 at, string hello, params Question[] questions)
	{
		GameObject npc = Make.Obj(name, at, null, "Talk");
		npc.Box(new Vector3(1, 2, 1));
		npc.Anim(("Idle", 2));
		npc.Add<ObjectTalk>(t => { t.startTekst = hello; t.sendTekst = "Talk to " + name + " (E)"; t.Tekst = questions; });
	}

	// Quick errands: taken and done at once, each paying 5 gold.
	static Question[] Errands(int from, int to) => Enumerable.Range(from, to - from + 1).SelectMany(i =>
	{
		Func<Quest> q = () => new Quest { questName = "Errand " + i, moneyReward = 5, description = "Errand number " + i + "." };
		return new[] { Ask("Errand " + i + "?", "Go on then.", q, 1), Ask("Errand " + i + " is done.", "Thank you.", q, 3) };
	}).ToArray();

	static partial void StartOfPeople()
	{
		Func<Quest> mushrooms = () => new Quest { questName = "Mushrooms", startQuestBool = true, startQuestItem = "Letter", objekt = "Mushroom", howMany = 2, moneyReward = 50, link = 1, description = "Bring two mushrooms to the hermit." };
		Func<Quest> key = () => new Quest { questName = "Lost key", objekt = "Old Key", howMany = 1, @object = true, objectReward = "Mushroom", description = "Find the hermit's key." };
		Npc("Hermit", new Vector3(-8, 1, 6), "Welcome to my cave.",
			Ask("Who are you?", "I keep this cave."),
			Ask("Can I help you?", "Bring me two mushrooms, and keep this letter.", mushrooms, 1),
			Ask("Your brother sends his regards.", "Thank you! Now the mushrooms.", mushrooms, 2, 0),
			Ask("Here are your mushrooms.", "Delicious. Here is your gold.", mushrooms, 3),
			Ask("Lost anything?", "My old key.", key, 1),
			Ask("Is this your key?", "It is! Have a mushroom.", key, 3));
		Put("Mushroom", new Vector3(-4, 0.5f, 9));
		Put("Mushroom", new Vector3(-12, 0.5f, 9)).name = "Second mushroom";
		Put("Old Key", new Vector3(-12, 0.5f, 3));
		Put("Wood", new Vector3(-4, 0.5f, 2));
		Put("Stone", new Vector3(-4, 0.5f, -1));
		GameObject bench = Item("Workbench", "Furniture", tag: "Workbench");
		bench.transform.position = new Vector3(-11, 0.5f, -1);
		bench.GetComponent<OneObject>().sleeping = true;
		bench.Add<Workbench>(w => w.tekst = "Craft (E)");
	}

	static partial void MainOfPeople()
	{
		Put("Bed", new Vector3(44, Ground + 0.5f, 46));
		Make.Obj("Lookout", new Vector3(46, Ground + 25, 41));
		Func<Quest> leave = () => new Quest { questName = "Leave the island", mainQuest = true, moneyReward = 100, description = "Help the islanders, then ask the elder for a boat." };
		Npc("Elder", new Vector3(44, Ground + 1, 53), "The sea is wide.",
			new[] { Ask("How can I leave the island?", "Help my people and you shall have a boat.", leave, 1), Ask("I have helped everyone.", "Your boat waits at the shore.", leave, 3) }.Concat(Errands(1, 6)).ToArray());
		Npc("Fisher", new Vector3(40, Ground + 1, 57), "Fish today?", Errands(7, 13));
		Make.Obj("BoatSpawn", new Vector3(39, Ground + 0.5f, 43));
	}
}
