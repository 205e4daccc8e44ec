/*
 * Runs a two-slot crafting bench drawn as an IMGUI window. Items handed in through AddToBench fill
 * the slots. Every change to the slots starts the CheckIfCanMake coroutine, which looks for a
 * matching recipe and sets the product preview. Items go back into Inventory.InvItems through
 * PutBack, a slot click or eviction from a full bench. Clicking the product adds it through the
 * Inventory component and uses up one of each ingredient. Layout sizes come from the screen size
 * and are recomputed by DoRes.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One recipe entry. An empty recipe1 or recipe2 marks a single-ingredient recipe, and both names
/// are compared with the item names in the slots.
/// </summary>
[Serializable]
public class Recipe
{
	public string recipe1;
	public string recipe2;
	/// <summary>
	/// Copied into the resulting item's stacks.
	/// </summary>
	public int howManyProducts;
	/// <summary>
	/// Prefab name under Resources/Prefabs whose OneObject fakeItem becomes the crafted item.
	/// </summary>
	public string product;
	public Recipe()
	{
	}
}

[Serializable]
public class Crafting : MonoBehaviour
{
	private Rect craftRect = new Rect(0, 0, 0, 0);
	private int craftWindowId = 5;
	private int closeButtonWidth = 20;
	private int closeButtonHeight = 20;
	private int buttonWidth = 40;
	private int buttonHeight = 40;
	private Item item1;
	private Item item2;
	private Item product;
	public Recipe[] recipes;

	public virtual void  Start()
	{
		// Takes the lower-left quarter of the screen, and button sizes scale with screen width.
		// For example, a screen 1500 px wide gives 100 px slot buttons and an 88 by 37 close
		// button.
		craftRect = new Rect(0, Screen.height / 2, Screen.width / 2, Screen.height / 2);
		buttonWidth = Screen.width / 15;
		buttonHeight = Screen.width / 15;
		closeButtonWidth = Screen.width / 17;
		closeButtonHeight = Screen.width / 40;
		item1 = null;
		item2 = null;
		product = null;
	}

	public virtual void  DoRes()
	{
		// Same sizing as Start, but the slots are not cleared, so the bench can be resized while
		// it holds items.
		craftRect = new Rect(0, Screen.height / 2, Screen.width / 2, Screen.height / 2);
		buttonWidth = Screen.width / 15;
		buttonHeight = Screen.width / 15;
		closeButtonWidth = Screen.width / 17;
		closeButtonHeight = Screen.width / 40;
	}

	public virtual void  AddToBench(Item item)
	{
		// Fills the first empty slot. When both slots are full, the item in slot one goes back to
		// the inventory and the new item takes its place, while slot two is left alone.
		if ( item1 == null )
		{
			item1 = item;
		}
		else
		{
			if ( item1 != null && item2 == null )
			{
				item2 = item;
			}
			else
			{
				if ( item1 != null && item2 != null )
				{
					Inventory.InvItems.Add(item1);
					item1 = item;
				}
			}
		}
		// Runs as a coroutine because reading the product takes a frame.
		StartCoroutine(CheckIfCanMake());
	}

	public virtual IEnumerator CheckIfCanMake()
	{
		if ( item1 != null || item2 != null )
		{
			bool recipeFound = false;
			GameObject recipeProduct = null;
			for ( int i = 0; i < recipes.Length; ++i )
			{
				// With exactly one slot filled, only recipes with exactly one non-empty ingredient
				// qualify, and either ingredient field may hold the name.
				if ( item1 != null && item2 == null || item2 != null && item1 == null )
				{
					if ( item1 != null && (recipes[i].recipe1 != String.Empty && recipes[i].recipe2 == String.Empty || recipes[i].recipe2 != String.Empty && recipes[i].recipe1 == String.Empty) )
					{
						if ( item1.name == recipes[i].recipe1 || item1.name == recipes[i].recipe2 )
						{
							recipeFound = true;
							// The prefab is spawned so its OneObject component can supply the item
							// data. After one frame the fakeItem is taken and its stacks are set
							// to the recipe count, then the instance is destroyed.
							recipeProduct = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/" + recipes[i].product), transform.position, Quaternion.identity);
							yield return null;
							product = ((OneObject)recipeProduct.GetComponent(typeof(OneObject))).fakeItem;
							product.stacks = recipes[i].howManyProducts;
							Destroy(recipeProduct);
							break;
						}
					}
					else
					{
						// Reached with item2 alone, or with item1 tested against a two-ingredient
						// recipe. In the second case item2 is null, so nothing matches.
						if ( item2 == null || !(recipes[i].recipe1 != String.Empty && recipes[i].recipe2 == String.Empty || recipes[i].recipe2 != String.Empty && recipes[i].recipe1 == String.Empty) || (item2.name != recipes[i].recipe1 && item2.name != recipes[i].recipe2) )
						{
						}
						else
						{
							recipeFound = true;
							recipeProduct = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/" + recipes[i].product), transform.position, Quaternion.identity);
							yield return null;
							product = ((OneObject)recipeProduct.GetComponent(typeof(OneObject))).fakeItem;
							product.stacks = recipes[i].howManyProducts;
							Destroy(recipeProduct);
							break;
						}
					}
				}
				else
				{
					// With both slots filled, the names match in either order, so Herb plus Water
					// fits a recipe listed as Water and Herb.
					if ( (item1.name != recipes[i].recipe1 || item2.name != recipes[i].recipe2) && (item1.name != recipes[i].recipe2 || item2.name != recipes[i].recipe1) )
					{
					}
					else
					{
						recipeFound = true;
						recipeProduct = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/" + recipes[i].product), transform.position, Quaternion.identity);
						yield return null;
						product = ((OneObject)recipeProduct.GetComponent(typeof(OneObject))).fakeItem;
						product.stacks = recipes[i].howManyProducts;
						Destroy(recipeProduct);
						break;
					}
				}
			}
			// The first matching recipe in array order wins, and when none matches the preview is
			// cleared.
			if ( recipeFound == false )
			{
				product = null;
			}
		}
		else
		{
			product = null;
		}
	}

	/// <summary>
	/// Returns both slot items to the inventory list and clears the preview.
	/// </summary>
	public virtual void  PutBack()
	{
		if ( item1 != null )
		{
			Inventory.InvItems.Add(item1);
			item1 = null;
		}
		if ( item2 != null )
		{
			Inventory.InvItems.Add(item2);
			item2 = null;
		}
		product = null;
	}

	public virtual void  OnGUI()
	{
		// GUI.Window returns the possibly dragged rectangle, so storing it keeps the window where
		// the player moved it.
		craftRect = GUI.Window(craftWindowId, craftRect, CraftWindow, "Craft Window", ((GUIStyle)"box"));
	}

	public virtual void  CraftWindow(int id)
	{
		if ( GUI.Button(new Rect(1, 1, closeButtonWidth, closeButtonHeight), "Close") )
		{
			// Closing is left to whichever component on this GameObject handles ClearWindow.
			SendMessage("ClearWindow");
		}
		if ( item1 != null )
		{
			if ( item1.stackAble )
			{
				// The stack count sits just above the slot, at Screen.height/6 against the button
				// at Screen.height/5.
				GUI.Label(new Rect(buttonWidth, Screen.height / 6, buttonWidth, buttonHeight), item1.stacks.ToString());
			}
			if ( GUI.Button(new Rect(buttonWidth, Screen.height / 5, buttonWidth, buttonHeight), item1.texture) )
			{
				Inventory.InvItems.Add(item1);
				item1 = null;
				product = null;
				StartCoroutine(CheckIfCanMake());
			}
		}
		else
		{
			GUI.Label(new Rect(buttonWidth, Screen.height / 5, buttonWidth, buttonHeight), "Empty", ((GUIStyle)"box"));
		}
		// The slots sit at 1, 3 and 5 button widths, with the symbols between them. With 100 px
		// buttons the plus lands at x 245 and the equals sign at x 445.
		GUI.Label(new Rect(buttonWidth * 2.5F - 5, Screen.height / 5 + buttonHeight / 2 - 10, buttonWidth, buttonHeight), "+");
		if ( item2 != null )
		{
			if ( item2.stackAble )
			{
				GUI.Label(new Rect(3 * buttonWidth, Screen.height / 6, buttonWidth, buttonHeight), item2.stacks.ToString());
			}
			if ( GUI.Button(new Rect(3 * buttonWidth, Screen.height / 5, buttonWidth, buttonHeight), item2.texture) )
			{
				Inventory.InvItems.Add(item2);
				item2 = null;
				product = null;
				StartCoroutine(CheckIfCanMake());
			}
		}
		else
		{
			GUI.Label(new Rect(3 * buttonWidth, Screen.height / 5, buttonWidth, buttonHeight), "Empty", ((GUIStyle)"box"));
		}
		GUI.Label(new Rect(buttonWidth * 4.5F - 5, Screen.height / 5 + buttonHeight / 2 - 10, buttonWidth, buttonHeight), "=");
		if ( product != null )
		{
			if ( product.stackAble )
			{
				GUI.Label(new Rect(5 * buttonWidth, Screen.height / 6, buttonWidth, buttonHeight), product.stacks.ToString());
			}
			if ( GUI.Button(new Rect(5 * buttonWidth, Screen.height / 5, buttonWidth, buttonHeight), product.texture) )
			{
				((Inventory)GetComponent(typeof(Inventory))).AddItem(product);
				// Each ingredient loses one from its stack, or leaves the bench when only one
				// remained. For example, stacks of 3 and 1 leave 2 in slot one and an empty slot
				// two.
				if ( item1 != null )
				{
					if ( item1.stacks >= 2 )
					{
						item1.stacks = item1.stacks - 1;
					}
					else
					{
						item1 = null;
					}
				}
				if ( item2 != null )
				{
					if ( item2.stacks >= 2 )
					{
						item2.stacks = item2.stacks - 1;
					}
					else
					{
						item2 = null;
					}
				}
				StartCoroutine(CheckIfCanMake());
			}
			else
			{
				// Name, effect and value are shown on every frame the product button is not
				// clicked.
				GUI.Label(new Rect(5 * buttonWidth, Screen.height / 5 + buttonHeight, buttonWidth * 2, buttonHeight), product.name);
				if ( product.type == "Potion" )
				{
					GUI.Label(new Rect(5 * buttonWidth, Screen.height / 5 + buttonHeight + 20, buttonWidth * 2, buttonHeight), "Potion effect: " + product.effect);
				}
				GUI.Label(new Rect(5 * buttonWidth, Screen.height / 5 + buttonHeight + 40, buttonWidth * 2, buttonHeight), "Value: " + product.money);
			}
		}
		else
		{
			GUI.Label(new Rect(5 * buttonWidth, Screen.height / 5, buttonWidth, buttonHeight), "Empty", ((GUIStyle)"box"));
		}
	}

	public virtual void Main()
	{
	}
}
