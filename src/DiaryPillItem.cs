/*
 * A draggable pill in the diary window. Starting a drag hides the item through its CanvasGroup and
 * sends PillItemDragBegin. Ending a drag restores it and raycasts under the pointer for an object
 * tagged targetTag; a hit sends PillUsing with showTrack false, and PillItemDragEnd is sent either
 * way. A click sends PillUsing with showTrack true.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;

public class DiaryPillItem : EgoDragAndDrop
{
    [TagName]
    public string targetTag;
    public CanvasGroup canvasGroup;
    protected override void OnAwake()
    {
        base.OnAwake();
        if (!canvasGroup)
        {
            // SetGraphics needs a CanvasGroup, so one is added if none was assigned.
            canvasGroup = this.GetOrAddComponent<CanvasGroup>();
        }
    }

    protected override void DragBegin(GameObject from)
    {
        base.DragBegin(from);
        DiaryWindow.Instance.DispatchEvent("PillItemDragBegin");
        // Alpha 0 hides the pill without deactivating it, so drag callbacks keep arriving.
        SetGraphics(false);
    }
    
    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        // Graphics are restored before the raycast, which is why GetDropTarget skips this object.
        SetGraphics(true);
        if (GetDropTarget(eventData) != null)
        {
            UsePill(false);
        }
        DiaryWindow.Instance.DispatchEvent("PillItemDragEnd");
    }

    private GameObject GetDropTarget(PointerEventData eventData)
    {
        var results = new System.Collections.Generic.List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);

        foreach (RaycastResult result in results)
        {
            if (result.gameObject != gameObject && result.gameObject.CompareTag(targetTag))
            {
                // RaycastAll sorts hits nearest first, so the topmost object with the tag wins.
                return result.gameObject;
            }
        }

        return null;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        UsePill(true);
    }

    public void SetActive(bool isActive)
    {
        // Disabling the component and its CanvasGroup together stops both drag and click use.
        enabled = isActive;
        SetGraphics(isActive);
    }

    public void UsePill(bool showTrack)
    {
        DiaryWindow.Instance.DispatchEvent<DiaryPillItem, bool>("PillUsing",this,showTrack);
    }

    private void SetGraphics(bool enable)
    {
        canvasGroup.alpha = enable ? 1 : 0;
        canvasGroup.interactable = enable;
        canvasGroup.blocksRaycasts = enable;
    }
}
