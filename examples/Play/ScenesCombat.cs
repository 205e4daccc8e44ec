/*
 * Registers the combat prefabs as factories under Resources paths, then fills Start, Main and a
 * separate Range level with copies of them. Small builders share the work: Fx makes timed effects,
 * Body and Melee assemble melee enemies, and Gun hangs a muzzle with Shoot and Launch children on
 * an owner. Scene code reaches prefabs only through Make.Load, so the names that Foe and Spawn put
 * after "Prefabs/Enemies/" must match those registered in ItemsOfCombat. MainOfCombat finds the
 * object named Terrain, so Main has to create it before calling MainOfCombat.
 */
using UnityEngine;

// Weapons, enemies, the turret, trees and ore: their prefabs, a target in Start, and Main's spawner, turret, boss and trees.
public static partial class Scenes
{
	/// <summary>
	/// With body set, the effect gets a Rigidbody instead of a ParticleEmitter. Either way
	/// DestroyOverTime receives the lifetime, so FakeBullet lasts 0.5 seconds and a Bullet hole
	/// lasts 10.
	/// </summary>
	static GameObject Fx(string name, float seconds, bool body = false)
	{
		GameObject g = Make.Obj(name);
		if (body) g.Add<Rigidbody>(); else g.Add<ParticleEmitter>();
		g.Add<DestroyOverTime>(d => d.waitSeconds = seconds);
		return g;
	}

	// An enemy body: tag Enemy, a box, a heavy upright rigidbody, child(0) with the renderer, loot of one Bullet.
	static GameObject Body(string name)
	{
		GameObject g = Make.Obj(name, default, null, "Enemy");
		g.Box(new Vector3(1, 2, 1));
		g.Add<Rigidbody>(r => { r.mass = 50; r.constraints = RigidbodyConstraints.FreezeRotation; });
		Make.Obj("Body", default, g.transform).Add<Renderer>();
		// The loot is given as arrays with one entry per item: allItems, chances and howMany each
		// hold a single entry here.
		g.Add<RandomObjects>(r => { r.Tekst = "Loot (E)"; r.allItems = new[] { new global::Item { type = "Bullet", stackAble = true, gameObject = Make.Load("Prefabs/Bullet"), texture = Make.Tex("Bullet") } }; r.chances = new[] { 0 }; r.howMany = new[] { 2 }; });
		return g;
	}

	static GameObject Gun(GameObject owner, string name)
	{
		// Obj sets the world position after parenting. The gun therefore lands half a unit up and
		// forward of its owner only because the owner is still at the origin while the prefab is
		// built.
		GameObject gun = Make.Obj(name, new Vector3(0, 0.5f, 0.5f), owner.transform);
		gun.Add<AudioSource>();
		Make.Obj("Shoot", new Vector3(0, 0, 0.6f), gun.transform).Add<ParticleEmitter>();
		Make.Obj("Launch", new Vector3(0, 0, 0.6f), gun.transform);
		return gun;
	}

	/// <summary>
	/// Every melee enemy gets the same reach, turn rate, attack timer and damage, and only speed
	/// and health vary. Scarecrow passes speed 0 and health 10000.
	/// </summary>
	static GameObject Melee(GameObject enemy, bool boss, string navn, float speed = 3, float health = 100)
	{
		enemy.Add<Enemy>(e => { e.navn = navn; e.boss = boss; e.Health = health; e.playerDistance = 15; e.maxDistance = 2.5f; e.Speed = speed; e.Rotation = 5; e.attackTimer = 1; e.damage = 10; e.deadMat = new Material(); });
		return enemy;
	}

	static partial void ItemsOfCombat()
	{
		Make.Prefab("Prefabs/GunParticles/NormalSpark", () => Fx("NormalSpark", 1));
		Make.Prefab("Prefabs/GunParticles/BloodSpark", () => Fx("BloodSpark", 1));
		Make.Prefab("Prefabs/FakeBullet", () => Fx("FakeBullet", 0.5f, true));
		Make.Prefab("Bullet hole", () => Fx("Bullet hole", 10));
		Make.Prefab("Explosion", () => { GameObject g = Fx("Explosion", 2); g.Add<Explosion>(x => x.explosionDamage = 50); return g; });
		Make.Prefab("Rocket shell", () =>
		{
			GameObject g = Make.Obj("Rocket shell");
			g.Box(new Vector3(0.3f, 0.3f, 0.6f));
			g.Add<Rigidbody>(r => r.useGravity = false);
			g.Add<Rocket>(r => { r.launched = true; r.explosion = Make.Load("Explosion"); });
			return g;
		});
		// A foreach variable is new on each pass, so each lambda registers its own ammo name. All
		// three share the type Bullet.
		foreach (string ammo in new[] { "Bullet", "Shotgun Shell", "Rocket" }) Make.Prefab("Prefabs/" + ammo, () => Item(ammo, "Bullet", true));
		Make.Prefab("Prefabs/Grenade", () =>
		{
			GameObject g = Item("Grenade", "Grenade", true);
			g.Add<Rigidbody>();
			g.Add<GrenadeBoom>(b => { b.explosion = Make.Load("Explosion"); b.timeOut = 3; });
			return g;
		});
		// The variants call gun(...)(w) first and then set their own fields. Machine gun, for
		// example, gets maxammo 30 and damage 5, then fireRate 0.1.
		System.Action<OneWeapon> gun(int max, float damage) => w => { w.maxammo = max; w.damage = damage; w.fakeBullet = Make.Load("Prefabs/FakeBullet").transform; w.bulletHole = Make.Load("Bullet hole"); };
		Make.Prefab("Prefabs/Pistol", () => Weapon("Pistol", "Secondary", GunTyper.Pistol, gun(8, 20)));
		Make.Prefab("Prefabs/Machine gun", () => Weapon("Machine gun", "Primary", GunTyper.Auto, w => { gun(30, 5)(w); w.fireRate = 0.1f; }));
		Make.Prefab("Prefabs/Shotgun", () => Weapon("Shotgun", "Primary", GunTyper.Hagle, w => { gun(4, 10)(w); w.hagleSkudd = 6; w.pumpe = true; }));
		// The launcher's own damage is 0; the Explosion prefab that the rocket shell loads carries
		// explosionDamage 50.
		Make.Prefab("Prefabs/Rocket Launcher", () => Weapon("Rocket Launcher", "Primary", GunTyper.Rocket, w => { gun(1, 0)(w); w.rocketPrefab = Make.Load("Rocket shell"); w.rocketSpeed = 1000; }));
		Make.Prefab("Prefabs/Axe", () => Weapon("Axe", "Melee", GunTyper.Melee, w => w.damage = 30));
		Make.Prefab("Prefabs/Pickaxe", () => Weapon("Pickaxe", "Melee", GunTyper.Melee, w => w.damage = 20));
		Make.Prefab("Prefabs/Sword", () =>
		{
			GameObject g = Weapon("Sword", "Melee", GunTyper.Melee, w => w.damage = 40);
			g.Add<Knife>(k => { k.damage = 30; k.range = 3; k.waitTime = 0.2f; });
			return g;
		});
		Make.Prefab("Prefabs/Sapling", () => Item("Sapling", "Tree", true, 2));
		Make.Prefab("Prefabs/Iron ore", () => Item("Iron ore", "Ore", true));
		Make.Prefab("Prefabs/Enemies/Wolf", () => Melee(Body("Wolf"), false, "Wolf"));
		Make.Prefab("Prefabs/Enemies/Ghoul", () => Melee(Body("Ghoul"), false, "Ghoul"));
		Make.Prefab("Prefabs/Enemies/Troll", () => Melee(Body("Troll"), true, "Troll"));
		// The turret's standing target: it never moves and takes long to kill.
		Make.Prefab("Prefabs/Enemies/Scarecrow", () => Melee(Body("Scarecrow"), false, "Scarecrow", 0, 10000));
		Make.Prefab("Prefabs/Enemies/Gunman", () =>
		{
			GameObject g = Body("Gunman");
			// Body already gave the Gunman its box, rigidbody and loot. Here it gets a Gun child
			// with GunOnEnemy and keeps a maxDistance of 10, against 2.5 for melee enemies.
			Gun(g, "Gun").Add<GunOnEnemy>(s => { s.fakeBullet = Make.Load("Prefabs/FakeBullet").transform; s.bulletHole = Make.Load("Bullet hole"); s.damage = 5; });
			g.Add<ShootingEnemy>(s => { s.navn = "Gunman"; s.playerDistance = 15; s.maxDistance = 10; s.Speed = 3; s.Rotation = 5; s.deadMat = new Material(); });
			return g;
		});
		Make.Prefab("Prefabs/Enemies/Soldier", () =>
		{
			// Soldier skips Body, so it has no Body renderer child, no loot and the default mass.
			// Its health and AI come from NPCHealth and NPCEnemy instead.
			GameObject g = Make.Obj("Soldier", default, null, "Enemy");
			g.Box(new Vector3(1, 2, 1));
			g.Add<Rigidbody>(r => r.constraints = RigidbodyConstraints.FreezeRotation);
			g.Anim(("Walk", 1), ("Idle", 1));
			g.Add<NPCHealth>(h => h.badGuy = true);
			// The Rifle child is built inside the setup callback, and n.gun receives its
			// GameObject from the NPCGun component.
			g.Add<NPCEnemy>(n => { n.navn = "Soldier"; n.gun = Gun(g, "Rifle").Add<NPCGun>().gameObject; n.gunDamage = 5; n.gunAccuracy = 0.02f; n.fireRate = 1; n.maximumDistance = 15; });
			return g;
		});
	}

	/// <summary>
	/// Returns the prefab's own Transform, not a copy; EnemySpawn receives these prefab references.
	/// </summary>
	static Transform Foe(string navn) => Make.Load("Prefabs/Enemies/" + navn).transform;

	// A copy of an enemy prefab in the scene.
	static GameObject Spawn(string navn, Vector3 at) => (GameObject)Object.Instantiate(Make.Load("Prefabs/Enemies/" + navn), at, Quaternion.identity);

	static partial void StartOfCombat()
	{
		Put("Sword", new Vector3(0, 0.5f, -4));
		Put("Rocket Launcher", new Vector3(0, 0.5f, -7));
		string[] items = { "Pistol", "Shotgun", "Bullet", "Shotgun Shell", "Rocket", "Grenade" };
		int[] stacks = { 1, 1, 10, 8, 2, 2 };
		// Two columns two units apart and rows two units apart: x = -10 + i % 2 * 2, z = -4 - i /
		// 2 * 2. For i = 3 (Shotgun Shell, 8), x is -8 and z is -6.
		for (int i = 0; i < items.Length; i++) Put(items[i], new Vector3(-10 + i % 2 * 2, 0.5f, -4 - i / 2 * 2), stacks[i]);
		Put("Machine gun", new Vector3(-12, 0.5f, -6));
		// A big, tough sleeper to try the weapons on (no EnemyActivator in Start wakes it).
		GameObject bear = Spawn("Wolf", new Vector3(8, 1.5f, -6));
		// The new name lets GameObject.Find reach it as Bear. The scale and the 400 health are set
		// on this copy after Instantiate, so the Wolf prefab stays unchanged.
		bear.name = "Bear";
		bear.transform.localScale = Vector3.one * 1.5f;
		bear.GetComponent<Enemy>().Health = 400;
	}

	// A shooting range of its own: two armed enemies that the level's EnemyActivator wakes, a pistol and bullets.
	static partial void LevelsOfCombat() => Host.Scene("Range", () =>
	{
		// As in Main, the EnemyActivator sits on _GameTime.
		GameTime(new Vector3(0, 1, 0)).Add<EnemyActivator>();
		Floor("Range floor", new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60));
		// Instantiated copies carry a "(Clone)" suffix, so each is renamed to be found by its
		// plain name.
		Spawn("Gunman", new Vector3(-3, 1, 12)).name = "Gunman";
		Spawn("Soldier", new Vector3(3, 1, 12)).name = "Soldier";
		Put("Pistol", new Vector3(0, 0.5f, -3));
		Put("Bullet", new Vector3(2, 0.5f, -3), 30);
	});

	static partial void MainOfCombat()
	{
		float g = Ground;
		// The spawner stands 20 units north of Main's player spawn at (50, 50) and is given five
		// enemy prefabs, with maxEnemies 3.
		Make.Obj("EnemySpawn", new Vector3(50, g, 70)).Add<EnemySpawn>(s => { s.Enemy1 = Foe("Wolf"); s.Enemy2 = Foe("Ghoul"); s.ShootingEnemy = Foe("Gunman"); s.NPCEnemy = Foe("Soldier"); s.bossEnemy = Foe("Troll"); s.maxEnemies = 3; });
		Spawn("Troll", new Vector3(58, g + 1, 66)).name = "Troll";
		// The turret is built at the origin and moved afterwards, so its Shoot and Launch
		// children, placed in world space by Obj, travel with it.
		GameObject turret = Make.Obj("Turret", default, null, "Turret");
		turret.Box(new Vector3(1, 2, 1));
		turret.Add<Renderer>();
		turret.Add<AudioSource>();
		Make.Obj("Shoot", new Vector3(0, 0.5f, 0.7f), turret.transform).Add<ParticleEmitter>();
		Make.Obj("Launch", new Vector3(0, 0.5f, 0.7f), turret.transform);
		turret.Add<Turret>(t => { t.fakeBullet = Make.Load("Prefabs/FakeBullet").transform; t.bulletHole = Make.Load("Bullet hole"); t.damage = 20; t.maxDistance = 10; });
		turret.transform.position = new Vector3(42, g + 1, 70);
		// The Scarecrow stands 8 units north of the turret, inside the turret's maxDistance of 10.
		Spawn("Scarecrow", new Vector3(42, g + 1, 78)).name = "Scarecrow";
		// Terrain trees, each with a named empty at its foot to face; the axe, the pickaxe, saplings and iron ore.
		TerrainData data = GameObject.Find("Terrain").GetComponent<Terrain>().terrainData;
		var trees = new TreeInstance[3];
		for (int i = 0; i < 3; i++)
		{
			Vector3 at = new Vector3(50 + i * 4, g, 76);
			// Tree positions are fractions of the terrain. World x 50 gives (50 + 500) / 1000 =
			// 0.55, which fits the terrain's corner at -500 when it is 1000 wide.
			trees[i] = new TreeInstance { position = new Vector3((at.x + 500) / 1000, 0, (at.z + 500) / 1000), widthScale = 1, heightScale = 1, color = Color.white, lightmapColor = Color.white };
			Make.Obj("Tree " + (i + 1), at + Vector3.up);
		}
		// The trees are assigned as one array after the loop, replacing any trees already on the
		// terrain.
		data.treeInstances = trees;
		Put("Axe", new Vector3(46, g + 0.5f, 64));
		Put("Pickaxe", new Vector3(48, g + 0.5f, 64));
		Put("Sapling", new Vector3(50, g + 0.5f, 64));
		// The ore is a plain box tagged Ore, not an item prefab, with one child placed a unit
		// south of it.
		GameObject ore = Make.Obj("Iron", new Vector3(56, g + 0.5f, 64), null, "Ore");
		ore.Box(Vector3.one);
		Make.Obj("3", new Vector3(56, g + 0.5f, 63), ore.transform);
	}
}
