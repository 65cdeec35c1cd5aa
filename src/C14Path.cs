/*
 * Holds the item occupying one path cell, admits a new item only when the cell is empty or holds a
 * positive magnet, and sends entering items to this cell's grid index and position.
 */
using UnityEngine;

/// <summary>
/// 连接线实体
/// </summary>
public class C14Path : BaseObject
{
    public C14Item inItem;

    private EgoPoint2 _pathIndex;

    public void SetPathIndex(EgoPoint2 pathIndex)
    {
        _pathIndex = pathIndex;
    }

    public void Recover()
    {
        inItem = null;
    }

    /// <summary>
    /// 是否能进入该方块
    /// </summary>
    /// <returns></returns>
    public bool CanMove()
    {
        if (!inItem) return true;
        return inItem.itemType == C14ItemType.PositiveMagnet;
    }

    public void MoveIn(C14Item item,bool useEffect)
    {
        this.inItem = item;
        item.MoveTo(_pathIndex, transform.localPosition, useEffect);
    }

    public void MoveOut(C14Item item)
    {
        // A different item leaving leaves the occupant in place.
        if (inItem && item && item == inItem)
        {
            inItem = null;
        }
    }
}
