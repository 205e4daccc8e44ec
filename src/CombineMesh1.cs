/*
 * Calls DoWork a single time from Start, before the first Update.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public partial class CombineMesh1 : MonoBehaviour
{
	public virtual void Start ()
	{
		DoWork();
	}
}
