/*
 * Base class for grid pieces. The public drag methods forward to virtual hooks, which do nothing
 * unless a subclass overrides them.
 */
using UnityEngine;

public class KlotskiItem : BaseObject
{

    public void DragStart(Vector2 startPos)
    {
        OnDragStart(startPos);
    }

    public void DragMove(Vector2 movePos)
    {
        OnDragMove(movePos);
    }

    public void DragEnd(Vector2 endPos)
    {
        OnDragEnd(endPos);
    }

    protected virtual void OnDragStart(Vector2 startPos) { }

    protected virtual void OnDragMove(Vector2 movePos) { }

    protected virtual void OnDragEnd(Vector2 endPos) { }
}
