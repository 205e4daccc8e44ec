/*
 * Sorts the children of this transform into four slots (PrimaryGun, SecondaryGun, knife,
 * BuildingMaterialItem) by the type string on each child's OneObject fakeItem, and shows one slot
 * at a time. RemoveWeapon and AddWeapon rescan the children one frame after they start, then fall
 * back to the first filled slot in the order primary, secondary, knife, building material. Update
 * maps keys 1 to 4 onto the Change coroutines. While building material is held, Fire2 raycasts
 * forward to trigger a nearby building item. WeaponType is the state shared by all of them: it
 * decides which switches are skipped and whether a switch waits OneWeapon.bytteLenght seconds
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerWeapons : MonoBehaviour
{
	/// <summary>
	/// Compared in Update to skip reselecting the current slot, and in the Change coroutines to
	/// decide whether the leaving delay applies.
	/// </summary>
	public WeaponTyper WeaponType = WeaponTyper.Weapon1;

	public object component;

	public bool weapon1 = true;

	public int index;

	/// <summary>
	/// Assigned only by the scans in RemoveWeapon and AddWeapon, from a child whose fakeItem.type
	/// is "Primary".
	/// </summary>
	public Transform PrimaryGun;

	public Transform SecondaryGun;

	public Transform knife;

	public Transform BuildingMaterialItem;

	public bool noWeapons = true;

	/// <summary>
	/// Rescans the children and selects a fallback slot directly, without the leaving delay that
	/// the Change coroutines apply.
	/// </summary>
	public virtual IEnumerator RemoveWeapon()
	{
		// Waits one frame, so the scan runs on the frame after the coroutine is started.
		yield return null;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			// Children are enumerated as plain objects through the runtime helpers, so each one is
			// cast, or coerced, to Transform.
			Transform child = (Transform)((current is Transform) ? current : RuntimeServices.Coerce(current, typeof(Transform)));
			// Every child is expected to carry a OneObject component, and each branch reads it
			// again rather than reusing a cached reference.
			if (((OneObject)child.GetComponent(typeof(OneObject))).fakeItem.type == "Primary")
			{
				PrimaryGun = child;
				UnityRuntimeServices.Update(enumerator, child);
			}
			else if (((OneObject)child.GetComponent(typeof(OneObject))).fakeItem.type == "Secondary")
			{
				SecondaryGun = child;
				UnityRuntimeServices.Update(enumerator, child);
			}
			else if (((OneObject)child.GetComponent(typeof(OneObject))).fakeItem.type == "Melee")
			{
				knife = child;
				UnityRuntimeServices.Update(enumerator, child);
			}
			else if (((OneObject)child.GetComponent(typeof(OneObject))).fakeItem.type == "Building Material" || ((OneObject)child.GetComponent(typeof(OneObject))).fakeItem.type == "Building Cube")
			{
				BuildingMaterialItem = child;
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
		// Fallback example: with only a knife and a cube as children, the knife is selected,
		// WeaponType becomes Knife and its DoStart coroutine runs.
		if (!(PrimaryGun == null))
		{
			SelectWeapon(PrimaryGun);
			WeaponType = WeaponTyper.Weapon1;
			((OneWeapon)PrimaryGun.GetComponent(typeof(OneWeapon))).StartCoroutine(((OneWeapon)PrimaryGun.GetComponent(typeof(OneWeapon))).DoStart());
		}
		else if (!(SecondaryGun == null))
		{
			SelectWeapon(SecondaryGun);
			WeaponType = WeaponTyper.Weapon2;
			((OneWeapon)SecondaryGun.GetComponent(typeof(OneWeapon))).StartCoroutine(((OneWeapon)SecondaryGun.GetComponent(typeof(OneWeapon))).DoStart());
		}
		else if (!(knife == null))
		{
			SelectWeapon(knife);
			WeaponType = WeaponTyper.Knife;
			((OneWeapon)knife.GetComponent(typeof(OneWeapon))).StartCoroutine(((OneWeapon)knife.GetComponent(typeof(OneWeapon))).DoStart());
		}
		else if (!(BuildingMaterialItem == null))
		{
			// The building material slot has no OneWeapon DoStart call, unlike the three weapon
			// slots.
			SelectWeapon(BuildingMaterialItem);
			WeaponType = WeaponTyper.BuildingMaterial;
		}
	}

	/// <summary>
	/// Uses the same scan as RemoveWeapon, but switches through the Change coroutines, which also
	/// reset MouseLook.offsetY and call the level-up methods.
	/// </summary>
	public virtual IEnumerator AddWeapon()
	{
		yield return null;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			Transform child = (Transform)((current is Transform) ? current : RuntimeServices.Coerce(current, typeof(Transform)));
			if (((OneObject)child.GetComponent(typeof(OneObject))).fakeItem.type == "Primary")
			{
				PrimaryGun = child;
				UnityRuntimeServices.Update(enumerator, child);
			}
			else if (((OneObject)child.GetComponent(typeof(OneObject))).fakeItem.type == "Secondary")
			{
				SecondaryGun = child;
				UnityRuntimeServices.Update(enumerator, child);
			}
			else if (((OneObject)child.GetComponent(typeof(OneObject))).fakeItem.type == "Melee")
			{
				knife = child;
				UnityRuntimeServices.Update(enumerator, child);
			}
			else if (((OneObject)child.GetComponent(typeof(OneObject))).fakeItem.type == "Building Material" || ((OneObject)child.GetComponent(typeof(OneObject))).fakeItem.type == "Building Cube")
			{
				BuildingMaterialItem = child;
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
		if (!(PrimaryGun == null))
		{
			// Setting WeaponType first means ChangeWeapon1 sees Weapon1, matches neither of its
			// wait branches, and selects the gun at once.
			WeaponType = WeaponTyper.Weapon1;
			StartCoroutine(ChangeWeapon1());
		}
		else if (!(SecondaryGun == null))
		{
			WeaponType = WeaponTyper.Weapon2;
			StartCoroutine(ChangeWeapon2());
		}
		else if (!(knife == null))
		{
			WeaponType = WeaponTyper.Knife;
			StartCoroutine(ChangeKnife());
		}
		else if (!(BuildingMaterialItem == null))
		{
			WeaponType = WeaponTyper.BuildingMaterial;
			StartCoroutine(ChangeBM());
		}
	}

	public virtual void Update()
	{
		// Because this is an else-if chain, at most one of keys 1 to 4 or Fire2 is handled per
		// frame, checked in that order.
		if (Input.GetKeyDown("1"))
		{
			if (WeaponType != WeaponTyper.Weapon1 && !(PrimaryGun == null))
			{
				StartCoroutine(ChangeWeapon1());
			}
		}
		else if (Input.GetKeyDown("2"))
		{
			if (WeaponType != WeaponTyper.Weapon2 && !(SecondaryGun == null))
			{
				StartCoroutine(ChangeWeapon2());
			}
		}
		else if (Input.GetKeyDown("3"))
		{
			if (WeaponType != WeaponTyper.Knife && !(knife == null))
			{
				StartCoroutine(ChangeKnife());
			}
		}
		else if (Input.GetKeyDown("4"))
		{
			// Key 4 does not check BuildingMaterialItem; ChangeBM deactivates every child when
			// that slot is empty.
			if (WeaponType != WeaponTyper.BuildingMaterial)
			{
				StartCoroutine(ChangeBM());
			}
		}
		else if (Input.GetButtonDown("Fire2") && WeaponType == WeaponTyper.BuildingMaterial)
		{
			RaycastHit hit = default(RaycastHit);
			// The ray starts at this transform and points along its forward axis, and the cast
			// reaches at most 7 units.
			Ray ray = new Ray(transform.position, transform.forward);
			if (Physics.Raycast(ray, out hit, 7f) && hit.transform.tag == "Item" && (((OneObject)hit.transform.GetComponent(typeof(OneObject))).fakeItem.type == "Building Material" || ((OneObject)hit.transform.GetComponent(typeof(OneObject))).fakeItem.type == "Building Cube"))
			{
				// DoSomething is sent to the hit object and all its children, and only when it is
				// tagged Item and has a building type.
				hit.transform.BroadcastMessage("DoSomething");
			}
		}
	}

	/// <summary>
	/// Waits only when leaving Weapon2 or Knife; from BuildingMaterial it switches in the same
	/// frame.
	/// </summary>
	public virtual IEnumerator ChangeWeapon1()
	{
		if (WeaponType == WeaponTyper.Weapon2)
		{
			// ChangeWeapon, bytteLenght and canShoot are static members of OneWeapon, so they are
			// shared across weapon instances.
			OneWeapon.ChangeWeapon();
			yield return new WaitForSeconds(OneWeapon.bytteLenght);
			OneWeapon.canShoot = true;
		}
		else if (WeaponType == WeaponTyper.Knife)
		{
			OneWeapon.ChangeWeapon();
			yield return new WaitForSeconds(OneWeapon.bytteLenght);
			OneWeapon.canShoot = true;
		}
		// WeaponType changes only after the wait, so during the delay it still names the previous
		// slot.
		WeaponType = WeaponTyper.Weapon1;
		SelectWeapon(PrimaryGun);
		MouseLook.offsetY = 0;
		((OneWeapon)PrimaryGun.GetComponent(typeof(OneWeapon))).StartCoroutine(((OneWeapon)PrimaryGun.GetComponent(typeof(OneWeapon))).DoStart());
		((OneWeapon)PrimaryGun.GetComponent(typeof(OneWeapon))).HipFireLevelUp();
		((OneWeapon)PrimaryGun.GetComponent(typeof(OneWeapon))).RekylLevelUp();
	}

	/// <summary>
	/// Mirrors ChangeWeapon1 for the secondary slot; it waits when leaving Weapon1 or Knife.
	/// </summary>
	public virtual IEnumerator ChangeWeapon2()
	{
		if (WeaponType == WeaponTyper.Weapon1)
		{
			OneWeapon.ChangeWeapon();
			yield return new WaitForSeconds(OneWeapon.bytteLenght);
			OneWeapon.canShoot = true;
		}
		else if (WeaponType == WeaponTyper.Knife)
		{
			OneWeapon.ChangeWeapon();
			yield return new WaitForSeconds(OneWeapon.bytteLenght);
			OneWeapon.canShoot = true;
		}
		WeaponType = WeaponTyper.Weapon2;
		SelectWeapon(SecondaryGun);
		MouseLook.offsetY = 0;
		((OneWeapon)SecondaryGun.GetComponent(typeof(OneWeapon))).StartCoroutine(((OneWeapon)SecondaryGun.GetComponent(typeof(OneWeapon))).DoStart());
		((OneWeapon)SecondaryGun.GetComponent(typeof(OneWeapon))).HipFireLevelUp();
		((OneWeapon)SecondaryGun.GetComponent(typeof(OneWeapon))).RekylLevelUp();
	}

	/// <summary>
	/// Mirrors ChangeWeapon1 for the knife slot; it waits when leaving Weapon1 or Weapon2.
	/// </summary>
	public virtual IEnumerator ChangeKnife()
	{
		if (WeaponType == WeaponTyper.Weapon1)
		{
			OneWeapon.ChangeWeapon();
			yield return new WaitForSeconds(OneWeapon.bytteLenght);
			OneWeapon.canShoot = true;
		}
		else if (WeaponType == WeaponTyper.Weapon2)
		{
			OneWeapon.ChangeWeapon();
			yield return new WaitForSeconds(OneWeapon.bytteLenght);
			OneWeapon.canShoot = true;
		}
		WeaponType = WeaponTyper.Knife;
		SelectWeapon(knife);
		MouseLook.offsetY = 0;
		((OneWeapon)knife.GetComponent(typeof(OneWeapon))).StartCoroutine(((OneWeapon)knife.GetComponent(typeof(OneWeapon))).DoStart());
		((OneWeapon)knife.GetComponent(typeof(OneWeapon))).HipFireLevelUp();
		((OneWeapon)knife.GetComponent(typeof(OneWeapon))).RekylLevelUp();
	}

	/// <summary>
	/// Waits when leaving any of the three weapon slots. WeaponType is set to BuildingMaterial even
	/// when that slot is empty.
	/// </summary>
	public virtual IEnumerator ChangeBM()
	{
		if (WeaponType == WeaponTyper.Weapon1)
		{
			OneWeapon.ChangeWeapon();
			yield return new WaitForSeconds(OneWeapon.bytteLenght);
			OneWeapon.canShoot = true;
		}
		else if (WeaponType == WeaponTyper.Weapon2)
		{
			OneWeapon.ChangeWeapon();
			yield return new WaitForSeconds(OneWeapon.bytteLenght);
			OneWeapon.canShoot = true;
		}
		else if (WeaponType == WeaponTyper.Knife)
		{
			OneWeapon.ChangeWeapon();
			yield return new WaitForSeconds(OneWeapon.bytteLenght);
			OneWeapon.canShoot = true;
		}
		WeaponType = WeaponTyper.BuildingMaterial;
		if (!(BuildingMaterialItem == null))
		{
			SelectWeapon(BuildingMaterialItem);
		}
		else
		{
			// With no building item, every child is deactivated, so nothing is shown while
			// WeaponType is BuildingMaterial.
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				Transform child = (Transform)((current is Transform) ? current : RuntimeServices.Coerce(current, typeof(Transform)));
				child.gameObject.SetActiveRecursively(false);
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
		MouseLook.offsetY = 0;
	}

	/// <summary>
	/// Runs only the leaving delay for the current slot; it changes neither WeaponType nor which
	/// child is active.
	/// </summary>
	public virtual IEnumerator DoChange()
	{
		if (WeaponType == WeaponTyper.Weapon1)
		{
			OneWeapon.ChangeWeapon();
			yield return new WaitForSeconds(OneWeapon.bytteLenght);
			OneWeapon.canShoot = true;
		}
		else if (WeaponType == WeaponTyper.Weapon2)
		{
			OneWeapon.ChangeWeapon();
			yield return new WaitForSeconds(OneWeapon.bytteLenght);
			OneWeapon.canShoot = true;
		}
		else if (WeaponType == WeaponTyper.Knife)
		{
			OneWeapon.ChangeWeapon();
			yield return new WaitForSeconds(OneWeapon.bytteLenght);
			OneWeapon.canShoot = true;
		}
	}

	/// <summary>
	/// Activates the child that equals gun, with its descendants, and deactivates every other
	/// child. With null, or a transform that is not a child, every child ends up inactive.
	/// </summary>
	public virtual void SelectWeapon(Transform gun)
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			Transform t = (Transform)((current is Transform) ? current : RuntimeServices.Coerce(current, typeof(Transform)));
			if (t == gun)
			{
				t.gameObject.SetActiveRecursively(true);
				UnityRuntimeServices.Update(enumerator, t);
			}
			else
			{
				t.gameObject.SetActiveRecursively(false);
				UnityRuntimeServices.Update(enumerator, t);
			}
		}
	}

	public virtual void Main()
	{
	}
}
