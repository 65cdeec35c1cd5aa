using UnityEngine;
/// <summary>
/// 绘制线的结构体数据
/// </summary>
public struct DrawLineVO
{
    /// <summary>
    /// Data for drawing one coloured line segment from one point to another.
    /// </summary>
    public Vector3 from;
    public Vector3 to;
    public Color color;
}
