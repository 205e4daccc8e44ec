/*
 * Opens the gate once no Enemy-tagged object remains. Start counts them after half a second, and
 * Update polls each frame until the count reaches zero. It then plays GateOpen and disables
 * itself, so the gate opens only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class BossGate : MonoBehaviour
{
	public GameObject[] bosses;
	public bool on;
	public GameObject gate;
	
	public virtual IEnumerator Start ()
	{
		on = false;
		yield return new WaitForSeconds(0.5f);
		bosses = GameObject.FindGameObjectsWithTag("Enemy");
		if (bosses.Length < 1)
		{
			enabled = false;
			 on = false;
		}
		else
			on = true;
	}
	
	public virtual void Update ()
	{
		if (on)
		{
			bosses = GameObject.FindGameObjectsWithTag("Enemy");
			if (bosses.Length < 1)
			{
				enabled = false;
				 on = false;
				gate.animation.Play("GateOpen");
			}
		}
	}
}
