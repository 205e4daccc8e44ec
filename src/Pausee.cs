/*
 * Runs the in-game pause menu. P freezes time, audio and mouse look and opens the main page, whose
 * buttons resume, open a tabbed options page, save, load, toggle full screen or return to the menu
 * scene. Paused state is read from Time.timeScale being zero, while currentPage picks which page
 * OnGUI draws. Saving writes the scene, volume, minimap state and player position to PlayerPrefs
 * and broadcasts Save. Start broadcasts Load or NewSave depending on whether a saved scene exists.
 * The class also keeps an FPS history for a GL graph and switches torches by distance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Pausee : MonoBehaviour {
	public	GUISkin          skin;
	public	MouseLook        mouseLook;
	public	MouseLook        mouseLook2;
	/// <summary>
	/// These sensitivities are edited on the Controls tab and reach the MouseLook scripts only when
	/// UnPauseInGa runs.
	/// </summary>
	public	float            sensitivityX = 6;
	public	float            sensitivityY = 6;
	/// <summary>
	/// Controls whether Save and Load appear on the main page. PauseGame recomputes it on every
	/// pause.
	/// </summary>
	public	bool             showSave = true;
	[NonSerialized]
	public static bool PauseOn;
	[NonSerialized]
	public static bool InvertY;
	/// <summary>
	/// Z coordinate given to every FPS graph vertex.
	/// </summary>
	private	float            gldepth = -0.5f;
	/// <summary>
	/// Seconds of game time during which IsBeginning is true. During that time the resume button
	/// reads Play, and resuming activates start.
	/// </summary>
	private	float            startTime = 0.1f;
	private	int              tris;
	private	int              verts;
	/// <summary>
	/// PauseInGa captures this only when the player is not dead, and UnPauseInGa restores it.
	/// </summary>
	private	float            savedTimeScale;
	/// <summary>
	/// Late-bound object; whenever it converts to true, its enabled property follows the pause
	/// state.
	/// </summary>
	private	object           pauseFilter;
	private	bool             showfps;
	private	bool             showtris;
	private	bool             showvtx;
	private	bool             showfpsgraph;
	private	GameObject       gui;
	private	GameObject       gameCharacter;
	public	Material         mat;
	public	GameObject       compass;
	public	Color            lowFPSColor = Color.red;
	public	Color            highFPSColor = Color.green;
	public	int              lowFPS = 30;
	public	int              highFPS = 50;
	public	GameObject       start;
	public	string           url = "unity.html";
	public	Color            statColor = Color.yellow;
	private	Page             currentPage;
	/// <summary>
	/// Holds one FPS sample per screen pixel column, oldest at index 0. Start sizes it to
	/// Screen.width.
	/// </summary>
	private	int[]            fpsarray;
	private	float            fps;
	private	int              toolbarInt = 0;
	/// <summary>
	/// The toolbar index picks the section in ShowToolbar: 0 audio, 1 graphics, 2 system, 3
	/// controls.
	/// </summary>
	private	string[]         toolbarStrings = new string[] {
		"Audio",
		"Graphics",
		"System",
		"Controls"};
	/// <summary>
	/// Main runs this every 3 seconds. Torches under 75 units away get TurnOn and the rest get
	/// TurnOff, so one at 74.9 turns on and one at 75 turns off.
	/// </summary>
	public virtual void CheckTorches() {
		GameObject[] gs = GameObject.FindGameObjectsWithTag("Torch");
		foreach (var g in gs) {
			var distance = UnityEngine.Vector3.Distance(this.transform.position, g.transform.position);
			if ((distance >= 75) == false) {
				g.BroadcastMessage("TurnOn");
			}
			else {
				g.BroadcastMessage("TurnOff");
			}
		}
	}
	public virtual void Start() {
		// A stored SceneName means a save exists, so Load restores it. Otherwise NewSave writes a
		// first save.
		if (PlayerPrefs.HasKey("SceneName")) {
			this.BroadcastMessage("Load");
		}
		else {
			this.BroadcastMessage("NewSave");
		}
		UnityEngine.Screen.lockCursor = true;
		this.fpsarray = new int[UnityEngine.Screen.width];
		// Resets the time scale so the scene never starts in the zero-timeScale state that
		// IsGamePaused reports as paused.
		UnityEngine.Time.timeScale = 1.0f;
		this.gui = GameObject.FindGameObjectWithTag("AllGUI");
		this.gameCharacter = GameObject.FindGameObjectWithTag("Player");
		((MouseLook)(this.mouseLook.GetComponent(typeof(MouseLook))) as MouseLook).enabled = true;
		((MouseLook)(this.mouseLook2.GetComponent(typeof(MouseLook))) as MouseLook).enabled = true;
		this.compass = GameObject.FindGameObjectWithTag("Camera2");
	}
	public virtual void OnPostRender() {
		// The graph is drawn only when it is switched on and a material is set, and each material
		// pass redraws every sample.
		if (this.showfpsgraph && !(this.mat == null)) {
			UnityEngine.GL.PushMatrix();
			// With the pixel matrix, x is the sample index and y is the FPS value in pixels, so 60
			// FPS plots 60 pixels up.
			UnityEngine.GL.LoadPixelMatrix();
			var firstPass = 0;
			for (var pass = firstPass; pass < this.mat.passCount; ++pass) {
				this.mat.SetPass(pass);
				UnityEngine.GL.Begin(1);
				var firstSample = 0;
				for (var i = firstSample; i < UnityScript.Lang.Extensions.get_length((Array)(this.fpsarray)); ++i) {
					UnityEngine.GL.Vertex3(((float)i), ((float)(this.fpsarray)[i]), this.gldepth);
				}
				UnityEngine.GL.End();
			}
			UnityEngine.GL.PopMatrix();
			// Scrolling after drawing advances the graph by one sample per rendered frame while it
			// is shown.
			this.ScrollFPS();
		}
	}
	/// <summary>
	/// Shifts every sample one slot toward index 0 and then writes the current fps into the last
	/// slot. At 1000 FPS or more the last slot keeps a copy of its old value, so [10,20,30] becomes
	/// [20,30,30].
	/// </summary>
	public virtual void ScrollFPS() {
		var secondSample = 1;
		for (var i = secondSample; i < UnityScript.Lang.Extensions.get_length((Array)(this.fpsarray)); ++i) {
			(this.fpsarray)[(i - 1)] = (this.fpsarray)[i];
		}
		var tooHigh = (this.fps >= 1000);
		if (tooHigh == false) {
			(this.fpsarray)[(UnityScript.Lang.Extensions.get_length((Array)(this.fpsarray)) - 1)] = (int)this.fps;
		}
	}
	public virtual void Update() {
		// P is ignored while the player is dead, while the inventory is open or while the Talk,
		// Quests or PlayerBooks component on this object is enabled.
		if (UnityEngine.Input.GetButtonDown("P") && !(PlayerHealth.dead) && !(Inventory.InventoryOn) && ((Talk)(this.GetComponent(typeof(Talk))) as Talk).enabled == false && ((Quests)(this.GetComponent(typeof(Quests))) as Quests).enabled == false && ((PlayerBooks)(this.GetComponent(typeof(PlayerBooks))) as PlayerBooks).enabled == false) {
			var page = this.currentPage;
			// From gameplay, P pauses. While a page is showing, P only returns to the main page
			// and never unpauses.
			if (page == Page.None) {
				this.PauseGame();
			}
			else {
				this.currentPage = Page.Main;
			}
		}
	}
	public virtual void OnGUI() {
		UnityEngine.GUI.depth = 0;
		if (!(this.skin == null)) {
			UnityEngine.GUI.skin = this.skin;
		}
		// Pages draw only while timeScale is zero, so a currentPage set without stopping time
		// shows nothing.
		if (this.IsGamePaused()) {
			UnityEngine.GUI.color = this.statColor;
			var page = this.currentPage;
			if (page == Page.Main) {
				this.PauseMenu();
			}
			else {
				if (page == Page.Options) {
					this.ShowToolbar();
				}
			}
		}
	}
	public virtual void ShowToolbar() {
		// A 300 by 310 area, centred by BeginPage.
		this.BeginPage(300, 300 + 10);
		this.toolbarInt = UnityEngine.GUILayout.Toolbar(this.toolbarInt, toolbarStrings);
		var tab = this.toolbarInt;
		if (tab == 0) {
			this.VolumeControl();
		}
		else {
			if (tab == 2) {
				this.ShowDevice();
			}
			else {
				if (tab == 1) {
					this.Qualities();
					this.QualityControl();
				}
				else {
					if (tab == 3) {
						this.ShowControls();
					}
				}
			}
		}
		this.EndPage();
	}
	public virtual void ShowBackButton() {
		// The button is drawn after EndArea in screen coordinates. At 180 pixels above centre, it
		// sits just above the 310-high options area, whose top is 155 above centre.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width / 2) - 25), ((UnityEngine.Screen.height / 2) - 180), 50, 20), "Back")) {
			this.currentPage = Page.Main;
		}
	}
	public virtual void ShowDevice() {
		UnityEngine.GUILayout.Label(("Unity player version " + UnityEngine.Application.unityVersion));
		UnityEngine.GUILayout.Label((("Graphics: " + UnityEngine.SystemInfo.graphicsDeviceName) + " " + UnityEngine.SystemInfo.graphicsMemorySize + "MB\n" + UnityEngine.SystemInfo.graphicsDeviceVersion + "\n" + UnityEngine.SystemInfo.graphicsDeviceVendor));
	}
	public virtual void ShowControls() {
		// InvertY is static, so the setting is shared by every instance and can be read elsewhere
		// without a reference.
		Pausee.InvertY = UnityEngine.GUILayout.Toggle(Pausee.InvertY, "Invert Y-axis");
		UnityEngine.GUILayout.Label("Sensitivity x-axis:");
		this.sensitivityX = UnityEngine.GUILayout.HorizontalSlider(this.sensitivityX, 1f, 10f);
		UnityEngine.GUILayout.Label("Sensitivity y-axis:");
		this.sensitivityY = UnityEngine.GUILayout.HorizontalSlider(this.sensitivityY, 1f, 10f);
	}
	public virtual void Qualities() {
		// Shows the current quality name. A level outside these six shows no label.
		var level = UnityEngine.QualitySettings.currentLevel;
		if (level == UnityEngine.QualityLevel.Fastest) {
			UnityEngine.GUILayout.Label("Fastest");
		}
		else {
			if (level == UnityEngine.QualityLevel.Fast) {
				UnityEngine.GUILayout.Label("Fast");
			}
			else {
				if (level == UnityEngine.QualityLevel.Simple) {
					UnityEngine.GUILayout.Label("Simple");
				}
				else {
					if (level == UnityEngine.QualityLevel.Good) {
						UnityEngine.GUILayout.Label("Good");
					}
					else {
						if (level == UnityEngine.QualityLevel.Beautiful) {
							UnityEngine.GUILayout.Label("Beautiful");
						}
						else {
							if (level == UnityEngine.QualityLevel.Fantastic) {
								UnityEngine.GUILayout.Label("Fantastic");
							}
						}
					}
				}
			}
		}
	}
	public virtual void QualityControl() {
		UnityEngine.GUILayout.BeginHorizontal();
		if (UnityEngine.GUILayout.Button("Decrease")) {
			// Each click moves one level, and the label above updates on the next GUI pass because
			// Qualities runs first.
			UnityEngine.QualitySettings.DecreaseLevel();
		}
		if (UnityEngine.GUILayout.Button("Increase")) {
			UnityEngine.QualitySettings.IncreaseLevel();
		}
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.BeginVertical();
		UnityEngine.GUILayout.Space(3);
		// Terrain sliders appear only when an active terrain exists, and each writes straight back
		// to it on every GUI pass.
		if (!(UnityEngine.Terrain.activeTerrain == null)) {
			// Labels truncate to an int, so 87.6 displays as 87.
			var grassDistance = ((int)UnityEngine.Terrain.activeTerrain.detailObjectDistance);
			UnityEngine.GUILayout.Label(("Grass draw distance: " + grassDistance));
			UnityEngine.Terrain.activeTerrain.detailObjectDistance = UnityEngine.GUILayout.HorizontalSlider(UnityEngine.Terrain.activeTerrain.detailObjectDistance, 0f, 250f);
			UnityEngine.GUILayout.Space(3);
			// Density is stored from 0 to 1 and shown as a percent, so 0.456 displays as 45%.
			var grassDensity = ((int)(UnityEngine.Terrain.activeTerrain.detailObjectDensity * 100));
			UnityEngine.GUILayout.Label((("Grass density: " + grassDensity) + "%"));
			UnityEngine.Terrain.activeTerrain.detailObjectDensity = UnityEngine.GUILayout.HorizontalSlider(UnityEngine.Terrain.activeTerrain.detailObjectDensity, 0f, 1f);
			UnityEngine.GUILayout.Space(3);
			var treeDistance = ((int)UnityEngine.Terrain.activeTerrain.treeDistance);
			UnityEngine.GUILayout.Label(("Tree draw distance: " + treeDistance));
			UnityEngine.Terrain.activeTerrain.treeDistance = UnityEngine.GUILayout.HorizontalSlider(UnityEngine.Terrain.activeTerrain.treeDistance, 25f, 2000f);
			UnityEngine.GUILayout.Space(3);
			var treeDetailDistance = ((int)UnityEngine.Terrain.activeTerrain.treeBillboardDistance);
			UnityEngine.GUILayout.Label(("Tree detail distance: " + treeDetailDistance));
			UnityEngine.Terrain.activeTerrain.treeBillboardDistance = UnityEngine.GUILayout.HorizontalSlider(UnityEngine.Terrain.activeTerrain.treeBillboardDistance, 25f, 2000f);
		}
		UnityEngine.GUILayout.Space(3);
		// Sets the active state of the Camera2 object found in Start or Load. SaveThis stores it
		// under Compass.
		this.compass.active = UnityEngine.GUILayout.Toggle(this.compass.active, "Turn off/on the minimap.");
		UnityEngine.GUILayout.Label("Turning the minimap off should increase the frame rate.");
		UnityEngine.GUILayout.EndVertical();
	}
	public virtual void VolumeControl() {
		UnityEngine.GUILayout.Label("Volume");
		// The global listener volume is stored by SaveThis and restored by Load.
		UnityEngine.AudioListener.volume = UnityEngine.GUILayout.HorizontalSlider(UnityEngine.AudioListener.volume, 0f, 1f);
	}
	/// <summary>
	/// Width and height are untyped, so the arithmetic is late-bound. The area is centred: 200x200
	/// on an 800x600 screen starts at (300, 200).
	/// </summary>
	public virtual void BeginPage(object width, object height) {
		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityEngine.Screen.width, width), 2)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityEngine.Screen.height, height), 2)), RuntimeServices.UnboxSingle(width), RuntimeServices.UnboxSingle(height)));
	}
	/// <summary>
	/// Must pair with BeginPage. The main page gets no back button.
	/// </summary>
	public virtual void EndPage() {
		UnityEngine.GUILayout.EndArea();
		if (this.currentPage != Page.Main) {
			this.ShowBackButton();
		}
	}
	public virtual bool IsBeginning() {
		var beginning = UnityEngine.Time.time < this.startTime;
		return beginning;
	}
	/// <summary>
	/// A windowed game switches to 1920x1080 full screen, while a full-screen game only clears the
	/// fullScreen flag.
	/// </summary>
	public virtual void FullScreen() {
		var isFullScreen = UnityEngine.Screen.fullScreen;
		if (isFullScreen == false) {
			UnityEngine.Screen.SetResolution(1920, 1080, true);
		}
		else {
			UnityEngine.Screen.fullScreen = false;
		}
	}
	/// <summary>
	/// Calls Die on the player's Inventory and unpauses, then broadcasts ChangeColor with Nothing.
	/// It then destroys the player and GUI objects and loads the saved scene, whose Start
	/// broadcasts Load.
	/// </summary>
	public virtual void DoLoad() {
		((Inventory)(this.gameCharacter.GetComponent(typeof(Inventory))) as Inventory).Die();
		this.UnPauseGame();
		this.BroadcastMessage("ChangeColor", "Nothing");
		UnityEngine.Object.Destroy(this.gameCharacter);
		UnityEngine.Object.Destroy(this.gui);
		UnityEngine.Application.LoadLevel(PlayerPrefs.GetString("SceneName"));
	}
	public virtual void PauseMenu() {
		this.BeginPage(200, 200);
		// Before startTime has elapsed, the resume button reads Play.
		if (UnityEngine.GUILayout.Button(!this.IsBeginning() ? "Continue" : "Play")) {
			this.UnPauseGame();
		}
		if (UnityEngine.GUILayout.Button("Options")) {
			this.currentPage = Page.Options;
		}
		if (this.showSave) {
			if (UnityEngine.GUILayout.Button("Save")) {
				// The save coroutine writes one frame later, and the confirmation text is shown
				// through PlayerLevels.SomeText.
				this.StartCoroutine_Auto(this.SaveThis());
				((PlayerLevels)(this.GetComponent(typeof(PlayerLevels))) as PlayerLevels).StartCoroutine_Auto(((PlayerLevels)(this.GetComponent(typeof(PlayerLevels))) as PlayerLevels).SomeText("\t\t\tYour game have been saved!"));
			}
			if (UnityEngine.GUILayout.Button("Load")) {
				this.DoLoad();
			}
		}
		if (UnityEngine.GUILayout.Button("Full Screen")) {
			this.FullScreen();
		}
		// Uses the same teardown as DoLoad but loads the Menu scene.
		if (UnityEngine.GUILayout.Button("Main Menu")) {
			((Inventory)(this.gameCharacter.GetComponent(typeof(Inventory))) as Inventory).Die();
			this.UnPauseGame();
			this.BroadcastMessage("ChangeColor", "Nothing");
			UnityEngine.Object.Destroy(this.gameCharacter);
			UnityEngine.Object.Destroy(this.gui);
			UnityEngine.Application.LoadLevel("Menu");
		}
		this.EndPage();
	}
	/// <summary>
	/// Resets both totals, then adds each GameObject's mesh counts.
	/// </summary>
	public virtual void GetObjectStats() {
		this.verts = 0;
		this.tris = 0;
		var obs = (GameObject[])(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)));
		foreach (var obj in obs) {
			this.GetObjectStats(obj);
		}
	}
	public virtual void GetObjectStats(object @object) {
		UnityEngine.Component[] meshFilters = null;
		var target = @object;
		var methodName = "GetComponents";
		var arguments = new object[] {
			typeof(MeshFilter)};
		var scope = typeof(UnityEngine.MonoBehaviour);
		// GetComponents is invoked late-bound on the untyped object, and the result is
		// coerced to Component[] before the typed loop.
		var components = UnityScript.Lang.UnityRuntimeServices.Invoke(target, methodName, arguments, scope);
		if (!(components is UnityEngine.Component[])) {
			components = (UnityEngine.Component[])(RuntimeServices.Coerce(components, typeof(UnityEngine.Component[])));
		}
		meshFilters = (UnityEngine.Component[])(components);
		foreach (MeshFilter meshFilter in meshFilters) {
			// The index count divided by 3 gives triangles, so 36 indices make 12 triangles.
			this.tris += ((UnityEngine.Mesh)(meshFilter.sharedMesh)).triangles.Length / 3;
			this.verts += ((UnityEngine.Mesh)(meshFilter.sharedMesh)).vertexCount;
		}
	}
	/// <summary>
	/// Save is hidden when any Car has MyOwnCar enabled, the colosseum game is on, or the boat is
	/// in use. After that, time and input stop and the main page opens.
	/// </summary>
	public virtual void PauseGame() {
		var active = true;
		showSave = true;
		var cars = (UnityEngine.GameObject[])(UnityEngine.GameObject.FindGameObjectsWithTag("Car"));
		var first = 0;
		var count = UnityScript.Lang.Extensions.get_length((Array)(cars));
		for (var i = first; i < count; ++i) {
			if (((MyOwnCar)(cars[i].GetComponent(typeof(MyOwnCar))) as MyOwnCar).enabled) {
				this.showSave = false;
			}
		}
		var playerT = UnityEngine.GameObject.Find("CollosseumTrigger");
		// The static gameOn flag is checked only when a CollosseumTrigger object exists.
		if (!(playerT == null) && CollosseumTrigger.gameOn == active) {
			this.showSave = false;
		}
		var boat = UnityEngine.GameObject.FindGameObjectWithTag("Boat");
		if (!(boat == null) && ((Boat)(boat.GetComponent(typeof(Boat))) as Boat).boatOn == active) {
			this.showSave = false;
		}
		this.PauseInGa();
		Pausee.PauseOn = true;
		UnityEngine.AudioListener.pause = true;
		if (RuntimeServices.ToBool(this.pauseFilter)) {
			RuntimeServices.SetProperty(this.pauseFilter, "enabled", true);
		}
		this.currentPage = Page.Main;
	}
	/// <summary>
	/// Clears the pause flags and the page. Time, mouse look and cursor lock return only when
	/// Talk's static showChat is false, so an open chat keeps the game frozen.
	/// </summary>
	public virtual void UnPauseGame() {
		Pausee.PauseOn = false;
		UnityEngine.AudioListener.pause = false;
		if (RuntimeServices.ToBool(this.pauseFilter)) {
			RuntimeServices.SetProperty(this.pauseFilter, "enabled", false);
		}
		this.currentPage = Page.None;
		// start is activated only when resuming before startTime has elapsed.
		if (this.IsBeginning() && !(this.start == null)) {
			this.start.active = true;
		}
		if (!(RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(typeof(Talk), "showChat")))) {
			this.UnPauseInGa();
		}
	}
	/// <summary>
	/// Paused means timeScale is exactly zero, regardless of PauseOn.
	/// </summary>
	public virtual bool IsGamePaused() {
		var paused = UnityEngine.Time.timeScale == 0.0;
		return paused;
	}
	/// <summary>
	/// On an application pause event, audio stays paused if the game is paused.
	/// </summary>
	public virtual void OnApplicationPause(bool pause) {
		if (this.IsGamePaused()) {
			UnityEngine.AudioListener.pause = true;
		}
	}
	/// <summary>
	/// Does nothing while the player is dead. Otherwise it saves the time scale, stops time,
	/// disables both MouseLook components and frees the cursor.
	/// </summary>
	public virtual void PauseInGa() {
		if (!(PlayerHealth.dead)) {
			this.savedTimeScale = UnityEngine.Time.timeScale;
			UnityEngine.Time.timeScale = 0.0f;
			((MouseLook)(this.mouseLook.GetComponent(typeof(MouseLook))) as MouseLook).enabled = false;
			((MouseLook)(this.mouseLook2.GetComponent(typeof(MouseLook))) as MouseLook).enabled = false;
			UnityEngine.Screen.lockCursor = false;
		}
	}
	public virtual void UnPauseInGa() {
		// A game paused at 0.5 resumes at 0.5.
		UnityEngine.Time.timeScale = this.savedTimeScale;
		// Here showSave is recomputed from the cars only.
		showSave = true;
		var cars = (UnityEngine.GameObject[])(UnityEngine.GameObject.FindGameObjectsWithTag("Car"));
		var first = 0;
		var count = UnityScript.Lang.Extensions.get_length((Array)(cars));
		for (var i = first; i < count; ++i) {
			if (((MyOwnCar)(cars[i].GetComponent(typeof(MyOwnCar))) as MyOwnCar).enabled) {
				this.showSave = false;
			}
		}
		((MouseLook)(this.mouseLook.GetComponent(typeof(MouseLook))) as MouseLook).enabled = true;
		((MouseLook)(this.mouseLook2.GetComponent(typeof(MouseLook))) as MouseLook).enabled = true;
		// Controls-tab values are applied here: X goes to the first MouseLook and Y to the second.
		this.mouseLook.normalSX = this.sensitivityX;
		this.mouseLook2.normalSY = this.sensitivityY;
		this.mouseLook.sensitivityX = this.mouseLook.normalSX;
		this.mouseLook2.sensitivityY = this.mouseLook2.normalSY;
		UnityEngine.Screen.lockCursor = true;
	}
	/// <summary>
	/// Waits one frame, then writes the scene name, volume, minimap state and this object's
	/// position. It then broadcasts Save to _GameTime, when that object exists, and to this
	/// object's hierarchy so other components store their own data.
	/// </summary>
	public virtual IEnumerator SaveThis() {
		yield return null;
		PlayerPrefs.SetString("SceneName", UnityEngine.Application.loadedLevelName);
		PlayerPrefs.SetFloat("Volume", UnityEngine.AudioListener.volume);
		PlayerPrefsX.SetBool("Compass", this.compass.active);
		PlayerPrefs.SetFloat("PlayerPosX", this.gameObject.transform.position.x);
		PlayerPrefs.SetFloat("PlayerPosY", this.gameObject.transform.position.y);
		PlayerPrefs.SetFloat("PlayerPosZ", this.gameObject.transform.position.z);
		var GameManager = UnityEngine.GameObject.Find("_GameTime");
		if (!(GameManager == null)) {
			GameManager.BroadcastMessage("Save");
		}
		this.BroadcastMessage("Save");
	}
	/// <summary>
	/// Restores position and volume at once, then after one frame finds Camera2 again and restores
	/// its active state. Missing keys read as 0, which puts the player at the origin.
	/// </summary>
	public virtual IEnumerator Load() {
		this.gameObject.transform.position = new UnityEngine.Vector3(PlayerPrefs.GetFloat("PlayerPosX"), PlayerPrefs.GetFloat("PlayerPosY"), PlayerPrefs.GetFloat("PlayerPosZ"));
		UnityEngine.AudioListener.volume = PlayerPrefs.GetFloat("Volume");
		yield return null;
		this.compass = UnityEngine.GameObject.FindGameObjectWithTag("Camera2");
		this.compass.active = PlayerPrefsX.GetBool("Compass");
	}
	/// <summary>
	/// Writes a first save one frame after Start, so a later DoLoad finds SceneName.
	/// </summary>
	public virtual IEnumerator NewSave() {
		yield return null;
		this.StartCoroutine_Auto(this.SaveThis());
	}
	public virtual void Main() {
		// Torch checks start after 0.5 seconds and repeat every 3.
		this.InvokeRepeating("CheckTorches", 0.5f, 3);
	}
}
