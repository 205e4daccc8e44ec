/*
 * A melee enemy that stays disabled after Start until something enables it. Each physics step it
 * then runs an attack cooldown, turns toward the player on the horizontal plane and walks forward
 * until it is within reach. Attack hurts the player only when the player is close and roughly in
 * front. ApplyDamage lowers Health, widens the activation radius and, on the first fatal hit,
 * starts Die. Die retags the body as "EnemyChest", sets the dead flag that halts FixedUpdate's
 * logic, enables RandomObjects and destroys the object after deadTime seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Enemy : MonoBehaviour
{
   private float coolTime;

   private GameObject target;

   private Transform myTransform;

   private float distance;

   private Vector3 dir;

   private float direction;

   public bool inRange;

   public int playerDistance;

   public bool boss;

   public string navn;

   public bool dead;

   public float Health;

   public float maxDistance;

   public float Speed;

   public float Rotation;

   public float attackTimer;

   public int damage;

   public Material deadMat;

   public int deadTime;

   public Enemy()
   {
      playerDistance = 50;
      Health = 100f;
      deadTime = 60;
   }

   public virtual void Awake()
   {
      myTransform = base.transform;
   }

   public virtual void Start()
   {
      dead = false;
      target = GameObject.FindGameObjectWithTag("Player");
      coolTime = 0f;
      if (Application.loadedLevelName != "Main")
      {
         playerDistance = 20;
      }
      if (!CollosseumTrigger.gameOn)
      {
         PlayerLevels playerLevels = (PlayerLevels)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerLevels));
         // Averages the player's five upgrade levels to scale starting health, outside a running
         // colosseum round only.
         float levels = (PlayerLevels.runLevel + PlayerLevels.jumpLevel + PlayerLevels.rekylLevel + PlayerLevels.hipFireLevel + PlayerLevels.healthLevel) / 5;
         // Example: an average level of 15 gives 100 * (15 + 85) / 100 = 100, and an average of 5
         // gives 90.
         float levelHealth = Health * ((levels + 85f) / 100f);
         Health = Mathf.RoundToInt(levelHealth);
      }
      // FixedUpdate stays off until EnemyActivator enables this component, once the player is
      // within playerDistance.
      enabled = false;
   }

   public virtual void OnMouseEnter()
   {
      target = GameObject.FindGameObjectWithTag("Player");
      if (transform.gameObject.tag == "Enemy" && target.GetComponent(typeof(CrossHair)) != null)
      {
         ((CrossHair)target.GetComponent(typeof(CrossHair))).ChangeColor("Enemy");
      }
      else if (transform.gameObject.tag == "EnemyChest" && target.GetComponent(typeof(CrossHair)) != null)
      {
         ((CrossHair)target.GetComponent(typeof(CrossHair))).ChangeColor("Nothing");
      }
   }

   public virtual void OnMouseExit()
   {
      target = GameObject.FindGameObjectWithTag("Player");
      if (target.GetComponent(typeof(CrossHair)) != null)
      {
         ((CrossHair)target.GetComponent(typeof(CrossHair))).ChangeColor("Nothing");
      }
   }

   public virtual void FixedUpdate()
   {
      if (!dead && transform.gameObject.tag != "EnemyChest")
      {
         // In FixedUpdate Time.deltaTime is the fixed step, so with attackTimer 1 and a 0.02 step
         // the countdown takes about 50 steps. The clamp below lets it land exactly on zero, which
         // is the only value that triggers Attack.
         if (!(coolTime <= 0f))
         {
            coolTime -= Time.deltaTime;
         }
         if (!(coolTime >= 0f))
         {
            coolTime = 0f;
         }
         if (coolTime == 0f)
         {
            Attack();
            coolTime = attackTimer;
         }
         Vector3 targetPosition = target.transform.position;
         // Flattening the target height keeps the rotation to yaw only, so the enemy never tilts
         // up or down toward the player.
         targetPosition.y = transform.position.y;
         Quaternion rotation = Quaternion.LookRotation(targetPosition - transform.position);
         transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Rotation * Time.deltaTime);
         distance = Vector3.Distance(target.transform.position, transform.position);
         // Stopping 0.2 short of maxDistance leaves the enemy inside the range Attack checks,
         // because Attack needs a distance below maxDistance.
         if (!(distance <= maxDistance - 0.2f))
         {
            myTransform.Translate(Vector3.forward * (Speed * Time.deltaTime));
         }
      }
   }

   public virtual void Attack()
   {
      distance = Vector3.Distance(target.transform.position, transform.position);
      if (!(distance >= maxDistance))
      {
         dir = (target.transform.position - transform.position).normalized;
         direction = Vector3.Dot(dir, transform.forward);
         // A dot product above 0.5 means the player lies within about 60 degrees of the enemy's
         // forward direction.
         if (!(direction <= 0.5f))
         {
            PlayerHealth playerHealth = (PlayerHealth)target.GetComponent(typeof(PlayerHealth));
            playerHealth.RemoveHealth(damage);
         }
      }
   }

   public virtual void ApplyDamage(float damage)
   {
      // Each hit triples the activation radius while it is under 100, so the default 50 becomes
      // 150, and 20 becomes 60 and then 180.
      if (playerDistance < 100)
      {
         playerDistance *= 3;
      }
      Health -= damage;
      // The dead check starts Die only once, even if more hits land before the object is
      // destroyed.
      if (!(Health > 0f) && !dead)
      {
         // Making the body non-kinematic lets it fall under physics; Die also frees the
         // constraints below.
         rigidbody.isKinematic = false;
         StartCoroutine(Die());
      }
   }

   public virtual IEnumerator Die()
   {
      CancelInvoke();
      transform.GetChild(0).renderer.material = deadMat;
      // With the new tag, FixedUpdate skips all logic and OnMouseEnter shows the "Nothing"
      // crosshair. EnemyActivator and EnemySpawn also stop finding the body, because they search
      // by the "Enemy" tag.
      transform.gameObject.tag = "EnemyChest";
      ((CrossHair)target.GetComponent(typeof(CrossHair))).ChangeColor("Nothing");
      Inventory.enemyKills++;
      dead = true;
      if (boss)
      {
         // When a boss dies, EnemySpawn is told to place a new boss.
         GameObject.Find("EnemySpawn").BroadcastMessage("SpawnBoss");
      }
      rigidbody.constraints = RigidbodyConstraints.None;
      ((RandomObjects)GetComponent(typeof(RandomObjects))).enabled = true;
      yield return new WaitForSeconds(deadTime);
      Destroy(gameObject);
   }

   public virtual void Main()
   {
   }
}
