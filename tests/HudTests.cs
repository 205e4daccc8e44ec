using System.Linq;
using UnityEngine;
using Xunit;

// Pause menu, movement, mouse look, health and the HUD, played through the cave's ledge, pool and pick-ups
// and the island's torches.
public class HudTests : Game
{
	static MouseLook Look => Player.GetComponent<MouseLook>();
	static MouseLook CamLook => GameObject.FindWithTag("MainCam").GetComponent<MouseLook>();
	static bool Lit(string torch) => GameObject.Find(torch).GetComponent<Light>().enabled;
	// Stands on the ledge top, 10 above the floor, facing away from where the player was, and walks off it onto the
	// floor; from the spawn's side, strafes north off it into the pool.
	const string OffTheLedge = "face Ledge top\naxis Vertical 1\nwait 2\naxis Vertical 0\nwait 1";
	const string IntoThePool = "face Ledge top\naxis Horizontal -1\nwait 2\naxis Horizontal 0\nwait 1";

	[Fact]
	public void PauseMenuStopsTheGameSetsTheOptionsAndTorchesFollowTheDistance()
	{
		ToMain();
		Play("wait 3");
		Assert.True(Lit("Near torch"));
		Assert.False(Lit("Far torch"));
		Assert.False(GameObject.Find("Far torch").GetComponent<ParticleEmitter>().emit);

		Play("tap P");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Pausee.PauseOn);
		Assert.False(Look.enabled || CamLook.enabled);
		Assert.Equal(new[] { "Continue", "Options", "Save", "Load", "Full Screen", "Main Menu" }, Host.Gui.Where(e => e.kind == "Button").Select(e => e.text));

		Play("click Options\nslide Volume 0.25\nclick Graphics\nclick Decrease\nslide Grass draw 120\nclick Turn off/on the minimap.");
		Assert.Equal(0.25f, AudioListener.volume);
		Assert.True(Host.Shows("Simple"));
		Assert.Equal(QualityLevel.Simple, QualitySettings.currentLevel);
		Assert.Equal(120, Terrain.activeTerrain.detailObjectDistance);
		Assert.False(Find<Pausee>().compass.activeSelf);
		Play("click System");
		Assert.True(Host.Shows("Unity player version"));
		Play("click Back");
		Assert.True(Host.Shows("Full Screen"));

		// P on an options page goes back to the main page and does not resume.
		Play("click Options\nclick Controls\nslide Sensitivity x 3\ntap P");
		Assert.True(Host.Shows("Main Menu"));
		Assert.Equal(0, Time.timeScale);

		Play("click Continue");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Pausee.PauseOn);
		Assert.True(Look.enabled && CamLook.enabled);
		float yaw = Look.rotationX;
		Play("axis Mouse X 1\nframes 1\naxis Mouse X 0");
		Assert.Equal(yaw + 3, Look.rotationX, 3);

		Play("face Far torch\nwait 3");
		Assert.False(Lit("Near torch"));
		Assert.True(Lit("Far torch"));
		Assert.True(GameObject.Find("Far torch").GetComponent<ParticleEmitter>().emit);

		Play("tap P\nclick Main Menu\nframes 2");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void AxesWalkAndRunJumpAndCrouchMoveThePlayerAndAHighFallHurts()
	{
		NewGame();
		Play("face Ledge top");
		Vector3 at = Player.transform.position;
		Play("axis Vertical 1\nwait 1");
		Assert.InRange(Player.transform.position.x - at.x, 3.9f, 4.2f);
		Assert.Equal("Grass step", Player.GetComponent<AudioSource>().clip?.name);
		Assert.True(Host.Shows("Run = Level"));
		Assert.True(PlayerLevels.runLevel > 1);
		at = Player.transform.position;
		Play("press Run\nframes 15");
		Assert.InRange(Player.transform.position.x - at.x, 0.3f * 1.5f * 3.9f, 0.3f * 1.5f * 4.4f);

		// Off the edge: 10 down, 4.9 of them past the threshold, 3 health a unit.
		Play("wait 2\nrelease Run\naxis Vertical 0\nwait 1");
		Assert.Equal(126 - 14, PlayerHealth.Health);
		Assert.Equal(0.9f, Player.transform.position.y, 2);

		float ground = Player.transform.position.y;
		Play("tap Jump\nframes 5");
		Assert.True(Player.transform.position.y > ground + 0.3f);
		Assert.Equal(2, PlayerLevels.jumpLevel);
		Assert.True(Host.Shows("Jump = Level 2"));
		Play("wait 1\npress Crouch\nframes 10");
		Assert.Equal(1.3f, Player.GetComponent<CharacterController>().height);
		Assert.Equal(ground - 0.25f, Player.transform.position.y, 2);
		// Crouched, the player walks at a third of the walking speed.
		at = Player.transform.position;
		Play("axis Vertical 1\nframes 15\naxis Vertical 0");
		Assert.InRange(Player.transform.position.x - at.x, 0.3f * 4 / 3 * 0.9f, 0.3f * 4.2f / 3 * 1.1f);
		Play("release Crouch\nframes 10");
		Assert.Equal(1.8f, Player.GetComponent<CharacterController>().height);
		Assert.Equal(ground, Player.transform.position.y, 2);
		Assert.Equal(112, PlayerHealth.Health);
	}

	[Fact]
	public void FallsIntoWaterOrWithinTheJumpLevelsThresholdDoNotHurt()
	{
		NewGame();
		Play("tap Jump\nwait 1");
		Play(IntoThePool);
		Assert.True(UnderWater.underWater);
		Assert.Equal(126, PlayerHealth.Health);

		// All levels 100: the threshold is 10, the ledge's 10 fall within it.
		NewGame("Easter Egg");
		Play(OffTheLedge);
		Assert.Equal(0.9f, Player.transform.position.y, 1);
		Assert.Equal(200, PlayerHealth.Health);
	}

	[Fact]
	public void MouseTurnsThePlayerAndCameraWithinTheLimitsInvertedOnRequestAndRecoilLiftsTheView()
	{
		NewGame();
		Play(Pick("Revolver bullets", "Old Revolver"));
		Play("tap I\nclick Old Revolver\ntap I\nwait 2");
		float yaw = Look.rotationX;
		Play("axis Mouse X 1\nframes 1\naxis Mouse X 0");
		Assert.Equal(yaw + 6, Look.rotationX, 3);
		Assert.Equal(yaw + 6, Player.transform.eulerAngles.y, 1);
		Play("axis Mouse Y 1\nframes 20\naxis Mouse Y 0");
		Assert.Equal(60, CamLook.rotationY);

		// A shot lifts the view by the revolver's recoil (2, less a recoil level, give or take a fifth) for 0.05 s.
		Play("axis Mouse Y -1\nframes 5\naxis Mouse Y 0\ntap Fire1\nframes 5");
		Assert.Equal(5, CamLook.GetComponentInChildren<OneWeapon>().ammo);
		Assert.InRange(CamLook.rotationY, 30 + 2 * 1.5f, 30 + 3 * 2.4f);
		Assert.Equal(0, MouseLook.offsetY);

		Play("axis Mouse Y -1\nframes 30\naxis Mouse Y 0");
		Assert.Equal(-60, CamLook.rotationY);
		Assert.Equal(60, CamLook.transform.localEulerAngles.x, 1);
		Play("tap P\nclick Options\nclick Controls\nclick Invert Y-axis\nclick Back\nclick Continue");
		Assert.True(Pausee.InvertY);
		Play("axis Mouse Y -1\nframes 10\naxis Mouse Y 0");
		Assert.Equal(0, CamLook.rotationY, 3);
	}

	[Fact]
	public void DamageHurtsAndLevelsHealthPotionsHealToTheMaximumDrowningKillsAndTheNextGameStartsDry()
	{
		NewGame();
		Play(Pick("Red Potion"));
		Play(OffTheLedge);
		Assert.Equal(112, PlayerHealth.Health);
		Assert.True(Host.Shows("Hurt"));
		Assert.True(Host.Shows("Health: 112"));
		Play(OffTheLedge + "\n" + OffTheLedge + "\n" + OffTheLedge);
		// The fourth hurt raises the health level: the maximum grows by one and so does health.
		Assert.Equal(27, PlayerLevels.healthLevel);
		Assert.Equal(127, PlayerHealth.maxHealth);
		Assert.Equal(126 - 4 * 14 + 1, PlayerHealth.Health);
		Play("wait 5");
		Assert.False(Host.Shows("Hurt"));

		Play("tap I\nclick Red Potion");
		Assert.Equal(71 + 40, PlayerHealth.Health);
		Play("click Red Potion\ntap I");
		Assert.Equal(127, PlayerHealth.Health);
		Assert.Empty(Inventory.InvItems);

		Play("face Pool\nwait 10");
		Assert.True(Host.Shows("Oxygen: 50%"));
		Play("wait 10\nframes 2");
		Assert.True(PlayerHealth.dead);
		Assert.Equal("Start", Application.loadedLevelName);
		// P on the dead body pauses nothing that no menu could resume.
		Play("tap P");
		Assert.False(Pausee.PauseOn || AudioListener.pause);
		Play("wait 5\nframes 2");
		Assert.Equal("Menu", Application.loadedLevelName);

		// The drowned body never left the water, yet the next game starts dry: its falls hurt.
		NewGame();
		Assert.False(UnderWater.underWater);
		Play(OffTheLedge);
		Assert.Equal(126 - 14, PlayerHealth.Health);
	}

	[Fact]
	public void AHelmetTakesItsArmourInPercentOffEachHurtUntilTakenOff()
	{
		NewGame();
		Play(Pick("Hard Hat"));
		Play("tap I\nclick Hard Hat");
		Assert.True(Host.Shows("Armor: 50/100"));
		Play("tap I\n" + OffTheLedge);
		Assert.Equal(126 - 7, PlayerHealth.Health);
		Play("tap I\nclick Hard Hat\ntap I");
		Assert.Null(Inventory.helmet);
		Play(OffTheLedge);
		Assert.Equal(126 - 7 - 14, PlayerHealth.Health);
	}

	[Fact]
	public void FpsLabelAveragesEveryHalfSecondRecentresAndTheMinimapFollowsZoomsAndHides()
	{
		NewGame();
		GUIText fps = GameObject.Find("FPS").guiText;
		Play("wait 0.5");
		Assert.Equal("FPS: 50.00", fps.text);
		Assert.Equal(new Vector2(1024 / 2 - 75, 768 / 2 - 10), fps.pixelOffset);

		Play("tap P\nclick Full Screen\nclick Continue\nwait 0.6");
		Assert.Equal(new Vector2(1920 / 2 - 75, 1080 / 2 - 10), fps.pixelOffset);
		Assert.Equal("FPS: 50.00", fps.text);

		Camera minimap = GameObject.FindWithTag("Camera2").camera;
		Play("axis Mouse X 1\naxis Vertical 1\nwait 1\naxis Vertical 0\naxis Mouse X 0");
		Vector3 p = Player.transform.position;
		Assert.Equal(new Vector3(p.x, p.y + 600, p.z), minimap.transform.position);
		Assert.Equal(Player.transform.eulerAngles.y, minimap.transform.eulerAngles.y, 2);
		Assert.True(Host.Shows("Compass"));
		Play("tap M");
		Assert.Equal(250, minimap.orthographicSize);
		Play("tap M");
		Assert.Equal(50, minimap.orthographicSize);

		Play("tap I");
		Assert.Null(fps.text);
		Assert.False(minimap.enabled);
		Assert.False(Host.Shows("Compass"));
	}
}
