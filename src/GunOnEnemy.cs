/*
 * A gun on an enemy that fires one shot at a time. Start finds the child named "Shoot" for the
 * muzzle effect and the child named "Launch" as the muzzle point. Shoot plays sound and particles
 * and launches a visual bullet. It then casts an instant ray of up to 1000 units along a randomly
 * spread direction. A hit rigidbody is pushed, "Geometry" gets a bullet hole, the Player or an
 * Enemy is sent a damage message, and any other surface gets a spark.
 */
using System;
using UnityEngine;

[Serializable]
public class GunOnEnemy : MonoBehaviour
{
   public float shotSpread;

   public int force;

   public int damage;

   public GameObject bulletHole;

   public Transform fakeBullet;

   public ParticleEmitter shootEffect;

   public Transform launch;

   private float vx;

   private float vy;

   private float vz;

   public GunOnEnemy()
   {
      shotSpread = 0.01f;
      force = 500;
   }

   public virtual void Start()
   {
      foreach (Transform child in transform)
      {
         if (child.name == "Shoot")
         {
            shootEffect = (ParticleEmitter)child.GetComponent(typeof(ParticleEmitter));
         }
         else if (child.name == "Launch")
         {
            launch = child.transform;
         }
      }
   }

   public virtual Vector3 SprayDirection()
   {
      // Each offset is uniform in [-shotSpread, shotSpread]. With the default 0.01 the ray strays
      // at most about 0.57 degrees per axis, since z is fixed at 1.
      vx = (1f - 2f * UnityEngine.Random.value) * shotSpread;
      vy = (1f - 2f * UnityEngine.Random.value) * shotSpread;
      vz = 1f;
      // The spread is applied in this object's local space, not the Launch child's.
      return transform.TransformDirection(new Vector3(vx, vy, vz));
   }

   public virtual void Shoot()
   {
      RaycastHit hit = default(RaycastHit);
      Vector3 dir = SprayDirection();
      audio.Play();
      shootEffect.Emit();
      Transform bullet = (Transform)UnityEngine.Object.Instantiate(fakeBullet, launch.position, launch.rotation);
      // The visual bullet is tilted by the same random offsets scaled by 70 degrees, and the fixed
      // vz adds a 70-degree roll. It only roughly follows the ray, which is what applies the
      // damage.
      bullet.transform.Rotate(vx * 70f, vy * 70f, vz * 70f);
      bullet.rigidbody.AddForce(bullet.transform.forward * 12000f);
      if (Physics.Raycast(launch.transform.position, dir, out hit, 1000f))
      {
         // The push and the bullet hole exclude each other, but the tag checks below run
         // separately, so a hit with a rigidbody can still deal damage.
         if ((bool)hit.rigidbody)
         {
            hit.rigidbody.AddForceAtPosition(force * dir, hit.point);
         }
         else if (hit.transform.tag == "Geometry")
         {
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
            UnityEngine.Object.Instantiate(bulletHole, hit.point, rotation);
         }
         if (hit.collider.gameObject.tag == "Player")
         {
            hit.transform.BroadcastMessage("RemoveHealth", damage);
         }
         else if (hit.collider.gameObject.tag == "Enemy")
         {
            // Enemies receive ApplyDamage, which Enemy and NPCHealth both handle.
            hit.transform.BroadcastMessage("ApplyDamage", damage);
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
