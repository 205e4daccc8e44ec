/*
 * Makes an object open the shop UI with its Items when used, and tints the player's crosshair
 * while the mouse is over it. When an ObjectTalk sits on the same object, DoSomething does
 * nothing, and the shop opens only through ShopSomething.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ShopObject : MonoBehaviour
{
	private Transform gameCharacter;
	private bool enter;
	private bool talk;
	public GameObject aim1;
	public CrossHair aim2;
	public string Tekst = "A brick";
	public Inventory inventory;
	public Item[] fakeItems;
	public UnityScript.Lang.Array Items;

	public virtual void Start()
	{
		Items = new UnityScript.Lang.Array((System.Collections.IEnumerable)fakeItems);
		gameCharacter = GameObject.FindGameObjectWithTag("Player").transform;
		inventory = (Inventory)gameCharacter.GetComponent(typeof(Inventory));
		ObjectTalk componentTalk = (ObjectTalk)GetComponent(typeof(ObjectTalk));
		if (componentTalk == null)
		{
			talk = false;
		}
		else
		{
			talk = true;
			// The component also disables itself when it finds an ObjectTalk.
			enabled = false;
		}
	}

	public virtual void FindInfo()
	{
		CameraFindObjects.tekst = Tekst;
	}

	public virtual void DoSomething()
	{
		if (!talk)
		{
			Shopping.ShopItems = Items;
			inventory.ToggleInventory();
			Shopping.displayShop = true;
		}
	}

	public virtual void ShopSomething()
	{
		// Opens the shop the same way DoSomething does, but with no talk check.
		Shopping.ShopItems = Items;
		inventory.ToggleInventory();
		Shopping.displayShop = true;
	}

	public virtual void OnMouseEnter()
	{
		// enter keeps the crosshair from being recoloured again until OnMouseExit clears it.
		if (!enter)
		{
			((CrossHair)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CrossHair))).ChangeColor("Friend");
			enter = true;
		}
	}

	public virtual void OnMouseExit()
	{
		enter = false;
		((CrossHair)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CrossHair))).ChangeColor("Nothing");
	}

	public virtual void Main()
	{
	}
}
