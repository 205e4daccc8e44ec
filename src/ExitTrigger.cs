/*
 * Handles the player walking out of the arena: a running round is stopped, otherwise the visit is
 * aborted. CalculateBonus gives 100 gold per full 50 kills.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public partial class ExitTrigger : MonoBehaviour
{
	public GameObject firstLever;
	public GameObject firstTrigger;
	public GameObject turret;

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Player")
		{
			if (CollosseumTrigger.gameOn)
			{
				StopGame();
			}
			else
			{
				Abort();
			}
		}
	}

	public virtual int CalculateBonus()
	{
		CollosseumTrigger collosseumTrigger = (CollosseumTrigger)firstTrigger.GetComponent(typeof(CollosseumTrigger));
		int enemiesKilled = collosseumTrigger.enemiesKilled;
		// Integer division: 120 kills gives 2 steps, so 200.
		int bonusSteps = enemiesKilled / 50;
		return bonusSteps * 100;
	}

	public virtual void Main()
	{
	}
}
