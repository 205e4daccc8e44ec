/*
 * On start, each collider within explosionRadius takes damage that falls off linearly with
 * distance, sent by message so targets without a handler are ignored. Branches are tried in order:
 * Player tag, then any rigidbody, which is also pushed, then the NPCEnemy tag.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
	public float explosionRadius = 5;
	public float explosionPower = 10;
	public float explosionDamage = 10;
	
	public void Start ()
	{
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
		foreach (Collider hit in colliders) {
			if (!hit)
				continue;
			Vector3 closestPoint;
			float distance;
			float hitPoints;
			if (hit.transform.tag == "Player")
			{
				closestPoint = hit.collider.ClosestPointOnBounds(explosionPos);
				distance = Vector3.Distance(closestPoint, explosionPos);
				// Distance 2 with radius 5 and damage 10 gives (1 - 0.4) * 10 = 6; at or beyond
				// the radius it clamps to 0.
				hitPoints = 1.0f - Mathf.Clamp01(distance / explosionRadius);
				hitPoints *= explosionDamage;
				hit.transform.SendMessageUpwards("RemoveHealth", hitPoints,SendMessageOptions.DontRequireReceiver);	
			}
			else if (hit.rigidbody)
			{
				
				hit.rigidbody.AddExplosionForce(explosionPower, explosionPos, explosionRadius, 3.0f);
				closestPoint = hit.rigidbody.ClosestPointOnBounds(explosionPos);
				distance = Vector3.Distance(closestPoint, explosionPos);
				hitPoints = 1.0f - Mathf.Clamp01(distance / explosionRadius);
				hitPoints *= explosionDamage;
				hit.rigidbody.SendMessageUpwards("ApplyDamage", hitPoints,SendMessageOptions.DontRequireReceiver);
			}
			else if (hit.transform.tag == "NPCEnemy")
			{
				// Measured to the pivot, not the bounds, so a large enemy gets less damage than
				// its surface distance would give.
				distance = Vector3.Distance(hit.transform.position, explosionPos);
				hitPoints = 1.0f - Mathf.Clamp01(distance / explosionRadius);
				hitPoints *= explosionDamage;
				hit.transform.SendMessageUpwards("ApplyDamage", hitPoints,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
