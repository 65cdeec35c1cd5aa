using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// 点击区域：指针点击时触发 clickHandles
/// </summary>
public class ClickArea : BaseObject, IPointerClickHandler
{
    public UnityEvent clickHandles = new UnityEvent();

    public void OnPointerClick(PointerEventData eventData)
    {
        // Fires for a click with any pointer button.
        clickHandles.Invoke();
    }
}
