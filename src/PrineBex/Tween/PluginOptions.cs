namespace PrineBex.Tween
{
    /// <summary>
    /// Vector2/Vector3 补间选项：snapping 取整，axisConstraint 只补间指定轴（其余轴保持起始值）
    /// </summary>
    public struct VectorOptions : IPluginOption
    {
        public bool snapping;
        /// <summary>
        /// Treated as flags. None means every axis is tweened.
        /// </summary>
        public AxisConstraint axisConstraint;

        /// <summary>
        /// EgoTweenPro resets this after reusing a component, so old settings do not carry over.
        /// </summary>
        public void Reset()
        {
            snapping = false;
            axisConstraint = AxisConstraint.None;
        }
    }

    /// <summary>
    /// 颜色补间选项：alphaOnly 只补间透明度，RGB 保持起始值
    /// </summary>
    public struct ColorOptions : IPluginOption
    {
        public bool alphaOnly;

        public void Reset()
        {
            alphaOnly = false;
        }
    }

    /// <summary>
    /// 路径点补间（震动、冲击）选项：snapping 取整
    /// </summary>
    public struct Vector3ArrayOptions : IPluginOption
    {
        public bool snapping;

        public void Reset()
        {
            snapping = false;
        }
    }
}
