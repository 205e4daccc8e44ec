/*
 * Runs the arena round: entering the trigger starts it, and SearchEnemies tops the arena up to
 * maxEnemies with random spawns. Update counts kills against a baseline, and OnGUI shows kills and
 * gold. The static gameOn flag is shared with CollosseumStarter and ExitTrigger, which read it to
 * decide what a lever or exit does.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public partial class CollosseumTrigger : MonoBehaviour
{
	[NonSerialized] public static bool gameOn;
	public bool canCount;
	public GameObject gateManager;
	public GameObject secondGate;
	public Transform[] spawnPoints;
	public int maxEnemies;
	public Transform[] enemyTypes;
	public GameObject triggerExit;
	public GameObject turret;
	/// <summary>
	/// Baseline of Inventory.enemyKills; kills this round are the difference from it.
	/// </summary>
	private int startEnemies;
	public int enemiesKilled;

	public CollosseumTrigger()
	{
		maxEnemies = 5;
	}

	public virtual void OnGUI()
	{
		if (gameOn && !Inventory.InventoryOn)
		{
			GUI.depth = 10;
			// A centred 330-pixel bar at the top, one fifteenth of the screen high.
			GUILayout.BeginArea(new Rect(Screen.width / 2 - 165, 2f, 330f, Screen.height / 15), GUI.skin.window);
			GUILayout.BeginHorizontal();
			GUILayout.Label("Enemies killed: " + enemiesKilled);
			GUILayout.Space(5f);
			// Five coins per kill plus 100 per full 50 kills, by integer division: 57 kills gives
			// 285 + 100 = 385.
			GUILayout.Label("Gold coins earned: " + (5 * enemiesKilled + enemiesKilled / 50 * 100));
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Player")
		{
			StartGame();
		}
	}

	public virtual void Update()
	{
		if (canCount)
		{
			enemiesKilled = Inventory.enemyKills - startEnemies;
		}
	}

	public virtual void SearchEnemies()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// Counts every object tagged Enemy in the scene and adds at most one enemy per call.
		if (enemies.Length < maxEnemies)
		{
			StartCoroutine(SpawnEnemy());
		}
	}

	public virtual IEnumerator SpawnEnemy()
	{
		Transform spawnPoint = spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)];
		Transform enemyPrefab = enemyTypes[UnityEngine.Random.Range(0, enemyTypes.Length)];
		Transform spawnedEnemy = (Transform)Instantiate(enemyPrefab, spawnPoint.position, Quaternion.identity);
		Enemy enemy = (Enemy)spawnedEnemy.GetComponent(typeof(Enemy));
		if (enemy != null)
		{
			enemy.playerDistance = 100;
			enemy.Speed = 8;
			enemy.deadTime = 10;
		}
		else
		{
			ShootingEnemy shootingEnemy = (ShootingEnemy)spawnedEnemy.GetComponent(typeof(ShootingEnemy));
			shootingEnemy.playerDistance = 100;
			shootingEnemy.deadTime = 10;
		}
		yield return null;
		RandomObjects randomObjects = (RandomObjects)spawnedEnemy.GetComponent(typeof(RandomObjects));
		randomObjects.Items.Clear();
	}

	public virtual void Main()
	{
	}
}
