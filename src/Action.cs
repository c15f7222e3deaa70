/*
 * Enumerates three stances, with explicit values zero through two.
 */
using System;

[Serializable]
public enum Action
{
    Stand = 0,
    Crouch = 1,
    Prone = 2
}
