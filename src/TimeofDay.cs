/*
 * Serializable enum of three values; Idle is zero, so it is the default.
 */
using System;

[Serializable]
public enum TimeofDay
{
    Idle,
    SunRise,
    SunSet
}
