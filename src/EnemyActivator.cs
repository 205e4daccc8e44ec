/*
 * Turns enemy behaviour on and off by distance, every 2 seconds after a 3-second delay once Main
 * has run. Each object tagged "Enemy" is checked for an Enemy, then a ShootingEnemy, and otherwise
 * treated as an NPCEnemy. Its activation radius is compared with its distance to the player.
 * Inside that radius the component is enabled and the rigidbody made dynamic, and NPCs start
 * walking. Outside it the component is disabled and the rigidbody made kinematic, and NPCs go
 * idle.
 */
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
         GameObject enemy = enemies[i];
         float distance = Vector3.Distance(enemy.transform.position, player.transform.position);
         float activeDistance;
         if (enemy.GetComponent(typeof(Enemy)) != null)
         {
            // The radius comes from playerDistance, or from maximumDistance for an NPC. Both grow
            // when the enemy is shot, so wounded enemies stay active from farther away.
            activeDistance = ((Enemy)enemy.GetComponent(typeof(Enemy))).playerDistance;
         }
         else if (enemy.GetComponent(typeof(ShootingEnemy)) != null)
         {
            activeDistance = ((ShootingEnemy)enemy.GetComponent(typeof(ShootingEnemy))).playerDistance;
         }
         else
         {
            // Any tagged object that has neither of the first two components must carry an
            // NPCEnemy, or this cast yields null.
            activeDistance = ((NPCEnemy)enemy.GetComponent(typeof(NPCEnemy))).maximumDistance;
         }
         if (distance < activeDistance)
         {
            if (enemy.GetComponent(typeof(Enemy)) != null)
            {
               ((Enemy)enemy.GetComponent(typeof(Enemy))).enabled = true;
            }
            else if (enemy.GetComponent(typeof(ShootingEnemy)) != null)
            {
               ((ShootingEnemy)enemy.GetComponent(typeof(ShootingEnemy))).enabled = true;
            }
            else
            {
               ((NPCEnemy)enemy.GetComponent(typeof(NPCEnemy))).enabled = true;
               ((NPCEnemy)enemy.GetComponent(typeof(NPCEnemy))).DoWalkAnimation();
            }
            enemy.rigidbody.isKinematic = false;
         }
         else
         {
            if (enemy.GetComponent(typeof(Enemy)) != null)
            {
               ((Enemy)enemy.GetComponent(typeof(Enemy))).enabled = false;
            }
            else if (enemy.GetComponent(typeof(ShootingEnemy)) != null)
            {
               ((ShootingEnemy)enemy.GetComponent(typeof(ShootingEnemy))).enabled = false;
            }
            else
            {
               ((NPCEnemy)enemy.GetComponent(typeof(NPCEnemy))).DoIdleAnimation();
               ((NPCEnemy)enemy.GetComponent(typeof(NPCEnemy))).enabled = false;
            }
            // Far enemies are made kinematic, so physics does not move them while their behaviour
            // is off.
            enemy.rigidbody.isKinematic = true;
         }
      }
   }

   public virtual void Main()
   {
      InvokeRepeating("FindEnemies", 3f, 2f);
   }
}
