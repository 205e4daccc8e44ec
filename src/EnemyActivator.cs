using System;
using UnityEngine;

[Serializable]
public class EnemyActivator : MonoBehaviour
{
   public GameObject player;

   public virtual void Start()
   {
      player = GameObject.FindGameObjectWithTag("Player");
   }

   public virtual void FindEnemies()
   {
      GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
      for (int i = 0; i < enemies.Length; i++)
      {
         GameObject gameObject = enemies[i];
         float distance = Vector3.Distance(gameObject.transform.position, player.transform.position);
         float activeDistance;
         if (gameObject.GetComponent(typeof(Enemy)) != null)
         {
            activeDistance = ((Enemy)gameObject.GetComponent(typeof(Enemy))).playerDistance;
         }
         else if (gameObject.GetComponent(typeof(ShootingEnemy)) != null)
         {
            activeDistance = ((ShootingEnemy)gameObject.GetComponent(typeof(ShootingEnemy))).playerDistance;
         }
         else
         {
            activeDistance = ((NPCEnemy)gameObject.GetComponent(typeof(NPCEnemy))).maximumDistance;
         }
         if (distance < activeDistance)
         {
            if (gameObject.GetComponent(typeof(Enemy)) != null)
            {
               ((Enemy)gameObject.GetComponent(typeof(Enemy))).enabled = true;
            }
            else if (gameObject.GetComponent(typeof(ShootingEnemy)) != null)
            {
               ((ShootingEnemy)gameObject.GetComponent(typeof(ShootingEnemy))).enabled = true;
            }
            else
            {
               ((NPCEnemy)gameObject.GetComponent(typeof(NPCEnemy))).enabled = true;
               ((NPCEnemy)gameObject.GetComponent(typeof(NPCEnemy))).DoWalkAnimation();
            }
            gameObject.rigidbody.isKinematic = false;
         }
         else
         {
            if (gameObject.GetComponent(typeof(Enemy)) != null)
            {
               ((Enemy)gameObject.GetComponent(typeof(Enemy))).enabled = false;
            }
            else if (gameObject.GetComponent(typeof(ShootingEnemy)) != null)
            {
               ((ShootingEnemy)gameObject.GetComponent(typeof(ShootingEnemy))).enabled = false;
            }
            else
            {
               ((NPCEnemy)gameObject.GetComponent(typeof(NPCEnemy))).DoIdleAnimation();
               ((NPCEnemy)gameObject.GetComponent(typeof(NPCEnemy))).enabled = false;
            }
            gameObject.rigidbody.isKinematic = true;
         }
      }
   }

   public virtual void Main()
   {
      InvokeRepeating("FindEnemies", 3f, 2f);
   }
}
