/*
 * Serializable per-wheel record linking a WheelCollider to its graphic and axle, role flags,
 * stored rotations and lastSkidMark, which starts at -1.
 */
using System;
using UnityEngine;

[System.Serializable]
public class WheelSet {
	public float wheelrotation;
	public WheelCollider wCollider;
	public Transform wheelgraphic;
	public Transform wheelaxle;
	public int lastSkidMark = -1;
	public bool steered;
	public bool powered;
	public bool handbraked;
	public Quaternion originalRotation;
	public Quaternion originalBrakeRotation;
}
