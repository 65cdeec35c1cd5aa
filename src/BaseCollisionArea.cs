/*
 * Passes each 2D collision event through CheckValid on the other collider, and forwards only
 * passing contacts to the empty virtual hooks that subclasses override. The stay hook runs on
 * every physics step while contact lasts.
 */
using UnityEngine;

public class BaseCollisionArea : BaseColliderArea
{
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (CheckValid(other.collider))
        {
            OnEnterCollision();
        }
    }
    private void OnCollisionStay2D(Collision2D other)
    {
        if (CheckValid(other.collider))
        {
            OnStayCollision();
        }
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        if (CheckValid(other.collider))
        {
            OnExitCollision();
        }
    }

    protected virtual void OnStayCollision() { }
    protected virtual void OnEnterCollision() { }
    protected virtual void OnExitCollision() { }
}
