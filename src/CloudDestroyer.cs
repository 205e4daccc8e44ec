/*
 * Destroys any Cloud-tagged object that enters this object's trigger.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class CloudDestroyer : MonoBehaviour
{
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Cloud")
			UnityEngine.Object.Destroy(other.gameObject);
	}
}
