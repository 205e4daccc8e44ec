/*
 * The water's trigger. While the player is inside it underWater is true, so FPSWalker gives no
 * fall damage, and entering and leaving send WaterOn and WaterOff to the player's PlayerDrown,
 * which then runs the oxygen down or fills it up again.
 */
using System;
using UnityEngine;

[Serializable]
public class UnderWater : MonoBehaviour
{
	[NonSerialized]
	public static bool underWater;

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.transform.tag == "Player")
		{
			underWater = true;
			other.SendMessage("WaterOn");
		}
	}

	public virtual void OnTriggerExit (Collider other)
	{
		if (other.transform.tag == "Player")
		{
			underWater = false;
			other.SendMessage("WaterOff");
		}
	}
}
