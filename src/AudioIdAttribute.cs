using UnityEngine;

/// <summary>
/// 音频Id下拉框：字段从音频配置（AudioSystemSetting）的Id中选择
/// </summary>
public class AudioIdAttribute : PropertyAttribute
{
}
