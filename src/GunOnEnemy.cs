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
      Transform transform = default(Transform);
      foreach (object item in ((Component)this).transform)
      {
         transform = (Transform)item;
         if (transform.name == "Shoot")
         {
            shootEffect = (ParticleEmitter)((Component)transform).GetComponent(typeof(ParticleEmitter));
         }
         else if (transform.name == "Launch")
         {
            launch = ((Component)transform).transform;
         }
      }
   }

   public virtual Vector3 SprayDirection()
   {
      vx = (1f - 2f * UnityEngine.Random.value) * shotSpread;
      vy = (1f - 2f * UnityEngine.Random.value) * shotSpread;
      vz = 1f;
      return ((Component)this).transform.TransformDirection(new Vector3(vx, vy, vz));
   }

   public virtual void Shoot()
   {
      RaycastHit out0 = default(RaycastHit);
      Vector3 dir = SprayDirection();
      ((Component)this).audio.Play();
      shootEffect.Emit();
      Transform transform = (Transform)UnityEngine.Object.Instantiate(fakeBullet, launch.position, launch.rotation);
      ((Component)transform).transform.Rotate(vx * 70f, vy * 70f, vz * 70f);
      ((Component)transform).rigidbody.AddForce(((Component)transform).transform.forward * 12000f);
      if (Physics.Raycast(((Component)launch).transform.position, dir, out out0, 1000f))
      {
         if ((bool)out0.rigidbody)
         {
            out0.rigidbody.AddForceAtPosition((float)force * dir, out0.point);
         }
         else if (((Component)out0.transform).tag == "Geometry")
         {
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, out0.normal);
            GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(bulletHole, out0.point, rotation);
         }
         if (((Component)out0.collider).gameObject.tag == "Player")
         {
            ((Component)out0.transform).BroadcastMessage("RemoveHealth", damage);
         }
         else if (((Component)out0.collider).gameObject.tag == "Enemy")
         {
            ((Component)out0.transform).BroadcastMessage("ApplyDamage", damage);
         }
         else
         {
            GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/GunParticles/NormalSpark"), out0.point, Quaternion.FromToRotation(Vector3.up, out0.normal));
            ((ParticleEmitter)gameObject2.GetComponent(typeof(ParticleEmitter))).Emit();
         }
      }
   }

   public virtual void Main()
   {
   }
}
