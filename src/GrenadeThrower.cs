/*
 * Pressing the Grenade button throws a grenade only when some inventory item named Grenade has at
 * least one stack. Grenade spawns the thrown copy, then lowers the first such item's stacks by one
 * and removes it at zero. Items are untyped, so their fields are read and written by name at
 * runtime.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public class GrenadeThrower : MonoBehaviour {
	public Rigidbody grenade;
	//Grenade thrown with the force of
	public int speed;
	
	
	public void Update() {
		if(Input.GetButtonDown("Grenade")) {
			for(int i = 0; i < Inventory.InvItems.length; i++) {
				if(object.Equals(ItemField(Inventory.InvItems[i], "name"), "Grenade")) {
					if(ItemStacks(Inventory.InvItems[i]) >= 1) {
						Grenade();
						break;
					}
				}
			}
		}
	}
	
	public void Grenade() {
		Vector3 origonin = transform.TransformPoint(0.2f, 0.2f, 0);
		Rigidbody cloneGrenade = (Rigidbody)Instantiate(grenade, origonin, transform.rotation);
		cloneGrenade.transform.tag = "Untagged";
		cloneGrenade.GetComponent<OneObject>().enabled = false;
		// GrenadeBoom waits one frame before checking cooked, so setting it right after spawning
		// makes the clone explode after timeOut.
		cloneGrenade.GetComponent<GrenadeBoom>().cooked = true;
		cloneGrenade.velocity = transform.TransformDirection(new Vector3(0, 0, speed));
		cloneGrenade.AddTorque(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10));
		
		for(int i = 0; i < Inventory.InvItems.length; i++) {
				if(object.Equals(ItemField(Inventory.InvItems[i], "name"), "Grenade")) {
					if(ItemStacks(Inventory.InvItems[i]) >= 1) {
						// Stacks of 1 become 0 and the item is removed; the break right after
						// keeps the shifted indices from mattering.
						RuntimeServices.SetProperty(Inventory.InvItems[i], "stacks", ItemStacks(Inventory.InvItems[i]) - 1);
						if(ItemStacks(Inventory.InvItems[i]) == 0)
						Inventory.InvItems.RemoveAt(i);
						break;
					}
				}
			}
	}
	
	// Inventory items are untyped, so their fields are read by name
	private static object ItemField(object item, string field)
	{
		return UnityRuntimeServices.GetProperty(item, field);
	}
	
	private static int ItemStacks(object item)
	{
		return System.Convert.ToInt32(ItemField(item, "stacks"));
	}
}
