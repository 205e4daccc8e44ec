/*
 * Lets the player use a bed they are looking at. FindInfo supplies the prompt text. DoSomething
 * runs when the player uses the bed and does one of two things: if building material is held, it
 * hands off to this object's OneObject; otherwise, in the Main level only, it puts the player to
 * sleep at the bed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Bed : MonoBehaviour
{
	public string infoText;
	public Transform sleepPos;
	
	public virtual void Start ()
	{
		// A copy parented under the MainCam object turns itself off.
		if (transform.parent == GameObject.FindGameObjectWithTag("MainCam").transform)
			enabled = false;
	}
	
	public virtual void FindInfo ()
	{
		CameraFindObjects.tekst = infoText;
	}

	public virtual IEnumerator DoSomething ()
	{
		// When the held weapon type is building material, OneObject is woken and does the work one
		// frame later.
		if ((GameObject.FindGameObjectWithTag("MainCam").GetComponent(typeof(PlayerWeapons)) as PlayerWeapons).WeaponType == WeaponTyper.BuildingMaterial)
		{
			yield return null;
			(GetComponent(typeof(OneObject)) as OneObject).sleeping = false;
			(GetComponent(typeof(OneObject)) as OneObject).DoSomething();
		}
		else if (Application.loadedLevelName == "Main")
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			yield return null;
			player.transform.position = transform.position;
			// Moves the player onto the bed and then 0.3 lower, so a bed at y 2.0 leaves the
			// player at y 1.7.
			float loweredY = player.transform.position.y - 0.3f;
			Vector3 position = player.transform.position;
			position.y = loweredY;
			player.transform.position = position;
			(player.GetComponent(typeof(FPSWalker)) as FPSWalker).enabled = false;
			(player.GetComponent(typeof(CameraFindObjects)) as CameraFindObjects).enabled = false;
			if (GameObject.Find("infoName") != null)
				UnityEngine.Object.Destroy(GameObject.Find("infoName"));
			(player.GetComponent(typeof(PlayerSleep)) as PlayerSleep).enabled = true;
		}
	}
}
