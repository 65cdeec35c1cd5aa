using UnityEngine;

/// <summary>
/// Tag下拉框：字段从项目的Tag列表中选择
/// </summary>
public class TagNameAttribute : PropertyAttribute
{
}
