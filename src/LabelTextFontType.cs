using UnityEngine;

/// <summary>
/// UI中使用的字体类型
/// </summary>
public enum LabelTextFontType
{
    /// <summary>
    /// None is the default value of a field of this type.
    /// </summary>
    None,
    Title,
    Desc,
    Number,
    Letter,
}
