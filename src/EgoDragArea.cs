using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 拖动区域：挂在带 BoxCollider2D 的物体上，把指针的按下和拖动（屏幕坐标）交给子类处理
/// </summary>
public class EgoDragArea : BaseObject, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // pressPosition is where the pointer went down. It can differ from position by the
        // EventSystem drag threshold.
        OnDragBeginHandle(eventData.position, eventData.pressPosition);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Delta is in screen pixels since the previous drag event.
        OnDragMoveHandle(eventData.position, eventData.delta);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        OnDragEndHandle(eventData.position);
    }

    #region protected（子类拓展）

    /// <summary>
    /// 开始拖动，fingerPos 为当前手指位置，startPos 为按下时的位置
    /// </summary>
    protected virtual void OnDragBeginHandle(Vector2 fingerPos, Vector2 startPos)
    {
    }

    /// <summary>
    /// 拖动中，delta 为距上一次的位移
    /// </summary>
    protected virtual void OnDragMoveHandle(Vector2 fingerPos, Vector2 delta)
    {
    }

    /// <summary>
    /// 结束拖动
    /// </summary>
    protected virtual void OnDragEndHandle(Vector2 fingerPos)
    {
    }

    #endregion

    #region 工具

    /// <summary>
    /// 屏幕坐标转世界坐标
    /// </summary>
    protected Vector2 GetWorldPos(Vector2 screenPos)
    {
        return EgoTool.ScreenToWorldPos(screenPos);
    }

    /// <summary>
    /// 把世界坐标限制在区域的 BoxCollider2D 矩形内
    /// </summary>
    protected void RestricInRect(ref Vector2 worldPos)
    {
        // Throws if the object has no BoxCollider2D.
        BoxCollider2D box = GetComponent<BoxCollider2D>();
        Vector2 half = box.size / 2;
        // Clamps in the collider's local space, so a rotated or scaled area still clamps to its
        // own rectangle. With size (4, 2) and no offset, local (3, 0.5) becomes (2, 0.5).
        Vector2 local = (Vector2)transform.InverseTransformPoint(worldPos) - box.offset;
        local.x = Mathf.Clamp(local.x, -half.x, half.x);
        local.y = Mathf.Clamp(local.y, -half.y, half.y);
        worldPos = transform.TransformPoint(local + box.offset);
    }

    /// <summary>
    /// 是否鼠标左键（触摸也算左键）
    /// </summary>
    protected bool IsLeftMouse(PointerEventData eventData)
    {
        return eventData.button == PointerEventData.InputButton.Left;
    }

    #endregion
}
