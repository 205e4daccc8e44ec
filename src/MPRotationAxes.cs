/*
 * Serializable enum with explicit values zero to two, fixing stored numbers.
 */
using System;

[Serializable]
public enum MPRotationAxes
{
    MouseXAndY = 0,
    MouseX = 1,
    MouseY = 2
}
