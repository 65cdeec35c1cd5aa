/*
 * Keeps the set of game objects now inside a 2D trigger. Enter fires once per newly recorded
 * object and exit once per recorded object leaving, while stay fires for each valid contact on
 * every step. Subclasses can block enter or exit by overriding IsCanEnter and IsCanExit. Disabling
 * the component empties the set and fires one exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseTriggerArea : BaseColliderArea
{
    /// <summary>
    /// Holds game objects, not colliders, so an object with two colliders is counted once.
    /// </summary>
    private List<GameObject> enterGameObjects = new List<GameObject>();


    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (false == IsCanEnter)
        {
            return;
        }
        if (CheckValid(coll))
        {
            // A second collider on an object already inside does not fire enter again.
            if (enterGameObjects.Contains(coll.gameObject) == false)
            {
                enterGameObjects.Add(coll.gameObject);
                OnEnterTrigger();
            }
        }
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (CheckValid(coll))
        {
            OnStayTrigger(coll);
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (false == IsCanExit)
        {
            return;
        }
        // If nothing is recorded, for example because entry was blocked by IsCanEnter, the exit is
        // ignored.
        if (!IsTriggerIn) return;
        if (CheckValid(coll))
        {
            // Runs once per recorded object, matching the single enter per game object.
            if (enterGameObjects.Contains(coll.gameObject) == true)
            {
                enterGameObjects.Remove(coll.gameObject);
                OnExitTrigger();
            }
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // However many objects were inside, disabling fires OnExitTrigger only once, after the
        // list is cleared.
        if (IsTriggerIn)
        {
            enterGameObjects.Clear();
            OnExitTrigger();
        }
    }
    protected virtual void OnEnterTrigger() { }

    protected virtual void OnStayTrigger(Collider2D coll) { }

    protected virtual void OnExitTrigger() { }
    public bool IsTriggerIn
    {
        get { return enterGameObjects.Count > 0; }
    }

    /// <summary>
    /// Returns the live tracking list itself, so changing it changes IsTriggerIn and later enter
    /// and exit matching.
    /// </summary>
    public List<GameObject> EnterGameObjects
    {
        get { return enterGameObjects; }
    }

    public bool IsValid {
        get { return isValid; }
    }

    protected virtual bool IsCanEnter {
        get { return true; }
    }
    protected virtual bool IsCanExit {
        get { return true; }
    }
}
