/*
 * Serializable enum of eight value kinds, numbered zero to seven.
 */
using System;

[Serializable]
public enum ArrayType
{
    Float,
    Int32,
    Bool,
    String,
    Vector2,
    Vector3,
    Quaternion,
    Color
}
