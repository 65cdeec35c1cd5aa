/*
 * Passes each drag event's finger position, run through EgoTool.ScreenToWorldPos, to the matching
 * begin, move or end callback after the base handling runs.
 */
using System;
using UnityEngine;

public class C19Drag : EgoDragArea
{
    public Action<Vector3> OnDragBeginAction;
    public Action<Vector3> OnDragMoveAction;
    public Action<Vector3> OnDragEndAction;

    protected override void OnDragBeginHandle(Vector2 fingerPos, Vector2 startPos)
    {
        base.OnDragBeginHandle(fingerPos, startPos);
        if (OnDragBeginAction != null)
        {
            // Callbacks are optional; an unset one is skipped.
            OnDragBeginAction(EgoTool.ScreenToWorldPos(fingerPos));
        }
    }

    protected override void OnDragMoveHandle(Vector2 fingerPos, Vector2 delta)
    {
        base.OnDragMoveHandle(fingerPos, delta);
        if (OnDragMoveAction != null)
        {
            OnDragMoveAction(EgoTool.ScreenToWorldPos(fingerPos));
        }
    }

    protected override void OnDragEndHandle(Vector2 fingerPos)
    {
        base.OnDragEndHandle(fingerPos);
        if (OnDragEndAction != null)
        {
            OnDragEndAction(EgoTool.ScreenToWorldPos(fingerPos));
        }
    }
}
