/*
 * Extension methods on Transform that print the hierarchy path of an object, list its direct
 * children, and reset its local position, rotation and scale. ResetAll calls ResetRotateScale
 * after zeroing the position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Transform的功能拓展
/// </summary>
namespace UnityEngine
{
    public static class TransformEx
    {
        /// <summary>
        /// 显示Transform路径名称
        /// </summary>
        public static string DebugTransform(this Transform debugtransform)
        {
            var names = "";
            var parName = "";
            var par = debugtransform;
            // The loop walks up through the parents and prepends each name, which leaves a
            // trailing slash. For a child "B" under root "A", the result is "A/B/". The loop ends
            // once there is no parent, and it also ends at any object whose name is empty.
            do
            {
                parName = "";
                if (par)
                {
                    parName = par.name;
                    par = par.parent;
                    names = $"{parName}/{names}";
                }
            } while (!string.IsNullOrEmpty(parName));
            return names;
        }

        /// <summary>
        /// 获取全部子物体
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static List<Transform> GetAllChilds(this Transform parent)
        {
            var temps = new List<Transform>();
            // Only direct children are collected, in sibling order. Grandchildren are not
            // included.
            for (int i = 0; i < parent.childCount; i++)
            {
                temps.Add(parent.GetChild(i));
            }
            return temps;
        }

        /// <summary>
        /// 重置值
        /// </summary>
        public static void ResetAll(this Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.ResetRotateScale();
        }

        /// <summary>
        /// 重置值
        /// </summary>
        public static void ResetRotateScale(this Transform transform)
        {
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
    }
}
