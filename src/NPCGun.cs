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
      Transform transform = default(Transform);
      foreach (object item in ((Component)this).transform)
      {
         transform = (Transform)item;
         if (transform.name == "Shoot")
         {
            launch = transform;
            shootEffect = (ParticleEmitter)((Component)transform).GetComponent(typeof(ParticleEmitter));
         }
      }
      shootEffect.emit = false;
   }

   public virtual Vector3 SprayDirection(float spread)
   {
      vx = (1f - 2f * UnityEngine.Random.value) * spread;
      vy = (1f - 2f * UnityEngine.Random.value) * spread;
      vz = 1f;
      return launch.TransformDirection(new Vector3(vx, vy, vz));
   }

   public virtual void Shoot(int damage, float spread)
   {
      Vector3 dir = SprayDirection(spread);
      GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/FakeBullet"), launch.position, launch.rotation);
      gameObject.transform.Rotate(vx * 70f, vy * 70f, vz * 70f);
      gameObject.rigidbody.AddForce(gameObject.transform.forward * 12000f);
      ((Component)this).audio.Play();
      shootEffect.Emit();
      RaycastHit out0 = default(RaycastHit);
      if (Physics.Raycast(launch.position, dir, out out0, 200f))
      {
         if (((Component)out0.collider).gameObject.tag == "Player")
         {
            ((Component)out0.transform).BroadcastMessage("RemoveHealth", damage, SendMessageOptions.DontRequireReceiver);
         }
         else
         {
            GameObject spark = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/GunParticles/NormalSpark"), out0.point, Quaternion.FromToRotation(Vector3.up, out0.normal));
            ((ParticleEmitter)spark.GetComponent(typeof(ParticleEmitter))).Emit();
         }
      }
   }

   public virtual void Main()
   {
   }
}
