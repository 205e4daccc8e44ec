/*
 * Defines WheelData, a serializable per-wheel record that pairs a wheel's WheelCollider with its
 * transform and setup values.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class WheelData
{
    public Transform transform;
    public GameObject WheelObject;
    public WheelCollider col;
    public Vector3 startPos;
    public float rotation;
    public float maxSteer;
    public bool motor;
}
