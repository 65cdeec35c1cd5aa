using UnityEngine;
/// <summary>
/// 调试类型
/// </summary>
public enum DebugType
{
    /// <summary>
    /// 控制台
    /// </summary>
    Console = 0,
    /// <summary>
    /// 内存
    /// </summary>
    Memory = 1,
    /// <summary>
    /// 系统
    /// </summary>
    System = 2,
    /// <summary>
    /// 屏幕
    /// </summary>
    Screen = 3,
    /// <summary>
    /// 质量
    /// </summary>
    Quality = 4,
    /// <summary>
    /// 环境
    /// </summary>
    Environment = 5,
}
