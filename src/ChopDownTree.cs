/*
 * Removes and replants terrain trees. DoCut finds the terrain tree nearest the hit point, drops it
 * from the tree list, and spawns DeadReplace in its place with a blast force and three stacks on
 * its item. Pressing V outside the inventory runs AddTree once for each Tree item with stacks.
 * AddTree plants a tree two units ahead and spends Tree stacks.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ChopDownTree : MonoBehaviour
{
	public float range;
	public float BlastForce;
	public GameObject DeadReplace;
	public GameObject Explosion;
	public TerrainData terrainData;
	public object terrain;
	public float spawnRange;
	private Transform mainCam;
	
	public ChopDownTree ()
	{
		range = 30f;
		BlastForce = 30000f;
		spawnRange = 5f;
	}

	public virtual void Start ()
	{
		// Terrain.activeTerrain can be null, so terrainData is read only when a terrain exists.
		terrain = Terrain.activeTerrain;
		if (! (terrain == null))
			terrainData = Terrain.activeTerrain.terrainData;
		mainCam = GameObject.FindGameObjectWithTag("MainCam").transform;
	}
	
	public virtual void DoCut (Vector3 hitPoint)
	{
		terrain = Terrain.activeTerrain;
		if (! (terrain == null))
			terrainData = Terrain.activeTerrain.terrainData;
		if (Explosion != null)
			UnityEngine.Object.Instantiate(Explosion, transform.position, Quaternion.identity);
		bool done = false;
		UnityScript.Lang.Array trees = new UnityScript.Lang.Array();
		float minDistance = float.MaxValue;
		int index = 0;
		TreeInstance nearestTree = default(TreeInstance);
		int i;
		TreeInstance tree;
		Vector3 treePosition;
		float currentDistance;
		for (i = 0; i < terrainData.treeInstances.Length; i++)
		{
			tree = terrainData.treeInstances[i];
			// Tree positions are normalised from 0 to 1, so scaling by the terrain size and adding
			// the terrain origin gives world space. For example, (0.5, 0, 0.25) on a 1000 by 600
			// by 1000 terrain at the origin is (500, 0, 250).
			treePosition = Vector3.Scale(tree.position, terrainData.size) + Terrain.activeTerrain.transform.position;
			currentDistance = Vector3.Distance(treePosition, hitPoint);
			// Only a strictly closer tree replaces the current best, so on a tie the earliest
			// index wins.
			if (! (currentDistance >= minDistance))
			{
				minDistance = currentDistance;
				index = i;
				nearestTree = terrainData.treeInstances[i];
			}
		}
		// The list passes through a UnityScript Array to drop one entry and is then written back
		// as a new TreeInstance array.
		trees = (UnityScript.Lang.Array)(System.Array)terrainData.treeInstances;
		trees.RemoveAt(index);
		terrainData.treeInstances = trees.ToBuiltin(typeof(TreeInstance)) as TreeInstance[];
		GameObject go = ((GameObject) UnityEngine.Object.Instantiate(DeadReplace, Vector3.Scale(nearestTree.position, terrainData.size) + Terrain.activeTerrain.transform.position, Quaternion.identity) as GameObject);
		if (go.rigidbody == null)
			go.AddComponent(typeof(Rigidbody));
		// Spin is capped at 1 before the blast. The blast is centred on this object with radius
		// range times five, which is 150 by default.
		go.rigidbody.maxAngularVelocity = 1;
		go.rigidbody.AddExplosionForce(BlastForce, transform.position, range * 5, 0);
		done = true;
		(go.GetComponent(typeof(OneObject)) as OneObject).fakeItem.stacks = 3;
		terrainData.treeInstances = new TreeInstance[trees.Count];
		terrainData.treeInstances = trees.ToBuiltin(typeof(TreeInstance)) as TreeInstance[];
		// Writes a 0 by 0 height block at the origin, so no height values change.
		if (done)
			terrainData.SetHeights(0, 0, (System.Array.CreateInstance(typeof(float), new int[] {0, 0})) as float[,]);
	}
	
	public virtual void Update ()
	{
		if (!Inventory.InventoryOn)
		{
			if (Input.GetKeyDown(KeyCode.V))
			{
				int i;
				i = 0;
				while (i < Inventory.InvItems.length)
				{
					// Every matching entry triggers one AddTree, and each AddTree spends a stack
					// from every Tree entry.
					if ((Inventory.InvItems[i] as Item).type == "Tree" && (Inventory.InvItems[i] as Item).stacks >= 1)
						AddTree();
					i += 1;
				}
			}
		}
	}
	
	public virtual void AddTree ()
	{
		terrain = Terrain.activeTerrain;
		if (! (terrain == null))
		{
			terrainData = Terrain.activeTerrain.terrainData;
			TreeInstance tree = new TreeInstance();
			tree.prototypeIndex = 0;
			// The new tree goes two units along this object's forward axis.
			Vector3 pos = transform.TransformPoint(Vector3.forward * 2);
			Vector3 where = new Vector3((pos.x - (terrain as Terrain).gameObject.transform.position.x) / terrainData.size.x, 0, (pos.z - (terrain as Terrain).gameObject.transform.position.z) / terrainData.size.z);
			where.y = terrainData.GetInterpolatedHeight(where.x, where.z) / terrainData.size.y;
			// x, y and z are normalised, so a point at x 300 on a terrain starting at 0 and 1000 wide
			// gives 0.3.
			tree.position = where;
			tree.widthScale = 1;
			tree.heightScale = 1;
			tree.color = Color.white;
			tree.lightmapColor = Color.white;
			UnityScript.Lang.Array treesArray = (UnityScript.Lang.Array)(System.Array)terrainData.treeInstances;
			treesArray.Add(tree);
			// The same array round trip as in DoCut, here adding the tree.
			terrainData.treeInstances = new TreeInstance[treesArray.Count];
			terrainData.treeInstances = treesArray.ToBuiltin(typeof(TreeInstance)) as TreeInstance[];
			print(terrainData.treeInstances.Length);
			terrainData.SetHeights(0, 0, (System.Array.CreateInstance(typeof(float), new int[] {0, 0})) as float[,]);
			terrainData.SetHeights(0, 0, (System.Array.CreateInstance(typeof(float), new int[] {0, 0})) as float[,]);
			int i;
			i = 0;
			while (i < Inventory.InvItems.length)
			{
				if ((Inventory.InvItems[i] as Item).type == "Tree" && (Inventory.InvItems[i] as Item).stacks >= 1)
				{
					((Inventory.InvItems[i] as Item)).stacks -= 1;
					// A Tree entry that reaches zero stacks is removed from the inventory list.
					if (((Inventory.InvItems[i] as Item)).stacks == 0)
						(Inventory.InvItems as UnityScript.Lang.Array).RemoveAt(i);
				}
				i += 1;
			}
		}
	}
}
