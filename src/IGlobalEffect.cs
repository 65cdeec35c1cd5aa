using UnityEngine;

/// <summary>
/// 全局效果组件接口
/// </summary>
public interface IGlobalEffect
{
    /// <summary>
    /// 初始化全局效果
    /// </summary>
    void InitializeEffect();

    /// <summary>
    /// 启动全局效果
    /// </summary>
    void StartEffect();

    /// <summary>
    /// 清理所有全局效果
    /// </summary>
    void ClearEffect();
}
