/*
 * Keeps the world populated with enemies around the player. Every 5 seconds SearchEnemies spawns
 * enough enemies to bring the "Enemy"-tagged count up to maxEnemies, then destroys tagged enemies
 * more than 350 units from the player. SpawnEnemy and SpawnBoss pick a random point in a square
 * around the player and set its height from the terrain plus 12. They discard any instance that
 * lands closer than maxDistance to an object tagged "Spawn". Daytime and nighttime spawns draw
 * from different melee prefabs.
 */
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
         // Example: with 7 tagged enemies and maxEnemies 10, SpawnEnemy runs three times. The
         // distance cull below uses the array taken before these spawns.
         for (int i = enemies.Length; i < maxEnemies; i++)
         {
            SpawnEnemy();
         }
      }
      if (GameObject.FindGameObjectWithTag("Player") != null)
      {
         for (int i = 0; i < enemies.Length; i++)
         {
            GameObject enemy = enemies[i];
            float distance = Vector3.Distance(enemy.transform.position, player.transform.position);
            if (distance > 350f)
            {
               Destroy(enemy);
            }
         }
      }
   }

   public virtual void SpawnEnemy()
   {
      Transform playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
      // The point is uniform in a 300 by 300 square centred on the player.
      float x = UnityEngine.Random.Range(playerTransform.position.x - 150f, playerTransform.position.x + 150f);
      float z = UnityEngine.Random.Range(playerTransform.position.z - 150f, playerTransform.position.z + 150f);
      Vector3 spawnPosition = new Vector3(x, 0f, z);
      spawnPosition.y = Terrain.activeTerrain.SampleHeight(spawnPosition) + 12f;
      // A result of exactly 12 means the sampled terrain height was zero, so the method recurses
      // with a fresh random point.
      if (spawnPosition.y == 12f)
      {
         SpawnEnemy();
      }
      else
      {
         // Hours strictly between 6 and 18 spawn daytime enemies with Enemy1, and the next block
         // uses Enemy2 for hours below 6 or above 18. At exactly 6 or 18, neither block
         // instantiates anything.
         if (!(DayNight.inGameHours <= 6f) && !(DayNight.inGameHours >= 18f))
         {
            // Random.Range with integers excludes the upper bound, so this yields 1, 2 or 3, each
            // type with one chance in three.
            int enemyType = UnityEngine.Random.Range(1, 4);
            if (enemyType == 1)
            {
               spawn = (Transform)UnityEngine.Object.Instantiate(ShootingEnemy, spawnPosition, Quaternion.identity);
            }
            else if (enemyType == 2)
            {
               spawn = (Transform)UnityEngine.Object.Instantiate(NPCEnemy, spawnPosition, Quaternion.identity);
            }
            else
            {
               spawn = (Transform)UnityEngine.Object.Instantiate(Enemy1, spawnPosition, Quaternion.identity);
            }
         }
         if (DayNight.inGameHours < 6f || !(DayNight.inGameHours <= 18f))
         {
            int enemyType = UnityEngine.Random.Range(1, 4);
            if (enemyType == 1)
            {
               spawn = (Transform)UnityEngine.Object.Instantiate(ShootingEnemy, spawnPosition, Quaternion.identity);
            }
            else if (enemyType == 2)
            {
               spawn = (Transform)UnityEngine.Object.Instantiate(NPCEnemy, spawnPosition, Quaternion.identity);
            }
            else
            {
               spawn = (Transform)UnityEngine.Object.Instantiate(Enemy2, spawnPosition, Quaternion.identity);
            }
         }
         for (int i = 0; i < spawns.Length; i++)
         {
            float distance = Vector3.Distance(spawns[i].transform.position, spawn.transform.position);
            // A regular enemy this close to a spawn point is destroyed without a retry, so the gap
            // is filled on a later SearchEnemies round.
            if (!(distance >= maxDistance))
            {
               Destroy(spawn.gameObject);
            }
         }
      }
   }

   public virtual void SpawnBoss()
   {
      Transform playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
      // Bosses use a wider 500 by 500 square around the player.
      float x = UnityEngine.Random.Range(playerTransform.position.x - 250f, playerTransform.position.x + 250f);
      float z = UnityEngine.Random.Range(playerTransform.position.z - 250f, playerTransform.position.z + 250f);
      Vector3 spawnPosition = new Vector3(x, 0f, z);
      spawnPosition.y = Terrain.activeTerrain.SampleHeight(spawnPosition) + 12f;
      if (spawnPosition.y == 12f)
      {
         SpawnBoss();
      }
      else
      {
         spawn = (Transform)UnityEngine.Object.Instantiate(bossEnemy, spawnPosition, Quaternion.identity);
         for (int i = 0; i < spawns.Length; i++)
         {
            float distance = Vector3.Distance(spawns[i].transform.position, spawn.transform.position);
            if (!(distance >= maxDistance))
            {
               Destroy(spawn.gameObject);
               // Unlike regular enemies, a rejected boss is retried at once. The break stops the
               // loop from checking the destroyed instance against the other spawn points.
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
