/*
 * Destroys its own GameObject the given number of seconds after its first Update. The ready flag
 * keeps the timer coroutine from starting more than once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class DeleteGameObject : MonoBehaviour
{
	private bool ready;
	public int seconds;
	
	public virtual void Update ()
	{
		if (!ready)
		{
			StartCoroutine(Die());
			ready = true;
		}
	}

	public virtual IEnumerator Die ()
	{
		yield return new WaitForSeconds(seconds);
		UnityEngine.Object.Destroy(gameObject);
	}
}
