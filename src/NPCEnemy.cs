/*
 * A ranged enemy that is dropped onto the ground at Start and then stays disabled until
 * EnemyActivator enables it. While it is enabled and the player is within maximumDistance, Update
 * turns it toward the player, aims the gun, walks until within maxDistance and fires NPCGun at
 * randomized intervals. Beyond that range it disables itself and plays the idle animation.
 * GotShot, called by NPCHealth, widens that range to 200.
 */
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
      speed = 5f;
      rotation = 5f;
      maxDistance = 5;
      maximumDistance = 25;
   }

   public virtual void Start()
   {
      rigidbody.isKinematic = true;
      player = GameObject.FindGameObjectWithTag("Player");
      // The first shot can come no sooner than fireRate seconds after Start.
      nextFire = Time.time + fireRate;
      RaycastHit hit = default(RaycastHit);
      // A downward ray of up to 100 units finds the ground, and the enemy is placed 1 unit above
      // the hit point; with no hit it stays where it was.
      if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100f))
      {
         Vector3 position = transform.position;
         position.y = hit.point.y + 1f;
         transform.position = position;
      }
      enabled = false;
   }

   public virtual void DoWalkAnimation()
   {
      ((Animation)GetComponent(typeof(Animation))).CrossFade("Walk", 1f);
   }

   public virtual void DoIdleAnimation()
   {
      ((Animation)GetComponent(typeof(Animation))).CrossFade("Idle", 1f);
   }

   public virtual void GotShot()
   {
      maximumDistance = 200;
   }

   public virtual void Update()
   {
      dist = Vector3.Distance(transform.position, player.transform.position);
      if (dist > maximumDistance)
      {
         // Once disabled, Update stops until EnemyActivator enables the component again.
         enabled = false;
         ((Animation)GetComponent(typeof(Animation))).CrossFade("Idle", 1f);
      }
      else
      {
         Vector3 direction = player.transform.position;
         direction.y = transform.position.y;
         Quaternion q = Quaternion.LookRotation(direction - transform.position);
         transform.rotation = Quaternion.Slerp(transform.rotation, q, rotation * Time.deltaTime);
         gun.transform.LookAt(player.transform);
         // LookAt sets the full rotation each frame, so the fixed offset is added again after
         // every aim.
         gun.transform.localEulerAngles += gunFixRot;
         if (!(dist <= maxDistance - 0.2f))
         {
            transform.Translate(Vector3.forward * (speed * Time.deltaTime));
         }
         if (!(Time.time <= nextFire))
         {
            ((NPCGun)gun.GetComponent(typeof(NPCGun))).Shoot(gunDamage, gunAccuracy);
            // The interval varies from half to one and a half times fireRate, so a fireRate of 2
            // gives 1 to 3 seconds.
            nextFire = Time.time + fireRate * UnityEngine.Random.Range(0.5f, 1.5f);
         }
      }
   }

   public virtual void Main()
   {
   }
}
