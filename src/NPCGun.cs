/*
 * Fires one shot for NPCEnemy, with the damage and spread passed in. Start takes the child named
 * "Shoot" as both the muzzle point and the particle effect. Shoot launches a FakeBullet prefab
 * from Resources, then casts a ray of up to 200 units along a spread direction. It damages only
 * the Player and spawns a spark on anything else.
 */
using System;
using UnityEngine;

[Serializable]
public class NPCGun : MonoBehaviour
{
   private float vx;

   private float vy;

   private float vz;

   private Transform launch;

   private ParticleEmitter shootEffect;

   public virtual void Start()
   {
      foreach (Transform child in transform)
      {
         if (child.name == "Shoot")
         {
            launch = child;
            shootEffect = (ParticleEmitter)child.GetComponent(typeof(ParticleEmitter));
         }
      }
      // Continuous emission is turned off, so particles appear only through the Emit call in each
      // shot.
      shootEffect.emit = false;
   }

   public virtual Vector3 SprayDirection(float spread)
   {
      vx = (1f - 2f * UnityEngine.Random.value) * spread;
      vy = (1f - 2f * UnityEngine.Random.value) * spread;
      vz = 1f;
      // Unlike GunOnEnemy, the spread is applied relative to the muzzle's own orientation.
      return launch.TransformDirection(new Vector3(vx, vy, vz));
   }

   public virtual void Shoot(int damage, float spread)
   {
      Vector3 dir = SprayDirection(spread);
      GameObject bullet = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/FakeBullet"), launch.position, launch.rotation);
      bullet.transform.Rotate(vx * 70f, vy * 70f, vz * 70f);
      bullet.rigidbody.AddForce(bullet.transform.forward * 12000f);
      audio.Play();
      shootEffect.Emit();
      RaycastHit hit = default(RaycastHit);
      if (Physics.Raycast(launch.position, dir, out hit, 200f))
      {
         if (hit.collider.gameObject.tag == "Player")
         {
            // DontRequireReceiver lets the message pass silently when no component on the player
            // handles RemoveHealth.
            hit.transform.BroadcastMessage("RemoveHealth", damage, SendMessageOptions.DontRequireReceiver);
         }
         else
         {
            GameObject spark = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/GunParticles/NormalSpark"), hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
            ((ParticleEmitter)spark.GetComponent(typeof(ParticleEmitter))).Emit();
         }
      }
   }

   public virtual void Main()
   {
   }
}
