/*
 * Makes a loot container whose contents are rolled once in Start. For each allItems entry, a roll
 * of 0 to 9 that is at least chances[i] includes it with a random amount. DoSomething resolves
 * names and prefabs and hands the list to Looting like ObjectOpen.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RandomObjects : MonoBehaviour
{
	private Transform gameCharacter;
	private Item[] realItems;
	public string Tekst = "A brick";
	public Inventory inventory;
	public Looting looting;
	public Item[] allItems;
	public int[] chances;
	public int[] howMany;
	public UnityScript.Lang.Array Items;

	public virtual void Start()
	{
		Items = new UnityScript.Lang.Array();
		gameCharacter = GameObject.FindGameObjectWithTag("Player").transform;
		inventory = (Inventory)gameCharacter.GetComponent(typeof(Inventory));
		looting = (Looting)gameCharacter.GetComponent(typeof(Looting));
		for (int i = 0; i < allItems.Length; i++)
		{
			// The integer Random.Range excludes its upper bound. With chances[i] = 3, rolls 3 to 9
			// pass, which is 7 in 10. chances and howMany must be at least as long as allItems.
			int number = UnityEngine.Random.Range(0, 10);
			if (number >= chances[i])
			{
				if (allItems[i].type == "Money")
				{
					// The amount is 1 to howMany[i] - 1. For example, howMany 5 gives 1 to 4. The
					// rolled value is written into the allItems entry itself.
					allItems[i].money = UnityEngine.Random.Range(1, howMany[i]);
				}
				else
				{
					allItems[i].stacks = UnityEngine.Random.Range(1, howMany[i]);
				}
				Items.Add(allItems[i]);
			}
		}
		enabled = false;
	}

	public virtual void FindInfo()
	{
		CameraFindObjects.tekst = Tekst;
	}

	public virtual void DoSomething()
	{
		for (int i = 0; i < Items.length; i++)
		{
			if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Items[i], "type"), "Money"))
			{
				// Names and prefabs are resolved at open time, not in Start. Money entries are
				// skipped as in ObjectOpen.
				RuntimeServices.SetProperty(Items[i], "name", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(Items[i], "gameObject"), "name"));
				RuntimeServices.SetProperty(Items[i], "prefab", Resources.Load((string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "Prefabs/", UnityRuntimeServices.GetProperty(Items[i], "name")), typeof(string))));
			}
		}
		((Looting)gameCharacter.GetComponent(typeof(Looting))).enabled = true;
		Looting.Items = Items;
		inventory.ToggleInventory();
		Looting.displayLoot = true;
	}

	public virtual void Main()
	{
	}
}
