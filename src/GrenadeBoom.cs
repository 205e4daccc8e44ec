using System.Collections;
using UnityEngine;

public class GrenadeBoom : MonoBehaviour
{
	public GameObject explosion; //Store reference to the explosion prefab
	public float timeOut = 3.0f;
	public bool cooked = false;

	// Use this for initialization
	public IEnumerator Start () {
		yield return null;
		if(cooked) {
			yield return new WaitForSeconds(timeOut);
			Kill();
		}
	}

	public void Kill() {
		Instantiate(explosion, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
