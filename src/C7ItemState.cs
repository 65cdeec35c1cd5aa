using UnityEngine;
/// <summary>
/// 道具状态
/// </summary>
public enum C7ItemState
{
    /// <summary>
    /// 默认
    /// </summary>
    Default,
    /// <summary>
    /// 触发中
    /// </summary>
    Trigger,
}
