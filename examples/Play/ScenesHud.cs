using UnityEngine;

// The pause menu, movement, mouse look, health and HUD part: a ledge over a pool, a helmet, potions and a
// revolver with bullets in the cave (x 12..30); torches near and far east of the island spawn (x 63..200).
public static partial class Scenes
{
	static partial void ItemsOfHud()
	{
		Make.Prefab("Prefabs/Hard Hat", () => Item("Hard Hat", "Helmet", effect: 50));
		Make.Prefab("Prefabs/Red Potion", () => Item("Red Potion", "Potion", true, 2, effect: 40));
		Make.Prefab("Prefabs/Old Revolver", () => Weapon("Old Revolver", "Secondary", GunTyper.Pistol, w =>
		{ w.maxammo = 6; w.fireRate = 0.3f; w.fakeBullet = Make.Obj("Revolver bullet").Add<Rigidbody>().transform; w.bulletHole = Make.Obj("Bullet hole"); }));
	}

	// A 10 high ledge (its top reached by facing "Ledge top"), the pool beside it (z 4..10), the things to pick up.
	static partial void StartOfHud()
	{
		Floor("Ledge", new Vector3(20, 5, 0), new Vector3(8, 10, 8));
		Make.Obj("Ledge top", new Vector3(20, 11, 0));
		GameObject pool = Make.Obj("Pool", new Vector3(20, 1.5f, 7));
		pool.Box(new Vector3(8, 3, 6), true);
		pool.Add<UnderWater>();
		Put("Hard Hat", new Vector3(13, 0.5f, 6));
		Put("Red Potion", new Vector3(13, 0.5f, -6));
		Put("Old Revolver", new Vector3(13, 0.5f, -2));
		GameObject bullets = Item("Bullet", "Bullet", true, 12);
		bullets.name = "Revolver bullets";
		bullets.transform.position = new Vector3(13, 0.5f, -4);
	}

	// An unlit torch 50 units from the spawn and a lit one with a flame 130 units away.
	static partial void MainOfHud()
	{
		Make.Obj("Near torch", new Vector3(100, Ground + 2, 50), null, "Torch").Add<Light>(l => l.enabled = false).gameObject.Add<LightOn>();
		GameObject far = Make.Obj("Far torch", new Vector3(180, Ground + 2, 50), null, "Torch");
		far.Add<Light>();
		far.Add<ParticleEmitter>();
		far.Add<LightOn>();
	}
}
