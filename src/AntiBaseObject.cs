/*
 * Base component that splits Awake into OnReadyAwake then OnAwake, and Start into OnReadyStart
 * then OnStart. isStarted is set between the two Start hooks, so OnStart already sees it as true.
 */
using UnityEngine;

public class AntiBaseObject : MonoBehaviour
{
    protected bool isStarted;
    
    void Awake()
    {
        OnReadyAwake();
        OnAwake();
    }

    void Start()
    {
        OnReadyStart();
        isStarted = true;
        OnStart();
    }

    void OnDrawGizmos() { OnGizmosHandle(); }
    void OnDrawGizmosSelected() { OnGizmosSelectedHandle(); }

    protected virtual void OnReadyAwake() { }
    protected virtual void OnAwake() { }
    protected virtual void OnReadyStart() { }
    protected virtual void OnStart() { }
    protected virtual void OnEnable() { }
    protected virtual void OnDisable() { }
    protected virtual void OnDestroy() { }

    protected virtual void OnGizmosHandle() { }
    protected virtual void OnGizmosSelectedHandle() { }

    /// <summary>
    /// 是否已经销毁
    /// </summary>
    public bool IsDestroyed() { return this == null; }
}
