/*
 * While the bed is in use, shows prompts and reads keys unless the game is paused or the inventory
 * is open. F moves DayNight time forward by sleepHours hours, sets the skybox blend and sun
 * intensity for the new time, and heals 10 per hour up to maxHealth. W and S change the hours
 * within 1 to 23. E turns movement back on, steps the player off the bed, saves through Pausee and
 * disables this script.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSleep : MonoBehaviour  {
	
	public int sleepHours = 8;
	
	public virtual void OnGUI() {
		if (!Pausee.PauseOn && !Inventory.InventoryOn){
			GUI.Label(new Rect(Screen.width / 2 - 80, 5, 160, 30), "Press F to sleep " + sleepHours + " hours!");
			GUI.Label(new Rect(Screen.width / 2 - 110, 25, 220, 30), "Press W and S to change sleep time!");
			GUI.Label(new Rect(Screen.width / 2 - 75, 45, 150, 30), "Press E to exit the bed!");
		}
	}
	
	public virtual void Update() {
		if (!Pausee.PauseOn && !Inventory.InventoryOn){
			if (Input.GetKeyDown(KeyCode.F)){
				DayNight dayNight = (DayNight)GameObject.Find("_GameTime").GetComponent(typeof(DayNight));
				int dayLength = (int)dayNight.dayCycleInSeconds;
				// Integer division: a 1200-second day gives 50 seconds per hour.
				int hourLength = dayLength / 24;
				
				if (dayNight.timeOfDay + hourLength * sleepHours <= dayLength){
					dayNight.timeOfDay = dayNight.timeOfDay + hourLength * sleepHours;
				}
				else {
					// Adding sleepHours hours past the day's end equals subtracting the other
					// hours: time 1000, day 1200, 8 hours gives 1000 - 50*16 = 200, and a day is
					// counted.
					dayNight.timeOfDay = dayNight.timeOfDay - hourLength * (24 - sleepHours);
					Inventory.daysPassed++;
				}
				
				Light sunLight = (Light)dayNight.Sun.GetComponent(typeof(Light));
				
				// Four bands: night, full day, a 40-second dawn ramp and a 40-second dusk ramp,
				// the ramps scaling blend and intensity from time past sunrise or sunset.
				if (dayNight.timeOfDay <= dayNight.sunRise || dayNight.timeOfDay >= dayNight.sunSet + 40){
					RenderSettings.skybox.SetFloat("_Blend", 0);
					sunLight.intensity = 0;
				}
				else if (dayNight.timeOfDay >= dayNight.sunRise + 40 && dayNight.timeOfDay <= dayNight.sunSet){
					RenderSettings.skybox.SetFloat("_Blend", 1);
					sunLight.intensity = 0.5f;
				}
				else if (dayNight.timeOfDay > dayNight.sunRise && dayNight.timeOfDay < dayNight.sunRise + 40){
					dayNight.temp = (dayNight.timeOfDay - dayNight.sunRise) / dayNight.dayCycleInSeconds * dayNight.skyboxBlendModifier;
					sunLight.intensity = dayNight.temp * 0.5f;
					RenderSettings.skybox.SetFloat("_Blend", dayNight.temp);
				}
				else {
					dayNight.temp = (dayNight.timeOfDay - dayNight.sunSet) / dayNight.dayCycleInSeconds * dayNight.skyboxBlendModifier;
					dayNight.temp = 1 - dayNight.temp;
					sunLight.intensity = dayNight.temp * 0.5f;
					RenderSettings.skybox.SetFloat("_Blend", dayNight.temp);
				}
				
				// Eight hours heal 80 points, then clamped to maxHealth.
				PlayerHealth.Health += 10 * sleepHours;
				if (PlayerHealth.Health > PlayerHealth.maxHealth){
					PlayerHealth.Health = PlayerHealth.maxHealth;
				}
			}
			else if (Input.GetKeyDown(KeyCode.E)){
				((FPSWalker)GetComponent(typeof(FPSWalker))).enabled = true;
				((CameraFindObjects)GetComponent(typeof(CameraFindObjects))).enabled = true;
				
				// Steps the player up and to one side of the bed before walking is enabled.
				Vector3 position = transform.position;
				position.y = position.y + 1;
				position.x = position.x - 1.5f;
				position.z = position.z + 1.5f;
				transform.position = position;
				
				Pausee pause = (Pausee)GetComponent(typeof(Pausee));
				pause.StartCoroutine(pause.SaveThis());
				enabled = false;
			}
			else if (Input.GetKeyDown(KeyCode.W)){
				// With S requiring at least 2, sleepHours stays between 1 and 23.
				if (sleepHours < 23){
					sleepHours++;
				}
			}
			else if (Input.GetKeyDown(KeyCode.S) && sleepHours >= 2){
				sleepHours--;
			}
		}
	}
}
