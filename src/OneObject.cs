/*
 * Defines Item, the data record for any inventory entry, and OneObject, the pickup that wraps one
 * Item in the world. OneObject.Start fills the Item from its own object. It sets gameObject,
 * weapon damage as effect, and either a Resources prefab or, for Money, a "Gold: N" label.
 * DoSomething moves the item into the player's Inventory and removes the scene object. A building
 * cube that sits in a structure is instead handed to the BlockRedo coroutine.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Item
{
	public string type;
	public int effect;
	public bool stackAble;
	public int stacks;
	public int money;
	public Texture2D texture;
	public string name;
	public GameObject gameObject;
	public GameObject prefab;
	public string tekst;
	public string note;
	public int amount;
	public Vector3 pos;
	public int digit;
}

[Serializable]
public class OneObject : MonoBehaviour
{
	public bool sleeping;
	public Item fakeItem;
	private Transform gameCharacter;
	public GUISkin skin;
	public Inventory inventory;

	public virtual void Start()
	{
		fakeItem.gameObject = gameObject;
		if (fakeItem.type == "Primary" || fakeItem.type == "Secondary")
		{
			// Weapons read their effect from a component named "OneWeapon" on the same object, so
			// Primary and Secondary items need one.
			object damage = UnityRuntimeServices.GetProperty(GetComponent("OneWeapon"), "damage");
			fakeItem.effect = (int)RuntimeServices.Coerce(damage, typeof(int));
		}
		gameCharacter = GameObject.FindGameObjectWithTag("Player").transform;
		inventory = (Inventory)gameCharacter.GetComponent(typeof(Inventory));
		if (fakeItem.type != "Money")
		{
			fakeItem.prefab = (GameObject)Resources.Load(RuntimeServices.op_Addition("Prefabs/", fakeItem.name));
		}
		else if (fakeItem.type == "Money")
		{
			// For example, money 25 gives the label "Gold: 25".
			fakeItem.tekst = RuntimeServices.op_Addition("Gold: ", (object)fakeItem.money);
		}
		inventory = (Inventory)gameCharacter.GetComponent(typeof(Inventory));
	}

	public virtual void FindInfo()
	{
		if (!sleeping)
		{
			// A building material without a rigidbody shows no prompt.
			if (fakeItem.type == "Building Material" && rigidbody == null)
			{
				CameraFindObjects.tekst = string.Empty;
			}
			else
			{
				CameraFindObjects.tekst = fakeItem.tekst;
			}
		}
	}

	public virtual void DoSomething()
	{
		if (!sleeping)
		{
			// If the inventory already holds a building material with the same name, the picked-up
			// stacks merge into it instead of adding a new entry. For example, 10 held plus 5
			// picked up gives 15.
			if (!RuntimeServices.EqualityOperator(Inventory.buildingMaterial, null))
			{
				if (Inventory.buildingMaterial.name != fakeItem.name)
				{
					inventory.AddItem(fakeItem);
				}
				else
				{
					print(fakeItem.stacks);
					Inventory.buildingMaterial.stacks += fakeItem.stacks;
				}
			}
			else
			{
				inventory.AddItem(fakeItem);
			}
			// A cube still under a parent and without a rigidbody is not destroyed directly.
			// BlockRedo clears it and its structure later.
			if (fakeItem.type == "Building Cube" && (Rigidbody)GetComponent(typeof(Rigidbody)) == null && transform.parent != null)
			{
				StartCoroutine_Auto(BlockRedo());
			}
			else
			{
				UnityEngine.Object.Destroy(fakeItem.gameObject);
			}
		}
	}

	public virtual IEnumerator BlockRedo()
	{
		// Waits 180 seconds. Then it removes this cube's parent block, and it removes the whole
		// structure only when no BuildingCube, including inactive ones, remains under it.
		yield return new WaitForSeconds(180);
		Transform blockTransform = transform.parent;
		Transform parentTransform = blockTransform.parent;
		// Taken out at once, the block that goes at the end of the frame is not counted below.
		blockTransform.parent = null;
		UnityEngine.Object.Destroy(blockTransform.gameObject);
		if (parentTransform.GetComponentsInChildren(typeof(BuildingCube), true).Length != 0)
		{
			yield break;
		}
		if (parentTransform.GetComponentInChildren(typeof(Building)) != null)
		{
			// This cube goes with its block, and this coroutine with it, so the destroy waits the 30 s itself.
			UnityEngine.Object.Destroy(parentTransform.gameObject, 30);
			yield break;
		}
		UnityEngine.Object.Destroy(parentTransform.gameObject);
	}

	public virtual void AddWeapon()
	{
		// The coroutine runs on inventory, so it keeps running after this object is destroyed on
		// the next line. The same holds for the two weapon methods below.
		inventory.StartCoroutine_Auto(inventory.AddWeapon(fakeItem));
		UnityEngine.Object.Destroy(fakeItem.gameObject);
	}

	public virtual void AddSecondaryWeapon()
	{
		inventory.StartCoroutine_Auto(inventory.AddWeaponSecondary(fakeItem));
		UnityEngine.Object.Destroy(fakeItem.gameObject);
	}

	public virtual void AddMeleeWeapon()
	{
		inventory.StartCoroutine_Auto(inventory.AddWeaponKnife(fakeItem));
		UnityEngine.Object.Destroy(fakeItem.gameObject);
	}

	public virtual void AddShop()
	{
		UnityRuntimeServices.Invoke(gameCharacter.GetComponent("Shopping"), "AddItem", new object[1] { fakeItem }, typeof(MonoBehaviour));
		UnityEngine.Object.Destroy(fakeItem.gameObject);
	}

	public virtual string Name()
	{
		return fakeItem.name;
	}

	public virtual void Main()
	{
	}
}
