/*
 * Converts each drag position with GetWorldPos and adjusts it with RestricInRect. It then forwards
 * the result to the matching begin, move or end callback. Unassigned callbacks are skipped.
 */
using System;
using UnityEngine;

public class KlotskiDragArea : EgoDragArea
{
    public Action<Vector2> OnBeginHandle;
    public Action<Vector2> OnMoveHandle;
    public Action<Vector2> OnEndHandle;

    protected override void OnDragBeginHandle(Vector2 fingerPos, Vector2 startPos)
    {
        Vector2 dragWorldPos = GetWorldPos(fingerPos);
        // The position is passed by ref, so listeners receive the value RestricInRect leaves
        // behind.
        RestricInRect(ref dragWorldPos);
        OnBeginHandle?.Invoke(dragWorldPos);
    }

    protected override void OnDragMoveHandle(Vector2 fingerPos, Vector2 delta)
    {
        Vector2 moveWorldPos = GetWorldPos(fingerPos);
        RestricInRect(ref moveWorldPos);
        OnMoveHandle?.Invoke(moveWorldPos);
    }

    protected override void OnDragEndHandle(Vector2 fingerPos)
    {
        Vector2 endWorldPos = GetWorldPos(fingerPos);
        RestricInRect(ref endWorldPos);
        OnEndHandle?.Invoke(endWorldPos);
    }
}
