/*
 * On each physics step, measures how far each of the two paired wheels' suspension is extended. It
 * then pushes the Rigidbody at both wheels with opposite forces scaled by Stiffness.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class AntiRoll : MonoBehaviour
{
    public WheelCollider WheelL;
    public WheelCollider WheelR;
    public float Stiffness;

    public AntiRoll()
    {
        Stiffness = 5000f;
    }

    public virtual void FixedUpdate()
    {
        WheelHit wheelHit = default;
        // Here 1 means fully extended, and a wheel that is off the ground keeps this value.
        var leftTravel = 1f;
        var rightTravel = 1f;
        bool groundHitL = WheelL.GetGroundHit(out wheelHit);
        if (groundHitL)
        {
            // With radius 0.4, suspensionDistance 0.3 and contact at local y -0.55, this gives
            // (0.55 - 0.4) / 0.3 = 0.5.
            leftTravel = (0f - WheelL.transform.InverseTransformPoint(wheelHit.point).y - WheelL.radius) / WheelL.suspensionDistance;
        }

        bool groundHitR = WheelR.GetGroundHit(out wheelHit);
        if (groundHitR)
        {
            rightTravel = (0f - WheelR.transform.InverseTransformPoint(wheelHit.point).y - WheelR.radius) / WheelR.suspensionDistance;
        }

        // With left 0.5, right 1 and Stiffness 5000, this is -2500, so the left wheel is pushed up
        // by 2500 and the right down.
        var antiRollForce = (leftTravel - rightTravel) * Stiffness;

        if (groundHitL)
        {
            GetComponent<Rigidbody>().AddForceAtPosition(WheelL.transform.up * (0f - antiRollForce), WheelL.transform.position);
        }

        if (groundHitR)
        {
            GetComponent<Rigidbody>().AddForceAtPosition(WheelR.transform.up * antiRollForce, WheelR.transform.position);
        }
    }

    public virtual void Main()
    {
    }
}
