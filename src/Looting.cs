/*
 * Shows a "Loot" window along the bottom of the screen listing the items in the static Items array
 * as texture buttons, and moves a clicked item, or all items, into the Inventory component on the
 * same game object. Sizes are computed from the screen width in Start and again in DoRes, and the
 * window is drawn only while the static displayLoot flag is set. After taking all items, or on
 * Close, the component sends ClearWindow to its game object.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Looting : UnityEngine.MonoBehaviour
{
	public  int buttonWidth = 40;
	
	public  int buttonHeight = 40;
	
	public  Texture buttonTexture;
	
	public  int closeButtonWidth = 20;
	
	public  int closeButtonHeight = 20;
	
	/// <summary>
	/// displayLoot and Items are static, so every Looting instance shares one loot list and one
	/// visibility flag.
	/// </summary>
	[NonSerialized]
	public static  bool displayLoot;
	
	private  int lootWindowHeight = 90;
	
	private  int offset = 10;
	
	private  int offset2 = 10;
	
	private  int LootWindowId = 4;
	
	private  UnityEngine.Rect lootRect = new UnityEngine.Rect(0, 0, 0, 0);
	
	private  UnityEngine.Vector2 lootWindowSlider = Vector2.zero;
	
	private  Inventory inventory;
	
	[NonSerialized]
	public static  UnityScript.Lang.Array Items = new UnityScript.Lang.Array();
	
	public virtual  void Start()
	{
		inventory = ((Inventory)gameObject.GetComponent(typeof(Inventory)));
		// All sizes scale with screen width; at 1600 px wide the offset is 20, buttons are 80 by
		// 80 and the window is 144 px tall.
		offset = (Screen.width / 80);
		buttonWidth = (Screen.width / 20);
		buttonHeight = (Screen.width / 20);
		lootWindowHeight = (int)(buttonHeight*1.8f);
	}
	
	/// <summary>
	/// Repeats the sizing from Start so it can be run again on demand.
	/// </summary>
	public virtual  void DoRes()
	{
		offset = (Screen.width / 80);
		buttonWidth = (Screen.width / 20);
		buttonHeight = (Screen.width / 20);
		lootWindowHeight = (int)(buttonHeight*1.8f);
	}
	
	public virtual  void OnGUI()
	{
		if (displayLoot)
		{
			// The window spans the screen width minus offset at each side and sits offset pixels
			// above the bottom edge.
			lootRect = GUI.Window(LootWindowId, new UnityEngine.Rect(offset, Screen.height - (offset + lootWindowHeight), Screen.width - (offset * 2), lootWindowHeight), new GUI.WindowFunction(LootWindow), "Loot");
		}
	}
	
	public virtual  void TakeAllClose()
	{
		int originalLength = Items.Count;
		// Walks backwards so RemoveAt never shifts an item that has not yet been visited.
		for (int i = originalLength - 1; i >= 0; --i)
		{
			inventory.AddItem(((Item)(RuntimeServices.Coerce(Items[i], typeof(Item)))));
			Items.RemoveAt(i);
		}
		gameObject.SendMessage("ClearWindow");
	}
	
	public virtual  void LootWindow(int id)
	{
		if (GUI.Button(new UnityEngine.Rect(5, 3, closeButtonWidth*1.5f, closeButtonHeight), "Loot all"))
		{
			TakeAllClose();
		}
		if (GUI.Button(new UnityEngine.Rect(closeButtonWidth*2, 3, closeButtonWidth, closeButtonHeight), "Close"))
		{
			gameObject.SendMessage("ClearWindow");
		}
		for (int i = 0; i < Items.Count; ++i)
		{
			// Buttons sit side by side, one buttonWidth apart, at y = buttonHeight / 1.6, e.g. 50
			// for 80 px buttons.
			UnityEngine.Rect itemRect = new UnityEngine.Rect((Screen.height / 120)+(buttonWidth*i), buttonHeight/1.6f, buttonWidth, buttonHeight);
			if (RuntimeServices.ToBool(RuntimeServices.Invoke(typeof(GUI), "Button", new object[]{itemRect, Boo.Lang.Runtime.RuntimeServices.GetProperty(Items[i], "texture")})))
			{
				inventory.AddItem(((Item)(RuntimeServices.Coerce(Items[i], typeof(Item)))));
				// Stops after one removal because later indices have shifted and Items[i] now
				// holds the next item.
				Items.RemoveAt(i);
				break;
			}
			// Stack counts and money amounts are drawn as labels over the item's button, two
			// pixels higher.
			if (RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(Items[i], "stackAble")))
			{
				GUI.Label(new UnityEngine.Rect(5+(buttonWidth*i), (buttonHeight/1.6f)-2, buttonWidth, buttonHeight), RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(Items[i], "stacks"), "ToString", new object[]{}).ToString());
			}
			if (RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(Items[i], "type"), "Money"))
			{
				GUI.Label(new UnityEngine.Rect(5+(buttonWidth*i), (buttonHeight/1.6f)-2, buttonWidth, buttonHeight), RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(Items[i], "money"), "ToString", new object[]{}).ToString());
			}
		}
	}
	
	public virtual  void Main()
	{
	}
}
