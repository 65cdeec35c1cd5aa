using System;
using UnityEngine;

/// <summary>
/// 配置Id字段：可在Inspector中打开对应的配置表并选择其中一条的Id
/// </summary>
public class OpenVOConfigAttribute : PropertyAttribute
{
    /// <summary>
    /// 配置表类型，例如 AchievementCfg
    /// </summary>
    public Type configType;

    public OpenVOConfigAttribute(Type configType)
    {
        this.configType = configType;
    }
}
