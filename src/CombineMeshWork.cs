/*
 * The halves of CombineMesh and CombineMesh1 that hold DoWork. Both join the meshes of the
 * object's children, placed as they are relative to the object, into one mesh on the object's
 * MeshFilter (added if missing) and hide the children's renderers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class CombineMesh
{
	public virtual void DoWork ()
	{
		Combine(gameObject);
	}

	public static void Combine (GameObject group)
	{
		MeshFilter[] filters = group.GetComponentsInChildren<MeshFilter>();
		List<CombineInstance> combine = new List<CombineInstance>();
		foreach (MeshFilter filter in filters)
		{
			// A combined mesh the object already holds is made again from the children.
			if (filter.gameObject == group)
				continue;
			CombineInstance part = new CombineInstance();
			part.mesh = filter.sharedMesh;
			part.transform = group.transform.worldToLocalMatrix * filter.transform.localToWorldMatrix;
			combine.Add(part);
			filter.renderer.enabled = false;
		}
		MeshFilter groupFilter = group.GetComponent<MeshFilter>();
		if (groupFilter == null)
			groupFilter = group.AddComponent<MeshFilter>();
		Mesh mesh = new Mesh();
		mesh.CombineMeshes(combine.ToArray());
		groupFilter.mesh = mesh;
	}
}

public partial class CombineMesh1
{
	public virtual void DoWork ()
	{
		CombineMesh.Combine(gameObject);
	}
}
