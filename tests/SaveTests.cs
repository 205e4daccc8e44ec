/*
 * Checks that a save keeps the player, inventory, quests, time, settings and level objects and
 * that a load brings them back, along with the menu's new-game and delete-save flow, the portal
 * bridge, self-removing objects and the PlayerPrefsX array helpers. Most tests set up state
 * through Play command scripts, save from the pause menu, change the world, then load and compare.
 * Lying, Foes and Clicks read items lying in the world, build a sorted enemy fingerprint and
 * repeat button clicks for those checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : Game
{

	/// <summary>
	/// Reads fakeItem from each Item-tagged object's OneObject and returns the first with the given
	/// name, or null when none lies in the world; it expects every Item-tagged object to carry
	/// OneObject.
	/// </summary>
	static Item Lying(string name) => GameObject.FindGameObjectsWithTag("Item").Select(g => g.GetComponent<OneObject>().fakeItem).FirstOrDefault(i => i.name == name);

	[Fact]
	public void SaveKeepsThePlayersStateAndLoadFromThePauseMenuBringsItBack()
	{
		ToMain();
		// Before the save the rope and cap are taken, the cap is equipped from the inventory and
		// the Elder's first quest is accepted, so the save holds one quest and a helmet.
		Play("face Rope\ntap E\nface Cap\ntap E\ntap I\nclick Cap\ntap I\nface Elder\ntap E\nclick How can I leave the island?\nclick Close\nframes 5");
		Vector3 saved = Player.transform.position;
		float time = Find<DayNight>().timeOfDay;
		// Volume is set to 0.4 before saving so the load can be shown to restore it after it is
		// raised to 1.
		Play("tap P\nclick Options\nslide Volume 0.4\nclick Back\nclick Save\nframes 2\nclick Continue");
		Assert.Equal("Main", PlayerPrefs.GetString("SceneName"));
		// Then the world and the player change: gold and the chest's loot taken, a quest taken, a fall, a walk, the minimap off, the day on.
		Play("face Elder\ntap E\nclick Errand 1?\nclick Close\nface Silver\ntap E\nface Save chest\ntap E\nclick Loot all\nwait 1\nface Ledge\nwait 4\naxis Vertical 1\nwait 0.5\naxis Vertical 0\ntap P\nclick Options\nclick Graphics\nclick Turn off/on the minimap.\nslide Volume 1\nclick Back\nclick Continue\nwait 3");
		// These checks prove each change took effect, so the values that match the save after Load
		// come from the save and not from state that never changed.
		Assert.Equal(45, Inventory.money);
		Assert.Equal(2, Find<Quests>().quests.Count);
		Assert.True(Find<DayNight>().timeOfDay - time > 5);
		Assert.Equal(7, Inv("Rope").stacks);
		Assert.True(PlayerHealth.Health < 126);
		Assert.Equal(2, PlayerLevels.runLevel);
		Assert.Null(GameObject.FindWithTag("Camera2"));
		// The load is given ten frames before any state is read.
		Play("tap P\nclick Load\nframes 10");
		Assert.Equal(0, Inventory.money);
		Assert.Equal("Leave the island", ((Quest)Assert.Single(Find<Quests>().quests)).questName);
		Assert.Equal(4, Inv("Rope").stacks);
		Assert.Equal("Cap", Inventory.helmet.name);
		Assert.True(Host.Shows("Knife"));
		Assert.Equal(126, PlayerHealth.Health);
		Assert.Equal(1, PlayerLevels.runLevel);
		Assert.Equal(0.4f, AudioListener.volume, 3);
		Assert.NotNull(GameObject.FindWithTag("Camera2"));
		// Position and time need only come back within 0.5 of the saved values, since frames run
		// between the save and the checks.
		Assert.InRange(Vector3.Distance(saved, Player.transform.position), 0, 0.5f);
		Assert.InRange(Find<DayNight>().timeOfDay - time, 0, 0.5f);
		// The silver picked up after the save lies in the world again with its 35 coins, and the
		// looted chest holds two items again.
		Assert.Equal(35, Lying("Silver").money);
		Assert.Equal(2, GameObject.Find("Save chest").GetComponent<ObjectOpen>().Items.Count);
	}

	[Fact]
	public void ALevelMakesANewPlayerOrBringsTheSavedOneBackAndAnimatesTalkersNearby()
	{
		NewGame();
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		Assert.Single(GameObject.FindGameObjectsWithTag("AllGUI"));
		// Only x and z are checked for the origin; y is left to the ground.
		Assert.InRange(new Vector2(Player.transform.position.x, Player.transform.position.z).magnitude, 0, 0.01f);
		Animation idler = GameObject.Find("Idler").animation;
		Play("wait 3");
		Assert.True(idler.isPlaying);
		// Running left for 7.4 s carries the player 50 to 100 units from the Idler, far enough for
		// its animation to stop, where at the start it played.
		Play("press Run\naxis Horizontal -1\nwait 7.4\naxis Horizontal 0\nrelease Run\nwait 3");
		Assert.InRange(Vector3.Distance(Player.transform.position, idler.transform.position), 50, 100);
		Assert.False(idler.isPlaying);
		Play("face Knife\ntap E\ntap P\nclick Save\nframes 2");
		Vector3 saved = Player.transform.position;
		// Main Menu and then Continue reload the saved scene Start; the knife taken before the
		// save is in the inventory and no longer lies in the world.
		Play("click Main Menu\nframes 2\nclick Continue\nframes 5");
		Assert.Equal("Start", Application.loadedLevelName);
		Assert.InRange(Vector3.Distance(saved, Player.transform.position), 0, 0.1f);
		Assert.NotNull(Inv("Knife"));
		Assert.Null(Lying("Knife"));
	}

	/// <summary>
	/// Makes one entry per enemy from its navn and position, read from whichever of Enemy,
	/// ShootingEnemy or NPCEnemy it carries, sorted and joined with semicolons, so two calls match
	/// only when the same enemies stand at the same places, whatever order the find returns them
	/// in.
	/// </summary>
	static string Foes() => string.Join(";", GameObject.FindGameObjectsWithTag("Enemy").Select(e => (e.GetComponent<Enemy>()?.navn ?? e.GetComponent<ShootingEnemy>()?.navn ?? e.GetComponent<NPCEnemy>().navn) + e.transform.position).OrderBy(x => x));

	[Fact]
	public void SaveAndLoadKeepTheLevelsEnemiesCarsItemsChestsTurretAndTrees()
	{
		ToMain();
		// What the save must keep differs from what the scene builds: an item taken, the chest emptied, an enemy
		// killed, the car moved, a tree felled, the turret hit; the lying rope and silver were laid out with 4 and 35.
		Play("face Rope\ntap E\nface Save chest\ntap E\nclick Loot all\nwait 1\ntap P");
		// These edits are made straight on the objects while the pause menu is open, so the state
		// the save sees differs from the scene's own.
		Object.Destroy(GameObject.Find("Target"));
		Transform car = GameObject.FindWithTag("Car").transform;
		car.position += new Vector3(10, 0, 0);
		TerrainData land = Terrain.activeTerrain.terrainData;
		// Skip(1) drops the first tree instance and the shorter array is assigned back to the
		// terrain.
		land.treeInstances = land.treeInstances.Skip(1).ToArray();
		GameObject.FindWithTag("Turret").SendMessage("ApplyDamage", 30);
		// Two frames let the destroyed target disappear before the enemy fingerprint, car position
		// and tree positions are taken.
		Play("frames 2");
		string foes = Foes();
		Vector3 carAt = car.position;
		Vector3[] trees = land.treeInstances.Select(t => t.position).ToArray();
		Play("click Save\nframes 2\nclick Load\nframes 3");
		Assert.Equal(foes, Foes());
		Assert.InRange(Vector3.Distance(carAt, GameObject.FindWithTag("Car").transform.position), 0, 0.1f);
		Assert.Equal(trees, Terrain.activeTerrain.terrainData.treeInstances.Select(t => t.position).ToArray());
		// 70 is the turret's health after the 30 damage, and the load must keep it rather than the
		// scene's value.
		Assert.Equal(70, Find<Turret>().health);
		Assert.Null(Lying("Rope"));
		Assert.Equal(35, Lying("Silver").money);
		Assert.Empty(GameObject.Find("Save chest").GetComponent<ObjectOpen>().Items);
		// A save with no car marks none; a later save with the car brings it back.
		Play("tap P");
		// The car is destroyed before one save so that save records none; a fresh Jeep from
		// Resources is then placed at carAt, and the next save and load must keep it.
		Object.Destroy(GameObject.FindWithTag("Car"));
		Play("frames 1\nclick Save\nframes 2\nclick Continue");
		Object.Instantiate(Resources.Load("Prefabs/Car/Jeep"), carAt, Quaternion.identity);
		Play("tap P\nclick Save\nframes 2\nclick Load\nframes 3");
		Assert.NotNull(GameObject.FindWithTag("Car"));
	}

	/// <summary>
	/// Repeats a click line n times; Clicks("&gt;", 2) gives "click &gt;\nclick &gt;\n".
	/// </summary>
	static string Clicks(string button, int n) => string.Concat(Enumerable.Repeat("click " + button + "\n", n));

	[Fact]
	public void TheMenuStartsANewGameOnlyWithAllPointsSpentAndANameOtherThanGuest()
	{
		Load("Menu");
		// A Main key is set beforehand so the test can show that starting a new game deletes it.
		PlayerPrefs.SetString("Main", "Yes!");
		// Two > and one < spend one point on health, raising it to 2 and leaving 24 of 25; Start
		// game with points left and the default name is refused with both messages, which clear
		// within 2 s.
		Play("click NewGame\nclick >\nclick >\nclick <\nclick Start game");
		Assert.True(Host.Shows("Skill points left: 24") && Host.Shows("Health level: 2"));
		Assert.True(Host.Shows("Spend all your skill points!") && Host.Shows("Change your name!"));
		Play("wait 2");
		Assert.False(Host.Shows("Spend all your skill points!") || Host.Shows("Change your name!"));
		// Each skill row draws its own < and >: the N-th > raises the N-th row.
		Play("type Bob\n" + Clicks(">", 19) + "click > 1\nclick > 2\nclick > 3\nclick > 4\nclick > 4\nclick Start game\nframes 3");
		Assert.Equal("Start", Application.loadedLevelName);
		Assert.Equal(new[] { 21f, 2, 2, 2, 3 }, new[] { PlayerLevels.healthLevel, PlayerLevels.runLevel, PlayerLevels.jumpLevel, PlayerLevels.hipFireLevel, PlayerLevels.rekylLevel });
		Assert.False(PlayerPrefs.HasKey("Main"));
	}

	[Fact]
	public void TheMenuContinuesOrDeletesASaveShowsTheCreditsAndKnowsTheEasterEgg()
	{
		Load("Menu");
		// A fresh menu with no save draws neither continue1 nor deleteSave1.
		Assert.False(Host.Shows("continue1") || Host.Shows("deleteSave1"));
		NewGame();
		Play("tap P\nclick Main Menu\nframes 2\nclick Credits");
		Assert.True(Host.Shows("Made by") && !Host.Shows("newGame1") && !Host.Shows("continue1"));
		Play("click Go back\nclick DeleteSave");
		Assert.True(Host.Shows("Are you sure you want to delete your last save?") && !Host.Shows("continue1"));
		Play("click Cancel");
		Assert.True(Host.Shows("continue1") && Host.Shows("deleteSave1") && PlayerPrefs.HasKey("SceneName"));
		Play("click DeleteSave\nclick Delete");
		// Delete removes the SceneName key, and with it both save entries, leaving newGame1.
		Assert.False(PlayerPrefs.HasKey("SceneName") || Host.Shows("continue1") || Host.Shows("deleteSave1"));
		Assert.True(Host.Shows("newGame1"));
		// The 25 > clicks spend every point, yet the name Easter Egg makes every level 100.
		Play("click NewGame\ntype Easter Egg\n" + Clicks(">", 25) + "click Start game\nframes 3");
		Assert.Equal(new[] { 100f, 100, 100, 100, 100 }, new[] { PlayerLevels.healthLevel, PlayerLevels.runLevel, PlayerLevels.jumpLevel, PlayerLevels.hipFireLevel, PlayerLevels.rekylLevel });
	}

	[Fact]
	public void ThePortalsAnswerNamesThePlayerAndScoresReachThePageOnlyInsideIt()
	{
		var page = new System.Collections.Generic.List<string>();
		// Host.Page records each call the game makes to the page as name(args), so the test can
		// list what reached it.
		Host.Page = (f, a) => page.Add(f + "(" + string.Join(",", a) + ")");
		// The page answers before the menu's first frame.
		Host.Load("Menu");
		Assert.Contains("kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded')", Assert.Single(page));
		Kongregate portal = Find<Kongregate>();
		// This score goes out before any login arrives, so only the later score of 4 reaches the
		// page; both still log their Added line.
		portal.AddCollosseumScore(3);
		// The kongregate command hands in a user id, name and token as id|name|token; the name
		// then fills the new-game name field.
		Play("kongregate 7|Kim|tok\nclick NewGame");
		Assert.Equal((7, "Kim", "tok"), (portal.userId, Kongregate.userName, portal.gameAuthToken));
		Assert.Contains(Host.Gui, e => e.kind == "TextField" && e.text == "Kim");
		portal.AddCollosseumScore(4);
		// Clearing Host.Page stops the recording before the page list is compared.
		Host.Page = null;
		Assert.Equal(new[] { "kongregate.stats.submit(Arena Score,4)" }, page.Skip(1));
		Assert.Equal(new[] { "Added 3 to Kongregate!", "Added 4 to Kongregate!" }, Host.Log.Where(l => l.StartsWith("Added")));
	}

	[Fact]
	public void ObjectsRemoveThemselvesAfterTheirSeconds()
	{
		NewGame();
		// Spark lasts between 1.3 and 1.8 s after the new game, Smoke between 1.8 and 2.3 s.
		Play("wait 1.3");
		Assert.True(GameObject.Find("Spark") != null && GameObject.Find("Smoke") != null);
		Play("wait 0.5");
		Assert.True(GameObject.Find("Spark") == null && GameObject.Find("Smoke") != null);
		Play("wait 0.5");
		Assert.Null(GameObject.Find("Smoke"));
	}

	[Fact]
	public void PlayerPrefsXKeepsBoolsAndArraysAndReadsMissingKeysAsFalseOrEmpty()
	{
		// The culture is switched to nb-NO, which writes decimals with a comma, so floats kept as
		// text must still come back exact; the finally puts the old culture back for other tests.
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("nb-NO");
		try
		{
			Vector3[] v = { new Vector3(1.5f, -2, 3e-7f), new Vector3(1f / 3, 0, 1e9f) };
			Quaternion[] q = { new Quaternion(0.1f, -0.2f, 0.3f, 0.9f) };
			// The strings mix a bar, an empty string, colons and a non-ASCII letter, and the
			// vectors tiny, huge and non-terminating values, and each must come back unchanged.
			string[] s = { "a|b", "", "x:y 12:", "Åsa" };
			Assert.True(PlayerPrefsX.SetBool("B", true) && PlayerPrefsX.SetBoolArray("Bs", new[] { true, false, true }) && PlayerPrefsX.SetIntArray("I", new[] { -3, 0, 12345 })
				&& PlayerPrefsX.SetStringArray("S", s) && PlayerPrefsX.SetVector3Array("V", v) && PlayerPrefsX.SetQuaternionArray("Q", q) && PlayerPrefsX.SetIntArray("E", new int[0]));
			Assert.True(PlayerPrefsX.GetBool("B"));
			Assert.Equal(new[] { true, false, true }, PlayerPrefsX.GetBoolArray("Bs"));
			Assert.Equal(new[] { -3, 0, 12345 }, PlayerPrefsX.GetIntArray("I"));
			Assert.Equal(s, PlayerPrefsX.GetStringArray("S"));
			Assert.Equal(v.Select(u => (u.x, u.y, u.z)), PlayerPrefsX.GetVector3Array("V").Select(u => (u.x, u.y, u.z)));
			Assert.Equal((0.1f, -0.2f, 0.3f, 0.9f), PlayerPrefsX.GetQuaternionArray("Q").Select(r => (r.x, r.y, r.z, r.w)).Single());
			Assert.Empty(PlayerPrefsX.GetIntArray("E"));
			// Stores a one-item array holding the empty string and reads it back in the same
			// expression; it must return one entry, not an empty array.
			Assert.Equal(new[] { "" }, (PlayerPrefsX.SetStringArray("S", new[] { "" }), PlayerPrefsX.GetStringArray("S")).Item2);
			PlayerPrefsX.SetBool("B", false);
			Assert.False(PlayerPrefsX.GetBool("B") || PlayerPrefsX.GetBool("None"));
			// Missing keys read as false and as arrays of length 0, not null, since Length is
			// taken on each.
			Assert.True(PlayerPrefsX.GetBoolArray("None").Length + PlayerPrefsX.GetIntArray("None").Length + PlayerPrefsX.GetStringArray("None").Length
				+ PlayerPrefsX.GetVector3Array("None").Length + PlayerPrefsX.GetQuaternionArray("None").Length == 0);
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void ASaveWithAnEmptyInventoryLoadsNoItemsOfAnEarlierSave()
	{
		ToMain();
		// The cap is kept in the first save, then dropped with a right click before a second save
		// with an empty inventory; the load must not bring the cap back from the first save.
		Play("face Cap\ntap E\ntap P\nclick Save\nframes 2\nclick Continue\ntap I\nrclick Cap\ntap I");
		Assert.Null(Inv("Cap"));
		Play("tap P\nclick Save\nframes 2\nclick Load\nframes 5");
		Assert.Null(Inv("Cap"));
		Assert.NotNull(Lying("Cap"));
	}
}
