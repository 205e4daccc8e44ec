/*
 * Builds the player and HUD prefabs, the item and weapon prefabs, and registers them by name in
 * Items. Player assembles one root from components, with a camera child, a drop point and an
 * orthographic minimap camera, and passes values between them through locals captured in the setup
 * lambdas. Weapon builds on Item, switching off its collider and adding clips, a muzzle child and
 * a disabled OneWeapon.
 */
using UnityEngine;

// The player and GUI prefabs that LevelManager makes, and the item prefabs that Resources.Load serves.
public static partial class Scenes
{
	static GameObject Player()
	{
		GameObject p = Make.Obj("AAPlayer", default, null, "Player");
		p.Add<CharacterController>(c => { c.height = 1.8f; c.radius = 0.4f; });
		p.Add<AudioSource>();
		p.Add<FPSWalker>();
		p.Add<WalkSound>(w => w.grass = new[] { new AudioClip { name = "Grass step" } });
		// Kept, with look2 from the camera, for Pausee at the end; the root's MouseLook is set to
		// MouseX and the camera's to MouseY.
		MouseLook look = p.Add<MouseLook>(m => m.axes = MPRotationAxes.MouseX);
		p.Add<PlayerLevels>();
		p.Add<PlayerHealth>(h => h.textureHeight = 20);
		p.Add<PlayerDrown>();
		// The camera sits 0.7 above the root as its child, so it moves with it.
		GameObject cam = Make.Obj("MainCam", new Vector3(0, 0.7f, 0), p.transform, "MainCam");
		cam.Add<Camera>();
		MouseLook look2 = cam.Add<MouseLook>(m => m.axes = MPRotationAxes.MouseY);
		cam.Add<PlayerWeapons>();
		cam.Add<GrenadeThrower>(g => { g.grenade = Make.Load("Prefabs/Grenade").rigidbody; g.speed = 6; });
		// Made before Inventory so its lambda can take this transform, 0.5 up and 1.5 ahead of the
		// root.
		Transform drop = Make.Obj("DropPoint", new Vector3(0, 0.5f, 1.5f), p.transform).transform;
		// An orthographic size of 50 is half the view height, so this camera sees 100 units from
		// top to bottom.
		Make.Obj("Minimap", new Vector3(0, 100, 0), p.transform, "Camera2").Add<Camera>(c => { c.orthographic = true; c.orthographicSize = 50; });
		p.Add<Inventory>(i =>
		{
			i.DropPoint = drop;
			i.assaultPic = Make.Tex("Primary slot"); i.pistolPic = Make.Tex("Secondary slot"); i.swordPic = Make.Tex("Melee slot");
			i.helmetPic = Make.Tex("Helmet slot"); i.buildingMaterialPic = Make.Tex("Building material slot");
		});
		p.Add<Looting>();
		p.Add<Shopping>();
		// Crafting, Talk, Quests, PlayerBooks and PlayerSleep start disabled; Crafting receives
		// the Recipes array itself, which is empty as initialised below.
		p.Add<Crafting>(c => { c.enabled = false; c.recipes = Recipes; });
		p.Add<Talk>(t => { t.enabled = false; t.backGround = Make.Tex("Chat background"); });
		p.Add<Quests>(q => { q.enabled = false; q.backGround = Make.Tex("Journal background"); });
		p.Add<PlayerBooks>(b => { b.enabled = false; b.backGround = Make.Tex("Book background"); });
		p.Add<CameraFindObjects>();
		p.Add<CrossHair>(c => { c.dot = Make.Tex("Dot"); c.aim = Make.Tex("Aim"); });
		p.Add<Compass>(c => { c.image = Make.Tex("Compass"); c.imageMinimap = Make.Tex("Minimap"); });
		p.Add<ChopDownTree>(c => { c.DeadReplace = Make.Load("Prefabs/Log"); c.range = 30; c.BlastForce = 30000; });
		p.Add<EnterCar>();
		p.Add<PlayerSleep>(s => s.enabled = false);
		p.Add<Pausee>(s => { s.mouseLook = look; s.mouseLook2 = look2; });
		return p;
	}

	static GameObject Gui()
	{
		GameObject g = Make.Obj("GUI", default, null, "AllGUI");
		void Child(GameObject c) => c.transform.parent = g.transform;
		Child(Make.GuiTex("Health UI", null, "Health background", new Rect(-512, 300, 256, 40)).gameObject);
		Child(Make.GuiTex("Health bar", "HealthTex", "Health bar", new Rect(-500, 340, 256, 20)).gameObject);
		Child(Make.GuiText("Health text", "Health").gameObject);
		// A Rect of (-512, -384, 1024, 768) spans 1024 by 768 centred on its origin, as the
		// inventory background and loading screen also do.
		Child(Make.GuiTex("Skada", "Skada", "Hurt", new Rect(-512, -384, 1024, 768), default, false).gameObject);
		Child(Make.GuiText("LevelUp", null).gameObject);
		Child(Make.GuiTex("Inventory background", "InventoryBackground", "Inventory background", new Rect(-512, -384, 1024, 768), default, false).gameObject);
		Child(Make.GuiTex("Crosshair", "Aim", "Aim", new Rect(-24, -24, 48, 48)).gameObject);
		GUITexture loading = Make.GuiTex("Loading", "Loading", "Loading screen", new Rect(-512, -384, 1024, 768));
		loading.gameObject.Add<Loading>();
		Child(loading.gameObject);
		GUIText fps = Make.GuiText("FPS", null);
		fps.gameObject.Add<FramesPerSecond>();
		Child(fps.gameObject);
		return g;
	}

	// An item prefab, registered under Prefabs/<name>; its texture bears its name.
	public static GameObject Item(string name, string type, bool stackAble = false, int stacks = 1, int money = 0, int effect = 0, string tekst = null, string tag = "Item")
	{
		GameObject g = Make.Obj(name, default, null, tag);
		g.Box(new Vector3(0.5f, 0.5f, 0.5f));
		// tekst falls back to the name plus " (E)", so Item("Log", ...) shows "Log (E)"; the
		// texture is looked up by the same name.
		g.Add<OneObject>(o => o.fakeItem = new global::Item { name = name, type = type, stackAble = stackAble, stacks = stacks, money = money, effect = effect, texture = Make.Tex(name), tekst = tekst ?? name + " (E)" });
		return g;
	}

	static partial void Items()
	{
		Make.Prefab("AAPlayer", Player);
		Make.Prefab("GUI", Gui);
		Make.Prefab("Cloud", () =>
		{
			GameObject c = Make.Obj("Cloud", default, null, "Cloud");
			c.Box(Vector3.one);
			c.Add<Rigidbody>(r => r.useGravity = false);
			return c;
		});
		// set runs after Weapon's defaults, so the Knife's damage 40 and fire rate 0.5 are layered
		// on force 500 and the rest.
		Make.Prefab("Prefabs/Knife", () => Weapon("Knife", "Melee", GunTyper.Melee, w => { w.damage = 40; w.fireRate = 0.5f; }));
		// ChopDownTree in Player loads this same path as its DeadReplace: a stackable log of 3.
		Make.Prefab("Prefabs/Log", () => Item("Log", "Wood", true, 3));
	}

	// The workbench's recipes (the people's part sets them).
	static Recipe[] Recipes = new Recipe[0];

	// A weapon prefab: OneWeapon (off until held) with its animations and muzzle, and the item that carries it.
	public static GameObject Weapon(string name, string type, GunTyper gun, System.Action<OneWeapon> set)
	{
		GameObject g = Item(name, type, tag: "Gun");
		// Weapons use the Item box, but with its collider switched off.
		g.GetComponent<BoxCollider>().enabled = false;
		// Five clips, each named after the weapon, e.g. KnifeStille at 0.5 and KnifeReload at 1;
		// the one indexed by name + "Stille" is taken.
		AnimationClip idle = g.Anim((name + "Stille", 0.5f), (name + "Reload", 1), (name + "Bytte", 0.5f), (name + "Attack", 0.3f), (name + "Pumpe", 0.5f))[name + "Stille"].clip;
		// The idle clip keys the held weapon's pose in front of the camera.
		idle.localRotation = Quaternion.identity;
		idle.localPosition = new Vector3(0.2f, -0.2f, 0.4f);
		g.Add<AudioSource>();
		GameObject shoot = Make.Obj("Shoot", new Vector3(0, 0, 0.5f), g.transform);
		shoot.Add<ParticleEmitter>();
		g.Add<OneWeapon>(w => { w.enabled = false; w.GunType = gun; w.gunName = name; w.maksRekyl = 2; w.spreadMultiplier = 1; w.force = 500; set(w); });
		return g;
	}
}
