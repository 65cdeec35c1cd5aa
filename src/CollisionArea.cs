/*
 * Exposes the collision hooks as UnityEvents set in the inspector. Each event is invoked only when
 * it is assigned, and stay invokes on every physics step while contact lasts.
 */
using UnityEngine;
using UnityEngine.Events;

public class CollisionArea : BaseCollisionArea
{
    public UnityEvent onEnterEvent;
    public UnityEvent onExitEvent;
    public UnityEvent onStayEvent;

    protected override void OnEnterCollision()
    {
        base.OnEnterCollision();
        if (onEnterEvent != null)
        {
            onEnterEvent.Invoke();
        }
    }
    protected override void OnStayCollision()
    {
        base.OnStayCollision();
        if (onStayEvent != null)
        {
            onStayEvent.Invoke();
        }
    }
    protected override void OnExitCollision()
    {
        base.OnExitCollision();
        if (onExitEvent != null)
        {
            onExitEvent.Invoke();
        }
    }
}
