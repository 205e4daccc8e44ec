/*
 * Stores a carType string for each object; its Start, Update and Main methods do nothing.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class CarManager : MonoBehaviour
{
    public string carType;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
