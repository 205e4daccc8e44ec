/*
 * Serializable enum of six values, numbered zero to five in order.
 */
using System;

[Serializable]
public enum GunTyper
{
    Pistol,
    Auto,
    Sniper,
    Hagle,
    Melee,
    Rocket
}
