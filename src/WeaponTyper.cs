/*
 * Serializable enum of four values, numbered zero to three in order.
 */
using System;

[Serializable]
public enum WeaponTyper
{
    Weapon1,
    Weapon2,
    Knife,
    BuildingMaterial
}
