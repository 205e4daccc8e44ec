/*
 * Serializable enum of three values, Front, Back and All, numbered from zero.
 */
using System;

[Serializable]
public enum JWheelDrive
{
    Front,
    Back,
    All
}
