/*
 * Drives combat and gathering end to end. Each test starts a game through Game's NewGame, ToMain
 * or Load, plays input scripts with Play, then checks weapon fields, Inventory's statics, enemy
 * and turret health, tags and the terrain's tree instances. The three helpers read or build that
 * state: Stacks totals an inventory name, Held finds the weapon under the main camera and Fire
 * spaces trigger taps 0.2 s apart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : Game
{
	/// <summary>
	/// Copies InvItems into an Item array, keeps exact name matches and sums their stacks; a name
	/// with no entry gives 0, as Sum over nothing is 0.
	/// </summary>
	static int Stacks(string name) => Inventory.InvItems.ToBuiltin(typeof(Item)).Cast<Item>().Where(i => i.name == name).Sum(i => i.stacks);
	/// <summary>
	/// FirstOrDefault gives null when the main camera holds no OneWeapon, as with a grenade in
	/// hand.
	/// </summary>
	static OneWeapon Held => GameObject.FindWithTag("MainCam").GetComponentsInChildren<OneWeapon>().FirstOrDefault();
	/// <summary>
	/// Fire(8), for example, is eight tap and wait pairs, 1.6 s of play.
	/// </summary>
	static string Fire(int times) => string.Concat(Enumerable.Repeat("tap Fire1\nwait 0.2\n", times));

	[Fact]
	public void WeaponsSwitchFireCountAndHurt()
	{
		NewGame();
		// Taken up facing away from the bear, the held weapons turn with the player to face it.
		Play(Pick("Sword", "Pistol", "Shotgun", "Bullet", "Shotgun Shell", "Grenade") + "tap I\nclick Sword\nclick Pistol\nclick Shotgun\ntap I\nface Bear\nwait 1.5");
		Enemy bear = Get<Enemy>("Bear");
		// The bear's starting health; the later values are traced down from it.
		Assert.Equal(364, bear.Health);
		Assert.Equal("Shotgun", Held.gunName);
		Play("tap 2\nwait 2\ntap Fire1\nwait 0.3");
		Assert.Equal(("Pistol", 7, 2), (Held.gunName, Held.ammo, Held.clipCount));
		// One pistol shot takes one from the Bullet stack, 10 to 9, and 20 from the bear, 364 to
		// 344.
		Assert.Equal((9, 1, 1, 344f), (Stacks("Bullet"), Inventory.bulletsShot, Inventory.bulletsHit, bear.Health));
		// Six pellets of 10 from one shell, one hit counted.
		Play("tap 1\nwait 1.5\ntap Fire1\nwait 0.3");
		Assert.Equal((7, 2, 2, 284f), (Stacks("Shotgun Shell"), Inventory.bulletsShot, Inventory.bulletsHit, bear.Health));
		// The sword's blow, then its knife script's 0.2 s later; no shot counted.
		Play("tap 3\nwait 1.5\ntap Fire1\nframes 3");
		// Three frames in, only the blow has landed: 284 less 40 is 244.
		Assert.Equal(244, bear.Health);
		Play("wait 0.3");
		// The second hit is 30: 244 to 214.
		Assert.Equal((2, 214f), (Inventory.bulletsShot, bear.Health));
		Play("tap 4\nwait 1");
		// Slot 4 holds the grenade, which is no OneWeapon, so Held is null.
		Assert.Null(Held);
		// A grenade goes off after 3 s and hurts the bear and the player near it.
		Play("tap Fire1\ntap Grenade\nwait 2.9");
		// At 2.9 s the fuse has not run out: one grenade left, the bear still at 214.
		Assert.Equal((1, 214f), (Stacks("Grenade"), bear.Health));
		Play("wait 0.3");
		Assert.InRange(bear.Health, 150, 200);
		// Blast damage is checked only within ranges: the bear falls from 214 to between 150 and
		// 200.
		Assert.InRange(PlayerHealth.Health, 100, 125);
		// Shot dead, the bear dies once: the second grenade's blast on its body counts no second kill.
		bear.Health = 10;
		Play("tap 2\nwait 2\nface Bear\ntap Fire1\nwait 0.3");
		// A dead enemy's tag becomes EnemyChest.
		Assert.Equal(("EnemyChest", 1), (bear.tag, Inventory.enemyKills));
		Play("tap 4\nwait 1\nface Bear\ntap Fire1\ntap Grenade\nwait 3.2");
		Assert.Equal((0, 1), (Stacks("Grenade"), Inventory.enemyKills));
	}

	[Fact]
	public void AnEmptyClipReloadsFromTheBulletsLeftAndNoneLeftFiresNothing()
	{
		NewGame();
		Play(Pick("Pistol", "Bullet") + "tap I\nclick Pistol\ntap I\nface Bear\nwait 2");
		// The Bullet stack counts rounds not yet fired: 8 in the clip and 2 more, 10 in all.
		Assert.Equal((8, 2, 10), (Held.ammo, Held.clipCount, Stacks("Bullet")));
		Play(Fire(8));
		// Eight shots empty the clip and take the stack from 10 to 2.
		Assert.Equal((0, 2, 2, 8), (Held.ammo, Held.clipCount, Stacks("Bullet"), Inventory.bulletsShot));
		Play(Fire(1));
		// A tap on the empty clip fires nothing, so the count stays 8.
		Assert.Equal(8, Inventory.bulletsShot);
		Play("wait 1");
		// The reload takes only the 2 bullets left and uses the last clip.
		Assert.Equal((2, 0), (Held.ammo, Held.clipCount));
		Play(Fire(2));
		Assert.Equal((0, 0, 10), (Held.ammo, Held.clipCount, Inventory.bulletsShot));
		// The spent stack is removed from the inventory, not left at 0.
		Assert.DoesNotContain(Inventory.InvItems.ToBuiltin(typeof(Item)).Cast<Item>(), i => i.name == "Bullet");
		Play(Fire(2) + "wait 1");
		// With no clips and no bullets, neither firing nor waiting reloads.
		Assert.Equal((0, 0, 10), (Held.ammo, Held.clipCount, Inventory.bulletsShot));
	}

	[Fact]
	public void RocketsTakenUpLoadTheLauncherAndItsRocketExplodesOnTheBear()
	{
		NewGame();
		Play(Pick("Rocket Launcher") + "tap I\nclick Rocket Launcher\ntap I\nwait 1");
		// The launcher taken up alone has nothing loaded.
		Assert.Equal((0, 0), (Held.ammo, Held.clipCount));
		Play(Pick("Rocket") + "face Bear\nwait 1.5");
		// One rocket taken up gives one round and one clip.
		Assert.Equal((1, 1), (Held.ammo, Held.clipCount));
		Enemy bear = Get<Enemy>("Bear");
		// Launched at the bear two steps away, the rocket meets it at once and explodes.
		Play("tap Fire1");
		Assert.Equal((1, 1, 0), (Stacks("Rocket"), Inventory.bulletsShot, Held.ammo));
		Assert.Null(GameObject.Find("Rocket shell(Clone)"));
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		// The blast takes between 1 and 50 from 364.
		Assert.InRange(bear.Health, 314, 363);
		Play("wait 0.3\ntap Fire1\nwait 1.1");
		// After the reload the second tap fires, leaving one round loaded from the last clip and
		// the shot count still 1.
		Assert.Equal((1, 0, 1), (Held.ammo, Held.clipCount, Inventory.bulletsShot));
	}

	[Fact]
	public void HeldFire1KeepsAnAutomaticFiringAtItsRateButAPistolFiresOncePerPress()
	{
		NewGame();
		Play(Pick("Machine gun", "Pistol", "Bullet") + "tap I\nclick Machine gun\nclick Pistol\ntap I\nface Bear\nwait 2");
		Assert.Equal("Machine gun", Held.gunName);
		Play("press Fire1\nwait 0.45\nrelease Fire1");
		Assert.InRange(Inventory.bulletsShot, 4, 5);
		int shots = Inventory.bulletsShot;
		Play("tap 2\nwait 2\npress Fire1\nwait 0.45\nrelease Fire1");
		// Held for the same 0.45 s, the pistol adds exactly one shot.
		Assert.Equal(("Pistol", shots + 1), (Held.gunName, Inventory.bulletsShot));
	}

	[Fact]
	public void EnemiesSpawnWakeAttackDieAndABossComesAgain()
	{
		ToMain();
		Play("wait 3.5");
		GameObject[] foes = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(3, foes.Length);
		// 3.5 s after arrival three enemies exist, each within 250 of the player.
		Assert.All(foes, f => Assert.InRange((f.transform.position - Player.transform.position).magnitude, 0, 250));
		Enemy troll = Get<Enemy>("Troll");
		// 100 at level 1; Bob's 25 points on health make it 91.
		Assert.Equal(91, troll.Health);
		// The troll starts disabled; facing it for 2.5 s wakes it and it hurts the player below
		// 126.
		Assert.False(troll.enabled);
		Play("face Troll\nwait 2.5");
		Assert.True(troll.enabled);
		Assert.True(PlayerHealth.Health < 126);
		// Stepped aside right after a blow, the troll follows at once, not at its next blow.
		int health = PlayerHealth.Health;
		// Waits up to 60 frames for the next blow, so the sidestep below starts right after one.
		for (int i = 0; i < 60 && PlayerHealth.Health == health; i++) Host.Frames(1);
		Play("axis Horizontal 1\nframes 25\naxis Horizontal 0\nframes 20");
		// After 25 frames of strafing and 20 standing, the troll is within 2.6 again.
		Assert.InRange(Vector3.Distance(troll.transform.position, Player.transform.position), 0, 2.6f);
		Play("face Troll\ntap Fire1\nwait 0.6\nface Troll\ntap Fire1\nwait 0.6\nface Troll\ntap Fire1\nwait 0.6");
		Assert.Equal(("EnemyChest", 1), (troll.tag, Inventory.enemyKills));
		// After the kill, exactly one other boss is alive.
		Assert.Single(Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>(), e => e.boss && !e.dead && e != troll);
		Play("face Troll\ntap E\nclick Loot all");
		Assert.Equal(1, Stacks("Bullet"));
	}

	[Fact]
	public void ArmedEnemiesShootAndOnlyTheShootingEnemysDeathCounts()
	{
		Load("Range");
		Play(Pick("Pistol", "Bullet") + "tap I\nclick Pistol\ntap I\nwait 1.5");
		ShootingEnemy gunman = Get<ShootingEnemy>("Gunman");
		int health = PlayerHealth.Health;
		Assert.Equal(86, gunman.Health);
		Play("wait 3");
		Assert.True(gunman.enabled && Get<NPCEnemy>("Soldier").enabled);
		Assert.True(PlayerHealth.Health < health);
		Play(string.Concat(Enumerable.Repeat("face Soldier\ntap Fire1\nwait 0.3\n", 5)));
		Assert.Null(GameObject.Find("Soldier"));
		// Five pistol hits remove the soldier, yet the kill count stays 0.
		Assert.Equal((0, 5), (Inventory.enemyKills, Inventory.bulletsHit));
		string shot = "face Gunman\ntap Fire1\nwait 0.3\n";
		// Five shots at the soldier and three here empty the 8-round clip; the untargeted tap
		// fires nothing, the 1.2 s wait reloads, and two more shots kill the gunman.
		Play(shot + shot + shot + "tap Fire1\nwait 1.2\n" + shot + shot);
		Assert.Equal(("EnemyChest", 1), (gunman.tag, Inventory.enemyKills));
	}

	[Fact]
	public void TheTurretShootsEnemiesOrItsAttackerDiesIsRepairedAndSaved()
	{
		ToMain();
		Turret turret = Get<Turret>("Turret");
		// The turret has already been shooting the scarecrow.
		Assert.True(Get<Enemy>("Scarecrow").Health < 9100);
		Play("face Turret\ntap Fire1\nwait 0.5");
		// One blow takes 40 from 100 and marks the player as a threat.
		Assert.Equal((60, true), (turret.health, turret.threat));
		Play("wait 2.5");
		Assert.True(PlayerHealth.Health < 126);
		Play("face Turret\ntap Fire1\nwait 0.6\ntap Fire1\nwait 0.3");
		// Two more blows of 40 bring 60 to -20.
		Assert.Equal(-20, turret.health);
		Play("tap P\nclick Save\nclick Continue");
		// Saving writes the turret's health and threat flag to PlayerPrefs.
		Assert.Equal((-20, true), (PlayerPrefs.GetInt("TurretHealth"), PlayerPrefsX.GetBool("TurretThreat")));
		Play("tap P\nclick Load\nframes 5");
		// Loading builds a new turret, so it is looked up again; its red channel of 0.3 shows the
		// damage.
		turret = Get<Turret>("Turret");
		Assert.Equal((-20, true, 0.3f), (turret.health, turret.threat, turret.renderer.material.color.r));
		Play("face Turret");
		Assert.True(Host.Shows("Repair"));
		Play("tap E");
		// Repair restores 100 health, clears the threat and returns red to 1.
		Assert.Equal((100, false, 1f), (turret.health, turret.threat, turret.renderer.material.color.r));
	}

	[Fact]
	public void TheAxeFellsATreeIntoLogsThePickaxeBreaksOreAndVPlantsSaplings()
	{
		ToMain();
		TerrainData data = Terrain.activeTerrain.terrainData;
		Play(Pick("Axe", "Pickaxe", "Sapling") + "face Tree 1\ntap I\nclick Axe\ntap I\nwait 1.5\ntap Fire1\nwait 1");
		// The axe fells tree 1, leaving two of the three instances.
		Assert.Equal(2, data.treeInstances.Length);
		Assert.DoesNotContain(data.treeInstances, t => Mathf.Abs(t.position.x * 1000 - 500 - 50) < 0.5f);
		Play("face Log(Clone)\ntap E\ntap I\nclick Pickaxe\ntap I\nface Iron\nwait 1.5\ntap Fire1\nwait 0.5");
		Assert.Null(GameObject.Find("Iron"));
		// The pickaxe removes Iron and drops Iron ore at a fixed spot.
		Assert.Equal(new Vector3(56, 10.5f, 63), GameObject.Find("Iron ore(Clone)").transform.position);
		Play("face Iron ore(Clone)\ntap E\ntap V");
		Assert.Equal((3, 3, 1), (Stacks("Log"), Stacks("Iron ore"), Stacks("Sapling")));
		// V plants a sapling, bringing the trees back to three.
		Assert.Equal(3, data.treeInstances.Length);
		// The planted tree stands on the ground: its height is a share of the terrain's.
		Assert.Equal(Scenes.Ground / data.size.y, data.treeInstances[2].position.y, 4);
	}

	[Fact]
	public void OnlyTheAxeFellsTreesOnlyThePickaxeBreaksOreAndVNeedsTreeItems()
	{
		ToMain();
		TerrainData data = Terrain.activeTerrain.terrainData;
		Play("face Tree 2\ntap Fire1\nwait 0.6\ntap V");
		// The knife fells no tree, and V with no tree items plants none.
		Assert.Equal(3, data.treeInstances.Length);
		Play(Pick("Pickaxe") + "tap I\nclick Pickaxe\ntap I\nface Tree 2\nwait 1.5\ntap Fire1\nwait 0.6");
		// The pickaxe leaves the tree standing.
		Assert.Equal(3, data.treeInstances.Length);
		Play(Pick("Axe") + "tap I\nclick Axe\ntap I\nface Iron\nwait 1.5\ntap Fire1\nwait 0.6");
		// The axe leaves the ore whole.
		Assert.NotNull(GameObject.Find("Iron"));
		Play("face Tree 2\ntap Fire1\nwait 0.6");
		// Only the axe on a tree removes one: 3 to 2.
		Assert.Equal(2, data.treeInstances.Length);
	}
}
