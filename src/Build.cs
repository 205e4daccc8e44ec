/*
 * Places building cubes where the camera points. Update runs only while no pause, inventory, Talk
 * or Quests screen is open. On Fire1 with building material left it starts AddCube; otherwise the
 * L key or middle mouse button toggles the cube size. AddCube spawns a Cube resource, snaps it to
 * whole units along a camera ray, and then spends one building material, creating the inventory
 * entry if there is none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Build : MonoBehaviour
{
	private Transform mainCam;
	private Transform fps;
	public float cubeSize;
	public int range;
	public Vector3 pos;
	public Vector3 rot;
	public Vector3 placeRotation;
	public float halfHeight;
	
	public Build ()
	{
		cubeSize = 1f;
		range = 50;
		pos = new Vector3(1.2f, -0.7f, 1.5f);
	}
	
	public virtual void Start ()
	{
		fps = GameObject.FindGameObjectWithTag("Player").transform;
		mainCam = GameObject.FindGameObjectWithTag("MainCam").transform;
		if (transform.parent != mainCam)
			enabled = false;
		transform.localPosition = pos;
		transform.localEulerAngles = rot;
		cubeSize = 1f;
	}

	public virtual void Update ()
	{
		if (!Pausee.PauseOn && !Inventory.InventoryOn && !(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Talk)) as Talk).enabled && !(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Quests)) as Quests).enabled)
		{
			if (Input.GetButtonDown("Fire1"))
			{
				// At least one stack is needed, so a missing or empty entry places nothing.
				if (Inventory.buildingMaterial != null && Inventory.buildingMaterial.stacks >= 1)
					StartCoroutine(AddCube());
			}
			else if ((GetComponent(typeof(OneObject)) as OneObject).fakeItem.type == "Building Cube")
				if (Input.GetKeyDown(KeyCode.L) || Input.GetKeyDown(KeyCode.Mouse2))
					if (! (cubeSize <= 0.5f))
					{
						// The size toggles between 1 and 0.5. From 1 it halves to 0.5, and from
						// 0.5 or less it doubles back, with the held model's scale following.
						cubeSize /= 2;
						transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
					}
					else
					{
						cubeSize *= 2;
						transform.localScale = new Vector3(1f, 1f, 1f);
					}
		}
	}
	
	public virtual IEnumerator AddCube ()
	{
		Item item = new Item();
		GameObject cubePlace;
		RaycastHit hit;
		cubePlace = (UnityEngine.Object.Instantiate(Resources.Load("Cube")) as GameObject);
		cubePlace.name = "Cube";
		cubePlace.transform.localScale = new Vector3(cubeSize, cubeSize, cubeSize);
		cubePlace.transform.parent = transform.parent;
		cubePlace.AddComponent(typeof(CubeCast));
		Ray ray = new Ray(mainCam.position, mainCam.forward);
		// On a miss no building material is spent.
		if (Physics.Raycast(ray, out hit, range))
		{
			// Example: a hit at (3.4, 2.6, -1.7) with halfHeight 0.5 gives (3, 2.1, -2), and
			// rounding again on the next line gives (3, 2, -2).
			cubePlace.transform.position = new Vector3(Mathf.Round(hit.point.x), hit.point.y - halfHeight, Mathf.Round(hit.point.z));
			cubePlace.transform.position = new Vector3(Mathf.Round(cubePlace.transform.position.x), Mathf.Round(cubePlace.transform.position.y), Mathf.Round(cubePlace.transform.position.z));
			
			// After waiting two frames the cube is turned and lowered by halfHeight again, so y 2
			// becomes 1.5.
			yield return 0;
			cubePlace.transform.localEulerAngles = placeRotation;
			yield return null;
			
			cubePlace.transform.position = cubePlace.transform.position - new Vector3(0, halfHeight, 0);
			// The collider is enabled only after the cube has its final position and rotation.
			cubePlace.collider.enabled = true;
			(cubePlace.GetComponent(typeof(OneObject)) as OneObject).sleeping = false;
			
			if (Inventory.buildingMaterial == null)
			{
				// With no building material entry, this object's fakeItem becomes a one-stack
				// entry and is added to the inventory list.
				item = (GetComponent(typeof(OneObject)) as OneObject).fakeItem;
				item.texture = (Resources.Load("BuildingCube") as Texture2D);
				item.name = "Building Material";
				item.stacks = 1;
				item.type = "Building Material";
				item.amount = 1;
				item.pos = new Vector3(-760, 120, 0);
				Inventory.buildingMaterial = item;
				Inventory.InvItems.Add(item);
				item.digit = -1;
				StartCoroutine((GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Inventory)) as Inventory).UpdateItems());
			}
			else
			{
				// Each placed cube costs one stack. At zero the entry is removed and the static
				// reference is cleared.
				Inventory.buildingMaterial.stacks -= 1;
				if (Inventory.buildingMaterial.stacks < 1)
				{
					(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Inventory)) as Inventory).RemoveItem(5);
					Inventory.buildingMaterial = null;
				}
			}
		}
		else
		{
			UnityEngine.Object.Destroy(cubePlace);
			yield return null;
		}
	}
}
