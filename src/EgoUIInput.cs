using UnityEngine.EventSystems;

/// <summary>
/// UI 输入区域：把点击和拖动交给子类处理
/// </summary>
public class EgoUIInput : BaseObject, IPointerClickHandler, IBeginDragHandler, IDragHandler
{
    public virtual void OnPointerClick(PointerEventData eventData)
    {
    }

    /// <summary>
    /// With a drag handler here, this object takes the drag events and its parents, such as a
    /// ScrollRect, no longer receive them.
    /// </summary>
    public virtual void OnBeginDrag(PointerEventData eventData)
    {
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }
}
