using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// 操作区域：玩家在区域上完成一次点击操作时触发 finishHandles
/// </summary>
public class ControlArea : BaseObject, IPointerClickHandler
{
    public UnityEvent finishHandles = new UnityEvent();

    public void OnPointerClick(PointerEventData eventData)
    {
        // Fires for every click with any pointer button; no gesture is checked.
        finishHandles.Invoke();
    }
}
