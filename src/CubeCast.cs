/*
 * Build.AddCube adds this to every cube it places, right after parenting the cube under the
 * camera's parent. It takes the cube out of that parent at once, so the world position Build then
 * gives it is where it stays instead of following the camera. Having no parent, it is not taken
 * for a building's block by OneObject.DoSomething.
 */
using System;
using UnityEngine;

[Serializable]
public class CubeCast : MonoBehaviour
{
	public virtual void Awake ()
	{
		transform.parent = null;
	}
}
