/*
 * Extension helpers that fetch a component of a given type from a GameObject, adding one when none
 * is found, or that gather every match under it into a new list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class GameObjectEx
    {
        /// <summary>
        /// 获得 或 添加 Component
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject Owner) where T : Component
        {
            T component = Owner.GetComponent<T>();
            if (component == null)
            {
                component = Owner.gameObject.AddComponent<T>();
            }
            return component;
        }
        public static List<T> GetAllComponents<T>(this GameObject Owner)
        {
            // Unity's GetComponentsInChildren also searches the object itself, and by default it
            // skips inactive children.
            return new List<T>(Owner.GetComponentsInChildren<T>());
        }

        /// <summary>
        /// 强制获得 Component
        /// </summary>
        public static T ForceGetComponent<T>(this GameObject Owner) where T : Component
        {
            T component = Owner.GetComponent<T>();
            if (component == null)
            {
                component = Owner.AddComponent<T>();
            }
            return component;
        }

    }

}
