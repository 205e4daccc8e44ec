using System;
using UnityEngine;

[Serializable]
public class EnemySpawn : MonoBehaviour
{
   public int maxDistance;

   public int maxEnemies;

   public GameObject player;

   public GameObject[] enemies;

   public Transform Enemy1;

   public Transform Enemy2;

   public Transform ShootingEnemy;

   public Transform NPCEnemy;

   public Transform bossEnemy;

   private object pos;

   private Transform spawn;

   private GameObject[] spawns;

   public EnemySpawn()
   {
      maxDistance = 50;
      maxEnemies = 10;
   }

   public virtual void Start()
   {
      player = GameObject.FindGameObjectWithTag("Player");
      spawns = GameObject.FindGameObjectsWithTag("Spawn");
   }

   public virtual void SearchEnemies()
   {
      enemies = GameObject.FindGameObjectsWithTag("Enemy");
      if (enemies.Length < maxEnemies || enemies[0] == null)
      {
         for (int num = enemies.Length; num < maxEnemies; num++)
         {
            SpawnEnemy();
         }
      }
      if (GameObject.FindGameObjectWithTag("Player") != null)
      {
         float num2 = default(float);
         GameObject[] array = enemies;
         for (int i = 0; i < array.Length; i++)
         {
            GameObject gameObject = array[i];
            num2 = Vector3.Distance(gameObject.transform.position, player.transform.position);
            if (num2 > 350f)
            {
               Destroy(gameObject);
            }
         }
      }
   }

   public virtual void SpawnEnemy()
   {
      Transform transform = GameObject.FindGameObjectWithTag("Player").transform;
      float x = default(float);
      x = UnityEngine.Random.Range(transform.position.x - 150f, transform.position.x + 150f);
      float z = default(float);
      z = UnityEngine.Random.Range(transform.position.z - 150f, transform.position.z + 150f);
      Vector3 vector2 = new Vector3(x, 0f, z);
      vector2.y = Terrain.activeTerrain.SampleHeight(vector2) + 12f;
      if (vector2.y == 12f)
      {
         SpawnEnemy();
      }
      else
      {
         if (!(DayNight.inGameHours <= 6f) && !(DayNight.inGameHours >= 18f))
         {
            int num = UnityEngine.Random.Range(1, 4);
            if (num == 1)
            {
               spawn = (Transform)UnityEngine.Object.Instantiate(ShootingEnemy, vector2, Quaternion.identity);
            }
            else if (num == 2)
            {
               spawn = (Transform)UnityEngine.Object.Instantiate(NPCEnemy, vector2, Quaternion.identity);
            }
            else
            {
               spawn = (Transform)UnityEngine.Object.Instantiate(Enemy1, vector2, Quaternion.identity);
            }
         }
         if (DayNight.inGameHours < 6f || !(DayNight.inGameHours <= 18f))
         {
            int num2 = UnityEngine.Random.Range(1, 4);
            if (num2 == 1)
            {
               spawn = (Transform)UnityEngine.Object.Instantiate(ShootingEnemy, vector2, Quaternion.identity);
            }
            else if (num2 == 2)
            {
               spawn = (Transform)UnityEngine.Object.Instantiate(NPCEnemy, vector2, Quaternion.identity);
            }
            else
            {
               spawn = (Transform)UnityEngine.Object.Instantiate(Enemy2, vector2, Quaternion.identity);
            }
         }
         for (int i = 0; i < spawns.Length; i++)
         {
            float num3 = Vector3.Distance(spawns[i].transform.position, ((Component)spawn).transform.position);
            if (!(num3 >= (float)maxDistance))
            {
               Destroy(((Component)spawn).gameObject);
            }
         }
      }
   }

   public virtual void SpawnBoss()
   {
      Transform transform = GameObject.FindGameObjectWithTag("Player").transform;
      float x = default(float);
      x = UnityEngine.Random.Range(transform.position.x - 250f, transform.position.x + 250f);
      float z = default(float);
      z = UnityEngine.Random.Range(transform.position.z - 250f, transform.position.z + 250f);
      Vector3 vector2 = new Vector3(x, 0f, z);
      vector2.y = Terrain.activeTerrain.SampleHeight(vector2) + 12f;
      if (vector2.y == 12f)
      {
         SpawnBoss();
      }
      else
      {
         spawn = (Transform)UnityEngine.Object.Instantiate(bossEnemy, vector2, Quaternion.identity);
         for (int i = 0; i < spawns.Length; i++)
         {
            float num = Vector3.Distance(spawns[i].transform.position, ((Component)spawn).transform.position);
            if (!(num >= (float)maxDistance))
            {
               Destroy(((Component)spawn).gameObject);
               SpawnBoss();
               break;
            }
         }
      }
   }

   public virtual void Main()
   {
      InvokeRepeating("SearchEnemies", 3f, 5f);
   }
}
