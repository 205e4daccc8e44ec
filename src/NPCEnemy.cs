using System;
using UnityEngine;

[Serializable]
public class NPCEnemy : MonoBehaviour
{
   private GameObject player;

   private bool playerFound;

   private float dist;

   private float nextFire;

   public float speed;

   public float rotation;

   public int maxDistance;

   public int maximumDistance;

   public string navn;

   public GameObject gun;

   public int gunDamage;

   public float gunAccuracy;

   public float fireRate;

   public Vector3 gunFixRot;

   public NPCEnemy()
   {
      float num = 5f;
      speed = 5f;
      rotation = 5f;
      maxDistance = (int)num;
      maximumDistance = 25;
   }

   public virtual void Start()
   {
      ((Component)this).rigidbody.isKinematic = true;
      player = GameObject.FindGameObjectWithTag("Player");
      nextFire = Time.time + fireRate;
      RaycastHit out0 = default(RaycastHit);
      if (Physics.Raycast(((Component)this).transform.position, -Vector3.up, out out0, 100f))
      {
         float num = out0.point.y + 1f;
         Vector3 position = ((Component)this).transform.position;
         position.y = num;
         ((Component)this).transform.position = position;
      }
      enabled = false;
   }

   public virtual void DoWalkAnimation()
   {
      ((Animation)((Component)this).GetComponent(typeof(Animation))).CrossFade("Walk", 1f);
   }

   public virtual void DoIdleAnimation()
   {
      ((Animation)((Component)this).GetComponent(typeof(Animation))).CrossFade("Idle", 1f);
   }

   public virtual void GotShot()
   {
      maximumDistance = 200;
   }

   public virtual void Update()
   {
      dist = Vector3.Distance(((Component)this).transform.position, player.transform.position);
      if (dist > (float)maximumDistance)
      {
         enabled = false;
         ((Animation)((Component)this).GetComponent(typeof(Animation))).CrossFade("Idle", 1f);
      }
      else
      {
         Vector3 direction = player.transform.position;
         direction.y = ((Component)this).transform.position.y;
         Quaternion q = Quaternion.LookRotation(direction - ((Component)this).transform.position);
         ((Component)this).transform.rotation = Quaternion.Slerp(((Component)this).transform.rotation, q, rotation * Time.deltaTime);
         gun.transform.LookAt(player.transform);
         gun.transform.localEulerAngles += gunFixRot;
         if (!(dist <= (float)maxDistance - 0.2f))
         {
            float num = speed * Time.deltaTime;
            ((Component)this).transform.Translate(Vector3.forward * num);
         }
         if (!(Time.time <= nextFire))
         {
            ((NPCGun)gun.GetComponent(typeof(NPCGun))).Shoot(gunDamage, gunAccuracy);
            nextFire = Time.time + fireRate * UnityEngine.Random.Range(0.5f, 1.5f);
         }
      }
   }

   public virtual void Main()
   {
   }
}
