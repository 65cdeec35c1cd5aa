using UnityEngine;

/// <summary>
/// 排序层下拉框：字段从项目的SortingLayer名称中选择
/// </summary>
public class SortingLayerAttribute : PropertyAttribute
{
}
