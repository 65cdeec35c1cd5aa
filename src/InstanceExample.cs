/*
 * Decides where a dragged ship lands: it maps the ship's position to a grid cell and lets that
 * cell's area take the ship if the area allows it. Positions outside the grid, missing cells and
 * refusing areas all send the ship back to where its drag began.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 实例物体：
///     1. 所允许的物体
///     2. 所不容许的物体
/// </summary>
public class InstanceExample : BaseObject
{
    /// <summary>
    /// 场景物体集合
    /// </summary>
    public ShipInstaceList shipInstanceList;

    /// <summary>
    /// 拖动结束
    /// </summary>
    public void OnDragEnd(ShipItemExample shipItem)
    {
        // The lookup is based on where the item was released, not on the object under the pointer.
        var index = shipInstanceList.GetIndexByPosition(shipItem.transform.position, false);
        Debug.Log("当前触发索引：" + index);
        if (shipInstanceList.CheckOutSide(index))
        {
            shipItem.ResetPos();
            return;
        }
        
        var gameObj = shipInstanceList.GetGameObject(index);
        // A cell with no area behaves like a refusing one.
        if (gameObj != null && gameObj.IsAllowIn())
        {
            gameObj.MoveIn(shipItem);
            return;
        }
        shipItem.ResetPos();
    }
}
