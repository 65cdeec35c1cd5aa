using UnityEngine;

/// <summary>
/// 场景名下拉框：字段只能从打包场景列表中选择，防止场景名写错
/// </summary>
public class SceneNameAttribute : PropertyAttribute
{
}
