/*
 * Tracks five skills (run, jump, recoil, hip fire, health), each with a progress counter and a
 * static level capped at 100. Each event adds progress, and when it reaches the level times
 * levelMultiplier (divided by 1.5 for hip fire and 2 for jump and health), the level rises by one.
 * Progress then resets to zero, a two-second message shows, and the matching weapon, walker or
 * health script is notified. Run progress is added elsewhere and only checked each frame in
 * Update. Save and Load keep the levels in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerLevels : MonoBehaviour  {
		
	private GameObject PrivateLevelUp;
	public GUIText LevelUp;
	public int hipFireProgress;
	public float jumpProgress;
	public static float runProgress;
	public float rekylProgress;
	public static float healthProgress;

	public static float hipFireLevel = 1;
	public static float jumpLevel = 1;
	public static float runLevel = 1;
	public static float rekylLevel = 1;
	public static float healthLevel = 1;
	
	public object walkerGet;

	public float runSeeLevel;
	public float jumpSeeLevel;
	public float hipSeeLevel;
	public float rekylSeeLevel;
	public float healthSeeLevel;

	/// <summary>
	/// Thresholds at level 20: run and recoil need 5 events, hip fire 3.33 (so 4), jump and health
	/// 2.5 (so 3); at level 1 a single event is enough.
	/// </summary>
	public float levelMultiplier = 0.25f;

	public virtual void Start (){

		walkerGet = (FPSWalker)GetComponent(typeof(FPSWalker));


		PrivateLevelUp = GameObject.Find ("LevelUp");
		LevelUp = (GUIText)PrivateLevelUp.GetComponent (typeof(GUIText));
		}

	public virtual void Update () {

		// runProgress is static and increased by other scripts; this is the only place it is
		// checked.
		if (runProgress >= runLevel * levelMultiplier && runLevel < 100){
			runLevel=runLevel + 1;
			runProgress=0;
			StartCoroutine (LevelUpText("Run",(int)runLevel));
			((FPSWalker)walkerGet).RunLevelUp();
		}

	}

	public virtual void Rekyl(){

		rekylProgress += 1;

		if (rekylProgress >= rekylLevel * levelMultiplier && rekylLevel < 100){
			rekylLevel=rekylLevel + 1;
			rekylProgress=0;
			StartCoroutine (LevelUpText("Recoil",(int)rekylLevel));

			GameObject activeGun;
			// The upgrade goes to whichever object currently carries the "Gun" tag.
			activeGun = GameObject.FindGameObjectWithTag("Gun");
			
			OneWeapon levelup = (OneWeapon)activeGun.GetComponent(typeof(OneWeapon)); 
			levelup.RekylLevelUp();
		}


	}
	public virtual void HipFire(){
		
		hipFireProgress ++;
		
		if (hipFireProgress >= hipFireLevel * levelMultiplier / 1.5f && hipFireLevel < 100){
			hipFireLevel=hipFireLevel +1;
			hipFireProgress=0;
			StartCoroutine (LevelUpText("Hipfire",(int)hipFireLevel));

			GameObject activeGun;
			activeGun = GameObject.FindGameObjectWithTag("Gun");
			
			OneWeapon levelup = (OneWeapon)activeGun.GetComponent(typeof(OneWeapon)); 
			levelup.HipFireLevelUp();
		}
		
		
	}

	public virtual void Jump(){
		
		jumpProgress += 1 ;
		
		if ( jumpProgress >= jumpLevel * levelMultiplier / 2 && jumpLevel < 100) {
			jumpLevel = jumpLevel + 1;
			jumpProgress = 0;
			StartCoroutine (LevelUpText("Jump",(int)jumpLevel));

			((FPSWalker)walkerGet).JumpLevelUp();
		}
		
	}
	
	public virtual void Health (){
		healthProgress++;
		if (healthProgress >= healthLevel * levelMultiplier / 2 && healthLevel < 100){
			healthLevel++;
			healthProgress = 0;
			StartCoroutine(LevelUpText("Health",(int)healthLevel));
			PlayerHealth healthScript = (PlayerHealth)GetComponent(typeof(PlayerHealth)); 
			healthScript.HealthLevelUp();
		}
	}

	/// <summary>
	/// A second message can be cleared early when an earlier call's two-second wait ends.
	/// </summary>
	public virtual IEnumerator LevelUpText(string LevelName , int LevelNumber){
			LevelUp.text = LevelName + " = Level " + LevelNumber;
			yield return new WaitForSeconds(2);	
			LevelUp.text = null;
	}

	/// <summary>
	/// Moves the label to x 130 while the message shows, then back to 30.
	/// </summary>
	public virtual IEnumerator SomeText(string whatToSay){

		LevelUp.text = whatToSay;		
		
		Vector2 offset = LevelUp.pixelOffset;
		offset.x = 130;
		LevelUp.pixelOffset = offset;

		yield return new WaitForSeconds(2);
		
		offset = LevelUp.pixelOffset;
		offset.x = 30;
		LevelUp.pixelOffset = offset;

		LevelUp.text = null;
		
	}

	public virtual void Save(){
		PlayerPrefs.SetInt("RunLevel" , (int)runLevel);
		PlayerPrefs.SetInt("JumpLevel" , (int)jumpLevel);
		PlayerPrefs.SetInt("RekylLevel" , (int)rekylLevel);
		PlayerPrefs.SetInt("HipLevel" , (int)hipFireLevel);
		PlayerPrefs.SetInt("HealthLevel" , (int)healthLevel);
	}
	
	public virtual void Load(){
		runLevel = PlayerPrefs.GetInt("RunLevel");
		jumpLevel = PlayerPrefs.GetInt("JumpLevel");
		rekylLevel = PlayerPrefs.GetInt("RekylLevel");
		hipFireLevel = PlayerPrefs.GetInt("HipLevel");
		healthLevel = PlayerPrefs.GetInt("HealthLevel");
		// Load also sets PlayerHealth.maxHealth to match, because PlayerHealth saves only current
		// health.
		PlayerHealth.maxHealth = (int)(100 + healthLevel);
	}
}
