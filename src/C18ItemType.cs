using UnityEngine;

/// <summary>
/// 道具类型
/// </summary>
public enum C18ItemType
{
    /// <summary>
    /// 已被消灭的道具(禁用状态)
    /// </summary>
    Disable,
    /// <summary>
    /// 猎手 红色
    /// </summary>
    Hunter,
    /// <summary>
    /// 猎物 绿色
    /// </summary>
    Prey,
}
