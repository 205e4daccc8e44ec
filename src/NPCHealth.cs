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
      if (!(health <= 0f))
      {
         if (badGuy)
         {
            ((NPCEnemy)((Component)this).GetComponent(typeof(NPCEnemy))).GotShot();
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
         GameObject[] array = GameObject.FindGameObjectsWithTag("Turret");
         GameObject[] array2 = array;
         for (int i = 0; i < array2.Length; i++)
         {
            GameObject gameObject = array2[i];
            ((Turret)gameObject.GetComponent(typeof(Turret))).threat = true;
         }
      }
      Destroy(((Component)this).gameObject);
      if ((bool)deadReplacement)
      {
         Transform transform = (Transform)UnityEngine.Object.Instantiate(deadReplacement, ((Component)this).transform.position, ((Component)this).transform.rotation);
         CopyTransformsRecurse(((Component)this).transform, transform);
      }
   }

   public static void CopyTransformsRecurse(Transform live, Transform dead)
   {
      dead.position = live.position;
      dead.rotation = live.rotation;
      foreach (object item in dead)
      {
         Transform transform = (Transform)item;
         Transform transform2 = live.Find(((UnityEngine.Object)transform).name);
         if ((bool)transform2)
         {
            CopyTransformsRecurse(transform2, transform);
         }
      }
   }

   public virtual void Main()
   {
   }
}
