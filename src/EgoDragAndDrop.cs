using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// UI拖放：拖动时物体跟随指针，松开时把指针下的物体作为目标交给子类.
/// </summary>
public class EgoDragAndDrop : BaseObject, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        DragBegin(gameObject);
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        Vector3 pos = EgoTool.ScreenToWorldPos(eventData.position);
        // Keeps its own z so depth ordering does not change while following the pointer.
        pos.z = transform.position.z;
        transform.position = pos;
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        DragEnd(gameObject, GetPointerTarget(eventData));
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
    }

    protected virtual void DragBegin(GameObject from)
    {
    }

    /// <summary>
    /// to 为松开时指针下最上层的物体（不含自己），没有则为 null.
    /// </summary>
    protected virtual void DragEnd(GameObject from, GameObject to)
    {
    }

    GameObject GetPointerTarget(PointerEventData eventData)
    {
        var results = new List<RaycastResult>();
        // EventSystem.RaycastAll sorts hits topmost first, so the first hit that passes the check
        // is the topmost.
        EventSystem.current.RaycastAll(eventData, results);
        foreach (RaycastResult result in results)
        {
            // The dragged object is under the pointer, so it and its children are skipped.
            if (!result.gameObject.transform.IsChildOf(transform))
            {
                return result.gameObject;
            }
        }
        return null;
    }
}
