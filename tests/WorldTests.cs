/*
 * Drives building, cars, doors and gates, and arena rounds through Play command scripts and checks
 * the components, animations, log lines and inventory they leave. Shared command strings put
 * building material in hand, open the arena door and walk through the gate or out of the exit, and
 * Lapse runs long waits on a coarse physics step. Building tests run HoldMaterial before any
 * Fire1, and arena tests run ToArena before WalkIn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Building, cars, doors and the arena.
public class WorldTests : Game
{
	/// <summary>
	/// Every GameObject named Cube in the scene, so placed cubes are counted wherever they are
	/// parented.
	/// </summary>
	static GameObject[] Cubes => Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.name == "Cube").ToArray();
	/// <summary>
	/// Copies InvItems to an Item array with ToBuiltin for the checks.
	/// </summary>
	static Item[] Items => Inventory.InvItems.ToBuiltin(typeof(Item)).Cast<Item>().ToArray();
	static int Enemies => GameObject.FindGameObjectsWithTag("Enemy").Length;
	/// <summary>
	/// Picks the material up, opens the inventory, clicks it to hold it and closes the inventory,
	/// then runs five frames before any Fire1.
	/// </summary>
	const string HoldMaterial = "face Building Material\ntap E\ntap I\nclick Building Material\ntap I\nframes 5\n";
	const string ToArena = "face Arena door\ntap E\nwait 1\n";
	/// <summary>
	/// WalkIn walks forward 1 s through the gate and WalkOut 0.5 s out of the exit, each then
	/// releasing the axis and running two frames.
	/// </summary>
	const string WalkIn = "face Gate\naxis Vertical 1\nwait 1\naxis Vertical 0\nframes 2\n", WalkOut = "face Arena exit\naxis Vertical 1\nwait 0.5\naxis Vertical 0\nframes 2\n";

	// Game time passes in coarser frames while the test only waits.
	static void Lapse(float seconds)
	{
		// A 0.5 s fixed step cuts the physics steps of a 181 s lapse from 9050 to 362; the finally
		// puts back 0.02 for later code.
		Time.fixedDeltaTime = 0.5f;
		try { Host.Run(seconds); } finally { Time.fixedDeltaTime = 0.02f; }
	}

	[Fact]
	public void BuildingPlacesWholeUnitCubesTakesThemBackAndBuildingsCombineAndCrumble()
	{
		NewGame();
		Play(HoldMaterial + "face Build mark\ntap Fire1\nframes 3");
		Vector3 at = Cubes.Single().transform.position;
		// A placed cube snaps to whole units in x and z and sits at y 0, within 1 of the mark, and
		// one of the five materials is spent.
		Assert.Equal(new Vector3(Mathf.Round(at.x), 0, Mathf.Round(at.z)), at);
		Assert.InRange((at - GameObject.Find("Build mark").transform.position).magnitude, 0, 1);
		Assert.Equal(4, Inventory.buildingMaterial.stacks);
		// L switches to half-size cubes of 0.5; the next one lands 1 above the first cube and
		// spends another material, leaving 3.
		Play("tap L\ntap Fire1\nframes 3\nwait 2");
		Assert.Equal(0.5f, GameObject.FindWithTag("BuildingMaterial").GetComponent<Build>().cubeSize);
		GameObject half = Cubes.Single(c => c.transform.localScale == Vector3.one * 0.5f);
		Assert.Equal(at + Vector3.up, half.transform.position);
		Assert.Equal(at, Cubes.Single(c => c != half).transform.position);
		Assert.Equal(3, Inventory.buildingMaterial.stacks);
		// Fire2 takes a cube back into the stack, and only that.
		Play("tap Fire2\nframes 2");
		Assert.Single(Cubes);
		Assert.Equal(4, Inventory.buildingMaterial.stacks);
		Assert.All(Items, i => Assert.NotNull(i.name));
		// Loading gathers the placed cubes into a group whose meshes are combined.
		Play("tap P\nclick Save\nframes 2\nclick Load\nframes 5");
		GameObject group = GameObject.Find("Building MaterialG");
		Assert.NotNull(group.GetComponent<CombineMesh>());
		Assert.Equal(8, group.GetComponent<MeshFilter>().sharedMesh.vertexCount);
		// On the island the hut is one mesh; a cube taken from it removes its block three minutes later.
		Play("face Knife(Clone)\ntap E\ntap I\nclick Knife\ntap I\nframes 30\nface Cave door\ntap E\nframes 60");
		// Six blocks of 8 vertices each give the hut's 48.
		Assert.Equal(6 * 8, Get<MeshFilter>("Hut").sharedMesh.vertexCount);
		Assert.False(Get<Renderer>("Hut block 2").enabled);
		Play("face Hut cube 2\ntap E\nframes 2");
		Assert.Equal(5, Inventory.buildingMaterial.stacks);
		// Block 2 is still there after 179 s and gone after 181, bracketing the three-minute
		// delay.
		Lapse(179);
		Assert.NotNull(GameObject.Find("Hut block 2"));
		Lapse(2);
		Assert.Null(GameObject.Find("Hut block 2"));
		Assert.NotNull(GameObject.Find("Hut block 0"));
		// With its last block gone the hut goes 30 s later.
		Play("face Hut cube 0\ntap E\nface Hut cube 1\ntap E");
		Lapse(181);
		Assert.Null(GameObject.Find("Hut block 1"));
		Assert.NotNull(GameObject.Find("Hut"));
		Lapse(30);
		Assert.Null(GameObject.Find("Hut"));
	}

	[Fact]
	public void BuildSpendsMaterialOnlyOnPlacedCubesAndDropsTheEmptyStack()
	{
		NewGame();
		Play(HoldMaterial);
		// A copy of the held stack lying in the world switches its Build off.
		((GameObject)Object.Instantiate(GameObject.FindWithTag("BuildingMaterial"), new Vector3(4, 0, 10), Quaternion.identity)).tag = "Item";
		// With the view tilted by Mouse Y for 20 frames, Fire1 places no cube and spends nothing.
		Play("axis Mouse Y 1\nframes 20\naxis Mouse Y 0\ntap Fire1\nframes 3");
		Assert.Empty(Cubes);
		Assert.Equal(5, Inventory.buildingMaterial.stacks);
		// Five placements at the mark spend all five materials, after which the stack is gone from
		// the inventory slot, the world and the item list.
		Play("face Build mark\n" + string.Concat(Enumerable.Repeat("tap Fire1\nframes 3\n", 5)));
		Assert.Equal(5, Cubes.Length);
		Assert.Null(Inventory.buildingMaterial);
		Assert.Empty(GameObject.FindGameObjectsWithTag("BuildingMaterial"));
		Assert.DoesNotContain(Items, i => i.name == "Building Material");
	}

	[Fact]
	public void ACarSeatsThePlayerDrivesSteersRollsShowsItsSpeedAndLetsThePlayerOut()
	{
		ToMain();
		GameObject car = GameObject.Find("Jeep");
		MyOwnCar drive = car.GetComponent<MyOwnCar>();
		Play("face Jeep\ntap E\nframes 2");
		Assert.True(EnterCar.inCar);
		Assert.Equal(car.transform, Player.transform.parent);
		Assert.True(drive.enabled);
		Assert.False(Player.GetComponent<FPSWalker>().enabled);
		// Two seconds of W take the car to z 37 to 45; the label shows speed in m/s times 3.6,
		// rounded, as km/h.
		Play("press W\nwait 2");
		Assert.InRange(car.transform.position.z, 37, 45);
		Assert.True(Host.Shows("Speed " + Mathf.Round(car.rigidbody.velocity.magnitude * 3.6f) + "Km/H"));
		// The left wheels went over the kerb: the anti-roll bars rolled the body.
		Assert.NotEqual(0, car.transform.eulerAngles.z % 360);
		// F turns every child named Light off, and a right steer turns the front wheel and the
		// Ratt child.
		Play("release W\ntap F\naxis Horizontal 1\nframes 2");
		Assert.All(car.GetComponentsInChildren<Transform>(true).Where(t => t.name == "Light"), l => Assert.False(l.gameObject.active));
		Assert.True(drive.frontLeftWheel.GetComponent<WheelCollider>().steerAngle > 0);
		Assert.NotEqual(0, car.transform.Find("Ratt").localEulerAngles.y);
		// Leaving holds the car with 5000 brake torque on the back wheel and logs nothing from
		// EnterCar.DeactivateCar.
		Play("axis Horizontal 0\ntap E\nframes 2");
		Assert.False(EnterCar.inCar);
		Assert.Null(Player.transform.parent);
		Assert.False(drive.enabled);
		Assert.Equal(5000, drive.backLeftWheel.GetComponent<WheelCollider>().brakeTorque);
		Assert.True(Player.GetComponent<FPSWalker>().enabled);
		Assert.DoesNotContain(Host.Log, l => l.Contains("EnterCar.DeactivateCar"));
		Play("wait 2");
		// After 2 s the player has come to rest within 3 of the ground height.
		Assert.InRange(Player.transform.position.y, Scenes.Ground, Scenes.Ground + 3);
	}

	[Fact]
	public void TheCarShiftsUpOnlyAtSpeedBrakesAgainstTheTravelReversesAndHandbrakes()
	{
		ToMain();
		MyOwnCar car = Find<MyOwnCar>();
		WheelCollider back = car.backLeftWheel.GetComponent<WheelCollider>(), front = car.frontLeftWheel.GetComponent<WheelCollider>();
		// At standstill T leaves the gear at 1.
		Play("face Jeep\ntap E\nframes 2\ntap T");
		Assert.Equal(1, car.gearIndex);
		Play("press W\nwait 4");
		Assert.InRange(car.gearIndex, 2, 4);
		int gear = car.gearIndex;
		// Held T at speed raises the gear by one and cuts accel to 0.3.
		Play("press T");
		Assert.Equal((gear + 1, 0.3f), (car.gearIndex, car.accel));
		// S against forward travel brakes with 5000 on the back and 500 on the front and no
		// throttle; after 3 s the car is in reverse, gear -1, rolling back faster than 1.
		Play("release T\nrelease W\npress S");
		Assert.Equal(0, car.accel);
		Assert.Equal((5000, 500), (back.brakeTorque, front.brakeTorque));
		Play("wait 3");
		Assert.Equal(-1, car.gearIndex);
		Assert.True(car.veloZ < -1);
		// W while rolling back first brakes the reverse: gear 1 with accel 0.
		Play("release S\npress W");
		Assert.Equal((1, 0f), (car.gearIndex, car.accel));
		// Space is the handbrake, 7000 back and 700 front; letting go clears only the back torque.
		Play("release W\npress space");
		Assert.Equal((7000, 700), (back.brakeTorque, front.brakeTorque));
		Play("release space");
		Assert.Equal((0, 700), (back.brakeTorque, front.brakeTorque));
		// Let go while the game is paused, the handbrake is off once it goes on.
		Play("press space\ntap P\nrelease space\nclick Continue\nframes 2");
		Assert.Equal(0, back.brakeTorque);
	}

	[Fact]
	public void DoorsOpenTheirLevelsWithTheirKeysTheTutorialDoorWantsAWeaponAndTheBossGateOpens()
	{
		NewGame();
		TutorialEnter cave = Find<TutorialEnter>();
		// Without a weapon the cave door sets a message starting You need a weapon, which clears
		// after 10 s.
		Play("face Cave door\ntap E");
		Assert.StartsWith("You need a weapon", cave.GUItekst);
		Assert.True(Host.Shows(cave.GUItekst));
		Play("wait 10");
		Assert.Null(cave.GUItekst);
		// With the knife held the cave door loads Main; there the dungeon door asks for a key, and
		// the iron gate stays locked until the iron key is taken.
		Play("face Knife\ntap E\ntap I\nclick Knife\ntap I\nframes 30\nface Cave door\ntap E\nframes 60\nface Dungeon door");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.True(Host.Shows("You need a key to open this door"));
		Play("tap E\nwait 1\nface Iron gate\ntap E");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal("The gate is locked", CameraFindObjects.tekst);
		Animation gate = Get<Animation>("Iron gate");
		Assert.False(gate.isPlaying);
		Play("face Iron key\ntap E\nface Iron gate\ntap E");
		Assert.True(Host.Shows("Open the gate (E)"));
		Assert.True(gate.IsPlaying("Open"));
		Play("face Dungeon door\ntap E");
		Assert.Equal("Enter the dungeon (E)", CameraFindObjects.tekst);
		Assert.True(Host.Shows("Loading screen"));
		// 0.6 s after the loading screen shows, Dungeon is loaded and saved as SceneName, with the
		// player near (0, 1, -8).
		Play("wait 0.6");
		Assert.Equal("Dungeon", Application.loadedLevelName);
		Assert.Equal("Dungeon", PlayerPrefs.GetString("SceneName"));
		Assert.InRange((Player.transform.position - new Vector3(0, 1, -8)).magnitude, 0, 0.2f);
		Play("wait 1");
		Assert.False(Host.Shows("Loading screen"));
		// The boss gate opens once no guard is left.
		Play("face Guard 0\ntap Fire1\nwait 0.6");
		Animation boss = Get<Animation>("Boss gate");
		// With Guard 1 still up, the boss gate plays nothing.
		Assert.Null(boss.playing);
		Play("face Guard 1\ntap Fire1\nframes 2");
		Assert.Equal("GateOpen", boss.playing);
	}

	[Fact]
	public void AnArenaRoundKeepsItsEnemiesUpCountsKillsAndPaysAtTheExitLever()
	{
		ToMain();
		Play(ToArena + WalkIn + "wait 2");
		Assert.Equal("Arena", Application.loadedLevelName);
		Assert.True(CollosseumTrigger.gameOn);
		Assert.Equal(2, Enemies);
		Assert.Equal("GateDown", Get<Animation>("Gate").playing);
		// One kill pays 5 gold while the enemy count stays at two.
		Play("face Gladiator(Clone)\ntap Fire1\nwait 1.5");
		Assert.Equal(1, Find<CollosseumTrigger>().enemiesKilled);
		Assert.True(Host.Shows("Enemies killed: 1") && Host.Shows("Gold coins earned: 5"));
		Assert.Equal(2, Enemies);
		// The exit lever ends the round: the 5 gold reach money, the kill count of 1 goes to the
		// portal, the turret stops and the gate rises.
		Play("face Exit lever\ntap E");
		Assert.False(CollosseumTrigger.gameOn);
		Assert.Equal(5, Inventory.money);
		Assert.Contains("Added 1 to Kongregate!", Host.Log);
		Assert.False(Get<Turret>("Arena turret").enabled);
		Assert.Equal("GateUp", Get<Animation>("Gate").playing);
		// The lever pair moves together.
		CollosseumAni a = Get<CollosseumAni>("Lever A"), b = Get<CollosseumAni>("Lever B");
		// Lever A raises both levers and plays Up on Lever B's first child; 2 s later Lever B
		// lowers both and the side gate goes down.
		Play("face Lever A\ntap E");
		Assert.True(a.up && b.up);
		Assert.Equal("Up", b.transform.GetChild(0).animation.playing);
		Play("wait 2\nface Lever B\ntap E");
		Assert.False(a.up || b.up);
		Assert.Equal("GateDown", Get<Animation>("Side gate").playing);
	}

	[Fact]
	public void WalkingOutOfTheArenaEndsARoundOrWithNoneOnAbortsTheVisit()
	{
		ToMain();
		Play(ToArena + WalkIn + "face Exit lever\ntap E");
		CollosseumExit lever = Get<CollosseumExit>("Exit lever");
		Assert.False(lever.down);
		// GateDown lines are counted first so walking out with no round on can be shown to add
		// exactly one.
		int closed = Host.Log.Count(l => l == "animation Gate: GateDown");
		// With no round on, walking out puts the levers and the gate back and pays nothing.
		Play(WalkOut);
		Assert.False(CollosseumTrigger.gameOn);
		Assert.True(lever.down);
		Assert.Equal(closed + 1, Host.Log.Count(l => l == "animation Gate: GateDown"));
		Assert.Equal(0, Inventory.money);
		// The one Added line is from the round the lever ended; walking out with none on sends no
		// score.
		Assert.Single(Host.Log, l => l.StartsWith("Added"));
		// During a round, walking out ends it.
		Play(WalkIn);
		Assert.True(CollosseumTrigger.gameOn);
		Play(WalkOut);
		Assert.False(CollosseumTrigger.gameOn);
		// Two Added 0 lines: one from the lever's round, one from walking out mid-round.
		Assert.Equal(2, Host.Log.Count(l => l == "Added 0 to Kongregate!"));
		Assert.False(Get<Turret>("Arena turret").enabled);
	}
}
