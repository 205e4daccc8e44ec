/*
 * Marks a building. OneObject.BlockRedo looks for it to see whether a building remains.
 */
using System;
using UnityEngine;

[Serializable]
public class Building : MonoBehaviour
{
}
