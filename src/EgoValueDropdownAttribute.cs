using System.Collections;
using UnityEngine;

/// <summary>
/// 值下拉框基类：子类提供下拉选项
/// </summary>
public abstract class EgoValueDropdownAttribute : PropertyAttribute
{
    /// <summary>
    /// 下拉选项
    /// </summary>
    protected abstract IEnumerable OverrideSetValueDropdown();
}
