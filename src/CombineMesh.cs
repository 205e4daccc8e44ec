/*
 * Runs DoWork once, when the component starts.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public partial class CombineMesh : MonoBehaviour
{
	public virtual void Start ()
	{
		DoWork();
	}
}
