/*
 * Three axis choices with implicit values zero, one and two.
 */
using System;

[Serializable]
public enum RotationAxes
{
    MouseXAndY,
    MouseX,
    MouseY
}
