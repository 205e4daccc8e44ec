/*
 * Registers the building material, key, car and gladiator prefabs, places things in Start and
 * Main, and registers the Arena and Dungeon scenes. Solid gives every cube-shaped object the one
 * static mesh, built on first use, and Material makes either the held stack or the placed cube
 * that the hut's blocks are filled with. Arena wires its levers, gates, turret, ring and exit to
 * each other by reference.
 */
using System.Linq;
using UnityEngine;

// Building, cars, doors and the arena: building material in Start; Main's hut, car, doors and gate;
// the levels the doors open (Arena, Dungeon).
public static partial class Scenes
{
	/// <summary>
	/// Shared by every Solid object; null until the first Solid call.
	/// </summary>
	static Mesh cube;

	// A mesh and renderer: a unit cube standing on its pivot, as the building cubes are modelled.
	static GameObject Solid(GameObject g)
	{
		// Vertex i takes x = i % 2 - 0.5, y = i / 2 % 2, z = i / 4 - 0.5: i = 6 gives (-0.5, 1,
		// 0.5), so the eight corners span x and z -0.5..0.5 and y 0..1, the box Material's
		// collider is set to.
		cube ??= new Mesh { name = "Cube", vertices = Enumerable.Range(0, 8).Select(i => new Vector3(i % 2 - 0.5f, i / 2 % 2, i / 4 - 0.5f)).ToArray() };
		g.Add<MeshFilter>(f => f.sharedMesh = cube);
		g.Add<Renderer>();
		return g;
	}

	// Building material: the held stack (Build off until held) or, for Build's Cube resource, a placed cube.
	static GameObject Material(bool held)
	{
		GameObject g = Solid(Item("Building Material", "Building Cube", true, held ? 5 : 1));
		BoxCollider b = g.GetComponent<BoxCollider>();
		b.center = new Vector3(0, 0.5f, 0);
		b.size = Vector3.one;
		// The held stack gets Build, off until held; the placed cube has its collider off and its
		// OneObject asleep, which MainOfWorld undoes for the hut's cubes.
		if (held) g.Add<Build>(x => x.enabled = false);
		else { b.enabled = false; g.GetComponent<OneObject>().sleeping = true; }
		return g;
	}

	static GameObject Door(string name, Vector3 at, Vector3 size = default)
	{
		GameObject d = Make.Obj(name, at, null, "Door");
		// size == default compares with the zero vector, so an omitted size gives a 2 by 3 by 0.5
		// door.
		d.Box(size == default ? new Vector3(2, 3, 0.5f) : size);
		return d;
	}

	// A lever: its handle (child 0) and the gate it works have down and up animations.
	static GameObject Lever(string name, Vector3 at)
	{
		GameObject l = Door(name, at, new Vector3(0.5f, 1.5f, 0.5f));
		Make.Obj("Handle", at + Vector3.up, l.transform).Anim(("Down", 0.5f), ("Up", 0.5f));
		return l;
	}

	static GameObject Gate(string name, Vector3 at)
	{
		GameObject g = Make.Obj(name, at);
		g.Anim(("GateDown", 1), ("GateUp", 1), ("GateOpen", 2));
		return g;
	}

	static GameObject Car()
	{
		GameObject car = Make.Obj("Jeep", default, null, "Car");
		car.Box(new Vector3(2, 1, 4));
		car.Add<Rigidbody>(r => r.mass = 1000);
		car.Add<AudioSource>();
		Make.Obj("Ratt", new Vector3(-0.4f, 0.8f, 0.6f), car.transform);
		Make.Obj("Light", new Vector3(-0.8f, 0, 2), car.transform);
		Make.Obj("Light", new Vector3(0.8f, 0, 2), car.transform);
		// Each wheel is a child 0.5 below the body, radius 0.4 and suspension 0.2; it is returned
		// so MyOwnCar and AntiRoll can take it.
		WheelCollider W(string n, float x, float z) => Make.Obj(n, new Vector3(x, -0.5f, z), car.transform).Add<WheelCollider>(w => { w.radius = 0.4f; w.suspensionDistance = 0.2f; });
		WheelCollider fl = W("Wheel FL", -0.9f, 1.4f), fr = W("Wheel FR", 0.9f, 1.4f), bl = W("Wheel BL", -0.9f, -1.4f), br = W("Wheel BR", 0.9f, -1.4f);
		car.Add<MyOwnCar>(m =>
		{
			m.frontLeftWheel = fl.transform; m.frontRightWheel = fr.transform; m.backLeftWheel = bl.transform; m.backRightWheel = br.transform;
			// Torque falls linearly from 400 at 0 to 100 at 6000, so 3000 gives 250.
			m.torqueCurve = AnimationCurve.Linear(0, 400, 6000, 100);
			m.gearRatios = AnimationCurve.Linear(-1, -2, 1, 2);
		});
		car.Add<AntiRoll>(a => { a.WheelL = fl; a.WheelR = fr; });
		car.Add<AntiRoll>(a => { a.WheelL = bl; a.WheelR = br; });
		car.Add<CarEntrance>(c => { c.info = "Drive (E)"; c.playerPos = new Vector3(-0.4f, 0.5f, 0); });
		car.Add<CarManager>(c => c.carType = "Jeep");
		return car;
	}

	static partial void ItemsOfWorld()
	{
		Make.Prefab("Prefabs/Building Material", () => Material(true));
		Make.Prefab("Cube", () => Material(false));
		Host.Resource("BuildingCube", () => Make.Tex("BuildingCube"));
		Make.Prefab("Prefabs/Iron key", () => Item("Iron key", "Key"));
		Make.Prefab("Prefabs/Car/Jeep", Car);
		Make.Prefab("Prefabs/Enemies/Gladiator", () =>
		{
			GameObject e = Melee(Body("Gladiator"), false, "Gladiator");
			e.GetComponent<Enemy>().Health = 40;
			return e;
		});
	}

	// Building material to pick up, and a mark on the cave floor to build at.
	static partial void StartOfWorld()
	{
		Put("Building Material", new Vector3(4, 0, 12));
		Make.Obj("Build mark", new Vector3(2.3f, 0, 14.3f));
	}

	// A hut (blocks of cubes to take), the car, the doors to the arena and the dungeon, a locked gate and its key.
	static partial void MainOfWorld()
	{
		float g = Ground;
		GameObject hut = Make.Obj("Hut", new Vector3(42, g, 28));
		hut.Add<Building>();
		// Block i sits at x 42 + i % 2 and height g + i / 2: blocks 0 and 1 side by side on the
		// ground, block 2 above block 0.
		for (int i = 0; i < 3; i++)
		{
			GameObject block = Solid(Make.Obj("Hut block " + i, new Vector3(42 + i % 2, g + i / 2, 28), hut.transform));
			block.Add<BuildingCube>();
			// Each block holds one instance of the Cube prefab, Material(false), which is woken
			// below with its collider on and sleeping off.
			GameObject c = (GameObject)Object.Instantiate(Make.Load("Cube"), block.transform.position, Quaternion.identity);
			c.name = "Hut cube " + i;
			c.collider.enabled = true;
			c.GetComponent<OneObject>().sleeping = false;
			c.transform.parent = block.transform;
		}
		// Added after the blocks exist; CombineMesh1.DoWork joins the meshes of the hut's children
		// into one on the hut and hides their renderers.
		hut.Add<CombineMesh1>();
		Object.Instantiate(Make.Load("Prefabs/Car/Jeep"), new Vector3(64, g + 1, 30), Quaternion.identity).name = "Jeep";
		Floor("Kerb", new Vector3(63.1f, g + 0.075f, 36), new Vector3(0.8f, 0.15f, 1));
		// Each door's spawn matches the GameTime position its level sets up, (0, 1, -20) for Arena
		// and (0, 1, -8) for Dungeon.
		Door("Arena door", new Vector3(46, g + 1.5f, 38)).Add<DoorEnter>(d => { d.levelOpen = "Arena"; d.spawn = new Vector3(0, 1, -20); d.Tekst = "Enter the arena (E)"; });
		// Needs the Iron key registered in ItemsOfWorld and placed at the end of this method; the
		// gate below asks for the same key.
		Door("Dungeon door", new Vector3(50, g + 1.5f, 38)).Add<DoorEnter>(d => { d.levelOpen = "Dungeon"; d.spawn = new Vector3(0, 1, -8); d.Tekst = "Enter the dungeon (E)"; d.needKey = true; d.keyName = "Iron key"; });
		GameObject gate = Door("Iron gate", new Vector3(54, g + 1.5f, 38));
		gate.Anim(("Open", 1));
		gate.Add<OpenAnimation>(o => { o.anim = "Open"; o.Tekst = "Open the gate (E)"; o.key = true; o.keyName = "Iron key"; o.falseText = "The gate is locked"; });
		Put("Iron key", new Vector3(58, g + 0.25f, 36));
	}

	static partial void LevelsOfWorld()
	{
		Host.Scene("Arena", Arena);
		Host.Scene("Dungeon", Dungeon);
	}

	// The arena: walk north into the ring to start a round; the way out lies south of where the door lands you.
	static void Arena()
	{
		GameTime(new Vector3(0, 1, -20)).Add<EnemyActivator>();
		Floor("Arena floor", new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60));
		GameObject start = Lever("Start lever", new Vector3(-4, 0.75f, -14)), exit = Lever("Exit lever", new Vector3(4, 0.75f, -14));
		GameObject gate = Gate("Gate", new Vector3(0, 2, -10)), second = Gate("Second gate", new Vector3(0, 2, 10));
		GameObject turret = Make.Obj("Arena turret", new Vector3(0, 0.5f, 14), null, "Turret");
		turret.Box(Vector3.one);
		turret.Add<Renderer>();
		turret.Add<AudioSource>();
		Make.Obj("Shoot", new Vector3(0, 0.5f, 13.4f), turret.transform).Add<ParticleEmitter>();
		Make.Obj("Launch", new Vector3(0, 0.5f, 13.4f), turret.transform);
		// Off until CollosseumTrigger.StartGame enables it.
		turret.Add<Turret>(t => { t.enabled = false; t.arenaTurret = true; t.fakeBullet = Make.Load("Prefabs/FakeBullet").transform; t.bulletHole = Make.Load("Bullet hole"); t.damage = 5; t.maxDistance = 30; });
		GameObject ring = Make.Obj("CollosseumTrigger", new Vector3(0, 1, 0));
		ring.Box(new Vector3(16, 4, 16), true);
		GameObject way = Make.Obj("Arena exit", new Vector3(0, 1, -26));
		// This 16 by 2 box spans z -27..-25, 5 to 7 units south of the arrival point at z -20.
		way.Box(new Vector3(16, 4, 2), true);
		ring.Add<CollosseumTrigger>(c =>
		{
			c.spawnPoints = new[] { Make.Obj("Spawn A", new Vector3(-5, 1, 5)).transform, Make.Obj("Spawn B", new Vector3(5, 1, 5)).transform };
			c.enemyTypes = new[] { Make.Load("Prefabs/Enemies/Gladiator").transform };
			// StartGame calls GateDown on start's CollosseumStarter and plays its downAnim on
			// second; StopGame plays its upAnim there and pays 5 gold per kill plus the exit's
			// CalculateBonus, e.g. 3 kills and no bonus give 15.
			c.maxEnemies = 2; c.gateManager = start; c.secondGate = second; c.triggerExit = way; c.turret = turret;
		});
		// ExitTrigger.StopGame ends the round through ring, and Abort calls GateDown on start's
		// CollosseumStarter.
		way.Add<ExitTrigger>(e => { e.firstLever = start; e.firstTrigger = ring; e.turret = turret; });
		start.Add<CollosseumStarter>(s => { s.turret = turret; s.triggerExit = way; s.trigger = ring; s.aniObj = gate; s.motsattSpak = exit; s.childDownAni = "Down"; s.childUpAni = "Up"; s.upAnim = "GateUp"; s.downAnim = "GateDown"; s.Tekst = "Walk in to start a round"; });
		exit.Add<CollosseumExit>(s => { s.trigger = ring; s.aniObj = gate; s.motsattSpak = start; s.childDownAni = "Down"; s.childUpAni = "Up"; s.upAnim = "GateUp"; s.downAnim = "GateDown"; s.Tekst = "End the round (E)"; });
		// A pair of levers that work a side gate together.
		GameObject a = Lever("Lever A", new Vector3(-8, 0.75f, -18)), b = Lever("Lever B", new Vector3(8, 0.75f, -18)), side = Gate("Side gate", new Vector3(-10, 2, -18));
		a.Add<CollosseumAni>(l => { l.aniObj = side; l.motsattSpak = b; l.childDownAni = "Down"; l.childUpAni = "Up"; l.upAnim = "GateUp"; l.downAnim = "GateDown"; l.Tekst = "Pull (E)"; });
		b.Add<CollosseumAni>(l => { l.aniObj = side; l.motsattSpak = a; l.childDownAni = "Down"; l.childUpAni = "Up"; l.upAnim = "GateUp"; l.downAnim = "GateDown"; l.Tekst = "Pull (E)"; });
	}

	// The dungeon: two guards before a boss gate that opens once neither is left.
	static void Dungeon()
	{
		GameTime(new Vector3(0, 1, -8));
		Floor("Dungeon floor", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40));
		// i = 0 and 1 put Guard 0 at x -2 and Guard 1 at x 2, four units apart.
		for (int i = 0; i < 2; i++) Spawn("Gladiator", new Vector3(i * 4 - 2, 1, -2)).name = "Guard " + i;
		GameObject gate = Gate("Boss gate", new Vector3(0, 1.5f, 6));
		Make.Obj("Boss gate keeper").Add<BossGate>(k => k.gate = gate);
	}
}
