/*
 * Runs a container whose loot persists per scene in PlayerPrefs. Start builds Items from the
 * inspector's fakeItems and resolves each non-money item's name and prefab. DoSomething hands
 * Items to the static Looting.Items and opens the inventory. Save and Load write and read the
 * contents under keys made of a prefix, the object's name and the loaded level's name. For a chest
 * "Box1" in level "Town", the names key is "SaveBoxBox1Town".
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ObjectOpen : MonoBehaviour
{
	private Transform gameCharacter;
	public string Tekst = "A brick";
	public Inventory inventory;
	public Looting looting;
	public Item[] fakeItems;
	public UnityScript.Lang.Array Items;

	public virtual void Start()
	{
		Items = new UnityScript.Lang.Array((IEnumerable)fakeItems);
		gameCharacter = GameObject.FindGameObjectWithTag("Player").transform;
		inventory = (Inventory)gameCharacter.GetComponent(typeof(Inventory));
		looting = (Looting)gameCharacter.GetComponent(typeof(Looting));
		for (int i = 0; i < Items.length; i++)
		{
			// Money entries are skipped because they have no prefab. The name is taken from the
			// item's scene object, and the prefab path is built as "Prefabs/" plus that name.
			if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Items[i], "type"), "Money"))
			{
				RuntimeServices.SetProperty(Items[i], "name", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(Items[i], "gameObject"), "name"));
				RuntimeServices.SetProperty(Items[i], "prefab", Resources.Load((string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "Prefabs/", UnityRuntimeServices.GetProperty(Items[i], "name")), typeof(string))));
			}
		}
	}

	public virtual void FindInfo()
	{
		CameraFindObjects.tekst = Tekst;
	}

	public virtual void DoSomething()
	{
		((Looting)gameCharacter.GetComponent(typeof(Looting))).enabled = true;
		Looting.Items = Items;
		inventory.ToggleInventory();
		Looting.displayLoot = true;
	}

	public virtual IEnumerator Save()
	{
		yield return null;
		string[] names = new string[Items.length];
		int[] stackss = new int[Items.length];
		// Clears any earlier empty flag, so a chest that has been refilled does not keep loading
		// as empty.
		PlayerPrefs.DeleteKey(RuntimeServices.op_Addition(RuntimeServices.op_Addition("NoChests", gameObject.name), Application.loadedLevelName));
		for (int i = 0; i < Items.length; i++)
		{
			// The names and stackss arrays stay index-aligned. stackss holds the stack count, or
			// the gold amount for Money items, and Load reads it back the same way.
			names[i] = (string)RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(Items[i], "name"), typeof(string));
			if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Items[i], "type"), "Money"))
			{
				stackss[i] = (int)RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(Items[i], "stacks"), typeof(int));
			}
			else
			{
				stackss[i] = (int)RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(Items[i], "money"), typeof(int));
			}
		}
		// An emptied chest stores the NoChests flag instead of zero-length arrays. This lets Load
		// tell "looted" apart from "never saved".
		if (names.Length != 0)
		{
			if (!PlayerPrefsX.SetIntArray(RuntimeServices.op_Addition(RuntimeServices.op_Addition("SaveBoxStacks", gameObject.name), Application.loadedLevelName), stackss))
			{
				Debug.Log("Can't save stacks!");
			}
			if (!PlayerPrefsX.SetStringArray(RuntimeServices.op_Addition(RuntimeServices.op_Addition("SaveBox", gameObject.name), Application.loadedLevelName), names))
			{
				print("Can't save names");
			}
		}
		else
		{
			PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("NoChests", gameObject.name), Application.loadedLevelName), "Yes");
		}
	}

	public virtual IEnumerator Load()
	{
		yield return null;
		string[] names = PlayerPrefsX.GetStringArray(RuntimeServices.op_Addition(RuntimeServices.op_Addition("SaveBox", gameObject.name), Application.loadedLevelName));
		int[] stackss = PlayerPrefsX.GetIntArray(RuntimeServices.op_Addition(RuntimeServices.op_Addition("SaveBoxStacks", gameObject.name), Application.loadedLevelName));
		// There are three cases. If the flag is set, the chest is emptied. If names were saved,
		// each one is rebuilt. If nothing was saved, the inspector defaults come back.
		if (!PlayerPrefs.HasKey(RuntimeServices.op_Addition(RuntimeServices.op_Addition("NoChests", gameObject.name), Application.loadedLevelName)))
		{
			Items.Clear();
			if (names.Length != 0)
			{
				for (int i = 0; i < names.Length; i++)
				{
					// Each saved name is instantiated from Resources at the chest's position so
					// its OneObject can supply a fully set-up Item.
					UnityEngine.Object temp = UnityEngine.Object.Instantiate(Resources.Load(RuntimeServices.op_Addition("Prefabs/", names[i])), transform.position, Quaternion.identity);
					// Waits a frame so the instance's OneObject.Start can run, which fills
					// fakeItem fields such as gameObject and prefab.
					yield return null;
					// The saved number goes to money or to stacks depending on the item type,
					// which mirrors Save.
					if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(temp, "GetComponent", new object[1] { typeof(OneObject) }), "fakeItem"), "type"), "Money"))
					{
						int money = stackss[i];
						object moneyComponent = UnityRuntimeServices.Invoke(temp, "GetComponent", new object[1] { typeof(OneObject) }, typeof(MonoBehaviour));
						object moneyItem = UnityRuntimeServices.GetProperty(moneyComponent, "fakeItem");
						RuntimeServices.SetProperty(moneyItem, "money", money);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(moneyComponent, "fakeItem", moneyItem) });
					}
					else
					{
						int stacks = stackss[i];
						object stackComponent = UnityRuntimeServices.Invoke(temp, "GetComponent", new object[1] { typeof(OneObject) }, typeof(MonoBehaviour));
						object stackItem = UnityRuntimeServices.GetProperty(stackComponent, "fakeItem");
						RuntimeServices.SetProperty(stackItem, "stacks", stacks);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(stackComponent, "fakeItem", stackItem) });
					}
					Items.Add(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(temp, "GetComponent", new object[1] { typeof(OneObject) }), "fakeItem"));
					// The Item object is kept in Items, and only the temporary scene copy is
					// destroyed.
					UnityEngine.Object.Destroy(temp);
				}
			}
			else
			{
				Items = new UnityScript.Lang.Array((IEnumerable)fakeItems);
			}
		}
		else
		{
			Items.Clear();
		}
	}

	public virtual void Main()
	{
	}
}
