/*
 * Lets any UnityEngine.Object be asked for a component: Components and GameObjects forward to
 * their own GetComponent. Every other object type, and null, yields null.
 */
using UnityEngine;

namespace UnityEngine
{
    public static class ObjectEx
    {
        public static T GetComponent<T>(this Object Owner) where T : Component
        {
            if (Owner is Component component)
            {
                return component.GetComponent<T>();
            }
            else if (Owner is GameObject gameObject)
            {
                return gameObject.GetComponent<T>();
            }
            else
            {
                return default;
            }
        }
    }
}
