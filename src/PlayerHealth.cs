/*
 * Keeps the player's hit points in static fields that other scripts also read and write, and draws
 * a health label and a bar whose width follows Health over maxHealth. Start finds the tagged GUI
 * objects and sizes them from the screen, and DoRes repeats that sizing. RemoveHealth applies
 * damage, reduced by a helmet's percentage, and also feeds health progress to PlayerLevels. It
 * then either starts Die or shows a full-screen hurt overlay that Update fades out. Die strips the
 * player's control components, turns the body into a physics capsule, waits five seconds and loads
 * the Menu level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerHealth : MonoBehaviour  {
	
	/// <summary>
	/// Static, so PlayerSleep, PlayerLevels and every instance share these values; Health is not
	/// floored at zero here.
	/// </summary>
	public static int Health = 100;
	public static int maxHealth = 100;

	private Inventory inventory;

	public static float defence;
	
	/// <summary>
	/// Cleared in Start and set in Die; while true, Update, RemoveHealth and HealthLevelUp do
	/// nothing.
	/// </summary>
	public static bool dead;

	public GUITexture skadaTexture;
	public float textureHeight;
	public GUITexture GuiTexture;
	public GUIText Gui;
	public GameObject AllGui;
	public GameObject gameCharacter;
	/// <summary>
	/// Opacity of the hurt overlay: DisplayHurtTexture sets it to 0.5 and Update lowers it while
	/// skadaOn is true.
	/// </summary>
	public float _alpha;
	public bool skadaOn;


	public GUITexture backgroundUI;

	
	public virtual void Start () {
		
		
		backgroundUI = (GUITexture)GameObject.Find("Health UI").GetComponent(typeof(GUITexture));
		
		Rect backgroundInset = backgroundUI.pixelInset;
		
		// Insets are measured from the screen centre, so this pins the panel to the top-left
		// corner; at 1920x1080 it is about 541 wide and 144 high, with x -960 and y 540-144=396.
		backgroundInset.height = Screen.height / 7.5f;
		
		backgroundInset.width = (Screen.width / 3.55f);
		
		backgroundInset.x = -(Screen.width / 2);
		
		backgroundInset.y = (Screen.height / 2 - backgroundInset.height);
		
		backgroundUI.pixelInset = backgroundInset;
		
		dead = false;
		skadaTexture = GameObject.FindGameObjectWithTag("Skada").guiTexture;
		Rect skadaInset = skadaTexture.pixelInset;
		// The overlay covers the whole screen with one extra pixel on every side.
		skadaInset.x = -(Screen.width / 2) - 1;
		skadaInset.y = -(Screen.height / 2) - 1;
		skadaInset.width = Screen.width + 2;
		skadaInset.height = Screen.height + 2;
		skadaTexture.pixelInset = skadaInset;
		skadaTexture.enabled = false;

		GuiTexture = GameObject.FindGameObjectWithTag("HealthTex").guiTexture;
		Gui = GameObject.FindGameObjectWithTag("Health").guiText;

		Vector2 guiOffset = Gui.pixelOffset;
		// At 1920x1080 the label sits at x ≈ -936.6 and y = 540 - 9 = 531, because both divisions
		// on that line are integer divisions.
		guiOffset.x = -Screen.width / 2.05f;

		guiOffset.y = Screen.height / 2 - Screen.height / 120;
		Gui.pixelOffset = guiOffset;

		gameCharacter = GameObject.Find("AAPlayer");

		inventory = (Inventory)this.GetComponent(typeof(Inventory));

		// This is integer division, so at 1080 pixels high the value is 54.
		textureHeight = Screen.height / 20;
		

	}
	
	/// <summary>
	/// Rebuilds the same layout as Start for the current screen size and hides the overlay; it
	/// relies on Start having already filled the references.
	/// </summary>
	public virtual void DoRes(){
		
		Rect backgroundInset = backgroundUI.pixelInset;
		
		backgroundInset.height = Screen.height / 7.5f;
		
		backgroundInset.width = (Screen.width / 3.55f);
		
		backgroundInset.x = -(Screen.width / 2);
		
		backgroundInset.y = (Screen.height / 2 - backgroundInset.height);
		
		backgroundUI.pixelInset = backgroundInset;
		
		Rect skadaInset = skadaTexture.pixelInset;
		skadaInset.x = -(Screen.width / 2) - 1;
		skadaInset.y = -(Screen.height / 2) - 1;
		skadaInset.width = Screen.width + 2;
		skadaInset.height = Screen.height + 2;
		skadaTexture.pixelInset = skadaInset;
		skadaTexture.enabled = false;

		Vector2 guiOffset = Gui.pixelOffset;
		guiOffset.x = -Screen.width / 2.05f;
		
		guiOffset.y = Screen.height / 2 - Screen.height / 120;
		Gui.pixelOffset = guiOffset;

		textureHeight = Screen.height / 20;
	}

	public virtual void Update (){

		if (!dead){
			Gui.text = "Health: " + Health;
			// The width is Screen.width/4*Health/maxHealth in integer order, so at 1920 wide with
			// 50 of 100 health it is 480*50/100 = 240.
			GuiTexture.pixelInset = new Rect(-(Screen.width / 2) + Screen.width / 80, Screen.height / 2  - textureHeight * 2, Screen.width / 4 * Health / maxHealth, textureHeight);

			if (Inventory.InventoryOn){
				Gui.enabled = false;
				GuiTexture.enabled = false;
			}
			else {
				Gui.enabled = true;
				GuiTexture.enabled = true;
			}

			if (skadaOn){

				// Each frame moves alpha a deltaTime fraction toward zero, which gives a slowing
				// fade; below 0.05 the overlay is switched off and fading stops.
				_alpha = Mathf.Lerp(_alpha , 0f, Time.deltaTime);
				skadaTexture.color = new Color(0.5f , 0.5f, 0.5f, _alpha);
				if (_alpha < 0.05f) {
					skadaTexture.enabled = false;
					skadaOn = false;
				}
			}

			// If something has disabled the background, every GUI reference is found again, the
			// background is re-laid out and the health widgets are shown again.
			if (!backgroundUI.enabled && !dead){
				
				backgroundUI = (GUITexture)GameObject.Find("Health UI").GetComponent(typeof(GUITexture));
				
				backgroundUI.enabled = true;
				
				Rect backgroundInset = backgroundUI.pixelInset;
				
				backgroundInset.height = (Screen.height / 7.5f);
				
				backgroundInset.width = (Screen.width / 3.55f);
				
				backgroundInset.x = -(Screen.width / 2);
				
				backgroundInset.y = (Screen.height / 2 - backgroundInset.height);
				
				backgroundUI.pixelInset = backgroundInset;

				skadaTexture = GameObject.FindGameObjectWithTag("Skada").guiTexture;

				GuiTexture = GameObject.FindGameObjectWithTag("HealthTex").guiTexture;
				Gui = GameObject.FindGameObjectWithTag("Health").guiText;
				
				skadaTexture.enabled = false;
				
				GuiTexture.enabled = true;
				Gui.enabled = true;
			
			
		}
		
	}
	
	}

	public virtual void RemoveHealth (int damage){
		if (!dead){
			
			// Every hit advances the health skill first; that may call HealthLevelUp before this
			// hit's damage is subtracted.
			PlayerLevels buffer = (PlayerLevels)GetComponent(typeof(PlayerLevels)); 
			buffer.Health();
			
			if (Inventory.helmet != null){
				float helmetEffect = Inventory.helmet.effect;
				// The helmet removes its effect as a percentage, rounded: 20 damage with effect 25
				// becomes 20 - 5 = 15.
				Health = (int)(Health - Mathf.Round(damage - damage * (helmetEffect / 100))); 
			}
			else {
				Health -= damage;
			}
			
			if (Health <= 0 && !dead){
				StartCoroutine(Die());
			}
			else {
				StartCoroutine(DisplayHurtTexture());
			}
		}
	}

	/// <summary>
	/// Shows the overlay at half alpha and keeps skadaOn false for two seconds so Update does not
	/// fade it yet; each new hit starts this over.
	/// </summary>
	public virtual IEnumerator DisplayHurtTexture() {
		_alpha = 0.5f;
		skadaTexture.color = new Color(0.5f , 0.5f, 0.5f, 0.5f);
		skadaOn = false;
		skadaTexture.enabled = true;
		yield return new WaitForSeconds(2);
		skadaOn = true;
	}
	
	public virtual void AddHealth(int effect){
		// Healing is capped at maxHealth: at 90 of 100, an effect of 25 adds only 10.
		if (maxHealth - Health >= effect){
			Health += effect;
		}
		else {
			Health += maxHealth - Health;
		}
	}

	/// <summary>
	/// maxHealth becomes 100 plus healthLevel; a player at full health is refilled to the new
	/// maximum, otherwise Health gains 1 point.
	/// </summary>
	public virtual void HealthLevelUp(){
		if (!dead){
		if (maxHealth == Health){
			maxHealth = (int)(100 + PlayerLevels.healthLevel);
			Health = maxHealth;
		}
		else {
			maxHealth = (int)(100 + PlayerLevels.healthLevel);
			Health += 1;
		}
		}
	}

	public virtual IEnumerator Die(){

		
		// Set first so that hits arriving during the five-second wait are ignored; inventory.Die
		// runs before the Inventory component is destroyed.
		dead = true;

		inventory.Die();
		this.transform.tag = "Untagged";
		
		Object.Destroy((MouseLook)GetComponent(typeof(MouseLook)));
		
		Object.Destroy((FPSWalker)GetComponent(typeof(FPSWalker)));
		
		Object.Destroy((CharacterController)GetComponent(typeof(CharacterController)));
		
		Object.Destroy((Inventory)GetComponent(typeof(Inventory)));
		
		Object.Destroy((Looting)GetComponent(typeof(Looting)));

		Object.Destroy((PlayerLevels)GetComponent(typeof(PlayerLevels)));

		Object.Destroy((WalkSound)GetComponent(typeof(WalkSound)));

		Object.Destroy((PlayerDrown)GetComponent(typeof(PlayerDrown)));

		Object.Destroy((CameraFindObjects)GetComponent(typeof(CameraFindObjects)));

		Object.Destroy((CrossHair)GetComponent(typeof(CrossHair)));

		Object.Destroy(GetComponent("Compass"));

		Object.Destroy((Shopping)GetComponent(typeof(Shopping)));

		Object.Destroy(GameObject.FindGameObjectWithTag("AllGUI"));
		
		Object.Destroy((MouseLook)GameObject.FindGameObjectWithTag("MainCam").GetComponent(typeof(MouseLook)));

		((Camera)GameObject.Find("MainCam").GetComponent(typeof(Camera))).fieldOfView = 65;
		
		// With the controller removed, the added capsule and rigidbody let the body fall under
		// physics.
		gameObject.AddComponent(typeof(CapsuleCollider));

		((CapsuleCollider)GetComponent(typeof(CapsuleCollider))).height = 2;

		gameObject.AddComponent(typeof(Rigidbody));

		yield return new WaitForSeconds(5F);

		// The tag stays "Untagged" during the wait and goes back to "Player" only just before the
		// character is destroyed and the menu loads.
		this.transform.tag = "Player";

		yield return null;

		Object.Destroy(gameCharacter);

		Object.Destroy(GameObject.Find("GUI"));

		CollosseumTrigger.gameOn = false;
		
		Application.LoadLevel("Menu");
	
	}

	public virtual void Save(){
		// Only current Health is stored; maxHealth is rebuilt from healthLevel in
		// PlayerLevels.Load.
		PlayerPrefs.SetInt("Health" ,Health);
	}

	public virtual void Load(){
		// PlayerPrefs.GetInt returns 0 when the key is absent.
		Health = PlayerPrefs.GetInt("Health");
	}
	
	public virtual void NewSave(){
		
		// Restores full health at the current health level, as for a fresh save.
		maxHealth = (int)PlayerLevels.healthLevel + 100;
		Health = maxHealth;
	}
}
