using UnityEngine;

// The scenes that the scripts load by name, built as Unity's editor would have saved them.
// Ground: Start's cave floor is at y 0; Main's terrain lies flat at y 10.
public static partial class Scenes
{
	public const float Ground = 10;

	public static void Register()
	{
		Items();
		ItemsOfGoods(); ItemsOfPeople(); ItemsOfCombat(); ItemsOfWorld(); ItemsOfHud(); ItemsOfSave();
		Host.Scene("Menu", Menu);
		Host.Scene("Start", Start);
		Host.Scene("Main", Main);
		Host.Scene("Samples", Samples);
		LevelsOfCombat(); LevelsOfWorld();
	}

	// What each part of the game adds: its prefabs, its levels, and its objects in Start and Main.
	static partial void Items();
	static partial void ItemsOfGoods();
	static partial void ItemsOfPeople();
	static partial void ItemsOfCombat();
	static partial void ItemsOfWorld();
	static partial void ItemsOfHud();
	static partial void ItemsOfSave();
	static partial void StartOfSave();
	static partial void MainOfSave();
	static partial void LevelsOfCombat();
	static partial void LevelsOfWorld();
	static partial void StartOfGoods();
	static partial void StartOfPeople();
	static partial void StartOfCombat();
	static partial void StartOfWorld();
	static partial void StartOfHud();
	static partial void MainOfGoods();
	static partial void MainOfPeople();
	static partial void MainOfCombat();
	static partial void MainOfWorld();
	static partial void MainOfHud();

	static void Menu()
	{
		GameObject kongregate = Make.Obj("KongregateAPI");
		kongregate.Add<Kongregate>();
		Make.GuiTex("Background", null, "Menu background", new Rect(-512, -384, 1024, 768));
		GUITexture newGame = Make.GuiTex("NewGame", null, "newGame1", new Rect(-100, 60, 200, 40));
		GUITexture cont = Make.GuiTex("Continue", null, "continue1", new Rect(-100, 10, 200, 40));
		GUITexture credits = Make.GuiTex("Credits", null, "credits1", new Rect(-100, -40, 200, 40));
		GUITexture delete = Make.GuiTex("DeleteSave", null, "deleteSave1", new Rect(-100, -90, 200, 40));
		Make.Obj("Menu").Add<Menu2>(m =>
		{
			m.newGameGUI = newGame; m.continueGUI = cont; m.creditsGUI = credits; m.deleteSaveGUI = delete;
			m.newGame1 = Make.Tex("newGame1"); m.newGame2 = Make.Tex("newGame2");
			m.continue1 = Make.Tex("continue1"); m.continue2 = Make.Tex("continue2");
			m.credits1 = Make.Tex("credits1"); m.credits2 = Make.Tex("credits2");
			m.deleteSave1 = Make.Tex("deleteSave1"); m.deleteSave2 = Make.Tex("deleteSave2");
			m.guiButtonLenght = 200;
		});
	}

	// The level's keeper: LevelManager with the player and GUI prefabs, where a new player starts.
	static GameObject GameTime(Vector3 spawn)
	{
		GameObject g = Make.Obj("_GameTime", spawn);
		g.Add<LevelManager>(l => { l.player = Make.Load("AAPlayer"); l.gui = Make.Load("GUI"); });
		return g;
	}

	static GameObject Floor(string name, Vector3 center, Vector3 size)
	{
		GameObject f = Make.Obj(name, center, null, "Geometry");
		f.Box(size);
		return f;
	}

	// The tutorial cave: the knife and the door out.
	static void Start()
	{
		GameTime(new Vector3(0, 1, 0));
		Floor("Cave floor", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
		Put("Knife", new Vector3(0, 0.5f, 6));
		GameObject door = Make.Obj("Cave door", new Vector3(0, 1.5f, -12), null, "Door");
		door.Box(new Vector3(3, 3, 0.5f));
		door.Add<TutorialEnter>(t => t.spawn = new Vector3(50, Ground + 1, 50));
		StartOfGoods(); StartOfPeople(); StartOfCombat(); StartOfWorld(); StartOfHud(); StartOfSave();
	}

	// The island: terrain, time of day, the sun (dark: a new game starts at midnight), clouds and the enemy spawner.
	static void Main()
	{
		GameObject t = Make.Obj("Terrain", new Vector3(-500, 0, -500));
		Terrain terrain = t.Add<Terrain>();
		terrain.terrainData.SetHeights(0, 0, Flat(terrain.terrainData.heightmapResolution, Ground / terrain.terrainData.size.y));
		t.Add<TerrainCollider>();
		Make.Obj("Sun", new Vector3(0, 100, 0), null, "Sun").Add<Light>(l => { l.type = LightType.Directional; l.intensity = 0; });
		Make.Obj("CloudSpawn", new Vector3(0, 150, 0), null, "CloudSpawn");
		GameObject time = GameTime(new Vector3(50, Ground + 1, 50));
		time.Add<DayNight>(d => { d.cloud = Make.Load("Cloud"); d.realTimeMin = 24; d.sunRise = 0.25f; d.sunSet = 0.75f; d.skyboxBlendModifier = 36; d.maxIntensity = 0.5f; });
		time.Add<EnemyActivator>();
		GameObject destroyer = Make.Obj("CloudDestroyer", new Vector3(250, 150, 300), null);
		destroyer.Box(new Vector3(1700, 200, 10), true);
		destroyer.layer = 2;
		destroyer.Add<CloudDestroyer>();
		MainOfGoods(); MainOfPeople(); MainOfCombat(); MainOfWorld(); MainOfHud(); MainOfSave();
	}

	static float[,] Flat(int n, float h)
	{
		var heights = new float[n, n];
		for (int y = 0; y < n; y++) for (int x = 0; x < n; x++) heights[y, x] = h;
		return heights;
	}

	// A world copy of the registered item prefab, named like the item, to be picked up (with its own stack count, if given).
	public static GameObject Put(string item, Vector3 at, int stacks = 0)
	{
		GameObject g = (GameObject)Object.Instantiate(Make.Load("Prefabs/" + item), at, Quaternion.identity);
		g.name = item;
		if (stacks > 0) g.GetComponent<OneObject>().fakeItem.stacks = stacks;
		g.tag = "Item";
		g.GetComponent<BoxCollider>().enabled = true;
		return g;
	}

	// The three sample scripts sit in a scene of their own.
	static void Samples()
	{
		Make.Obj("Pi").Add<PiCalculator>(p => p.numVal = 5000000);
		GameObject low = Make.Obj("Low image");
		Texture2D image = new Texture2D(4, 4) { name = "Low image" };
		for (int i = 0; i < 16; i++) image.SetPixel(i % 4, i / 4, new Color(i / 16f, 1 - i / 16f, 0.5f));
		low.Add<Renderer>(r => r.material.mainTexture = image);
		GameObject high = Make.Obj("High image");
		high.Add<Renderer>();
		high.Add<HighQualityImage>(h => { h.lowObject = low; h.multiplier = 2; });
		GameObject mic = Make.Obj("Microphone");
		mic.Add<AudioSource>();
		mic.Add<Mikrofon>();
	}
}
