using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 把 UI 指针事件转成委托：点击、移入、移出
/// </summary>
public class UIEventListener : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public delegate void PointerHandle(GameObject go, PointerEventData eventData);

    public event PointerHandle onClick;
    public event PointerHandle onHoverIn;
    public event PointerHandle onHoverOut;

    /// <summary>
    /// An existing listener is reused, so every caller subscribes to the same events.
    /// </summary>
    public static UIEventListener Get(GameObject go)
    {
        // Events fire only if a raycast can hit this object.
        return go.GetOrAddComponent<UIEventListener>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // With no subscribers, the event is ignored.
        onClick?.Invoke(gameObject, eventData);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        onHoverIn?.Invoke(gameObject, eventData);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        onHoverOut?.Invoke(gameObject, eventData);
    }
}
