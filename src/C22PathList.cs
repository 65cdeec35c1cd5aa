/*
 * Builds the honeycomb grid of C22Path cells from a flat mask and a flat direction list indexed by
 * ExchangeIndex, skipping cells whose mask is false. Each row slides right by half a cell per row
 * index to form the honeycomb, and pieces look paths up by grid index.
 */
using System.Collections.Generic;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public class C22PathList : EgoInstanceList<C22Path>
{
    #region 属性

    /// <summary>
    /// 是否有路(默认字典为有路)
    /// </summary>
    public List<bool> states;

    /// <summary>
    /// 默认方向
    /// </summary>
    public List<C22HoneycombDirection> directions;

    #endregion

    #region 数据

    private float honeycombOffset;
    #endregion
    #region ego lifecycle

    protected override void ReadyCreat()
    {
        // Half of one cell plus gap, e.g. size.x 100 and space.x 10 give 55.
        honeycombOffset = (size.x + space.x) / 2;
    }

    protected override void OnCreat(int x, int y)
    {
        // states and directions need an entry for every grid index, or the access throws.
        if (!states[ExchangeIndex(x, y)]) return;

        base.OnCreat(x, y);
    }

    public override void SetGameObject(GameObject obj, int x, int y)
    {
        base.SetGameObject(obj, x, y);
        var index = ExchangeIndex(x, y);
        var cache = instances[x, y];
        obj.name = $"{index} ({x}_{y})";
        cache.SetDirection(directions[index]);

        SetHoneycombOffset(obj, y);
    }

    /// <summary>
    /// uy偏移
    /// </summary>
    private void SetHoneycombOffset(GameObject obj, int index)
    {
        // Row y moves right by y half steps, e.g. row 2 moves 110 with the 55 above.
        obj.transform.SetLocalX(obj.transform.localPosition.x + honeycombOffset * index);
    }

    #endregion

    #region 方法

    public void Recover()
    {
        var instances = this.instances;
        var length0 = instances.GetUpperBound(0);
        var length1 = instances.GetUpperBound(1);
        
        for (int i = instances.GetLowerBound(0); i <= length0; i++)
        {
            for (int j = instances.GetLowerBound(1); j <= length1; j++)
            {
                // Cells skipped by the mask have no instance, hence the null check.
                instances[i, j]?.Recover();
            }
        }
    }

    public C22Path GetPathByIndex(Vector2 index)
    {
        // The Vector2 is converted to EgoPoint2 for the grid lookup.
        return GetGameObject((EgoPoint2)index);
    }
    #endregion
}
