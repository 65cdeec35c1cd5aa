/*
 * Holds a prefab and a parent transform so callers can spawn copies under that parent, and lets a
 * container be tested directly in conditions.
 */
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// 单例容器-基类
/// </summary>
public abstract class BaseContainer<T> where T : Component
{
    [Tooltip("需要创建的预制")]
    public T prefab;
    [Tooltip("创建到的父级")]
    public Transform parent;

    public T CreateInstance()
    {
        return Object.Instantiate(prefab, parent);
    }
    
    /// <summary>
    /// Lets `if (container)` succeed only for a non-null container; a null prefab still passes this
    /// test.
    /// </summary>
    public static bool operator true(BaseContainer<T> baseContainer)
    {
        return baseContainer != null;
    }
    public static bool operator false(BaseContainer<T> baseContainer)
    {
        return baseContainer == null;
    }
}
