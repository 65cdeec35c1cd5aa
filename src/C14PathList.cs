/*
 * Builds a grid of path cells only where the flat states list is true, names each cell by its flat
 * and grid index, clears every occupant on recovery, and finds the neighbouring cell in a
 * direction.
 */
using System.Collections.Generic;
using UnityEngine;

public class C14PathList : EgoInstanceList<C14Path>
{
    public List<bool> states;

    protected override void OnCreat(int x, int y)
    {
        // Returning before base.OnCreat leaves the cell empty, which is why Recover skips null
        // cells.
        if (!states[ExchangeIndex(x, y)]) return;
        base.OnCreat(x, y);
    }

    public override void SetGameObject(GameObject obj, int x, int y)
    {
        base.SetGameObject(obj, x, y);
        obj.name = string.Format("{0} ({1}_{2})", ExchangeIndex(x, y), x, y);
        instances[x, y].SetPathIndex(new EgoPoint2(x, y));
    }

    public void Recover()
    {
        for (int i = instances.GetLowerBound(0); i <= instances.GetUpperBound(0); i++)
        {
            for (int j = instances.GetLowerBound(1); j <= instances.GetUpperBound(1); j++)
            {
                instances[i, j]?.Recover();
            }
        }
    }

    /// <summary>
    /// 尝试获取邻居连接线
    /// </summary>
    public bool TryGetPath(Vector2 point, EgoDirection direction, out C14Path path)
    {
        Vector2 pathOffset;
        switch (direction)
        {
            case EgoDirection.left:
                pathOffset = Vector2.left;
                break;
            case EgoDirection.right:
                pathOffset = Vector2.right;
                break;
            // Up lowers the y index and down raises it: from (2,3), up looks at (2,2).
            case EgoDirection.up:
                pathOffset = Vector2.down;
                break;
            case EgoDirection.down:
                pathOffset = Vector2.up;
                break;
            default:
                pathOffset = Vector2.zero;
                break;
        }
        // The path converts to bool on return, so a missing cell gives false.
        path = GetGameObject(point + pathOffset);
        return path;
    }
}
