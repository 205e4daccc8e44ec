using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Talk and quests, crafting, sleep, day and night, the boat.
public class PeopleTests : Game
{
	// The questions the chat offers now.
	static string[] Asked() => Host.Gui.Where(e => e.window == "Chat" && e.kind == "Button" && e.text != "Close").Select(e => e.text).ToArray();
	static string[] Items() => Inventory.InvItems.Cast<Item>().Select(i => i.name + ":" + i.stacks).ToArray();
	// What the craft window offers to make: the button after "=", or null when it shows "Empty" there.
	static string Product() => Host.Gui.Where(e => e.window == "Craft Window").SkipWhile(e => e.text != "=")
		.FirstOrDefault(e => e.kind == "Button" || e.text == "Empty") is GuiEntry e && e.kind == "Button" ? e.text : null;
	static float Blend => RenderSettings.skybox.GetFloat("_Blend");

	[Fact]
	public void TalkStartsContinuesAndEndsAQuestThatTheJournalLists()
	{
		NewGame();
		Play("face Second mushroom\ntap E\nface Mushroom\ntap E\nface Hermit\ntap E");
		Assert.True(Host.Shows("Welcome to my cave."));
		Play("click Who are you?");
		Assert.True(Host.Shows("I keep this cave."));
		Play("click Can I help you?\nclick Your brother sends his regards.\nclick Here are your mushrooms.");
		Quest quest = (Quest)Player.GetComponent<Quests>().quests[0];
		Assert.True(quest.complete);
		Assert.Equal(1, quest.curLink);
		Assert.Equal(50, Inventory.money);
		Assert.Equal(new[] { "Letter:1" }, Items());
		Play("tap E\ntap J");
		foreach (string line in new[] { "Mushrooms", "Reward: 50 gold coins", "Description: Bring two mushrooms to the hermit.", "Status: Complete" })
			Assert.True(Host.Shows(line), line);
	}

	[Fact]
	public void TalkOffersEachQuestionOnlyWhenItsQuestAllowsIt()
	{
		NewGame();
		Play("face Mushroom\ntap E\nface Hermit\ntap E");
		Assert.Equal(new[] { "Who are you?", "Can I help you?", "Lost anything?" }, Asked());
		// Taken quests hide their start; the continue waits for its link, the ends for the last link and the items.
		Play("click Can I help you?\nclick Lost anything?");
		Assert.Equal(new[] { "Who are you?", "Your brother sends his regards." }, Asked());
		// At the last link one mushroom of the two is not enough.
		Play("click Your brother sends his regards.");
		Assert.Equal(new[] { "Who are you?" }, Asked());
		Scenes.Put("Old Key", new Vector3(-12, 0.5f, 1)).name = "Spare key";
		Play("tap E\nface Second mushroom\ntap E\nface Old Key\ntap E\nface Wood\ntap E\nface Spare key\ntap E\nface Hermit\ntap E");
		Assert.Equal(new[] { "Who are you?", "Here are your mushrooms.", "Is this your key?" }, Asked());
		// An item reward goes into the inventory and a completed quest offers nothing more; of two keys it takes one.
		Play("click Is this your key?");
		Assert.Equal(new[] { "Who are you?", "Here are your mushrooms." }, Asked());
		Assert.Equal(new[] { "Mushroom:3", "Letter:1", "Wood:3", "Old Key:1" }, Items());
		Assert.Equal(0, Inventory.money);
	}

	[Fact]
	public void TheMainQuestBringsTheBoatAfterThirteenQuestsAndTheBoatSailsToTheMenu()
	{
		ToMain();
		Play("face Elder\ntap E\nclick How can I leave the island?");
		for (int i = 1; i <= 13; i++)
		{
			Play($"click Errand {i}?\nclick Errand {i} is done.");
			Assert.DoesNotContain("I have helped everyone.", Asked());
			if (i == 6) Play("tap E\nface Fisher\ntap E");
		}
		Assert.Null(GameObject.FindWithTag("Boat"));
		Play("tap E\nface Elder\ntap E\nclick I have helped everyone.\ntap E\ntap J");
		Assert.True(Host.Shows("Quests completed: 13/13") && Host.Shows("Reward: Boat"));
		Assert.Equal(13 * 5 + 100, Inventory.money);
		GameObject boat = GameObject.FindWithTag("Boat");
		Assert.Equal(GameObject.Find("BoatSpawn").transform.position, boat.transform.position);
		Play("tap J\nface Boat(Clone)");
		float x = Player.transform.position.x;
		Assert.True(Host.Shows("Leave the island!"));
		Play("tap E");
		Assert.Same(boat.transform, Player.transform.parent);
		Assert.True(boat.animation.isPlaying);
		Assert.False(Player.GetComponent<FPSWalker>().enabled);
		Assert.Equal(x, PlayerPrefs.GetFloat("PlayerPosX"));
		Play("wait 28");
		Assert.Equal("Main", Application.loadedLevelName);
		Play("wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		// The game is left behind: no HUD over the Menu, and a new game has one HUD and an empty inventory.
		Assert.False(Host.Shows("Health"));
		NewGame();
		Assert.Single(GameObject.FindGameObjectsWithTag("AllGUI"));
		Assert.Empty(Inventory.InvItems);
	}

	[Fact]
	public void TheWorkbenchCraftsTheMatchingProductAndPutsTheRestBack()
	{
		NewGame();
		Play("face Wood\ntap E\nface Stone\ntap E\nface Workbench\ntap E");
		Assert.True(Inventory.InventoryOn && Host.Shows("Craft Window"));
		Play("click Wood\nclick Add to workbench\nclick Stone\nclick Add to workbench");
		Assert.Empty(Items());
		Assert.Equal("Hammer", Product());
		Play("click Hammer");
		Assert.Equal(new[] { "Hammer:1" }, Items());
		Play("click Close");
		Assert.Equal(new[] { "Hammer:1", "Wood:2", "Stone:1" }, Items());
		Assert.False(Inventory.InventoryOn || Player.GetComponent<Crafting>().enabled);
	}

	[Fact]
	public void RecipesMatchOneIngredientInEitherSlotAndTwoInEitherOrder()
	{
		NewGame();
		Play("face Wood\ntap E\nface Stone\ntap E\nface Mushroom\ntap E\nface Workbench\ntap E");
		Play("click Stone\nclick Add to workbench");
		Assert.Equal("Sling", Product());
		Play("click Wood\nclick Add to workbench");
		Assert.Equal("Hammer", Product());
		// Stone taken back leaves wood alone in the second slot.
		Play("click Stone");
		Assert.Equal("Plank", Product());
		Assert.Contains(Host.Gui, e => e.window == "Craft Window" && e.kind == "Label" && e.text == "4");
		Play("click Mushroom\nclick Add to workbench");
		Assert.Null(Product());
		// A third item takes the first slot and sends its item back.
		Play("click Stone\nclick Add to workbench");
		Assert.Equal("Hammer", Product());
		Assert.Equal(new[] { "Mushroom:1" }, Items());
	}

	[Fact]
	public void SleepingMovesTheHoursOnAndHeals()
	{
		ToMain();
		Play("face Lookout\nwait 4");
		int hurt = PlayerHealth.Health;
		Assert.True(hurt < PlayerHealth.maxHealth - 50);
		DayNight day = Find<DayNight>();
		Light sun = day.Sun.GetComponent<Light>();
		Play("face Bed\ntap E");
		Assert.Equal(GameObject.Find("Bed").transform.position - new Vector3(0, 0.3f, 0), Player.transform.position);
		Assert.True(Host.Shows("Press F to sleep 8 hours!"));
		Play("tap S\ntap S\ntap W\ntap S\ntap S");
		Assert.True(Host.Shows("Press F to sleep 5 hours!"));
		float t = day.timeOfDay;
		Play("tap F");
		Assert.InRange(day.timeOfDay, t + 300, t + 300.1f);
		Assert.Equal(hurt + 50, PlayerHealth.Health);
		Assert.True(Blend == 0 && sun.intensity == 0);
		// Nine hours three times: the day after, healed to the full.
		Play("tap W\ntap W\ntap W\ntap W\ntap F\ntap F\ntap F");
		Assert.InRange(day.timeOfDay, t + 300 + 3 * 540 - 1440, t + 300 + 3 * 540 - 1440 + 0.5f);
		Assert.Equal(1, Inventory.daysPassed);
		Assert.Equal(PlayerHealth.maxHealth, PlayerHealth.Health);
		Assert.True(Blend == 1 && sun.intensity == 0.5f);
		Play("tap E");
		Assert.True(Player.GetComponent<FPSWalker>().enabled && !Player.GetComponent<PlayerSleep>().enabled);
		Assert.Equal(day.timeOfDay, PlayerPrefs.GetFloat("TimeOfDay"), 1);
		Assert.Equal(1, PlayerPrefs.GetInt("DaysPassed"));
	}

	[Fact]
	public void TimePassesTheSunTurnsAndCloudsDriftIntoTheDestroyer()
	{
		ToMain();
		DayNight day = Find<DayNight>();
		Assert.True(day.dayCycleInSeconds == 1440 && day.sunRise == 360 && day.sunSet == 1080);
		// A new game starts at midnight, with the sun dark.
		Assert.Equal(0, day.Sun.GetComponent<Light>().intensity);
		float t = day.timeOfDay;
		var last = new Dictionary<GameObject, float>();
		for (int s = 0; s < 30; s++)
		{
			foreach (GameObject c in GameObject.FindGameObjectsWithTag("Cloud"))
			{
				last[c] = c.transform.position.z;
				Assert.InRange(c.rigidbody.velocity.z, 10, 19);
			}
			Play("wait 1");
		}
		Assert.InRange(day.timeOfDay - t, 29.9f, 30.1f);
		Assert.True(Quaternion.Angle(Quaternion.Euler(day.timeOfDay / 1440 * 360 + 270, 0, 0), day.Sun.rotation) < 0.1f);
		// Two at once, then one every 10 to 19 s; each vanishes as it reaches the destroyer at z 300.
		Assert.InRange(last.Count, 3, 5);
		var gone = last.Where(c => c.Key == null).ToList();
		Assert.True(gone.Count >= 2);
		Assert.All(gone, c => Assert.InRange(c.Value, 170, 300));
	}

	[Fact]
	public void SunsetAndSunriseBlendTheSkyAndTheSunAndMidnightCountsADay()
	{
		ToMain();
		DayNight day = Find<DayNight>();
		Light sun = day.Sun.GetComponent<Light>();
		// Eighteen hours' sleep wakes the player at sunset: sky and sun darken together over 40 s.
		Play("face Bed\ntap E");
		Sleep(18);
		Play("wait 10");
		Assert.Equal(1 - (day.timeOfDay - 1080) / 40, Blend, 2);
		Assert.Equal(Blend / 2, sun.intensity, 3);
		// At the end the sun snaps off and the blend stops.
		Play("wait 30");
		Assert.InRange(Blend, -0.01f, 0);
		Assert.Equal(0, sun.intensity);
		// Five hours' sleep and a wait past midnight.
		Sleep(5);
		Assert.Equal(0, Inventory.daysPassed);
		Play("wait 20");
		Assert.Equal(1, Inventory.daysPassed);
		Assert.InRange(day.timeOfDay, 0, 10);
		// Six hours on, sunrise brightens them together, the sun up to its maximum, and then they stay.
		Sleep(6);
		Play("wait 10");
		Assert.Equal((day.timeOfDay - 360) / 40, Blend, 2);
		Assert.Equal(Blend / 2, sun.intensity, 3);
		Play("wait 30");
		Assert.InRange(Blend, 1, 1.01f);
		Assert.Equal(0.5f, sun.intensity);
	}

	static void Sleep(int hours)
	{
		PlayerSleep bed = Player.GetComponent<PlayerSleep>();
		while (bed.sleepHours < hours) Play("tap W");
		while (bed.sleepHours > hours) Play("tap S");
		Play("tap F");
	}
}
