using System;

/// <summary>
/// 按键图标数据，由 ObjectControl 按按键类型查找
/// </summary>
[Serializable]
public class KeyIconData
{
    public KeyIconType keyType;
}
