/*
 * Forwards 2D trigger or collision enter and exit events to subclass hooks, but only for colliding
 * objects that carry an AnimationObject component. The isTrigger flag selects which kind of
 * contact counts: trigger contacts by default, or collisions when it is false. Subclasses can
 * override IsTrigger and IsCollisiton to decide per colliding object. Objects without
 * AnimationObject are ignored silently.
 */
using UnityEngine;


///<summary>
/// 物理作用物体--
/// 对碰撞的物体作用
/// 比如捡起钥匙。
/// 1.碰撞
///     ------->
/// Tile1       Tile2
/// 2.碰撞导致Tile2死亡
///                  -X-
/// Tile1       Tile2
/// </summary>
public class PhyEffectorArea : BaseObject
{
    protected bool isTrigger = true;
    /// <summary>
    /// By default the trigger and collision tests are opposites, so with the flag unchanged only
    /// one path ever reaches the hooks.
    /// </summary>
    protected virtual bool IsTrigger(GameObject collObj) { return isTrigger; }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (IsTrigger(coll.gameObject))
        {
            AnimationObject phyObj = GetPhyObj(coll.gameObject);
            if (phyObj != null)
            {
                OnEffectorEnter(phyObj);
            }
        }
    }
    private void OnTriggerExit2D(Collider2D coll)
    {
        if (IsTrigger(coll.gameObject))
        {
            AnimationObject phyObj = GetPhyObj(coll.gameObject);
            if (phyObj != null)
            {
                OnEffectorExit(phyObj);
            }
        }
    }

    protected virtual bool IsCollisiton(GameObject collObj) { return !isTrigger; }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (IsCollisiton(coll.gameObject))
        {
            AnimationObject phyObj = GetPhyObj(coll.gameObject);
            if (phyObj != null)
            {
                OnEffectorEnter(phyObj);
            }
        }
    }
    private void OnCollisionExit2D(Collision2D coll)
    {
        if (IsCollisiton(coll.gameObject))
        {
            AnimationObject phyObj = GetPhyObj(coll.gameObject);
            if (phyObj != null)
            {
                OnEffectorExit(phyObj);
            }
        }
    }

    protected virtual void OnEffectorEnter(AnimationObject phyObj) { }
    protected virtual void OnEffectorExit(AnimationObject phyObj) { }

    private AnimationObject GetPhyObj(GameObject obj)
    {
        // Looks only on the colliding object itself, not on its parents, so a collider on a child
        // of an AnimationObject is ignored.
        return obj.GetComponent<AnimationObject>();
    }
}
