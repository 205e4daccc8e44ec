/*
 * Makes an object play an animation clip when the player uses it, optionally only when a named key
 * item is in Inventory.InvItems. FindInfo shows Tekst, or falseText when the key is required and
 * missing.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class OpenAnimation : MonoBehaviour
{
	private Transform gui;
	private Transform gameCharacter;
	public string anim;
	public string Tekst = "Enter door";
	public bool key;
	public string keyName;
	public string falseText;

	public virtual IEnumerator Start()
	{
		yield return null;
		gui = GameObject.FindGameObjectWithTag("AllGUI").transform;
		gameCharacter = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public virtual void FindInfo()
	{
		if (key)
		{
			for (int i = 0; i < Inventory.InvItems.length; i++)
			{
				if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Inventory.InvItems[i], "name"), keyName))
				{
					CameraFindObjects.tekst = Tekst;
					return;
				}
			}
			CameraFindObjects.tekst = falseText;
		}
		else
		{
			CameraFindObjects.tekst = Tekst;
		}
	}

	public virtual void DoSomething()
	{
		bool hasKey = false;
		for (int i = 0; i < Inventory.InvItems.length; i++)
		{
			// Scans every item and ORs the results, so one matching name anywhere in the inventory
			// is enough.
			hasKey |= RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Inventory.InvItems[i], "name"), keyName);
		}
		// With key off, the scan result is ignored and the clip always plays.
		if (!key || hasKey)
		{
			animation.Play(anim);
		}
	}

	public virtual void Main()
	{
	}
}
