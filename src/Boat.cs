/*
 * Ends the game by boat. The first use saves through Pausee, seats the player on the boat and
 * plays its animation. The Menu level loads 29 seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Boat : MonoBehaviour
{
	public Transform player;
	public bool boatOn;

	public virtual void Start ()
	{
		boatOn = false;
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public virtual IEnumerator DoSomething ()
	{
		// boatOn lets this sequence run only once, and FindInfo then shows a blank prompt.
		if (!boatOn)
		{
			(player.GetComponent(typeof(Pausee)) as Pausee).StartCoroutine((player.GetComponent(typeof(Pausee)) as Pausee).SaveThis());
			yield return null;
			boatOn = true;
			// Parenting makes the player move with the boat while it animates, at the local offset
			// set below.
			player.parent = transform;
			(player.GetComponent(typeof(FPSWalker)) as FPSWalker).enabled = false;
			player.localPosition = new Vector3(1.5f, 0.4f, 0.15f);
			animation.Play();
			CameraFindObjects.tekst = string.Empty;
			yield return new WaitForSeconds(29);
			// The same teardown as the pause menu's Main Menu.
			(player.GetComponent(typeof(Inventory)) as Inventory).Die();
			Destroy(player.gameObject);
			Destroy(GameObject.FindGameObjectWithTag("AllGUI"));
			Application.LoadLevel("Menu");
		}
	}
	
	public virtual void FindInfo ()
	{
		if (!boatOn)
			CameraFindObjects.tekst = "Leave the island!";
		else
			CameraFindObjects.tekst = string.Empty;
	}
}
