using System;
using UnityEngine;

/// <summary>
/// 项目设置：每个项目在后台单独配置的开关
/// </summary>
[Serializable]
public class AntiProjectSettingData
{
    /// <summary>
    /// AntiSetting.ProjectSetting uses these local values only until server settings load.
    /// </summary>
    [Header("显示适龄提示和隐私协议按钮")]
    public bool showPrivacyBtn;

    [Header("审核模式(模拟未成年人游戏)")]
    public bool applyAuditMode;

    [Header("适龄提示")]
    public AgeTipType aboveAge;

    [Header("游戏有付费内容")]
    public bool hasPayContent;
}
