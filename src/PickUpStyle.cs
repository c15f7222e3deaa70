/*
 * Two pickup modes, Replace and Add, valued zero and one.
 */
using System;

[Serializable]
public enum PickUpStyle
{
    Replace = 0,
    Add = 1
}
