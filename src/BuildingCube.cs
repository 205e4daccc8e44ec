/*
 * Marks a cube of a building. OneObject.BlockRedo looks for it to see whether cubes remain.
 */
using System;
using UnityEngine;

[Serializable]
public class BuildingCube : MonoBehaviour
{
}
