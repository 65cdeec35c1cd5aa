/*
 * Grid indices for one line; their count sets the line's node count.
 */
using System;
using UnityEngine;

[Serializable]
public class KlotskiLine
{
    public Vector2[] points;
}
