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
      GameObject[] array = GameObject.FindGameObjectsWithTag("Enemy");
      float num = default(float);
      float num2 = default(float);
      GameObject[] array2 = array;
      for (int i = 0; i < array2.Length; i++)
      {
         GameObject gameObject = array2[i];
         num = Vector3.Distance(gameObject.transform.position, player.transform.position);
         num2 = default(float);
         if (gameObject.GetComponent(typeof(Enemy)) != null)
         {
            num2 = ((Enemy)gameObject.GetComponent(typeof(Enemy))).playerDistance;
         }
         else if (gameObject.GetComponent(typeof(ShootingEnemy)) != null)
         {
            num2 = ((ShootingEnemy)gameObject.GetComponent(typeof(ShootingEnemy))).playerDistance;
         }
         else
         {
            num2 = ((NPCEnemy)gameObject.GetComponent(typeof(NPCEnemy))).maximumDistance;
         }
         if (num < num2)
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
