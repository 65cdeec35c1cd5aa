/*
 * On turn-on, applies a sorting layer and optionally a sorting order to the target renderer,
 * remembering the old values. Turn-off puts those values back. Without a renderer, both do
 * nothing.
 */
using UnityEngine;
/// <summary>
/// 调整排序
/// </summary>
public class ChangeSortingTrigger : TriggerObject
{
    [SortingLayer]
    public string sortingLayer = "";
    public Renderer targetRender;
    public bool overrideOrder;
    public int sortingOrder;
    private string oldSortingName = "";
    private int oldSortingOrder;


    /// <summary>
    /// 当处理逻辑
    /// </summary>
    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        if (targetRender == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(sortingLayer))
        {
            // The old layer is saved only when a new layer is set, and turn-off restores the layer
            // only if a name was saved.
            oldSortingName = targetRender.sortingLayerName;
            targetRender.sortingLayerName = sortingLayer;
        }

        if (overrideOrder)
        {
            // Example: a renderer at order 5 with sortingOrder 10 goes to 10 on turn-on and back
            // to 5 on turn-off.
            oldSortingOrder = targetRender.sortingOrder;
            targetRender.sortingOrder = sortingOrder;
        }
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        if (targetRender == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(oldSortingName))
        {
            targetRender.sortingLayerName = oldSortingName;
        }

        if (overrideOrder)
        {
            targetRender.sortingOrder = oldSortingOrder;
        }
    }
}
