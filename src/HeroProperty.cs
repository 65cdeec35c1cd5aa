using UnityEngine;

/// <summary>
/// 主角属性
/// </summary>
public struct HeroProperty
{
    /// <summary>
    /// A default value holds face none and position zero.
    /// </summary>
    public EgoDirection face;
    public Vector3 position;
}
