/*
 * Saves and restores the state of each scene in PlayerPrefs and sets up the player when a scene
 * starts. Awake either spawns a player from a saved or default position, or broadcasts "Load" to
 * reuse an existing one. Load and Save mirror each other, keeping cars, items, enemies and, in
 * built "Main" scenes, terrain trees as parallel arrays. Every key gets the level name appended,
 * so each scene keeps its own record. A "NoX" flag records a list that was saved empty, so Load
 * skips spawning it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class LevelManager : MonoBehaviour {
	/// <summary>
	/// Inspector-assigned object that MakePlayer and MakeNewPlayer clone; Awake then points it at
	/// the scene's Player-tagged object, which NPCAnimation measures distances from.
	/// </summary>
	public GameObject player;
	public GameObject gui;
	/// <summary>
	/// Hold the instances created by MakePlayer or MakeNewPlayer, typed as object.
	/// </summary>
	public object makeGui;
	public object makePlayer;

	/// <summary>
	/// With no Player in the scene, a "SceneName" key means a save exists, so the player is rebuilt
	/// from it, else a fresh one is made. With a Player already present, a level-name key means the
	/// scene was saved before and is reloaded; otherwise the key is written so the next visit
	/// loads.
	/// </summary>
	public virtual void Awake() {
		GameObject p = GameObject.FindGameObjectWithTag("Player");
		if(p == null) 
			if(PlayerPrefs.HasKey("SceneName"))
				MakePlayer();
			else MakeNewPlayer();
		else if(PlayerPrefs.HasKey(Application.loadedLevelName))
			BroadcastMessage("Load");
		else PlayerPrefs.SetString(Application.loadedLevelName, "Yes!");
		player = GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>
	/// Plays the Animation of every Talk- or Shop-tagged object within 50 units of the player and
	/// stops it beyond that. Each such object needs an Animation component, and player must be set,
	/// as Awake does.
	/// </summary>
	public virtual void NPCAnimation() {
		GameObject[] talks = GameObject.FindGameObjectsWithTag("Talk").Concat(GameObject.FindGameObjectsWithTag("Shop")).ToArray();
		float dist;
		foreach(GameObject current in talks) {
			  dist = Vector3.Distance(current.transform.position, player.transform.position);
			  if(dist <= 50) {
			  	  if(!((Animation)current.GetComponent(typeof(Animation))).isPlaying)
			  	  	((Animation)current.GetComponent(typeof(Animation))).Play();
			  } else if(((Animation)current.GetComponent(typeof(Animation))).isPlaying) ((Animation)current.GetComponent(typeof(Animation))).Stop();
		}
	}

	/// <summary>
	/// Spawns the GUI at a fixed point and the player at the saved PlayerPos coordinates, lifted
	/// 0.75 on Y, then broadcasts "Load" to restore the rest of the scene and clears the loading
	/// flag.
	/// </summary>
	public virtual void MakePlayer() {
		makeGui = (GameObject)UnityEngine.Object.Instantiate(gui, new Vector3(37.41437f, 2.932468f, 5.935059f), Quaternion.identity);
		makePlayer = (GameObject)UnityEngine.Object.Instantiate(player, new Vector3(PlayerPrefs.GetFloat("PlayerPosX"), PlayerPrefs.GetFloat("PlayerPosY") + 0.75f, PlayerPrefs.GetFloat("PlayerPosZ")), Quaternion.identity);
		BroadcastMessage("Load");
		Loading.loadingOn = false;
	}

	/// <summary>
	/// Unlike MakePlayer, places the player at this manager's own transform and broadcasts no
	/// "Load".
	/// </summary>
	public virtual void MakeNewPlayer() {
		makeGui = (GameObject)UnityEngine.Object.Instantiate(gui, new Vector3(37.41437f, 2.932468f, 5.935059f), Quaternion.identity);
		makePlayer = (GameObject)UnityEngine.Object.Instantiate(player, transform.position, transform.rotation);
		Loading.loadingOn = false;
	}

	public virtual IEnumerator Load() {
		// Restores only when a "TimeOfDay" key exists or the level is "Start".
		if(PlayerPrefs.HasKey("TimeOfDay") || Application.loadedLevelName == "Start") {
			Vector3[] carPositions = PlayerPrefsX.GetVector3Array("CarPos" + Application.loadedLevelName);
			string[] carTypes = PlayerPrefsX.GetStringArray("CarType" + Application.loadedLevelName);
			Quaternion[] carRotations = PlayerPrefsX.GetQuaternionArray("CarRot" + Application.loadedLevelName);
			GameObject[] existingCars;
			// Scene cars are destroyed only when saved car positions exist, so a scene with no
			// saved cars keeps its defaults.
			if(carPositions.Length != 0) {
				existingCars = GameObject.FindGameObjectsWithTag("Car");
				foreach(GameObject car in existingCars)
					UnityEngine.Object.Destroy(car);
			}
			// Car positions, types and rotations are parallel arrays indexed together, with
			// prefabs loaded from Prefabs/Car/<type>. If the NoCars flag is set it is deleted here
			// instead, so it holds for one load.
			if(!PlayerPrefs.HasKey("NoCars" + Application.loadedLevelName)) 
				for(int index = 0; index < carPositions.Length; index++) 
					UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Car/" + carTypes[index]), carPositions[index], carRotations[index]);
			else PlayerPrefs.DeleteKey("NoCars" + Application.loadedLevelName);
			// Unlike cars, existing items are always cleared before the saved ones are respawned.
			GameObject[] existingItems = GameObject.FindGameObjectsWithTag("Item");
			if(existingItems.Length != 0) {
				foreach(GameObject item in existingItems)  UnityEngine.Object.Destroy(item);
			}
			if(!PlayerPrefs.HasKey("NoItems" + Application.loadedLevelName)) {
				string[] itemNames = PlayerPrefsX.GetStringArray("ItemsName" + Application.loadedLevelName);
				Vector3[] itemPositions = PlayerPrefsX.GetVector3Array("ItemsPos" + Application.loadedLevelName);
				Quaternion[] itemRotations = PlayerPrefsX.GetQuaternionArray("ItemsRot" + Application.loadedLevelName);
				Vector3[] itemScales = PlayerPrefsX.GetVector3Array("ItemsScale" + Application.loadedLevelName);
				int[] itemStacks = PlayerPrefsX.GetIntArray("ItemsStacks" + Application.loadedLevelName);
				for(int index = 0; index < itemNames.Length; index++) {
					Quaternion itemRotation = default(Quaternion);
					// Rotations are used only if Save wrote ItemsRot, which it deletes whenever no
					// items exist; otherwise items spawn unrotated.
					if(PlayerPrefs.HasKey("ItemsRot" + Application.loadedLevelName)) itemRotation = itemRotations[index]; else	itemRotation = Quaternion.identity;				
					GameObject spawnedItem = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + itemNames[index]), itemPositions[index], itemRotation);
					if(itemScales.Length > 0) {
						spawnedItem.transform.localScale = itemScales[index];
					}
					spawnedItem.transform.tag = "Item";
					// One saved int per item holds the money amount for "Money" items and the
					// stack count for all others, matching how Save fills ItemsStacks.
					if(!(((OneObject)spawnedItem.GetComponent(typeof(OneObject))).fakeItem.type == "Money")) {
						((OneObject)spawnedItem.GetComponent(typeof(OneObject))).fakeItem.stacks = itemStacks[index];
					} else {
						((OneObject)spawnedItem.GetComponent(typeof(OneObject))).fakeItem.money = itemStacks[index];
					}
					// Weapon types get their BoxCollider enabled and a Rigidbody added so they act
					// as physical pickups.
					if(((OneObject)spawnedItem.GetComponent(typeof(OneObject))).fakeItem.type == "Primary" 
						|| ((OneObject)spawnedItem.GetComponent(typeof(OneObject))).fakeItem.type == "Secondary" 
						|| ((OneObject)spawnedItem.GetComponent(typeof(OneObject))).fakeItem.type == "Melee") {
							((BoxCollider)spawnedItem.GetComponent(typeof(BoxCollider))).enabled = true;
							spawnedItem.AddComponent(typeof(Rigidbody));
					}
					Item currentItem = (Item) (((OneObject)spawnedItem.GetComponent(typeof(OneObject))).fakeItem);
					// Building cubes are grouped under a "BMGroup" object named item name plus
					// "G". Once a group reaches 100 children it is renamed with an "F" suffix, so
					// the next Find misses and a new group starts. For example, 250 "Wall" cubes
					// give two full "WallGF" groups of 100 and one "WallG" group of 50.
					if(currentItem.type == "Building Cube") {
						GameObject buildingGroup = GameObject.Find(currentItem.name + "G");
						if(buildingGroup == null) {
							GameObject newGroup = new GameObject();
							newGroup.transform.name = currentItem.name + "G";
							newGroup.transform.tag = "BMGroup";
							spawnedItem.transform.parent = newGroup.transform;
						} else {
							spawnedItem.transform.parent = buildingGroup.transform;
							if(GameObject.Find(currentItem.name + "G").transform.childCount >= 100)
								buildingGroup.transform.name = buildingGroup.transform.name + "F";
						}
					}
				}
			}
            // Chests restore their own contents through their Load handler.
            GameObject[] chests = GameObject.FindGameObjectsWithTag("Chest");
            foreach(GameObject chest in chests)
				chest.BroadcastMessage("Load");
				Vector3[] enemyPositions = PlayerPrefsX.GetVector3Array("EnemyPos" + Application.loadedLevelName);
				string[] enemyTypes = PlayerPrefsX.GetStringArray("EnemyType" + Application.loadedLevelName);
				// Existing enemies are replaced only when saved positions exist; saved enemies
				// spawn from Prefabs/Enemies/<type> with identity rotation.
				if(enemyPositions.Length != 0) {
					GameObject[] existingEnemies = GameObject.FindGameObjectsWithTag("Enemy");
					foreach(GameObject enemy in existingEnemies) UnityEngine.Object.Destroy(enemy);
				}
				if(!PlayerPrefs.HasKey("NoEnemies" + Application.loadedLevelName)) 
					for(int index = 0; index < enemyPositions.Length; index++) 
						UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Enemies/" + enemyTypes[index]), enemyPositions[index], Quaternion.identity);
					// Trees are restored only in a built player on "Main", matching the same
					// condition in Save.
					if(!Application.isEditor && Application.loadedLevelName == "Main") {
			Vector3[] treePositions = PlayerPrefsX.GetVector3Array("TreePos" + Application.loadedLevelName);
			if(treePositions.Length != 0)
				Terrain.activeTerrain.terrainData.treeInstances = new TreeInstance[0];
			if(!PlayerPrefs.HasKey("NoTrees" + Application.loadedLevelName)) {
				List<TreeInstance> treeList = new List<TreeInstance>();
				// Each saved position is rebuilt as an instance of prototype 0 at unit scale and
				// white colours; positions are used in the same terrain space Save read them from.
				for(int treeIndex = 0; treeIndex < treePositions.Length; treeIndex++) {
					TreeInstance treeInstance = default(TreeInstance);
					treeInstance.prototypeIndex = 0;
					treeInstance.position = treePositions[treeIndex];
					treeInstance.widthScale = 1;
					treeInstance.heightScale = 1;
					treeInstance.color = UnityEngine.Color.white;
					treeInstance.lightmapColor = UnityEngine.Color.white;
					treeList.Add(treeInstance);
				}
				Terrain.activeTerrain.terrainData.treeInstances = new TreeInstance[treeList.Count];
				Terrain.activeTerrain.terrainData.treeInstances = treeList.ToArray();

				Terrain.activeTerrain.terrainData.SetHeights(0, 0, (float[,])Array.CreateInstance(typeof(float), new int[2]));
				Terrain.activeTerrain.terrainData.SetHeights(0, 0, (float[,])Array.CreateInstance(typeof(float), new int[2]));
				}
			else PlayerPrefs.DeleteKey("NoTrees" + Application.loadedLevelName);
			}
			// Waits one frame, after the destroyed objects are removed at the end of the frame,
			// before CombineMesh is added to every building group.
			yield return null;
			GameObject[] combineGroups = GameObject.FindGameObjectsWithTag("BMGroup");
			foreach(GameObject group in combineGroups) {
				group.AddComponent("CombineMesh");
			}
		}
	}

	/// <summary>
	/// Each category is stored as parallel arrays under level-suffixed keys when non-empty,
	/// clearing its "No" flag; when empty, only the flag is set and old arrays remain.
	/// </summary>
	public virtual void Save() {
		GameObject[] enemyGo = GameObject.FindGameObjectsWithTag("Enemy");
		Vector3[] enemyPos = new Vector3[enemyGo.Length];
		string[] enemyNav = new string[enemyGo.Length];
		for(int i = 0; i < enemyGo.Length; ++i) {
			enemyPos[i] = enemyGo[i].transform.position;
			// The name comes from Enemy if present, else from NPCEnemy when there is no
			// ShootingEnemy, else from ShootingEnemy.
			enemyNav[i] = !(enemyGo[i].GetComponent(typeof(Enemy)) == null) ? ((Enemy)enemyGo[i].GetComponent(typeof(Enemy))).navn : !(enemyGo[i].GetComponent(typeof(ShootingEnemy)) != null) ? ((NPCEnemy)enemyGo[i].GetComponent(typeof(NPCEnemy))).navn : ((ShootingEnemy)enemyGo[i].GetComponent(typeof(ShootingEnemy))).navn;
		}
		if(enemyGo.Length != 0) {
			if (!PlayerPrefsX.SetVector3Array("EnemyPos" + Application.loadedLevelName, enemyPos))
		        Debug.Log("Can't save enemy positions!");
		    if (!PlayerPrefsX.SetStringArray("EnemyType" + Application.loadedLevelName, enemyNav))
		        Debug.Log("Can't save enemy types!");
		    PlayerPrefs.DeleteKey("NoEnemies" + Application.loadedLevelName);
		} else PlayerPrefs.SetString("NoEnemies" + Application.loadedLevelName, "Yes");
		GameObject[] vehiObj = GameObject.FindGameObjectsWithTag("Car");
		Vector3[] vehiPos = new Vector3[vehiObj.Length];
		string[] vehiType = new string[vehiObj.Length];
		Quaternion[] vehiRot = new Quaternion[vehiObj.Length];
		for(int i = 0; i < vehiObj.Length; ++i) {
			vehiPos[i] = vehiObj[i].transform.position;
			vehiType[i] = ((CarManager)vehiObj[i].GetComponent(typeof(CarManager))).carType;
			vehiRot[i] = vehiObj[i].transform.rotation;
		}
		if(vehiObj.Length != 0) {
			if (!PlayerPrefsX.SetVector3Array("CarPos" + Application.loadedLevelName, vehiPos))
		        Debug.Log("Can't save enemy positions!");
		    if (!PlayerPrefsX.SetStringArray("CarType" + Application.loadedLevelName, vehiType))
		        Debug.Log("Can't save enemy types!");
		    if (!PlayerPrefsX.SetQuaternionArray("CarRot" + Application.loadedLevelName, vehiRot))
		        Debug.Log("Can't save enemy types!");
			PlayerPrefs.DeleteKey("NoCars" + Application.loadedLevelName);
		}
		else PlayerPrefs.SetString("NoCars" + Application.loadedLevelName, "Yes");
		GameObject[] itemsObj = GameObject.FindGameObjectsWithTag("Item");
		string[] itemName = new string[itemsObj.Length];
		Vector3[] itemPos = new Vector3[itemsObj.Length];
		Quaternion[] itemRot = new Quaternion[itemsObj.Length];
		int[] itemStacks = new int[itemsObj.Length];
		Vector3[] itemScale = new Vector3[itemsObj.Length];
		// Cleared first so that with no items the key is absent and Load falls back to identity
		// rotation.
		PlayerPrefs.DeleteKey("ItemsRot" + Application.loadedLevelName);
		for(int i = 0; i < itemsObj.Length; ++i) {
			itemName[i] = ((OneObject)itemsObj[i].GetComponent(typeof(OneObject))).fakeItem.name;
			itemPos[i] = itemsObj[i].transform.position;
			itemRot[i] = itemsObj[i].transform.rotation;
			itemScale[i] = itemsObj[i].transform.localScale;
			// Mirrors Load: money items save their money amount in the stacks slot.
			if (((OneObject)itemsObj[i].GetComponent(typeof(OneObject))).fakeItem.type != "Money") 
				itemStacks[i] = ((OneObject)itemsObj[i].GetComponent(typeof(OneObject))).fakeItem.stacks;
			else itemStacks[i] = ((OneObject)itemsObj[i].GetComponent(typeof(OneObject))).fakeItem.money;
		}
		if(itemName.Length != 0) {
			if (!PlayerPrefsX.SetStringArray("ItemsName" + Application.loadedLevelName, itemName))
		        Debug.Log("Can't save enemy positions!");
		    if (!PlayerPrefsX.SetVector3Array("ItemsPos" + Application.loadedLevelName, itemPos))
		        Debug.Log("Can't save enemy types!");
		    if (!PlayerPrefsX.SetQuaternionArray("ItemsRot" + Application.loadedLevelName, itemRot))
		        Debug.Log("Can't save enemy types!");
		    if (!PlayerPrefsX.SetVector3Array("ItemsScale" + Application.loadedLevelName, itemScale))
		        Debug.Log("Can't save enemy types!");
		    if (!PlayerPrefsX.SetIntArray("ItemsStacks" + Application.loadedLevelName, itemStacks))
		        Debug.Log("Can't save enemy types!");
			PlayerPrefs.DeleteKey("NoItems" + Application.loadedLevelName);
		}
		else PlayerPrefs.SetString("NoItems" + Application.loadedLevelName, "Yes");
        GameObject[] chests = GameObject.FindGameObjectsWithTag("Chest");
        foreach(GameObject g in chests)
			g.BroadcastMessage("Save");
		// Only the first Turret-tagged object is saved.
		if(GameObject.FindGameObjectWithTag("Turret") != null)
			((Turret)GameObject.FindGameObjectWithTag("Turret").GetComponent(typeof(Turret))).Save();
		// Tree positions are saved only in a built player on "Main", and each position is also
		// printed to the console.
		if(!Application.isEditor && Application.loadedLevelName == "Main") {
			TreeInstance[] treeInst = Terrain.activeTerrain.terrainData.treeInstances;
			Vector3[] treePos = new Vector3[treeInst.Length];
			for(int treeNum = 0; treeNum < treeInst.Length; treeNum++) {
				treePos[treeNum] = treeInst[treeNum].position;
				MonoBehaviour.print(treeInst[treeNum].position);
			}
			if(treePos.Length != 0) {
				if (!PlayerPrefsX.SetVector3Array("TreePos" + Application.loadedLevelName, treePos))
			        Debug.Log("Can't save enemy positions!");
				PlayerPrefs.DeleteKey("NoTrees" + Application.loadedLevelName);
			}
			else PlayerPrefs.SetString("NoTrees" + Application.loadedLevelName, "Yes");
		}
	}

	/// <summary>
	/// Schedules NPCAnimation every 10 seconds, starting after 3.
	/// </summary>
	public virtual void Main() {
		InvokeRepeating("NPCAnimation", 3, 10);
	}

	public LevelManager() {
	}
}
