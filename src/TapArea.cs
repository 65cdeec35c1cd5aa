/*
 * Turns taps and drags on a UI area into movement requests to the game state. A click first closes
 * the bag if it is open, then moves if control is enabled. During a drag, a move happens each time
 * the pointer has travelled more than minMoveDistance from the last point used.
 */
using Newtonsoft.Json;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;

public class TapArea : EgoUIInput
{
    public float minMoveDistance = 5;
    private Vector2 dragBegin = Vector2.zero;
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

        // The bag closes even when control is disabled.
        if (Visitor.GameState.IsBagShow)
        {
            Visitor.GameState.ShowBag(false);
        }
        if (!Visitor.GameState.ControlEnable)
        {
            return;
        }

        MoveTo(eventData.position);
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        
        if (!Visitor.GameState.ControlEnable)
        {
            return;
        }

        dragBegin = eventData.position;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);

        if (!Visitor.GameState.ControlEnable)
        {
            return;
        }

        var dragPos = eventData.position;
        // Example: with 5, a drag from (0,0) to (3,4) is exactly 5 away and is ignored; at (0,6) a
        // move happens and (0,6) becomes the new reference point.
        if (Vector2.Distance(dragBegin, dragPos) <= minMoveDistance )
        {
            return;
        }

        dragBegin = dragPos;
        MoveTo(eventData.position);
    }

    private void MoveTo(Vector2 fingerPos)
    {
        Visitor.GameState.MoveToScreenPos(fingerPos);
    }
}
