/*
 * Caches GetComponent lookups in one dictionary keyed by the instance id of the Component or
 * GameObject queried, reached through a lazily created shared instance. Each id keeps a single
 * cached result, whatever type was asked for.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 组件池 减少GetComponent的使用，直接从字典里取出来获取速度更快，主要使用在循环之中。
/// </summary>
public class ComponentPool
{
    static ComponentPool instance;

    public static ComponentPool Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ComponentPool();
            }
            return instance;
        }
    }

    /// <summary>
    /// Ids from Components and GameObjects share this one map.
    /// </summary>
    public Dictionary<int, object> Components = new Dictionary<int, object>();


    public T GetComponent<T>(Component component) where T:class
    {
        var id = component.GetInstanceID();
        if (Components.ContainsKey(id))
        {
            if(Components[id]!=null)
            {
                var result = Components[id] as T;
                if (result != null)
                {
                    return result;
                }
            }
            // Reached when the cached value is null or not a T. For example, asking for a
            // Rigidbody after a Collider was cached for the same id drops the entry and fetches
            // again.
            Components.Remove(id);
        }
        var com = component.GetComponent<T>();
        Components.SetValue(id, com);
        return com;
    }

    public T GetComponent<T>(GameObject gameObject) where T : class
    {
        var id = gameObject.GetInstanceID();
        if (Components.ContainsKey(id))
        {
            if (Components[id] != null)
            {
                var result = Components[id] as T;
                if (result != null)
                {
                    return result;
                }
            }
            Components.Remove(id);
        }
        var com = gameObject.GetComponent<T>();
        Components.SetValue(id, com);
        return com;
    }

    /// <summary>
    /// Unlike GetComponent, any cached entry is returned as is. A null or other-typed entry yields
    /// null with no new lookup.
    /// </summary>
    public T GetComponentNotReGet<T>(Component component) where T : class
    {
        var id = component.GetInstanceID();
        if (Components.ContainsKey(id))
        {
            return Components[id] as T;
        }
        var com = component.GetComponent<T>();
        Components.SetValue(id, com);
        return com;
    }
}
