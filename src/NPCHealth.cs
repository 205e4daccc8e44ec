/*
 * Tracks an NPC's health and replaces the NPC with a dead prop when health is gone. ApplyDamage
 * ignores hits once health is at or below zero. For badGuy NPCs it first calls NPCEnemy.GotShot to
 * widen their range. Detonate resets the player's crosshair, puts every Turret on alert if alert
 * is set, destroys the NPC and spawns deadReplacement matching the live pose.
 */
using System;
using UnityEngine;

[Serializable]
public class NPCHealth : MonoBehaviour
{
   public float health;

   public Transform deadReplacement;

   public bool alert;

   public bool badGuy;

   public NPCHealth()
   {
      health = 100f;
   }

   public virtual void ApplyDamage(float damage)
   {
      // Checking health before subtracting ensures Detonate runs only once.
      if (!(health <= 0f))
      {
         if (badGuy)
         {
            ((NPCEnemy)GetComponent(typeof(NPCEnemy))).GotShot();
         }
         health -= damage;
         if (!(health > 0f))
         {
            Detonate();
         }
      }
   }

   public virtual void Detonate()
   {
      ((CrossHair)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CrossHair))).ChangeColor("Nothing");
      if (alert)
      {
         GameObject[] turrets = GameObject.FindGameObjectsWithTag("Turret");
         for (int i = 0; i < turrets.Length; i++)
         {
            GameObject turret = turrets[i];
            ((Turret)turret.GetComponent(typeof(Turret))).threat = true;
         }
      }
      Destroy(gameObject);
      // Unity delays Destroy until the end of the frame, so the live transform can still be read
      // for the copy below.
      if ((bool)deadReplacement)
      {
         Transform dead = (Transform)UnityEngine.Object.Instantiate(deadReplacement, transform.position, transform.rotation);
         CopyTransformsRecurse(transform, dead);
      }
   }

   /// <summary>
   /// Copies position and rotation from each live bone to the dead bone of the same name, recursing
   /// through the dead hierarchy. Children with no live match by name are skipped along with their
   /// subtrees.
   /// </summary>
   public static void CopyTransformsRecurse(Transform live, Transform dead)
   {
      dead.position = live.position;
      dead.rotation = live.rotation;
      foreach (object item in dead)
      {
         Transform deadChild = (Transform)item;
         Transform liveChild = live.Find(deadChild.name);
         if ((bool)liveChild)
         {
            CopyTransformsRecurse(liveChild, deadChild);
         }
      }
   }

   public virtual void Main()
   {
   }
}
