using UnityEngine;

// Saving and loading: items, gold, a helmet and a chest whose state a save keeps; a ledge to fall from; a talking
// NPC that LevelManager animates and that trades through its shop question; objects that remove themselves after their seconds.
// Start: x -3..3, z 10..20. Main: x 20..35, z 40..60.
public static partial class Scenes
{
	static partial void ItemsOfSave()
	{
		Make.Prefab("Prefabs/Rope", () => Item("Rope", "Material", true, 2));
		Make.Prefab("Prefabs/Silver", () => Item("Silver", "Money", money: 20));
		Make.Prefab("Prefabs/Cap", () => Item("Cap", "Helmet", effect: 5));
	}

	static partial void StartOfSave()
	{
		Make.Obj("Smoke", new Vector3(-2, 1, 12)).Add<DeleteGameObject>(d => d.seconds = 2);
		Make.Obj("Spark", new Vector3(2, 1, 12)).Add<DestroyOverTime>(d => d.waitSeconds = 1.5f);
		GameObject npc = Make.Obj("Idler", new Vector3(3, 1, 20), null, "Talk");
		npc.Box(new Vector3(1, 2, 1));
		npc.Anim(("Idle", 60));
		Question trade = Ask("What do you sell?", "");
		trade.shop = true;
		npc.Add<ObjectTalk>(t => { t.Tekst = new[] { trade }; t.sendTekst = "Talk (E)"; });
		npc.Add<ShopObject>(s => { s.Tekst = "Talk (E)"; s.fakeItems = new[] { Goods("Tonic", 4), Goods("Cellar key") }; });
	}

	static partial void MainOfSave()
	{
		Put("Rope", new Vector3(25, Ground + 0.25f, 45), 4);
		Put("Silver", new Vector3(27, Ground + 0.25f, 45)).GetComponent<OneObject>().fakeItem.money = 35;
		Put("Cap", new Vector3(29, Ground + 0.25f, 45));
		GameObject chest = Make.Obj("Save chest", new Vector3(30, Ground + 0.5f, 55), null, "Chest");
		chest.Box(Vector3.one);
		chest.Add<ObjectOpen>(o => { o.Tekst = "Open (E)"; o.fakeItems = new[] {
			new global::Item { gameObject = Make.Load("Prefabs/Rope"), type = "Material", stackAble = true, stacks = 3, texture = Make.Tex("Rope"), tekst = "Rope (E)" },
			new global::Item { name = "Silver", type = "Money", money = 10, texture = Make.Tex("Silver"), tekst = "Silver (E)" } }; });
		Make.Obj("Ledge", new Vector3(22, Ground + 30, 58)).Box(Vector3.one);
	}
}
