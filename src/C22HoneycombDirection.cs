/*
 * Left through LeftUp take the values 0 to 5 in a counterclockwise order; None is set to 9,
 * outside that range.
 */
using UnityEngine;

/// <summary>
/// 蜂巢移动方向
/// </summary>
public enum C22HoneycombDirection
{
    None = 9,
    Left = 0,
    LeftDown = 1,
    RightDown = 2,
    Right = 3,
    RightUp = 4,
    LeftUp = 5,
}
