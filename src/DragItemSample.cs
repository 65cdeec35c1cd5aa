/*
 * Drag handler for a UI item that snaps back to where the drag began unless it lands on a
 * DragAreaSample whose IsAllowIn returns true, in which case that area's MoveIn takes it. SetOwner
 * places the item on the area's anchor and remembers the area. OwnerMoveOut tells that area to
 * release the item before forgetting it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拖拽的物体：
///     前提是该物体在Canvas下，使用场景默认摄像机即可
/// </summary>
public class DragItemSample : EgoDragAndDrop
{
    /// <summary>
    /// Captured at each drag start and restored by ResetPos, so a rejected drop goes back to where
    /// that drag began.
    /// </summary>
    private Vector3 cachePos;
    private DragAreaSample owner;

    /// <summary>
    /// 拖动开始
    /// </summary>
    /// <param name="from"></param>
    protected override void DragBegin(GameObject from)
    {
        // 缓存拖动物体起始坐标
        base.DragBegin(from);
        cachePos = transform.position;
    }

    /// <summary>
    /// 拖动结束
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    protected override void DragEnd(GameObject from, GameObject to)
    {
        // 如果没有目标对象，重置拖动物体到起始位置
        base.DragEnd(from, to);
        if (to != null)
        {
            // 当拖到了Area后，需要具体判断是否可以允许这个item进入
            // 可以在Area的MoveIn方法中，判断什么情况下允许进入，什么情况下不允许进入
            // 在外部我们需要知道那是什么样的物体
            DragAreaSample area = to.GetComponent<DragAreaSample>();
            // A target without a DragAreaSample, or one that refuses the item, is treated like no
            // target at all.
            if (area != null && area.IsAllowIn())
            {
                area.MoveIn(this);
                return;
            }
            ResetPos();
        }
        else
        {
            ResetPos();
        }
    }

    /// <summary>
    /// 重置物体坐标
    /// </summary>
    public void ResetPos()
    {
        this.transform.position = cachePos;
    }

    public void SetOwner(DragAreaSample area)
    {
        owner = area;
        // Falls back to the area's own position when putAnchor is not set; the Vector2 conversion
        // makes z 0.
        Vector2 pos = area.putAnchor != null ? area.putAnchor.position : area.transform.position;
        transform.position = pos;
    }

    /// <summary>
    /// Only forgets the owner without calling the area; OwnerMoveOut also notifies it.
    /// </summary>
    public void MoveOut()
    {
        owner = null;
    }

    public void OwnerMoveOut()
    {
        if (owner != null)
        {
            owner.MoveOut();
            owner = null;
        }
    }
}
