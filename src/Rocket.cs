/*
 * Swaps the object for its explosion prefab at the same pose on collision, fifteen seconds after
 * Start, or a frame after ApplyDamage; the first two need launched.
 */
using System;

using UnityEngine;
using System.Collections;

[Serializable]
public class Rocket : MonoBehaviour
{
	public GameObject explosion;
	public bool launched;

	public virtual IEnumerator Start()
	{
		// Checked only once in Start, so setting launched later arms collisions but never the
		// timer.
		if(launched)
		{
			yield return new WaitForSeconds(15);
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy(this.gameObject);
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if(launched)
		{
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy(this.gameObject);
		}
	}
	
	public virtual IEnumerator ApplyDamage(System.Int32 damage)
	{
		yield return null;
		Instantiate(explosion, transform.position, transform.rotation);
		Destroy(this.gameObject);
	}
	
	public virtual void Main()
	{
	}
}
