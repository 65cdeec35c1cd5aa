/*
 * Gives the grid index step for each honeycomb direction; since C22PathList shifts every row half
 * a cell right, the diagonal neighbours of (x, y) are (x, y-1), (x+1, y-1), (x-1, y+1) and (x,
 * y+1).
 */
using UnityEngine;

public static class C22HoneycombUtils
{
    public static Vector2 GetMoveOffset(C22HoneycombDirection direction)
    {
        switch (direction)
        {
            case C22HoneycombDirection.Left:
                return new Vector2(-1, 0);
            case C22HoneycombDirection.LeftUp:
                return new Vector2(0, -1);
            case C22HoneycombDirection.LeftDown:
                return new Vector2(-1, 1);
            case C22HoneycombDirection.Right:
                return new Vector2(1, 0);
            case C22HoneycombDirection.RightUp:
                return new Vector2(1, -1);
            case C22HoneycombDirection.RightDown:
                return new Vector2(0, 1);
            default:
                // None and any unlisted direction give no step.
                return Vector2.zero;
        }
    }
}
