/*
 * One cell of the honeycomb board that records which piece it holds and may carry its own
 * direction, which it gives to any piece that enters.
 */
using UnityEngine;

public class C22Path : BaseObject
{
    #region 参数

    public C22Item inItem;

    /// <summary>
    /// 物体在该路径上的默认前进方向
    /// </summary>
    public C22HoneycombDirection direction = C22HoneycombDirection.None;

    #endregion

    #region 方法

    public void SetDirection(C22HoneycombDirection dir)
    {
        direction = dir;
    }

    public void Recover()
    {
        inItem = null;
    }

    public void MoveIn(C22Item item)
    {
        inItem = item;
        // None means the piece keeps its current direction.
        if (direction != C22HoneycombDirection.None)
        {
            inItem.SetMoveDirection(direction, true);
        }
    }

    public void MoveOut(C22Item item)
    {
        // Clears only when the leaving piece is still the one recorded, so a cell taken over by a
        // merging piece is not emptied.
        if (inItem == item)
        {
            inItem = null;
        }
    }

    public Vector3 GetPathPosition()
    {
        return transform.localPosition;
    }

    #endregion
}
