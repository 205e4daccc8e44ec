/*
 * Draws a shop window as a grid of item buttons while the static displayShop flag is true, listing
 * items from the static ShopItems list that AddItem fills. Clicking a slot calls ItemDescription,
 * which stores the chosen item, its list index in cnt2 and the description labels, and sets
 * shopping so the buy controls appear. The Buy button clamps the quantity and calls BuyManyItems,
 * which deducts Inventory.money, starts the inventory's AddShopItem coroutine, then shrinks or
 * removes the entry at cnt2. Start and DoRes compute the same layout from the current screen size.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class Shopping : MonoBehaviour
{
	/// <summary>
	/// Static, so every Shopping component shares it; OnGUI opens the window only while it is true.
	/// </summary>
	[NonSerialized]
	public static bool displayShop;
	/// <summary>
	/// Static list shared by all instances; its entries are read through late-bound lookups of
	/// texture, stackAble, stacks and name.
	/// </summary>
	[NonSerialized]
	public static UnityScript.Lang.Array ShopItems = new UnityScript.Lang.Array();
	public int buttonWidth;
	public int buttonHeight;
	public Texture buttonTexture;
	public int closeButtonWidth = 20;
	public int closeButtonHeight = 20;
	public int shopRekker = 6;
	public int shopRader = 4;
	private int shopWindowHeight = 90;
	private int shopWindowId = 4;
	private Rect shopRect = new Rect(0, 0, 0, 0);
	private Vector2 shopWindowSlider = Vector2.zero;
	private Inventory inventory;
	private Looting looting;
	private string antallBoks = "1";
	private bool shopping = true;
	private int numberOfThings;
	private int maxNumber;
	private Item buyWhat;
	/// <summary>
	/// Index into ShopItems of the selected item, set by ItemDescription and used by BuyManyItems
	/// to remove that entry.
	/// </summary>
	private int cnt2;
	private string itemName;
	private string itemType;
	private string itemPrice;
	private string itemEffect;
	private string itemNote;
	public Shopping()
	{
		this.buttonWidth = 40;
		this.buttonHeight = 40;
		this.closeButtonWidth = 20;
		this.closeButtonHeight = 20;
		this.shopRekker = 6;
		this.shopRader = 4;
		this.shopWindowHeight = 90;
		this.shopWindowId = 4;
		this.shopRect = new Rect(0, 0, 0, 0);
		this.shopWindowSlider = Vector2.zero;
		this.antallBoks = "1";
		this.shopping = true;
	}
	public virtual void Start()
	{
		this.shopping = false;
		// Example at 1920x1080: the window sits at (0,540) and is 960x540, item buttons are 96x96
		// (both sides come from the width), and the close button is 112x48 after integer division.
		this.shopRect = new Rect(0, Screen.height / 2, Screen.width / 2, Screen.height / 2);
		this.looting = (Looting)this.GetComponent(typeof(Looting));
		this.inventory = (Inventory)this.GetComponent(typeof(Inventory));
		this.buttonWidth = Screen.width / 20;
		this.buttonHeight = Screen.width / 20;
		this.closeButtonWidth = Screen.width / 17;
		this.closeButtonHeight = Screen.width / 40;
	}
	public virtual void DoRes()
	{
		this.shopRect = new Rect(0, Screen.height / 2, Screen.width / 2, Screen.height / 2);
		this.buttonWidth = Screen.width / 20;
		this.buttonHeight = Screen.width / 20;
		this.closeButtonWidth = Screen.width / 17;
		this.closeButtonHeight = Screen.width / 40;
	}
	public virtual void OnGUI()
	{
		if (displayShop)
		{
			this.shopRect = GUI.Window(this.shopWindowId, this.shopRect, new GUI.WindowFunction(this.ShopWindow), "Shop Window", (GUIStyle)"box");
		}
	}
	public virtual void ShopWindow(int id)
	{
		if (GUI.Button(new Rect(1, 1, this.closeButtonWidth, this.closeButtonHeight), "Close"))
		{
			// SendMessage reaches every component on this GameObject; clearing shopping hides the
			// buy controls, but displayShop is left unchanged here.
			this.SendMessage("ClearWindow");
			this.shopping = false;
		}
		int cnt = 0;
		for (int i = 0; i < this.shopRekker; ++i)
		{
			for (int j = 0; j < this.shopRader; ++j)
			{
				// Rows come from shopRekker and columns from shopRader, so cnt equals
				// i*shopRader+j; for i=1 and j=2 with 4 columns, cnt is 6 at x=5+2*buttonWidth,
				// y=65+buttonHeight.
				Rect rect = new Rect(5 + j * this.buttonWidth, 65 + i * this.buttonHeight, this.buttonWidth, this.buttonHeight);
				// Slots past the end of the list draw nothing, but cnt still advances so the
				// numbering stays row-major.
				if (cnt < ShopItems.length)
				{
					if (RuntimeServices.ToBool(RuntimeServices.Invoke(typeof(GUI), "Button", new object[] {rect, UnityRuntimeServices.GetProperty(ShopItems[cnt], "texture")})))
					{
						this.ItemDescription((Item)RuntimeServices.Coerce(ShopItems[cnt], typeof(Item)), cnt);
					}
					if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(ShopItems[cnt], "stackAble")))
					{
						// The stack count label is drawn 2 pixels above the top of its button.
						GUI.Label(new Rect(5 + j * this.buttonWidth, 63 + i * this.buttonHeight, this.buttonWidth, this.buttonHeight), UnityRuntimeServices.GetProperty(ShopItems[cnt], "stacks").ToString());
					}
				}
				++cnt;
			}
		}
		GUI.Label(new Rect(Screen.width / 3.75f, 30, 150, 25), this.itemName);
		GUI.Label(new Rect(Screen.width / 3.75f, 50, 150, 25), this.itemType);
		GUI.Label(new Rect(Screen.width / 3.75f, 70, 150, 25), this.itemPrice);
		GUI.Label(new Rect(Screen.width / 3.75f, 90, 150, 25), this.itemEffect);
		GUI.Label(new Rect(Screen.width / 3.75f, 110, 150, 50), this.itemNote);
		if (this.shopping)
		{
			// buyWhat is assigned in ItemDescription, which is also what sets shopping to true.
			if (this.buyWhat.stackAble)
			{
				this.antallBoks = GUI.TextField(new Rect(Screen.width / 3.75f, 180, 150, 25), this.antallBoks, 10);
				if (this.antallBoks.Length != 0)
				{
					int parsed;
					// Text that isn't a number counts as 0, and Abs turns "-5" into 5.
					if (!int.TryParse(this.antallBoks, out parsed))
					{
						parsed = 0;
					}
					this.numberOfThings = Mathf.Abs(parsed);
					GUI.Label(new Rect(Screen.width / 3.75f, 160, 120, 25), RuntimeServices.op_Addition("How many? ", this.numberOfThings));
				}
				else
				{
					GUI.Label(new Rect(Screen.width / 3.75f, 160, 120, 25), "How many? 0");
				}
			}
			if (GUI.Button(new Rect(Screen.width / 3.75f, 220, 100, 25), "Buy!"))
			{
				if (!this.buyWhat.stackAble)
				{
					this.numberOfThings = 1;
				}
				else
				{
					// A quantity of 0 buys nothing; a quantity above the stock is lowered, so with
					// 3 in stock and 10 typed, 3 are bought.
					if (this.numberOfThings == 0)
					{
						return;
					}
					if (this.numberOfThings > this.buyWhat.stacks)
					{
						this.numberOfThings = this.buyWhat.stacks;
					}
				}
				this.BuyManyItems(this.buyWhat, this.numberOfThings);
				// The quantity text resets to "1" even when BuyManyItems buys nothing for lack of
				// money.
				this.antallBoks = "1";
			}
		}
	}
	public virtual void BuyManyItems(Item items, int number)
	{
		// The total cost is price times quantity: a price of 20 and 3 units needs at least 60
		// money.
		if (Inventory.money >= items.money * number)
		{
			Inventory.money -= items.money * number;
			// The coroutine runs on the inventory component, not on this one.
			this.inventory.StartCoroutine(this.inventory.AddShopItem(items, number));
			if (items.stackAble)
			{
				// Some stock remains only when stacks exceeds number, e.g. 5 in stock minus 3
				// leaves 2; an exact match removes the entry and clears the description.
				if (items.stacks >= number + 1)
				{
					items.stacks = items.stacks - number;
					this.maxNumber = items.stacks;
					this.numberOfThings = 1;
				}
				else
				{
					if (items.stacks == number)
					{
						((System.Collections.CollectionBase)ShopItems).RemoveAt(this.cnt2);
						this.DescriptionEmpty();
					}
				}
			}
			else
			{
				((System.Collections.CollectionBase)ShopItems).RemoveAt(this.cnt2);
				this.DescriptionEmpty();
			}
		}
	}
	public virtual void DescriptionEmpty()
	{
		this.shopping = false;
		this.itemName = String.Empty;
		this.itemType = String.Empty;
		this.itemPrice = String.Empty;
		this.itemEffect = String.Empty;
		this.itemNote = String.Empty;
	}
	public virtual void ItemDescription(Item items, int cnt)
	{
		this.shopping = true;
		this.numberOfThings = 1;
		this.buyWhat = items;
		this.cnt2 = cnt;
		if (items.stackAble)
		{
			this.maxNumber = items.stacks;
		}
		else
		{
			this.maxNumber = 1;
		}
		this.itemName = items.tekst;
		this.itemType = RuntimeServices.op_Addition("Type: ", items.type);
		this.itemPrice = RuntimeServices.op_Addition("Price: ", items.money);
		// Weapon types show damage and potions show their effect; the listed non-effect types
		// clear the line, and any other type keeps the previous itemEffect text.
		if (items.type == "Primary" || items.type == "Secondary" || items.type == "Melee" || items.type == "Grenade")
		{
			this.itemEffect = RuntimeServices.op_Addition("Damage: ", items.effect);
		}
		if (items.type == "Potion")
		{
			this.itemEffect = RuntimeServices.op_Addition("Potion effect: ", items.effect);
		}
		if (items.type == "Sphere" || items.type == "Building Material" || items.type == "Bullet" || items.type == "Key" || items.type == "Helmet")
		{
			this.itemEffect = null;
		}
		this.itemNote = items.note;
	}
	public virtual IEnumerator AddShopItem(Item item, int number)
	{
		var self_ = this;
		UnityEngine.GameObject tmpItem;
		tmpItem = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(item.prefab, self_.transform.position, Quaternion.identity);
		// Waits one frame after instantiating the prefab copy before reading its OneObject
		// component.
		yield return null;
		UnityEngine.Component oneObject;
		oneObject = tmpItem.GetComponent("OneObject");
		object fakeItemValue;
		fakeItemValue = UnityRuntimeServices.GetProperty(oneObject, "fakeItem");
		// The quantity goes into the stacks of the clone's fakeItem before AddShop runs on it.
		RuntimeServices.SetProperty(fakeItemValue, "stacks", number);
		// Writes the changed fakeItem back to the component's field in case the property returned
		// a copy of a value type.
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(oneObject, "fakeItem", fakeItemValue)});
		UnityRuntimeServices.Invoke(tmpItem.GetComponent("OneObject"), "AddShop", new object[] {}, typeof(MonoBehaviour));
		// The clone is only a carrier for AddShop and is destroyed right after.
		UnityEngine.Object.Destroy(tmpItem);
		yield return null;
	}
	public virtual void AddItem(Item fakeItem)
	{
		// Non-stackable items always become a separate entry, even when one with the same name
		// exists.
		if (!fakeItem.stackAble)
		{
			ShopItems.Add(fakeItem);
		}
		if (fakeItem.stackAble)
		{
			for (int cnt = 0; cnt < ShopItems.length; ++cnt)
			{
				// A stackable item merges into the first entry with the same name: 10 in the shop
				// plus 5 added makes 15, and nothing is appended.
				if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(ShopItems[cnt], "name"), fakeItem.name))
				{
					RuntimeServices.SetProperty(ShopItems[cnt], "stacks", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(ShopItems[cnt], "stacks"), fakeItem.stacks));
					return;
				}
			}
			ShopItems.Add(fakeItem);
		}
	}
	public virtual void Main()
	{
	}
}
