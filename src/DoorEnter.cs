/*
 * Runs a door that loads another scene when the player uses it. FindInfo sets the prompt in
 * CameraFindObjects.tekst, and the prompt depends on whether the required key is in
 * Inventory.InvItems. DoSomething runs the same key check. It then keeps the player and the GUI
 * across the scene load, broadcasts Save, starts the loading screen, waits half a second and loads
 * levelOpen. Last, it moves the player to spawn and starts Pausee.SaveThis.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DoorEnter : MonoBehaviour
{
	private Transform gui;
	private Transform gameCharacter;
	public Vector3 spawn = new Vector3(47f, 1f, 48f);
	public string Tekst = "Enter door";
	public string levelOpen;
	public bool needKey;
	public string keyName;

	public virtual IEnumerator Start()
	{
		yield return null;
		// Start waits one frame before these tag lookups, so DoSomething needs Start to have got
		// that far or both fields are still null.
		gui = GameObject.FindGameObjectWithTag("AllGUI").transform;
		gameCharacter = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public virtual void FindInfo()
	{
		if (needKey == false)
		{
			CameraFindObjects.tekst = Tekst;
		}
		else
		{
			for (int i = 0; i < Inventory.InvItems.length; i++)
			{
				// Matches a key by item name, so keyName must equal the inventory item's name
				// exactly.
				if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Inventory.InvItems[i], "name"), keyName))
				{
					CameraFindObjects.tekst = Tekst;
					return;
				}
			}
			CameraFindObjects.tekst = "You need a key to open this door";
		}
	}

	public virtual IEnumerator DoSomething()
	{
		// A door with an empty levelOpen only shows its prompt; using it does nothing.
		if (levelOpen != string.Empty)
		{
			if (needKey)
			{
				bool canOpen = false;
				for (int i = 0; i < Inventory.InvItems.length; i++)
				{
					if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Inventory.InvItems[i], "name"), keyName))
					{
						canOpen = true;
						break;
					}
				}
				if (!canOpen)
				{
					yield break;
				}
			}
			GameObject.DontDestroyOnLoad(gameCharacter);
			GameObject.DontDestroyOnLoad(gui);
			if (GameObject.Find("infoName") != null)
			{
				UnityEngine.Object.Destroy(GameObject.Find("infoName"));
			}
			GameObject GameManager = GameObject.Find("_GameTime");
			if (GameManager != null)
			{
				GameManager.BroadcastMessage("Save");
			}
			GameObject loading = GameObject.FindGameObjectWithTag("Loading");
			((Loading)loading.GetComponent(typeof(Loading))).StartCoroutine_Auto(((Loading)loading.GetComponent(typeof(Loading))).Load());
			CameraFindObjects.tekstTrue = false;
			yield return new WaitForSeconds(0.5f);
			Application.LoadLevel(levelOpen);
			// The player survives the scene change through the DontDestroyOnLoad call above, so
			// this position carries into the new level.
			gameCharacter.transform.position = spawn;
			((Pausee)gameCharacter.GetComponent(typeof(Pausee))).StartCoroutine_Auto(((Pausee)gameCharacter.GetComponent(typeof(Pausee))).SaveThis());
		}
	}

	public virtual void Main()
	{
	}
}
