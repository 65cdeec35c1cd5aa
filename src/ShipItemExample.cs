/*
 * Ship item whose drop is judged by InstanceExample instead of by the drop target object.
 */
using DG.Tweening;
using UnityEngine;

public class ShipItemExample : DragItemSample
{
    public InstanceExample example;

    protected override void DragEnd(GameObject from, GameObject to)
    {
        // The base drop handling is skipped, so without an example the item stays where it was
        // released.
        if (example != null)
        {
            example.OnDragEnd(this);
        }
    }
}
