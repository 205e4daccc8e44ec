/*
 * Registers the goods prefabs and places goods in Start and Main. Goods turns a registered
 * prefab's fakeItem into a fresh Item for chests, loot and the trader, so those entries share
 * type, price and texture with world copies but carry their own stack count. Goods and Put load by
 * path, so ItemsOfGoods has to run before a scene that uses them is built.
 */
using UnityEngine;

// Goods: items to pick up, a chest, a fallen bandit's loot, a trader and a book.
// Start: x 3..12, z -3..10 (east of the spawn). Main: x 53..62, z 40..48.
public static partial class Scenes
{
	static partial void ItemsOfGoods()
	{
		Make.Prefab("Prefabs/Tonic", () => Item("Tonic", "Potion", true, money: 5, effect: 25));
		Make.Prefab("Prefabs/Iron helmet", () => Item("Iron helmet", "Helmet", money: 60, effect: 20));
		Make.Prefab("Prefabs/Gold coins", () => Item("Gold coins", "Money", money: 50));
		Make.Prefab("Prefabs/Cellar key", () => Item("Cellar key", "Key", money: 10));
		Make.Prefab("Prefabs/Acorn", () => Item("Acorn", "Tree", true));
		// The Boards item carries a Build component that starts disabled.
		Make.Prefab("Prefabs/Boards", () => { GameObject g = Item("Boards", "Building Material", true); g.Add<Build>(b => b.enabled = false); return g; });
		Make.Prefab("Prefabs/Hunting rifle", () => Weapon("Hunting rifle", "Primary", GunTyper.Auto, w => { w.maxammo = 5; w.damage = 25; }));
		Make.Prefab("Prefabs/Old diary", () =>
		{
			GameObject g = Item("Old diary", "Book");
			g.GetComponent<OneObject>().sleeping = true;
			g.Add<Book>(b => { b.bookName = "Old diary"; b.bookText = "Day one: the boat is gone."; });
			return g;
		});
	}

	// A chest or shop entry of a registered item prefab.
	static global::Item Goods(string name, int stacks = 1)
	{
		// Reads the fakeItem of the prefab itself, not of a copy.
		global::Item i = Make.Load("Prefabs/" + name).GetComponent<OneObject>().fakeItem;
		// Copying the fields into a new Item lets each entry have its own stacks, so
		// Goods("Tonic", 3) leaves the prefab's own count alone.
		return new global::Item { name = name, gameObject = Make.Load("Prefabs/" + name), prefab = Make.Load("Prefabs/" + name), type = i.type, stackAble = i.stackAble, stacks = stacks, money = i.money, effect = i.effect, texture = i.texture, tekst = i.tekst, note = "Sold by the trader" };
	}

	static GameObject Crate(string name, string tag, Vector3 at, float height = 1)
	{
		GameObject g = Make.Obj(name, at, null, tag);
		g.Box(new Vector3(1, height, 1));
		return g;
	}

	// A world stack of the item, under another name when it is the second of its kind.
	static void Pile(string item, Vector3 at, int stacks, string name = null) => Put(item, at, stacks).name = name ?? item;

	static partial void StartOfGoods()
	{
		Put("Gold coins", new Vector3(4, 0.5f, 3));
		Pile("Tonic", new Vector3(6, 0.5f, 5), 2);
		Pile("Tonic", new Vector3(8, 0.5f, 7), 2, "Spare tonic");
		Pile("Boards", new Vector3(5, 0.5f, 0), 5);
		Pile("Boards", new Vector3(7, 0.5f, 1), 3, "Spare boards");
		Put("Cellar key", new Vector3(4, 0.5f, 9));
		Put("Old diary", new Vector3(4, 0.5f, -2));
		// The gold entry is built by hand rather than through Goods, with a money value of 25.
		Crate("Goods chest", "Chest", new Vector3(10, 0.5f, 0)).Add<ObjectOpen>(o => { o.Tekst = "Open chest (E)"; o.fakeItems = new[] { Goods("Tonic", 3), Goods("Old diary"), new global::Item { name = "Gold coins", type = "Money", money = 25, texture = Make.Tex("Gold coins") } }; });
		// chances and howMany hold one value per allItems entry; only the Cellar key has a nonzero
		// chance, 10.
		Crate("Fallen bandit", "EnemyChest", new Vector3(11, 0.5f, 4)).Add<RandomObjects>(r => { r.Tekst = "Search (E)"; r.allItems = new[] { Goods("Tonic"), Goods("Cellar key"), new global::Item { name = "Gold coins", type = "Money", texture = Make.Tex("Gold coins") } }; r.chances = new[] { 0, 10, 0 }; r.howMany = new[] { 2, 2, 2 }; });
		// With a height of 2 centred at y 1, the trader's box reaches down to the cave floor at 0.
		GameObject trader = Crate("Trader", "Shop", new Vector3(11, 1, 9), 2);
		trader.Anim(("Idle", 1));
		trader.Add<ShopObject>(s => { s.Tekst = "Trade (E)"; s.fakeItems = new[] { Goods("Tonic", 4), Goods("Iron helmet") }; });
	}

	static partial void MainOfGoods()
	{
		// Items sit half a unit above Main's flat ground at y 10, as Start's items sit at 0.5 over
		// the cave floor.
		float g = Ground + 0.5f;
		Pile("Acorn", new Vector3(54, g, 42), 2);
		Put("Iron helmet", new Vector3(57, g, 42));
		Pile("Tonic", new Vector3(60, g, 42), 2);
		Put("Hunting rifle", new Vector3(57, g, 46));
	}
}
