using UnityEngine;

namespace PrineBex.Tween
{
    /// <summary>
    /// 一对颜色（如 LineRenderer 的起止颜色），作为一个值补间
    /// </summary>
    public struct Color2
    {
        /// <summary>
        /// Color2Tweener interpolates ca and cb independently, each from its own start to its own
        /// end.
        /// </summary>
        public Color ca;
        public Color cb;

        public Color2(Color ca, Color cb)
        {
            this.ca = ca;
            this.cb = cb;
        }
    }
}
