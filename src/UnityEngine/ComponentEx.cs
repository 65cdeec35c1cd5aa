using UnityEngine;

namespace UnityEngine
{
    /// <summary>
    /// Forwards to the GameObject extension so both call sites behave the same.
    /// </summary>
    public static class ComponentEx
    {
        /// <summary>
        /// 获得 或 添加 Component（在组件所在的物体上）
        /// </summary>
        public static T GetOrAddComponent<T>(this Component owner) where T : Component
        {
            return owner.gameObject.GetOrAddComponent<T>();
        }
    }
}
