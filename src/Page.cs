/*
 * Serializable enum of four values; None is zero, so it is the default.
 */
using System;

[Serializable]
public enum Page
{
    None,
    Main,
    Options,
    Credits
}
